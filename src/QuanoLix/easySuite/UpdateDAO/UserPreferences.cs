/*
 * Mirrors system preference rows into the PREFERENCE table by building SQL text and running it
 * through easySuiteUpdateDAO_Handler. Save walks the system rows and SaveData reads each row's
 * RowState. It then calls Exists, which goes through Find(int) and so queries the table by KEYID,
 * and picks Create, Update or Delete, each of which runs one INSERT, UPDATE or DELETE script. A
 * failed script clears the shared saveSucceeded flag, which Save(DataTable) resets first and
 * returns at the end. The Load overloads query but hand back the system table untouched, and
 * Find(string) looks in the caller-assigned currentDataTable rather than the database.
 */
using System;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using System.Data;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Keeps the user database's PREFERENCE table in step with the system preference table, keyed
    /// on KEYID. Unlike manufacturers, deletions remove the row outright and no change code is
    /// written.
    /// </summary>
    public class UserPreferences
    {
        /// <summary>
        /// Read only by Find(string). Nothing in this class fills it, so it stays null until a
        /// caller assigns a table.
        /// </summary>
        public DataTable currentDataTable;
        public readonly string TABLE_NAME = "PREFERENCE";
        public readonly string PLURAL_TABLE_NAME = "PREFERENCES";
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        /// <summary>
        /// Shared by Save and the write helpers. Save(DataTable) resets it to true, and any failed
        /// INSERT, UPDATE or DELETE script sets it to false. Save(DataTable, string) neither resets
        /// it nor returns it, so a failure there only shows up in a later Save(DataTable) if that
        /// call hits a failure too.
        /// </summary>
        private bool saveSucceeded = true;

        public UserPreferences()
        {
        }

        /// <summary>
        /// The user rows are read and then thrown away, so the system table is returned as it came
        /// in. The same holds for the id and name overloads.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            // The full table is read with no WHERE clause, so this call costs one unfiltered query
            // even though its rows are dropped.
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);

            scriptUtility = null;
            userDataTable = null;

            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            // The id is an int, so it is appended bare without quotes. For id 7 the query ends
            // with KEYID = 7.
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_KEYID + " = " + id;
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            scriptUtility = null;
            userDataTable = null;
            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            // The name is quoted as an SQL string literal after its single quotes are doubled. For
            // example, it's becomes it''s, so the apostrophe cannot end the literal early.
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_KEYNAME + " = '" + EscapeQuotes(name) + "'";
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            scriptUtility = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// PREFERENCE has no stored change code. An empty string is selected under the CHANGECODE
        /// alias so the result keeps the same column set as the other tables.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript;
            // The result columns come out as KEYID, MODULEID, KEYNAME, KEYVALUE and then the
            // constant CHANGECODE. Callers append a WHERE clause straight after the trailing space
            // left on FROM PREFERENCE.
            selectScript = scriptUtility.SQLSCRIPT_SELECT
                                + this.FIELD_KEYID + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + this.FIELD_MODULEID + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + this.FIELD_KEYNAME + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + this.FIELD_KEYVALUE + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + "''" + scriptUtility.SQLSCRIPT_AS + this.FIELD_CHANGECODE + " " + scriptUtility.SQLSCRIPT_FROM + this.TABLE_NAME + " ";
            scriptUtility = null;
            return selectScript;
        }

        public bool Save(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            // This unfiltered read is passed through SaveData for every row but is never changed.
            // Create, Update and Delete send their SQL straight to the database and hand the table
            // back as it came.
            DataTable userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);

            //Save Preference Records
            this.saveSucceeded = true;
            if (systemDataTable != null)
            {
                // Rows are handled in table order. A failing row does not stop the loop: later
                // rows are still written, and only saveSucceeded records the failure.
                foreach (DataRow currentSystemDataRow in systemDataTable.Rows)
                {
                    userDataTable = SaveData(userDataTable, currentSystemDataRow);
                }
            }
            // This runs even when the system table is null, and it touches only the user table
            // read at the start.
            if(userDataTable != null)
            {
                userDataTable.AcceptChanges();
            }
            scriptUtility = null;
            userDataTable = null;
            return this.saveSucceeded;
        }

        /// <summary>
        /// Saves only the first system row with a matching KEYNAME. The quote-doubled name is used
        /// both in the SQL text and in the in-memory Select.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        { 
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            DataRow[] systemRow;
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_KEYNAME + " = '" + EscapeQuotes(name) + "'";
            // The rows read here are only passed through SaveData. The match that drives the write
            // comes from the in-memory Select on the system table below.
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_KEYNAME))
                {
                    // Select returns an empty array when nothing matches. With duplicate names,
                    // only the first row is saved and the others are left alone.
                    systemRow = systemDataTable.Select(this.FIELD_KEYNAME + " = '" + EscapeQuotes(name) + "'");
                    if (systemRow != null)
                    {
                        if (systemRow.Length > 0)
                        {
                            userDataTable = SaveData(userDataTable, systemRow[0]);
                        }
                    }
                }
            }
            scriptUtility = null;
            userDataTable = null;
            // The system table comes back as it was passed. Its rows keep their RowState, because
            // nothing here calls AcceptChanges on it.
            return systemDataTable;
        }

        /// <summary>
        /// A null value is returned as null, so the caller's concatenation puts nothing between the
        /// quotes. Any other value has each single quote doubled, for example 'a' becomes ''a''.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            if (systemDataRow != null)
            {
                DataRowState currentRowState = systemDataRow.RowState;
                // Checks for the key once, before the switch. KEYID is read from the original
                // version of a Deleted row, because reading its current version throws in
                // ADO.NET.
                DataRowVersion keyVersion = currentRowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
                // This lookup runs for every row, Unchanged ones too, so a Save costs one SELECT
                // per system row on top of the writes. A KEYID that is empty or not integer text
                // makes Convert.ToInt32 throw FormatException.
                bool currentDataExists = this.Exists(Convert.ToInt32(systemDataRow[this.FIELD_KEYID, keyVersion].ToString()));
                // Unchanged and Detached rows match no case, so they produce no SQL.
                switch (currentRowState)
                {
                    // Added and Modified are treated the same way: an upsert that updates when
                    // KEYID is already stored and inserts when it is not.
                    case DataRowState.Added:
                        if (currentDataExists)
                        {
                            userDataTable = Update(userDataTable, systemDataRow);
                        }
                        else
                        {
                            userDataTable = Create(userDataTable, systemDataRow);
                        }
                        break;

                    case DataRowState.Modified:
                        if (currentDataExists)
                        {
                            userDataTable = Update(userDataTable, systemDataRow);
                        }
                        else
                        {
                            userDataTable = Create(userDataTable, systemDataRow);
                        }
                        break;

                    // A delete is sent only when the key is stored in the database. A preference
                    // deleted before it was ever saved needs no SQL.
                    case DataRowState.Deleted:
                        if (currentDataExists)
                        {
                            userDataTable = Delete(userDataTable, systemDataRow);
                        }
                        break;
                }
            }
            DAOHandler = null;
            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // The ADD name is upper-cased only to fill the three-argument overload's parameter.
            // Nothing from it reaches the SQL.
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// The change-code argument is not used, because PREFERENCE has no CHANGECODE column. KEYID
        /// and MODULEID are written bare, so both must be numeric text.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string createSQL;
            bool queryResult;
            // The values follow the column list in order. KEYNAME and KEYVALUE are quoted with
            // their quotes doubled, and a null KEYVALUE becomes an empty string through ToString.
            createSQL = scriptUtility.SQLSCRIPT_CREATE
                                        + this.TABLE_NAME + " ("
                                        + this.FIELD_KEYID + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                        + this.FIELD_MODULEID + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                        + this.FIELD_KEYNAME + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                        + this.FIELD_KEYVALUE + ") "
                                        + scriptUtility.SQLSCRIPT_VALUES + "("
                                        + systemDataRow[this.FIELD_KEYID].ToString() + scriptUtility.SQLSCRIPT_FIELDDELIMITER + " "
                                        + systemDataRow[this.FIELD_MODULEID].ToString() + scriptUtility.SQLSCRIPT_FIELDDELIMITER + " '"
                                        + EscapeQuotes(systemDataRow[this.FIELD_KEYNAME].ToString()) + "'" + scriptUtility.SQLSCRIPT_FIELDDELIMITER + " '"
                                        + EscapeQuotes(systemDataRow[this.FIELD_KEYVALUE].ToString()) + "') "
                                        + scriptUtility.SQLSCRIPT_END;

            // The script runs against the user connection. Only a false result is recorded, and
            // the row is not retried.
            queryResult = scriptUtility.ExecuteScript(createSQL, scriptUtility.UserConnectionString);
            if (!queryResult)
            {
                this.saveSucceeded = false;
            }
            
            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The key is read from the current version. A Deleted row would throw here, and
            // SaveData sends only Added and Modified rows to this method.
            int id = Convert.ToInt32(systemDataRow[this.FIELD_KEYID].ToString());
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            // Checked again here even though SaveData just did so. Update can then be called alone
            // and still insert a missing key.
            bool recordExists = this.Exists(id);
            if (!recordExists)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                string updateSQL;
                bool queryResult;
                // The SET list rewrites KEYID with the same value used in the WHERE clause, so the
                // stored key never changes. The other three columns are overwritten from the
                // system row.
                updateSQL = scriptUtility.SQLSCRIPT_UPDATE
                                            + this.TABLE_NAME + " "
                                            + scriptUtility.SQLSCRIPT_SET
                                            + this.FIELD_KEYID + " = " + systemDataRow[this.FIELD_KEYID].ToString() + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + " " + this.FIELD_MODULEID + " = " + systemDataRow[this.FIELD_MODULEID].ToString() + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + " " + this.FIELD_KEYNAME + " = '" + EscapeQuotes(systemDataRow[this.FIELD_KEYNAME].ToString()) + "'" + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + " " + this.FIELD_KEYVALUE + " = '" + EscapeQuotes(systemDataRow[this.FIELD_KEYVALUE].ToString()) + "'"
                                            + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_KEYID + " = " + id + " "
                                            + scriptUtility.SQLSCRIPT_END;
                queryResult = scriptUtility.ExecuteScript(updateSQL, scriptUtility.UserConnectionString);
                if (!queryResult)
                {
                    this.saveSucceeded = false;
                }
            }
            scriptUtility = null;
            return userDataTable;
        }

        /// <summary>
        /// A hard delete by KEYID. The row is removed, not flagged.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // The id comes from the Original version because SaveData routes only Deleted rows
            // here, and their current values cannot be read.
            int id = Convert.ToInt32(systemDataRow[this.FIELD_KEYID, DataRowVersion.Original].ToString());
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();

            string updateSQL;
            bool queryResult;
            // Every row with this KEYID is removed. The statement carries no MODULEID or KEYNAME
            // condition.
            updateSQL = scriptUtility.SQLSCRIPT_DELETE
                                        + this.TABLE_NAME + " "
                                        + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_KEYID + " = " + id 
                                        + scriptUtility.SQLSCRIPT_END;
            queryResult = scriptUtility.ExecuteScript(updateSQL, scriptUtility.UserConnectionString);
            if (!queryResult)
            {
                this.saveSucceeded = false;
            }
            
            return userDataTable;
        }

        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            DataRow[] returnedDataRow;
            // The WHERE clause narrows the query to one KEYID, so Exists costs one small query per
            // call.
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_KEYID + " = " + id;
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            if(userDataTable != null)
            {
                if (userDataTable.Columns.Contains(this.FIELD_KEYID))
                {
                    // The same KEYID filter is applied again in memory. When several rows share
                    // the id, the first one returned by Select wins, and null is returned when
                    // there is no match.
                    returnedDataRow = userDataTable.Select(this.FIELD_KEYID + " = " + id);
                    if (returnedDataRow != null)
                    {
                        if (returnedDataRow.Length > 0)
                        {
                            dataRow = returnedDataRow[0];
                        }
                    }
                }
            }

            scriptUtility = null;
            return dataRow;
        }

        /// <summary>
        /// Searches currentDataTable in memory, not the database. Nothing in this class sets that
        /// field, so the caller must assign it before Exists(name) gives a useful answer.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow dataRow = null;
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            // The search uses KEYNAME as the column. A null currentDataTable is passed through to
            // the handler as it is.
            dataRow = scriptUtility.Find(currentDataTable, name, this.FIELD_KEYNAME);
            scriptUtility = null;            
            return dataRow;
        }

        /// <summary>
        /// Unlike the manufacturer version, Find here returns a single row or null, so a null check
        /// is enough.
        /// </summary>
        public bool Exists(int id)
        {
            bool idExists = false;
            DataRow foundRow = this.Find(id);
            if (foundRow != null)
            {
                idExists = true;
            }
            return idExists;
        }

        public bool Exists(string name)
        {
            bool nameExists = false;
            DataRow foundRow = this.Find(name);
            if (foundRow != null)
            {
                nameExists = true;
            }
            return nameExists;
        }
    }
}
