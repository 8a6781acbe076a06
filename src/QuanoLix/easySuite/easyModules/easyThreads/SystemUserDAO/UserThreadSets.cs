/*
 * Reads and writes thread-set records through stored procedures, linking an in-memory system
 * DataTable with the user database. The Load overloads fetch user rows (all rows, or by id, name
 * or brand) and hand them with the system table to the handler, which returns the merged table.
 * The Save overloads pick system rows whose RowState is not Unchanged and route each one through
 * SaveData, which sends it to Create, Update or Delete according to that state. Create and Update
 * each call Exists first and pass the row to the other when the database disagrees with the row
 * state, so an added row that is already stored becomes an update and a modified row that is
 * missing is inserted first. Each method creates its own handler; only nextID is kept between
 * calls.
 */
using System;
using System.Data;
using System.IO;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO 
{
	public class UserThreadSets
	{
		#region Constants
		//the DataTable Fields
		public readonly string TABLE_NAME = "THREADSET";
		public readonly string PLURAL_TABLE_NAME = "THREADSETS";
		public readonly string BRAND_TABLE_NAME = "BRAND";
		public readonly string FIELD_THREADSETID = @"THREADSETID";
		public readonly string FIELD_THREADSETBRANDID = @"THREADSETBRANDID";
		public readonly string FIELD_BRANDNAME = @"BRANDNAME";
		public readonly string FIELD_THREADSETNAME = @"THREADSETNAME";
		public readonly string FIELD_THREADSETDISPLAYNAME = @"THREADSETDISPLAYNAME";
		public readonly string FIELD_THREADSETFILENAME = @"THREADSETFILENAME";
		public readonly string FIELD_THREADSETDESCRIPTION = @"THREADSETDESCRIPTION";
		public readonly string FIELD_THREADSETISDELETED = @"THREADSETISDELETED";
		/// <summary>
		/// Read only by IsChanged, which needs this column on both rows it compares.
		/// </summary>
		public readonly string FIELD_CHANGECODE = @"ChangeCode";
		public readonly string FIELD_BRANDID = @"BRANDID";

		//Stored Procedures
		public readonly string SP_SELECT = @"THREADSET_SELECT";
		public readonly string SP_SELECT_ALL = @"THREADSET_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = @"THREADSET_SELECT_BYNAME";
		public readonly string SP_SELECT_BYBRAND = @"THREADSET_SELECT_BYBRAND";
		public readonly string SP_SELECT_MAXID = @"THREADSET_SELECT_MAXID";
		public readonly string SP_INSERT = @"THREADSET_INSERT";
		public readonly string SP_UPDATE = @"THREADSET_UPDATE";
		public readonly string SP_DELETE = @"THREADSET_DELETE";

		//Field Index
		public readonly int THREADSETID_INDEX = 0;
		public readonly int THREADSETBRANDID_INDEX = 1;
		public readonly int THREADSETNAME_INDEX = 2;
		public readonly int THREADSETDISPLAYNAME_INDEX = 3;
		public readonly int THREADSETFILENAME_INDEX = 4;
		public readonly int THREADSETDESCRIPTION_INDEX = 5;
		public readonly int THREADSETISDELETED_INDEX = 6;
		public readonly int CHANGECODE_INDEX = 7;

		//Parameter Names
		public readonly string THREADSETID_PARAMETERNAME = "@ThreadSetID";
		public readonly string THREADSETBRANDID_PARAMETERNAME = "@ThreadSetBrandID";
		public readonly string THREADSETNAME_PARAMETERNAME = "@ThreadSetName";
		public readonly string THREADSETDISPLAYNAME_PARAMETERNAME = "@ThreadSetDisplayName";
		public readonly string THREADSETFILENAME_PARAMETERNAME = "@ThreadSetFileName";
		public readonly string THREADSETDESCRIPTION_PARAMETERNAME = "@ThreadSetDescription";
		public readonly string THREADSETISDELETED_PARAMETERNAME = "@ThreadSetIsDeleted";
		public readonly string CHANGECODE_PARAMETERNAME = "@ChangeCode";
		#endregion
		#region Global Variables
		public DataTable currentDataTable;

		//local only variables
		int nextID = 0;
		#endregion
		public UserThreadSets()
		{

		}
		/// <summary>
		/// Fetches every user row with SP_SELECT_ALL, which takes no parameters, and passes the id
		/// and deleted-flag column names to the handler along with both tables.
		/// </summary>
		public DataTable Load(DataTable systemDataTable)
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();

			DataTable userDataTable = myHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			// The returned table is what the handler produced, and callers should use it in place
			// of the one they passed.
			systemDataTable = myHandler.LoadUserData(systemDataTable, userDataTable, FIELD_THREADSETID, FIELD_THREADSETISDELETED);

			myHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Same flow narrowed to one id: the single parameter goes to SP_SELECT, and the id is
		/// passed on to LoadUserData as well.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, int id)
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();

			OleDbParameter[] myOleDbParameter = new OleDbParameter[1];
			OleDbParameter paramThreadSetID = new OleDbParameter(THREADSETID_PARAMETERNAME, id);
			myOleDbParameter[THREADSETID_INDEX] = paramThreadSetID;
			
			DataTable userDataTable = myHandler.GetUserDataTable(SP_SELECT, myOleDbParameter, TABLE_NAME);
			systemDataTable = myHandler.LoadUserData(systemDataTable, userDataTable, FIELD_THREADSETID, FIELD_THREADSETISDELETED, id);

			myHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// The name is run through FormatStringForSave before it is bound, as Create and Update do
		/// when they store names, while LoadUserData receives the raw name and the name column.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, string name)
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions myStringHandler = new CommonFormatFunctions();

			OleDbParameter[] myOleDbParameter = new OleDbParameter[1];
			OleDbParameter paramThreadSetName = new OleDbParameter(THREADSETNAME_PARAMETERNAME, myStringHandler.FormatStringForSave(name));
			myOleDbParameter[THREADSETID_INDEX] = paramThreadSetName;
			
			DataTable userDataTable = myHandler.GetUserDataTable(SP_SELECT_BYNAME, myOleDbParameter, TABLE_NAME);
			systemDataTable = myHandler.LoadUserData(systemDataTable, userDataTable, FIELD_THREADSETID, FIELD_THREADSETNAME, FIELD_THREADSETISDELETED, name);

			myHandler = null;
			userDataTable = null;
			myStringHandler = null;
			return systemDataTable;
		}
		/// <summary>
		/// Binds the brand id to SP_SELECT_BYBRAND in slot 0 (THREADSETID_INDEX is 0), and gives
		/// LoadUserData the brand column name and value.
		/// </summary>
		public DataTable LoadByBrand(DataTable systemDataTable, int brandid)
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();

			OleDbParameter[] myOleDbParameter = new OleDbParameter[1];
			OleDbParameter paramThreadSetName = new OleDbParameter(THREADSETBRANDID_PARAMETERNAME, brandid);
			myOleDbParameter[THREADSETID_INDEX] = paramThreadSetName;
			
			DataTable userDataTable = myHandler.GetUserDataTable(SP_SELECT_BYBRAND, myOleDbParameter, TABLE_NAME);
			systemDataTable = myHandler.LoadUserData(systemDataTable, userDataTable, FIELD_THREADSETID, FIELD_THREADSETISDELETED, FIELD_THREADSETBRANDID, brandid);

			myHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Loads all stored user rows once and passes that table through SaveData for every changed
		/// system row, so Update can compare each row with its stored version. A null system table
		/// writes nothing. Returns true whenever no exception is thrown.
		/// </summary>
		public bool Save(DataTable systemDataTable)
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();
			DataTable userDataTable = myHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			
			if (systemDataTable != null)
			{
				// Rows marked Deleted are still in Rows and reach SaveData here; Unchanged rows
				// are skipped.
				foreach (DataRow systemDataRow in systemDataTable.Rows)
				{
					if (systemDataRow.RowState != DataRowState.Unchanged)
					{
						userDataTable = SaveData(userDataTable, systemDataRow);
					}
				}
			}
			// Only the local copy of the user rows is accepted; the caller's table is not accepted
			// here, so its rows keep their non-Unchanged states until the caller accepts them.
			userDataTable.AcceptChanges();

			myHandler = null;
			userDataTable = null;
			return true;
		}
		/// <summary>
		/// Writes at most one system row, the first whose id matches. Nothing is written if the
		/// table is null, lacks the id column or has no match. An Unchanged match passes through
		/// SaveData without a write.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, int id)
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();

			OleDbParameter[] myOleDbParameter = new OleDbParameter[1];
			OleDbParameter paramThreadSetID = new OleDbParameter(THREADSETID_PARAMETERNAME, id);
			myOleDbParameter[THREADSETID_INDEX] = paramThreadSetID;
			
			// The stored row for this id is the base that Update compares against.
			DataTable userDataTable = myHandler.GetUserDataTable(SP_SELECT, myOleDbParameter, TABLE_NAME);

			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(FIELD_THREADSETID))
				{
					// The filter is built from the integer, so id 7 gives THREADSETID = 7 and
					// needs no quoting.
					DataRow[] systemDataRows = systemDataTable.Select(FIELD_THREADSETID + " = " + id);
				
					if (systemDataRows.Length > 0)
					{
						userDataTable = SaveData(userDataTable, systemDataRows[0]);
					}
				}
			}

			myHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Works like the id overload but matches on the formatted name, both in the
		/// stored-procedure lookup and in the local filter; if the formatted name is Silk, the
		/// filter is THREADSETNAME = 'Silk'.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, string name)
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions myStringHandler = new CommonFormatFunctions();

			OleDbParameter[] myOleDbParameter = new OleDbParameter[1];
			OleDbParameter paramThreadSetName = new OleDbParameter(THREADSETNAME_PARAMETERNAME, myStringHandler.FormatStringForSave(name));
			myOleDbParameter[THREADSETID_INDEX] = paramThreadSetName;
			
			// Update looks up the stored row by id inside this name-filtered table, so a row whose
			// id is not in it counts as changed.
			DataTable userDataTable = myHandler.GetUserDataTable(SP_SELECT_BYNAME, myOleDbParameter, TABLE_NAME);

			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(FIELD_THREADSETNAME))
				{
					DataRow[] systemDataRows = systemDataTable.Select(FIELD_THREADSETNAME + " = '" + myStringHandler.FormatStringForSave(name) + "'");
				
					if (systemDataRows.Length > 0)
					{
						userDataTable = SaveData(userDataTable, systemDataRows[0]);
					}
				}
			}

			myHandler = null;
			userDataTable = null;
			myStringHandler = null;
			return systemDataTable;
		}
		/// <summary>
		/// Dispatches on RowState; Unchanged and Detached rows fall through and the table comes
		/// back untouched. Each branch returns the same userDataTable reference it receives, since
		/// none of the helpers replace it.
		/// </summary>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			switch (systemDataRow.RowState)
			{
				case DataRowState.Added:
				{
					userDataTable = Create(userDataTable, systemDataRow);
					break;
				}
				case DataRowState.Modified:
				{
					userDataTable = Update(userDataTable, systemDataRow);
					break;
				}
				case DataRowState.Deleted:
				{
					userDataTable = Delete(userDataTable, systemDataRow);
					break;
				}
			}
			return userDataTable;
		}
		/// <summary>
		/// Builds the change code text from the ADD member of the handler's ChangeCode enum,
		/// upper-cased, and hands it to the three-argument Create.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}
		/// <summary>
		/// Inserts the row only if no stored row has its id; otherwise the row becomes an update
		/// carrying the same change code. Update calls back here only when Exists is false, and
		/// this method calls Update only when it is true.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{		
			// The id is read through ToString, so a DBNull id becomes an empty string and
			// Convert.ToInt32 throws FormatException before anything is written.
			int id = Convert.ToInt32(systemDataRow[FIELD_THREADSETID].ToString());

			easyThreadsSystemUserDAO_Handler myHandler	= new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions myStringHandler		= new CommonFormatFunctions();
            
			bool Exists = this.Exists(id);

			if (Exists)
			{
				userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// Seven values, one per column index 0 to 6; the ChangeCode column is not sent on
				// insert. Text columns pass through FormatStringForSave, while the id, brand id
				// and deleted flag go in as raw column values.
				OleDbParameter[] myOleDbParameter = new OleDbParameter[7];
				
				OleDbParameter paramThreadSetID			= new OleDbParameter(THREADSETID_PARAMETERNAME, systemDataRow[FIELD_THREADSETID]);
				myOleDbParameter[THREADSETID_INDEX]		= paramThreadSetID;

				OleDbParameter paramThreadSetBrandID	= new OleDbParameter(THREADSETBRANDID_PARAMETERNAME, systemDataRow[FIELD_THREADSETBRANDID]);
				myOleDbParameter[THREADSETBRANDID_INDEX] = paramThreadSetBrandID;

				OleDbParameter paramThreadSetName       = new OleDbParameter(THREADSETNAME_PARAMETERNAME, myStringHandler.FormatStringForSave(systemDataRow[FIELD_THREADSETNAME].ToString()));
				myOleDbParameter[THREADSETNAME_INDEX]	= paramThreadSetName;

				OleDbParameter paramThreadSetDisplayName = new OleDbParameter(THREADSETDISPLAYNAME_PARAMETERNAME, myStringHandler.FormatStringForSave(systemDataRow[FIELD_THREADSETDISPLAYNAME].ToString()));
				myOleDbParameter[THREADSETDISPLAYNAME_INDEX] = paramThreadSetDisplayName;

				OleDbParameter paramThreadSetFileName = new OleDbParameter(THREADSETFILENAME_PARAMETERNAME, myStringHandler.FormatStringForSave(systemDataRow[FIELD_THREADSETFILENAME].ToString()));
				myOleDbParameter[THREADSETFILENAME_INDEX] = paramThreadSetFileName;

				OleDbParameter paramThreadSetDescription = new OleDbParameter(THREADSETDESCRIPTION_PARAMETERNAME, myStringHandler.FormatStringForSave(systemDataRow[FIELD_THREADSETDESCRIPTION].ToString()));
				myOleDbParameter[THREADSETDESCRIPTION_INDEX] = paramThreadSetDescription;
				   
				OleDbParameter paramThreadSetIsDeleted	= new OleDbParameter(THREADSETISDELETED_PARAMETERNAME, systemDataRow[FIELD_THREADSETISDELETED]);
				myOleDbParameter[THREADSETISDELETED_INDEX] = paramThreadSetIsDeleted;

                // Runs on the handler's user connection string, as the update and delete calls do.
                bool insertisSuccesful = myHandler.ExecuteSproc(SP_INSERT, myOleDbParameter, myHandler.UserConnectionString);
			}

			myHandler = null;
			myStringHandler = null;
			return userDataTable;
		}
		/// <summary>
		/// Uses the CHANGE member of the ChangeCode enum, upper-cased, as the change code text.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}
		/// <summary>
		/// If the id is not stored yet, the row is first inserted through Create and then still
		/// goes through the checks below. A true deleted flag turns the update into Delete;
		/// otherwise the update procedure runs only when IsChanged finds a difference, or when
		/// userDataTable has no row for the id.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{			
			int id = Convert.ToInt32(systemDataRow[FIELD_THREADSETID].ToString());

			easyThreadsSystemUserDAO_Handler myHandler	= new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions myStringHandler		= new CommonFormatFunctions();
            
			bool Exists = this.Exists(id);

			if (!Exists)
			{
				userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			// Convert.ToBoolean needs a value it can convert; a DBNull flag throws
			// InvalidCastException.
			bool IsDeleted = Convert.ToBoolean(systemDataRow[FIELD_THREADSETISDELETED]);
			if (IsDeleted)
			{
				userDataTable = this.Delete(userDataTable, systemDataRow);
			}
			else 
			{
				// userDataTable is the full table, the row fetched by id, or a name-filtered
				// result, depending on which Save overload started the call; a row just inserted
				// above is not in it, so isChanged ends up true.
				DataRow userDataRow = this.Find(userDataTable, id);

				bool isChanged = false;
				if (userDataRow != null)
				{
					isChanged = this.IsChanged(userDataRow, systemDataRow);
				}
				else
				{
					isChanged = true;
				}
				if (isChanged)
				{
					// Builds seven update parameters from the system row, formatting the four text
					// columns with FormatStringForSave as Create does.
					OleDbParameter[] myOleDbParameter = new OleDbParameter[7];

					OleDbParameter paramThreadSetID			= new OleDbParameter(THREADSETID_PARAMETERNAME, systemDataRow[FIELD_THREADSETID]);
					myOleDbParameter[THREADSETISDELETED_INDEX] = paramThreadSetID;

					OleDbParameter paramThreadSetBrandID	= new OleDbParameter(THREADSETBRANDID_PARAMETERNAME, systemDataRow[FIELD_THREADSETBRANDID]);
					myOleDbParameter[THREADSETID_INDEX] = paramThreadSetBrandID;

					OleDbParameter paramThreadSetName       = new OleDbParameter(THREADSETNAME_PARAMETERNAME, myStringHandler.FormatStringForSave(systemDataRow[FIELD_THREADSETNAME].ToString()));
					myOleDbParameter[THREADSETBRANDID_INDEX]	= paramThreadSetName;

					OleDbParameter paramThreadSetDisplayName		= new OleDbParameter(THREADSETDISPLAYNAME_PARAMETERNAME, myStringHandler.FormatStringForSave(systemDataRow[FIELD_THREADSETDISPLAYNAME].ToString()));
					myOleDbParameter[THREADSETNAME_INDEX]		= paramThreadSetDisplayName;

					OleDbParameter paramThreadSetFileName   = new OleDbParameter(THREADSETFILENAME_PARAMETERNAME, myStringHandler.FormatStringForSave(systemDataRow[FIELD_THREADSETFILENAME].ToString()));
					myOleDbParameter[THREADSETDISPLAYNAME_INDEX] = paramThreadSetFileName;

					OleDbParameter paramThreadSetDescription    = new OleDbParameter(THREADSETDESCRIPTION_PARAMETERNAME, myStringHandler.FormatStringForSave(systemDataRow[FIELD_THREADSETDESCRIPTION].ToString()));
					myOleDbParameter[THREADSETFILENAME_INDEX] = paramThreadSetDescription;

					OleDbParameter paramThreadSetIsDeleted  = new OleDbParameter(THREADSETISDELETED_PARAMETERNAME, systemDataRow[FIELD_THREADSETISDELETED]);
					myOleDbParameter[THREADSETDESCRIPTION_INDEX] = paramThreadSetIsDeleted;

					bool updatedisSuccesful = myHandler.ExecuteSproc(SP_UPDATE, myOleDbParameter, myHandler.UserConnectionString);
				}
			}
			myHandler = null;
			myStringHandler = null;
			return userDataTable;
		}
		/// <summary>
		/// Marks the row as deleted instead of removing it from the system table. A row missing
		/// from storage is first inserted through Create with the DELETE change code, and then
		/// SP_DELETE is called with the id alone.
		/// </summary>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			easyThreadsSystemUserDAO_Handler myHandler	= new easyThreadsSystemUserDAO_Handler();
			string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			// A removed row keeps its values only as the original version, so it is restored
			// and then marked through the deleted flag below.
			if (systemDataRow.RowState == DataRowState.Deleted)
			{
				systemDataRow.RejectChanges();
			}
			// Read after the restore, because the default version of a row still marked Deleted
			// cannot be read and throws DeletedRowInaccessibleException.
			int id = Convert.ToInt32(systemDataRow[FIELD_THREADSETID].ToString());
   
			// Set before the Exists check so that an insert through Create stores the row already
			// flagged as deleted; the flag is written on the caller's own row, so the system table
			// keeps this change.
			systemDataRow[FIELD_THREADSETISDELETED] = true;
			bool Exists = this.Exists(id);

			if (!Exists)
			{
				userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			OleDbParameter[] myOleDbParameter = new OleDbParameter[1];
				
			OleDbParameter paramThreadSetID			= new OleDbParameter(THREADSETID_PARAMETERNAME, systemDataRow[FIELD_THREADSETID]);
			myOleDbParameter[THREADSETID_INDEX]		= paramThreadSetID;

			bool deletedisSuccesful = myHandler.ExecuteSproc(SP_DELETE, myOleDbParameter, myHandler.UserConnectionString);

			myHandler = null;
			return userDataTable;
		}
		/// <summary>
		/// Queries SP_SELECT for the id and filters the result again locally on THREADSETID; an
		/// unmatched id gives an empty array, which Exists relies on.
		/// </summary>
		public DataRow[] Find(int id)
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();

			OleDbParameter[] myOleDbParameter = new OleDbParameter[1];
			OleDbParameter paramThreadSetID = new OleDbParameter(THREADSETID_PARAMETERNAME, id);
			myOleDbParameter[THREADSETID_INDEX] = paramThreadSetID;
			
			DataTable userDataTable = myHandler.GetUserDataTable(SP_SELECT, myOleDbParameter, TABLE_NAME);

			DataRow[] userDataRows = userDataTable.Select(FIELD_THREADSETID + " = " + id);

			myHandler = null;
			userDataTable = null;
			return userDataRows;
		}
		/// <summary>
		/// Searches a table already loaded, without a database call, and returns the first row with
		/// the id, or null when none matches.
		/// </summary>
		public DataRow Find(DataTable userDataTable, int id)
		{
			DataRow userDataRow = null;

			DataRow[] userDataRows = userDataTable.Select(FIELD_THREADSETID + " = " + id);
			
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
		/// Each call costs one SP_SELECT round trip through Find(int); every row that Create,
		/// Update or Delete handles triggers at least one such lookup.
		/// </summary>
		public bool Exists(int id)
		{
			bool Exists	= false;

			DataRow[] myDataRows = this.Find(id);

			if (myDataRows.Length > 0)
			{
				Exists = true;
			}

			return Exists;
		}
		/// <summary>
		/// Compares all eight columns as strings, so DBNull and an empty string count as equal, and
		/// so do a number and its text form. Both rows must carry every one of these columns,
		/// ChangeCode included, or the indexer throws ArgumentException. A null on either side
		/// yields false.
		/// </summary>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool isChanged = false;

			if (userDataRow != null && systemDataRow != null)
			{    
				if (userDataRow[FIELD_THREADSETID].ToString() != systemDataRow[FIELD_THREADSETID].ToString()
					|| userDataRow[FIELD_THREADSETBRANDID].ToString() != systemDataRow[FIELD_THREADSETBRANDID].ToString()
					|| userDataRow[FIELD_THREADSETNAME].ToString() != systemDataRow[FIELD_THREADSETNAME].ToString()
					|| userDataRow[FIELD_THREADSETDISPLAYNAME].ToString() != systemDataRow[FIELD_THREADSETDISPLAYNAME].ToString()
					|| userDataRow[FIELD_THREADSETFILENAME].ToString() != systemDataRow[FIELD_THREADSETFILENAME].ToString()
					|| userDataRow[FIELD_THREADSETDESCRIPTION].ToString() != systemDataRow[FIELD_THREADSETDESCRIPTION].ToString()
					|| userDataRow[FIELD_THREADSETISDELETED].ToString() != systemDataRow[FIELD_THREADSETISDELETED].ToString()
					|| userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
				{
					isChanged = true;
				}
			}
			
			return isChanged;
		}
		/// <summary>
		/// Passes the cached nextID, the max-id procedure, the table name and the id column to the
		/// handler, and stores the result back in nextID so the next call starts from it.
		/// </summary>
		public int GetNextID()
		{
			easyThreadsSystemUserDAO_Handler myHandler = new easyThreadsSystemUserDAO_Handler();
			nextID = myHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_THREADSETID); 

			myHandler = null;
			return nextID;
		}
		/// <summary>
		/// Seeds the cache with the given value before asking the handler, replacing whatever
		/// earlier calls left in nextID.
		/// </summary>
		public int GetNextID(int nextid)
		{
			nextID = nextid;
			nextID = GetNextID();
			return nextID;
		}
	}
}
