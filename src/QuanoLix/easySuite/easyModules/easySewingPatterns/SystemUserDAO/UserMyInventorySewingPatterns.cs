/*
 * Reads and writes the user copy of inventory sewing-pattern entries and merges that copy into a
 * caller's "system" DataTable. A handler runs the stored procedures over OLE DB. The Load methods
 * fetch user rows and pass them, with the system table, to the handler's LoadUserData, keyed by
 * the ID column and the is-deleted column; the list loaders instead return the fetched table and
 * keep it in currentDataTable. Save routes each changed row, by its row state, to Create, Update
 * or Delete. Create and Update first ask the store through Exists and hand over to each other, so
 * an Added row whose ID is already stored is updated and a Modified row that is missing is
 * inserted.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// Holds no connection of its own: most methods build a new handler for each call, so an
    /// instance can serve many loads and saves, and only currentDataTable and nextID change between
    /// calls.
    /// </summary>
    public class UserMyInventorySewingPatterns
    {
        #region declarations
        /// <summary>
        /// Set only by LoadByMyInventoryList and LoadByMyInventoryLists, to the table they return
        /// after renaming it and accepting its changes; it stays null until one of them gets a
        /// non-null table, and a later null result leaves the previous table in place.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Passed to the handler with every select as the name of the table to fill, and set again
        /// on the tables the list loaders return.
        /// </summary>
        public readonly string TABLE_NAME = "MYINVENTORYSEWINGPATTERN";
        public readonly string PLURAL_TABLE_NAME = "MYINVENTORYSEWINGPATTERNS";
        public readonly string MYINVENTORYSEWINGPATTERN_TABLE_NAME = "MYINVENTORYSEWINGPATTERN";
        public readonly string MYINVENTORYLIST_TABLE_NAME = "MYINVENTORYLIST";

        /// <summary>
        /// Column names of the user rows; Find, Save(table, id) and the two Load overloads key on
        /// this ID column.
        /// </summary>
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNID = "MYINVENTORYSEWINGPATTERNID";
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = "MYINVENTORYSEWINGPATTERNSEWINGPATTERNID";
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNAMOUNT = "MYINVENTORYSEWINGPATTERNAMOUNT";
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNSIZEID = "MYINVENTORYSEWINGPATTERNSIZEID";
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNRATINGID = "MYINVENTORYSEWINGPATTERNRATINGID";
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION = "MYINVENTORYSEWINGPATTERNDESCRIPTION";
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID = "MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID";
        /// <summary>
        /// Read by IsChanged like the other compared columns; neither Create nor Update sends a
        /// parameter for it.
        /// </summary>
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED = "MYINVENTORYSEWINGPATTERNLASTUPDATED";
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNISDELETED = "MYINVENTORYSEWINGPATTERNISDELETED";
        /// <summary>
        /// IsChanged reads this column from both rows by name, so both tables must have it, or the
        /// DataRow lookup throws.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "ChangeCode";

        public readonly string FIELD_SEWINGPATTERNID = "SEWINGPATTERNID";
        public readonly string FIELD_SEWINGPATTERNNAME = "SEWINGPATTERNNAME";
        public readonly string FIELD_SEWINGPATTERNSIZEID = "SEWINGPATTERNSIZEID";
        public readonly string FIELD_SEWINGPATTERNSIZENAME = "SEWINGPATTERNSIZENAME";
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";

        /// <summary>
        /// Stored procedure names: the select ones fill a table through GetUserDataTable, and the
        /// insert, update and delete ones run through ExecuteSproc on the handler's user
        /// connection.
        /// </summary>
        public readonly string SP_SELECT = "MYINVENTORYSEWINGPATTERN_SELECT";
        public readonly string SP_SELECT_ALL = "MYINVENTORYSEWINGPATTERN_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYINVENTORYSEWINGPATTERN_SELECT_TOP";
        public readonly string SP_SELECT_BYMYINVENTORYLIST = "MYINVENTORYSEWINGPATTERN_SELECT_BYMYINVENTORYLIST";
        public readonly string SP_SELECT_BYMYINVENTORYLISTS = "MYINVENTORYSEWINGPATTERN_SELECT_BYMYINVENTORYLISTS";
        /// <summary>
        /// Given to the handler's GetNextID together with the last ID this instance produced.
        /// </summary>
        public readonly string SP_SELECT_MAXID = "MYINVENTORYSEWINGPATTERN_SELECT_MAXID";
        public readonly string SP_INSERT = "MYINVENTORYSEWINGPATTERN_INSERT";
        public readonly string SP_UPDATE = "MYINVENTORYSEWINGPATTERN_UPDATE";
        public readonly string SP_DELETE = "MYINVENTORYSEWINGPATTERN_DELETE";
        public readonly string SP_DELETE_BYMYINVENTORYLIST = "MYINVENTORYSEWINGPATTERN_DELETE_BYMYINVENTORYLIST";

        /// <summary>
        /// Slots in the parameter arrays. Create uses each index for the column of the same name,
        /// so its seven-slot array runs ID, sewing pattern ID, amount, size, rating, list ID,
        /// description. The one-parameter calls use the ID index only because it is 0.
        /// </summary>
        public readonly int MYINVENTORYSEWINGPATTERNID_INDEX = 0;
        public readonly int MYINVENTORYSEWINGPATTERNSEWINGPATTERNID_INDEX = 1;
        public readonly int MYINVENTORYSEWINGPATTERNAMOUNT_INDEX = 2;
        public readonly int MYINVENTORYSEWINGPATTERNSIZEID_INDEX = 3;
        public readonly int MYINVENTORYSEWINGPATTERNRATINGID_INDEX = 4;
        public readonly int MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_INDEX = 5;
        public readonly int MYINVENTORYSEWINGPATTERNDESCRIPTION_INDEX = 6;
        public readonly int MYINVENTORYSEWINGPATTERNLASTUPDATED_INDEX = 7;
        public readonly int MYINVENTORYSEWINGPATTERNISDELETED_INDEX = 8;
        public readonly int MYINVENTORYSEWINGPATTERNCHANGECODE_INDEX = 9;

        public readonly string MYINVENTORYSEWINGPATTERNID_PARAMETERNAME = "@MyInventorySewingPatternID";
        public readonly string MYINVENTORYSEWINGPATTERNSEWINGPATTERNID_PARAMETERNAME = "@MyInventorySewingPatternSewingPatternID";
        public readonly string MYINVENTORYSEWINGPATTERNAMOUNT_PARAMETERNAME = "@MyInventorySewingPatternAmount";
        public readonly string MYINVENTORYSEWINGPATTERNSIZEID_PARAMETERNAME = "@MyInventorySewingPatternSewingSizeID";
        public readonly string MYINVENTORYSEWINGPATTERNRATINGID_PARAMETERNAME = "@MyInventorySewingPatternRatingID";
        public readonly string MYINVENTORYSEWINGPATTERNDESCRIPTION_PARAMETERNAME = "@MyInventorySewingPatternDescription";
        public readonly string MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_PARAMETERNAME = "@MyInventorySewingPatternMyInventoryListID";
        /// <summary>
        /// Carries the whole text passed to LoadByMyInventoryLists as one string value; splitting
        /// it into IDs is left to the stored procedure.
        /// </summary>
        public readonly string MYINVENTORYSEWINGPATTERNMYINVENTORYLISTIDS_PARAMETERNAME = "@MyInventorySewingPatternMyInventoryListIDS";
        public readonly string MYINVENTORYSEWINGPATTERNLASTUPDATED_PARAMETERNAME = "@MyInventorySewingPatternLastUpdated";
        public readonly string MYINVENTORYSEWINGPATTERNISDELETED_PARAMETERNAME = "@MyInventorySewingPatternIsDeleted";
        public readonly string MYINVENTORYSEWINGPATTERNCHANGECODE_PARAMETERNAME = "@MyInventorySewingPatternChangeCode";

        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        /// <summary>
        /// Row count handed to SP_SELECT_TOP by LoadTop.
        /// </summary>
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        /// <summary>
        /// Last ID produced by GetNextID and fed back to the handler on the next call; it starts at
        /// 0 for each new instance.
        /// </summary>
        private int nextID = 0;
        #endregion declarations

        public UserMyInventorySewingPatterns()
        {
        }
        #region Public Methods
        /// <summary>
        /// Merges every user row into the given table. When the table has no ID column, the user
        /// rows are fetched but not merged and the table comes back as it was passed. A null table
        /// throws at the Columns check.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();

            // No parameters are given, so the procedure returns all user rows.
            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYSEWINGPATTERNID))
            {
                // LoadUserData matches rows on the ID column and is given the is-deleted column as
                // well; its result replaces the local reference and is what the caller receives.
                systemDataTable = easySewingPatternsSystemUserDAO_Handler.LoadUserData(systemDataTable, userDataTable,
                    FIELD_MYINVENTORYSEWINGPATTERNID, FIELD_MYINVENTORYSEWINGPATTERNISDELETED);
            }
            easySewingPatternsSystemUserDAO_Handler = null;
            userDataTable = null;
            return systemDataTable;
        }
        /// <summary>
        /// Like Load, but only the user row with this ID is fetched, and the ID is also passed to
        /// LoadUserData. There is no ID-column check here, so the handler gets the table whatever
        /// its columns are.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] oleDbParameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(MYINVENTORYSEWINGPATTERNID_PARAMETERNAME, id);
            // The ID index constant is 0, so this is simply the only slot.
            oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = param;

            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);
            systemDataTable = easySewingPatternsSystemUserDAO_Handler.LoadUserData(systemDataTable, userDataTable,
                FIELD_MYINVENTORYSEWINGPATTERNID, FIELD_MYINVENTORYSEWINGPATTERNISDELETED, id);
            easySewingPatternsSystemUserDAO_Handler = null;
            userDataTable = null;
            return systemDataTable;
        }
        /// <summary>
        /// Like Load, but SP_SELECT_TOP receives numberOfRows, so the merge works from a limited
        /// set of user rows chosen by the procedure. As in the by-ID Load, no ID-column check is
        /// made before LoadUserData.
        /// </summary>
        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] oleDbParameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            // Slot 0 holds the row count; the ID index is used here only because its value is 0.
            oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = param;

            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT_TOP, oleDbParameters, TABLE_NAME);
            systemDataTable = easySewingPatternsSystemUserDAO_Handler.LoadUserData(systemDataTable, userDataTable,
                FIELD_MYINVENTORYSEWINGPATTERNID, FIELD_MYINVENTORYSEWINGPATTERNISDELETED);
            easySewingPatternsSystemUserDAO_Handler = null;
            userDataTable = null;
            return systemDataTable;
        }
        /// <summary>
        /// Returns the user rows of one list without merging them into any system table, and keeps
        /// the same table in currentDataTable.
        /// </summary>
        public DataTable LoadByMyInventoryList(int inventoryListID)
        {
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] oleDbParameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
            oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = param;

            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT_BYMYINVENTORYLIST, oleDbParameters, TABLE_NAME);

            // A null result from the handler is returned as null and leaves currentDataTable as it
            // was.
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                // AcceptChanges marks every fetched row Unchanged, so if this table is later
                // passed to Save, none of these rows is taken for an edit.
                currentDataTable.AcceptChanges();
            }
            easySewingPatternsSystemUserDAO_Handler = null;
            return userDataTable;
        }
        /// <summary>
        /// Same as LoadByMyInventoryList, but for several lists given together in one string.
        /// </summary>
        public DataTable LoadByMyInventoryLists(string inventoryListIDs)
        {
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] oleDbParameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(MYINVENTORYSEWINGPATTERNMYINVENTORYLISTIDS_PARAMETERNAME, inventoryListIDs);
            oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = param;

            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT_BYMYINVENTORYLISTS, oleDbParameters, TABLE_NAME);

            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }
            easySewingPatternsSystemUserDAO_Handler = null;
            return userDataTable;
        }
        /// <summary>
        /// Writes each changed row of the system table to the user store and returns true when
        /// every attempted row went through. A null or empty table returns true with no write.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool retVal = false;
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();

            // Fetched once, with every user row, so Update can compare each changed row with its
            // stored copy without another select per row.
            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Rows.Count > 0)
                {
                    // A table with no row changed counts as saved (an import of entries the lists hold).
                    retVal = true;
                    // The rows are read into an array first, as accepting a Deleted row removes it
                    // from the table.
                    foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                    {
                        // Unchanged rows are skipped. The first row that fails stops the loop, and
                        // it and the rows after it keep their changes for a later Save; each row
                        // saved is accepted, so it is not sent again.
                        if (systemDataRow.RowState != DataRowState.Unchanged)
                        {
                            retVal = SaveData(userDataTable, systemDataRow);
                            if (!retVal) break;
                            // For a Deleted row, Delete has already marked it Deleted again, so
                            // AcceptChanges here drops it from the table; Added and Modified rows
                            // become Unchanged.
                            systemDataRow.AcceptChanges();
                        }
                    }
                }
                else
                {
                    // An empty table also reports success, with no procedure run.
                    retVal = true;
                }
            }
            else
            {
                // So does a null table; the user table has already been fetched before this check.
                retVal = true;
            }
            easySewingPatternsSystemUserDAO_Handler = null;
            userDataTable = null;
            return retVal;
        }
        /// <summary>
        /// Saves only the row whose ID equals id. It returns false when the table lacks the ID
        /// column, when no row matches, or when the row is Unchanged, so false here does not always
        /// mean a failed write. The row is not accepted afterwards.
        /// </summary>
        public bool Save(DataTable systemDataTable, int id)
        {
            bool retVal = false;
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] oleDbParameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(MYINVENTORYSEWINGPATTERNID_PARAMETERNAME, id);
            oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = param;

            // Only the stored row with this ID is fetched, and that one-row table is all Update
            // compares against.
            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);
            DataRow[] systemDataRows;

            if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYSEWINGPATTERNID))
            {
                // Select with only a filter looks at current rows, so a row marked Deleted is not
                // found and cannot be saved through this overload.
                systemDataRows = systemDataTable.Select(FIELD_MYINVENTORYSEWINGPATTERNID + " = " + id);
                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        // Only the first match is used; any other rows with the same ID are left
                        // alone.
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            retVal = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }
            easySewingPatternsSystemUserDAO_Handler = null;
            userDataTable = null;
            return retVal;
        }
        /// <summary>
        /// Routes the row by its state; any other state, such as Unchanged or Detached, matches no
        /// case and returns false.
        /// </summary>
        private bool SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            bool retVal = false;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    retVal = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    retVal = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    retVal = Delete(userDataTable, systemDataRow);
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// Entry for Added rows: takes the name of the ADD change code in upper case and goes on to
        /// the three-argument Create.
        /// </summary>
        private bool Create(DataTable userDataTable, DataRow systemDataRow)
        {
            bool retVal = false;
            string currentChangeCodeText
                = Enum.GetName(typeof(easySewingPatternsSystemUserDAO_Handler.ChangeCode),
                easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD)
                .ToString().ToUpper();
            retVal = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return retVal;
        }
        /// <summary>
        /// Inserts the row unless its ID is already stored, in which case the row goes to Update
        /// with the same change-code text. Each numeric column is checked with the handler's
        /// isNumber and is sent as 0 when the check fails. The ID itself is converted with no
        /// check, so an ID that is empty or not numeric throws before any query runs.
        /// </summary>
        private bool Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool retVal = false;
            int searchInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNID].ToString());
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
               = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // Exists runs its own select against the store, so every insert or update costs one
            // extra query before the write.
            bool retSearch = Exists(searchInt);
            if (retSearch)
            {
                retVal = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                OleDbParameter[] oleDbParameters = new OleDbParameter[7];
                // The ID is passed as the row's raw value with no OleDbType set, so its type is
                // inferred from the value.
                OleDbParameter oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNID_PARAMETERNAME,
                    systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNID]);
                oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = oleDbParameter;

                int tempInt = 0;
                if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString()))
                {
                    tempInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString());
                }
                oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNSEWINGPATTERNID_PARAMETERNAME, tempInt);
                oleDbParameter.OleDbType = OleDbType.Integer;
                oleDbParameters[MYINVENTORYSEWINGPATTERNSEWINGPATTERNID_INDEX] = oleDbParameter;

                // Amount is the only decimal; the other numeric columns are sent as
                // OleDbType.Integer.
                decimal tempDecimal = 0;
                if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString()))
                {
                    tempDecimal = Convert.ToDecimal(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString());
                }
                oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNAMOUNT_PARAMETERNAME, tempDecimal);
                oleDbParameter.OleDbType = OleDbType.Decimal;
                oleDbParameters[MYINVENTORYSEWINGPATTERNAMOUNT_INDEX] = oleDbParameter;

                tempInt = 0;
                if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString()))
                {
                    tempInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString());
                }
                oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNSIZEID_PARAMETERNAME, tempInt);
                oleDbParameter.OleDbType = OleDbType.Integer;
                oleDbParameters[MYINVENTORYSEWINGPATTERNSIZEID_INDEX] = oleDbParameter;

                tempInt = 0;
                if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString()))
                {
                    tempInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString());
                }
                oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNRATINGID_PARAMETERNAME, tempInt);
                oleDbParameter.OleDbType = OleDbType.Integer;
                oleDbParameters[MYINVENTORYSEWINGPATTERNRATINGID_INDEX] = oleDbParameter;

                tempInt = 0;
                if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID].ToString()))
                {
                    tempInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID].ToString());
                }
                oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_PARAMETERNAME, tempInt);
                oleDbParameter.OleDbType = OleDbType.Integer;
                oleDbParameters[MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_INDEX] = oleDbParameter;

                // The description passes through FormatStringForSave before it is sent.
                oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNDESCRIPTION_PARAMETERNAME,
                    commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION].ToString()));
                oleDbParameters[MYINVENTORYSEWINGPATTERNDESCRIPTION_INDEX] = oleDbParameter;

                // The insert's result from ExecuteSproc is this method's result.
                retVal = easySewingPatternsSystemUserDAO_Handler.ExecuteSproc(
                    SP_INSERT, oleDbParameters, easySewingPatternsSystemUserDAO_Handler.UserConnectionString);
            }
            easySewingPatternsSystemUserDAO_Handler = null;
            commonFormatFunctions = null;
            return retVal;
        }
        /// <summary>
        /// Entry for Modified rows: takes the name of the CHANGE code in upper case and goes on to
        /// the three-argument Update.
        /// </summary>
        private bool Update(DataTable userDataTable, DataRow systemDataRow)
        {
            bool retVal = false;
            string currentChangeCodeText
                = Enum.GetName(typeof(easySewingPatternsSystemUserDAO_Handler.ChangeCode),
                easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE)
                .ToString().ToUpper();
            retVal = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return retVal;
        }
        /// <summary>
        /// Writes the row over its stored copy, or inserts it through Create when Exists finds no
        /// stored row with its ID. When the row is stored, it is compared with IsChanged first, and
        /// the update procedure runs only when something differs or when the row is missing from
        /// userDataTable.
        /// </summary>
        private bool Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool retVal = false;
            int searchInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNID].ToString());
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            bool retSearch = Exists(searchInt);
            if (!retSearch)
            {
                retVal = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Looked up in the table the caller fetched, not in the store; after Save(table,
                // id) that table holds just the one row. A miss here, even though Exists found the
                // row, counts as a change.
                DataRow userDataRow = Find(userDataTable, searchInt);
                bool isChanged = false;
                if (userDataRow != null)
                {
                    isChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    isChanged = true;
                }

                // When nothing differs from the stored copy, there is nothing to write: no
                // procedure runs and the row counts as saved.
                retVal = !isChanged;
                if (isChanged)
                {
                    // The array order is what the handler receives: sewing pattern ID, amount,
                    // size, rating, list ID, description, is-deleted, and the row ID last in slot
                    // 7. The index constants used below set these slots, not the parameter names,
                    // so keep this order in step with the procedure's parameter list when editing.
                    OleDbParameter[] oleDbParameters = new OleDbParameter[8];

                    OleDbParameter oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNID_PARAMETERNAME,
                        systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNID]);
                    oleDbParameters[MYINVENTORYSEWINGPATTERNLASTUPDATED_INDEX] = oleDbParameter;

                    int tempInt = 0;
                    if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString()))
                    {
                        tempInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString());
                    }
                    oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNSEWINGPATTERNID_PARAMETERNAME, tempInt);
                    oleDbParameter.OleDbType = OleDbType.Integer;
                    oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = oleDbParameter;

                    decimal tempDecimal = 0;
                    if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString()))
                    {
                        tempDecimal = Convert.ToDecimal(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString());
                    }
                    oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNAMOUNT_PARAMETERNAME, tempDecimal);
                    oleDbParameter.OleDbType = OleDbType.Decimal;
                    oleDbParameters[MYINVENTORYSEWINGPATTERNSEWINGPATTERNID_INDEX] = oleDbParameter;

                    tempInt = 0;
                    if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString()))
                    {
                        tempInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString());
                    }
                    oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNSIZEID_PARAMETERNAME, tempInt);
                    oleDbParameter.OleDbType = OleDbType.Integer;
                    oleDbParameters[MYINVENTORYSEWINGPATTERNAMOUNT_INDEX] = oleDbParameter;

                    tempInt = 0;
                    if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString()))
                    {
                        tempInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString());
                    }
                    oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNRATINGID_PARAMETERNAME, tempInt);
                    oleDbParameter.OleDbType = OleDbType.Integer;
                    oleDbParameters[MYINVENTORYSEWINGPATTERNSIZEID_INDEX] = oleDbParameter;

                    tempInt = 0;
                    if (easySewingPatternsSystemUserDAO_Handler.isNumber(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID].ToString()))
                    {
                        tempInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID].ToString());
                    }
                    oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_PARAMETERNAME, tempInt);
                    oleDbParameter.OleDbType = OleDbType.Integer;
                    oleDbParameters[MYINVENTORYSEWINGPATTERNRATINGID_INDEX] = oleDbParameter;

                    oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNDESCRIPTION_PARAMETERNAME,
                        commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION].ToString()));
                    oleDbParameters[MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_INDEX] = oleDbParameter;

                    // The is-deleted text is first turned into a boolean by ConvertStringToBoolean
                    // and then passed through the handler's ConvertBooleanToInt before it is sent.
                    oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNISDELETED_PARAMETERNAME,
                        easySewingPatternsSystemUserDAO_Handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(
                        systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNISDELETED].ToString())));
                    oleDbParameters[MYINVENTORYSEWINGPATTERNDESCRIPTION_INDEX] = oleDbParameter;

                    // When this runs, its result is the method's result; otherwise the result
                    // stays true from the unchanged check.
                    retVal = easySewingPatternsSystemUserDAO_Handler.ExecuteSproc(
                        SP_UPDATE, oleDbParameters, easySewingPatternsSystemUserDAO_Handler.UserConnectionString);
                }
            }
            easySewingPatternsSystemUserDAO_Handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return retVal;
        }
        /// <summary>
        /// Removes the stored copy of a Deleted row. When the ID is not stored yet, the row is
        /// first inserted through Create. The value returned is that of the delete procedure.
        /// </summary>
        private bool Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            bool retVal = false;
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            string currentChangeCodeText
                = Enum.GetName(typeof(easySewingPatternsSystemUserDAO_Handler.ChangeCode),
                easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE)
                .ToString().ToUpper();
            // A deleted row gives its values only as they were before the delete.
            int searchInt = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNID, DataRowVersion.Original].ToString());
            // The row is brought back and flagged before anything else, so the flag is already set
            // on the row if the row has to be inserted first below; it is deleted again after.
            systemDataRow.RejectChanges();
            // Setting the flag changes the restored row's state to Modified; the row is marked
            // Deleted again further down.
            systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNISDELETED] = true;
            bool retSearch = Exists(searchInt);
            if (!retSearch)
            {
                retVal = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            // This puts the row back into the Deleted state, so Save's AcceptChanges removes it
            // from the table.
            systemDataRow.Delete();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];
            OleDbParameter oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNID_PARAMETERNAME,
                searchInt);
            oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = oleDbParameter;

            // The delete runs whether or not an insert happened just before, and its result
            // replaces the insert's.
            retVal = easySewingPatternsSystemUserDAO_Handler.ExecuteSproc(
                SP_DELETE, oleDbParameters, easySewingPatternsSystemUserDAO_Handler.UserConnectionString);

            return retVal;
        }
        /// <summary>
        /// Removes every stored entry of one list. It selects the list's rows first and returns
        /// true without a delete when there are none; otherwise the result comes from
        /// SP_DELETE_BYMYINVENTORYLIST. currentDataTable is not touched.
        /// </summary>
        public bool DeleteByMyInventoryList(int inventoryListID)
        {
            bool retVal = false;
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            DataRow[] searchDataRows = FindByMyInventoryList(inventoryListID);
            if (searchDataRows.Length == 0)
            {
                retVal = true;
            }
            else
            {
                OleDbParameter[] oleDbParameters = new OleDbParameter[1];
                OleDbParameter oleDbParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_PARAMETERNAME,
                    inventoryListID);
                oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = oleDbParameter;

                retVal = easySewingPatternsSystemUserDAO_Handler.ExecuteSproc(
                    SP_DELETE_BYMYINVENTORYLIST, oleDbParameters, easySewingPatternsSystemUserDAO_Handler.UserConnectionString);
            }
            easySewingPatternsSystemUserDAO_Handler = null;
            return retVal;
        }
        /// <summary>
        /// Fetches the stored row with this ID and filters the result again by ID, giving an empty
        /// array when there is no match; Exists relies on this array.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] oleDbParameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(MYINVENTORYSEWINGPATTERNID_PARAMETERNAME, id);
            oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = param;

            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);
            // The filter joins the number into the expression; for example, id 42 gives
            // "MYINVENTORYSEWINGPATTERNID = 42".
            DataRow[] retDataRows = userDataTable.Select(FIELD_MYINVENTORYSEWINGPATTERNID + " = " + id);
            easySewingPatternsSystemUserDAO_Handler = null;
            userDataTable = null;
            return retDataRows;
        }
        /// <summary>
        /// Searches a table already in memory with no database call and returns the first row with
        /// this ID, or null when there is none.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow dataRow = null;
            DataRow[] retDataRows = userDataTable.Select(FIELD_MYINVENTORYSEWINGPATTERNID + " = " + id);
            if (retDataRows != null)
            {
                if (retDataRows.Length > 0)
                {
                    dataRow = retDataRows[0];
                }
            }
            return dataRow;
        }
        /// <summary>
        /// Fetches one list's stored rows and filters them again on the list ID column, so a list
        /// with no entries gives an empty array; DeleteByMyInventoryList uses the count.
        /// </summary>
        public DataRow[] FindByMyInventoryList(int inventorylistid)
        {
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] oleDbParameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_PARAMETERNAME, inventorylistid);
            oleDbParameters[MYINVENTORYSEWINGPATTERNID_INDEX] = param;

            DataTable userDataTable = easySewingPatternsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT_BYMYINVENTORYLIST, oleDbParameters, TABLE_NAME);
            DataRow[] retDataRows = userDataTable.Select(FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID + " = " + inventorylistid);
            easySewingPatternsSystemUserDAO_Handler = null;
            userDataTable = null;
            return retDataRows;
        }
        /// <summary>
        /// True when Find returns at least one row; each call costs one select.
        /// </summary>
        public bool Exists(int id)
        {
            bool retVal = false;
            DataRow[] searchDataRows = Find(id);
            if (searchDataRows.Length > 0)
            {
                retVal = true;
            }
            return retVal;
        }
        /// <summary>
        /// Compares the rows column by column as text and returns true at the first difference.
        /// Because values are compared as strings, DBNull and an empty string both give "" and
        /// count as equal. Either row being null gives false.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool retVal = false;

            if (userDataRow != null && systemDataRow != null)
            {
                if (userDataRow[FIELD_MYINVENTORYSEWINGPATTERNID].ToString() != systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString() != systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString() != systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString() ||
                    userDataRow[FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString() != systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString() != systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION].ToString() != systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION].ToString() ||
                    userDataRow[FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED].ToString() != systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED].ToString() ||
                    userDataRow[FIELD_MYINVENTORYSEWINGPATTERNISDELETED].ToString() != systemDataRow[FIELD_MYINVENTORYSEWINGPATTERNISDELETED].ToString() ||
                    userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
                {
                    retVal = true;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Asks the handler for the next ID, giving it the last ID this instance produced, the
        /// max-ID procedure, the table name and the ID column; the answer is stored in nextID for
        /// the next call.
        /// </summary>
        public int GetNextID()
        {
            easySewingPatternsSystemUserDAO_Handler easySewingPatternsSystemUserDAO_Handler
                = new easySewingPatternsSystemUserDAO_Handler();
            nextID
                = easySewingPatternsSystemUserDAO_Handler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME,
                    FIELD_MYINVENTORYSEWINGPATTERNID);
            easySewingPatternsSystemUserDAO_Handler = null;

            return nextID;
        }
        /// <summary>
        /// Seeds nextID with the caller's value before the same lookup, so the handler starts from
        /// that value instead of the one this instance last produced.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }
        #endregion Public Methods
    }
}
