/*
 * Keeps rows of the TRIAL table in one DataTable, edits them in memory, and hands the table to
 * UserTrials for saving. Loads go through easySuiteConfigDAO_Handler.GetUserDataTable and replace
 * currentDataTable, which every find, add, change and save then shares. Each of those loads first
 * only when the table is null or has neither columns nor rows. The overloads that take a DataTable
 * install the caller's table before delegating. Add takes ids from GetNextID, which seeds itself
 * once per instance from the cached rows.
 */
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// Trials objects.
	/// </summary>
	public class Trials
	{
		// current object's property values
		public System.Data.DataTable currentDataTable			= null;

		// database fields & parameters
		public readonly string		TABLE_NAME					= "TRIAL";
		public readonly string 		PLURAL_TABLE_NAME			= "TRIALS";
		public readonly string		FIELD_TRIALID 				= "TRIALID";
		public readonly string 		FIELD_TRIALMODULEID			= "TRIALMODULEID";
		public readonly string 		FIELD_TRIALDAYSLEFT			= "TRIALDAYSLEFT";
		public readonly string		FIELD_TRIALISEXPIRED 		= "TRIALISEXPIRED";
		public readonly string		FIELD_TRIALFILENAME 		= "TRIALFILENAME";
		public readonly string		FIELD_TRIALEXTENDED 		= "TRIALEXTENDED";
		public readonly string		FIELD_TRIALISDELETED 		= "TRIALISDELETED";
		public readonly string 		SP_SELECT					= "TRIAL_SELECT";
		public readonly string 		SP_SELECT_ALL				= "TRIAL_SELECT_ALL";
		public readonly string 		SP_SELECT_BYMODULE			= "TRIAL_SELECT_BYMODULE";

		public readonly int			TRIALID_INDEX				= 0;
		public readonly int			TRIALMODULEID_INDEX			= 1;
		public readonly int 		TRIALDAYSLEFT_INDEX			= 2;
		public readonly int 		TRIALISEXPIRED_INDEX		= 3;
		public readonly int			TRIALFILENAME_INDEX			= 4;
		public readonly int 		TRIALEXTENDED_INDEX			= 5;
		public readonly int 		TRIALISDELETED_INDEX		= 6;

		public readonly string		TRIALID_PARAMETERNAME 		= "@TrialID";
		public readonly string		TRIALMODULEID_PARAMETERNAME	= "@TrialModuleID";
		public readonly string		TRIALDAYSLEFT_PARAMETERNAME	= "@TrialDaysLeft";
		public readonly string 		TRIALISEXPIRED_PARAMETERNAME= "@TrialIsExpired";
		public readonly string		TRIALFILENAME_PARAMETERNAME = "@TrialFileName";
		public readonly string		TRIALEXTENDED_PARAMETERNAME = "@TrialExtended";
		public readonly string		TRIALISDELETED_PARAMETERNAME = "@TrialIsDeleted";

		// other variables
		private int					nextID						= 0;	// id to use for next trial added

		public Trials()
		{
		}

		#region Loading Functions
		/// <summary>
		/// AcceptChanges marks the fetched rows Unchanged, so Save later sees only edits made after
		/// this load; a null result keeps the previous table.
		/// </summary>
		public DataTable Load()
		{
			easySuiteConfigDAO_Handler dataMgr 				= new easySuiteConfigDAO_Handler();
			DataTable returnedDataTable 					= dataMgr
																.GetUserDataTable (SP_SELECT_ALL, null, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 				= TABLE_NAME;
				this.currentDataTable 						= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 									= null;
			return returnedDataTable;
		}

		public DataTable Load(int id)
		{
			easySuiteConfigDAO_Handler dataMgr 				= new easySuiteConfigDAO_Handler();
			OleDbParameter[] paramArray 					= new OleDbParameter[1];
			OleDbParameter param 							= new OleDbParameter(TRIALID_PARAMETERNAME, id);
			paramArray[TRIALID_INDEX] 						= param;
			DataTable returnedDataTable 					= dataMgr
																.GetUserDataTable (SP_SELECT, paramArray, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 				= TABLE_NAME;
				this.currentDataTable 						= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 									= null;
			return returnedDataTable;
		}

		public DataTable LoadByModule(int moduleid)
		{
			easySuiteConfigDAO_Handler dataMgr 				= new easySuiteConfigDAO_Handler();
			OleDbParameter[] paramArray 					= new OleDbParameter[1];
			OleDbParameter param 							= new OleDbParameter(TRIALMODULEID_PARAMETERNAME, moduleid);
			paramArray[TRIALID_INDEX] 						= param;
			DataTable returnedDataTable 					= dataMgr
																.GetUserDataTable (SP_SELECT_BYMODULE, paramArray, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 				= TABLE_NAME;
				this.currentDataTable 						= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 									= null;
			return returnedDataTable;
		}
		#endregion

		#region Saving Functions
		/// <summary>
		/// Returns whatever UserTrials.Save reports for the current table, which may be null if
		/// nothing was loaded.
		/// </summary>
		public bool Save()
		{
		bool succeeded 									= false;
			UserTrials trialMgr 						= new UserTrials();
			succeeded 									= trialMgr.Save(this.currentDataTable);
			trialMgr 									= null;
			return succeeded;
		}

		public bool Save(DataTable dataTable)
		{
			bool succeeded 									= false;
			// The given table becomes currentDataTable and stays so after the save.
			this.currentDataTable 							= dataTable;
			succeeded 										= Save();
			return succeeded;
		}
		#endregion

		#region Adding Functions
		public bool Add (DataTable dataTable, int trialmoduleid, int trialdaysleft, bool trialisexpired, string trialfile, bool trialextended)
		{
		bool succeeded 									= false;
			this.currentDataTable 						= dataTable;
			succeeded 										= Add (trialmoduleid, trialdaysleft, trialisexpired, trialfile, trialextended);
			return succeeded;
		}

		public bool Add (int trialmoduleid, int trialdaysleft, bool trialisexpired, string trialfile, bool trialextended)
		{
		bool succeeded 									= false;
			// With no usable table, all trials are loaded first so that NewRow has the full column
			// schema.
			if ((this.currentDataTable == null) 
				|| ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
			{
				this.currentDataTable 						= Load();		// just loading all
			}

			// TRIALISDELETED is not set here, so the new row keeps that column's default value.
			DataRow newRow 									= this.currentDataTable.NewRow();
			// The id is taken before Rows.Add, so it is consumed even if adding the row fails.
			newRow[FIELD_TRIALID] 							= GetNextID();
			newRow[FIELD_TRIALMODULEID] 					= trialmoduleid;
			newRow[FIELD_TRIALDAYSLEFT] 					= trialdaysleft;
			newRow[FIELD_TRIALISEXPIRED] 					= trialisexpired;
			newRow[FIELD_TRIALFILENAME] 					= trialfile;
			newRow[FIELD_TRIALEXTENDED] 					= trialextended;
			// An exception from Rows.Add, for example a constraint violation, is caught and turned
			// into false. A row that is added stays Added until Save.
			try
			{
				this.currentDataTable.Rows.Add(newRow);
				succeeded 									= true;
			}
			catch (System.Exception e)
			{
				string sMessage 							= e.Message;
				string sStackTrace 							= e.StackTrace;
				succeeded 									= false;
			}

			return succeeded;
		}
		#endregion

		#region Changing Functions
		public bool Change(DataTable dataTable, int trialid, int trialmoduleid, int trialdaysleft, bool trialisexpired, string trialfile, bool trialextended)
		{
			bool succeeded 									= false;
			this.currentDataTable 							= dataTable;
			succeeded 										= Change(trialid, trialmoduleid, trialdaysleft, trialisexpired, trialfile, trialextended);
			return succeeded;
		}

		public bool Change(int trialid, int trialmoduleid, int trialdaysleft, bool trialisexpired, string trialfile, bool trialextended)
		{
		bool succeeded 									= false;
			// The row is located by TRIALID in the cached table; no match means nothing is written
			// and false is returned.
			DataRow rowToModify 							= Find(trialid);
			if (rowToModify != null)
			{
				easySuiteConfigDAO_Handler dataMgr 			= new easySuiteConfigDAO_Handler();
				// Fields are written in this order, and the chain stops at the first false from
				// SetField, leaving earlier fields changed. TRIALID and TRIALISDELETED are not
				// touched.
				succeeded										= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_TRIALMODULEID, trialmoduleid);
				if(succeeded)
				{
					succeeded 									= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_TRIALDAYSLEFT, trialdaysleft);
				}
				if(succeeded)
				{
					succeeded 									= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_TRIALISEXPIRED, trialisexpired);
				}
				if(succeeded)
				{
					succeeded 									= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_TRIALFILENAME, trialfile);
				}
				if(succeeded)
				{
					succeeded 									= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_TRIALEXTENDED, trialextended);
				}
				dataMgr 									= null;
			}
			return succeeded;
		}
		#endregion

		#region Finding Functions
		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable 								= dataTable;
			DataRow resultRow 								= Find(id);
			return resultRow;
		}
		
		// general find - called by other functions
		public DataRow Find(int id)
		{
			// An unusable table is refilled with all trials, not just the requested id. A table
			// with columns but no rows counts as loaded.
			DataRow resultRow 								= null;
			if ((currentDataTable == null) 
				|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				currentDataTable 							= Load();		// just loading all
			}
			// Plain numeric filter, for example TRIALID = 5; only the first match is returned, or
			// null when none.
			DataRow[] resultRows 							= currentDataTable.Select(FIELD_TRIALID + " = " + id);
			if (resultRows.Length > 0)						// entry found
			{
				resultRow 									= resultRows[0];
			}
			return resultRow;
		}

		public DataRow FindByModule(DataTable dataTable, int moduleid)
		{
			currentDataTable 								= dataTable;
			DataRow resultRow 								= FindByModule(moduleid);
			return resultRow;
		}
		
		// general find - called by other functions
		public DataRow FindByModule(int moduleid)
		{
			// Returns only the first trial of the module, or null. A missing table is filled with
			// just that module's trials, and that narrower table stays cached for later calls.
			DataRow resultRow 								= null;
			if ((currentDataTable == null) 
				|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				currentDataTable 							= LoadByModule(moduleid);		// find relevant trials; store in memory
			}
			// Module 2 builds the filter TRIALMODULEID = 2.
			DataRow[] resultRows 							= currentDataTable.Select(FIELD_TRIALMODULEID + " = " + moduleid);
			if (resultRows.Length > 0)						// entry found
			{
				resultRow 									= resultRows[0];
			}
			return resultRow;
		}

		public bool Exists(int id)
		{
		bool exists 									= false;
			// Goes through Find, so an unusable table is first replaced by a load of all trials.
			DataRow row 									= Find(id);
			if (row != null)
			{
				exists 										= true;
			}
			return exists;
		}
		#endregion

		#region Utility Functions
		public int GetNextID()
		{
		UserTrials trialMgr 						= null;

			// A nextID of 0 means unseeded. After seeding, each call passes the last value to
			// UserTrials.GetNextID and keeps what it returns.
			if (nextID == 0)
			{
				// gets the current highest ID from the loaded table
				easySuiteConfigDAO_Handler dataMgr 			= new easySuiteConfigDAO_Handler();
				if ((this.currentDataTable == null) 
					|| ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
				{
					this.currentDataTable 						= Load();
				}
				// The seed comes from the cached rows alone, with no second read of all stored
				// trials; a table narrowed by module gives the seed for that subset only.
				this.nextID 								= dataMgr
																.GetCurrentHighestID(this.currentDataTable, FIELD_TRIALID);
				dataMgr 									= null;
			}

			trialMgr									= new UserTrials();
			nextID 										= trialMgr.GetNextID(nextID);
			trialMgr 									= null;
			return nextID;
		}
		#endregion
	}
}
