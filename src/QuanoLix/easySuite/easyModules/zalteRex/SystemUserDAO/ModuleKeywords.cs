using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
	/// <summary>
	/// Summary description for ModuleKeywords.
	/// </summary>
	public class ModuleKeywords 
	{
		///<summary>
		///Describes module keyword temporary data storage
		///</summary>
		public DataTable currentDataTable;

		///<summary>
		/// TABLE_NAME 
		///</summary>
		public readonly string TABLE_NAME = "MODULEKEYWORD";
		public readonly string PLURAL_TABLE_NAME = "MODULEKEYWORDS";
		public readonly string KEYWORD_TABLE_NAME = "KEYWORD";
		public readonly string MODULE_TABLE_NAME = "MODULE";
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
		public readonly string SP_SELECT = "MODULEKEYWORD_SELECT";
		public readonly string SP_SELECT_ALL = "MODULEKEYWORD_SELECT_ALL";
		public readonly string SP_SELECT_BYMODULE = "MODULEKEYWORD_SELECT_BYMODULE";
		public readonly string SP_SELECT_MAXID = "MODULEKEYWORD_SELECT_MAXID";
		public readonly string SP_INSERT = "MODULEKEYWORD_INSERT";
		public readonly string SP_UPDATE = "MODULEKEYWORD_UPDATE";
		public readonly string SP_DELETE = "MODULEKEYWORD_DELETE";

		///<summary>
		/// MODULEKEYWORDID_INDEX 
		///</summary>
		public readonly int MODULEKEYWORDID_INDEX = 0;
		///<summary>
		/// MODULEKEYWORDMODULEID_INDEX 
		///</summary>
		public readonly int MODULEKEYWORDMODULEID_INDEX = 1;
		///<summary>
		/// MODULEKEYWORDKEYWORDID_INDEX 
		///</summary>
		public readonly int MODULEKEYWORDKEYWORDID_INDEX = 2;
		///<summary>
		/// MODULEKEYWORDLASTUPDATED_INDEX 
		///</summary>
		public readonly int MODULEKEYWORDLASTUPDATED_INDEX = 3;
		///<summary>
		/// MODULEKEYWORDISDELETED_INDEX 
		///</summary>
		public readonly int MODULEKEYWORDISDELETED_INDEX = 4;
		///<summary>
		/// MODULEKEYWORDCHANGECODE_INDEX 
		///</summary>
		public readonly int MODULEKEYWORDCHANGECODE_INDEX = 5;

		///<summary>
		/// MODULEKEYWORDID_PARAMETERNAME 
		///</summary>
		public readonly string MODULEKEYWORDID_PARAMETERNAME = "@ModuleKeywordID";
		///<summary>
		/// MODULEKEYWORDMODULEID_PARAMETERNAME 
		///</summary>
		public readonly string MODULEKEYWORDMODULEID_PARAMETERNAME = "@ModuleKeywordModuleID";
		///<summary>
		/// MODULEKEYWORDKEYWORDID_PARAMETERNAME 
		///</summary>
		public readonly string MODULEKEYWORDKEYWORDID_PARAMETERNAME = "@ModuleKeywordKeywordID";
		///<summary>
		/// MODULEKEYWORDLASTUPDATED_PARAMETERNAME 
		///</summary>
		public readonly string MODULEKEYWORDLASTUPDATED_PARAMETERNAME = "@ModuleKeywordLastUpdated";
		///<summary>
		/// MODULEKEYWORDISDELETED_PARAMETERNAME 
		///</summary>
		public readonly string MODULEKEYWORDISDELETED_PARAMETERNAME = "@ModuleKeywordIsDeleted";
		///<summary>
		/// MODULEKEYWORDCHANGECODE_PARAMETERNAME 
		///</summary>
		public readonly string MODULEKEYWORDCHANGECODE_PARAMETERNAME = "@ModuleKeywordChangeCode";

		///<summary>
		///Describes record ID seed
		///</summary>
		private int nextID = 0;

		/// <summary>
		/// ModuleKeywords constructor
		/// </summary>
		public ModuleKeywords() {
		}

		/// <summary>
		/// Select all module keyword records
		/// </summary>
		public DataTable Load() {
			//Select all module keyword records
			zalteRexSystemUserDAO_Handler appSysDAO = new zalteRexSystemUserDAO_Handler();
			// Passing null parameters runs the select-all procedure with no arguments; a null
			// result leaves currentDataTable unchanged from any earlier load.
			DataTable dataTable = appSysDAO.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (dataTable != null) { 
				UserModuleKeywords userModuleKeywords = new UserModuleKeywords();
				dataTable = userModuleKeywords.Load(dataTable);
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				// AcceptChanges marks every loaded row as unchanged, so only rows added or edited
				// after this point count as pending changes for Save.
				currentDataTable.AcceptChanges();
				userModuleKeywords = null;
			}
			appSysDAO = null;

			return dataTable;
		}

		/// <summary>
		/// Select module keyword record by ID
		/// </summary>
		public DataTable Load(int id) {
			//Select module keyword by ID
			zalteRexSystemUserDAO_Handler appSysDAO = new zalteRexSystemUserDAO_Handler();

			//Select module keyword parameter
			OleDbParameter [] parms = new OleDbParameter [1];
			// The id is boxed to object so the OleDbParameter(string, object) constructor sets the
			// value rather than a type.
			OleDbParameter parm = new OleDbParameter(MODULEKEYWORDID_PARAMETERNAME,
				(object) id);
			// MODULEKEYWORDID_INDEX is 0, the only slot in this one-element array.
			parms[MODULEKEYWORDID_INDEX] = parm;

			DataTable dataTable = appSysDAO.GetSystemDataTable(SP_SELECT, parms, TABLE_NAME);

			if (dataTable != null) { 
				UserModuleKeywords userModuleKeywords = new UserModuleKeywords();
				dataTable = userModuleKeywords.Load(dataTable, id);
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				userModuleKeywords = null;
			}
			appSysDAO = null;

			return dataTable;
		}

		/// <summary>
		/// Select module keyword records by module ID
		/// </summary>
		public DataTable LoadByModule(int moduleid) {
			//Select module keyword by module ID
			zalteRexSystemUserDAO_Handler appSysDAO = new zalteRexSystemUserDAO_Handler();

			//Select module keyword parameter
			OleDbParameter [] parms = new OleDbParameter [1];
			// The parameter is named for the module ID column but sits in slot 0, reusing
			// MODULEKEYWORDID_INDEX as the array position.
			OleDbParameter parm = new OleDbParameter(MODULEKEYWORDMODULEID_PARAMETERNAME,
				(object) moduleid);
			parms[MODULEKEYWORDID_INDEX] = parm;

			DataTable dataTable = appSysDAO.GetSystemDataTable(SP_SELECT_BYMODULE, parms, TABLE_NAME);

			if (dataTable != null) { 
				UserModuleKeywords userModuleKeywords = new UserModuleKeywords();
				dataTable = userModuleKeywords.LoadByModule(dataTable, moduleid);
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				userModuleKeywords = null;
			}
			appSysDAO = null;

			return dataTable;
		}

		/// <summary>
		/// Select module keyword records by module ID
		/// </summary>
		public DataTable LoadByModule(int moduleid, int moduleitemid) {
			//Select module keyword by module ID
			zalteRexSystemUserDAO_Handler appSysDAO = new zalteRexSystemUserDAO_Handler();

			//Select module keyword parameter
			OleDbParameter [] parms = new OleDbParameter [2];
			// Both parameters carry the same name; OleDb binds stored procedure parameters by
			// position, so the order of slots 0 and 1 decides which value goes where.
			OleDbParameter parm = new OleDbParameter(MODULEKEYWORDMODULEID_PARAMETERNAME,
				(object) moduleid);
			parms[MODULEKEYWORDID_INDEX] = parm;
			
			// The second value goes into slot 1 through MODULEKEYWORDMODULEID_INDEX, which equals
			// 1.
			parm = new OleDbParameter(MODULEKEYWORDMODULEID_PARAMETERNAME,
				(object) moduleitemid);
			parms[MODULEKEYWORDMODULEID_INDEX] = parm;

			DataTable dataTable = appSysDAO.GetSystemDataTable(SP_SELECT_BYMODULE, parms, TABLE_NAME);

			if (dataTable != null) { 
				UserModuleKeywords userModuleKeywords = new UserModuleKeywords();
				dataTable = userModuleKeywords.LoadByModule(dataTable, moduleid, moduleitemid);
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
				userModuleKeywords = null;
			}
			appSysDAO = null;

			return dataTable;
		}

		/// <summary>
		/// Save record actions
		/// </summary>
		public bool Save() {
			bool persist = false;
			UserModuleKeywords userModuleKeywords = new UserModuleKeywords();
			// Save works on whatever table currentDataTable holds at the moment, including one
			// handed in by an earlier Find, Add or Change call.
			persist = userModuleKeywords.Save(currentDataTable);
			userModuleKeywords = null;

			return persist;
		}

		/// <summary>
		/// Save dataTable actions
		/// </summary>
		public bool Save(DataTable dataTable) {
			bool persist = false;
			// The given table replaces the cached one and stays cached after the save.
			currentDataTable = dataTable;
			persist = Save();

			return persist;
		}
		
		/// <summary>
		/// Find module keyword record by ID
		/// </summary>
		public DataRow Find(DataTable dataTable, int id) {
			currentDataTable = dataTable;
			return Find(id);
		}
		
		/// <summary>
		/// Find module keyword record by ID
		/// </summary>
		public DataRow Find(int id) {
			DataRow foundDataRow = null;
			DataRow [] dataRowArray;

			// A table with neither columns nor rows counts as not loaded and is fetched again; a
			// table with columns but no rows is searched as it is.
			if (currentDataTable == null || 
				(currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				// Reloading here replaces currentDataTable with a table from the by-ID select, not
				// the full list.
				currentDataTable = Load(id);
			}

			if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDID)) { 
				// Convert makes the comparison numeric, so the match holds whether the column came
				// back as text or as a number; for id 7 the filter is "Convert(MODULEKEYWORDID,
				// 'System.Int32') = 7".
				dataRowArray = currentDataTable.Select("Convert(" + FIELD_MODULEKEYWORDID + ", 'System.Int32') = " + id);
				
				if (dataRowArray != null) { 
					if (dataRowArray.Length > 0) {
						// Only the first match is returned when several rows share the ID.
						foundDataRow = dataRowArray[0];
					}	
				}
			}

			return foundDataRow;
		}
		
		/// <summary>
		/// Find module keyword record by module ID and name
		/// </summary>
		public DataRow Find(DataTable dataTable, int moduleid, string name) {
			currentDataTable = dataTable;
			return Find(moduleid, name);
		}
		
		/// <summary>
		/// Find module keyword record by module ID and name
		/// </summary>
		public DataRow Find(int moduleid, string name) {
			DataRow foundDataRow = null;
			DataRow [] dataRowArray;

			if (currentDataTable == null || 
				(currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load();
			}

			if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDMODULEID) &&
				currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDKEYWORDNAME)) { 
				// Each single quote in the name is doubled so it stays inside the quoted literal
				// of the Select filter; "O'Brien" becomes "O''Brien".
				String lookingFor = "'";
				if (name.Contains(lookingFor)) { 
					name = name.Replace(lookingFor, lookingFor + lookingFor);
				}
				// The name comparison inside DataTable.Select follows the table's CaseSensitive
				// setting.
				dataRowArray = currentDataTable.Select("Convert(" + FIELD_MODULEKEYWORDMODULEID + ", 'System.Int32') = " + moduleid + " and " +
					FIELD_MODULEKEYWORDKEYWORDNAME + " = '" + name + "'");
				
				if (dataRowArray != null) { 
					if (dataRowArray.Length > 0) {
						foundDataRow = dataRowArray[0];
					}	
				}
			}

			return foundDataRow;
		}
		
		/// <summary>
		/// Find module keyword record by delete status
		/// </summary>
		public DataRow [] Find(DataTable dataTable, bool isDeleted) {
			currentDataTable = dataTable;
			DataRow [] foundDataRowArray = Find(isDeleted);

			return foundDataRowArray;
		}
		
		/// <summary>
		/// Find module keyword record by delete status
		/// </summary>
		public DataRow [] Find(bool isDeleted) {
			DataRow [] foundDataRowArray;
			string queryString;

			if (currentDataTable == null || 
				(currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load();
			}

			// Starting from an empty array means the caller gets zero rows, never null, when the
			// delete-status column is missing.
			foundDataRowArray = new DataRow[0];
			
			if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDISDELETED)) { 
				// The bool becomes "True" or "False" in the filter text, and the column is
				// converted to Boolean so those literals compare.
				queryString = "Convert(" + FIELD_MODULEKEYWORDISDELETED + ", 'System.Boolean') = " + isDeleted;
				
				foundDataRowArray = currentDataTable.Select(queryString); 
			}
			
			return foundDataRowArray;
		}
		
		/// <summary>
		/// Find module keyword record by module ID and keyword ID
		/// </summary>
		public DataRow Find(DataTable dataTable, int moduleitemid, int keywordid) {
			currentDataTable = dataTable;
			return Find(moduleitemid, keywordid);
		}
		
		/// <summary>
		/// Find module keyword record by module ID and keyword ID
		/// </summary>
		public DataRow Find(int moduleitemid, int keywordid) {
			DataRow foundDataRow = null;
			DataRow [] dataRowArray;

			if (currentDataTable == null || 
				(currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load();
			}

			// Only the module ID column is checked for presence, but the filter also names the
			// keyword ID column.
			if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDMODULEID)) { 
				dataRowArray = currentDataTable.Select("Convert(" + FIELD_MODULEKEYWORDMODULEID + ", 'System.Int32') = " + 
					moduleitemid + " and Convert(" + FIELD_MODULEKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordid);
				
				if (dataRowArray != null) { 
					if (dataRowArray.Length > 0) {
						foundDataRow = dataRowArray[0];
					}	
				}
			}
			
			return foundDataRow;
		}
		
		/// <summary>
		/// Find module keyword record by module ID and module item ID and keyword ID
		/// </summary>
		public DataRow Find(DataTable dataTable, int moduleid, int moduleitemid, int keywordid) {
			currentDataTable = dataTable;
			return Find(moduleid, moduleitemid, keywordid);
		}
		
		/// <summary>
		/// Find module keyword record by module ID and module item ID and keyword ID
		/// </summary>
		public DataRow Find(int moduleid, int moduleitemid, int keywordid) {
			DataRow foundDataRow = null;
			DataRow [] dataRowArray;

			if (currentDataTable == null || 
				(currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load();
			}

			if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDMODULEID)) { 
				// The table holds no module item column: a module's keyword link serves each item of
				// the module, so the link is matched on the module ID and the keyword ID.
				dataRowArray = currentDataTable.Select("Convert(" + FIELD_MODULEKEYWORDMODULEID + ", 'System.Int32') = " + 
					moduleid + " and Convert(" + FIELD_MODULEKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordid);
				
				if (dataRowArray != null) { 
					if (dataRowArray.Length > 0) {
						foundDataRow = dataRowArray[0];
					}	
				}
			}
			
			return foundDataRow;
		}
		
		/// <summary>
		/// Find module keyword records by module ID
		/// </summary>
		public DataRow [] FindByModule(DataTable dataTable, int moduleid) {
			currentDataTable = dataTable;
			DataRow [] foundDataRowArray = FindByModule(moduleid);

			return foundDataRowArray;
		}
		
		/// <summary>
		/// Find module keyword records by module ID
		/// </summary>
		public DataRow [] FindByModule(int moduleid) {
			// Returns null, not an empty array, when the module ID column is missing; callers such
			// as Remove(int, int) test for null.
			DataRow [] foundDataRowArray = null;

			if (currentDataTable == null || 
				(currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				// An unloaded table is filled with only this module's rows, so later searches on
				// other modules see just that subset.
				currentDataTable = LoadByModule(moduleid);
			}
			
			if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDMODULEID)) { 
				foundDataRowArray = currentDataTable.Select("Convert(" + FIELD_MODULEKEYWORDMODULEID + ", 'System.Int32') = " + moduleid.ToString());
			}

			return foundDataRowArray;
		}
		
		/// <summary>
		/// Add record actions
		/// </summary>
		public bool Add(DataTable dataTable, int moduleid, int keywordid) {
			bool persist = false;	
			currentDataTable = dataTable;
			persist = Add(moduleid, keywordid);
			
			return persist;
		}
		
		/// <summary>
		/// Add record actions
		/// </summary>
		public bool Add(int moduleid, int keywordid) {
			bool persist = false;	

			if (currentDataTable == null || 
				(currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)) {
				currentDataTable = Load();
			}
			
			DataRow workDataRow = currentDataTable.NewRow();
			
			// The new ID comes from GetNextID, which advances the nextID seed on this instance.
			workDataRow[FIELD_MODULEKEYWORDID] = GetNextID(); 
			workDataRow[FIELD_MODULEKEYWORDMODULEID] = moduleid;
			workDataRow[FIELD_MODULEKEYWORDKEYWORDID] = keywordid;
			// DateTime.Now stores local time, not UTC.
			workDataRow[FIELD_MODULEKEYWORDLASTUPDATED] = DateTime.Now;
			workDataRow[FIELD_MODULEKEYWORDISDELETED] = false;

			try {
				// Rows.Add can throw on a constraint, such as a duplicate key, or on a bad column
				// value; the exception is swallowed and only reported as false.
				currentDataTable.Rows.Add(workDataRow);
				persist = true;
			} catch(Exception exc) {
				string msg = exc.Message;
				string st = exc.StackTrace;
				persist = false;
			}
			
			return persist;
		}

		/// <summary>
		/// Change record actions
		/// </summary>
		public bool Change(DataTable dataTable, int id, int keywordid, 
				int moduleid) {
			bool persist = false;	
			currentDataTable = dataTable;
			persist = Change(id, keywordid, moduleid);
			
			return persist;
		}
		
		/// <summary>
		/// Change record actions
		/// </summary>
		public bool Change(int id, int keywordid, int moduleid) {
			bool persist = false;	
			// Find(id) may reload currentDataTable by ID when none is cached, so the row edited
			// belongs to that reloaded table.
			DataRow workDataRow = Find(id);

			//Update fields on existing record
			if (workDataRow != null) {
				zalteRexSystemUserDAO_Handler zalteRexSystemUserDAO_handler = 
					new zalteRexSystemUserDAO_Handler(); 
					
				// Each SetField runs only if the one before it succeeded, so a failure stops the
				// later fields from changing and false comes back.
				persist = zalteRexSystemUserDAO_handler.SetField(currentDataTable, workDataRow, FIELD_MODULEKEYWORDKEYWORDID, keywordid);
				if (persist) {
					persist = zalteRexSystemUserDAO_handler.SetField(currentDataTable, workDataRow, FIELD_MODULEKEYWORDMODULEID, moduleid);
				}
				if (persist) {
					persist = zalteRexSystemUserDAO_handler.SetField(currentDataTable, workDataRow, FIELD_MODULEKEYWORDLASTUPDATED, DateTime.Now);
				}
				
				zalteRexSystemUserDAO_handler = null;
			}
			
			return persist;
		}

		/// <summary>
		/// Remove record actions
		/// </summary>
		public bool Remove(DataTable dataTable, int id) {
			bool persist = false;	
			currentDataTable = dataTable;
			persist = Remove(id);
			
			return persist;
		}
		
		/// <summary>
		/// Remove record actions
		/// </summary>
		public bool Remove(int id) {
			bool persist = false;	
			DataRow workDataRow = Find(id);

			//Update fields on existing record
			if (workDataRow != null) {
				zalteRexSystemUserDAO_Handler zalteRexSystemUserDAO_handler = 
					new zalteRexSystemUserDAO_Handler(); 
					
				// Removal is a soft delete: the row stays and only its deleted flag is set to
				// true.
				persist = zalteRexSystemUserDAO_handler.SetField(currentDataTable, workDataRow, FIELD_MODULEKEYWORDISDELETED, true);

				zalteRexSystemUserDAO_handler = null;
			}
			
			return persist;
		}
		
		/// <summary>
		/// Remove record actions by module ID and keyword ID
		/// </summary>
		public bool Remove(DataTable dataTable, int moduleid, 
				int keywordid) {
			bool persist = false;	
			currentDataTable = dataTable;
			persist = Remove(moduleid, keywordid);
			
			return persist;
		}
		
		/// <summary>
		/// Remove record actions by module ID and keyword ID
		/// </summary>
		public bool Remove(int moduleid, 
				int keywordid) {
			bool persist = false;	
			
			// Find collection by module ID
			DataRow [] workDataRowArray = FindByModule(moduleid);

			//Update fields on existing record
			if (workDataRowArray != null) {
				zalteRexSystemUserDAO_Handler zalteRexSystemUserDAO_handler = 
					new zalteRexSystemUserDAO_Handler(); 
				foreach(DataRow workDataRow in workDataRowArray) {	
					// The keyword ID goes through ToString before conversion so text and numeric
					// column values compare alike; a DBNull value gives an empty string and makes
					// ToInt32 throw.
					if (System.Convert.ToInt32(workDataRow[FIELD_MODULEKEYWORDKEYWORDID].ToString()) == keywordid) {
						// Every matching row is flagged, but persist keeps only the result of the
						// last SetField call, and stays false when nothing matches.
						persist = zalteRexSystemUserDAO_handler.SetField(currentDataTable, workDataRow, FIELD_MODULEKEYWORDISDELETED, true);
					}
				}
				
				zalteRexSystemUserDAO_handler = null;
			}
			
			return persist;
		}
		
		/// <summary>
		/// Unremove record actions
		/// </summary>
		public bool Unremove(DataTable dataTable, int id) {
			bool persist = false;	
			currentDataTable = dataTable;
			persist = Unremove(id);
			
			return persist;
		}
		
		/// <summary>
		/// Unremove record actions
		/// </summary>
		public bool Unremove(int id) {
			bool persist = false;	
			DataRow workDataRow = Find(id);

			//Update fields on existing record
			if (workDataRow != null) {
				zalteRexSystemUserDAO_Handler zalteRexSystemUserDAO_handler = 
					new zalteRexSystemUserDAO_Handler(); 
					
				// Restores a soft-deleted row by setting its deleted flag back to false.
				persist = zalteRexSystemUserDAO_handler.SetField(currentDataTable, workDataRow, FIELD_MODULEKEYWORDISDELETED, false);

				zalteRexSystemUserDAO_handler = null;
			}
			
			return persist;
		}
		
		/// <summary>
		/// Get next record id
		/// </summary>
		public int GetNextID() {	
			UserModuleKeywords userModuleKeywords = new UserModuleKeywords();
			// The current seed goes in and the result becomes the new seed, so each call on the
			// same instance builds on the ID handed out before.
			nextID = userModuleKeywords.GetNextID(nextID);
			userModuleKeywords = null;
			
			return nextID;
		}
	}
}
