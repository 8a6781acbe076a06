/*
 * Reads and writes PREFERENCE rows in the user database, passing stored procedure names and
 * positional OLE DB parameters to easyWebsitesConfigDAO_Handler. Save fetches the stored rows once
 * as a baseline and then walks the caller's rows that have pending changes. For each one, SaveData
 * checks by database query whether its KEYID is already stored and sends it to Create, Update or
 * Delete. Update compares the row against the baseline before writing. Find(int), Find(string) and
 * both Exists methods query the database on every call and never read currentDataTable. Only the
 * two keyed Load overloads set currentDataTable. GetNextID keeps the last issued ID in nextID
 * between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
	/// <summary>
	/// Reads and writes PREFERENCE rows in the user database through stored procedures.
	/// currentDataTable holds the last table loaded by ID or by name.
	/// </summary>
	public class UserPreferences
	{
        /// <summary>
        /// Assigned as the TableName of every table the keyed loads return, and passed to the
        /// handler with each fetch and with the MAXID lookup.
        /// </summary>
        public readonly string TABLE_NAME = "PREFERENCE";
        public readonly string PLURAL_TABLE_NAME = "PREFERENCES";
        
        /// <summary>
        /// Column names in the DataTables, read through the DataRow indexer. A row lacking MODULEID
        /// or CHANGECODE makes Create, Update or IsChanged throw.
        /// </summary>
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Stored procedure names. Each SELECT takes a single parameter in slot 0, INSERT and
        /// UPDATE take all four fields, and DELETE takes only the ID.
        /// </summary>
        public readonly string SP_SELECT = "PREFERENCE_SELECT";
        public readonly string SP_SELECT_ALL = "PREFERENCE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "PREFERENCE_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "PREFERENCE_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "PREFERENCE_SELECT_MAXID";
        public readonly string SP_INSERT = "PREFERENCE_INSERT";
        public readonly string SP_UPDATE = "PREFERENCE_UPDATE";
        public readonly string SP_DELETE = "PREFERENCE_DELETE";

        /// <summary>
        /// Positions in the OLE DB parameter arrays. OLE DB binds by position rather than by name,
        /// so this order (ID, module, name, value) must match the INSERT and UPDATE procedures'
        /// argument order.
        /// </summary>
        public readonly int KEYID_INDEX = 0;
        public readonly int MODULEID_INDEX = 1;
        public readonly int KEYNAME_INDEX = 2;
        public readonly int KEYVALUE_INDEX = 3;

        /// <summary>
        /// Names given to the OleDbParameter objects. With positional binding, the index constants
        /// above decide which procedure argument each value fills.
        /// </summary>
        public readonly string KEYID_PARAMETERNAME = "@KeyID";
        public readonly string MODULEID_PARAMETERNAME = "@ModuleID";
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";
        
		/// <summary>
		/// Set only by Load(DataTable, int) and Load(DataTable, string), and only when their fetch
		/// returns a table. Load(DataTable) and every Find leave it untouched.
		/// </summary>
		public DataTable currentDataTable;
		/// <summary>
		/// Cached last issued ID; 0 makes the next GetNextID query the database for the maximum.
		/// </summary>
		int nextID = 0;

		public UserPreferences()
		{}

        /// <summary>
        /// Fetches all user rows but does not merge them, and returns systemDataTable unchanged.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();
            DataTable userDataTable = DAOhandler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);

            DAOhandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter1 = new OleDbParameter(this.KEYID_PARAMETERNAME, id);
            // Each stored procedure receives a one-element array, so the single parameter always
            // goes in slot 0 (KEYID_INDEX), even when it is the name.
            parameters[this.KEYID_INDEX] = parameter1;

            // The handler receives TABLE_NAME along with the procedure and its parameters.
            DataTable userDataTable = DAOhandler.GetUserDataTable(this.SP_SELECT, parameters, this.TABLE_NAME);

            // On a null fetch, null is returned and currentDataTable keeps the table it held
            // before.
            if (userDataTable != null)
            {
                userDataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = userDataTable;
                // Marks the loaded rows Unchanged, so only later edits are seen as pending changes
                // by Save.
                this.currentDataTable.AcceptChanges();
            }
            
            DAOhandler = null;

            return userDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The name is formatted with FormatStringForSave, as Create and Update do before
            // storing, so the lookup compares against the stored form.
            OleDbParameter parameter1 = new OleDbParameter(this.KEYNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(name));
            parameters[this.KEYID_INDEX] = parameter1;

            DataTable userDataTable = DAOhandler.GetUserDataTable(this.SP_SELECT_BYNAME, parameters, this.TABLE_NAME);

            if (userDataTable != null)
            {
                userDataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = userDataTable;
                this.currentDataTable.AcceptChanges();
            }
            
            DAOhandler = null;
            formatFunctions = null;

            return userDataTable;
        }

        /// <summary>
        /// Writes back every system row whose state is not Unchanged. It always returns true,
        /// whatever the stored procedures report. A null user table throws on AcceptChanges.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();

            // This full stored table is the baseline. SaveData hands it on to Update, which uses
            // it to decide whether a write is needed.
            DataTable userDataTable = DAOhandler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Only rows edited since the caller's last AcceptChanges are written. The
                    // caller's row states are never accepted here, so calling Save again resends
                    // the same rows.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        userDataTable = this.SaveData(userDataTable, systemDataRow);
                    }
                }

                // Only the baseline copy is accepted. It is discarded right after, so this has no
                // effect on the caller's table.
                userDataTable.AcceptChanges();
            }

            DAOhandler = null;
            userDataTable = null;

            return true;
        }

        public DataTable Save(DataTable systemDataTable, string name)
        {
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter1 = new OleDbParameter(this.KEYNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(name));
            parameters[this.KEYID_INDEX] = parameter1;

            // Here the baseline holds only the stored rows with this name, so Update can find a
            // comparison row only when the ID belongs to that name.
            DataTable userDataTable = DAOhandler.GetUserDataTable(this.SP_SELECT_BYNAME, parameters, this.TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_KEYNAME))
                {
                    // Single quotes are doubled so that a name such as O'Neil stays one string
                    // literal inside the Select filter.
                    string escapedName = (name != null) ? name.Replace("'", "''") : name;
                    // When name is null, escapedName is null and concatenation treats it as empty,
                    // so the filter becomes KEYNAME = '' and matches rows whose name is empty.
                    DataRow[] dataRowArray = systemDataTable.Select(this.FIELD_KEYNAME + " = '" + escapedName + "'");

                    if (dataRowArray != null)
                    {
                        if (dataRowArray.Length > 0)
                        {
                            // Only the first row with that name is considered, and only when it
                            // has pending changes.
                            if (dataRowArray[0].RowState != DataRowState.Unchanged)
                            {
                                userDataTable = this.SaveData(userDataTable, dataRowArray[0]);
                            }
                        }
                    }
                }
            }

            DAOhandler = null;
            userDataTable = null;

            // The caller's table is returned as passed in, with its row states unchanged.
            return systemDataTable;
        }

        /// <summary>
        /// Added and Modified both update when the ID already exists in the user database and
        /// insert otherwise; Deleted issues a delete only for existing IDs. KEYID of a Deleted row
        /// is read from its original values, since its current values cannot be read.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();

            // The state is read once, because the KEYID lookup below and the switch must agree on
            // it.
            DataRowState currentDataRowState = systemDataRow.RowState;

            // KEYID must convert to an integer or this throws. For example, KEYID "12" becomes 12,
            // and Exists then runs PREFERENCE_SELECT with @KeyID 12 against the database.
            bool exists = this.Exists(Convert.ToInt32(systemDataRow[this.FIELD_KEYID, currentDataRowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default].ToString()));

            switch (currentDataRowState)
            {
                // An Added row whose ID is already stored goes to Update, so the stored row is
                // rewritten instead of a second insert being attempted.
                case DataRowState.Added:
                    if (exists == true)
                    {
                        userDataTable = this.Update(userDataTable, systemDataRow);
                    }
                    else
                    {
                        userDataTable = this.Create(userDataTable, systemDataRow);
                    }
                    break;
                case DataRowState.Modified:
                    if (exists == true)
                    {
                        userDataTable = this.Update(userDataTable, systemDataRow);
                    }
                    else
                    {
                        userDataTable = this.Create(userDataTable, systemDataRow);
                    }
                    break;
                // A Deleted row whose ID is not stored sends nothing. Unchanged and Detached rows
                // match no case and are skipped.
                case DataRowState.Deleted:
                    if (exists == true)
                    {
                        userDataTable = this.Delete(userDataTable, systemDataRow);
                    }
                    break;
            }

            DAOhandler = null;

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // The enum name is upper-cased, giving ADD. The three-argument overload receives it
            // but does not send it.
            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesConfigDAO_Handler.ChangeCode), easyWebsitesConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// currentChangeCodeText is not sent: the insert procedure receives only the four field
        /// values, whose order matches the *_INDEX constants.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // Slots are filled through the index constants, so the array order matches the INSERT
            // procedure's argument order.
            OleDbParameter[] parameters = new OleDbParameter[4];

            // The ID comes from the caller's row as-is and is not generated here. GetNextID is
            // where new IDs are handed out.
            OleDbParameter parameter1 = new OleDbParameter(this.KEYID_PARAMETERNAME, systemDataRow[this.FIELD_KEYID]);
            parameters[this.KEYID_INDEX] = parameter1;
            // MODULEID is sent as its plain string form, without the FormatStringForSave step
            // applied to the name and value.
            OleDbParameter parameter2 = new OleDbParameter(this.MODULEID_PARAMETERNAME, systemDataRow[this.FIELD_MODULEID].ToString());
            parameters[this.MODULEID_INDEX] = parameter2;
            OleDbParameter parameter3 = new OleDbParameter(this.KEYNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_KEYNAME].ToString()));
            parameters[this.KEYNAME_INDEX] = parameter3;
            OleDbParameter parameter4 = new OleDbParameter(this.KEYVALUE_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_KEYVALUE].ToString()));
            parameters[this.KEYVALUE_INDEX] = parameter4;

            bool insertResult = DAOhandler.ExecuteSproc(this.SP_INSERT, parameters, DAOhandler.UserConnectionString);

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesConfigDAO_Handler.ChangeCode), easyWebsitesConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Sends an update only when the stored row differs from the system row, or when it cannot
        /// be found in userDataTable; if the ID is not in the database it inserts instead.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Read from the current version, so this is reached only for Added or Modified rows,
            // and KEYID must parse as an integer.
            int id = Convert.ToInt32(systemDataRow[this.FIELD_KEYID].ToString());
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // This repeats the database query SaveData made. Each Added or Modified row therefore
            // costs two PREFERENCE_SELECT calls before any write.
            bool exists = this.Exists(id);

            if (exists == false)
            {
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Searches the baseline Save passed in. In Save(DataTable, string) that baseline
                // holds only one name, so a row stored under another name is not found there.
                DataRow dsRow = this.Find(userDataTable, id);

                bool updated = false;

                if (dsRow != null)
                {
                    // IsChanged compares all five fields by their string forms. An unchanged row
                    // sends no UPDATE.
                    updated = this.IsChanged(dsRow, systemDataRow);
                }
                else
                {
                    // With no baseline row there is nothing to compare against, so the update is
                    // always sent.
                    updated = true;
                }

                if (updated == true)
                {
                    // Same four values, formatting and order as Create, so INSERT and UPDATE
                    // receive identical argument lists.
                    OleDbParameter[] parameters = new OleDbParameter[4];

                    OleDbParameter parameter1 = new OleDbParameter(this.KEYID_PARAMETERNAME, systemDataRow[this.FIELD_KEYID]);
                    parameters[this.KEYID_INDEX] = parameter1;
                    OleDbParameter parameter2 = new OleDbParameter(this.MODULEID_PARAMETERNAME, systemDataRow[this.FIELD_MODULEID].ToString());
                    parameters[this.MODULEID_INDEX] = parameter2;
                    OleDbParameter parameter3 = new OleDbParameter(this.KEYNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_KEYNAME].ToString()));
                    parameters[this.KEYNAME_INDEX] = parameter3;
                    OleDbParameter parameter4 = new OleDbParameter(this.KEYVALUE_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_KEYVALUE].ToString()));
                    parameters[this.KEYVALUE_INDEX] = parameter4;

                    bool updateResult = DAOhandler.ExecuteSproc(this.SP_UPDATE, parameters, DAOhandler.UserConnectionString);
                }
            }

            DAOhandler = null;
            formatFunctions = null;

            return userDataTable;
        }

        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesConfigDAO_Handler.ChangeCode), easyWebsitesConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // Delete is reached only from the Deleted case of SaveData. A Deleted row always keeps
            // an Original version, and its current values cannot be read.
            int id = Convert.ToInt32(systemDataRow[this.FIELD_KEYID, DataRowVersion.Original].ToString());
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            // The raw Original value is sent; the integer conversion above only has to succeed.
            OleDbParameter parameter1 = new OleDbParameter(this.KEYID_PARAMETERNAME, systemDataRow[this.FIELD_KEYID, DataRowVersion.Original]);
            parameters[this.KEYID_INDEX] = parameter1;

            bool deleteResult = DAOhandler.ExecuteSproc(this.SP_DELETE, parameters, DAOhandler.UserConnectionString);

            DAOhandler = null;

            return userDataTable;
        }

        #region Data Access Methods

        /// <summary>
        /// Always queries the database by ID. A row is returned when the query result has rows
        /// and a KEYID column; otherwise the result is null.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter parameter1 = new OleDbParameter(this.KEYID_PARAMETERNAME, id);
            parameters[this.KEYID_INDEX] = parameter1;

            // Each call makes a fresh database query, and currentDataTable is neither read nor
            // updated.
            DataTable userDataTable = DAOhandler.GetUserDataTable(this.SP_SELECT, parameters, this.TABLE_NAME);

            if (userDataTable != null)
            {
                if (userDataTable.Rows.Count > 0)
                {
                    if (userDataTable.Columns.Contains(this.FIELD_KEYID))
                    {
                        // The ID is an integer, so the filter needs no quoting. For example, id 7
                        // gives KEYID = 7.
                        DataRow[] dataRowArray = userDataTable.Select(this.FIELD_KEYID + " = " + id);
                        if (dataRowArray != null)
                        {
                            if (dataRowArray.Length > 0)
                            {
                                dataRow = dataRowArray[0];
                            }
                        }
                    }
                }
            }

            DAOhandler = null;

            return dataRow;
        }

        /// <summary>
        /// Searches in memory only; a null table throws.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow dataRow = null;
            
            // Only the table passed in is searched; nothing is loaded from the database.
            DataRow[] dataRowArray = userDataTable.Select(this.FIELD_KEYID + " = " + id);
            if (dataRowArray != null)
            {
                if (dataRowArray.Length > 0)
                {
                    dataRow = dataRowArray[0];
                }
            }
            
            return dataRow;
        }

        public DataRow Find(string name)
        {
            DataRow dataRow = null;
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];

            // The query parameter carries the formatted name without quote doubling, because
            // parameters need no escaping.
            OleDbParameter parameter1 = new OleDbParameter(this.KEYNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(name));
            parameters[this.KEYID_INDEX] = parameter1;

            DataTable userDataTable = DAOhandler.GetUserDataTable(this.SP_SELECT_BYNAME, parameters, this.TABLE_NAME);

            // A null result from the name query throws here.
            if (userDataTable.Columns.Contains(this.FIELD_KEYNAME))
            {
                // If the query result lacks a KEYNAME column, no row is returned.
                string singlequote = "'";
                
                // Quote doubling must come before the Select filter, because an unescaped quote
                // would end the literal early.
                if (name.Contains(singlequote))
                {
                    // For example, O'Neil becomes O''Neil. A null name throws on Contains.
                    name = name.Replace(singlequote, singlequote + singlequote);
                }

                // Quotes are doubled before FormatStringForSave is applied, so the filter value is
                // the formatted form of the escaped name.
                DataRow[] dataRowArray = userDataTable.Select(this.FIELD_KEYNAME + " = '" + formatFunctions.FormatStringForSave(name) + "'");
                if (dataRowArray != null)
                {
                    if (dataRowArray.Length > 0)
                    {
                        dataRow = dataRowArray[0];
                    }
                }
            }

            DAOhandler = null;
            formatFunctions = null;

            return dataRow;
        }

        public bool Exists(int id)
        {
            bool returnFlag = false;
            // Goes through Find(int), so every call is a database query.
            DataRow dataRow = this.Find(id);

            if (dataRow != null)
            {
                returnFlag = true;
            }

            return returnFlag;
        }

        public bool Exists(string name)
        {
            bool returnFlag = false;
            // Goes through Find(string), which queries by name and then filters the result in
            // memory.
            DataRow dataRow = this.Find(name);

            if (dataRow != null)
            {
                returnFlag = true;
            }

            return returnFlag;
        }

        /// <summary>
        /// Compares as strings, so DBNull and an empty string count as equal. CHANGECODE must be a
        /// column in both rows or the indexer throws.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool returnFlag = false;

            if ((userDataRow != null) &&
                (systemDataRow != null))
            {
                // Values are compared as strings, so an integer 5 and the text "5" count as equal.
                if ((userDataRow[this.FIELD_KEYID].ToString() != systemDataRow[this.FIELD_KEYID].ToString()) ||
                    (userDataRow[this.FIELD_MODULEID].ToString() != systemDataRow[this.FIELD_MODULEID].ToString()) ||
                    (userDataRow[this.FIELD_KEYNAME].ToString() != systemDataRow[this.FIELD_KEYNAME].ToString()) ||
                    (userDataRow[this.FIELD_KEYVALUE].ToString() != systemDataRow[this.FIELD_KEYVALUE].ToString()) ||
                    (userDataRow[this.FIELD_CHANGECODE].ToString() != systemDataRow[this.FIELD_CHANGECODE].ToString()))
                {
                    returnFlag = true;
                }
            }

            return returnFlag;
        }

        #endregion

        public int GetNextID()
        {
            easyWebsitesConfigDAO_Handler DAOhandler = new easyWebsitesConfigDAO_Handler();

            // The handler receives the last issued ID along with the MAXID procedure, table and
            // key column. Its result is stored, so the next call continues from it.
            nextID = DAOhandler.GetNextID(nextID, this.SP_SELECT_MAXID, this.TABLE_NAME, this.FIELD_KEYID);

            DAOhandler = null;
            return nextID;
        }

        /// <summary>
        /// Seeds the cache first; passing 0 forces a fresh read of the maximum ID from the
        /// database.
        /// </summary>
        public int GetNextID(int nextid)
        {
            // The caller's value replaces whatever was kept from earlier calls before the next ID
            // is computed.
            this.nextID = nextid;

            nextID = this.GetNextID();

            return nextID;
        }

	}
}
