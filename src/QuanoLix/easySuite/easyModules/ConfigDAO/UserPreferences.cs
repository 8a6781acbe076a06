using System;
using System.Data;
using System.Data.OleDb;


namespace QuanoLix.easySuite.easyModules.ConfigDAO
{
	/// <summary>
	/// Summary description for UserPreferences.
	/// </summary>
	public class UserPreferences
	{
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
		/// <summary>
		/// CHANGECODE is compared in IsChanged, so both the stored row and the in-memory row must
		/// have this column or the comparison throws.
		/// </summary>
		public readonly string FIELD_CHANGECODE = "CHANGECODE";

		public readonly string SP_SELECT = "PREFERENCE_SELECT";
		public readonly string SP_SELECT_ALL = "PREFERENCE_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "PREFERENCE_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE = "PREFERENCE_SELECT_BYMODULE";
		public readonly string SP_SELECT_MAXID = "PREFERENCE_SELECT_MAXID";
		public readonly string SP_INSERT = "PREFERENCE_INSERT";
		public readonly string SP_UPDATE = "PREFERENCE_UPDATE";
		public readonly string SP_DELETE = "PREFERENCE_DELETE";

		public readonly int KEYID_INDEX = 0;
		/// <summary>
		/// These indices set the order of the parameters for insert and update: key id, module id,
		/// key name, key value.
		/// </summary>
		public readonly int MODULEID_INDEX = 1;
		public readonly int KEYNAME_INDEX = 2;
		public readonly int KEYVALUE_INDEX = 3;

		public readonly string KEYID_PARAMETERNAME = "@KeyID";
		public readonly string MODULEID_PARAMETERNAME = "@ModuleID";
		public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
		public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";

		private int nextID;

		private bool saveFailed;

		#endregion

		/// <summary>
		/// Class constructor
		/// </summary>
		public UserPreferences()
		{
			// 0 is the seed passed to the handler's next-id lookup until GetNextID has run once.
			nextID = 0;
		}

		/// <summary>
		/// Loads the System Data Table
		/// </summary>
		/// <param name="systemDataTable">The System Data Table to load into.</param>
		/// <returns>The System Data Table passed in.</returns>
		public virtual DataTable Load(DataTable systemDataTable)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			// The table that comes back is thrown away and systemDataTable is returned as passed
			// in, so this overload does not load anything into it.
			DataTable t = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			handler = null;

			t = null;

			return systemDataTable;
		}

		/// <summary>
		/// Loads the System Data Table
		/// </summary>
		/// <param name="systemDataTable">The System Data Table to load into.</param>
		/// <param name="id">ID number of record to load.</param>
		/// <returns>User DataTable with the record loaded into it.</returns>
		public virtual DataTable Load(DataTable systemDataTable, int id)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(KEYID_PARAMETERNAME, id);
			parameter[KEYID_INDEX] = parm;

			DataTable t = handler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
			// The table name is set and changes are accepted only when the handler returned a
			// table, so currentDataTable keeps its previous value on null.
			if (t != null)
            {
				t.TableName = TABLE_NAME;
				currentDataTable = t;
				currentDataTable.AcceptChanges();
			}
			handler = null;

			return t;
		}

		/// <summary>
		/// Loads the System Data Table
		/// </summary>
		/// <param name="systemDataTable">The System Data Table to load into.</param>
		/// <param name="name">Name of record to load.</param>
		/// <returns>User DataTable with the record loaded into it.</returns>
		public virtual DataTable Load(DataTable systemDataTable, string name)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(KEYNAME_PARAMETERNAME, name);
			parameter[KEYID_INDEX] = parm;

			DataTable t = handler.GetUserDataTable(SP_SELECT_BYNAME, parameter, TABLE_NAME);
			if (t != null)
            {
				t.TableName = TABLE_NAME;
				currentDataTable = t;
				currentDataTable.AcceptChanges();
			}
			handler = null;

			return t;
		}

		/// <summary>
		/// Save the current Table Data to the Storage device
		/// </summary>
		/// <returns>True if table has been saved, otherwise false</returns>
		public virtual bool Save(DataTable systemDataTable)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			// load the current data into memory to check row state.
			DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			saveFailed = false;

			if (systemDataTable != null)
            {
				foreach (DataRow row in systemDataTable.Rows)
                {
					// Rows that are Detached also get past this check; in SaveData they match no
					// case and nothing is written for them.
					if (row.RowState != DataRowState.Unchanged)
                    {
						// A Deleted row exposes only its Original version, so SaveData reads
						// KEYID from that version.
						userDataTable = SaveData(userDataTable, row);
					}
								
				}
				// Only the snapshot is accepted here; systemDataTable keeps its row states, so
				// saving the same table again writes the same rows a second time.
				userDataTable.AcceptChanges();
			}
			handler = null;

			userDataTable = null;

			// This returns false when any insert, update or delete procedure reports failure.
			return !saveFailed;
		}

		/// <summary>
		/// Save the current Table Data to the Storage device
		/// </summary>
		public virtual DataTable Save(DataTable systemDataTable, string name)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			// load the current data into memory to check row state.
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(KEYNAME_PARAMETERNAME, name);
			parameter[KEYID_INDEX] = parm;

			DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYNAME, parameter, TABLE_NAME);
			DataRow [] records;

			if (systemDataTable != null)
            {
				// search Data Table for the entry
				if (systemDataTable.Columns.Contains(FIELD_KEYNAME)) 
				{
					// Only the first row with this name is saved; other rows in the table that
					// share the name are skipped.
					records = systemDataTable.Select(FIELD_KEYNAME + " = '" + EscapeFilterValue(name) + "'");

					if (records != null) 
					{
						if (records.Length > 0) 
						{
							if (records[0].RowState != DataRowState.Unchanged)
							{
								userDataTable = SaveData(userDataTable, records[0]);
							}
						}
					}
				}
			}

			handler = null;

			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Saves the change to database based on the change code.
		/// </summary>
		/// <param name="userDataTable">A DataTable object to use to save information.</param>
		/// <param name="systemDataRow">A DataRow object to use to lookup the data or save information.</param>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			DataRowState state = systemDataRow.RowState;

			// This makes one database round trip for every row saved, because Exists calls Find,
			// which runs the select-by-id procedure.
			bool exists = Exists(Convert.ToInt32(systemDataRow[FIELD_KEYID, state == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default].ToString()));

			// determine the saving method
			switch(state)  
			{
				case DataRowState.Added:
				{
					if (exists == true)
					{
						// An Added row whose id is already stored becomes an update, so saving
						// again after a failed AcceptChanges does not insert the row twice.
						userDataTable = Update(userDataTable, systemDataRow); 
					}
					else
					{
						userDataTable = Create(userDataTable, systemDataRow); 
					}
					break;
				}
				case DataRowState.Modified:
				{
					if (exists == true)
					{
						userDataTable = Update(userDataTable, systemDataRow); 
					}
					else
					{
						userDataTable = Create(userDataTable, systemDataRow); 
					}
					break;
				}
				case DataRowState.Deleted:
				{
					// A delete is sent only when the row is still in the store; a row that was
					// added and then deleted locally never reaches the database.
					if (exists == true)
					{
						userDataTable = Delete(userDataTable, systemDataRow); 
					}

					break;
				}
			}

			handler = null;

			return userDataTable;
		}

		/// <summary>
		/// Save the create change to the Storage device
		/// </summary>
		/// <param name="userDataTable">A User DataTable object to use to save information.</param>
		/// <param name="systemDataRow">A DataRow object to use to lookup the data or save information.</param>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			// The change code text is computed and passed on, but the insert parameters never use
			// it.
			String currentChangeCodeText = Enum.GetName(typeof(easyModulesConfigDAO_Handler.ChangeCode), easyModulesConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Save the create change to the Storage device
		/// </summary>
		/// <param name="userDataTable">A User DataTable object to use to save information.</param>
		/// <param name="systemDataRow">A DataRow object to use to lookup the data or save information.</param>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			// execute edit and update db with modifications recorded
			OleDbParameter[] parameter = new OleDbParameter[4];
			// The key id goes in with its original type, while the other fields are sent as
			// strings; a DBNull field becomes an empty string.
			OleDbParameter parm = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID]);
			parameter[KEYID_INDEX] = parm;

			parm = new OleDbParameter(MODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEID].ToString());
			parameter[MODULEID_INDEX] = parm;

			parm = new OleDbParameter(KEYNAME_PARAMETERNAME, systemDataRow[FIELD_KEYNAME].ToString());
			parameter[KEYNAME_INDEX] = parm;

			parm = new OleDbParameter(KEYVALUE_PARAMETERNAME, systemDataRow[FIELD_KEYVALUE].ToString());
			parameter[KEYVALUE_INDEX] = parm;

			// A failed insert is recorded so that Save can report it.
			bool isSaved = handler.ExecuteSproc(SP_INSERT, parameter, handler.UserConnectionString);
			saveFailed |= !isSaved;

			return userDataTable;
		}

		/// <summary>
		/// Save the update change to the Storage device
		/// </summary>
		/// <param name="userDataTable">A User DataTable object to use to save information.</param>
		/// <param name="systemDataRow">A DataRow object to use to lookup the data or save information.</param>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			String currentChangeCodeText = Enum.GetName(typeof(easyModulesConfigDAO_Handler.ChangeCode), easyModulesConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Save the update change to the Storage device
		/// </summary>
		/// <param name="userDataTable">A User DataTable object to use to save information.</param>
		/// <param name="systemDataRow">A DataRow object to use to lookup the data or save information.</param>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			int id = Convert.ToInt32(systemDataRow[FIELD_KEYID].ToString());

			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			// Exists is checked again even though SaveData already checked it, which adds another
			// database call for each update.
			bool exists = Exists(id);
			if (exists == false)
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// find the record BUT, get the row reference after the data was "reloaded" to insure association
				DataRow dataRow = Find(userDataTable, id);

				//check to see if data has been changed, if not then do nothing.
				bool  isChanged = false;

				if (dataRow != null) 
				{
					isChanged = IsChanged(dataRow, systemDataRow);
				}
				else 
				{
					// A row stored but missing from the snapshot, for example one inserted since
					// the snapshot was read, is treated as changed and updated.
					isChanged = true;
				}

				// The update is skipped when every compared field matches as text, CHANGECODE
				// included.
				if (isChanged)
				{
					// execut edit and update db with modifications recorded
					OleDbParameter[] parameter = new OleDbParameter[4];
					OleDbParameter parm = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID]);
					parameter[KEYID_INDEX] = parm;

					parm = new OleDbParameter(MODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEID].ToString());
					parameter[MODULEID_INDEX] = parm;

					parm = new OleDbParameter(KEYNAME_PARAMETERNAME, systemDataRow[FIELD_KEYNAME].ToString());
					parameter[KEYNAME_INDEX] = parm;

					parm = new OleDbParameter(KEYVALUE_PARAMETERNAME, systemDataRow[FIELD_KEYVALUE].ToString());
					parameter[KEYVALUE_INDEX] = parm;

					bool isSaved = handler.ExecuteSproc(SP_UPDATE, parameter, handler.UserConnectionString);
					saveFailed |= !isSaved;
				}
			}

			handler = null;

			return userDataTable;
		}

		/// <summary>
		/// Save the delete change to the Storage device
		/// </summary>
		/// <param name="userDataTable">A User DataTable object to use to save information.</param>
		/// <param name="systemDataRow">A DataRow object to use to lookup the data or save information.</param>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			String currentChangeCodeText = Enum.GetName(typeof(easyModulesConfigDAO_Handler.ChangeCode), easyModulesConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

			int id = Convert.ToInt32(systemDataRow[FIELD_KEYID, DataRowVersion.Original].ToString());

			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			// execut delete and update db with modifications recorded
			OleDbParameter[] parameter = new OleDbParameter[1];
			// Only the key id is passed to the delete procedure; the other columns don't affect
			// which row is deleted.
			OleDbParameter parm = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID, DataRowVersion.Original]);
			parameter[KEYID_INDEX] = parm;

			bool isSaved = handler.ExecuteSproc(SP_DELETE, parameter, handler.UserConnectionString);
			saveFailed |= !isSaved;

			handler = null;

			return userDataTable;
		}

		/// <summary>
		/// Returns a row based on the key id from the database
		/// </summary>
		/// <param name="id">The unique key id to return.</param>
		/// <returns>DataRow if record exists, otherwise null if the record does not exist.</returns>
		public virtual DataRow Find(int id)
		{
			// local variables
			DataRow dataRow = null;
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(KEYID_PARAMETERNAME, id);
			parameter[KEYID_INDEX] = parm;

			DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
			DataRow [] records;

			// search Data Table for the entry
			if (userDataTable != null)
			{
				if (userDataTable.Columns.Contains(FIELD_KEYID))
				{
					// The id is put directly into the filter as an integer literal; unlike the
					// key-name filters, it needs no quote escaping.
					records = userDataTable.Select(FIELD_KEYID + " = " + id);
					if (records != null)
					{
						if (records.Length > 0)
						{
							dataRow = records[0];
						}
					}
				}
			}

			handler = null;

			return dataRow;
		}

		/// <summary>
		/// Returns a row based on the key id from a specific DataTable
		/// </summary>
		/// <param name="userDataTable">A DataTable object to use to lookup the data.</param>
		/// <param name="id">The unique key ID to return.</param>
		/// <returns>A DataRow object</returns>
		public virtual DataRow Find(DataTable userDataTable, int id)
		{
			DataRow dataRow = null;
			// A null table throws here; the database-backed Find checks for null first, but this
			// overload does not.
			DataRow [] records = userDataTable.Select(FIELD_KEYID + " = "+ id);
			if (records != null)
			{
				if (records.Length > 0)
				{
					dataRow = records[0];
				}
			}

			return dataRow;
		}

		/// <summary>
		/// Returns a row based on the key name from the database
		/// </summary>
		/// <param name="name">The unique key name to return.</param>
		/// <returns>DataRow if record exists, otherwise null if the record does not exist.</returns>
		public virtual DataRow Find(string name)
		{
			// local variables
			DataRow dataRow = null;
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(KEYNAME_PARAMETERNAME, name);
			parameter[KEYID_INDEX] = parm;

			DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYNAME, parameter, TABLE_NAME);
			DataRow [] records;

			// search Data Table for the entry
			if (userDataTable.Columns.Contains(FIELD_KEYNAME)) 
			{
				records = userDataTable.Select(FIELD_KEYNAME + " = '" + EscapeFilterValue(name) + "'");
				if (records != null)
				{
					if (records.Length > 0)
					{
						dataRow = records[0];
					}
				}
			}
			
			handler = null;

			return dataRow;
		}

		/// <summary>
		/// Confirms if the preference with the key id already exists
		/// </summary>
		/// <param name="id">The unique key id to check.</param>
		/// <returns>True if the preference already exists, otherwise false</returns>
		public virtual bool Exists(int id)
		{
			bool exists = false;

			DataRow row = Find(id);
			if (row != null)
			{
				exists = true;
			}

			return exists;
		}
	
		/// <summary>
		/// Confirms if the preference with the name already exists
		/// </summary>
		/// <param name="name">The unique key Name to check.</param>
		/// <returns>True if the preference already exists, otherwise false</returns>
		public virtual bool Exists(string name)
		{
			bool exists = false;

			DataRow row = Find(name);
			if (row != null)
			{
				exists = true;
			}

			return exists;
		}
	
		/// <summary>
		/// Checks if System and User DataRows are different
		/// </summary>
		/// <param name="userDataRow">The User DataRow to check.</param>
		/// <param name="systemDataRow">The System DataRow to check.</param>
		/// <returns>True if any field differs between the user and system datarow, otherwise false.</returns>
		public virtual bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool changed = false;

			if (userDataRow != null
				&& systemDataRow != null) 
			{
				// Comparing as text means that 5 and "5" count as equal and that DBNull matches an
				// empty string.
				if (userDataRow[FIELD_KEYID].ToString() != systemDataRow[FIELD_KEYID].ToString()
					|| userDataRow[FIELD_MODULEID].ToString() != systemDataRow[FIELD_MODULEID].ToString()
					|| userDataRow[FIELD_KEYNAME].ToString() != systemDataRow[FIELD_KEYNAME].ToString()
					|| userDataRow[FIELD_KEYVALUE].ToString() != systemDataRow[FIELD_KEYVALUE].ToString()
					|| userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
				{
					changed = true;
				}
			}
			

			return changed;
		}

		/// <summary>
		/// Returns the next available ID based the next available number is the table.
		/// </summary>
		/// <returns>The next available ID based the next available number is the table.</returns>
		public virtual int GetNextID()
		{
			easyModulesConfigDAO_Handler handler = new easyModulesConfigDAO_Handler();

			// The previous nextID is passed to the handler, so one UserPreferences instance keeps
			// its count across calls within its lifetime.
			nextID = handler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_KEYID);

			handler = null;
			return nextID;
		}

		/// <summary>
		/// Informs/Sets the system of the next ID to use
		/// </summary>
		/// <param name="nextid">The nextid to inform the system.</param>
		/// <returns>The next available ID based the next available number is the table.</returns>
		public virtual int GetNextID(int nextid)
		{
			// The given value becomes the seed for the lookup that follows; the handler's result
			// may replace it.
			nextID = nextid;

			// this will look to see what the nextid is, if this number is for some
			// reason the last or higher it will update the nextid, otherwise, it
			// will leave the number as is.
			nextID = GetNextID();

			return nextID;
		}

		/// <summary>
		/// Doubles single quotes so the value can be used inside a quoted filter expression.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			// Example: "a'b" becomes "a''b", so the filter reads KEYNAME = 'a''b'.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
