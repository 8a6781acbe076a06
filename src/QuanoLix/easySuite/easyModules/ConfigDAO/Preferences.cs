using System;
using System.Data;
using System.Data.OleDb;


namespace QuanoLix.easySuite.easyModules.ConfigDAO
{
	/// <summary>
	/// Summary description for Preferences.
	/// </summary>
	public class Preferences
	{
		#region === Members ===

		// |-- Constants|Prototypes|Definition and Inplementation
		// Local constants
		private const string MODULENAME = "Preferences.cs";

		#endregion

		#region === Fields ===

		// |-- Declaration and Inplementation

		/// <summary>
		/// Define the DataTable object
		/// </summary>
		public DataTable currentDataTable;

		/// <summary>
		/// Field Constants Declaration and Inplementation
		/// </summary>
		public readonly string TABLE_NAME = "PREFERENCE";
		public readonly string PLURAL_TABLE_NAME = "PREFERENCES";
		public readonly string FIELD_KEYID = "KEYID";
		public readonly string FIELD_MODULEID = "MODULEID";
		public readonly string FIELD_KEYNAME = "KEYNAME";
		public readonly string FIELD_KEYVALUE = "KEYVALUE";

		public readonly string SP_SELECT = "PREFERENCE_SELECT";
		public readonly string SP_SELECT_ALL = "PREFERENCE_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "PREFERENCE_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE = "PREFERENCE_SELECT_BYMODULE";
		public readonly string SP_INSERT = "PREFERENCE_INSERT";
		public readonly string SP_UPDATE = "PREFERENCE_UPDATE";
		public readonly string SP_DELETE = "PREFERENCE_DELETE";

		public readonly int KEYID_INDEX = 0;
		public readonly int KEYMODULEID_INDEX = 1;
		public readonly int KEYNAME_INDEX = 2;
		public readonly int KEYVALUE_INDEX = 3;

		public readonly string KEYID_PARAMETERNAME = "@KeyID";
		public readonly string MODULEID_PARAMETERNAME = "@ModuleID";
		public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
		public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";

		#endregion

		/// <summary>
		/// Class constructor
		/// </summary>
		public Preferences()
		{
		}

		/// <summary>
		/// Loads the Data Table from the storage device
		/// </summary>
		public virtual DataTable Load()
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();
			// Every call builds a fresh handler and replaces currentDataTable, so rows added or
			// changed in the previous table and not yet saved are dropped.
			DataTable t = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			t.TableName = TABLE_NAME;
			handler = null;
			currentDataTable = t;
			// AcceptChanges marks every loaded row Unchanged, so the loaded rows don't count as
			// edits when Save scans row states.
			currentDataTable.AcceptChanges();
			return t;
		}

		/// <summary>
		/// Loads the Data Table from the storage device
		/// </summary>
		/// <param name="id">ID number of record to load.</param>
		public virtual DataTable Load(int id)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(KEYID_PARAMETERNAME, id);
			// KEYID_INDEX is 0 here and only marks the single slot of a one-element array; it does
			// not tie the value to the id parameter.
			parameter[KEYID_INDEX] = parm;

			DataTable t = handler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
			handler = null;
			currentDataTable = t;
			currentDataTable.AcceptChanges();
			return t;
		}

		/// <summary>
		/// Loads the Data Table from the storage device
		/// </summary>
		/// <param name="name">Name of record to load.</param>
		public virtual DataTable Load(String name)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(KEYNAME_PARAMETERNAME, name);
			// The name goes in slot 0 through KEYID_INDEX because the array holds only this one
			// parameter.
			parameter[KEYID_INDEX] = parm;

			DataTable t = handler.GetUserDataTable(SP_SELECT_BYNAME, parameter, TABLE_NAME);
			handler = null;
			currentDataTable = t;
			currentDataTable.AcceptChanges();
			return t;
		}

		/// <summary>
		/// Loads the Data Table from the storage device
		/// </summary>
		/// <param name="moduleid">Module ID of the records to load.</param>
		public virtual DataTable LoadByModule(int moduleid)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(MODULEID_PARAMETERNAME, moduleid);
			// As in the other loads, the module id sits in slot 0 of a one-element array.
			parameter[KEYID_INDEX] = parm;

			DataTable t = handler.GetUserDataTable(SP_SELECT_BYMODULE, parameter, TABLE_NAME);
			handler = null;
			currentDataTable = t;
			currentDataTable.AcceptChanges();
			return t;
		}

		/// <summary>
		/// Returns a row based on the key id from a specific DataTable
		/// </summary>
		/// <param name="dataTable">A DataTable object to use to lookup the data.</param>
		/// <param name="id">The unique key ID to return.</param>
		/// <returns>DataRow object</returns>
		public virtual DataRow Find(DataTable dataTable, int id)
		{		
			// Each overload that takes a table replaces the shared currentDataTable, so later
			// calls without a table argument work against that same table.
			currentDataTable = dataTable;

			DataRow row = Find(id);
			return row;
		}

		/// <summary>
		/// Returns a row based on the key id from internal DataTable object
		/// </summary>
		/// <param name="id">The unique key ID to return.</param>
		/// <returns>DataRow object</returns>
		public virtual DataRow Find(int id)
		{
			// local variables
			DataRow row = null;
			DataRow [] records;

			// determine if dataTable is initialized.
			if (currentDataTable == null || (currentDataTable.TableName=="" && currentDataTable.Rows.Count < 1)) 
			{
				//load data table
				currentDataTable = Load(id);
			}

			// search Data Table for the entry
			if (currentDataTable.Columns.Contains(FIELD_KEYID)) 
			{
				// The key column is converted to Int32 before comparing, so the match still works
				// when the store returns the key as text or another numeric type.
				records = currentDataTable.Select("Convert(" + FIELD_KEYID + ", 'System.Int32') = " + id);
				
				if (records.Length > 0) 
				{
					// Only the first match is returned; if key ids repeat, the rest are ignored.
					row = records[0];
				}
			}
			return row;
		}

		/// <summary>
		/// Returns a row based on the key name from a specific DataTable
		/// </summary>
		/// <param name="dataTable">A DataTable object to use to lookup the data.</param>
		/// <param name="name">The unique key name to return.</param>
		/// <returns>DataRow object</returns>
		public virtual DataRow Find(DataTable dataTable, string name)
		{		
			currentDataTable = dataTable;

			DataRow row = Find(name);
			return row;
		}

		/// <summary>
		/// Returns a row based on the key name from internal DataTable object
		/// </summary>
		/// <param name="name">The unique key name to return.</param>
		/// <returns>DataRow object</returns>
		public virtual DataRow Find(string name)
		{
			// local variables
			DataRow row = null;
			DataRow [] records;

			// determine if dataTable is initialized.
			if (currentDataTable == null || (currentDataTable.TableName=="" && currentDataTable.Rows.Count < 1)) 
			{
				//load data table
				currentDataTable = Load(name);
			}

			// search Data Table for the entry
			if (currentDataTable.Columns.Contains(FIELD_KEYNAME)) 
			{
				// Quotes in the name are doubled so that a name such as O'Neil doesn't end the
				// filter literal early.
				records = currentDataTable.Select(FIELD_KEYNAME + " = '" + EscapeFilterValue(name) + "'");

				if (records != null) 
				{
					if (records.Length > 0) 
					{
						row = records[0];
					}
				}
			}
			return row;
		}

		/// <summary>
		/// Returns a list of rows based on the module id from a specific DataTable
		/// </summary>
		/// <param name="dataTable">A DataTable object to use to lookup the data.</param>
		/// <param name="moduleid">The module id to search for.</param>
		/// <returns>DataRow object list</returns>
		public virtual DataRow[] FindByModuleID(DataTable dataTable, int moduleid)
		{		
			currentDataTable = dataTable;

			DataRow[] rows = FindByModuleID(moduleid);
			return rows;
		}

		/// <summary>
		/// Returns a list of rows based on the module id from internal DataTable object
		/// </summary>
		/// <param name="moduleid">The module id to search for.</param>
		/// <returns>DataRow object list</returns>
		public virtual DataRow[] FindByModuleID(int moduleid)
		{
			// local variables
			DataRow [] records;

			// determine if dataTable is initialized.
			if (currentDataTable == null || (currentDataTable.TableName=="" && currentDataTable.Rows.Count < 1)) 
			{
				//load data table
				currentDataTable = LoadByModule(moduleid);
			}
			
			// The result stays null when the table has no MODULEID column, so callers must handle
			// a null array as well as an empty one.
			records = null;

			// search Data Table for the entry
			if (currentDataTable.Columns.Contains(FIELD_MODULEID)) 
			{
				// An empty array, not null, comes back when the column exists but no row has this
				// module id.
				records = currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + moduleid);
			}

			return records;
		}

		/// <summary>
		/// Returns a row based on the module id and key name from a specific DataTable
		/// </summary>
		/// <param name="dataTable">A DataTable object to use to lookup the data.</param>
		/// <param name="moduleid">The module id to search for.</param>
		/// <param name="keyname">The key name to return.</param>
		/// <returns>DataRow object</returns>
		public virtual DataRow FindByModuleID(DataTable dataTable, int moduleid, string keyname)
		{		
			currentDataTable = dataTable;

			DataRow row = FindByModuleID(moduleid, keyname);
			return row;
		}

		/// <summary>
		/// Returns a row based on the module id and key name from internal DataTable object
		/// </summary>
		/// <param name="moduleid">The module id to search for.</param>
		/// <param name="keyname">The key name to return.</param>
		/// <returns>DataRow object</returns>
		public virtual DataRow FindByModuleID(int moduleid, string keyname)
		{
			// local variables
			DataRow			row = null;
			DataRow [] records;

			// determine if dataTable is initialized.
			if (currentDataTable == null || (currentDataTable.TableName=="" && currentDataTable.Rows.Count < 1)) 
			{
				//load data table
				currentDataTable = LoadByModule(moduleid);
			}
			
			records = null;

			// search Data Table for the entry
			if (currentDataTable.Columns.Contains(FIELD_MODULEID) && currentDataTable.Columns.Contains(FIELD_KEYNAME)) 
			{
				// Both columns must be present; otherwise the result is null, the same as when no
				// row matches the module id and key name together.
				records = currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + moduleid + " And " + FIELD_KEYNAME + "= '" + EscapeFilterValue(keyname) + "'");

				if (records != null) 
				{
					if (records.Length > 0) 
					{
						row = records[0];
					}
				}
			}
			return row;
		}

		/// <summary>
		/// Save the current Table Data to the Storage device
		/// </summary>
		public virtual bool Save()
		{
			bool isSaved;
			isSaved = false;

			UserPreferences user = new UserPreferences();
			// Writing back goes through UserPreferences, which compares each row's state with the
			// stored data, so rows must keep their Added, Modified or Deleted state until this
			// call.
			isSaved = user.Save(currentDataTable);
			user = null;

			return isSaved;
		}

		/// <summary>
		/// Save the current Table Data to the Storage device
		/// </summary>
		public virtual bool Save(DataTable dataTable)
		{
			bool isSaved;
			isSaved = false;

			currentDataTable = dataTable;
			isSaved = Save();

			return isSaved;
		}

		/// <summary>
		/// Add a new row to the internal DataTable.
		/// </summary>
		/// <param name="moduleid">Module ID of the preference.</param>
		/// <param name="keyname">Key name of the preference.</param>
		/// <param name="keyvalue">Key value of the preference.</param>
		/// <returns>Returns true if the new record is created, otherwise false.</returns>
		public virtual bool Add(DataTable dataTable, int moduleid, string keyname, string keyvalue)
		{
			bool isAdded;
			isAdded = false;

			currentDataTable = dataTable;

			isAdded = Add(moduleid, keyname, keyvalue);

			return isAdded;
		}

		/// <summary>
		/// Add a new row to the internal DataTable.
		/// </summary>
		/// <param name="moduleid">Module ID of the preference.</param>
		/// <param name="keyname">Key name of the preference.</param>
		/// <param name="keyvalue">Key value of the preference.</param>
		/// <returns>Returns true if the new record is created, otherwise false.</returns>
		public virtual bool Add(int moduleid, string keyname, string keyvalue)
		{
			bool isAdded;
			isAdded = false;

			if (currentDataTable == null || (currentDataTable.TableName=="" && currentDataTable.Rows.Count < 1)) 
			{
				//load data table
				currentDataTable = Load();
			}

			// If this is reached with an empty table that has no KEYID, MODULEID, KEYNAME or
			// KEYVALUE columns, the assignments below throw before the try block.
			DataRow row = currentDataTable.NewRow();

			// now populate the data in the Data Row
			row[FIELD_KEYID] = GetNextID();
			row[FIELD_MODULEID] = moduleid;
			row[FIELD_KEYNAME] = keyname;
			row[FIELD_KEYVALUE] = keyvalue;

			try 
			{
				//Add the Row
				currentDataTable.Rows.Add(row);
				// Rows.Add can refuse the row, for example on a constraint violation; then the
				// exception is caught and false is returned with no other trace.
				isAdded = true;
			}
			catch (Exception e) 
			{
				String error = e.Message;
				isAdded = false;
			}
			return isAdded;
		}

		/// <summary>
		/// Changes the preference information in the internal DataTable.
		/// </summary>
		/// <param name="keyid">The unique key id to update.</param>
		/// <param name="keyname">The key name to update.</param>
		/// <returns>Returns true if the preference is changed, otherwise false.</returns>
		public virtual bool Change(DataTable dataTable, int keyid, int moduleid, string keyname, string keyvalue)
		{
			bool isChanged;
			isChanged = false;

			currentDataTable = dataTable;

			isChanged = Change(keyid, moduleid, keyname, keyvalue);

			return isChanged;
		}

		/// <summary>
		/// Changes the preference information in the internal DataTable.
		/// </summary>
		/// <param name="keyid">The unique key id to update.</param>
		/// <param name="keyname">The key name to update.</param>
		/// <returns>Returns true if the preference is changed, otherwise false.</returns>
		public virtual bool Change(int keyid, int moduleid, string keyname, string keyvalue)
		{
			bool isChanged;
			isChanged = false;

			DataRow row = Find(keyid);
			if (row != null) 
			{
				easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

				// The fields are set in a chain: once a SetField call returns false, the later
				// fields are left as they were and the row can end up partly changed.
				isChanged = handler.SetField(currentDataTable, row, FIELD_KEYID, keyid);
				if (isChanged) 
				{
					isChanged = handler.SetField(currentDataTable, row, FIELD_MODULEID, moduleid);
				}

				if (isChanged) 
				{
					isChanged = handler.SetField(currentDataTable, row, FIELD_KEYNAME, keyname);
				}

				if (isChanged) 
				{
					isChanged = handler.SetField(currentDataTable, row, FIELD_KEYVALUE, keyvalue);
				}

				handler = null;
			}

			return isChanged;
		}

		/// <summary>
		/// Removes the row from the interal DataTable.
		/// </summary>
		/// <param name="dataTable">A DataTable object to use to lookup the data.</param>
		/// <param name="keyid">The unique key id to return.</param>
		/// <returns>True if the row is removed, otherwise False</returns>
		public virtual bool Remove(DataTable dataTable, int keyid)
		{
			bool isRemoved;
			isRemoved = false;

			currentDataTable = dataTable;

			isRemoved = Remove(keyid);

			return isRemoved;
		}

		/// <summary>
		/// Removes the row from the interal DataTable.
		/// </summary>
		/// <param name="keyid">The unique key id to return.</param>
		/// <returns>True if the row is removed, otherwise False</returns>
		public virtual bool Remove(int keyid)
		{
			bool isRemoved;
			isRemoved = false;

			DataRow row = Find(keyid);
			if (row != null) 
			{
				// Delete keeps an Added row out of the table but only marks an existing row as
				// Deleted, so it is removed from the store only on the next Save.
				row.Delete();
				isRemoved = true;
			}

			return isRemoved;
		}

		/// <summary>
		/// Removes the row from the interal DataTable.
		/// </summary>
		/// <param name="dataTable">A DataTable object to use to lookup the data.</param>
		/// <param name="keyname">The unique key name to return.</param>
		/// <returns>True if the row is removed, otherwise False</returns>
		public virtual bool Remove(DataTable dataTable, string keyname)
		{
			bool isRemoved;
			isRemoved = false;

			currentDataTable = dataTable;

			isRemoved = Remove(keyname);

			return isRemoved;
		}

		/// <summary>
		/// Removes the row from the interal DataTable.
		/// </summary>
		/// <param name="keyname">The unique key name to return.</param>
		/// <returns>True if the row is removed, otherwise False</returns>
		public virtual bool Remove(string keyname)
		{
			bool isRemoved;
			isRemoved = false;

			DataRow row = Find(keyname);
			if (row != null) 
			{
				row.Delete();
				isRemoved = true;
			}

			return isRemoved;
		}

		/// <summary>
		/// Removes the row from the interal DataTable.
		/// </summary>
		/// <param name="dataTable">A DataTable object to use to lookup the data.</param>
		/// <param name="moduleid">The module id of the row.</param>
		/// <param name="keyname">The key name of the row.</param>
		/// <returns>True if the row is removed, otherwise False</returns>
		public virtual bool Remove(DataTable dataTable, int moduleid, string keyname)
		{
			bool isRemoved;
			isRemoved = false;

			currentDataTable = dataTable;

			isRemoved = Remove(moduleid, keyname);

			return isRemoved;
		}

		/// <summary>
		/// Removes the row from the interal DataTable.
		/// </summary>
		/// <param name="moduleid">The module id of the row.</param>
		/// <param name="keyname">The key name of the row.</param>
		/// <returns>True if the row is removed, otherwise False</returns>
		public virtual bool Remove(int moduleid, string keyname)
		{
			bool isRemoved;
			isRemoved = false;

			DataRow row = FindByModuleID(moduleid, keyname);
			if (row != null) 
			{
				row.Delete();
				isRemoved = true;
			}

			return isRemoved;
		}

		/// <summary>
		/// Returns the next available ID based the next available number is the table.
		/// </summary>
		/// <returns>Returns the next available ID based the next available number is the table.</returns>
		public virtual int GetNextID()
		{
			int nid;
			nid = 0;

			UserPreferences user = new UserPreferences();
			// A new UserPreferences is built on each call, so its cached nextID begins at 0 every
			// time and the result rests on the handler's max-id lookup.
			nid = user.GetNextID();
			user = null;

			return nid;
		}

		/// <summary>
		/// Doubles single quotes so the value can be used inside a quoted filter expression.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			// Example: "it's" becomes "it''s"; null comes back as null.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
