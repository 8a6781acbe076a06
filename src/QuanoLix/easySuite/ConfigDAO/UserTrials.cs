using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// Data access for the TRIAL table.
	/// </summary>
	public class UserTrials
	{
		//Global Variables
		public DataTable currentDataTable;
		public readonly string TABLE_NAME = "TRIAL";
		public readonly string PLURAL_TABLE_NAME = "TRIALS";
		public readonly string FIELD_TRIALID = "TRIALID";
		public readonly string FIELD_TRIALMODULEID = "TRIALMODULEID";
		public readonly string FIELD_TRIALISEXPIRED = "TRIALISEXPIRED";
		public readonly string FIELD_TRIALDAYSLEFT = "TRIALDAYSLEFT";
		public readonly string FIELD_TRIALFILENAME = "TRIALFILENAME";
		public readonly string FIELD_TRIALISDELETED = "TRIALISDELETED";
		public readonly string FIELD_TRIALEXTENDED = "TRIALEXTENDED";
		public readonly string SP_SELECT = "TRIAL_SELECT";
		public readonly string SP_SELECT_ALL = "TRIAL_SELECT_ALL";
		public readonly string SP_SELECT_BYMODULE = "TRIAL_SELECT_BYMODULE";
		public readonly string SP_SELECT_MAXID = "TRIAL_SELECT_MAXID";
		public readonly string SP_INSERT = "TRIAL_INSERT";
		public readonly string SP_UPDATE = "TRIAL_UPDATE";
		public readonly string SP_DELETE = "TRIAL_DELETE";
		public readonly int TRIALID_INDEX = 0;
		public readonly int TRIALMODULEID_INDEX = 1;
		public readonly int TRIALISEXPIRED_INDEX = 2;
		public readonly int TRIALDAYSLEFT_INDEX = 3;
		public readonly int TRIALFILENAME_INDEX = 4;
		public readonly int TRIALISDELETED_INDEX = 5;
		public readonly int TRIALEXTENDED_INDEX = 6;
		public readonly string TRIALID_PARAMETERNAME = "@TrialID";
		public readonly string TRIALMODULEID_PARAMETERNAME = "@TrialModuleID";
		public readonly string TRIALISEXPIRED_PARAMETERNAME = "@TrialIsExpired";
		public readonly string TRIALDAYSLEFT_PARAMETERNAME = "@TrialDaysLeft";
		public readonly string TRIALFILENAME_PARAMETERNAME = "@TrialFileName";
		public readonly string TRIALISDELETED_PARAMETERNAME = "@TrialIsDeleted";
		public readonly string TRIALEXTENDED_PARAMETERNAME = "@TrialExtended";

		private int nextID = 0;

		/// <summary>
		/// Constructor
		/// </summary>
		public UserTrials()
		{
		}

		/// <summary>
		/// Load all rows of this table from the User DB.
		/// </summary>
		/// <param name="systemDataTable">The system table created through siteConfig.</param>
		/// <returns>The User DB table.</returns>
		public DataTable Load(DataTable systemDataTable)
		{
			//SET UP - BEGIN
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			// Loads every TRIAL row from the User DB; the system table is not read here. The
			// result also becomes currentDataTable, replacing any table loaded earlier.
			DataTable dt = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if ( dt != null )
			{
				dt.TableName = this.TABLE_NAME;
				this.currentDataTable = dt;
				// Accepting changes leaves every loaded row Unchanged, so nothing read from the
				// User DB counts as a pending change.
				this.currentDataTable.AcceptChanges();
			}
			//SET UP - END
			handler = null;
			
			return dt;
		}

		/// <summary>
		/// Load a single row of this table from the User DB.
		/// </summary>
		/// <param name="systemDataTable">The system table created through siteConfig.</param>
		/// <param name="id">The ID of the row to load.</param>
		/// <returns>The User DB table holding the row.</returns>
		public DataTable Load(DataTable systemDataTable, int id)
		{
			//SET UP - BEGIN
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			OleDbParameter[] args = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(this.TRIALID_PARAMETERNAME, id);
			args[this.TRIALID_INDEX] = param;

			// Loads only the row with this id; an empty table comes back when no such row exists.
			DataTable dt = handler.GetUserDataTable(SP_SELECT, args, TABLE_NAME);
			if ( dt != null )
			{
				dt.TableName = this.TABLE_NAME;
				this.currentDataTable = dt;
				this.currentDataTable.AcceptChanges();
			}
			//SET UP - END
			handler = null;
			
			return dt;
		}

		/// <summary>
		/// Save changes.
		/// </summary>
		public bool Save(DataTable systemDataTable)
		{
			//SET UP - BEGIN
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			// The current User DB rows are reloaded before saving so that Update can compare each
			// system row with what is stored and skip rows that match.
			DataTable dt = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if ( dt != null )
			{
				dt.TableName = this.TABLE_NAME;
				this.currentDataTable = dt;
				this.currentDataTable.AcceptChanges();
			}
			//SET UP - END
			
			if ( systemDataTable != null )
			{
				foreach(DataRow systemDataRow in systemDataTable.Rows )
				{
					//Only save rows that need updating
					if ( systemDataRow.RowState != DataRowState.Unchanged )
					{
						dt = SaveData(dt, systemDataRow);
					}
				}
			}
			// Marks the reloaded User table as clean once every pending system row has been sent.
			dt.AcceptChanges();
			handler = null;
			dt = null;

			return true;
		}

		/// <summary>
		/// Save changes to this one row.
		/// </summary>
		/// <param name="systemDataTable">The row with the changes.</param>
		public DataTable Save(DataTable systemDataTable, int id)
		{
			//SET UP - BEGIN
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			OleDbParameter[] args = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(this.TRIALID_PARAMETERNAME, id);
			args[this.TRIALID_INDEX] = param;

			DataTable dt = handler.GetUserDataTable(SP_SELECT, args, TABLE_NAME);
			if ( dt != null )
			{
				dt.TableName = this.TABLE_NAME;
				this.currentDataTable = dt;
				this.currentDataTable.AcceptChanges();
			}
			//SET UP - END

			if ( systemDataTable != null )
			{
				if ( systemDataTable.Columns.Contains(FIELD_TRIALID) )
				{
					// The filter is built from the integer id, so it is always a plain numeric
					// comparison. Only the first matching row is saved.
					DataRow[] rows = systemDataTable.Select(FIELD_TRIALID + " = " + id);
					if ( rows.Length > 0 )
					{
						if ( rows[0].RowState != DataRowState.Unchanged )
						{
							dt = SaveData(dt, rows[0]);
						}
					}
				}
			}
			handler = null;
			dt = null;

			// The system table is returned as passed in; the rows sent are not accepted here, so
			// their row states are left for the caller.
			return systemDataTable;
		}

		/// <summary>
		/// Save the System DataRow Changes to the User DataRow.
		/// </summary>
		/// <param name="userDataTable">The User DataTable.</param>
		/// <param name="systemDataRow">The System DataRow with modifications.</param>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			//SET UP - BEGIN
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			//SET UP - END
			
			switch ( systemDataRow.RowState )
			{
				case DataRowState.Added:
					userDataTable = Create(userDataTable, systemDataRow);
					break;
				case DataRowState.Modified:
					// A modified row whose TRIALISDELETED flag reads as true is treated as a
					// delete, so a soft delete made in the system table removes the trial here
					// instead of updating it.
					bool isDeleted = handler.ConvertStringToBoolean(systemDataRow[this.FIELD_TRIALISDELETED].ToString());
					if ( isDeleted == true )
					{
						userDataTable = Delete(userDataTable, systemDataRow);
					}
					else
					{
						userDataTable = Update(userDataTable, systemDataRow);
					}
					break;
				case DataRowState.Deleted:
					userDataTable = Delete(userDataTable, systemDataRow);
					break;
				default:
					break;
			}

			handler = null;

			return userDataTable;
		}

		/// <summary>
		/// Create a new TRIAL record in the User DB.
		/// </summary>
		/// <param name="userDataTable">The User Datatable.</param>
		/// <param name="systemDataRow">The new TRIAL.</param>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			//SET UP
			string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

			//Create
			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Create a new TRIAL record in the User DB using a change code that could have come from another datarow.
		/// </summary>
		/// <param name="userDataTable">The User Datatable.</param>
		/// <param name="systemDataRow">The new TRIAL.</param>
		/// <param name="currentChangeCodeText">The String Value of the ChangeCode.</param>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			//SET UP - BEGIN
			int id = Convert.ToInt32((systemDataRow[this.FIELD_TRIALID].ToString()));
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			// Create falls back to Update when the id is already stored, so applying the same
			// added row twice sends an update rather than a second insert.
			bool doesExist = this.Exists(id);
			//SET UP - END
			if ( doesExist == true )
			{
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				OleDbParameter[] args = new OleDbParameter[7];
				OleDbParameter param = new OleDbParameter(this.TRIALID_PARAMETERNAME, systemDataRow[this.FIELD_TRIALID]);
				args[this.TRIALID_INDEX] = param;
				param = new OleDbParameter(this.TRIALMODULEID_PARAMETERNAME, systemDataRow[this.FIELD_TRIALMODULEID]);
				args[this.TRIALMODULEID_INDEX] = param;
				param = new OleDbParameter(this.TRIALISEXPIRED_PARAMETERNAME, systemDataRow[this.FIELD_TRIALISEXPIRED].ToString());
				args[this.TRIALISEXPIRED_INDEX] = param;
				param = new OleDbParameter(this.TRIALDAYSLEFT_PARAMETERNAME, systemDataRow[this.FIELD_TRIALDAYSLEFT].ToString());
				args[this.TRIALDAYSLEFT_INDEX] = param;
				param = new OleDbParameter(this.TRIALFILENAME_PARAMETERNAME, systemDataRow[this.FIELD_TRIALFILENAME]);
				args[this.TRIALFILENAME_INDEX] = param;
				param = new OleDbParameter(this.TRIALISDELETED_PARAMETERNAME, systemDataRow[this.FIELD_TRIALISDELETED].ToString());
				args[this.TRIALISDELETED_INDEX] = param;
				param = new OleDbParameter(this.TRIALEXTENDED_PARAMETERNAME, systemDataRow[this.FIELD_TRIALEXTENDED].ToString());
				args[this.TRIALEXTENDED_INDEX] = param;

				bool isExecuted = handler.ExecuteSproc(SP_INSERT, args, handler.UserConnectionString);
			}

			handler = null;

			return userDataTable;
		}

		/// <summary>
		/// Update a TRIAL record in the User DB.
		/// </summary>
		/// <param name="userDataTable">The User Datatable.</param>
		/// <param name="systemDataRow">The updated TRIAL.</param>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			//SET UP
			string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

			//Update
			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Update a TRIAL record in the User DB using a change code that could have come from another datarow.
		/// </summary>
		/// <param name="userDataTable">The User Datatable.</param>
		/// <param name="systemDataRow">The updated TRIAL.</param>
		/// <param name="currentChangeCodeText">The String Value of the ChangeCode.</param>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			//SET UP - BEGIN
			int id = Convert.ToInt32((systemDataRow[this.FIELD_TRIALID].ToString()));
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			// Update falls back to Create when the id is not stored yet, so a modified row the
			// User DB never saw is inserted. Create and Update call each other only across this
			// exists check, which takes one branch per call.
			bool doesExist = this.Exists(id);
			//SET UP - END

			if ( doesExist == false )
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				//Start with the User DataRow and find out if there are differences
				//If a row has not been touched there are no fields to update
				//This way we save ourselves executing a statement unnecessarily
				DataRow userRow = this.Find(userDataTable, id);
				
				bool isChanged = false;
				if ( userRow != null )
				{
					isChanged = this.IsChanged(userRow, systemDataRow);
				}
				else
				{
					// With no cached row to compare against, the update is always sent.
					isChanged = true;
				}

				if ( isChanged == true ) 
				{
					OleDbParameter[] args = new OleDbParameter[7];
					OleDbParameter param = new OleDbParameter(this.TRIALID_PARAMETERNAME, systemDataRow[this.FIELD_TRIALID]);
					// The slot of each parameter in this array decides the order in which the
					// values reach TRIAL_UPDATE, so the placement here must match the procedure's
					// own parameter list, not the column indexes used by Create.
					args[this.TRIALEXTENDED_INDEX] = param;
					param = new OleDbParameter(this.TRIALMODULEID_PARAMETERNAME, systemDataRow[this.FIELD_TRIALMODULEID]);
					args[this.TRIALID_INDEX] = param;
					// The flag columns are sent to TRIAL_UPDATE as integers converted from their
					// text form, while Create sends the same columns as plain text.
					param = new OleDbParameter(this.TRIALISEXPIRED_PARAMETERNAME, handler.ConvertBooleanToInt(handler.ConvertStringToBoolean(systemDataRow[this.FIELD_TRIALISEXPIRED].ToString())));
					args[this.TRIALMODULEID_INDEX] = param;
					param = new OleDbParameter(this.TRIALDAYSLEFT_PARAMETERNAME, systemDataRow[this.FIELD_TRIALDAYSLEFT]);
					args[this.TRIALISEXPIRED_INDEX] = param;
					param = new OleDbParameter(this.TRIALFILENAME_PARAMETERNAME, systemDataRow[this.FIELD_TRIALFILENAME]);
					args[this.TRIALDAYSLEFT_INDEX] = param;
					param = new OleDbParameter(this.TRIALISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(handler.ConvertStringToBoolean(systemDataRow[this.FIELD_TRIALISDELETED].ToString())));
					args[this.TRIALFILENAME_INDEX] = param;
					param = new OleDbParameter(this.TRIALEXTENDED_PARAMETERNAME, handler.ConvertBooleanToInt(handler.ConvertStringToBoolean(systemDataRow[this.FIELD_TRIALEXTENDED].ToString())));
					args[this.TRIALISDELETED_INDEX] = param;

					bool isExecuted = handler.ExecuteSproc(SP_UPDATE, args, handler.UserConnectionString);
				}
			}

			handler = null;

			return userDataTable;
		}

		/// <summary>
		/// Delete a TRIAL record in the User DB.
		/// </summary>
		/// <param name="userDataTable">The User Datatable.</param>
		/// <param name="systemDataRow">The deleted TRIAL.</param>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			//SET UP - BEGIN
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			int id = Convert.ToInt32((systemDataRow[FIELD_TRIALID].ToString()));
			//SET UP - END
			
			systemDataRow[FIELD_TRIALISDELETED] = true;

			bool doesExist = this.Exists(id);
			if ( !doesExist )
			{
				// A delete for an id never stored first inserts the row, so that TRIAL_DELETE
				// always has a record to mark.
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}

			//a.  Mark as deleted
			OleDbParameter[] args = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(this.TRIALID_PARAMETERNAME, systemDataRow[this.FIELD_TRIALID]);
			args[this.TRIALID_INDEX] = param;
			bool isExecuted = handler.ExecuteSproc(SP_DELETE, args, handler.UserConnectionString);

			handler = null;

			return userDataTable;
		}
		
		/// <summary>
		/// Returns a single User datarow.
		/// </summary>
		/// <param name="id">The User datatable ID of the DataRow to find.</param>
		public DataRow Find(int id)
		{
			// Returns null when the procedure gives back no table or no rows.
			DataRow dr = null;
			
			//SET UP - BEGIN
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			OleDbParameter[] args = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(this.TRIALID_PARAMETERNAME, id);
			args[this.TRIALID_INDEX] = param;
			DataTable dt = handler.GetUserDataTable(SP_SELECT, args, TABLE_NAME);
			//SET UP - END

			if ( dt != null )
			{
				if ( dt.Rows.Count > 0 )
				{
					dr = dt.Rows[0];
				}
			}

			handler = null;
			dt = null;

			return dr;
		}

		/// <summary>
		/// Returns a single User datarow.
		/// </summary>
		/// <param name="id">The User datatable ID of the DataRow to find.</param>
		public DataRow Find(DataTable userDataTable, int id)
		{
			// Returns null when no row in the given table has this id.
			DataRow dr = null;
			
			//SET UP - BEGIN
			DataRow[] drs = userDataTable.Select(this.FIELD_TRIALID + " = " + id);
			//SET UP - END

			if ( drs != null )
			{
				if ( drs.Length > 0 )
				{
					dr = drs[0];
				}
			}

			return dr;
		}

		/// <summary>
		/// Returns a single User datarow.
		/// </summary>
		/// <param name="moduleid">The User datatable ModuleID of the DataRow to find.</param>
		public DataRow FindByModule(int moduleid)
		{
			DataRow dr = null;
			
			//SET UP - BEGIN
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			OleDbParameter[] args = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(this.TRIALMODULEID_PARAMETERNAME, moduleid);
			// The single parameter goes in slot 0, which is the only slot of this one-element
			// array.
			args[this.TRIALID_INDEX] = param;
			DataTable dt = handler.GetUserDataTable(SP_SELECT_BYMODULE, args, TABLE_NAME);
			// The rows from TRIAL_SELECT_BYMODULE are filtered again on the module id, and only
			// the first match is returned, so a module with several trials yields just one of
			// them.
			DataRow[] drs = dt.Select(FIELD_TRIALMODULEID + " = " + moduleid);
			//SET UP - END

			if ( drs != null )
			{
				if ( drs.Length > 0 )
				{
					dr = drs[0];
				}
			}

			handler = null;
			dt = null;

			return dr;
		}

		/// <summary>
		/// Returns true if the record exists in the User DB.
		/// </summary>
		/// <param name="id">The User datatable ID of the DataRow to find.</param>
		public bool Exists(int id)
		{
			bool doesExist = false;

			// Each call queries the User DB through TRIAL_SELECT; nothing is cached between calls.
			DataRow dr = Find(id);
			if ( dr != null )
			{
				doesExist = true;
			}

			return doesExist;
		}

		/// <summary>
		/// Returns true if the User and System DataRows are different.
		/// </summary>
		/// <param name="userDataRow">The User DataRow.</param>
		/// <param name="systemDataRow">The System DataRow.</param>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool isChanged = false;

			// If either row is null the rows are reported as unchanged.
			if ( userDataRow != null && systemDataRow != null )
			{
				// Fields are compared by their text form, so values that differ only in type but
				// print the same, such as 5 and "5", count as equal.
				if (
					userDataRow[this.FIELD_TRIALID].ToString() != systemDataRow[this.FIELD_TRIALID].ToString() ||
					userDataRow[this.FIELD_TRIALMODULEID].ToString() != systemDataRow[this.FIELD_TRIALMODULEID].ToString() ||
					userDataRow[this.FIELD_TRIALISEXPIRED].ToString() != systemDataRow[this.FIELD_TRIALISEXPIRED].ToString() ||
					userDataRow[this.FIELD_TRIALDAYSLEFT].ToString() != systemDataRow[this.FIELD_TRIALDAYSLEFT].ToString() ||
					userDataRow[this.FIELD_TRIALFILENAME].ToString() != systemDataRow[this.FIELD_TRIALFILENAME].ToString() ||
					userDataRow[this.FIELD_TRIALISDELETED].ToString() != systemDataRow[this.FIELD_TRIALISDELETED].ToString() ||
					userDataRow[this.FIELD_TRIALEXTENDED].ToString() != systemDataRow[this.FIELD_TRIALEXTENDED].ToString()
					)
				{
					isChanged = true;
				}
			}

			return isChanged;
		}

		public int GetNextID()
		{
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

			// The handler gets the last value handed out together with the TRIAL_SELECT_MAXID
			// procedure, and the result is kept in nextID so that the next call starts from it.
			nextID = handler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_TRIALID);

			handler = null;
			return nextID;
		}

		public int GetNextID(int nextid)
		{
			// Seeds the counter with the given value before asking the handler, so the result is
			// worked out from this value rather than from the last one kept.
			nextID = nextid;
			nextID = GetNextID();

			return nextID;
		}
	}
}
