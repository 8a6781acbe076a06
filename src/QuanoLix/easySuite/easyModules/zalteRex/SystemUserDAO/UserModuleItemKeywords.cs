/*
 * Keeps the MODULEITEMKEYWORD records of the user data store in step with a caller's in-memory
 * DataTable. Each record links a keyword ID to a module ID and a module item ID. The Load
 * overloads run a select procedure through zalteRexSystemUserDAO_Handler and return whatever its
 * LoadUserData gives back. Save walks the caller's rows by RowState into Create, Update or Delete,
 * which choose between the insert and update procedures by asking the store whether the row's ID
 * already exists. GetNextID keeps the last ID it produced in a field and hands it back to the
 * handler on the next call.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
	/// <summary>
	/// Every method builds its own zalteRexSystemUserDAO_Handler and drops it before returning, so
	/// no handler is kept between calls; the row key throughout is the MODULEITEMKEYWORDID column.
	/// </summary>
	public class UserModuleItemKeywords
	{
        public DataTable currentDataTable;

		/// <summary>
		/// Handed to the handler with every select made here and with GetNextID.
		/// </summary>
		public readonly string TABLE_NAME = "MODULEITEMKEYWORD";
		public readonly string PLURAL_TABLE_NAME = "MODULEITEMKEYWORDS";
        public readonly string KEYWORD_TABLE_NAME = "KEYWORD";
        public readonly string MODULE_TABLE_NAME = "MODULE";

		/// <summary>
		/// Column names of the caller's table; the ID column is what every Select filter and every
		/// Exists lookup matches on, and IsChanged reads the ID, keyword, module, module item,
		/// LastUpdated and IsDeleted columns from both rows.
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

        /// <summary>
        /// IsChanged reads CHANGECODE from both the stored and the caller's row, so both tables
        /// must carry this column or the DataRow indexer throws.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_MODULEID = "MODULEID";

		/// <summary>
		/// Procedure names: the select ones are run by GetUserDataTable, the insert, update and
		/// delete ones by ExecuteSproc, and the max-ID one by the handler's GetNextID.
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
		/// Slot positions in the OleDbParameter arrays built below; Create fills slots 0 to 3 with
		/// the ID, module ID, module item ID and keyword ID in that order, and single-value calls
		/// put their only value in slot 0.
		/// </summary>
		public readonly int MODULEITEMKEYWORDID_INDEX = 0;
        public readonly int MODULEITEMKEYWORDMODULEID_INDEX = 1;
        public readonly int MODULEITEMKEYWORDMODULEITEMID_INDEX = 2;
        public readonly int MODULEITEMKEYWORDKEYWORDID_INDEX = 3;
        public readonly int MODULEITEMKEYWORDLASTUPDATED_INDEX = 4;
        public readonly int MODULEITEMKEYWORDISDELETED_INDEX = 5;
		public readonly int MODULEITEMKEYWORDCHANGECODE_INDEX = 6;

		/// <summary>
		/// Names given to each OleDbParameter, paired with the value placed at its slot.
		/// </summary>
		public readonly string MODULEITEMKEYWORDID_PARAMETERNAME = "@ModuleItemKeywordID";
        public readonly string MODULEITEMKEYWORDMODULEID_PARAMETERNAME = "@ModuleItemKeywordModuleID";
        public readonly string MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME = "@ModuleItemKeywordModuleItemID";
        public readonly string MODULEITEMKEYWORDKEYWORDID_PARAMETERNAME = "@ModuleItemKeywordKeywordID";
        public readonly string MODULEITEMKEYWORDLASTUPDATED_PARAMETERNAME = "@ModuleItemKeywordLastUpdated";
        public readonly string MODULEITEMKEYWORDISDELETED_PARAMETERNAME = "@ModuleItemKeywordIsDeleted";
		public readonly string MODULEITEMKEYWORDCHANGECODE_PARAMETERNAME = "@ModuleItemKeywordChangeCode";

		/// <summary>
		/// Last ID returned by GetNextID; passed back to the handler on the next call, and
		/// overwritten by GetNextID(int) before it asks.
		/// </summary>
		int nextID = 0;

		public UserModuleItemKeywords()
		{

		}

        /// <summary>
        /// Selects every stored record with no parameters and hands it to LoadUserData together
        /// with the ID and IsDeleted column names; callers should keep the returned table, since
        /// the method returns LoadUserData's result and not its argument.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
		{
		    zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();	
	
			DataTable userDataTable = daoHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			systemDataTable = daoHandler.LoadUserData(systemDataTable, userDataTable, 
				FIELD_MODULEITEMKEYWORDID, 
				FIELD_MODULEITEMKEYWORDISDELETED);

		    daoHandler = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Like Load but for one record: the ID is the select procedure's only parameter and is
		/// passed on to LoadUserData after the two column names.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, int id)
		{
		    zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();

			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter sqlParameter = new OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, id);
			sqlParameters[MODULEITEMKEYWORDID_INDEX] = sqlParameter;

			DataTable userDataTable = daoHandler.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);
			systemDataTable = daoHandler.LoadUserData(systemDataTable, userDataTable, 
				FIELD_MODULEITEMKEYWORDID, 
				FIELD_MODULEITEMKEYWORDISDELETED, 
				id);

		    daoHandler = null;
			userDataTable = null;

			return systemDataTable;
		}

        public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
        {
            zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();

            // A one-slot array: the module ID goes in slot 0, addressed through
            // MODULEITEMKEYWORDID_INDEX because that constant is 0.
            OleDbParameter[] sqlParameters = new OleDbParameter[1];
            OleDbParameter sqlParameter = new OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleid);
            sqlParameters[MODULEITEMKEYWORDID_INDEX] = sqlParameter;

            DataTable userDataTable = daoHandler.GetUserDataTable(SP_SELECT_BYMODULE, sqlParameters, TABLE_NAME);
            systemDataTable = daoHandler.LoadUserData(systemDataTable, userDataTable,
                FIELD_MODULEITEMKEYWORDID,
                FIELD_MODULEITEMKEYWORDISDELETED,
                FIELD_MODULEITEMKEYWORDMODULEID,
                moduleid);

            daoHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public DataTable LoadByModuleItem(DataTable systemDataTable, int moduleid, int moduleitemid)
        {
            zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();

            // The index constants are used here only for their values, so the module ID lands in
            // slot 0 and the module item ID in slot 1.
            OleDbParameter[] sqlParameters = new OleDbParameter[2];
            OleDbParameter sqlParameter = new OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleid);
            sqlParameters[MODULEITEMKEYWORDID_INDEX] = sqlParameter;
            sqlParameter = new OleDbParameter(MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, moduleitemid);
            sqlParameters[MODULEITEMKEYWORDMODULEID_INDEX] = sqlParameter;

            DataTable userDataTable = daoHandler.GetUserDataTable(SP_SELECT_BYMODULEITEM, sqlParameters, TABLE_NAME);
            // LoadUserData gets the ID and IsDeleted columns, then the module and module item
            // columns, then their two values in the same order.
            systemDataTable = daoHandler.LoadUserData(systemDataTable, userDataTable,
                FIELD_MODULEITEMKEYWORDID,
                FIELD_MODULEITEMKEYWORDISDELETED,
                FIELD_MODULEITEMKEYWORDMODULEID,
                FIELD_MODULEITEMKEYWORDMODULEITEMID,
                moduleid,
                moduleitemid);

            daoHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Fetches all stored records first so Update can compare against them, then sends each row
        /// whose RowState is not Unchanged through SaveData. Example: one Added, one Modified and
        /// two Unchanged rows make two SaveData calls. A null table saves nothing and still returns
        /// true; true is returned whatever the procedures report.
        /// </summary>
        public bool Save(DataTable systemDataTable)
		{
		    zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();

			DataTable userDataTable = daoHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (systemDataTable != null)
				foreach (DataRow systemDataRow in systemDataTable.Rows)
	                if (systemDataRow.RowState != DataRowState.Unchanged)
						userDataTable = SaveData(userDataTable, systemDataRow);
									
			// Only the locally fetched copy is accepted; the caller's systemDataTable keeps its
			// RowStates, so saving it again sends the same rows again.
			userDataTable.AcceptChanges();
            daoHandler = null;
            userDataTable = null;

            return true;
		}

		/// <summary>
		/// Saves a single record: the store is queried for just that ID, giving Update a table of
		/// at most that record to compare against. A table without the ID column is returned
		/// untouched, and a null table throws NullReferenceException at the Columns check.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, int id)
		{
		    zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();	

			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter sqlParameter = new OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, id);
			sqlParameters[MODULEITEMKEYWORDID_INDEX] = sqlParameter;
		
			DataTable userDataTable = daoHandler.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);

			if (systemDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDID))
            {
                // For id 12 the filter reads MODULEITEMKEYWORDID = 12; only the first matching row
                // is considered, and only if it is not Unchanged.
                DataRow [] systemDataRows = systemDataTable.Select(FIELD_MODULEITEMKEYWORDID + " = " + id);
				if (systemDataRows != null) 
                    if (systemDataRows.Length > 0)
        				if (systemDataRows[0].RowState != DataRowState.Unchanged)
					        userDataTable = SaveData(userDataTable, systemDataRows[0]);
            }

            daoHandler = null;
            userDataTable = null;

			return systemDataTable;	
		}

        /// <summary>
        /// Added rows go to Create, Modified to Update and Deleted to Delete; any other state falls
        /// through and the table comes back as passed in.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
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
        /// Enum.GetName yields the member name, so ChangeCode.ADD becomes ADD after upper-casing;
        /// this text is carried into the three-argument Create.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Get change code
            String changeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, changeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Inserts the row unless the store already holds its ID, in which case it defers to Update
        /// with the same change code; Update does the reverse, so the store, not the RowState,
        /// decides between insert and update. Example: an Added row with ID 8 already stored is
        /// compared and updated, not inserted again.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			// The ID goes through ToString and Convert.ToInt32, so a DBNull ID, which prints as an
			// empty string, throws FormatException here before any database call.
			int recordID = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString());
		    zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();	
			CommonFormatFunctions formatter = new CommonFormatFunctions();		    

			// Exists runs the single-record select, so each saved row costs at least one extra
			// database round trip.
			bool exists = Exists(recordID);
			if (exists)
			{
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{							
				// Four slots in index order: ID, module ID, module item ID, keyword ID;
				// LastUpdated and IsDeleted are not sent on insert.
				OleDbParameter[] sqlParameters = new OleDbParameter[4];
				OleDbParameter sqlParameter = new OleDbParameter(
                    MODULEITEMKEYWORDID_PARAMETERNAME, 
                    systemDataRow[FIELD_MODULEITEMKEYWORDID]);
				sqlParameters[MODULEITEMKEYWORDID_INDEX] = sqlParameter;
				sqlParameter = new OleDbParameter(
                    MODULEITEMKEYWORDMODULEID_PARAMETERNAME, 
                    systemDataRow[FIELD_MODULEITEMKEYWORDMODULEID]);
				sqlParameters[MODULEITEMKEYWORDMODULEID_INDEX] = sqlParameter;
				sqlParameter = new OleDbParameter(
                    MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, 
                    systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID]);
				sqlParameters[MODULEITEMKEYWORDMODULEITEMID_INDEX] = sqlParameter;
				sqlParameter = new OleDbParameter(
                    MODULEITEMKEYWORDKEYWORDID_PARAMETERNAME, 
                    systemDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID]);
				sqlParameters[MODULEITEMKEYWORDKEYWORDID_INDEX] = sqlParameter;

				bool result = daoHandler.ExecuteSproc(SP_INSERT, 
					sqlParameters, 
					daoHandler.UserConnectionString);
			}

		    daoHandler = null;
			formatter = null;

			return userDataTable;
		}
	
		/// <summary>
		/// Same pattern as Create, with ChangeCode.CHANGE giving the text CHANGE.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			// Get change code
			String changeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			userDataTable = Update(userDataTable, systemDataRow, changeCodeText);
			return userDataTable;
		}

		/// <summary>
		/// A row whose ID the store lacks is inserted through Create instead. Otherwise the copy in
		/// userDataTable is compared with IsChanged, and the update procedure runs only when they
		/// differ, so an unchanged Modified row costs no write.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			int recordID = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString());
		    zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();	
			CommonFormatFunctions formatter = new CommonFormatFunctions();		    

			bool exists = Exists(recordID);
			if (!exists)
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// Searches the in-memory table fetched by Save, not the database.
				DataRow userDataRow = Find(userDataTable, recordID);
                bool isChanged = false;
                // If the store has the ID but userDataTable holds no row for it, the row is
                // treated as changed and written.
                if (userDataRow != null)
                    isChanged = IsChanged(userDataRow, systemDataRow);
                else
                    isChanged = true;

                if (isChanged)
                {					
					OleDbParameter[] sqlParameters = new OleDbParameter[5];
					OleDbParameter sqlParameter = new OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDID]);
					sqlParameters[MODULEITEMKEYWORDLASTUPDATED_INDEX] = sqlParameter;
					sqlParameter = new OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDMODULEID]);
					sqlParameters[MODULEITEMKEYWORDID_INDEX] = sqlParameter;
					sqlParameter = new OleDbParameter(MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID]);
					sqlParameters[MODULEITEMKEYWORDMODULEID_INDEX] = sqlParameter;
					sqlParameter = new OleDbParameter(MODULEITEMKEYWORDKEYWORDID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID]);
					sqlParameters[MODULEITEMKEYWORDMODULEITEMID_INDEX] = sqlParameter;
					sqlParameter = new OleDbParameter(MODULEITEMKEYWORDISDELETED_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED]);
					sqlParameters[MODULEITEMKEYWORDKEYWORDID_INDEX] = sqlParameter;

                    bool result = daoHandler.ExecuteSproc(SP_UPDATE, sqlParameters, daoHandler.UserConnectionString);						
				}
			}

		    daoHandler = null;
			formatter = null;
		    
			return userDataTable;
		}
	
		/// <summary>
		/// Marks the row's IsDeleted column true, inserts a record with the DELETE change code when
		/// the store has none with this ID, and then runs the delete procedure with the ID as its
		/// only parameter.
		/// </summary>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
            zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();
			String changeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
		    int recordID = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString());

            systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED] = true;

			// Create checks Exists again before inserting, so the insert happens only when both
			// lookups find nothing.
			bool exists = Exists(recordID);
			if (!exists)
			{
				userDataTable = Create(userDataTable, systemDataRow, changeCodeText);
			}

			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter sqlParameter = new OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, 
				systemDataRow[FIELD_MODULEITEMKEYWORDID]);
			sqlParameters[MODULEITEMKEYWORDID_INDEX] = sqlParameter;

			bool result = daoHandler.ExecuteSproc(SP_DELETE, 
                                                sqlParameters, 
                                                daoHandler.UserConnectionString);
		
            daoHandler = null;

			return userDataTable;
		}

		/// <summary>
		/// Runs the single-record select, then filters the result again by the same ID with
		/// DataTable.Select, which returns an empty array rather than null when nothing matches;
		/// Exists relies on that.
		/// </summary>
		public DataRow[] Find(int id)
		{
            zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();
			// Check if the row exists
			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter sqlParameter = new OleDbParameter(
                MODULEITEMKEYWORDID_PARAMETERNAME, 
                id);
			sqlParameters[MODULEITEMKEYWORDID_INDEX] = sqlParameter;
			
			DataTable dataTable = daoHandler.GetUserDataTable(SP_SELECT, 
                sqlParameters, TABLE_NAME);
			DataRow[] dataRows = dataTable.Select(FIELD_MODULEITEMKEYWORDID + " = " + id);

            daoHandler = null;
            dataTable = null;

            return dataRows;
		}

		/// <summary>
		/// Looks only in the given in-memory table, with no database call, and returns the first
		/// row whose ID equals id, or null when none does.
		/// </summary>
		public DataRow Find(DataTable userDataTable, int id)
		{
            DataRow userDataRow = null;
			DataRow[] userDataRows = userDataTable.Select(FIELD_MODULEITEMKEYWORDID + " = " + id);
			if (userDataRows != null) 
				if (userDataRows.Length > 0)
                    userDataRow = userDataRows[0];

			return userDataRow;
		}
		
		/// <summary>
		/// Example: with a stored record 12, Exists(12) finds one row and gives true; an empty
		/// select result gives false.
		/// </summary>
		public bool Exists(int id)
		{
            bool exists = false;
			DataRow[] dataRows = Find(id);
			if (dataRows.Length > 0)
                exists = true;
            return exists;
		}

		/// <summary>
		/// Compares seven columns by their ToString text, so type differences disappear: an int 5
		/// equals the string 5, and DBNull equals an empty string because both print as empty.
		/// Either row being null gives false, meaning not changed.
		/// </summary>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
            bool isChanged = false;
		    if ((userDataRow != null) && (systemDataRow != null))
                if (
                    (userDataRow[FIELD_MODULEITEMKEYWORDID].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString()) ||
                    (userDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID].ToString()) ||
                    (userDataRow[FIELD_MODULEITEMKEYWORDMODULEID].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDMODULEID].ToString()) ||
                    (userDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString()) ||
                    (userDataRow[FIELD_MODULEITEMKEYWORDLASTUPDATED].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDLASTUPDATED].ToString()) ||
                    (userDataRow[FIELD_MODULEITEMKEYWORDISDELETED].ToString() != systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED].ToString()) ||
				    (userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
                   )
            {
                isChanged = true;
            }
            return isChanged;
		}
        
		/// <summary>
		/// Passes the last ID produced, the max-ID procedure, the table name and the ID column to
		/// the handler, and stores the answer so the next call starts from it.
		/// </summary>
		public int GetNextID()
		{
            zalteRexSystemUserDAO_Handler daoHandler = new zalteRexSystemUserDAO_Handler();		

			nextID = daoHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MODULEITEMKEYWORDID);
			
            daoHandler = null;

            return nextID;
		}

		/// <summary>
		/// Seeds nextID with the caller's value first, so the handler receives that value as the
		/// last ID.
		/// </summary>
		public int GetNextID(int nextid)
		{
			nextID = nextid;
			nextID = GetNextID();
			return nextID;
		}
	}
}
