/*
 * Wraps the data-access layer for website configuration and merges per-user changes into system
 * data. Reads and commands go to `DALController.DALManager`, and registry lookups go to
 * `DALController.RegistryManager`; each call builds a fresh instance and then drops its reference.
 * The usual flow is to load a system table with `GetSystemDataTable` and a user table with
 * `GetUserDataTable`. `LoadUserData` then passes each user row to `SetUserData`, and that row's
 * CHANGECODE adds a row, overwrites one, or flags one as deleted. There are also helpers for
 * boolean/string conversion, writing to read-only columns, and ID allocation.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
	public class easyWebsitesConfigDAO_Handler
	{
        /// <summary>
        /// Values are matched by name against the text in the CHANGECODE column; `UNKNOWN` is used
        /// when that text is blank.
        /// </summary>
        public enum ChangeCode { ADD, CHANGE, DELETE, UNKNOWN };

        private string systemConnectionString;
        private string userConnectionString;

        /// <summary>
        /// Public SQL keyword and punctuation fragments for building script text, which is then
        /// passed to `GetSystemDataTable`, `GetUserDataTable` or `ExecuteScript`.
        /// </summary>
        public readonly string SQLSCRIPT_SELECT = "SELECT ";
        public readonly string SQLSCRIPT_CREATE = "INSERT INTO ";
        public readonly string SQLSCRIPT_VALUES = "VALUES ";
        public readonly string SQLSCRIPT_UPDATE = "UPDATE ";
        public readonly string SQLSCRIPT_SET = "SET ";
        public readonly string SQLSCRIPT_DELETE = "DELETE FROM ";
        public readonly string SQLSCRIPT_FROM = " FROM ";
        public readonly string SQLSCRIPT_WHERE = " WHERE ";
        public readonly string SQLSCRIPT_INNERJOIN = " INNER JOIN ";
        public readonly string SQLSCRIPT_ON = " ON ";
        public readonly string SQLSCRIPT_AS = " AS ";
        public readonly string SQLSCRIPT_TABLEDELIMITER = ".";
        public readonly string SQLSCRIPT_FIELDDELIMITER = ", ";
        public readonly string SQLSCRIPT_LEFT_BRACKET = "[";
        public readonly string SQLSCRIPT_RIGHT_BRACKET = "]";
        public readonly string SQLSCRIPT_LEFT_PARENTHESIS = "(";
        public readonly string SQLSCRIPT_RIGHT_PARENTHESIS = ")";
        public readonly string SQLSCRIPT_LESSTHANOREQUALTO = " <= ";
        public readonly string SQLSCRIPT_GREATERTHANOREQUALTO = " >= ";
        public readonly string SQLSCRIPT_EQUALS = " = ";
        public readonly string SQLSCRIPT_END = ";";

        /// <summary>
        /// Name of the column in user rows that `SetUserData` reads to decide whether a row is
        /// added, changed or deleted.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        
        /// <summary>
        /// The empty string means "not yet fetched"; the `ProgramDirectory` getter refills the
        /// field only while it holds "".
        /// </summary>
        private string programDirectory = "";
        private string userDataDirectory = "";


		public easyWebsitesConfigDAO_Handler()
		{}

        public string SystemConnectionString
        {
            // Every read fetches the value again from a new `DALManager` and stores it in the
            // field, so a value assigned through the setter lasts only until the next read.
            get 
            {
                DALController.DALManager DALmanager = new DALController.DALManager();
                this.systemConnectionString = DALmanager.SystemConnectionString;
                DALmanager = null;
                
                return systemConnectionString; 
            }
            set 
            { 
                this.systemConnectionString = value; 
            }
        }

        public string UserConnectionString
        {
            // Same fetch-on-every-read pattern as `SystemConnectionString`.
            get 
            {
                DALController.DALManager DALmanager = new DALController.DALManager();
                this.userConnectionString = DALmanager.UserConnectionString;
                DALmanager = null;
                
                return userConnectionString; 
            }
            set 
            { 
                this.userConnectionString = value; 
            }
        }

        public string ProgramDirectory
        {
            // Caches after the first fetch, unlike the other properties; assigning "" through the
            // setter makes the next read fetch from `DALManager` again.
            get 
            {
                if (programDirectory == "")
                {
                    DALController.DALManager dalManager = new DALController.DALManager();
                    programDirectory = dalManager.Directory_Program;
                    dalManager = null;
                    
                    return programDirectory;
                }
                else
                    return programDirectory; 
            }
            set 
            { 
                this.programDirectory = value; 
            }
        }

        public string UserDataDirectory
        {
            // Fetched again on every read, the same as the connection string properties.
            get 
            {
                DALController.DALManager dalManager = new DALController.DALManager();
                this.userDataDirectory = dalManager.Directory_UserData;
                dalManager = null;
                
                return userDataDirectory; 
            }
            set 
            { 
                this.userDataDirectory = value; 
            }
        }

        /// <summary>
        /// Accepts "true", "false", "1" and "0", ignoring case, so "TRUE" gives true; any other
        /// text, such as "yes" or "", gives false.
        /// </summary>
        public bool ConvertStringToBoolean(string booleanString)
        {
            bool convertedBooleanValue = false;

            // A null argument passes this check and then reaches `ToLower`, so callers must pass a
            // non-null string.
            if (booleanString != "")
            {
                if (booleanString.ToLower() == "true")
                {
                    convertedBooleanValue = true;
                }
                else if (booleanString.ToLower() == "false")
                {
                    convertedBooleanValue = false;
                }
                else if (booleanString.ToLower() == "1")
                {
                    convertedBooleanValue = true;
                }
                else if (booleanString.ToLower() == "0")
                {
                    convertedBooleanValue = false;
                }
            }
            
            return convertedBooleanValue;
        }

        /// <summary>
        /// Produces lowercase "true" or "false", which `ConvertStringToBoolean` reads back to the
        /// same value.
        /// </summary>
        public string ConvertBooleanToString(bool boolean)
        {
            string convertedBooleanValue = "false";

            if (boolean == true)
            {
                convertedBooleanValue = "true";
            }
            else if (boolean == false)
            {
                convertedBooleanValue = "false";
            }

            return convertedBooleanValue;
        }


        /// <summary>
        /// Runs a SQL script against the system database through `DALManager`; `tableName` names
        /// the returned table.
        /// </summary>
        public DataTable GetSystemDataTable(string sqlScript, string tableName)
        {
            DataTable dataTable = null;
            DALController.DALManager DALmanager = new DALController.DALManager();
            dataTable = DALmanager.GetSystemDataTable(sqlScript, tableName);
            DALmanager = null;
            
            return dataTable;
        }

        /// <summary>
        /// Stored-procedure form: `sprocName` and its parameters go to `DALManager` in place of
        /// script text.
        /// </summary>
        public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;
            DALController.DALManager DALmanager = new DALController.DALManager();
            dataTable = DALmanager.GetSystemDataTable(sprocName, parameters, tableName);
            DALmanager = null;

            return dataTable;
        }

        /// <summary>
        /// Same as `GetSystemDataTable`, but uses the user-data side of `DALManager`.
        /// </summary>
        public DataTable GetUserDataTable(string sqlScript, string tableName)
        {
            DataTable dataTable = null;
            DALController.DALManager DALmanager = new DALController.DALManager();
            dataTable = DALmanager.GetUserDataTable(sqlScript, tableName);
            DALmanager = null;
            
            return dataTable;
        }

        public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;
            DALController.DALManager DALmanager = new DALController.DALManager();
            dataTable = DALmanager.GetUserDataTable(sprocName, parameters, tableName);
            DALmanager = null;

            return dataTable;
        }

        /// <summary>
        /// Applies every user row to the system table in row order, so a later row for the same ID
        /// acts after an earlier one. A null user table returns the system table unchanged.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName)
        {
            if (userDataTable != null)
            {
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    // `SetUserData` returns the same table instance it was given, modified in
                    // place; the reassignment only carries that reference forward.
                    systemDataTable = this.SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Applies only the user rows whose ID column equals `id`.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, int id)
        {
            if (userDataTable != null)
            {
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    // The ID cell is parsed from its string form, so every user row must hold an
                    // integer there; a `DBNull` cell becomes "" and fails to parse.
                    int tempID = Convert.ToInt32(userDataRow[idFieldName].ToString());

                    if (tempID == id)
                    {
                        systemDataTable = this.SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Applies only the user rows whose name column exactly equals `name`, comparing
        /// case-sensitively.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string nameFieldName, string isDeletedFieldName, string name)
        {
            if (userDataTable != null)
            {
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    string tempName = userDataRow[nameFieldName].ToString();

                    // Rows are still applied by ID inside `SetUserData`, even though they are
                    // selected here by name.
                    if (tempName == name)
                    {
                        systemDataTable = this.SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Applies one user row according to its CHANGECODE. ADD appends a copy of the row, CHANGE
        /// overwrites the system row with the same ID, and DELETE sets that row's deleted flag.
        /// UNKNOWN, a blank code or a null row leaves the table as it was.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName)
        {
            DataRow dataRow = null;

            ChangeCode changeCode = ChangeCode.UNKNOWN;
            if (userDataRow != null)
            {
                // A non-null user row must have a CHANGECODE column; whitespace-only text counts
                // as blank.
                if (!String.IsNullOrEmpty(userDataRow[this.FIELD_CHANGECODE].ToString().Trim()))
                {
                    // Text that names no `ChangeCode` member makes `Enum.Parse` throw, and the
                    // match is case-sensitive, so "add" fails while "ADD" works.
                    changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[this.FIELD_CHANGECODE].ToString());
                }
            }

            switch (changeCode)
            {
                case ChangeCode.ADD:
                    if (systemDataTable != null)
                    {
                        DataRow newDataRow = systemDataTable.NewRow();

                        // Copies by column position rather than by name, so the user table's first
                        // columns must line up with the system table's, and it needs at least as
                        // many columns.
                        for (int columnIndex = 0; columnIndex < systemDataTable.Columns.Count; columnIndex++)
                        {
                            if (userDataRow != null)
                            {
                                newDataRow[columnIndex] = userDataRow[columnIndex];
                            }
                        }

                        systemDataTable.Rows.Add(newDataRow);
                    }
                    break;
                case ChangeCode.CHANGE:
                    if (userDataRow != null)
                    {
                        // Finds only the first system row with the matching ID; if none exists,
                        // the change is silently skipped.
                        dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));

                        if (dataRow != null)
                        {
                            for (int index = 0; index < dataRow.Table.Columns.Count; index++)
                            {
                                dataRow[index] = userDataRow[index];
                            }
                        }
                    }
                    break;
                case ChangeCode.DELETE:
                    if (userDataRow != null)
                    {
                        dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                        
                        if (dataRow != null)
                        {
                            // The row is flagged rather than removed, so it stays in the table and
                            // later lookups by ID still find it.
                            dataRow[isDeletedFieldName] = true;
                        }
                    }
                    break;
            }

            // The table passed in is returned after being modified in place; a null table with
            // code ADD comes back as null with nothing added.
            return systemDataTable;
        }

        /// <summary>
        /// Returns the first row whose ID column matches, or null when the table is null or nothing
        /// matches.
        /// </summary>
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
        {
            DataRow dataRow = null;

            if (dataTable != null)
            {
                // Builds a `DataTable.Select` filter; for example, idFieldName "FileTypeID" with
                // id 7 gives `FileTypeID = '7'`.
                DataRow[] dataRowArray = dataTable.Select(idFieldName + " = '" + id + "'");

                if (dataRowArray != null)
                {
                    if (dataRowArray.Length > 0)
                    {
                        dataRow = dataRowArray[0];
                    }
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Passes the script and the explicit connection string to `DALManager.ExecuteScript` and
        /// returns its success flag.
        /// </summary>
        public bool ExecuteScript(string sqlScript, string connectionString)
        {
            bool result = false;
            DALController.DALManager DALmanager = new DALController.DALManager();
            result = DALmanager.ExecuteScript(sqlScript, connectionString);
            DALmanager = null;

            return result;
        }

        /// <summary>
        /// Calls the same `DALManager.ExecuteScript` as `ExecuteScript`, so the two methods behave
        /// identically.
        /// </summary>
        public bool ExecuteNonQueryScript(string sqlScript, string connectionString)
        {
            bool result = false;
            DALController.DALManager DALmanager = new DALController.DALManager();
            result = DALmanager.ExecuteScript(sqlScript, connectionString);
            DALmanager = null;

            return result;
        }

        public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
        {
            bool result = false;
            DALController.DALManager DALmanager = new DALController.DALManager();
            result = DALmanager.ExecuteSproc(sprocName, parameters, connectionString);
            DALmanager = null;

            return result;
        }

        /// <summary>
        /// Writes a value even into a read-only column by clearing the column's `ReadOnly` flag for
        /// the assignment and then restoring it.
        /// </summary>
        public bool SetField(DataTable dataTable, DataRow dataRow, string fieldName, object value)
        {
            bool setFieldFlag;

            if (dataTable != null)
            {
                if (dataTable.Columns[fieldName] != null)
                {
                    // Saves the column's original setting so that a column which was writable
                    // stays writable afterwards.
                    setFieldFlag = dataTable.Columns[fieldName].ReadOnly;
                    dataTable.Columns[fieldName].ReadOnly = false;

                    if (dataRow != null)
                    {
                        dataRow[fieldName] = value;
                    }

                    dataTable.Columns[fieldName].ReadOnly = setFieldFlag;
                }
            }

			// The result is true even when the table, column or row is null or missing, so it does
			// not show whether anything was written.
			return true;
        }

        /// <summary>
        /// Returns whatever `RegistryManager.getKey` gives.
        /// </summary>
        public string getKey()
        {
            string result = "";

            DALController.RegistryManager registryManager = new DALController.RegistryManager();
            result = registryManager.getKey();
            registryManager = null;
            
            return result;
        }

        /// <summary>
        /// Reads the named value through `RegistryManager`.
        /// </summary>
        public string GetRegistryKeyValue(string valuename)
        {
            string result = "";

            DALController.RegistryManager registryManager = new DALController.RegistryManager();
            result = registryManager.GetRegistryKeyValue(valuename);
            registryManager = null;
            
            return result;
        }

        /// <summary>
        /// Hands out IDs from a caller-held counter. A `nextID` of 0 triggers a lookup of the
        /// current maximum; any other value is simply incremented, for example 500013 becomes
        /// 500014. The method keeps no state of its own, so the caller must store the returned ID
        /// and pass it back on the next call.
        /// </summary>
        public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
        {
            string fieldMaxID = "MAXID";

            // Call for the next id as there are none available in the cache:
            if (nextID == 0)
            {
                int maxID = 0;

                // The max-ID stored procedure is called with no parameters and must return a
                // column named MAXID.
                DataTable maxIDTable = this.GetUserDataTable(maxIDSprocName, null, tableName);
                if (maxIDTable != null)
                {
                    if (maxIDTable.Rows.Count > 0)
                    {
                        // An empty result or a `DBNull` maximum leaves `maxID` at 0.
                        if (!System.DBNull.Value.Equals(maxIDTable.Rows[0][fieldMaxID]))
                        {
                            maxID = Convert.ToInt32(maxIDTable.Rows[0][fieldMaxID]);
                        }
                    }
                }

                // Any maximum below 500000 is raised by 500000, so a max of 0 yields 500001 and a
                // max of 12 yields 500013, while a max of 500010 yields 500011 unchanged.
                if (maxID < 500000)
                {
                    maxID = maxID + 500000;
                }

                nextID = maxID + 1;

                maxIDTable = null;
            }
            else
            {
                // Get the next ID due to having available id's:
                nextID++;
            }

            return nextID;
        }

	}
}
