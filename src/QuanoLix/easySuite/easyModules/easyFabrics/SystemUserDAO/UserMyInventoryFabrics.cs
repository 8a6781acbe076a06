/*
 * Moves fabric inventory rows between a caller's in-memory DataTable (the system table) and the
 * user database, calling named stored procedures through easyFabricsSystemUserDAO_Handler. The
 * Load methods fetch user rows and merge them into the system table, or return them as a new
 * table. Save walks the changed rows and sends each to Create, Update or Delete by its RowState.
 * Create and Update call Exists first and hand off to each other, so both act as an
 * insert-or-update. Each method builds its own handler and reads the database again, so no open
 * connection is shared between calls; only currentDataTable and nextID persist on the instance.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
	public class UserMyInventoryFabrics
	{
        /// <summary>
        /// Holds the last table returned by LoadByMyInventoryList or LoadByMyInventoryLists, with
        /// its changes accepted; it stays null until one of those methods gets a non-null table.
        /// </summary>
        public DataTable currentDataTable;

        #region Psuedo Final String Fields

        /// <summary>
        /// TABLE_NAME is the name given to every table fetched here, and the name passed to the
        /// handler with each select.
        /// </summary>
        public readonly string TABLE_NAME = "MYINVENTORYFABRIC";
        public readonly string PLURAL_TABLE_NAME = "MYINVENTORYFABRICS";
        public readonly string MYINVENTORYFABRIC_TABLE_NAME = "MYINVENTORYFABRIC";
        public readonly string MYINVENTORYLIST_TABLE_NAME = "MYINVENTORYLIST";
        /// <summary>
        /// Column names as they appear in the fetched DataTables; the Find and Select filters and
        /// IsChanged index rows by these exact strings.
        /// </summary>
        public readonly string FIELD_MYINVENTORYFABRICID = "MYINVENTORYFABRICID";
        public readonly string FIELD_MYINVENTORYFABRICFABRICID = "MYINVENTORYFABRICFABRICID";
        public readonly string FIELD_MYINVENTORYFABRICAMOUNT = "MYINVENTORYFABRICAMOUNT";
        public readonly string FIELD_MYINVENTORYFABRICMEASUREMENTID = "MYINVENTORYFABRICMEASUREMENTID";
        public readonly string FIELD_MYINVENTORYFABRICPRECUTID = "MYINVENTORYFABRICPRECUTID";
        public readonly string FIELD_MYINVENTORYFABRICRATINGID = "MYINVENTORYFABRICRATINGID";
        public readonly string FIELD_MYINVENTORYFABRICDESCRIPTION = "MYINVENTORYFABRICDESCRIPTION";
        public readonly string FIELD_MYINVENTORYFABRICMYINVENTORYLISTID = "MYINVENTORYFABRICMYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYFABRICLASTUPDATED = "MYINVENTORYFABRICLASTUPDATED";
        public readonly string FIELD_MYINVENTORYFABRICISDELETED = "MYINVENTORYFABRICISDELETED";
        /// <summary>
        /// IsChanged compares this column too, so both tables it is given must contain a ChangeCode
        /// column.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "ChangeCode";

        /// <summary>
        /// Lookup column names for the fabric, measurement, pre-cut, rating and inventory-list
        /// tables; none of the methods here reads them.
        /// </summary>
        public readonly string FIELD_FABRICID = "FABRICID";
        public readonly string FIELD_FABRICNAME = "FABRICNAME";

        public readonly string FIELD_MEASUREMENTID = "MEASUREMENTID";
        public readonly string FIELD_MEASUREMENTNAME = "MEASUREMENTNAME";

        public readonly string FIELD_PRECUTID = "PRECUTID";
        public readonly string FIELD_PRECUTNAME = "PRECUTNAME";

        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";

        public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";

        #endregion

        #region Psuedo Final Query Fields

        /// <summary>
        /// Stored procedure names; each call below passes one of these to GetUserDataTable or
        /// ExecuteSproc.
        /// </summary>
        public readonly string SP_SELECT = "MYINVENTORYFABRIC_SELECT";
        public readonly string SP_SELECT_ALL = "MYINVENTORYFABRIC_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYINVENTORYFABRIC_SELECT_TOP";
        public readonly string SP_SELECT_BYMYINVENTORYLIST = "MYINVENTORYFABRIC_SELECT_BYMYINVENTORYLIST";
        public readonly string SP_SELECT_BYMYINVENTORYLISTS = "MYINVENTORYFABRIC_SELECT_BYMYINVENTORYLISTS";
        public readonly string SP_SELECT_MAXID = "MYINVENTORYFABRIC_SELECT_MAXID";
        public readonly string SP_INSERT = "MYINVENTORYFABRIC_INSERT";
        public readonly string SP_UPDATE = "MYINVENTORYFABRIC_UPDATE";
        public readonly string SP_DELETE = "MYINVENTORYFABRIC_DELETE";
        public readonly string SP_DELETE_BYMYINVENTORYLIST = "MYINVENTORYFABRIC_DELETE_BYMYINVENTORYLIST";

        #endregion

        #region Psuedo Final Parameter Indexes

        /// <summary>
        /// Slots in the OleDbParameter arrays; one-parameter calls all put their value in slot 0
        /// under MYINVENTORYFABRICID_INDEX, whatever that value is.
        /// </summary>
        public readonly int MYINVENTORYFABRICID_INDEX = 0;
        public readonly int MYINVENTORYFABRICFABRICID_INDEX = 1;
        public readonly int MYINVENTORYFABRICAMOUNT_INDEX = 2;
        public readonly int MYINVENTORYFABRICMEASUREMENTID_INDEX = 3;
        public readonly int MYINVENTORYFABRICPRECUTID_INDEX = 4;
        public readonly int MYINVENTORYFABRICRATINGID_INDEX = 5;
        public readonly int MYINVENTORYFABRICMYINVENTORYLISTID_INDEX = 6;
        public readonly int MYINVENTORYFABRICDESCRIPTION_INDEX = 7;
        public readonly int MYINVENTORYFABRICLASTUPDATED_INDEX = 8;
        public readonly int MYINVENTORYFABRICISDELETED_INDEX = 9;
        public readonly int MYINVENTORYFABRICCHANGECODE_INDEX = 10;

        #endregion

        #region Psuedo Final Parameter Names

        /// <summary>
        /// Parameter names sent with each value; each one-value call pairs the name of the value it
        /// sends with slot 0.
        /// </summary>
        public readonly string MYINVENTORYFABRICID_PARAMETERNAME = "@MyInventoryFabricID";
        public readonly string MYINVENTORYFABRICFABRICID_PARAMETERNAME = "@MyInventoryFabricFabricID";
        public readonly string MYINVENTORYFABRICAMOUNT_PARAMETERNAME = "@MyInventoryFabricAmount";
        public readonly string MYINVENTORYFABRICMEASUREMENTID_PARAMETERNAME = "@MyInventoryFabricMeasurementID";
        public readonly string MYINVENTORYFABRICPRECUTID_PARAMETERNAME = "@MyInventoryFabricPreCutID";
        public readonly string MYINVENTORYFABRICRATINGID_PARAMETERNAME = "@MyInventoryFabricRatingID";
        public readonly string MYINVENTORYFABRICDESCRIPTION_PARAMETERNAME = "@MyInventoryFabricDescription";
        public readonly string MYINVENTORYFABRICMYINVENTORYLISTID_PARAMETERNAME = "@MyInventoryFabricMyInventoryListID";
        /// <summary>
        /// Used only by LoadByMyInventoryLists, which sends the list IDs as one string value.
        /// </summary>
        public readonly string MYINVENTORYFABRICMYINVENTORYLISTIDS_PARAMETERNAME = "@MyInventoryFabricMyInventoryListIDS";
        public readonly string MYINVENTORYFABRICLASTUPDATED_PARAMETERNAME = "@MyInventoryFabricLastUpdated";
        public readonly string MYINVENTORYFABRICISDELETED_PARAMETERNAME = "@MyInventoryFabricIsDeleted";
        public readonly string MYINVENTORYFABRICCHANGECODE_PARAMETERNAME = "@MyInventoryFabricChangeCode";
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

        #endregion

        /// <summary>
        /// Carries the last ID returned across GetNextID calls on the same instance; it starts at 0
        /// and GetNextID(int) overwrites it.
        /// </summary>
        private int nextID = 0;

		public UserMyInventoryFabrics()
		{
        }

        /// <summary>
        /// Fetches every user row and merges it into systemDataTable by ID, using the is-deleted
        /// column for the handler's merge. If the system table has no ID column, it comes back
        /// untouched and the fetched rows are dropped.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            DataTable userDataTable = userProjects.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYFABRICID))
            {
                systemDataTable = userProjects.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYFABRICID, FIELD_MYINVENTORYFABRICISDELETED);
            }
            userProjects = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Fetches the user row with this ID and merges it into systemDataTable. Unlike
        /// Load(DataTable), it does not check for the ID column before merging.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyFabricsSystemUserDAO_Handler userDataTableHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] myParams = new OleDbParameter[1];
            OleDbParameter id_Param = new OleDbParameter(MYINVENTORYFABRICID_PARAMETERNAME, id);
            myParams[MYINVENTORYFABRICID_INDEX] = id_Param;
            DataTable userDataTable = userDataTableHandler.GetUserDataTable(SP_SELECT, myParams, TABLE_NAME);
            systemDataTable = userDataTableHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYFABRICID, FIELD_MYINVENTORYFABRICISDELETED, id);
            userDataTableHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Sends numberOfRows as the only argument to the top-rows procedure, in slot 0. The result
        /// is merged like Load(DataTable), but without the ID column check.
        /// </summary>
        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] myParams = new OleDbParameter[1];
            OleDbParameter numberOfRows_Param = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            myParams[MYINVENTORYFABRICID_INDEX] = numberOfRows_Param;
            DataTable userDataTable = userProjects.GetUserDataTable(SP_SELECT_TOP, myParams, TABLE_NAME);
            systemDataTable = userProjects.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYFABRICID, FIELD_MYINVENTORYFABRICISDELETED);
            userProjects = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Returns the user rows for one inventory list as a fresh table instead of merging them.
        /// It also keeps that table in currentDataTable with every row accepted, so each RowState
        /// reads Unchanged until the caller edits it. A null from the handler is passed back and
        /// leaves currentDataTable as it was.
        /// </summary>
        public DataTable LoadByMyInventoryList(int inventoryListID)
        {
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] myParams = new OleDbParameter[1];
            OleDbParameter id_Param = new OleDbParameter(MYINVENTORYFABRICMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
            myParams[MYINVENTORYFABRICID_INDEX] = id_Param;
            DataTable userDataTable = userProjects.GetUserDataTable(SP_SELECT_BYMYINVENTORYLIST, myParams, TABLE_NAME);
            if (userDataTable != null)
            {
                // Renaming ensures the returned table carries TABLE_NAME whatever name the handler
                // gave it.
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }
            userProjects = null;

            return userDataTable;
        }

        /// <summary>
        /// Same as LoadByMyInventoryList, but sends inventoryListIDs as one string parameter. The
        /// procedure is left to interpret that string, and this method does not parse it.
        /// </summary>
        public DataTable LoadByMyInventoryLists(string inventoryListIDs)
        {
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] myParams = new OleDbParameter[1];
            OleDbParameter id_Param = new OleDbParameter(MYINVENTORYFABRICMYINVENTORYLISTIDS_PARAMETERNAME, inventoryListIDs);
            myParams[MYINVENTORYFABRICID_INDEX] = id_Param;
            DataTable userDataTable = userProjects.GetUserDataTable(SP_SELECT_BYMYINVENTORYLISTS, myParams, TABLE_NAME);
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }
            userProjects = null;

            return userDataTable;
        }

        /// <summary>
        /// Saves every row whose state is not Unchanged and stops at the first failure; each row
        /// saved is accepted, and the failed row and the rows after it keep their changes for a
        /// later Save. A null table returns false.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            // isSaved stays false for a null table; it ends false when a row fails, and true when
            // every changed row saves.
            bool isSaved = false;
            bool rowsChanged = false;
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            // Fetched once for the whole pass, so Update compares each row against this snapshot
            // and does not see rows written earlier in the same loop.
            DataTable userDataTable = userProjects.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    // Only Added, Modified and Deleted rows go on to SaveData. For example, with
                    // three rows where only the second is Modified, one save runs and only that
                    // row is accepted.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        rowsChanged = true;
                        isSaved = SaveData(userDataTable, systemDataRow);
                        if (!isSaved)
                        {
                            break;
                        }
                        // Accepting after a successful save resets Added and Modified rows to
                        // Unchanged and drops Deleted rows from the table, so a later Save does
                        // not send them again.
                        systemDataRow.AcceptChanges();
                    }
                }
                // A table with rows that are all Unchanged, or no rows at all, counts as saved.
                if (!rowsChanged)
                {
                    isSaved = true;
                }
            }
            userProjects = null;
            userDataTable = null;

            return isSaved;
        }

        /// <summary>
        /// Saves the single row whose ID equals id, using a user table fetched for that ID alone.
        /// Select with only a filter leaves Deleted rows out, so a deleted row is never found here.
        /// The result is false when the ID column is missing, no row matches or the row is
        /// Unchanged. The row is not accepted afterwards.
        /// </summary>
        public bool Save(DataTable systemDataTable, int id)
        {
            bool isSaved = false;
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] myParams = new OleDbParameter[1];
            OleDbParameter id_Param = new OleDbParameter(MYINVENTORYFABRICID_PARAMETERNAME, id);
            myParams[MYINVENTORYFABRICID_INDEX] = id_Param;
            DataTable userDataTable = userProjects.GetUserDataTable(SP_SELECT, myParams, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYFABRICID))
            {
                // The filter is built as text, e.g. id 42 gives "MYINVENTORYFABRICID = 42"; only
                // the first match is saved.
                DataRow[] rows = systemDataTable.Select(FIELD_MYINVENTORYFABRICID + " = " + id);
                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        if (rows[0].RowState != DataRowState.Unchanged)
                        {
                            isSaved = SaveData(userDataTable, rows[0]);
                        }
                    }
                }
            }
            userProjects = null;
            userDataTable = null;

            return isSaved;
        }

        /// <summary>
        /// Sends the row to the method for its RowState; a Detached or Unchanged row matches no
        /// case and returns false.
        /// </summary>
        private bool SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            bool isSaved = false;
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    isSaved = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    isSaved = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    isSaved = Delete(userDataTable, systemDataRow);
                    break;
            }
            return isSaved;
        }

        /// <summary>
        /// Passes the ADD change code, as upper-case text of the enum name, on to the
        /// three-argument Create.
        /// </summary>
        private bool Create(DataTable userDataTable, DataRow systemDataRow)
        {
            bool isCreated = false;
            string currentChangeCodeText = System.Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            isCreated = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return isCreated;
        }

        /// <summary>
        /// Inserts the row, or sends it to Update when Exists finds its ID already stored. The ID
        /// is parsed from the row's text, so a non-numeric ID throws a FormatException before any
        /// database call.
        /// </summary>
        private bool Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool isCreated = false;
            int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICID].ToString());
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            // Exists runs its own select for this ID, so the check reflects the database now, not
            // the userDataTable snapshot.
            bool exists = Exists(id);
            if (exists)
            {
                isCreated = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The insert sends eight values in slots 0 to 7; last-updated, is-deleted and
                // change code are not part of it.
                OleDbParameter[] myParams = new OleDbParameter[8];
                OleDbParameter userProjectsTask_Param;

                userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICID_PARAMETERNAME, systemDataRow[FIELD_MYINVENTORYFABRICID]);
                myParams[MYINVENTORYFABRICID_INDEX] = userProjectsTask_Param;

                // Each numeric field is sent as 0 when handler.isNumber rejects its text, e.g. an
                // empty or DBNull fabric ID (whose text is "") goes as 0 and not as a null.
                int fabricID = 0;
                if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICFABRICID].ToString()))
                {
                    fabricID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICFABRICID].ToString());
                }
                userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICFABRICID_PARAMETERNAME, fabricID);
                userProjectsTask_Param.OleDbType = OleDbType.Integer;
                myParams[MYINVENTORYFABRICFABRICID_INDEX] = userProjectsTask_Param;

                // The amount uses decimal instead of int, so "2.5" is sent as 2.5 with
                // OleDbType.Decimal.
                decimal amount = 0;
                if (userProjects.isNumber((systemDataRow[FIELD_MYINVENTORYFABRICAMOUNT].ToString())))
                {
                    amount = Convert.ToDecimal(systemDataRow[FIELD_MYINVENTORYFABRICAMOUNT].ToString());
                }

                userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICAMOUNT_PARAMETERNAME, amount);
                userProjectsTask_Param.OleDbType = OleDbType.Decimal;
                myParams[MYINVENTORYFABRICAMOUNT_INDEX] = userProjectsTask_Param;

                int measurementID = 0;
                if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString()))
                {
                    measurementID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString());
                }
                userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICMEASUREMENTID_PARAMETERNAME, measurementID);
                userProjectsTask_Param.OleDbType = OleDbType.Integer;
                myParams[MYINVENTORYFABRICMEASUREMENTID_INDEX] = userProjectsTask_Param;

                int preCutID = 0;
                if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICPRECUTID].ToString()))
                {
                    preCutID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICPRECUTID].ToString());
                }
                userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICPRECUTID_PARAMETERNAME, preCutID);
                userProjectsTask_Param.OleDbType = OleDbType.Integer;
                myParams[MYINVENTORYFABRICPRECUTID_INDEX] = userProjectsTask_Param;

                int ratingID = 0;
                if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICRATINGID].ToString()))
                {
                    ratingID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICRATINGID].ToString());
                }
                userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICRATINGID_PARAMETERNAME, ratingID);
                userProjectsTask_Param.OleDbType = OleDbType.Integer;
                myParams[MYINVENTORYFABRICRATINGID_INDEX] = userProjectsTask_Param;

                int inventoryListID = 0;
                if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICMYINVENTORYLISTID].ToString()))
                {
                    inventoryListID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICMYINVENTORYLISTID].ToString());
                }
                userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
                userProjectsTask_Param.OleDbType = OleDbType.Integer;
                myParams[MYINVENTORYFABRICMYINVENTORYLISTID_INDEX] = userProjectsTask_Param;

                // The description text goes through FormatStringForSave before it is stored; the
                // other fields are sent as parsed.
                userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICDESCRIPTION_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYFABRICDESCRIPTION].ToString()));
                myParams[MYINVENTORYFABRICDESCRIPTION_INDEX] = userProjectsTask_Param;

                // The result is whatever ExecuteSproc reports for the insert on the user
                // connection.
                isCreated = userProjects.ExecuteSproc(SP_INSERT, myParams, userProjects.UserConnectionString);
            }
            userProjects = null;
            formatFunctions = null;

            return isCreated;
        }

        /// <summary>
        /// Passes the CHANGE change code, as upper-case text of the enum name, on to the
        /// three-argument Update.
        /// </summary>
        private bool Update(DataTable userDataTable, DataRow systemDataRow)
        {
            bool isUpdated = false;
            string currentChangeCodeText = System.Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            isUpdated = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return isUpdated;
        }

        /// <summary>
        /// Updates a stored row only when it differs from the user snapshot; a row whose ID is not
        /// stored is sent to Create instead. A row missing from userDataTable but present in the
        /// database counts as changed and is written.
        /// </summary>
        private bool Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool isUpdated = false;
            int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICID].ToString());
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions convFunctions = new CommonConvertFunctions();
            bool exists = Exists(id);
            if (!exists)
            {
                isUpdated = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The comparison uses the snapshot passed in, not a fresh read, so edits made
                // elsewhere since the snapshot count as differences.
                DataRow userDataRow = Find(userDataTable, id);
                bool dataChanged = false;
                if (userDataRow != null)
                {
                    dataChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    dataChanged = true;
                }

                // The update procedure runs only when dataChanged is true; otherwise there is
                // nothing to write, nothing is sent and the row counts as saved.
                isUpdated = !dataChanged;
                if (dataChanged)
                {
                    // This call fills nine slots and includes the is-deleted flag as an int,
                    // unlike the eight-value insert.
                    OleDbParameter[] myParams = new OleDbParameter[9];
                    OleDbParameter userProjectsTask_Param;

                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICID_PARAMETERNAME, systemDataRow[FIELD_MYINVENTORYFABRICID]);
                    myParams[MYINVENTORYFABRICLASTUPDATED_INDEX] = userProjectsTask_Param;

                    int fabricID = 0;
                    if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICFABRICID].ToString()))
                    {
                        fabricID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICFABRICID].ToString());
                    }
                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICFABRICID_PARAMETERNAME, fabricID);
                    userProjectsTask_Param.OleDbType = OleDbType.Integer;
                    myParams[MYINVENTORYFABRICID_INDEX] = userProjectsTask_Param;

                    decimal amount = 0;
                    if (userProjects.isNumber((systemDataRow[FIELD_MYINVENTORYFABRICAMOUNT].ToString())))
                    {
                        amount = Convert.ToDecimal(systemDataRow[FIELD_MYINVENTORYFABRICAMOUNT].ToString());
                    }

                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICAMOUNT_PARAMETERNAME, amount);
                    userProjectsTask_Param.OleDbType = OleDbType.Decimal;
                    myParams[MYINVENTORYFABRICFABRICID_INDEX] = userProjectsTask_Param;

                    int measurementID = 0;
                    if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString()))
                    {
                        measurementID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString());
                    }
                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICMEASUREMENTID_PARAMETERNAME, measurementID);
                    userProjectsTask_Param.OleDbType = OleDbType.Integer;
                    myParams[MYINVENTORYFABRICAMOUNT_INDEX] = userProjectsTask_Param;

                    int preCutID = 0;
                    if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICPRECUTID].ToString()))
                    {
                        preCutID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICPRECUTID].ToString());
                    }
                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICPRECUTID_PARAMETERNAME, preCutID);
                    userProjectsTask_Param.OleDbType = OleDbType.Integer;
                    myParams[MYINVENTORYFABRICMEASUREMENTID_INDEX] = userProjectsTask_Param;

                    int ratingID = 0;
                    if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICRATINGID].ToString()))
                    {
                        ratingID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICRATINGID].ToString());
                    }
                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICRATINGID_PARAMETERNAME, ratingID);
                    userProjectsTask_Param.OleDbType = OleDbType.Integer;
                    myParams[MYINVENTORYFABRICPRECUTID_INDEX] = userProjectsTask_Param;

                    int inventoryListID = 0;
                    if (userProjects.isNumber(systemDataRow[FIELD_MYINVENTORYFABRICMYINVENTORYLISTID].ToString()))
                    {
                        inventoryListID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICMYINVENTORYLISTID].ToString());
                    }
                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
                    userProjectsTask_Param.OleDbType = OleDbType.Integer;
                    myParams[MYINVENTORYFABRICRATINGID_INDEX] = userProjectsTask_Param;

                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICDESCRIPTION_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYFABRICDESCRIPTION].ToString()));
                    myParams[MYINVENTORYFABRICMYINVENTORYLISTID_INDEX] = userProjectsTask_Param;

                    // The is-deleted text is read as a boolean and then turned into an int by the
                    // handler before it is sent.
                    userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICISDELETED_PARAMETERNAME, userProjects.ConvertBooleanToInt(convFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYINVENTORYFABRICISDELETED].ToString())));
                    myParams[MYINVENTORYFABRICDESCRIPTION_INDEX] = userProjectsTask_Param;

                    isUpdated = userProjects.ExecuteSproc(SP_UPDATE, myParams, userProjects.UserConnectionString);
                }
            }
            userProjects = null;
            formatFunctions = null;
            convFunctions = null;

            return isUpdated;
        }

        /// <summary>
        /// Handles a row in the Deleted state: it may first store the row as a deleted record, then
        /// runs the delete procedure by ID. The row leaves in the Deleted state again, so Save's
        /// AcceptChanges removes it from the system table.
        /// </summary>
        private bool Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            bool isDeleted = false;
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            string currentChangeCodeText = System.Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // A deleted row gives its values only as they were before the delete.
            int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYFABRICID, DataRowVersion.Original].ToString());
            // The row is brought back and marked deleted before anything is written, so a row that
            // Create inserts here is stored already flagged as deleted; it is deleted again after.
            systemDataRow.RejectChanges();
            // Setting the flag after RejectChanges marks the restored row Modified, which allows
            // values to be written to it again.
            systemDataRow[FIELD_MYINVENTORYFABRICISDELETED] = true;
            // Only an ID the database lacks is inserted first; a stored ID goes straight to the
            // delete procedure.
            bool exists = Exists(id);
            if (!exists)
            {
                isDeleted = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            // Deleting again restores the Deleted state the row had when Save picked it up.
            systemDataRow.Delete();
            OleDbParameter[] myParams = new OleDbParameter[1];
            OleDbParameter userProjectsTask_Param;
            userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICID_PARAMETERNAME, id);
            myParams[MYINVENTORYFABRICID_INDEX] = userProjectsTask_Param;
            
            // The delete procedure runs whether or not the row was inserted just before, and its
            // result is what the method returns.
            isDeleted = userProjects.ExecuteSproc(SP_DELETE, myParams, userProjects.UserConnectionString);

            return isDeleted;
        }

        /// <summary>
        /// Deletes every stored row of one inventory list. It reads the list first, and when no row
        /// is found it returns true without calling the delete procedure.
        /// </summary>
        public bool DeleteByMyInventoryList(int inventoryListID)
        {
            bool isDeleted = false;
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            DataRow[] rows = FindByMyInventoryList(inventoryListID);
            if (rows.Length == 0)
                isDeleted = true;
            else
            {
                OleDbParameter[] myParams = new OleDbParameter[1];
                OleDbParameter userProjectsTask_Param = new OleDbParameter(MYINVENTORYFABRICMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
                myParams[MYINVENTORYFABRICID_INDEX] = userProjectsTask_Param;
                isDeleted = userProjects.ExecuteSproc(SP_DELETE_BYMYINVENTORYLIST, myParams, userProjects.UserConnectionString);
            }
            userProjects = null;
            
            return isDeleted;
        }

        /// <summary>
        /// Runs the single-ID select and filters the result by ID again, returning a possibly empty
        /// array; Exists relies on this array to count matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] myParams = new OleDbParameter[1];
            OleDbParameter id_Param = new OleDbParameter(MYINVENTORYFABRICID_PARAMETERNAME, id);
            myParams[MYINVENTORYFABRICID_INDEX] = id_Param;
            DataTable userDataTable = userProjects.GetUserDataTable(SP_SELECT, myParams, TABLE_NAME);
            DataRow[] rows = userDataTable.Select(FIELD_MYINVENTORYFABRICID + " = " + id);
            userProjects = null;
            userDataTable = null;

            return rows;
        }

        /// <summary>
        /// Looks up the first row with this ID in a table already in memory, with no database call;
        /// it returns null when nothing matches.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;

            DataRow[] rows = userDataTable.Select(FIELD_MYINVENTORYFABRICID + " = " + id);
            if (rows != null)
            {
                if (rows.Length > 0)
                {
                    userDataRow = rows[0];
                }
            }

            return userDataRow;
        }

        /// <summary>
        /// Runs the list select and filters the result again by list ID, e.g. list 7 gives the
        /// filter "MYINVENTORYFABRICMYINVENTORYLISTID = 7". It calls Select on the returned table
        /// directly, so it needs the handler to return a table.
        /// </summary>
        public DataRow[] FindByMyInventoryList(int inventorylistid)
        {
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] myParams = new OleDbParameter[1];
            OleDbParameter id_Param = new OleDbParameter(MYINVENTORYFABRICMYINVENTORYLISTID_PARAMETERNAME, inventorylistid);
            myParams[MYINVENTORYFABRICID_INDEX] = id_Param;
            DataTable userDataTable = userProjects.GetUserDataTable(SP_SELECT_BYMYINVENTORYLIST, myParams, TABLE_NAME);
            DataRow[] rows = userDataTable.Select(FIELD_MYINVENTORYFABRICMYINVENTORYLISTID + " = " + inventorylistid);
            userProjects = null;
            userDataTable = null;

            return rows;
        }

        /// <summary>
        /// True when the select by this ID returns at least one row; each call is a fresh database
        /// read.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;

            DataRow[] rows = Find(id);
            if (rows.Length > 0)
            {
                exists = true;
            }

            return exists;
        }

        /// <summary>
        /// Compares each column by its text form, including last-updated and ChangeCode; it returns
        /// true only when both rows are non-null and a listed column differs.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            // Text comparison means equal values with different text count as a change: a decimal
            // amount of 2.50 gives "2.50" while 2.5 gives "2.5". DBNull gives "" and so matches an
            // empty string.
            bool found = false;
            if (userDataRow != null && systemDataRow != null)
            {
                if (!(userDataRow[FIELD_MYINVENTORYFABRICID].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICID].ToString()
                    &&
                    userDataRow[FIELD_MYINVENTORYFABRICFABRICID].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICFABRICID].ToString()
                    &&
                    userDataRow[FIELD_MYINVENTORYFABRICAMOUNT].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICAMOUNT].ToString()
                    &&
                    userDataRow[FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString()
                    &&
                    userDataRow[FIELD_MYINVENTORYFABRICPRECUTID].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICPRECUTID].ToString()
                    &&
                    userDataRow[FIELD_MYINVENTORYFABRICRATINGID].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICRATINGID].ToString()
                    &&
                    userDataRow[FIELD_MYINVENTORYFABRICDESCRIPTION].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICDESCRIPTION].ToString()
                    &&
                    userDataRow[FIELD_MYINVENTORYFABRICLASTUPDATED].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICLASTUPDATED].ToString()
                    &&
                    userDataRow[FIELD_MYINVENTORYFABRICISDELETED].ToString() == systemDataRow[FIELD_MYINVENTORYFABRICISDELETED].ToString()
                    &&
                    userDataRow[FIELD_CHANGECODE].ToString() == systemDataRow[FIELD_CHANGECODE].ToString()
                    ))
                {
                    found = true;
                }
            }

            return found;
        }

        /// <summary>
        /// Asks the handler for the next ID, passing the stored nextID together with the max-ID
        /// procedure, table and ID column, and stores the answer in nextID for the following call.
        /// </summary>
        public int GetNextID()
        {
            easyFabricsSystemUserDAO_Handler userProjects = new easyFabricsSystemUserDAO_Handler();
            nextID = userProjects.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYINVENTORYFABRICID);
            userProjects = null;
            return nextID;
        }

        /// <summary>
        /// Seeds nextID with the caller's value before the lookup, so the handler gets that value
        /// and not the one left by the last call.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }
    }
}
