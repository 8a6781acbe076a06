/*
 * Keeps design-chart thread rows in a DataTable in step with a user data store, running stored
 * procedures through easyThreadsSystemUserDAO_Handler. Load reads user rows and hands them,
 * together with the caller's table, to the handler's LoadUserData. Save follows each row's state
 * to create, update or delete. Creation falls back to update when the id already exists, and
 * update falls back to creation when it does not. A failed insert renumbers the row from the
 * per-design-chart maximum id and tries again. A failed update sets a flag that stops Save from
 * accepting changes. GetNextID keeps its counter in the instance, so ids handed out by one object
 * keep rising without another database read.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class UserDesignChartThreads
	{
        #region "Public Variables"
        public DataTable currentDataTable = null;
		#endregion

        #region "Private Variables"
        #region "Table, Views and Field Names"
        /// <summary>
        /// Table, column and procedure names are readonly instance fields rather than constants, so
        /// each instance carries its own copy of the same text.
        /// </summary>
        public readonly string TABLE_NAME = "DESIGNCHARTTHREAD";
        public readonly string PLURAL_TABLE_NAME = "DESIGNCHARTTHREADS";
        public readonly string DESIGNCHART_TABLE_NAME = "DESIGNCHART";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";

        public readonly string FIELD_DESIGNCHARTTHREADID = "DESIGNCHARTTHREADID";
        public readonly string FIELD_DESIGNCHARTTHREADDESIGNCHARTID = "DESIGNCHARTTHREADDESIGNCHARTID";

        public readonly string FIELD_DESIGNCHARTNAME = "DESIGNCHARTNAME";

        /// <summary>
        /// The brand id fields map to the THREADTYPEID and MATCHTHREADTYPEID columns, not to
        /// BRANDID. FIELD_BRANDID is only used for joins to the brand table.
        /// </summary>
        public readonly string FIELD_DESIGNCHARTTHREADBRANDID = "THREADTYPEID";
        public readonly string FIELD_BRANDNAME = "BRANDNAME";
        
        public readonly string FIELD_DESIGNCHARTTHREADTHREADID = "THREADID";
        public readonly string FIELD_THREADNAME = "THREADNAME";

        public readonly string FIELD_DESIGNCHARTTHREADMATCHBRANDID = "MATCHTHREADTYPEID";
        /// <summary>
        /// The match name fields use the same column text as FIELD_BRANDNAME and FIELD_THREADNAME,
        /// so a lookup by either name reads the same column.
        /// </summary>
        public readonly string FIELD_MATCHBRANDNAME = "BRANDNAME";
        
        public readonly string FIELD_DESIGNCHARTTHREADMATCHTHREADID = "MATCHTHREADID";
        public readonly string FIELD_MATCHTHREADNAME = "THREADNAME";

        public readonly string FIELD_DESIGNCHARTTHREADISDELETED = "DESIGNCHARTTHREADISDELETED";

        public readonly string FIELD_DESIGNCHARTID = "DESIGNCHARTID";
        public readonly string FIELD_BRANDID = "BRANDID";
        /// <summary>
        /// Same column text as FIELD_DESIGNCHARTTHREADTHREADID.
        /// </summary>
        public readonly string FIELD_THREADID = "THREADID";
		#endregion

		#region "Sprocs"
        public readonly string SP_SELECT = "DESIGNCHARTTHREAD_SELECT";
        public readonly string SP_SELECT_ALL = "DESIGNCHARTTHREAD_SELECT_ALL";
		
		public readonly string SP_SELECT_MAXID = "DESIGNCHARTTHREAD_SELECT_MAXID";
		
		public readonly string SP_INSERT = "DESIGNCHARTTHREAD_INSERT";
		public readonly string SP_UPDATE = "DESIGNCHARTTHREAD_UPDATE";
		public readonly string SP_DELETE = "DESIGNCHARTTHREAD_DELETE";
		#endregion
		
		#region "Parameters"
        /// <summary>
        /// Slot positions in the parameter arrays. The insert fills slots 0 to 6 in this order,
        /// while the update shifts each value down one slot and puts the id in slot 6.
        /// </summary>
        public readonly int DESIGNCHARTTHREADID_INDEX = 0;
        public readonly int DESIGNCHARTTHREADDESIGNCHARTID_INDEX = 1;
        public readonly int DESIGNCHARTTHREADTHREADBRANDID_INDEX = 2;
        public readonly int DESIGNCHARTTHREADTHREADID_INDEX = 3;
        public readonly int DESIGNCHARTTHREADMATCHTHREADBRANDID_INDEX = 4;
        public readonly int DESIGNCHARTTHREADMATCHTHREADID_INDEX = 5;
        public readonly int DESIGNCHARTTHREADISDELETED_INDEX = 6;

		public readonly string DESIGNCHARTTHREADID_PARAMETERNAME = "@DesignChartThreadID";
        public readonly string DESIGNCHARTTHREADDESIGNCHARTID_PARAMETERNAME = "@DesignChartThreadDesignChartID";
        public readonly string DESIGNCHARTTHREADTHREADBRANDID_PARAMETERNAME = "@ThreadTypeID";
        public readonly string DESIGNCHARTTHREADTHREADID_PARAMETERNAME = "@ThreadID";
        public readonly string DESIGNCHARTTHREADMATCHTHREADBRANDID_PARAMETERNAME = "@MatchThreadTypeID";
        public readonly string DESIGNCHARTTHREADMATCHTHREADID_PARAMETERNAME = "@MatchThreadID";
        public readonly string DESIGNCHARTTHREADISDELETED_PARAMETERNAME = "@DesignChartThreadIsDeleted";
		#endregion
		#endregion
		
		#region "Constructors"
		public UserDesignChartThreads()
		{
		}
		#endregion

		#region "Public Methods"
        public DataTable Load(DataTable systemDataTable)
        {
            easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();

            // Passing null parameters to the select-all procedure reads every user row for this
            // table.
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // The table returned by the handler replaces the caller's reference, so callers must
            // use the return value rather than the argument.
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNCHARTTHREADID, "");

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
			
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(DESIGNCHARTTHREADID_PARAMETERNAME, id);
			parameters[DESIGNCHARTTHREADID_INDEX] = param;			

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            // The extra id argument limits the merge to the single row that was read back.
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNCHARTTHREADID, "", id);

            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Set when an update procedure reports a failure during Save.
        /// </summary>
        private bool updateFailed = false;

        public bool Save(DataTable systemDataTable)
        {
            updateFailed = false;
            // Rows in any state other than Added, Modified or Deleted (for example Detached) pass
            // through SaveData unchanged, because its switch has no case for them.
            foreach (DataRow systemDataRow in systemDataTable.Rows)
            {
                if (systemDataRow.RowState != DataRowState.Unchanged)
                {
                    // Create can hand its row on to Update, so an insert path can also set
                    // updateFailed.
                    systemDataTable = SaveData(systemDataTable, systemDataRow);
                }    
            }

            // Runs once after every row is handled, so row states are not reset partway through
            // the loop. When an update failed, the changes are kept and false is returned.
            if (updateFailed)
            {
                return false;
            }
            // Only reached when no update failed. All rows are then marked Unchanged, so a second
            // Save sends nothing.
            systemDataTable.AcceptChanges();

            return true;
        }

        /// <summary>
        /// Saves at most one row, the first whose id matches, and does not call AcceptChanges, so
        /// that row keeps its state. A null table or a table without the id column is returned as
        /// it was, and nothing is saved.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(FIELD_DESIGNCHARTTHREADID))
				{
					// The filter is built as text, for example "DESIGNCHARTTHREADID = 5" for id 5.
					DataRow[] systemDataRows = systemDataTable.Select(FIELD_DESIGNCHARTTHREADID + " = " + id);
					if (systemDataRows.Length > 0)
					{
						systemDataTable = SaveData(systemDataTable, systemDataRows[0]);
					}				
				}
			}

            return systemDataTable;
        }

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

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Works out the upper-case name of the ADD change code and forwards it, so all three
            // entry points share the same three-argument methods.
            string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id is read through its string form, so a DBNull or non-numeric id throws here
            // before any database call.
            int id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTTHREADID].ToString());
            easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();

            // Exists runs the select procedure, so each create costs one extra round trip. A row
            // already in the store is sent as an update instead of a duplicate insert.
            bool exists = Exists(id);
            if (exists)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
                return userDataTable;
            }

            OleDbParameter[] parameters = new OleDbParameter[7];
            OleDbParameter param = new OleDbParameter(DESIGNCHARTTHREADID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADID]);
			parameters[DESIGNCHARTTHREADID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADDESIGNCHARTID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID]);
			parameters[DESIGNCHARTTHREADDESIGNCHARTID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADTHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADBRANDID]);
			parameters[DESIGNCHARTTHREADTHREADBRANDID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADTHREADID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADTHREADID]);
			parameters[DESIGNCHARTTHREADTHREADID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADMATCHTHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID]);
			parameters[DESIGNCHARTTHREADMATCHTHREADBRANDID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADMATCHTHREADID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID]);
			parameters[DESIGNCHARTTHREADMATCHTHREADID_INDEX] = param;
			// The deleted flag is read as text, turned into a boolean and then into an integer,
			// because the procedure takes it as a number.
			param = new OleDbParameter(DESIGNCHARTTHREADISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(handler.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNCHARTTHREADISDELETED].ToString())));
			parameters[DESIGNCHARTTHREADISDELETED_INDEX] = param;

			bool result = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString);

			if (!result)
			{
				int designChartID = 0;
				string value = systemDataRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString();
				// A non-numeric design chart id leaves designChartID at 0, and that 0 is what the
				// maximum-id procedure then receives.
				if (handler.isNumber(value))
				{
					designChartID = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString());
				}
				// This passes 0, so the maximum is always read fresh, and the 500000 lift in
				// GetNextID is not applied here. The row is renumbered in place and the insert is
				// tried again. Each failure repeats this step until the insert succeeds or the new
				// number is the one that just failed.
				int newID = getNextID(0, designChartID, SP_SELECT_MAXID, TABLE_NAME, FIELD_DESIGNCHARTTHREADID);
				// Example: id 12 fails and the maximum for its design chart is 12, so newID is 13
				// and the insert is retried. If the maximum were 11, newID would be 12, equal to
				// the failed id, and no retry happens.
				if (newID != id)
				{
					systemDataRow[FIELD_DESIGNCHARTTHREADID] = newID;
					// The retry renumbers the caller's row itself, so the DataTable shows the id
					// that was finally sent.
					Create(userDataTable, systemDataRow, currentChangeCodeText);
				}
			}
			
			handler = null;

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTTHREADID].ToString());
            easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();

            bool exists = Exists(id);
            // Read before the existence check so that it can choose the path for rows that are
            // missing from the store.
            bool isDeleted = handler.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNCHARTTHREADISDELETED].ToString());
            if (!exists)
            {
                // A row that is missing and already flagged as deleted is skipped. A missing live
                // row is inserted instead.
                if (!isDeleted)
                {
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
                return userDataTable;
            }

            // The row is looked up in the user store. If it is not
            // there, the update is sent anyway.
            DataRow[] userDataRows = Find(id);
            DataRow userDataRow = userDataRows.Length > 0 ? userDataRows[0] : null;
            bool isChanged = false;
            if (userDataRow != null)
            {
                // IsChanged compares all seven fields as text. If nothing differs, the update
                // procedure is not called and updateFailed stays as it was.
                isChanged = IsChanged(userDataRow, systemDataRow);
            }
            else
            {
                isChanged = true;
            }

            if (!isChanged)
            {
                return userDataTable;
            }

            // The update procedure takes the id last (after the fields it sets), so each value
            // goes one slot before its own index and the id goes into the last slot.
            OleDbParameter[] parameters = new OleDbParameter[7];
            OleDbParameter param = new OleDbParameter(DESIGNCHARTTHREADID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADID]);
			parameters[DESIGNCHARTTHREADISDELETED_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADDESIGNCHARTID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID]);
			parameters[DESIGNCHARTTHREADID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADTHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADBRANDID]);
			parameters[DESIGNCHARTTHREADDESIGNCHARTID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADTHREADID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADTHREADID]);
			parameters[DESIGNCHARTTHREADTHREADBRANDID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADMATCHTHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID]);
			parameters[DESIGNCHARTTHREADTHREADID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADMATCHTHREADID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID]);
			parameters[DESIGNCHARTTHREADMATCHTHREADBRANDID_INDEX] = param;
			param = new OleDbParameter(DESIGNCHARTTHREADISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(handler.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNCHARTTHREADISDELETED].ToString())));
			parameters[DESIGNCHARTTHREADMATCHTHREADID_INDEX] = param;

			bool result = handler.ExecuteSproc(SP_UPDATE, parameters, handler.UserConnectionString);
			if (!result)
			{
				// Only the flag is set here. Save reads it after the loop to decide whether to
				// accept changes.
				updateFailed = true;
			}

            return userDataTable;
        }

        /// <summary>
        /// Works out the upper-case DELETE change code, which is forwarded to Create when the row
        /// has to be inserted before it is deleted.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
            string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // The body only runs for a row whose state is not Deleted, because the fields of a
            // deleted DataRow cannot be read from its current version.
            if (systemDataRow.RowState != DataRowState.Deleted)
            {
                int id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTTHREADID].ToString());
                // The deleted flag is set on the row first, so that a row which is missing and
                // gets inserted below is stored already marked as deleted.
                systemDataRow[FIELD_DESIGNCHARTTHREADISDELETED] = true;

                bool exists = Exists(id);
                if (!exists)
                {
                    // Inserting a missing row first gives the delete procedure a record to act on.
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
			
				// Only slot 0, the id, is filled. The array length is 6, while the insert and
				// update arrays are 7 long.
				OleDbParameter[] parameters = new OleDbParameter[6];
				OleDbParameter param = new OleDbParameter(DESIGNCHARTTHREADID_PARAMETERNAME, systemDataRow[FIELD_DESIGNCHARTTHREADID]);
				parameters[DESIGNCHARTTHREADID_INDEX] = param;

				bool result = handler.ExecuteSproc(SP_DELETE, parameters, handler.UserConnectionString);
            }

            handler = null;

            return userDataTable;
        }

        public DataRow[] Find(int id) 
		{ 	
			easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
			
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(DESIGNCHARTTHREADID_PARAMETERNAME, id);
			parameters[DESIGNCHARTTHREADID_INDEX] = param;
		
			// The id is used both as the procedure parameter and in the Select filter on the
			// returned rows, so only rows whose id column equals it come back.
			DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            DataRow[] userDataRows = userDataTable.Select(FIELD_DESIGNCHARTTHREADID + " = " + id);
            
			handler = null;
			userDataTable = null;

            return userDataRows; 
		}

        /// <summary>
        /// Searches a table already in memory and makes no database call. It returns the first
        /// matching row, or null when there is none.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id) 
		{ 	
			DataRow userDataRow = null;
			
			DataRow[] userDataRows = userDataTable.Select(FIELD_DESIGNCHARTTHREADID + " = " + id);
			if (userDataRows != null)
			{
				if (userDataRows.Length > 0)
				{
					userDataRow = userDataRows[0];
				}
			}
            
            return userDataRow; 
		}

        /// <summary>
        /// Each call runs the select procedure through Find. It is true when at least one user row
        /// has this id.
        /// </summary>
        public bool Exists(int id) 
		{ 	
			bool result = false;
			
			DataRow[] userDataRows = Find(id);
			if (userDataRows.Length > 0)
			{
				result = true;
			}

			return result; 
		}

        /// <summary>
        /// Fields are compared through ToString, so DBNull and an empty string count as equal,
        /// while differently formatted values of the same number do not. The result is false when
        /// either row is null.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool result = false;
            if (userDataRow != null && systemDataRow != null)
            {
                if (userDataRow[FIELD_DESIGNCHARTTHREADID].ToString() != systemDataRow[FIELD_DESIGNCHARTTHREADID].ToString() 
                    || userDataRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString() != systemDataRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString()
                    || userDataRow[FIELD_DESIGNCHARTTHREADBRANDID].ToString() != systemDataRow[FIELD_DESIGNCHARTTHREADBRANDID].ToString()
                    || userDataRow[FIELD_DESIGNCHARTTHREADTHREADID].ToString() != systemDataRow[FIELD_DESIGNCHARTTHREADTHREADID].ToString()
                    || userDataRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID].ToString() != systemDataRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID].ToString()
                    || userDataRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString() != systemDataRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString()
                    || userDataRow[FIELD_DESIGNCHARTTHREADISDELETED].ToString() != systemDataRow[FIELD_DESIGNCHARTTHREADISDELETED].ToString()
                    )
                {
                    result = true;
                }
            }

            return result;
        }
		#endregion
		
		#region "Private Methods"
		/// <summary>
		/// Holds its value between calls on the same instance, so only the first GetNextID call
		/// reads the database maximum.
		/// </summary>
		private int nextID = 0;
		
		public int GetNextID(int designChartID)
		{
			easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
			
			// Example: with nextID 0 and a stored maximum of 41, this returns 42 and the lift
			// below makes it 500042. The next call finds nextID at 500042 and returns 500043
			// without reading the database.
			nextID = getNextID(nextID, designChartID, SP_SELECT_MAXID, TABLE_NAME, FIELD_DESIGNCHARTTHREADID);
			// The lift only applies while the counter is below 500000, so once the counter is at
			// or above it, later ids rise by one each time.
			if (nextID < 500000)
			{
				nextID += 500000;
			}

			handler = null;
			
			return nextID;
		}
		
		/// <summary>
		/// Seeds the counter before the usual step. Passing 0 forces a fresh read of the maximum,
		/// while passing 100 gives 101, which is then lifted to 500101.
		/// </summary>
		public int GetNextID(int nextid, int designChartID)
		{
			nextID = nextid;
			nextID = GetNextID(designChartID);
			return nextID;
		}
		
		private int getNextID(int nextid, int designChartID, string maxIDSprocName, string tableName, string idFieldName)
		{
            string maxIDFieldName = "MAXID";

			// Only a zero seed reads the maximum for the design chart. Any other seed is simply
			// increased by one, and designChartID is ignored.
			if (nextid == 0)
			{
                int maxID = 0;
				
				easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
				OleDbParameter[] parameters = new OleDbParameter[1];
				OleDbParameter param = new OleDbParameter(DESIGNCHARTTHREADDESIGNCHARTID_PARAMETERNAME, designChartID);
				// The design chart id goes into slot 0, the only slot in this one-element array.
				parameters[DESIGNCHARTTHREADID_INDEX] = param;
				
				DataTable maxIDdataTable = handler.GetUserDataTable(SP_SELECT_MAXID, parameters, TABLE_NAME);
				if (maxIDdataTable != null)
				{
					if (maxIDdataTable.Rows.Count > 0)
					{
						// A null table, no rows or a DBNull MAXID all leave maxID at 0, so the
						// first id for an empty design chart is 1.
						if (!DBNull.Value.Equals(maxIDdataTable.Rows[0][maxIDFieldName]))
						{
							maxID = Convert.ToInt32(maxIDdataTable.Rows[0][maxIDFieldName]);
						}
					}
				}
				nextid = maxID;

				maxIDdataTable = null;
			}
            // The result is always one more than the seed or the maximum that was read.
            nextid++;

            return nextid;
		}
		#endregion
    }
}
