/*
 * Reads and writes the rows that link modules to keywords in a user data store, using stored
 * procedures that easyWebsitesSystemUserDAO_Handler runs. The load methods fetch user rows and
 * pass them, together with a caller's DataTable, to the handler's LoadUserData, and return
 * whatever table it gives back. Save walks the caller's table and sends each row that is not
 * Unchanged, by its RowState, to Create, Update or Delete. Those methods check the store through
 * Exists, which runs the select procedure once per call. Create and Update hand the row to each
 * other when that check disagrees with the row state. GetNextID keeps the last id it produced in a
 * private field between calls.
 */
namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using QuanoLix.easySuite.Controllers.CommonFunctions;

    /// <summary>
    /// Each method creates its own handler, so the methods here share no connection or table
    /// between calls; nextID is the only private field they read or write.
    /// </summary>
    public class UserModuleKeywords
    {
        #region Data members and properties

        public System.Data.DataTable currentDataTable;

        /// <summary>
        /// Passed as the table name to GetUserDataTable and GetNextID, so the tables these methods
        /// get back carry this name.
        /// </summary>
        public readonly string TABLE_NAME = "MODULEKEYWORD";

        public readonly string PLURAL_TABLE_NAME = "MODULEKEYWORDS";

        public readonly string KEYWORD_TABLE_NAME = "KEYWORD";

        public readonly string MODULE_TABLE_NAME = "MODULE";

        /// <summary>
        /// The same column names are used to read the caller's rows and the rows the procedures
        /// return, so both tables must have these columns, because reading a missing column from a
        /// DataRow throws.
        /// </summary>
        public readonly string FIELD_MODULEKEYWORDID = "MODULEKEYWORDID";

        public readonly string FIELD_MODULEKEYWORDKEYWORDID = "MODULEKEYWORDKEYWORDID";

        public readonly string FIELD_MODULEKEYWORDKEYWORDNAME = "MODULEKEYWORDKEYWORDNAME";

        public readonly string FIELD_MODULEKEYWORDMODULEID = "MODULEKEYWORDMODULEID";

        public readonly string FIELD_MODULEKEYWORDMODULENAME = "MODULEKEYWORDMODULENAME";

        public readonly string FIELD_MODULEKEYWORDLASTUPDATED = "MODULEKEYWORDLASTUPDATED";

        public readonly string FIELD_MODULEKEYWORDISDELETED = "MODULEKEYWORDISDELETED";

        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string FIELD_KEYWORDID = "KEYWORDID";

        public readonly string FIELD_MODULEID = "MODULEID";

        /// <summary>
        /// As built below, SP_SELECT and SP_DELETE get one parameter (the id), SP_SELECT_BYMODULE
        /// gets the module id, SP_INSERT gets three and SP_UPDATE gets five.
        /// </summary>
        public readonly string SP_SELECT = "MODULEKEYWORD_SELECT";

        public readonly string SP_SELECT_ALL = "MODULEKEYWORD_SELECT_ALL";

        public readonly string SP_SELECT_BYMODULE = "MODULEKEYWORD_SELECT_BYMODULE";

        public readonly string SP_SELECT_MAXID = "MODULEKEYWORD_SELECT_MAXID";

        public readonly string SP_INSERT = "MODULEKEYWORD_INSERT";

        public readonly string SP_UPDATE = "MODULEKEYWORD_UPDATE";

        public readonly string SP_DELETE = "MODULEKEYWORD_DELETE";

        /// <summary>
        /// Slots in the OleDbParameter arrays. OleDb binds parameters by position, not by name, so
        /// the slot a value is put in sets the order in which the procedure receives it.
        /// </summary>
        public readonly int MODULEKEYWORDID_INDEX = 0;
        public readonly int MODULEKEYWORDMODULEID_INDEX = 1;
        public readonly int MODULEKEYWORDKEYWORDID_INDEX = 2;
        public readonly int MODULEKEYWORDLASTUPDATED_INDEX = 3;
        public readonly int MODULEKEYWORDISDELETED_INDEX = 4;
        public readonly int MODULEKEYWORDCHANGECODE_INDEX = 5;

        public readonly string MODULEKEYWORDID_PARAMETERNAME = "@ModuleKeywordID";

        public readonly string MODULEKEYWORDMODULEID_PARAMETERNAME = "@ModuleKeywordModuleID";

        public readonly string MODULEKEYWORDKEYWORDID_PARAMETERNAME = "@ModuleKeywordKeywordID";

        public readonly string MODULEKEYWORDLASTUPDATED_PARAMETERNAME = "@ModuleKeywordLastUpdated";

        public readonly string MODULEKEYWORDISDELETED_PARAMETERNAME = "@ModuleKeywordIsDeleted";

        public readonly string MODULEKEYWORDCHANGECODE_PARAMETERNAME = "@ModuleKeywordChangeCode";

        /// <summary>
        /// The last id returned by GetNextID, starting at 0, and handed back to the handler on the
        /// next call.
        /// </summary>
        private int nextID = 0;

        #endregion

        #region Constructors and destructors

        public UserModuleKeywords()
        {
        }

        #endregion

        #region Load methods used to load data from the data store

        /// <summary>
        /// Runs SP_SELECT_ALL with no parameters and gives LoadUserData the id column and the
        /// is-deleted column to work with.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            System.Data.DataTable userDataTable = handler.GetUserDataTable(
                      this.SP_SELECT_ALL, null, this.TABLE_NAME);

            systemDataTable = handler.LoadUserData(
                systemDataTable, userDataTable,
                FIELD_MODULEKEYWORDID, FIELD_MODULEKEYWORDISDELETED);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Fetches only the stored row with this id (the single parameter in slot 0) and also
        /// passes the id to LoadUserData.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, int id)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter objModuleKeywordId =
                new OleDbParameter(this.MODULEKEYWORDID_PARAMETERNAME, id);

            oleDbParameters[this.MODULEKEYWORDID_INDEX] = objModuleKeywordId;

            System.Data.DataTable userDataTable = handler.GetUserDataTable(
                this.SP_SELECT, oleDbParameters, this.TABLE_NAME);

            systemDataTable = handler.LoadUserData(
               systemDataTable, userDataTable,
               FIELD_MODULEKEYWORDID, FIELD_MODULEKEYWORDISDELETED, id);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// The module id goes in slot 0, which MODULEKEYWORDID_INDEX names, and this is the only
        /// slot of the one-element array.
        /// </summary>
        public System.Data.DataTable LoadByModule(System.Data.DataTable systemDataTable,
            int moduleid)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter objModuleKeywordModuleId =
                new OleDbParameter(this.MODULEKEYWORDMODULEID_PARAMETERNAME, moduleid);

            oleDbParameters[this.MODULEKEYWORDID_INDEX] = objModuleKeywordModuleId;

            System.Data.DataTable userDataTable = handler.GetUserDataTable(
                this.SP_SELECT_BYMODULE, oleDbParameters, this.TABLE_NAME);

            // The user's links of the module are matched on their module id.
            systemDataTable = handler.LoadUserData(
               systemDataTable, userDataTable,
               FIELD_MODULEKEYWORDID, FIELD_MODULEKEYWORDISDELETED, FIELD_MODULEKEYWORDMODULEID, moduleid);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// This overload takes an extra item id, runs the same SP_SELECT_BYMODULE procedure as the
        /// one-id overload and returns the table LoadUserData gives back.
        /// </summary>
        public System.Data.DataTable LoadByModule(System.Data.DataTable systemDataTable, 
            int moduleid, int moduleitemid)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[2];

            OleDbParameter objModuleKeywordModuleId =
                new OleDbParameter(this.MODULEKEYWORDMODULEID_PARAMETERNAME, moduleid);

            oleDbParameters[this.MODULEKEYWORDMODULEID_INDEX] = objModuleKeywordModuleId;

            OleDbParameter moduleKeywordItemId =
              new OleDbParameter(this.MODULEKEYWORDMODULEID_PARAMETERNAME, 
              moduleitemid);

            oleDbParameters[this.MODULEKEYWORDMODULEID_INDEX] = moduleKeywordItemId;

            System.Data.DataTable userDataTable = handler.GetUserDataTable(
                this.SP_SELECT_BYMODULE, oleDbParameters, this.TABLE_NAME);

            systemDataTable = handler.LoadUserData(
               systemDataTable, userDataTable,
               FIELD_MODULEKEYWORDMODULEID, FIELD_MODULEKEYWORDISDELETED,
               this.FIELD_MODULEKEYWORDMODULEID, moduleid, moduleitemid);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        #endregion

        #region Modification methods used to save data to the data store

        /// <summary>
        /// Loads every stored row once with SP_SELECT_ALL, so that Update can compare against
        /// stored values without a query per row; Exists still queries the store once for each row
        /// saved. With a null table nothing is saved, and the method returns true whenever it does
        /// not throw.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            System.Data.DataTable userDataTable = 
                handler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);

            if (systemDataTable != null)
            {
                // DataTable.Rows also holds rows in the Deleted state, so deletions reach SaveData
                // here; Unchanged rows are skipped and cause no database call.
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {

                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        // SaveData returns the user table, and it is assigned back so that later
                        // rows work against the same table.
                        userDataTable = SaveData(userDataTable, systemDataRow);
                    }
                }
            }

            // Only the user table is accepted; the caller's systemDataTable keeps its row states.
            userDataTable.AcceptChanges();

            handler = null;
            userDataTable = null;

            return true;
        }

        /// <summary>
        /// Fetches only the stored row with this id, so Update's in-memory comparison can see that
        /// one row and nothing else.
        /// </summary>
        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, 
            int id)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter objModuleKeywordId =
                new OleDbParameter(this.MODULEKEYWORDID_PARAMETERNAME, id);

            oleDbParameters[this.MODULEKEYWORDID_INDEX] = objModuleKeywordId;

            System.Data.DataTable userDataTable = handler.GetUserDataTable(
                this.SP_SELECT, oleDbParameters, this.TABLE_NAME);

            // If the caller's table has no id column, nothing is saved and the table comes back as
            // it was given.
            if (systemDataTable.Columns.Contains(this.FIELD_MODULEKEYWORDID))
            {
                // For id 7 the filter is "MODULEKEYWORDID = 7". Select with only a filter returns
                // current rows, so a Deleted row is not found here, and only the first match is
                // saved.
                System.Data.DataRow[] dataRows =
                    systemDataTable.Select(FIELD_MODULEKEYWORDID + " = " + id);

                if (dataRows != null)
                {
                    if (dataRows.Length > 0) // Found
                    {
                        if (dataRows[0].RowState != DataRowState.Unchanged)
                        {
                            userDataTable = SaveData(userDataTable, dataRows[0]);
                        }
                    }
                }
            }

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Any state without a case here, such as Detached, returns the table untouched.
        /// </summary>
        private System.Data.DataTable SaveData(System.Data.DataTable userDataTable,
            System.Data.DataRow systemDataRow)
        {
            switch (systemDataRow.RowState) // First, add or update rows
            {
                case DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
            }

            return userDataTable;
        }

        private System.Data.DataTable Create(System.Data.DataTable userDataTable,
            System.Data.DataRow systemDataRow)
        {
            // The enum member's name, upper-cased, becomes the change code text, for example
            // ChangeCode.ADD gives "ADD".
            string currentChangeCodeText = ((easyWebsitesSystemUserDAO_Handler.ChangeCode)(
                easyWebsitesSystemUserDAO_Handler.ChangeCode.ADD)).ToString().ToUpper();

            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private System.Data.DataTable Create(System.Data.DataTable userDataTable,
            System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id is read as text and then parsed; a DBNull value gives an empty string, and
            // Convert.ToInt32 then throws a FormatException, as it does for any text that is not
            // an integer.
            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEKEYWORDID].ToString());
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // If the id is already stored, the row is handled as an update. Update calls Exists
            // again, sees the row, and so does not come back here unless the store changes between
            // the two queries.
            bool isFound = this.Exists(id);

            if (isFound)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The insert sends the id, module id and keyword id in slots 0, 1 and 2;
                // last-updated, is-deleted and change code are not sent.
                OleDbParameter[] oleDbParameters = new OleDbParameter[3];

                OleDbParameter objModuleKeywordId =
                    new OleDbParameter(
                    this.MODULEKEYWORDID_PARAMETERNAME,
                    systemDataRow[FIELD_MODULEKEYWORDID]);

                oleDbParameters[this.MODULEKEYWORDID_INDEX] = objModuleKeywordId;

                OleDbParameter objModuleKeywordModuleId =
                    new OleDbParameter(
                    this.MODULEKEYWORDMODULEID_PARAMETERNAME, 
                    systemDataRow[FIELD_MODULEKEYWORDMODULEID]);

                oleDbParameters[this.MODULEKEYWORDMODULEID_INDEX] = objModuleKeywordModuleId;

                OleDbParameter objModuleKeywordKeywordId =
                 new OleDbParameter(
                    this.MODULEKEYWORDKEYWORDID_PARAMETERNAME,
                    systemDataRow[this.FIELD_MODULEKEYWORDKEYWORDID]);

                oleDbParameters[this.MODULEKEYWORDKEYWORDID_INDEX] = objModuleKeywordKeywordId;

                bool result = 
                handler.ExecuteSproc(this.SP_INSERT, oleDbParameters, handler.UserConnectionString);
            }

            handler = null;
            formatFunctions = null;

            return userDataTable;
        }

        private System.Data.DataTable Update(System.Data.DataTable userDataTable,
            System.Data.DataRow systemDataRow)
        {
            // Same pattern as in Create: ChangeCode.CHANGE gives "CHANGE", which is passed along
            // to the three-argument overload.
            string currentChangeCodeText = ((easyWebsitesSystemUserDAO_Handler.ChangeCode)(
                easyWebsitesSystemUserDAO_Handler.ChangeCode.CHANGE)).ToString().ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private System.Data.DataTable Update(System.Data.DataTable userDataTable,
            System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEKEYWORDID].ToString());
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // If the id is not stored, the row goes to Create with the CHANGE code. Create's own
            // Exists call also finds nothing, so it goes straight to SP_INSERT.
            bool isFound = this.Exists(id);

            if (!isFound)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Find the original data row to compare against
                System.Data.DataRow UserModuleKeywordDataRow = Find(userDataTable, id);

                // If the stored row is missing from userDataTable, for example because that table
                // was loaded for another id, isChanged is set to true so the update still runs.
                // Otherwise IsChanged decides, and a row with identical values sends nothing to
                // the store.
                bool isChanged = false;

                if (UserModuleKeywordDataRow != null)
                {
                    isChanged = IsChanged(UserModuleKeywordDataRow, systemDataRow);
                }
                else
                {
                    isChanged = true;
                }

                if (isChanged)
                {
                    // After the assignments below, the slots hold, in order: 0 module id, 1
                    // keyword id, 2 last updated, 3 is deleted, 4 id. Because OleDb binds by
                    // position, SP_UPDATE receives the values in that order.
                    OleDbParameter[] oleDbParameters = new OleDbParameter[5];

                    OleDbParameter objModuleKeywordId =
                        new OleDbParameter(
                        this.MODULEKEYWORDID_PARAMETERNAME, 
                        systemDataRow[this.FIELD_MODULEKEYWORDID]);

                    oleDbParameters[this.MODULEKEYWORDISDELETED_INDEX] = objModuleKeywordId;

                    OleDbParameter objModuleKeywordModuleId =
                        new OleDbParameter(
                        this.MODULEKEYWORDMODULEID_PARAMETERNAME,
                        systemDataRow[this.FIELD_MODULEKEYWORDMODULEID]);

                    oleDbParameters[this.MODULEKEYWORDID_INDEX] = objModuleKeywordModuleId;

                    OleDbParameter objModuleKeywordKeywordId =
                        new OleDbParameter(
                        this.MODULEKEYWORDKEYWORDID_PARAMETERNAME,
                        systemDataRow[this.FIELD_MODULEKEYWORDKEYWORDID]);

                    oleDbParameters[this.MODULEKEYWORDMODULEID_INDEX] = objModuleKeywordKeywordId;

                    OleDbParameter objModuleKeywordLastUpdated =
                        new OleDbParameter(
                        this.MODULEKEYWORDLASTUPDATED_PARAMETERNAME,
                        systemDataRow[this.FIELD_MODULEKEYWORDLASTUPDATED]);

                    oleDbParameters[this.MODULEKEYWORDKEYWORDID_INDEX] = 
                        objModuleKeywordLastUpdated;

                    OleDbParameter objModuleKeywordIsDeleted =
                     new OleDbParameter(
                        this.MODULEKEYWORDISDELETED_PARAMETERNAME,
                        systemDataRow[this.FIELD_MODULEKEYWORDISDELETED]);

                    oleDbParameters[this.MODULEKEYWORDLASTUPDATED_INDEX] = objModuleKeywordIsDeleted;

                    bool result =
                        handler.ExecuteSproc(this.SP_UPDATE, oleDbParameters, handler.UserConnectionString);
                }
            }

            handler = null;
            formatFunctions = null;

            return userDataTable;
        }

        private System.Data.DataTable Delete(System.Data.DataTable userDataTable,
            System.Data.DataRow systemDataRow)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            // Gives "DELETE", which is passed to Create only when the row has to be inserted
            // first.
            string currentChangeCodeText = ((easyWebsitesSystemUserDAO_Handler.ChangeCode)(
                easyWebsitesSystemUserDAO_Handler.ChangeCode.DELETE)).ToString().ToUpper();

            // A row in the Deleted state cannot be read or written by its current values, so it is
            // brought back to its original values first and deleted again after the procedure runs.
            systemDataRow.RejectChanges();
            // The id is read from the restored original values; like Create, it throws a
            // FormatException if the id is null or not an integer.
            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEKEYWORDID].ToString());

            // Setting the flag on the restored row makes it Modified, which the Delete call at the
            // end turns back into Deleted.
            systemDataRow[this.FIELD_MODULEKEYWORDISDELETED] = true;

            bool isFound = Exists(id);

            // A row that is not stored is inserted first. Create's own Exists check also fails, so
            // it goes straight to SP_INSERT, after which SP_DELETE runs on the same id.
            if (!isFound) // Not found
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter objModuleKeywordId =
                new OleDbParameter(
                this.MODULEKEYWORDID_PARAMETERNAME, 
                systemDataRow[this.FIELD_MODULEKEYWORDID]);

            oleDbParameters[this.MODULEKEYWORDID_INDEX] = objModuleKeywordId;

            bool result =
                handler.ExecuteSproc(this.SP_DELETE, oleDbParameters, handler.UserConnectionString);
            // Calling Delete on a Modified row marks it Deleted and keeps it in Rows, so the
            // foreach in Save(DataTable) is not disturbed, and the caller's table ends with the
            // row Deleted again.
            systemDataRow.Delete();
            handler = null;

            return userDataTable;
        }

        #endregion

        #region Find methods used to search for records in the data store

        /// <summary>
        /// Runs SP_SELECT for the id and filters the result again by id; when nothing is stored,
        /// the result is an empty array rather than null. Each Exists call goes through here, so
        /// each one is a database query.
        /// </summary>
        public System.Data.DataRow[] Find(int id)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter objModuleKeywordId =
                new OleDbParameter(
                this.MODULEKEYWORDID_PARAMETERNAME, id);

            oleDbParameters[this.MODULEKEYWORDID_INDEX] = objModuleKeywordId;

            System.Data.DataTable userDataTable = handler.GetUserDataTable(
                this.SP_SELECT, oleDbParameters, this.TABLE_NAME);

            // For id 7 the filter is "MODULEKEYWORDID = 7", which keeps only matching rows from
            // what the procedure returned.
            System.Data.DataRow[] dataRows = userDataTable.Select(this.FIELD_MODULEKEYWORDID + " = " + id);

            handler = null;
            userDataTable = null;

            return dataRows;
        }

        /// <summary>
        /// Searches a table already in memory and makes no database call. It returns the first
        /// match, or null when nothing matches.
        /// </summary>
        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
        {
            System.Data.DataRow dataRow = null;

            // Converting the column to Int32 inside the filter lets rows match whether the id is
            // stored as a number or as text; for example, "7" matches id 7.
            System.Data.DataRow[] dataRows = dataTable.Select(
                "Convert(" + this.FIELD_MODULEKEYWORDID
                + ", 'System.Int32') = " + id);

            if (dataRows != null)
            {
                if (dataRows.Length > 0) // Found
                {
                    dataRow = dataRows[0];
                }
            }

            return dataRow;
        }

        #endregion

        #region Exists methods used to check if data exist in the data store

        /// <summary>
        /// True when Find(id) returns at least one row; each call queries the store.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;

            DataRow[] dataRows = Find(id);

            if (dataRows.Length > 0)
            {
                exists = true;
            }

            return exists;
        }

        #endregion

        #region IsChanged methods used to check if data have been changed in the data store

        /// <summary>
        /// Compares six columns by their string form, and any difference makes the result true. If
        /// either row is null, the result is false. Both rows need a CHANGECODE column, because
        /// reading a missing column throws. DBNull prints as an empty string, so DBNull in one row
        /// and "" in the other count as equal.
        /// </summary>
        public bool IsChanged(System.Data.DataRow userDataRow, System.Data.DataRow systemDataRow)
        {
            bool isChanged = false;

            if (userDataRow != null && systemDataRow != null)
            {
                if (userDataRow[this.FIELD_MODULEKEYWORDID].ToString()
                    != systemDataRow[this.FIELD_MODULEKEYWORDID].ToString()
                    || userDataRow[this.FIELD_MODULEKEYWORDKEYWORDID].ToString() != systemDataRow[this.FIELD_MODULEKEYWORDKEYWORDID].ToString()
                    || userDataRow[this.FIELD_MODULEKEYWORDMODULEID].ToString() != systemDataRow[this.FIELD_MODULEKEYWORDMODULEID].ToString()
                    || userDataRow[this.FIELD_MODULEKEYWORDLASTUPDATED].ToString() != systemDataRow[this.FIELD_MODULEKEYWORDLASTUPDATED].ToString()
                    || userDataRow[this.FIELD_MODULEKEYWORDISDELETED].ToString() != systemDataRow[this.FIELD_MODULEKEYWORDISDELETED].ToString()
                    || userDataRow[this.FIELD_CHANGECODE].ToString() != systemDataRow[this.FIELD_CHANGECODE].ToString())
                {
                    isChanged = true;
                }
            }

            return isChanged;
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Hands the current nextID to the handler along with the max-id procedure, then stores the
        /// result so the next call starts from it.
        /// </summary>
        public int GetNextID()
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();

            nextID = handler.GetNextID(
                this.nextID, 
                this.SP_SELECT_MAXID, 
                this.TABLE_NAME, 
                this.FIELD_MODULEKEYWORDID);
            
            handler = null;

            return nextID;
        }

        /// <summary>
        /// Sets the field to the caller's value first, so the handler receives nextid as its
        /// starting value; the result is stored and returned.
        /// </summary>
        public int GetNextID(int nextid)
        {
            this.nextID = nextid;
            this.nextID = GetNextID();

            return this.nextID;
        }

        #endregion
    }
}
