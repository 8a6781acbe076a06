/*
 * Reads and writes inventory quilt-pattern rows through stored procedures on the handler's user
 * connection, and merges them with a caller-owned DataTable. The Load methods fetch rows through
 * GetUserDataTable and either merge them into the caller's table with LoadUserData or return them
 * and keep them in currentDataTable. Save walks the caller's table by RowState and hands each
 * changed row to SaveData, which picks Create, Update or Delete. Create and Update each ask
 * Exists, a database query, first and hand off to the other when the stored row's existence
 * contradicts the row state. Every method makes its own handler instance, and the only state kept
 * between calls is currentDataTable and nextID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// Summary description for easyQuiltPatterns_SystemUserMyInventoryQuiltPatternsDAO.
    /// </summary>
    public class UserMyInventoryQuiltPatterns
    {
        #region Declarations

        /// <summary>
        /// Set only by LoadByMyInventoryList and LoadByMyInventoryLists, and only when their query
        /// returns a table; otherwise it keeps whatever table was last stored.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Name passed to every GetUserDataTable call and given to the tables the list loaders
        /// return.
        /// </summary>
        public readonly String TABLE_NAME = "MYINVENTORYQUILTPATTERN";
        public readonly String PLURAL_TABLE_NAME = "MYINVENTORYQUILTPATTERNS";
        public readonly String MYINVENTORYQUILTPATTERN_TABLE_NAME = "MYINVENTORYQUILTPATTERN";
        public readonly String MYINVENTORYLIST_TABLE_NAME = "MYINVENTORYLIST";
        
        /// <summary>
        /// Column names read from the caller's rows when building parameters and compared by
        /// IsChanged.
        /// </summary>
        public readonly String FIELD_MYINVENTORYQUILTPATTERNID = "MYINVENTORYQUILTPATTERNID";
        public readonly String FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID = "MYINVENTORYQUILTPATTERNQUILTPATTERNID";
        public readonly String FIELD_MYINVENTORYQUILTPATTERNAMOUNT = "MYINVENTORYQUILTPATTERNAMOUNT";
        public readonly String FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID = "MYINVENTORYQUILTPATTERNQUILTSIZEID";
        public readonly String FIELD_MYINVENTORYQUILTPATTERNRATINGID = "MYINVENTORYQUILTPATTERNRATINGID";
        public readonly String FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION = "MYINVENTORYQUILTPATTERNDESCRIPTION";
        public readonly String FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID = "MYINVENTORYQUILTPATTERNMYINVENTORYLISTID";
        public readonly String FIELD_MYINVENTORYQUILTPATTERNLASTUPDATED = "MYINVENTORYQUILTPATTERNLASTUPDATED";
        public readonly String FIELD_MYINVENTORYQUILTPATTERNISDELETED = "MYINVENTORYQUILTPATTERNISDELETED";

        /// <summary>
        /// Compared by IsChanged along with the row columns, so both rows compared must carry this
        /// column.
        /// </summary>
        public readonly String FIELD_CHANGECODE = "ChangeCode";
        public readonly String FIELD_QUILTPATTERNID = "QUILTPATTERNID";
        public readonly String FIELD_QUILTPATTERNNAME = "QUILTPATTERNNAME";
        public readonly String FIELD_QUILTSIZEID = "QUILTSIZEID";
        public readonly String FIELD_QUILTSIZENAME = "QUILTSIZENAME";
        public readonly String FIELD_RATINGID = "RATINGID";
        public readonly String FIELD_RATINGNAME = "RATINGNAME";
        public readonly String FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
        public readonly String FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";

        /// <summary>
        /// Stored procedure names passed to the handler; each method uses exactly one of these per
        /// query.
        /// </summary>
        public readonly String SP_SELECT = "MYINVENTORYQUILTPATTERN_SELECT";
        public readonly String SP_SELECT_ALL = "MYINVENTORYQUILTPATTERN_SELECT_ALL";
        public readonly String SP_SELECT_TOP = "MYINVENTORYQUILTPATTERN_SELECT_TOP";
        public readonly String SP_SELECT_BYMYINVENTORYLIST = "MYINVENTORYQUILTPATTERN_SELECT_BYMYINVENTORYLIST";
        public readonly String SP_SELECT_BYMYINVENTORYLISTS = "MYINVENTORYQUILTPATTERN_SELECT_BYMYINVENTORYLISTS";
        public readonly String SP_SELECT_MAXID = "MYINVENTORYQUILTPATTERN_SELECT_MAXID";
        public readonly String SP_INSERT = "MYINVENTORYQUILTPATTERN_INSERT";
        public readonly String SP_UPDATE = "MYINVENTORYQUILTPATTERN_UPDATE";
        public readonly String SP_DELETE = "MYINVENTORYQUILTPATTERN_DELETE";
        public readonly String SP_DELETE_BYMYINVENTORYLIST = "MYINVENTORYQUILTPATTERN_DELETE_BYMYINVENTORYLIST";

        /// <summary>
        /// Slots in the seven-value parameter array built by Create, in the order ID, quilt
        /// pattern, amount, size, rating, list, description. Single-parameter methods use
        /// MYINVENTORYQUILTPATTERNID_INDEX only for its value 0.
        /// </summary>
        public readonly int MYINVENTORYQUILTPATTERNID_INDEX = 0;
        public readonly int MYINVENTORYQUILTPATTERNQUILTPATTERNID_INDEX = 1;
        public readonly int MYINVENTORYQUILTPATTERNAMOUNT_INDEX = 2;
        public readonly int MYINVENTORYQUILTPATTERNQUILTSIZEID_INDEX = 3;
        public readonly int MYINVENTORYQUILTPATTERNRATINGID_INDEX = 4;
        public readonly int MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_INDEX = 5;
        public readonly int MYINVENTORYQUILTPATTERNDESCRIPTION_INDEX = 6;
        public readonly int MYINVENTORYQUILTPATTERNLASTUPDATED_INDEX = 7;
        public readonly int MYINVENTORYQUILTPATTERNISDELETED_INDEX = 8;
        public readonly int MYINVENTORYQUILTPATTERNCHANGECODE_INDEX = 9;

        /// <summary>
        /// Parameter names given to each OleDbParameter; the values are placed by array position.
        /// </summary>
        public readonly String MYINVENTORYQUILTPATTERNID_PARAMETERNAME = "@MyInventoryQuiltPatternID";
        public readonly String MYINVENTORYQUILTPATTERNQUILTPATTERNID_PARAMETERNAME = "@MyInventoryQuiltPatternQuiltPatternID";
        public readonly String MYINVENTORYQUILTPATTERNAMOUNT_PARAMETERNAME = "@MyInventoryQuiltPatternAmount";
        public readonly String MYINVENTORYQUILTPATTERNQUILTSIZEID_PARAMETERNAME = "@MyInventoryQuiltPatternQuiltSizeID";
        public readonly String MYINVENTORYQUILTPATTERNRATINGID_PARAMETERNAME = "@MyInventoryQuiltPatternRatingID";
        public readonly String MYINVENTORYQUILTPATTERNDESCRIPTION_PARAMETERNAME = "@MyInventoryQuiltPatternDescription";
        public readonly String MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_PARAMETERNAME = "@MyInventoryQuiltPatternMyInventoryListID";
        public readonly String MYINVENTORYQUILTPATTERNMYINVENTORYLISTIDS_PARAMETERNAME = "@MyInventoryQuiltPatternMyInventoryListIDS";
        public readonly String MYINVENTORYQUILTPATTERNLASTUPDATED_PARAMETERNAME = "@MyInventoryQuiltPatternLastUpdated";
        public readonly String MYINVENTORYQUILTPATTERNISDELETED_PARAMETERNAME = "@MyInventoryQuiltPatternIsDeleted";
        public readonly String MYINVENTORYQUILTPATTERNCHANGECODE_PARAMETERNAME = "@MyInventoryQuiltPatternChangeCode";

        public readonly String CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly String NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

        /// <summary>
        /// Holds the last result of GetNextID and is passed back to the handler as the starting
        /// value on the next call.
        /// </summary>
        private int nextID = 0;
        #endregion

        public UserMyInventoryQuiltPatterns()
        {

        }

        #region Load Methods
        //Loads all of the items from the Sys database.
        public DataTable Load(DataTable systemDataTable)
        {
            // A fresh handler per call; the Load methods share nothing through it.
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            // No parameters, so every stored row comes back, and the query runs even when the
            // merge below is skipped.
            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // A caller table without the ID column is returned as it came in, and the fetched rows
            // are dropped.
            if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYQUILTPATTERNID))
            {
                // The handler merges the stored rows into the caller's table, keyed on the ID
                // column and given the deleted-flag column name.
                systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYQUILTPATTERNID, FIELD_MYINVENTORYQUILTPATTERNISDELETED);
            }

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        //Loads a specified item from the DataStore
        public DataTable Load(DataTable systemDataTable, int id)
        {
            // Same merge as the first overload, but only the one stored row with this ID is
            // fetched.
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] aParms = new OleDbParameter[1];
            // Single parameter placed in slot 0.
            OleDbParameter aParm = new OleDbParameter(this.MYINVENTORYQUILTPATTERNID_PARAMETERNAME, id);
            aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, aParms, TABLE_NAME);

            // The ID is passed on to the merge as well, and unlike the overload above there is no
            // check for the ID column first.
            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYQUILTPATTERNID, FIELD_MYINVENTORYQUILTPATTERNISDELETED, id);

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        //Loads the top rows from the DataStore
        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            // Fetches a limited number of stored rows and merges them the same way as a full load.
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] aParms = new OleDbParameter[1];
            // The row count goes into slot 0 under the row-count parameter name; what "top" orders
            // by is up to the stored procedure.
            OleDbParameter aParm = new OleDbParameter(this.NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_TOP, aParms, TABLE_NAME);

            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYQUILTPATTERNID, FIELD_MYINVENTORYQUILTPATTERNISDELETED);

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        // Read all current MyInventoryQuiltPatterns in system database for this user based on the MyInventoryList ID. 
        public DataTable LoadByMyInventoryList(int inventoryListID)
        {
            // Returns the stored rows for one inventory list directly instead of merging them into
            // a caller's table.
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] aParms = new OleDbParameter[1];
            // The list ID is the only parameter, in slot 0.
            OleDbParameter aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
            aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYMYINVENTORYLIST, aParms, TABLE_NAME);

            // A null result leaves currentDataTable as it was and is returned to the caller as
            // null.
            if (userDataTable != null)
            {
                // The returned table is renamed to TABLE_NAME so it matches the tables the other
                // loaders produce.
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                // Marks every fetched row Unchanged, so passing this table to Save sends nothing
                // until rows are edited, added or deleted.
                currentDataTable.AcceptChanges();
            }

            userDAOHandler = null;

            return userDataTable;
        }

        // Read all current MyInventoryQuiltPatterns in system database for this user based on the MyInventoryLists IDS. 
        public DataTable LoadByMyInventoryLists(string inventoryListIDs)
        {
            // Same as LoadByMyInventoryList, but for several lists at once.
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] aParms = new OleDbParameter[1];
            // All list IDs travel as one string parameter, so their format is whatever the caller
            // and the stored procedure agree on.
            OleDbParameter aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNMYINVENTORYLISTIDS_PARAMETERNAME, inventoryListIDs);
            aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYMYINVENTORYLISTS, aParms, TABLE_NAME);

            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            userDAOHandler = null;

            return userDataTable;
        }
        #endregion

        #region Save Methods
        //Saves rows to the datastore that have been changed.
        public bool Save(DataTable systemDataTable)
        {
            // Result of the last row saved; it stays false if the table is null.
            bool flag = false;
            // Records whether any row needed saving, so an all-Unchanged table can still report
            // success.
            bool saveFlag = false;

            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            // Snapshot of all stored rows, fetched once and handed to every SaveData call so
            // Update can compare against it without a query per row.
            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // A null table skips the loop and returns false.
            if (systemDataTable != null)
            {
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    // Only added, modified or deleted rows reach SaveData. The loop stops at the
                    // first row that fails, and any rows after it are not sent. Each row saved is
                    // accepted, so a second Save sends only the failed row and the rows after it.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        saveFlag = true;
                        flag = SaveData(userDataTable, systemDataRow);
                        if (!flag) { break; }
                        systemDataRow.AcceptChanges();
                    }
                }

                // Example: a table of three Unchanged rows runs no save query and returns true.
                if (!saveFlag) { flag = true; }
            }

            userDAOHandler = null;
            userDataTable = null;

            return flag;
        }

        //Saves the current Data Row
        public bool Save(DataTable systemDataTable, int id)
        {
            // Stays false when the ID column is missing, no row matches, or the row is Unchanged.
            // This differs from the table overload, which returns true when there is nothing to
            // save.
            bool flag = false;

            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] aParms = new OleDbParameter[1];
            OleDbParameter aParm = new OleDbParameter(this.MYINVENTORYQUILTPATTERNID_PARAMETERNAME, id);
            aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

            // The snapshot here holds only the stored row with this ID, which is all Update needs
            // to look up.
            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, aParms, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYQUILTPATTERNID))
            {
                // The filter is built by joining the column name and the integer, for example
                // "MYINVENTORYQUILTPATTERNID = 12". Select returns an empty array when nothing
                // matches.
                DataRow[] systemDataRow = systemDataTable.Select(FIELD_MYINVENTORYQUILTPATTERNID + " = " + id);
                if (systemDataRow != null)
                {
                    if (systemDataRow.Length > 0)
                    {
                        // Only the first match is saved, and unlike the table overload this
                        // overload does not accept the row after saving, so its RowState stays as
                        // it was.
                        if (systemDataRow[0].RowState != DataRowState.Unchanged)
                        {
                            flag = SaveData(userDataTable, systemDataRow[0]);
                        }
                    }
                }
            }

            userDAOHandler = null;
            userDataTable = null;

            return flag;
        }
        #endregion

        #region Private Save Methods

        /// <summary>
        /// Routes a row by its state. Any state not listed, such as Unchanged or Detached, returns
        /// false.
        /// </summary>
        private bool SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            bool flag = false;
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    flag = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    flag = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    flag = Delete(userDataTable, systemDataRow);
                    break;
            }
            return flag;
        }
        #endregion

        #region Data Methods

        //Create
        private bool Create(DataTable userDataTable, DataRow systemDataRow)
        {
            bool flag = false;

            // The change-code text is the enum member's name in upper case, so ChangeCode.ADD
            // gives "ADD".
            string currentChangeCodeText = Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            flag = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return flag;
        }

        //Create
        private bool Create(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            // Inserts the row, or hands it to Update when a stored row with its ID already exists,
            // so callers need not know which applies.
            bool flag = false;
            // Convert.ToInt32 throws on text that is not an integer, such as the empty string a
            // DBNull cell gives.
            int currentMyInventoryQuiltPatternID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonDescriptionFunctions = new CommonFormatFunctions();

            // Exists runs its own database query, separate from the snapshot in userDataTable.
            bool exists = Exists(currentMyInventoryQuiltPatternID);
            if (exists)
            {
                // Update checks Exists again and only calls back into Create if it now reports no
                // row, so the hand-off stops after one step unless the stored row appears or
                // disappears between the two queries.
                flag = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Seven values, in the slots given by the INDEX constants 0 to 6; the insert sends
                // neither a deleted flag nor a change code.
                OleDbParameter[] aParms = new OleDbParameter[7];

                OleDbParameter aParm = new OleDbParameter(this.MYINVENTORYQUILTPATTERNID_PARAMETERNAME, systemDataRow[FIELD_MYINVENTORYQUILTPATTERNID]);
                aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

                // Text that isDataHandler's isNumber rejects, such as a blank cell, is sent as 0
                // rather than left null.
                int currentMyInventoryQuiltPatternQuiltPatternID = 0;
                if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString()))
                {
                    currentMyInventoryQuiltPatternQuiltPatternID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString());
                }
                aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNQUILTPATTERNID_PARAMETERNAME, currentMyInventoryQuiltPatternQuiltPatternID);
                // The type is set explicitly, so the provider does not infer it from the boxed
                // value.
                aParm.OleDbType = OleDbType.Integer;
                aParms[MYINVENTORYQUILTPATTERNQUILTPATTERNID_INDEX] = aParm;

                // The amount is sent as a decimal, defaulting to 0 the same way as the integer
                // columns.
                decimal currentMyInventoryQuiltPatternAmount = 0;
                if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString()))
                {
                    currentMyInventoryQuiltPatternAmount = Convert.ToDecimal(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString());
                }
                aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNAMOUNT_PARAMETERNAME, currentMyInventoryQuiltPatternAmount);
                aParm.OleDbType = OleDbType.Decimal;
                aParms[MYINVENTORYQUILTPATTERNAMOUNT_INDEX] = aParm;

                int currentMyInventoryQuiltPatternQuiltSizeID = 0;
                if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString()))
                {
                    currentMyInventoryQuiltPatternQuiltSizeID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString());
                }
                aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNQUILTSIZEID_PARAMETERNAME, currentMyInventoryQuiltPatternQuiltSizeID);
                aParm.OleDbType = OleDbType.Integer;
                aParms[MYINVENTORYQUILTPATTERNQUILTSIZEID_INDEX] = aParm;

                int currentMyInventoryQuiltPatternRatingID = 0;
                if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString()))
                {
                    currentMyInventoryQuiltPatternRatingID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString());
                }
                aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNRATINGID_PARAMETERNAME, currentMyInventoryQuiltPatternRatingID);
                aParm.OleDbType = OleDbType.Integer;
                aParms[MYINVENTORYQUILTPATTERNRATINGID_INDEX] = aParm;

                int currentMyInventoryQuiltPatternMyInventoryListID = 0;
                if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID].ToString()))
                {
                    currentMyInventoryQuiltPatternMyInventoryListID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID].ToString());
                }
                aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_PARAMETERNAME, currentMyInventoryQuiltPatternMyInventoryListID);
                aParm.OleDbType = OleDbType.Integer;
                aParms[MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_INDEX] = aParm;

                // The description is not checked for being numeric; its text goes through
                // FormatStringForSave before it is sent.
                aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNDESCRIPTION_PARAMETERNAME, commonDescriptionFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION].ToString()));
                aParms[MYINVENTORYQUILTPATTERNDESCRIPTION_INDEX] = aParm;

                // The flag is whatever the handler reports for the insert.
                flag = userDAOHandler.ExecuteSproc(SP_INSERT, aParms, userDAOHandler.UserConnectionString);
            }

            userDAOHandler = null;
            commonDescriptionFunctions = null;

            return flag;
        }

        //Update
        private bool Update(DataTable userDataTable, DataRow systemDataRow)
        {
            bool flag = false;

            // Change code text "CHANGE", used only if Update has to fall back to Create.
            String currentChangeCodeText = Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            flag = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return flag;
        }

        //Update
        private bool Update(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            bool flag = false;

            // The current version of the ID is read, so an edited ID targets the stored row with
            // the new ID.
            int currentMyInventoryQuiltPatternID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonDescriptionFunctions = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            // A row marked Modified but not stored yet is inserted instead, carrying the CHANGE
            // code text.
            bool exists = Exists(currentMyInventoryQuiltPatternID);
            if (!exists)
            {
                flag = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The lookup uses only the snapshot Save fetched, with no further query.
                DataRow userDataRow = Find(userDataTable, currentMyInventoryQuiltPatternID);
                bool isChanged = false;
                if (userDataRow != null)
                {
                    isChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    // A row the database has but the snapshot lacks, for example one stored after
                    // the snapshot was taken, is always sent.
                    isChanged = true;
                }
                if (isChanged)
                {
                    // Eight values in the order quilt pattern, amount, size, rating, list,
                    // description, deleted flag, then the ID last in slot 7.
                    OleDbParameter[] aParms = new OleDbParameter[8];

                    OleDbParameter aParm = new OleDbParameter(this.MYINVENTORYQUILTPATTERNID_PARAMETERNAME, systemDataRow[FIELD_MYINVENTORYQUILTPATTERNID]);
                    // The ID is stored under the LASTUPDATED index, which is 7, the last slot.
                    aParms[MYINVENTORYQUILTPATTERNLASTUPDATED_INDEX] = aParm;

                    int currentMyInventoryQuiltPatternQuiltPatternID = 0;
                    if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString()))
                    {
                        currentMyInventoryQuiltPatternQuiltPatternID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString());
                    }
                    aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNQUILTPATTERNID_PARAMETERNAME, currentMyInventoryQuiltPatternQuiltPatternID);
                    aParm.OleDbType = OleDbType.Integer;
                    // Each value below is stored one slot lower than its own INDEX constant, which
                    // yields the order given above.
                    aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

                    decimal currentMyInventoryQuiltPatternAmount = 0;
                    if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString()))
                    {
                        currentMyInventoryQuiltPatternAmount = Convert.ToDecimal(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString());
                    }
                    aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNAMOUNT_PARAMETERNAME, currentMyInventoryQuiltPatternAmount);
                    aParm.OleDbType = OleDbType.Decimal;
                    aParms[MYINVENTORYQUILTPATTERNQUILTPATTERNID_INDEX] = aParm;

                    int currentMyInventoryQuiltPatternQuiltSizeID = 0;
                    if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString()))
                    {
                        currentMyInventoryQuiltPatternQuiltSizeID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString());
                    }
                    aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNQUILTSIZEID_PARAMETERNAME, currentMyInventoryQuiltPatternQuiltSizeID);
                    aParm.OleDbType = OleDbType.Integer;
                    aParms[MYINVENTORYQUILTPATTERNAMOUNT_INDEX] = aParm;

                    int currentMyInventoryQuiltPatternRatingID = 0;
                    if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString()))
                    {
                        currentMyInventoryQuiltPatternRatingID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString());
                    }
                    aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNRATINGID_PARAMETERNAME, currentMyInventoryQuiltPatternRatingID);
                    aParm.OleDbType = OleDbType.Integer;
                    aParms[MYINVENTORYQUILTPATTERNQUILTSIZEID_INDEX] = aParm;

                    int currentMyInventoryQuiltPatternMyInventoryListID = 0;
                    if (userDAOHandler.isNumber(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID].ToString()))
                    {
                        currentMyInventoryQuiltPatternMyInventoryListID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID].ToString());
                    }
                    aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_PARAMETERNAME, currentMyInventoryQuiltPatternMyInventoryListID);
                    aParm.OleDbType = OleDbType.Integer;
                    aParms[MYINVENTORYQUILTPATTERNRATINGID_INDEX] = aParm;

                    aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNDESCRIPTION_PARAMETERNAME, commonDescriptionFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION].ToString()));
                    aParms[MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_INDEX] = aParm;

                    // The deleted-flag text is turned into a boolean and then into the integer the
                    // handler produces, and takes slot 6.
                    aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNISDELETED_PARAMETERNAME, userDAOHandler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNISDELETED].ToString())));
                    aParms[MYINVENTORYQUILTPATTERNDESCRIPTION_INDEX] = aParm;

                    // The flag is whatever the handler reports for the update.
                    flag = userDAOHandler.ExecuteSproc(SP_UPDATE, aParms, userDAOHandler.UserConnectionString);
                }
                else
                {
                    // A row changed back to its stored values (deleted, then undone) needs no
                    // query and counts as saved, so Save goes on to the rows after it.
                    flag = true;
                }
            }

            userDAOHandler = null;
            commonDescriptionFunctions = null;
            commonConvertFunctions = null;

            return flag;
        }

        //Delete
        private bool Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            bool flag = false;

            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            // Change code text "DELETE", passed on to Create when the stored row is missing.
            String currentChangeCodeText = Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // A deleted row gives its values only as they were before the delete. It is brought
            // back and flagged before Create, which reads its columns, and is deleted again after.
            int currentMyInventoryQuiltPatternID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYQUILTPATTERNID, DataRowVersion.Original].ToString());
            systemDataRow.RejectChanges();
            systemDataRow[FIELD_MYINVENTORYQUILTPATTERNISDELETED] = true;

            // Exists is a fresh database query, not a lookup in the snapshot.
            bool exists = Exists(currentMyInventoryQuiltPatternID);
            if (!exists)
            {
                flag = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            // Deleting again puts the row back in the Deleted state, so the AcceptChanges call in
            // Save then removes it from the table.
            systemDataRow.Delete();

            OleDbParameter[] aParms = new OleDbParameter[1];
            OleDbParameter aParm = new OleDbParameter(this.MYINVENTORYQUILTPATTERNID_PARAMETERNAME, currentMyInventoryQuiltPatternID);
            aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

            // The delete query runs whether or not a row was inserted above, and Save sees only
            // this result.
            flag = userDAOHandler.ExecuteSproc(SP_DELETE, aParms, userDAOHandler.UserConnectionString);

            return flag;
        }
        // Delete all current MyInventoryQuiltPatterns in system database for this user based on the MyInventoryList ID. 
        public bool DeleteByMyInventoryList(int inventoryListID)
        {
            bool flag = false;
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            // One query to see whether the list has any stored rows.
            DataRow[] systemDataRows = FindByMyInventoryList(inventoryListID);

            // An empty list counts as done, and no delete query is sent.
            if (systemDataRows.Length == 0) { flag = true; }
            else
            {
                OleDbParameter[] aParms = new OleDbParameter[1];
                // The list ID is the only parameter, in slot 0.
                OleDbParameter aParm = new OleDbParameter(this.MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
                aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

                flag = userDAOHandler.ExecuteSproc(SP_DELETE_BYMYINVENTORYLIST, aParms, userDAOHandler.UserConnectionString);
            }

            userDAOHandler = null;
            return flag;
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Queries the database for one ID, so each call, including each call from Exists, is a
        /// round trip.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] aParms = new OleDbParameter[1];
            OleDbParameter aParm = new OleDbParameter(this.MYINVENTORYQUILTPATTERNID_PARAMETERNAME, id);
            aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, aParms, TABLE_NAME);

            // The result is filtered again locally by the same ID; an empty array comes back when
            // no row matches.
            DataRow[] userDataRows = userDataTable.Select(FIELD_MYINVENTORYQUILTPATTERNID + " = " + id);

            userDAOHandler = null;
            userDataTable = null;

            return userDataRows;
        }
        /// <summary>
        /// Looks only in the given table and runs no query. It returns the first match, or null
        /// when none matches.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;
            DataRow[] userDataRows = userDataTable.Select(FIELD_MYINVENTORYQUILTPATTERNID + " = " + id);
            if (userDataRows != null)
            {
                if (userDataRows.Length > 0)
                {
                    userDataRow = userDataRows[0];
                }
            }
            return userDataRow;
        }
        // Finds all current MyInventoryQuiltPatterns in system database for this user based on the MyInventoryList ID. 
        public DataRow[] FindByMyInventoryList(int inventorylistid)
        {
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] aParms = new OleDbParameter[1];
            OleDbParameter aParm = new OleDbParameter(MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_PARAMETERNAME, inventorylistid);
            aParms[MYINVENTORYQUILTPATTERNID_INDEX] = aParm;

            DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYMYINVENTORYLIST, aParms, TABLE_NAME);

            DataRow[] userDataRows = userDataTable.Select(FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID + " = " + inventorylistid);

            userDAOHandler = null;
            userDataTable = null;

            return userDataRows;
        }

        /// <summary>
        /// True when Find returns at least one row. Create, Update and Delete each call it before
        /// deciding what to send.
        /// </summary>
        public bool Exists(int id)
        {
            bool flag = false;

            // Each call runs a database query.
            DataRow[] aRows = Find(id);
            if (aRows.Length > 0)
            {
                flag = true;
            }

            return flag;
        }

        //Checks for changes to Values
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool isChanged = false;

            // A null on either side reports no change.
            if (userDataRow != null && systemDataRow != null)
            {
                // Nine columns are compared as strings, so values that are equal as numbers can
                // still differ: an amount of 2 against 2.00 gives "2" and "2.00" and counts as a
                // change. Both rows must carry every column compared, including LASTUPDATED and
                // ChangeCode, or the indexer throws.
                if (userDataRow[FIELD_MYINVENTORYQUILTPATTERNID].ToString() != systemDataRow[FIELD_MYINVENTORYQUILTPATTERNID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString() != systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString() != systemDataRow[FIELD_MYINVENTORYQUILTPATTERNAMOUNT].ToString() ||
                    userDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString() != systemDataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString() != systemDataRow[FIELD_MYINVENTORYQUILTPATTERNRATINGID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION].ToString() != systemDataRow[FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION].ToString() ||
                    userDataRow[FIELD_MYINVENTORYQUILTPATTERNLASTUPDATED].ToString() != systemDataRow[FIELD_MYINVENTORYQUILTPATTERNLASTUPDATED].ToString() ||
                    userDataRow[FIELD_MYINVENTORYQUILTPATTERNISDELETED].ToString() != systemDataRow[FIELD_MYINVENTORYQUILTPATTERNISDELETED].ToString() ||
                    userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
                {
                    isChanged = true;
                }
            }
            return isChanged;
        }

        //Gets the Next ID in the Table if there is one
        public int GetNextID()
        {
            easyQuiltPatternsSystemUserDAO_Handler userDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
            // The handler gets the stored value, the max-ID procedure, the table name and the ID
            // column, and its answer replaces the stored value.
            nextID = userDAOHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYINVENTORYQUILTPATTERNID);
            userDAOHandler = null;
            return this.nextID;
        }

        //Gets the Next ID in the Table if there is one
        public int GetNextID(int nextid)
        {
            this.nextID = nextid;
            // The parameterless overload reads the seeded field and writes its result back to it,
            // so the value returned and the value stored are the same.
            this.nextID = GetNextID();
            return this.nextID;
        }
        #endregion
    }
}
