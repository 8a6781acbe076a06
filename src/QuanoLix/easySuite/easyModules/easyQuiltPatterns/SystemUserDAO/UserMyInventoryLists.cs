using System;
using System.Timers;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
	/// <summary>
	/// Data access for a quilter's own inventory lists. It reads and writes the user database only
	/// through the stored procedures named below. Rows from the shipped catalogue are merged with
	/// the user's rows, and the RowState of each catalogue row decides whether it is inserted,
	/// updated or deleted.
	/// </summary>
	public class UserMyInventoryLists
	{

        public DataTable currentDataTable;

        public readonly string TABLE_NAME = @"MYINVENTORYLIST";
        public readonly string PLURAL_TABLE_NAME = @"MYINVENTORYLISTS";
        public readonly string FIELD_MYINVENTORYLISTID = @"MYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYLISTNAME = @"MYINVENTORYLISTNAME";
        public readonly string FIELD_MYINVENTORYLISTMODULEID = @"MYINVENTORYLISTMODULEID";
        public readonly string FIELD_MYINVENTORYLISTIMAGEFILENAME = @"MYINVENTORYLISTIMAGEFILENAME";
        public readonly string FIELD_MYINVENTORYLISTEMBEDDEDIMAGE = @"MYINVENTORYLISTEMBEDDEDIMAGE";
        public readonly string FIELD_MYINVENTORYLISTLASTUPDATED = @"MYINVENTORYLISTLASTUPDATED";
        public readonly string FIELD_MYINVENTORYLISTNOTES = @"MYINVENTORYLISTNOTES";
        public readonly string FIELD_MYINVENTORYLISTSORT = @"MYINVENTORYLISTSORT";
        public readonly string FIELD_MYINVENTORYLISTISDELETED = @"MYINVENTORYLISTISDELETED";

        public readonly string SP_SELECT = @"MYINVENTORYLIST_SELECT";
        public readonly string SP_SELECT_ALL = @"MYINVENTORYLIST_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = @"MYINVENTORYLIST_SELECT_BYNAME";
        public readonly string SP_SELECT_MAXID = @"MYINVENTORYLIST_SELECT_MAXID";
        public readonly string SP_INSERT = @"MYINVENTORYLIST_INSERT";
        public readonly string SP_UPDATE = @"MYINVENTORYLIST_UPDATE";
        public readonly string SP_DELETE = @"MYINVENTORYLIST_DELETE";

        /// <summary>
        /// Positions of each parameter in the OleDbParameter arrays. OleDb binds parameters by
        /// position rather than by name, so the array order must match the order each stored
        /// procedure declares.
        /// </summary>
        public readonly int MYINVENTORYLISTID_INDEX = 0;
        public readonly int MYINVENTORYLISTNAME_INDEX = 1;
        public readonly int MYINVENTORYLISTMODULEID_INDEX = 2;
        public readonly int MYINVENTORYLISTIMAGEFILENAME_INDEX = 3;
        public readonly int MYINVENTORYLISTEMBEDDEDIMAGE_INDEX = 4;
        public readonly int MYINVENTORYLISTLASTUPDATED_INDEX = 5;
        public readonly int MYINVENTORYLISTNOTES_INDEX = 6;
        public readonly int MYINVENTORYLISTSORT_INDEX = 7;
        public readonly int MYINVENTORYLISTISDELETED_INDEX = 8;
        public readonly string MYINVENTORYLISTID_PARAMETERNAME = @"@MyInventoryListID";
        public readonly string MYINVENTORYLISTNAME_PARAMETERNAME = @"@MyInventoryListName";
        public readonly string MYINVENTORYLISTMODULEID_PARAMETERNAME = @"@MyInventoryListModuleID";
        public readonly string MYINVENTORYLISTIMAGEFILENAME_PARAMETERNAME = @"@MyInventoryListImageFileName";
        public readonly string MYINVENTORYLISTEMBEDDEDIMAGE_PARAMETERNAME = @"@MyInventoryListEmbeddedImage";
        public readonly string MYINVENTORYLISTLASTUPDATED_PARAMETERNAME = @"@MyInventoryListLastUpdated";
        public readonly string MYINVENTORYLISTNOTES_PARAMETERNAME = @"@MyInventoryListNotes";
        public readonly string MYINVENTORYLISTSORT_PARAMETERNAME = @"@MyInventoryListSort";
        public readonly string MYINVENTORYLISTISDELETED_PARAMETERNAME = @"@MyInventoryListIsDeleted";
        
		/// <summary>
		/// Remembered between calls so that GetNextID can pass the last id it handed out back to
		/// the handler as the starting guess.
		/// </summary>
		private int nextID = 0;

		/// <summary>
		/// Set when a stored procedure call made during Save does not succeed.
		/// </summary>
		private bool saveFailed = false;

		public UserMyInventoryLists()
		{
		}

        /// <summary>
        /// Loads MyInventoryLists from the User Database into systemDataTable. 
        /// </summary>
        /// <param lastupdate="DataTable">systemDataTable</param> 
        /// <returns>DataTable</returns>
        public DataTable Load(DataTable systemDataTable)
        {
            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();

            // A null parameter array means SP_SELECT_ALL is called with no arguments. The handler
            // then merges every user row into the catalogue table, keyed on the list id.
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYLISTID, "");

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads MyInventoryList with matching id into systemDataTable. 
        /// </summary>
        /// <param lastupdate="DataTable">systemDataTable</param> 
        /// <param lastupdate="int">id</param> 
        /// <returns>DataTable</returns>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] prm = new OleDbParameter[1];
            // There is only one parameter, so it sits at slot 0, which is the id index.
            OleDbParameter oledbPrm = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, id); prm[MYINVENTORYLISTID_INDEX] = oledbPrm;

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, prm, TABLE_NAME);
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYLISTID, "", id);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads MyInventoryList with matching name into systemDataTable. 
        /// </summary>
        /// <param lastupdate="DataTable">systemDataTable</param> 
        /// <param lastupdate="string">name</param> 
        /// <returns>DataTable</returns>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions formatter = new CommonFormatFunctions();

            OleDbParameter[] prm = new OleDbParameter[1];
            // The name goes through FormatStringForSave before the lookup so that it matches the
            // way names are stored on save. It still occupies slot 0 because it is the only
            // parameter.
            OleDbParameter oledbPrm = new OleDbParameter(MYINVENTORYLISTNAME_PARAMETERNAME, formatter.FormatStringForSave(name)); prm[MYINVENTORYLISTID_INDEX] = oledbPrm;

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYNAME, prm, TABLE_NAME);
            // The raw name, not the formatted one, is passed on for merging, together with the
            // name column to match on.
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYLISTID, FIELD_MYINVENTORYLISTNAME, "", name);

            handler = null;
            userDataTable = null;
            formatter = null;
 
            return systemDataTable;
        }

        /// <summary>
        /// Save all MyInventoryList to the User Database from systemDataTable. Returns 
        /// true if successful or false if errors occured.
        /// </summary>
        /// <param lastupdate="DataTable">systemDataTable</param> 
        /// <returns>DataTable</returns>
        public bool Save(DataTable systemDataTable)
        {
            bool result = false;
            bool hasChanges = false;

            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            saveFailed = false;

            if (systemDataTable != null)
            {
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    // Unchanged rows are skipped, so only rows added, modified or deleted since
                    // the last AcceptChanges reach the database.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        hasChanges = true;

                        //------------------------------------//
                        userDataTable = SaveData(userDataTable, systemDataRow);
                        //------------------------------------//

                        result = !saveFailed;
                        // The first row that fails stops the loop; it and the rows after it keep
                        // their changes for a later Save. A row saved is accepted, so a second
                        // Save with no edits in between writes nothing.
                        if (!result) break;
                        systemDataRow.AcceptChanges();
                    }
                }

                // An empty table, or one with no pending changes, counts as success.
                if (!hasChanges)
                {
                    result = true;
                }
            }
            else
            {
                // A null table has nothing to save and is reported as success.
                result = true;
            }

            handler = null;

            return result;
        }

        /// <summary>
        /// Save MyInventoryList of Passed Id to the User Database from systemDataTable.
        /// For use after table has been loaded into systemDataTable. This Function Creates
        /// or Updates MyInventoryList in the User Database as necessary. Will not update
        /// deleted records. Will delete records in User Database if the DataRow is 
        /// marked as deleted.
        /// <param lastupdate="DataTable">systemDataTable</param> to be saved/refreshed.
        /// <param lastupdate="int">id</param> field to be saved/refreshed
        /// <returns>DataTable</returns>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYLISTID))
                {
                    // The id is a number and is concatenated into the filter unquoted. If several
                    // rows match, only the first is saved.
                    DataRow [] systemDataRow = systemDataTable.Select(FIELD_MYINVENTORYLISTID + " = " + id);

                    if (systemDataRow.Length > 0)
                    {
                        SaveData(new easyQuiltPatternsSystemUserDAO_Handler().GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME), systemDataRow[0]);
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Save MyInventoryList of Passed Name to the User Database from systemDataTable.
        /// For use after table has been loaded into systemDataTable. This Function Creates
        /// or Updates MyInventoryList in the User Database as necessary. Will not update
        /// deleted records. Will delete records in User Database if the DataRow is 
        /// marked as deleted.
        /// <param lastupdate="DataTable">systemDataTable</param> to be saved/refreshed.
        /// <param lastupdate="string">name</param> field to be saved/refreshed
        /// <returns>DataTable</returns>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            CommonFormatFunctions formatter = new CommonFormatFunctions();

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYLISTNAME))
                {
                    // The name is wrapped in single quotes after FormatStringForSave, so it must
                    // match the stored, formatted form exactly. If several rows match, only the
                    // first is saved.
                    DataRow[] systemDataRow = systemDataTable.Select(FIELD_MYINVENTORYLISTNAME + " = '" + formatter.FormatStringForSave(name) + "'");

                    if (systemDataRow.Length > 0)
                    {
                        SaveData(new easyQuiltPatternsSystemUserDAO_Handler().GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME), systemDataRow[0]);
                    }
                }
            }

            formatter = null;

            return systemDataTable;
        }


        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            // Rows in the Unchanged or Detached state fall through the switch and are not written.
            switch (systemDataRow.RowState)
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

        /// <summary>
        /// Creates a new MyInventoryList in the User Database using 
        /// the Passed DataRow as a template.
        /// </summary>
        /// <param lastupdate="DataTable">userDataTable</param> The Passed DataTable
        /// 	that is tied to the User Database.
        /// </param>
        /// <param lastupdate="DataRow">systemDataRow</param> The Passed DataRow
        /// 	that is tied to the System Database and shows the data for the
        /// 	new MyInventoryList to be created in the User Database.
        /// <returns>DataTable</returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // The change code is passed on as the upper-case name of the enum member, for example
            // "ADD".
            string currentChangeCodeText = Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Creates a new MyInventoryList in the User Database using 
        /// the Passed DataRow as a template.
        /// </summary>
        /// <param lastupdate="DataTable">userDataTable</param> The Passed DataTable
        /// 	that is tied to the User Database.
        /// </param>
        /// <param lastupdate="DataRow">systemDataRow</param> The Passed DataRow
        /// 	that is tied to the System Database and shows the data for the
        /// 	new MyInventoryList to be created in the User Database.
        /// <returns>DataTable</returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id is read back through its string form. An empty or non-numeric value throws
            // FormatException before anything is written.
            int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYLISTID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions formatter = new CommonFormatFunctions();

            // Each call to Exists is a separate database query. If the id already exists, the add
            // becomes an update, so adding a row twice does not insert a duplicate.
            if (!Exists(id))
            {
                // A row flagged as deleted is never inserted. It is simply skipped.
                if (!handler.ConvertStringToBoolean(systemDataRow[FIELD_MYINVENTORYLISTISDELETED].ToString()))
                {
                    // Nine parameters, one per column, placed by the *_INDEX constants in the
                    // order the insert procedure expects.
                    OleDbParameter[] prm = new OleDbParameter[9];
		
                    OleDbParameter oledbPrm = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, systemDataRow [FIELD_MYINVENTORYLISTID]); prm[MYINVENTORYLISTID_INDEX] = oledbPrm;
                    oledbPrm = new OleDbParameter(MYINVENTORYLISTNAME_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTNAME].ToString())); prm[MYINVENTORYLISTNAME_INDEX] = oledbPrm;
                    // The module id is converted to an int. A blank value throws FormatException.
                    oledbPrm = new OleDbParameter(MYINVENTORYLISTMODULEID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYLISTMODULEID].ToString())); prm[MYINVENTORYLISTMODULEID_INDEX] = oledbPrm;
                    oledbPrm = new OleDbParameter(MYINVENTORYLISTIMAGEFILENAME_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString())); prm[MYINVENTORYLISTIMAGEFILENAME_INDEX] = oledbPrm;
                    oledbPrm = new OleDbParameter(MYINVENTORYLISTEMBEDDEDIMAGE_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString())); prm[MYINVENTORYLISTEMBEDDEDIMAGE_INDEX] = oledbPrm;
                    oledbPrm = new OleDbParameter(MYINVENTORYLISTLASTUPDATED_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTLASTUPDATED].ToString())); prm[MYINVENTORYLISTLASTUPDATED_INDEX] = oledbPrm;
                    oledbPrm = new OleDbParameter(MYINVENTORYLISTNOTES_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTNOTES].ToString())); prm[MYINVENTORYLISTNOTES_INDEX] = oledbPrm;
                    oledbPrm = new OleDbParameter(MYINVENTORYLISTSORT_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTSORT].ToString())); prm[MYINVENTORYLISTSORT_INDEX] = oledbPrm;
                    // The deleted flag is passed as the raw cell value, not run through
                    // FormatStringForSave like the text columns.
                    oledbPrm = new OleDbParameter(MYINVENTORYLISTISDELETED_PARAMETERNAME, systemDataRow [FIELD_MYINVENTORYLISTISDELETED]); prm[MYINVENTORYLISTISDELETED_INDEX] = oledbPrm;
	
                    // A failed insert is recorded for Save. The method returns the user table
                    // whether or not the insert succeeded.
                    bool result = handler.ExecuteSproc(SP_INSERT, prm, handler.UserConnectionString);
                    saveFailed = saveFailed || !result;
                }
            }
            else
            {
                // The id is already in the user database, so the row is routed to Update with the
                // same change code. Update routes back to Create only when Exists is false, so the
                // two cannot call each other endlessly within one row.
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }

            handler = null;
            formatter = null;

            return userDataTable;
        }

        /// <summary>
        /// Updates the MyInventoryList in the User Database using 
        /// the Passed DataRow as a template.
        /// </summary>
        /// <param lastupdate="DataTable">userDataTable</param> The Passed DataTable
        /// 	that is tied to the User Database.
        /// </param>
        /// <param lastupdate="DataRow">systemDataRow</param> The Passed DataRow
        /// 	that is tied to the System Database and shows the data for the
        /// 	MyInventoryList to be updated in the User Database.
        /// <returns>DataTable</returns>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // The change code is passed on as "CHANGE".
            string currentChangeCodeText = Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Updates the MyInventoryList in the User Database using 
        /// the Passed DataRow as a template.
        /// </summary>
        /// <param lastupdate="DataTable">userDataTable</param> The Passed DataTable
        /// 	that is tied to the User Database.
        /// </param>
        /// <param lastupdate="DataRow">systemDataRow</param> The Passed DataRow
        /// 	that is tied to the System Database and shows the data for the
        /// 	MyInventoryList to be updated in the User Database.
        /// <returns>DataTable</returns>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYLISTID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions formatter = new CommonFormatFunctions();

            // Both checks are taken once, up front. isFound comes from a fresh database query, not
            // from the userDataTable snapshot.
            bool isFound = Exists(id);
            bool isDeleted = handler.ConvertStringToBoolean(systemDataRow[FIELD_MYINVENTORYLISTISDELETED].ToString());
            
            if(!isFound)
            {
                // A row that is missing from the user database and flagged as deleted is left
                // alone. There is nothing to remove and nothing to add.
                if(!isDeleted)
                {
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            else
            {
                // A row that exists and is now flagged as deleted is removed, together with its
                // pattern entries.
                if(isDeleted)
                {
                    userDataTable = Delete(userDataTable, systemDataRow);
                }
                else
                {
                    // The snapshot may be older than the database. If the row is missing from the
                    // snapshot but Exists found it, it is treated as changed so that the update
                    // still runs.
                    DataRow userDataRow = Find(userDataTable, id);
                    
                    bool isChanged = false;
                    if (userDataRow != null)
                    {
                        isChanged = IsChanged(userDataRow, systemDataRow);                        
                    }
                    else
                    {
                        isChanged = true;
                    }

                    // The update procedure is called only when a compared column differs. This
                    // avoids rewriting identical rows.
                    if (isChanged)
                    {
                        // Eight parameters. The deleted flag is not sent, so an update never
                        // changes it.
                        OleDbParameter[] prm = new OleDbParameter[8];

                        OleDbParameter oledbPrm = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, systemDataRow [FIELD_MYINVENTORYLISTID]); prm[MYINVENTORYLISTSORT_INDEX] = oledbPrm;
                        oledbPrm = new OleDbParameter(MYINVENTORYLISTNAME_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTNAME].ToString())); prm[MYINVENTORYLISTID_INDEX] = oledbPrm;
                        oledbPrm = new OleDbParameter(MYINVENTORYLISTMODULEID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYLISTMODULEID].ToString())); prm[MYINVENTORYLISTNAME_INDEX] = oledbPrm;
                        oledbPrm = new OleDbParameter(MYINVENTORYLISTIMAGEFILENAME_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString())); prm[MYINVENTORYLISTMODULEID_INDEX] = oledbPrm;
                        oledbPrm = new OleDbParameter(MYINVENTORYLISTEMBEDDEDIMAGE_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString())); prm[MYINVENTORYLISTIMAGEFILENAME_INDEX] = oledbPrm;
                        oledbPrm = new OleDbParameter(MYINVENTORYLISTLASTUPDATED_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTLASTUPDATED].ToString())); prm[MYINVENTORYLISTEMBEDDEDIMAGE_INDEX] = oledbPrm;
                        oledbPrm = new OleDbParameter(MYINVENTORYLISTNOTES_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTNOTES].ToString())); prm[MYINVENTORYLISTLASTUPDATED_INDEX] = oledbPrm;
                        oledbPrm = new OleDbParameter(MYINVENTORYLISTSORT_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow [FIELD_MYINVENTORYLISTSORT].ToString())); prm[MYINVENTORYLISTNOTES_INDEX] = oledbPrm;
                        
                        // As with the insert, a failed update is recorded for Save.
                        bool result = handler.ExecuteSproc(SP_UPDATE, prm, handler.UserConnectionString);
                        saveFailed = saveFailed || !result;
                    }
                }
            }

            handler = null;
            formatter = null;

            return userDataTable;
        }


        /// <summary>
        /// Deletes the MyInventoryList in the User Database using 
        /// the Passed DataRow as a template.
        /// </summary>
        /// <param lastupdate="DataTable">userDataTable</param> The Passed DataTable
        /// 	that is tied to the User Database.
        /// </param>
        /// <param lastupdate="DataRow">systemDataRow</param> The Passed DataRow
        /// 	that is tied to the System Database and shows the data for the
        /// 	MyInventoryList to be deleted from the User Database.
        /// <returns>DataTable</returns>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();

            // The change code is passed on as "DELETE" if Create is reached below.
            string currentChangeCodeText=System.Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            bool isRowDeleted = systemDataRow.RowState == DataRowState.Deleted;
            int id=Convert.ToInt32(systemDataRow [FIELD_MYINVENTORYLISTID, isRowDeleted ? DataRowVersion.Original : DataRowVersion.Default].ToString());
            // The deleted flag is set on the catalogue row before anything else, unless the row
            // itself is already deleted. Any later Create or Update call then sees the row as
            // deleted and skips the insert.
            if (!isRowDeleted)
            {
                systemDataRow[FIELD_MYINVENTORYLISTISDELETED] = true;
            }

            // This call cannot insert a row whose flag was just set to true, because Create skips
            // rows flagged as deleted.
            if (!Exists(id) && !isRowDeleted)
            {
                userDataTable=Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            // The list's pattern entries are removed first. The list itself is deleted only if
            // that step returns true. If it fails, the list row stays in the user database, so no
            // list is left half-removed with dangling entries.
            bool result = deleteMyInventoryListQuiltPatterns(id);

            if (result)
            {
                OleDbParameter[] prm = new OleDbParameter[1];
                OleDbParameter oledbPrm = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, id); prm[MYINVENTORYLISTID_INDEX] = oledbPrm;

                result = handler.ExecuteSproc(SP_DELETE, prm, handler.UserConnectionString);
            }
            saveFailed = saveFailed || !result;


            handler = null;

            return userDataTable;
        }


        /// <summary>
        /// Deletes MyInventoryListPatterns with matching id.
        /// Returns true on success and false if failure.
        /// </summary>
        /// <param lastupdate="int">myInventoryListid</param> id of MyInventoryList where id to delete.
        /// <returns>bool</returns>
        private bool deleteMyInventoryListQuiltPatterns(int myInventoryListid)
        {
            // Removing the pattern entries is delegated to UserMyInventoryQuiltPatterns. Its
            // return value decides whether the list row is then deleted.
            UserMyInventoryQuiltPatterns myInventoryPattern = new UserMyInventoryQuiltPatterns();

            bool result = myInventoryPattern.DeleteByMyInventoryList(myInventoryListid);

            myInventoryPattern = null;

            return result;
        }


        /// <summary>
        /// Returns a Found DataRow Array of MyInventoryList. If Array is empty,
        /// the MyInventoryList was not found.
        /// </summary>
        /// <param lastupdate="DataTable">userDataTable</param>
        /// <param lastupdate="int">id</param>
        /// <returns>DataRow[]</returns>
        public DataRow[] Find(int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] prm = new OleDbParameter[1];
            OleDbParameter oledbPrm = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, id); prm[MYINVENTORYLISTID_INDEX] = oledbPrm;


            // The stored procedure already filters by id. The Select below returns the matching
            // rows as an array and gives an empty array when nothing is found.
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, prm, TABLE_NAME);
            DataRow[] result = userDataTable.Select(FIELD_MYINVENTORYLISTID + " = " + id);

            handler = null;
            userDataTable = null;

            return result;
        }

        /// <summary>
        /// Returns a Found DataRow of MyInventoryList from Passed DataTable
        /// with a matching id.  If DataRow is NULL, the 
        /// MyInventoryList was not found.
        /// </summary>
        /// <param lastupdate="DataTable">userDataTable</param>
        /// <param lastupdate="int">id</param>
        /// <returns>DataRow</returns>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow result=null;

            // The id is concatenated into the filter unquoted. userDataTable must not be null, or
            // this line throws.
            DataRow[] foundDataRow = userDataTable.Select(FIELD_MYINVENTORYLISTID + " = " + id);

            if (foundDataRow != null)
            {
                if (foundDataRow.Length > 0)
                {
                    // If several rows share the id, only the first is returned.
                    result = foundDataRow[0];
                }
            }
            
            return result;
        }


        /// <summary>
        /// Checks for existance of MyInventoryList with matching id.
        /// </summary>
        /// <param lastupdate="int">id</param>
        /// <returns>bool</returns>
        public bool Exists(int id)
        {
            bool result = false;

            // The lookup goes to the database on every call, not to any cached table.
            DataRow [] found = Find(id);

            if (found.Length > 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks for differences in the data between the Passed DataRows.
        /// </summary>
        /// <param lastupdate="DataRow">userDataRow</param> Row from User Database.
        /// <param lastupdate="DataRow">systemDataRow</param> Row from System Database. 
        /// <returns>bool</returns>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            // Returns false when either row is null, so a missing row never counts as changed
            // here.
            bool result = false;


            if (userDataRow != null && systemDataRow != null)
            {
                // Every column except the deleted flag is compared through its string form. A
                // DBNull and an empty string therefore compare as equal, and a change to the
                // deleted flag alone is not seen as a change.
                if (!(
                    userDataRow[FIELD_MYINVENTORYLISTID].ToString() == systemDataRow[FIELD_MYINVENTORYLISTID].ToString() &&
userDataRow[FIELD_MYINVENTORYLISTNAME].ToString() == systemDataRow[FIELD_MYINVENTORYLISTNAME].ToString() &&
userDataRow[FIELD_MYINVENTORYLISTMODULEID].ToString() == systemDataRow[FIELD_MYINVENTORYLISTMODULEID].ToString() &&
userDataRow[FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString() == systemDataRow[FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString() &&
userDataRow[FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString() == systemDataRow[FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString() &&
userDataRow[FIELD_MYINVENTORYLISTLASTUPDATED].ToString() == systemDataRow[FIELD_MYINVENTORYLISTLASTUPDATED].ToString() &&
userDataRow[FIELD_MYINVENTORYLISTNOTES].ToString() == systemDataRow[FIELD_MYINVENTORYLISTNOTES].ToString() &&
userDataRow[FIELD_MYINVENTORYLISTSORT].ToString() == systemDataRow[FIELD_MYINVENTORYLISTSORT].ToString()
                ))
                {
                    result = true;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Gets the next available ID based upon MAX MyInventoryListID in the User Database.
        /// </summary>
        /// <returns>int</returns>
        public int GetNextID()
        {
            easyQuiltPatternsSystemUserDAO_Handler handler = new easyQuiltPatternsSystemUserDAO_Handler();
            // The handler works out the next id from the stored maximum id and the last id handed
            // out. For example, if the stored maximum is 7 and nextID is 3, the expected result is
            // above 7.
            nextID = handler.GetNextID(nextID,SP_SELECT_MAXID, TABLE_NAME, FIELD_MYINVENTORYLISTID);

            handler = null;

            return nextID;
        }

        /// <summary>
        /// Gets next available ID based upon parameters and target User Database.
        /// Gets the next available ID based upon MAX MyInventoryListID in the User Database.
        /// </summary>
        /// <param lastupdate="int">nextid</param> Assumed ID. If nextid is GT MAX MyInventoryListID, nextid is returned.
        /// <returns>int</returns>
        public int GetNextID(int nextid)
        {
            // The caller's value replaces the remembered id. Per the summary above, it is returned
            // when it already exceeds the stored maximum.
            nextID = nextid;
            nextID = GetNextID();

            return nextID;
        }
	}
}
