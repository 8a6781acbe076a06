using System;
using System.Data;
using System.Data.OleDb;

using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// easyThreads_System_User_DAO_UserThreadSetThreads.
	/// This class controls loading, updating, and formatting of threadsetthreads.
	/// </summary>
	/// <version>1.0</version>
	public class UserThreadSetThreads
	{
		# region Variables
		/// <summary>
		/// This is a public field for callers to use. The methods here work on the tables passed to
		/// them, not on this field.
		/// </summary>
		public DataTable currentDataTable;
		public readonly string TABLE_NAME = "THREADSETTHREAD";
		public readonly string PLURAL_TABLE_NAME = "THREADSETTHREADS";
		public readonly string THREADSET_TABLE_NAME = "THREADSET";
		public readonly string BRAND_TABLE_NAME = "BRAND";
		public readonly string THREAD_TABLE_NAME = "THREAD";
		public readonly string FIELD_THREADSETTHREADID = "THREADSETTHREADID";
		public readonly string FIELD_THREADSETTHREADTHREADSETID = "THREADSETTHREADTHREADSETID";
		public readonly string FIELD_THREADSETNAME = "THREADSETNAME";
		public readonly string FIELD_THREADSETTHREADBRANDID = "THREADSETTHREADBRANDID";
		public readonly string FIELD_BRANDDISPLAYNAME = "BRANDDISPLAYNAME";
		public readonly string FIELD_THREADSETTHREADTHREADID = "THREADSETTHREADTHREADID";
		public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
		public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
		public readonly string FIELD_THREADNAME = "THREADNAME";
		public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
		public readonly string FIELD_COLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME"; // string
		public readonly string FIELD_THREADSETTHREADAMOUNT = "THREADSETTHREADAMOUNT"; // int
		public readonly string FIELD_THREADSETTHREADLOCATION = "THREADSETTHREADLOCATION"; //string
		public readonly string FIELD_THREADSETTHREADISDELETED = "THREADSETTHREADISDELETED";
		public readonly string FIELD_CHANGECODE = "CHANGECODE";
		public readonly string FIELD_THREADSETID = "THREADSETID";
		public readonly string FIELD_BRANDID = "BRANDID";
		public readonly string FIELD_THREADID = "THREADID";
		public readonly string SP_SELECT = "THREADSETTHREAD_SELECT";
		public readonly string SP_SELECT_ALL = "THREADSETTHREAD_SELECT_ALL";
		public readonly string SP_SELECT_BYTHREADSET = "THREADSETTHREAD_SELECT_BYTHREADSET";
		public readonly string SP_SELECT_MAXID = "THREADSETTHREAD_SELECT_MAXID";
		public readonly string SP_INSERT = "THREADSETTHREAD_INSERT";
		public readonly string SP_UPDATE = "THREADSETTHREAD_UPDATE";
		public readonly string SP_DELETE = "THREADSETTHREAD_DELETE";
		/// <summary>
		/// These are slot positions in the parameter arrays. OleDb matches parameters by order, so
		/// these values decide the binding.
		/// </summary>
		public readonly int THREADSETTHREADID_INDEX = 0;
		public readonly int THREADSETTHREADTHREADSETID_INDEX = 1;
		public readonly int THREADSETTHREADBRANDID_INDEX = 2;
		public readonly int THREADSETTHREADTHREADID_INDEX = 3;
		public readonly int THREADSETTHREADAMOUNT_INDEX = 4;
		public readonly int THREADSETTHREADLOCATION_INDEX = 5;
		public readonly int THREADSETTHREADISDELETED_INDEX = 6;
		public readonly int CHANGECODE_INDEX = 7;
		public readonly string THREADSETTHREADID_PARAMETERNAME = "@ThreadSetThreadID";
		public readonly string THREADSETTHREADTHREADSETID_PARAMETERNAME = "@ThreadSetThreadThreadSetID";
		public readonly string THREADSETTHREADBRANDID_PARAMETERNAME = "@ThreadSetThreadBrandID";
		public readonly string THREADSETTHREADTHREADID_PARAMETERNAME = "@ThreadSetThreadThreadID";
		public readonly string THREADSETTHREADAMOUNT_PARAMETERNAME = "@ThreadSetThreadAmount";
		public readonly string THREADSETTHREADLOCATION_PARAMETERNAME = "@ThreadSetThreadLocation";
		public readonly string THREADSETTHREADISDELETED_PARAMETERNAME = "@ThreadSetThreadIsDeleted";
		public readonly string CHANGECODE_PARAMETERNAME = "@ChangeCode";
		private int nextID = 0;
		private bool saveFailed = false;
		# endregion
		#region Methods

		#region Load
		/// <summary>
		/// Reads every user row and merges it over the system rows, keyed on the thread set thread
		/// id, with the deleted flag passed to the handler. Only after that merge does it fill in
		/// display names for rows whose change code is ADD.
		/// </summary>
		public DataTable Load(DataTable systemDataTable)
		{
			//set up variables
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//load userData
			DataTable userDataTable = currentUserDataHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			systemDataTable = currentUserDataHandler.LoadUserData(systemDataTable, userDataTable, FIELD_THREADSETTHREADID, FIELD_THREADSETTHREADISDELETED);
			systemDataTable = addForeignValues(userDataTable, systemDataTable);
			currentUserDataHandler = null;
			userDataTable = null;
			return systemDataTable;
		}

		public DataTable Load(DataTable systemDataTable, int id)
		{
			//set up variables
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//set up parameters
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter1 = new OleDbParameter(THREADSETTHREADID_PARAMETERNAME, id);
			parameters[THREADSETTHREADID_INDEX] = parameter1;

			//load userData
			DataTable userDataTable = currentUserDataHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
			systemDataTable = currentUserDataHandler.LoadUserData(systemDataTable, userDataTable, FIELD_THREADSETTHREADID, FIELD_THREADSETTHREADISDELETED, id);
			//clean up
			currentUserDataHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
	
		public DataTable LoadByThreadSet(DataTable systemDataTable, int threadsetid)
		{
			//set up variables
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//set up parameters
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter1 = new OleDbParameter(THREADSETTHREADTHREADSETID_PARAMETERNAME, threadsetid);
			// There is only one slot, index 0. The thread set id goes there even though the index
			// constant is named for the thread set thread id.
			parameters[THREADSETTHREADID_INDEX] = parameter1;

			//load userData
			DataTable userDataTable = currentUserDataHandler.GetUserDataTable(SP_SELECT_BYTHREADSET, parameters, TABLE_NAME);
			systemDataTable = currentUserDataHandler.LoadUserData(systemDataTable, userDataTable, FIELD_THREADSETTHREADTHREADSETID, FIELD_THREADSETTHREADISDELETED, threadsetid);

			//clean up
			currentUserDataHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		#endregion

		#region AddForeignValues
		/// <summary>
		/// Fills brand, thread, colour and colour family text into system rows that match user rows
		/// marked ADD. These fields come from other tables, so new entries have no values for them
		/// until this runs. Rows with any other change code are left as they are.
		/// </summary>
		private DataTable addForeignValues(DataTable userDataTable,DataTable systemDataTable)
		{
			//set up variables
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			Brands currentBrand = new Brands();
			Threads currentThread = new Threads();
			CategoryItems currentColorFamily = new CategoryItems();
			String brandName = "";
			String threadName = "";
			String threadColor = "";
			String threadSwatch = "";
			String colorFamilyName = "";
			//set up changeCode
			string addChange = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			//loop through user data table rows looking for added records
			foreach (DataRow currentDataRow in userDataTable.Rows)
			{
				// The change code is compared with the upper-cased enum name, so the stored text
				// must match that case exactly.
				if (currentDataRow[FIELD_CHANGECODE].ToString() == addChange)
				{
					//data row is new so need to add values for various fields
					//get id of threadset thread
					int id = 0;
					if (currentDataRow.Table.Columns.Contains(FIELD_THREADSETTHREADID))
					{
						// The value passes through ToString before Convert.ToInt32. A DBNull gives
						// an empty string, and that throws a FormatException rather than giving 0.
						id = Convert.ToInt32(currentDataRow[FIELD_THREADSETTHREADID].ToString());
					}
					//get brandid to lookup name
					int brandId = 0;
					if (currentDataRow.Table.Columns.Contains(FIELD_THREADSETTHREADBRANDID))
					{
						brandId = Convert.ToInt32(currentDataRow[FIELD_THREADSETTHREADBRANDID].ToString());
					}
					//get threadid to lookup name
					int threadId = 0;
					if (currentDataRow.Table.Columns.Contains(FIELD_THREADSETTHREADTHREADID))
					{
						threadId = Convert.ToInt32(currentDataRow[FIELD_THREADSETTHREADTHREADID].ToString());
					}
					//look for associated row in table
					if (systemDataTable.Columns.Contains(FIELD_THREADSETTHREADID))
					{
						// Converting the column to Int32 in the filter lets the id match even when
						// the column holds text. For example, "12" matches id 12.
						DataRow[] currentDataRows = systemDataTable.Select("Convert(" + FIELD_THREADSETTHREADID + ", 'System.Int32') = " + id);
						if (currentDataRows.Length > 0)
						{
							DataRow currentRow = currentDataRows[0];
							brandName = "";
							threadName = "";
							threadColor = "";
							threadSwatch = "";
							colorFamilyName = "";
							//lookup brand name
							DataTable currentTable = currentBrand.Load(brandId);
							DataRow currentBrandDataRow = null;
							if (currentTable.Rows.Count > 0)
							{
								currentBrandDataRow = currentTable.Rows[0];
								brandName = currentBrandDataRow[currentBrand.FIELD_BRANDDISPLAYNAME].ToString();
							}
							//lookup thread name
							DataTable threadTable = currentThread.Load(threadId);
							DataRow threadRow = null;
							if (threadTable.Rows.Count > 0)
							{
								threadRow = threadTable.Rows[0];
								threadName = threadRow[currentThread.FIELD_THREADNAME].ToString();
								threadColor = threadRow[currentThread.FIELD_THREADCOLOR].ToString();
								threadSwatch = threadRow[currentThread.FIELD_THREADSWATCH].ToString();
							}
							//lookup colorfamily name
							DataTable colorFamilyTable = null;
							DataRow colorFamilyRow = null;
							// The colour family id is read from the thread row, so it can only be
							// looked up when the thread was found.
							if (threadRow != null)
							{
								colorFamilyTable = currentColorFamily.Load(Convert.ToInt32(threadRow[currentThread.FIELD_THREADCOLORFAMILYID].ToString()));
								if (colorFamilyTable.Rows.Count > 0)
								{
									colorFamilyRow = colorFamilyTable.Rows[0];
									colorFamilyName = colorFamilyRow[currentColorFamily.FIELD_CATEGORYITEMNAME].ToString();
								}
							}
							//found matching record so add values
							currentRow[FIELD_BRANDDISPLAYNAME] = brandName;
							currentRow[FIELD_THREADNAME] = threadName;
							currentRow[FIELD_THREADCOLOR] = threadColor;
							currentRow[FIELD_THREADSWATCH] = threadSwatch;
							currentRow[FIELD_COLORFAMILYDISPLAYNAME] = colorFamilyName;
						}
					}
				}
			}
			currentUserDataHandler = null;
			userDataTable = null;
			currentBrand = null;
			currentThread = null;
			currentColorFamily = null;
			return systemDataTable;
		}
		#endregion
		#region Save
		/// <summary>
		/// saves the changed rows of the systemDataTable to the database
		/// </summary>
		/// <param name="systemDataTable"></param>
		public bool Save(DataTable systemDataTable)
		{
			//set up handler
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//get current user data set as baseline
			DataTable userDataTable = currentUserDataHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			saveFailed = false;
			if (systemDataTable != null)
			{
				//find modified rows, then call appropriate methods.
				foreach (DataRow systemDataRow in systemDataTable.Rows)
				{
					// Only rows with a pending change are sent on. Unchanged rows never reach the
					// database.
					if (systemDataRow.RowState != DataRowState.Unchanged)
					{
						userDataTable = SaveData(userDataTable, systemDataRow);
					}
				}
			}
			currentUserDataHandler = null; 
			// Marks the baseline table as current after all rows have been written.
			userDataTable.AcceptChanges();
			userDataTable = null;
			return !saveFailed;
		}
		/// <summary>
		/// Save a specific record
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="id"></param>
		public DataTable Save(DataTable systemDataTable, int id)
		{
			//set up handler
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//set up parameters
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter1 = new OleDbParameter(THREADSETTHREADID_PARAMETERNAME, id);
			parameters[THREADSETTHREADID_INDEX] = parameter1;
			//get current user data set as baseline
			DataTable userDataTable = currentUserDataHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(FIELD_THREADSETTHREADID))
				{
					// This filter has no Convert. It relies on the id column comparing as a number
					// against the integer id.
					DataRow[] systemDataRows = systemDataTable.Select(FIELD_THREADSETTHREADID + " = " + id);
					if (systemDataRows.Length > 0)
					{
						//found a row so proceed 
						userDataTable = SaveData(userDataTable, systemDataRows[0]);
					}
				}
			}
			currentUserDataHandler = null;
			userDataTable = null;
			return systemDataTable;

		}
		/// <summary>
		/// Save a specific row
		/// </summary>
		/// <param name="userDataTable"></param>
		/// <param name="systemDataRow"></param>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			// Detached and Unchanged rows match no case, and the table comes back untouched.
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

		#region Create
		/// <summary>
		/// Create and Update look up the change code text themselves. The three-argument overloads
		/// take it so that Delete can pass DELETE when it has to create a row first.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			//set up changeCode
			string addChange = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			//call create method and pass addChange
			userDataTable = Create(userDataTable, systemDataRow, addChange);
			return userDataTable;
		}

		/// <summary>
		/// Create a record in the database using the passed user data record from the system data.
		/// </summary>
		/// <param name="userDataTable">the user data table which represents the database</param>
		/// <param name="systemDataRow">the current system data row in question</param>
		/// <param name="currentChangeCodeText">the text of the changecode</param>
		/// <returns>the user data table</returns>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			//get id of new record
			int id = Convert.ToInt32(systemDataRow[FIELD_THREADSETTHREADID].ToString());
			//set up handler
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//format values
			CommonFormatFunctions currentFormatFunction = new CommonFormatFunctions();

			//see if this id already exists, if so then update
			bool idExists = Exists(id);
			// A row already stored under this id is updated, not inserted, so an insert never
			// duplicates an id.
			if (idExists == true)
			{
				//id exists so call update method instead
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				//id doesn't exist so create
				//build parameters
				OleDbParameter[] parameters = new OleDbParameter[7];
				OleDbParameter parameter1 = new OleDbParameter(THREADSETTHREADID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADID]);
				parameters[THREADSETTHREADID_INDEX] = parameter1;
				parameter1 = new OleDbParameter(THREADSETTHREADTHREADSETID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADTHREADSETID]);
				parameters[THREADSETTHREADTHREADSETID_INDEX] = parameter1;
				parameter1 = new OleDbParameter(THREADSETTHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADBRANDID]);
				parameters[THREADSETTHREADBRANDID_INDEX] = parameter1;
				parameter1 = new OleDbParameter(THREADSETTHREADTHREADID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADTHREADID]);
				parameters[THREADSETTHREADTHREADID_INDEX] = parameter1;
				parameter1 = new OleDbParameter(THREADSETTHREADAMOUNT_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADAMOUNT]);
				parameters[THREADSETTHREADAMOUNT_INDEX] = parameter1;
				// The location is passed through FormatStringForSave. The other values go to the
				// database as they are held in the row.
				parameter1 = new OleDbParameter(THREADSETTHREADLOCATION_PARAMETERNAME, currentFormatFunction.FormatStringForSave(systemDataRow[FIELD_THREADSETTHREADLOCATION].ToString()));
				parameters[THREADSETTHREADLOCATION_INDEX] = parameter1;
				parameter1 = new OleDbParameter(THREADSETTHREADISDELETED_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADISDELETED]);
				parameters[THREADSETTHREADISDELETED_INDEX] = parameter1;
				//save record
				Boolean success = currentUserDataHandler.ExecuteSproc(SP_INSERT, parameters, currentUserDataHandler.UserConnectionString);
				if (!success) { saveFailed = true; }
			}

			currentUserDataHandler = null;
			currentFormatFunction = null;
			return userDataTable;
		}
		#endregion
		#region Update
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			//set up changeCode
			string changeChange = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			//call update method and pass changeChange
			userDataTable = Update(userDataTable, systemDataRow, changeChange);
			return userDataTable;

		}
		/// <summary>
		/// Update a record in the database using the passed user data record from the system data.
		/// </summary>
		/// <param name="userDataTable">the user data table which represents the database</param>
		/// <param name="systemDataRow">the current system data row in question</param>
		/// <param name="currentChangeCodeText">the text of the changecode</param>
		/// <returns>the user data table</returns>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			//get id of updated record
			int id = Convert.ToInt32(systemDataRow[FIELD_THREADSETTHREADID].ToString());
			//set up handler
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//format values
			CommonFormatFunctions currentFormatFunction = new CommonFormatFunctions();
			//see if this id already exists, if not then create it first
			bool idExists = Exists(id);
			// Create and Update call each other only on opposite results of Exists. After a row is
			// created, the code continues below to apply the delete flag or the update.
			if (idExists == false)
			{
				//id doesn't exist so call create method
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			// Convert.ToBoolean on a DBNull throws InvalidCastException, so the deleted flag must
			// hold a value.
			bool isDeleted = Convert.ToBoolean(systemDataRow[FIELD_THREADSETTHREADISDELETED]);
			if (isDeleted == true)
			{
				// A row flagged as deleted is removed through Delete and is never sent to the
				// update procedure.
				userDataTable = Delete(userDataTable, systemDataRow);
			}
			else
			{
				//find current record
				DataRow currentUserDataRow = Find(userDataTable, id);
				//set change code flag
				bool changed = false;
				if (currentUserDataRow != null)
				{
					changed = IsChanged(currentUserDataRow, systemDataRow);
				}
				else
				{
					// With no baseline row to compare against, the record is always written.
					changed = true;
				}
				if (changed == true)
				{
					//build parameters
					OleDbParameter[] parameters = new OleDbParameter[7];
					OleDbParameter parameter1 = new OleDbParameter(THREADSETTHREADID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADID]);
					parameters[THREADSETTHREADISDELETED_INDEX] = parameter1;
					parameter1 = new OleDbParameter(THREADSETTHREADTHREADSETID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADTHREADSETID]);
					parameters[THREADSETTHREADID_INDEX] = parameter1;
					parameter1 = new OleDbParameter(THREADSETTHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADBRANDID]);
					parameters[THREADSETTHREADTHREADSETID_INDEX] = parameter1;
					parameter1 = new OleDbParameter(THREADSETTHREADTHREADID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADTHREADID]);
					parameters[THREADSETTHREADBRANDID_INDEX] = parameter1;
					parameter1 = new OleDbParameter(THREADSETTHREADAMOUNT_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADAMOUNT]);
					parameters[THREADSETTHREADTHREADID_INDEX] = parameter1;
					parameter1 = new OleDbParameter(THREADSETTHREADLOCATION_PARAMETERNAME, currentFormatFunction.FormatStringForSave(systemDataRow[FIELD_THREADSETTHREADLOCATION].ToString()));
					parameters[THREADSETTHREADAMOUNT_INDEX] = parameter1;
					parameter1 = new OleDbParameter(THREADSETTHREADISDELETED_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADISDELETED]);
					parameters[THREADSETTHREADLOCATION_INDEX] = parameter1;
					//save record
					Boolean success = currentUserDataHandler.ExecuteSproc(SP_UPDATE, parameters, currentUserDataHandler.UserConnectionString);
					if (!success) { saveFailed = true; }
				}
			}
			currentUserDataHandler = null;
			currentFormatFunction = null;
			return userDataTable;
		}
		#endregion
		#region Delete
		/// <summary>
		/// Flags the system row as deleted, makes sure the record exists, and then runs the delete
		/// procedure on its id.
		/// </summary>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			//set up handler
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//set up changeCode
			string deleteChange = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			//ensure record hasn't already been dealt with
			if (systemDataRow.RowState != DataRowState.Deleted)
			{
				//get id of updated record
				int id = Convert.ToInt32(systemDataRow[FIELD_THREADSETTHREADID].ToString());
				// The flag is set before any Create so that a record created here is stored
				// already marked as deleted.
				systemDataRow[FIELD_THREADSETTHREADISDELETED] = true;
				//see if this id already exists, if so then do nothing, otherwise add to table
				bool idExists = Exists(id);
				if (idExists == false)
				{
					//id doesn't exist so call create method
					userDataTable = Create(userDataTable, systemDataRow, deleteChange);
				}
				//build parameters
				OleDbParameter[] parameters = new OleDbParameter[1];
				OleDbParameter parameter1 = new OleDbParameter(THREADSETTHREADID_PARAMETERNAME, systemDataRow[FIELD_THREADSETTHREADID]);
				parameters[THREADSETTHREADID_INDEX] = parameter1;
				//save record
				Boolean success = currentUserDataHandler.ExecuteSproc(SP_DELETE, parameters, currentUserDataHandler.UserConnectionString);
				if (!success) { saveFailed = true; }
			}
			//clean up
			currentUserDataHandler = null;
			return userDataTable;
		}
		#endregion
		#endregion

		#region Util
		#region Find
		/// <summary>
		/// find matching rows based on id
		/// </summary>
		/// <param name="id">id to find</param>
		/// <returns>array containing matching rows</returns>
		public DataRow[] Find(int id)
		{
			//set up data handler
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			//set parameters
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter1 = new OleDbParameter(THREADSETTHREADID_PARAMETERNAME, id);
			parameters[THREADSETTHREADID_INDEX] = parameter1;
			//get user data set
			DataTable userDataTable = currentUserDataHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
			// Filters again on the id within the returned rows. An empty result means the id is
			// not stored.
			DataRow[] returnRows = userDataTable.Select(FIELD_THREADSETTHREADID + " = " + id);
			currentUserDataHandler = null;
			userDataTable = null;
			return returnRows;
		}

		/// <summary>
		/// find based on id
		/// </summary>
		/// <param name="userDataTable"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataRow Find(DataTable userDataTable, int id)
		{
			DataRow returnRow = null;
			// Returns the first matching row, or null when there is none.
			DataRow[] returnRows = userDataTable.Select(FIELD_THREADSETTHREADID + " = " + id);
			if (returnRows != null)
			{
				if (returnRows.Length > 0)
				{
					returnRow = returnRows[0];
				}
			}
			return returnRow;
		}
		#endregion
		#region Exists
		/// <summary>
		/// test to see if rows matching the id passed already exist
		/// </summary>
		/// <param name="id">the id to look for</param>
		/// <returns>boolean true if rows are found</returns>
		public bool Exists(int id)
		{
			bool idExists = false;
			DataRow[] returnRows = Find(id);
			// The result depends only on the database lookup in Find(int), not on any table held
			// in memory.
			if (returnRows.Length > 0)
			{
				idExists = true;
			}
			return idExists;
		}
		#endregion
		#region IsChanged
		/// <summary>
		/// see if the passed row is changed from the dataset row
		/// </summary>
		/// <param name="userDataRow"></param>
		/// <param name="systemDataRow"></param>
		/// <returns></returns>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool change = false;
			if (userDataRow != null && systemDataRow != null)
			{
				// Values are compared as strings, so a 5 stored as text and a 5 held as a number
				// count as equal. The change code is compared too, so a change code difference
				// alone makes the row count as changed. When either row is null the method returns
				// false.
				if (userDataRow[FIELD_THREADSETTHREADID].ToString() != systemDataRow[FIELD_THREADSETTHREADID].ToString()
					|| userDataRow[FIELD_THREADSETTHREADTHREADSETID].ToString() != systemDataRow[FIELD_THREADSETTHREADTHREADSETID].ToString()
					|| userDataRow[FIELD_THREADSETTHREADBRANDID].ToString() != systemDataRow[FIELD_THREADSETTHREADBRANDID].ToString()
					|| userDataRow[FIELD_THREADSETTHREADTHREADID].ToString() != systemDataRow[FIELD_THREADSETTHREADTHREADID].ToString()
					|| userDataRow[FIELD_THREADSETTHREADAMOUNT].ToString() != systemDataRow[FIELD_THREADSETTHREADAMOUNT].ToString()
					|| userDataRow[FIELD_THREADSETTHREADLOCATION].ToString() != systemDataRow[FIELD_THREADSETTHREADLOCATION].ToString()
					|| userDataRow[FIELD_THREADSETTHREADISDELETED].ToString() != systemDataRow[FIELD_THREADSETTHREADISDELETED].ToString()
					|| userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
				{
					change = true;
		}
			}
			return change; 
		}
		#endregion
		#region GetNextID
		/// <summary>
		/// The last id handed out is passed to the handler with the max-id procedure. nextID stays
		/// in this instance between calls.
		/// </summary>
		public int GetNextID()
		{
			//set up handler
			easyThreadsSystemUserDAO_Handler currentUserDataHandler = new easyThreadsSystemUserDAO_Handler();
			nextID = currentUserDataHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_THREADSETTHREADID);
			currentUserDataHandler = null;
			return nextID;
		}

		/// <summary>
		/// Seeds the stored id with the caller's value and then asks the handler for the next one.
		/// </summary>
		public int GetNextID(int nextid)
		{
			nextID = nextid;
			nextID = GetNextID();
			return nextID;
		}
		#endregion
		#endregion



		#endregion
	}
}
