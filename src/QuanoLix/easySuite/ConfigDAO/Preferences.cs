/*
 * Keeps rows of the PREFERENCE table in one DataTable, edits them in memory, and hands that table
 * to UserPreferences when saving. The Load overloads call stored procedures through
 * easySuiteConfigDAO_Handler and replace currentDataTable with the result. Find, Add, Change and
 * Remove all work on that shared field. Each of them loads first only when the field is null or
 * has neither columns nor rows. The overloads that take a DataTable install the caller's table
 * before delegating, so call order decides which table later calls see. Add takes ids from
 * GetNextID, which seeds itself once per instance.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// Preferences objects.
	/// </summary>
	public class Preferences
	{
		private const string MODULENAME = "Preferences.cs";

		// current object's property values
		public DataTable currentDataTable = null;

		// database fields & parameters
		public readonly string		TABLE_NAME								= "PREFERENCE";
		public readonly string 		PLURAL_TABLE_NAME					= "PREFERENCES";
		public readonly string		FIELD_KEYID 						= "KEYID";
		public readonly string 		FIELD_MODULEID						= "MODULEID";
		public readonly string		FIELD_KEYNAME 						= "KEYNAME";
		public readonly string		FIELD_KEYVALUE 						= "KEYVALUE";
		public readonly string 		SP_SELECT								= "PREFERENCE_SELECT";
		public readonly string 		SP_SELECT_ALL						= "PREFERENCE_SELECT_ALL";
		public readonly string 		SP_SELECT_BYNAME						= "PREFERENCE_SELECT_BYNAME";
		public readonly string 		SP_SELECT_BYMODULE					= "PREFERENCE_SELECT_BYMODULE";

		/// <summary>
		/// Positions for OleDbParameter arrays; every single-parameter load here uses a one-element
		/// array whose only slot is 0.
		/// </summary>
		public readonly int			KEYID_INDEX							= 0;
		public readonly int			MODULEID_INDEX							= 1;
		public readonly int 			KEYNAME_INDEX						= 2;
		public readonly int 			KEYVALUE_INDEX						= 3;

		public readonly string		KEYID_PARAMETERNAME 				= "@KeyID";
		public readonly string		MODULEID_PARAMETERNAME 				= "@ModuleId";
		public readonly string		KEYNAME_PARAMETERNAME 				= "@KeyName";
		public readonly string		KEYVALUE_PARAMETERNAME 				= "@KeyValue";

		// other variables
		private int					nextID								= 0;		// id to use for next preference added

		public Preferences()
		{
		}

		#region Loading Functions
		/// <summary>
		/// Fetches every preference with no parameters. AcceptChanges marks each fetched row
		/// Unchanged, so a later Save sees only rows added, edited or deleted after this point. On
		/// a null result currentDataTable keeps its previous value and null is returned.
		/// </summary>
		public DataTable Load()
		{
			easySuiteConfigDAO_Handler dataMgr 			= new easySuiteConfigDAO_Handler();
			DataTable returnedDataTable 					= dataMgr
																.GetUserDataTable (SP_SELECT_ALL, null, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 				= TABLE_NAME;
				this.currentDataTable 						= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 										= null;
			return returnedDataTable;
		}

		public DataTable Load(int id)
		{
			easySuiteConfigDAO_Handler dataMgr 			= new easySuiteConfigDAO_Handler();
			OleDbParameter[] paramArray 					= new OleDbParameter[1];
			OleDbParameter param 							= new OleDbParameter(KEYID_PARAMETERNAME, id);
			paramArray[KEYID_INDEX] 						= param;
			DataTable returnedDataTable 					= dataMgr
																.GetUserDataTable (SP_SELECT, paramArray, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 				= TABLE_NAME;
				this.currentDataTable 						= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 										= null;
			return returnedDataTable;
		}

		/// <summary>
		/// The name travels as a parameter value, so no quote doubling is needed here, unlike the
		/// filter strings built in Find.
		/// </summary>
		public DataTable Load(string name)
		{
			easySuiteConfigDAO_Handler dataMgr 			= new easySuiteConfigDAO_Handler();
			OleDbParameter[] paramArray 					= new OleDbParameter[1];
			OleDbParameter param 							= new OleDbParameter(KEYNAME_PARAMETERNAME, name);
			// KEYID_INDEX is 0, the only slot of the one-element array, even though the parameter
			// is the name.
			paramArray[KEYID_INDEX] 						= param;
			DataTable returnedDataTable 					= dataMgr
																.GetUserDataTable (SP_SELECT_BYNAME, paramArray, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 				= TABLE_NAME;
				this.currentDataTable 						= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 										= null;
			return returnedDataTable;
		}

		public DataTable LoadByModule(int moduleid)
		{
			easySuiteConfigDAO_Handler dataMgr 			= new easySuiteConfigDAO_Handler();
			OleDbParameter[] paramArray 					= new OleDbParameter[1];
			OleDbParameter param 							= new OleDbParameter(MODULEID_PARAMETERNAME, moduleid);
			paramArray[KEYID_INDEX] 						= param;
			DataTable returnedDataTable 					= dataMgr
																.GetUserDataTable (SP_SELECT_BYMODULE, paramArray, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 				= TABLE_NAME;
				this.currentDataTable 						= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 										= null;
			return returnedDataTable;
		}
		#endregion

		#region Finding Functions
		/// <summary>
		/// Installs the caller's table as currentDataTable before searching, so this lookup and any
		/// later call on the instance use that table.
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable 								= dataTable;
			DataRow resultRow 								= Find(id);
			return resultRow;
		}

		// general find - called by other functions
		public DataRow Find(int id)
		{
			// A table with columns but no rows counts as loaded and is not refetched. Only a null
			// table, or one with neither columns nor rows, triggers Load(id), which fetches just
			// that id.
			DataRow resultRow 								= null;
			DataRow[] resultRows;
			if ((currentDataTable == null) 
				|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				currentDataTable 							= Load(id);		// find relevant preference; store in memory
			}

			// Convert makes the filter compare KEYID numerically as Int32; for id 7 it reads
			// Convert(KEYID, 'System.Int32') = 7. Only the first match is returned, or null when
			// none.
			resultRows 										= currentDataTable
																.Select("Convert(" + FIELD_KEYID 
																	+ ", 'System.Int32') = " + id);
			if (resultRows.Length > 0)						// entry found
			{
				resultRow 									= resultRows[0];
			}
			return resultRow;
		}

		public DataRow Find(DataTable dataTable, string name)
		{
			currentDataTable 								= dataTable;
			DataRow resultRow 								= Find(name);
			return resultRow;
		}

		// general find - called by other functions
		public DataRow Find(string name)
		{
			// name must not be null, since Contains is called on it. A missing table is filled by
			// Load(name), so it holds only rows the by-name procedure returns.
			DataRow resultRow 								= null;
			if ((currentDataTable == null) 
				|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				currentDataTable 							= Load(name);		// find relevant preference; store in memory
			}

			// Doubling single quotes keeps the name one literal inside the filter expression:
			// don't becomes KEYNAME = 'don''t'.
			string q										= "'";
			if(name.Contains(q)) 
			{
				name 										= name.Replace(q, q + q);
			}
			DataRow[] resultRows 							= currentDataTable.Select(FIELD_KEYNAME + " = '" + name + "'");
			if (resultRows.Length > 0)						// entry found
			{
				resultRow 									= resultRows[0];
			}
			return resultRow;
		}

		public DataRow[] FindByModuleID(DataTable dataTable, int moduleid)
		{
			currentDataTable 								= dataTable;
			DataRow[] resultRows 							= FindByModuleID(moduleid);
			return resultRows;
		}

		// general find - called by other functions
		public DataRow[] FindByModuleID(int moduleid)
		{
			// Returns every row of the module, possibly an empty array, rather than the first one
			// only. A missing table is filled by LoadByModule.
			if ((currentDataTable == null) 
				|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				currentDataTable 							= LoadByModule(moduleid);		// find relevant preferences; store in memory
			}

			DataRow[] resultRows 							= currentDataTable
																.Select("Convert(" + FIELD_MODULEID 
																	+ ", 'System.Int32') = " + moduleid);
			return resultRows;
		}

		public DataRow FindByModuleID(DataTable dataTable, int moduleid, string keyname)
		{
			currentDataTable 								= dataTable;
			DataRow resultRow 								= FindByModuleID(moduleid, keyname);
			return resultRow;
		}

		// general find - called by other functions
		public DataRow FindByModuleID(int moduleid, string keyname)
		{
			// Matches module and key name together. A null keyname skips the quote doubling and
			// concatenates as an empty string, so the filter then compares KEYNAME with ''.
			DataRow resultRow 								= null;
			if ((currentDataTable == null) 
				|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				currentDataTable 							= LoadByModule(moduleid);		// find relevant preferences; store in memory
			}

			string q										= "'";
			if(keyname != null && keyname.Contains(q)) 
			{
				keyname 									= keyname.Replace(q, q + q);
			}
			// Module 3 and key size build Convert(MODULEID, 'System.Int32') = 3 And KEYNAME=
			// 'size'; the first matching row is returned.
			DataRow[] resultRows 							= currentDataTable
																.Select("Convert(" + FIELD_MODULEID 
																	+ ", 'System.Int32') = " + moduleid 
																	+ " And " + FIELD_KEYNAME 
																	+ "= '" + keyname + "'");
			if (resultRows.Length > 0)						// entry found
			{
				resultRow 									= resultRows[0];
			}
			return resultRow;
		}
		#endregion

		#region Saving Functions
		/// <summary>
		/// Passes the whole current table, null if nothing was loaded, to UserPreferences.Save and
		/// returns its result unchanged.
		/// </summary>
		public bool Save()
		{
		bool succeeded 									= false;
			UserPreferences preferenceMgr 				= new UserPreferences();
			succeeded 										= preferenceMgr.Save(this.currentDataTable);
			preferenceMgr 								= null;
			return succeeded;
		}

		public bool Save(DataTable dataTable)
		{
			bool succeeded 									= false;
			// The given table becomes currentDataTable and stays so after the save.
			this.currentDataTable 						= dataTable;
			succeeded 										= Save();
			return succeeded;
		}
		#endregion

		#region Adding Functions
		public bool Add(DataTable dataTable, int moduleid, string keyname, string keyvalue)
		{
		bool succeeded 									= false;
			this.currentDataTable 						= dataTable;
			succeeded 										= Add(moduleid, keyname, keyvalue);
			return succeeded;
		}

		public bool Add(int moduleid, string keyname, string keyvalue)
		{
		bool succeeded 									= false;
			// With no usable table, every preference is loaded first so that NewRow gets the
			// table's full column schema.
			if ((this.currentDataTable == null) 
				|| ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
			{
				this.currentDataTable 						= Load();		// just loading all
			}
				
			DataRow newRow 								= this.currentDataTable.NewRow();
			// GetNextID runs before Rows.Add, so an id is consumed even when the add below fails.
			newRow[FIELD_KEYID] 							= GetNextID();
			newRow[FIELD_MODULEID] 						= moduleid;
			newRow[FIELD_KEYNAME] 							= keyname;
			newRow[FIELD_KEYVALUE] 						= keyvalue;
			// Rows.Add can throw, for example on a constraint or type violation; the exception is
			// caught and reported only as false. A row that is added stays in the Added state
			// until Save.
			try
			{
				this.currentDataTable.Rows.Add(newRow);
				succeeded 									= true;
			}
			catch (System.Exception e)
			{
				string sMessage 		= e.Message;
				string sStackTrace 		= e.StackTrace;
				succeeded 									= false;
			}

			return succeeded;
		}
		#endregion
		
		#region Changing Functions
		public bool Change(DataTable dataTable, int keyid, int moduleid, string keyname, string keyvalue)
		{
			bool succeeded 									= false;
			this.currentDataTable 						= dataTable;
			succeeded 										= Change(keyid, moduleid, keyname, keyvalue);
			return succeeded;
		}

		public bool Change(int keyid, int moduleid, string keyname, string keyvalue)
		{
		bool succeeded 									= false;
			// The row is looked up by keyid in the cached table; when none is found nothing is
			// written and false is returned.
			DataRow rowToModify 							= Find(keyid);
			if (rowToModify != null)
			{
				easySuiteConfigDAO_Handler dataMgr 		= new easySuiteConfigDAO_Handler();
				// Fields are set in this order, and the chain stops at the first SetField that
				// returns false, leaving earlier fields changed. KEYID is rewritten with the same
				// keyid the row was found by.
				succeeded										= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_KEYID, keyid);
				if(succeeded)
				{
					succeeded 								= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_MODULEID, moduleid);
				}
				if(succeeded)
				{
					succeeded 								= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_KEYNAME, keyname);
				}
				if(succeeded)
				{
					succeeded 								= dataMgr.SetField(this.currentDataTable, rowToModify, FIELD_KEYVALUE, keyvalue);
				}
				dataMgr 									= null;
			}
			return succeeded;
		}
		#endregion

		#region Removing Functions
		public bool Remove(DataTable dataTable, int keyid)
		{
		bool succeeded 									= false;
			this.currentDataTable 						= dataTable;
			succeeded 										= Remove(keyid);
			return succeeded;
		}

		/// <summary>
		/// Delete marks an Unchanged or Modified row for removal on the next Save, and discards an
		/// Added row at once. The returned value is true when a row was found and deleted.
		/// </summary>
		public bool Remove(int keyid)
		{
		bool succeeded 									= false;
			DataRow rowToDelete 							= Find(keyid);
			if (rowToDelete != null)
			{
				rowToDelete.Delete();
				succeeded 									= true;
			}
			return succeeded;
		}

		public bool Remove(DataTable dataTable, string keyname)
		{
		bool succeeded 									= false;
			this.currentDataTable 						= dataTable;
			succeeded 										= Remove(keyname);
			return succeeded;
		}

		public bool Remove(string keyname)
		{
		bool succeeded 									= false;
			// Matches on key name alone, so when several modules share a name only the first row
			// found is deleted.
			DataRow rowToDelete 							= Find(keyname);
			if (rowToDelete != null)
			{
				rowToDelete.Delete();
				succeeded 									= true;
			}
			return succeeded;
		}

		public bool Remove(DataTable dataTable, int moduleid, string keyname)
		{
		bool succeeded 									= false;
			this.currentDataTable 						= dataTable;
			succeeded 										= Remove(moduleid, keyname);
			return succeeded;
		}

		public bool Remove(int moduleid, string keyname)
		{
		bool succeeded 									= false;
			// Deletes only the first row that matches both module and key name; other rows of the
			// module are left alone.
			DataRow rowToDelete 							= FindByModuleID(moduleid, keyname);
			if (rowToDelete != null)
			{
				rowToDelete.Delete();
				succeeded 									= true;
			}
			return succeeded;
		}
		#endregion

		#region Utility Functions
		/// <summary>
		/// Seeds once from the highest KEYID in the table or the stored preferences and then lets UserPreferences produce the next
		/// value from it. The result is kept for later calls, so ids added in the same session stay
		/// unique.
		/// </summary>
		public int GetNextID()
		{
		UserPreferences preferenceMgr 				= null;

			// A nextID of 0 means not yet seeded. Once it holds a value, this instance does not
			// read the database for ids again.
			if (nextID == 0)
			{
				// gets the current highest ID from the loaded table
				easySuiteConfigDAO_Handler dataMgr 			= new easySuiteConfigDAO_Handler();
				if ((this.currentDataTable == null) 
					|| ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
				{
					this.currentDataTable 						= Load();
				}
				this.nextID 								= dataMgr
																.GetCurrentHighestID(this.currentDataTable, FIELD_KEYID);
				// Every stored preference is read as well, and Math.Max keeps the larger result:
				// 12 from the loaded table and 30 from the full set give 30.
				DataTable allPreferences 					= dataMgr
																.GetUserDataTable (SP_SELECT_ALL, null, TABLE_NAME);
				if (allPreferences != null)
				{
					this.nextID 							= Math.Max(this.nextID, dataMgr
																.GetCurrentHighestID(allPreferences, FIELD_KEYID));
				}
				dataMgr 										= null;
			}

			preferenceMgr 								= new UserPreferences();
			nextID 										= preferenceMgr.GetNextID(nextID);
			preferenceMgr 								= null;
			return nextID;
		}
		#endregion
	}
}
