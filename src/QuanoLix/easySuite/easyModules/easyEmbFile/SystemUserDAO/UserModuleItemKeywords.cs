/*
 * Reads and writes links between a keyword, a module and a module item through named stored
 * procedures, using a new easyEmbFileSystemUserDAO_Handler for each database call. The Load
 * overloads fetch rows with a select procedure and pass them, together with the caller's table and
 * filter values, to the handler's LoadUserData. The Save overloads take caller rows whose RowState
 * is not Unchanged and send each one through SaveData to Create, Update or Delete. Create and
 * Update ask the database through Exists and hand off to each other, so an insert of a stored ID
 * turns into an update and the reverse. After a write, AddDesign re-saves the Design of the row's
 * module item when UserDesigns finds no record for it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    /// <summary>
    /// Holds no connection or table between calls except nextID, so one instance can serve many
    /// loads and saves.
    /// </summary>
    public class UserModuleItemKeywords
    {

        /// <summary>
        /// Public holder that no method here reads or writes; AddDesign declares a local of the
        /// same name, which hides this field inside that method.
        /// </summary>
        public System.Data.DataTable currentDataTable;

        /// <summary>
        /// Passed as the table name to GetUserDataTable, so every fetched DataTable carries this
        /// name.
        /// </summary>
        public readonly string TABLE_NAME = "MODULEITEMKEYWORD";
        public readonly string PLURAL_TABLE_NAME = "MODULEITEMKEYWORDS";
        public readonly string KEYWORD_TABLE_NAME = "KEYWORD";
        public readonly string MODULE_TABLE_NAME = "MODULE";
        /// <summary>
        /// Column names that the caller's table and the fetched table must both contain; SaveData,
        /// IsChanged and Find read rows by these names, and a missing column throws an
        /// ArgumentException.
        /// </summary>
        public readonly string FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDNAME = "MODULEITEMKEYWORDKEYWORDNAME";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEID = "MODULEITEMKEYWORDMODULEID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULENAME = "MODULEITEMKEYWORDMODULENAME";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMNAME = "MODULEITEMKEYWORDMODULEITEMNAME";
        public readonly string FIELD_MODULEITEMKEYWORDLASTUPDATED = "MODULEITEMKEYWORDLASTUPDATED";
        public readonly string FIELD_MODULEITEMKEYWORDISDELETED = "MODULEITEMKEYWORDISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Short column names that no method here reads.
        /// </summary>
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_MODULEID = "MODULEID"; 

        /// <summary>
        /// Stored procedure names; each one is executed by the handler, so the database must define
        /// a procedure with that exact name.
        /// </summary>
        public readonly string SP_SELECT = "MODULEITEMKEYWORD_SELECT";
        public readonly string SP_SELECT_ALL = "MODULEITEMKEYWORD_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MODULEITEMKEYWORD_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYMODULEITEM = "MODULEITEMKEYWORD_SELECT_BYMODULEITEM";
        public readonly string SP_SELECT_MAXID = "MODULEITEMKEYWORD_SELECT_MAXID";
        public readonly string SP_INSERT = "MODULEITEMKEYWORD_INSERT";
        public readonly string SP_UPDATE = "MODULEITEMKEYWORD_UPDATE";
        public readonly string SP_DELETE = "MODULEITEMKEYWORD_DELETE";
      
        /// <summary>
        /// Slots in the OleDbParameter arrays; OleDb passes parameters by position, so a procedure
        /// receives its values in array order, not by the "@" names.
        /// </summary>
        public readonly int MODULEITEMKEYWORDID_INDEX = 0;
        public readonly int MODULEITEMKEYWORDMODULEID_INDEX = 1;
        public readonly int MODULEITEMKEYWORDMODULEITEMID_INDEX = 2;
        public readonly int MODULEITEMKEYWORDKEYWORDID_INDEX = 3;
        public readonly int MODULEITEMKEYWORDLASTUPDATED_INDEX = 4;
        public readonly int MODULEITEMKEYWORDISDELETED_INDEX = 5;
        public readonly int MODULEITEMKEYWORDCHANGECODE_INDEX = 6;

        /// <summary>
        /// Parameter names given to each OleDbParameter; OleDb still binds by position, so these
        /// names document the value rather than choosing the slot.
        /// </summary>
        public readonly string MODULEITEMKEYWORDID_PARAMETERNAME = "@ModuleItemKeywordID";
        public readonly string MODULEITEMKEYWORDMODULEID_PARAMETERNAME = "@ModuleItemKeywordModuleID";
        public readonly string MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME = "@ModuleItemKeywordModuleItemID";
        public readonly string MODULEITEMKEYWORDKEYWORDID_PARAMETERNAME = "@ModuleItemKeywordKeywordID";
        public readonly string MODULEITEMKEYWORDLASTUPDATED_PARAMETERNAME = "@ModuleItemKeywordLastUpdated";
        public readonly string MODULEITEMKEYWORDISDELETED_PARAMETERNAME = "@ModuleItemKeywordIsDeleted";
        public readonly string MODULEITEMKEYWORDCHANGECODE_PARAMETERNAME = "@ModuleItemKeywordChangeCode";
        
        /// <summary>
        /// Last ID handed out by GetNextID; it persists for the life of this instance and seeds the
        /// next request to the handler.
        /// </summary>
        private int nextID = 0;

        #region Methods

        public UserModuleItemKeywords() { }

        /// <summary>
        /// Reads every row with SP_SELECT_ALL and gives LoadUserData the key and is-deleted column
        /// names along with the caller's table, then returns whatever table LoadUserData returns.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)
        {
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            System.Data.DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemDataTable = userDAO.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMKEYWORDID, FIELD_MODULEITEMKEYWORDISDELETED);
            userDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Same as Load, but asks SP_SELECT for one ID and also passes that ID to LoadUserData,
        /// which receives it as an extra filter value.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable,int id)
        {
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, id);
            birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
            System.Data.DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT, birdingparams, TABLE_NAME);
            systemDataTable = userDAO.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMKEYWORDID, FIELD_MODULEITEMKEYWORDISDELETED, id);
            userDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The module ID is the only parameter, so it sits in slot 0 through
        /// MODULEITEMKEYWORDID_INDEX; LoadUserData also receives the module column name and ID to
        /// match rows against.
        /// </summary>
        public System.Data.DataTable LoadByModule(System.Data.DataTable systemDataTable, int moduleid)
        {
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleid);
            birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
            System.Data.DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT_BYMODULE, birdingparams, TABLE_NAME);
            systemDataTable = userDAO.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMKEYWORDID, FIELD_MODULEITEMKEYWORDISDELETED, FIELD_MODULEITEMKEYWORDMODULEID, moduleid);
            userDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Array order is module ID then module item ID (slots 0 and 1, taken from the ID and
        /// module-ID index constants), which is the order SP_SELECT_BYMODULEITEM receives them.
        /// </summary>
        public System.Data.DataTable LoadByModuleItem(System.Data.DataTable systemDataTable, int moduleid, int moduleitemid)
        {
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[2];
            System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleid);
            birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
            kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, moduleitemid);
            birdingparams[MODULEITEMKEYWORDMODULEID_INDEX] = kidparam;
            System.Data.DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT_BYMODULEITEM, birdingparams, TABLE_NAME);
            systemDataTable = userDAO.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMKEYWORDID, FIELD_MODULEITEMKEYWORDISDELETED, FIELD_MODULEITEMKEYWORDMODULEID, FIELD_MODULEITEMKEYWORDMODULEITEMID, moduleid, moduleitemid);
            userDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Fetches all stored rows first so that Update can look up the stored copy of each row
        /// with Find; rows marked Unchanged are skipped, and a null caller table saves nothing but
        /// still returns true.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable)
        {
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            System.Data.DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (systemDataTable != null)
            {
                foreach (System.Data.DataRow systemDataRow in systemDataTable.Rows)
                {
                    // SaveData only acts on Added, Modified and Deleted rows; a Detached row
                    // passes this test and then falls through its switch untouched.
                    if (systemDataRow.RowState != System.Data.DataRowState.Unchanged)
                    {
                        userDataTable = SaveData(userDataTable, systemDataRow);
                    }
                }
            }
            // AcceptChanges acts only on the fetched user table; the rows of systemDataTable keep
            // their RowState after this method returns.
            userDataTable.AcceptChanges();
            userDAO = null;
            userDataTable = null;
            return true;
        }

        /// <summary>
        /// Saves at most one row, the first caller row whose key equals id, and returns the
        /// caller's table unchanged in reference.
        /// </summary>
        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, int id)
        {
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            System.Data.DataRow[] systemDataRow;
            System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, id);
            birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
            System.Data.DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT, birdingparams, TABLE_NAME);

            // DataTable.Select throws when the filter names a column that is not there, so the
            // column is checked first and a table without it saves nothing.
            if (systemDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDID))
            {
                // The filter is built by string concatenation, e.g. id 42 gives
                // "MODULEITEMKEYWORDID = 42"; a Deleted row is not returned by Select's default
                // view, so this overload never reaches Delete.
                systemDataRow = systemDataTable.Select(FIELD_MODULEITEMKEYWORDID + " = " + id);
                if (systemDataRow != null)
                {
                    if (systemDataRow.Length > 0)
                    {
                        if (systemDataRow[0].RowState != System.Data.DataRowState.Unchanged)
                        {
                            userDataTable = SaveData(userDataTable, systemDataRow[0]);
                        }
                    }
                }
            }
            userDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Dispatches one row by its RowState and returns the user table the chosen method gives
        /// back; any other state leaves the table as it was.
        /// </summary>
        private System.Data.DataTable SaveData(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            switch (systemDataRow.RowState)
            {
                case System.Data.DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;
                case System.Data.DataRowState.Modified:
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;
                case System.Data.DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
            }
            return userDataTable;
        }

        /// <summary>
        /// Builds the upper-case name of ChangeCode.ADD and passes it on as the change code text.
        /// </summary>
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode),  easyEmbFileSystemUserDAO_Handler.ChangeCode.ADD ).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// The change code text is forwarded to Update when the ID is already stored, but the
        /// insert itself sends only four values: ID, module, module item and keyword.
        /// </summary>
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            bool actionSuccessful = false;

            // The key is read through ToString and Convert.ToInt32, so a DBNull or non-numeric key
            // throws FormatException before any database call.
            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString());

            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatter = new CommonFormatFunctions();

            //Re-route to Update if Key Column exists
            if (Exists(id))
            {
                // Exists runs SP_SELECT; when the ID is already stored, Update runs, and Update
                // calls Exists again before choosing its own path.
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[4];
                System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDID]);
                birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
                kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDMODULEID]);
                birdingparams[MODULEITEMKEYWORDMODULEID_INDEX] = kidparam;
                kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID]);
                birdingparams[MODULEITEMKEYWORDMODULEITEMID_INDEX] = kidparam;
                kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDKEYWORDID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID]);
                birdingparams[MODULEITEMKEYWORDKEYWORDID_INDEX] = kidparam;
                // ExecuteSproc runs the insert against the handler's UserConnectionString; its
                // result is kept only until the next line overwrites it.
                actionSuccessful = userDAO.ExecuteSproc(SP_INSERT, birdingparams, userDAO.UserConnectionString);
            }

            // Runs for both the insert and the update path, so a create always ends with the
            // design refresh for the row's module item.
            actionSuccessful = AddDesign(systemDataRow);

            userDAO = null;
            commonFormatter = null;

            return userDataTable;
        }

        /// <summary>
        /// Builds the upper-case name of ChangeCode.CHANGE and passes it on as the change code
        /// text.
        /// </summary>
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode),  easyEmbFileSystemUserDAO_Handler.ChangeCode.CHANGE ).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Goes to the database with Exists first and only then compares against the stored copy in
        /// userDataTable, so a missing database record is inserted rather than updated.
        /// </summary>
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            bool actionSuccessful = false;

            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString());

            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatter = new CommonFormatFunctions();

            // Create and Update hand off to each other only on opposite Exists answers, so one
            // call reaches the other at most once as long as the record does not appear or vanish
            // between the two checks.
            bool exists = Exists(id);
            //Re-route to Create if Key Column doesn't exist
            if (!exists)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Looks up the stored copy in the table fetched by the caller of SaveData; if that
                // table has no such row while the database does, isChanged is set true and the
                // update runs anyway.
                System.Data.DataRow currentDataRow = Find(userDataTable, id);
                bool isChanged = false;
                if (currentDataRow != null)
                {
                    isChanged = IsChanged(currentDataRow, systemDataRow);
                }
                else
                {
                    isChanged = true;
                }
                if (isChanged)
                {
                    // The values are placed so that the array reads module, module item, keyword,
                    // is-deleted, then ID in slot 4; with positional OleDb binding this is the
                    // order SP_UPDATE receives them.
                    System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[5];
                    System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDID]);
                    birdingparams[MODULEITEMKEYWORDLASTUPDATED_INDEX] = kidparam;
                    kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDMODULEID]);
                    birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
                    kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID]);
                    birdingparams[MODULEITEMKEYWORDMODULEID_INDEX] = kidparam;
                    kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDKEYWORDID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID]);
                    birdingparams[MODULEITEMKEYWORDMODULEITEMID_INDEX] = kidparam;
                    kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDISDELETED_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED]);
                    birdingparams[MODULEITEMKEYWORDKEYWORDID_INDEX] = kidparam;
                    actionSuccessful = userDAO.ExecuteSproc(SP_UPDATE, birdingparams, userDAO.UserConnectionString);
                }
            }

            // Runs whether or not an update was sent, so an unchanged row still triggers the
            // design refresh.
            actionSuccessful = AddDesign(systemDataRow);

            userDAO = null;
            commonFormatter = null;

            return userDataTable;
        }

        /// <summary>
        /// A row still readable (not Deleted) is first marked as deleted, inserted if the database
        /// lacks it, then removed with SP_DELETE; a Deleted row is removed directly by its original
        /// key.
        /// </summary>
        private System.Data.DataTable Delete(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            bool actionSuccessful = false;
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            string currentChangeCodeText = System.Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode),  easyEmbFileSystemUserDAO_Handler.ChangeCode.DELETE ).ToString().ToUpper();
            int id = 0;
            if (systemDataRow.RowState != System.Data.DataRowState.Deleted)
            {
                id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString());
                // Writing to the row changes its RowState, e.g. an Unchanged row becomes Modified,
                // and the is-deleted flag is what Create sees if it has to insert.
                systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED] = true;
                bool exists = Exists(id);
                if (!exists)
                {
                    // Create calls Exists again, finds nothing and inserts, then runs AddDesign,
                    // so this path runs AddDesign twice for the same row.
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }

                System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[1];
                System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDID]);
                birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
                actionSuccessful = userDAO.ExecuteSproc(SP_DELETE, birdingparams, userDAO.UserConnectionString);
            }
            else
            {
                System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[1];
                // Current values of a Deleted row cannot be read, so the key comes from
                // DataRowVersion.Original.
                System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDID, System.Data.DataRowVersion.Original]);
                birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
                actionSuccessful = userDAO.ExecuteSproc(SP_DELETE, birdingparams, userDAO.UserConnectionString);
            }
            // The design refresh runs only for rows whose current values can still be read.
            if (systemDataRow.RowState != System.Data.DataRowState.Deleted)
            {
                // Reading FIELD_MODULEITEMKEYWORDMODULEITEMID inside AddDesign would throw for a
                // Deleted row, so only the first branch reaches it.
                actionSuccessful = AddDesign(systemDataRow);
            }
            userDAO = null;
            return userDataTable;
        }

        //Find a record in the Table
        public System.Data.DataRow[] Find(int id)
        {
            // Queries SP_SELECT by ID and filters the result again on the key, returning an empty
            // array rather than null when nothing matches.
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            System.Data.OleDb.OleDbParameter[] birdingparams = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter kidparam = new System.Data.OleDb.OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, id);
            birdingparams[MODULEITEMKEYWORDID_INDEX] = kidparam;
            System.Data.DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT, birdingparams, TABLE_NAME);
            System.Data.DataRow[] userDataRow = userDataTable.Select(FIELD_MODULEITEMKEYWORDID + " = " + id);
            userDAO = null;
            userDataTable = null;
            return userDataRow;
        }

        /// <summary>
        /// Searches an already fetched table in memory without a database call, returning the first
        /// match or null.
        /// </summary>
        public System.Data.DataRow Find(System.Data.DataTable userDataTable, int id)
        {
            System.Data.DataRow userDataRow = null;
            System.Data.DataRow[] incomingUserDataRow = userDataTable.Select(FIELD_MODULEITEMKEYWORDID + " = " + id);
            if (incomingUserDataRow != null)
            {
                if (incomingUserDataRow.Length > 0)
                {
                    userDataRow = incomingUserDataRow[0];
                }
            }
            return userDataRow;
        }

        /// <summary>
        /// True when Find returns at least one row; each call is a separate database round trip.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;
            System.Data.DataRow[] dataRow = Find(id);
            if (dataRow.Length > 0)
            {
                exists = true;
            }
            return exists;
        }

        /// <summary>
        /// Compares seven columns by their ToString form, so DBNull and an empty string count as
        /// equal; e.g. rows that match everywhere but LASTUPDATED ("1/1" against "1/2") give true.
        /// A null row on either side gives false.
        /// </summary>
        public bool IsChanged(System.Data.DataRow userDataRow, System.Data.DataRow systemDataRow)
        {
            bool result = false;
            if ((userDataRow != null) && (systemDataRow != null))
            {
                if ((userDataRow[FIELD_MODULEITEMKEYWORDID].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString())
                    || (userDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID].ToString())
                    || (userDataRow[FIELD_MODULEITEMKEYWORDMODULEID].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDMODULEID].ToString())
                    || (userDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString())
                    || (userDataRow[FIELD_MODULEITEMKEYWORDLASTUPDATED].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDLASTUPDATED].ToString())
                    || (userDataRow[FIELD_MODULEITEMKEYWORDISDELETED].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED].ToString())
                    || (userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The handler receives the current nextID, the max-ID procedure, the table and key column,
        /// and its result becomes both the stored and the returned ID.
        /// </summary>
        public int GetNextID()
        {
            easyEmbFileSystemUserDAO_Handler userDAO = new easyEmbFileSystemUserDAO_Handler();
            nextID = userDAO.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MODULEITEMKEYWORDID);
            userDAO = null;
            return nextID;
        }

        /// <summary>
        /// Seeds nextID with the caller's value before asking the handler, so that value is what
        /// the handler receives as its starting point.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }

        /// <summary>
        /// Re-saves the Design of the row's module item with its own stored values, and only when
        /// UserDesigns.Find returns an empty array; a null array or any match skips it and returns
        /// false.
        /// </summary>
        private bool AddDesign(System.Data.DataRow systemDataRow)
        {
            bool actionSuccessful = false;
            Designs designDAO = new Designs();
            UserDesigns userDesignsDAO = new UserDesigns();
            // The module item ID from the keyword row is used as the key for both UserDesigns and
            // Designs.
            System.Data.DataRow[] userDesignsRow = userDesignsDAO.Find(Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString()));
            if ((userDesignsRow != null) && (userDesignsRow.Length == 0))
            {
                if (systemDataRow != null)
                {
                    // This local hides the currentDataTable field; only the first returned row is
                    // used.
                    System.Data.DataTable currentDataTable = designDAO.Load(Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString()));
                    if ((currentDataTable != null) && (currentDataTable.Rows.Count > 0))
                    {
                        // Every stored field is converted back from its string form; e.g. a stitch
                        // count of "12000" becomes 12000, while an empty or DBNull numeric or
                        // boolean field throws a FormatException here.
                        designDAO.Change(Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString()), currentDataTable.Rows[0][designDAO.FIELD_DESIGNNAME].ToString(), currentDataTable.Rows[0][designDAO.FIELD_DESIGNFILELOCATION].ToString(), Convert.ToInt32(currentDataTable.Rows[0][designDAO.FIELD_DESIGNSTITCHCOUNT].ToString()), Convert.ToDecimal(currentDataTable.Rows[0][designDAO.FIELD_DESIGNDESIGNSIZE_WIDTH].ToString()), Convert.ToDecimal(currentDataTable.Rows[0][designDAO.FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString()), currentDataTable.Rows[0][designDAO.FIELD_DESIGNDESIGNSIZE_MEASUREMENT].ToString(), currentDataTable.Rows[0][designDAO.FIELD_DESIGNDESIGNEDBY].ToString(), currentDataTable.Rows[0][designDAO.FIELD_DESIGNCOMPANYNAME].ToString(), Convert.ToInt32(currentDataTable.Rows[0][designDAO.FIELD_DESIGNRATINGID].ToString()), currentDataTable.Rows[0][designDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString(), currentDataTable.Rows[0][designDAO.FIELD_DESIGNDESCRIPTION].ToString(), Convert.ToBoolean(currentDataTable.Rows[0][designDAO.FIELD_DESIGNNEEDSTOBEIMPORTED].ToString()));
                        // The return value of Save becomes the result of AddDesign, which Create,
                        // Update and Delete store in actionSuccessful.
                        actionSuccessful = designDAO.Save();
                    }
                }
            }
            return actionSuccessful;
        }
        #endregion

    }

}
