/*
 * Synchronises manufacturer records between a caller's DataTable and the user database table
 * MANUFACTURER. Loading builds a SELECT over six columns, optionally filtered by id, name or
 * deleted flag, and passes the result to the handler's LoadUserData together with the caller's
 * table. Saving reads each caller row's RowState and issues an INSERT or UPDATE script through the
 * handler. Deletions are written as rows with the deleted flag set rather than removed. Before
 * every write a fresh query checks whether the id already exists, so Create and Update hand off to
 * each other, and apart from the string constants no instance state is shared between calls.
 */
using System;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using System.Data;

namespace QuanoLix.easySuite.UpdateDAO 
{
    public class UserManufacturers
    {
        public DataTable currentDataTable;
        /// <summary>
        /// Used both as the table in every generated script and as the table name passed to
        /// GetUserDataTable.
        /// </summary>
        public readonly string TABLE_NAME = "MANUFACTURER";
        public readonly string PLURAL_TABLE_NAME = "MANUFACTURERS";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_MANUFACTURERDESCRIPTION = "MANUFACTURERDESCRIPTION";
        public readonly string FIELD_MANUFACTURERWEBSITEURL = "MANUFACTURERWEBSITEURL";
        public readonly string FIELD_MANUFACTURERISDELETED = "MANUFACTURERISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public UserManufacturers()
        {
        }

        /// <summary>
        /// Reads every user row, with no WHERE clause, and returns whatever LoadUserData makes of
        /// the caller's table and those rows, matched on the id and deleted-flag columns.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            systemDataTable = scriptUtility.LoadUserData(systemDataTable, userDataTable, this.FIELD_MANUFACTURERID, this.FIELD_MANUFACTURERISDELETED);
            scriptUtility = null;
            userDataTable = null;

            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            // The id is an int and is concatenated directly, so 42 yields a filter on
            // MANUFACTURERID = 42.
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERID + " = " + id;
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            // The id is also passed on so LoadUserData receives the same filter that shaped the
            // query.
            systemDataTable = scriptUtility.LoadUserData(systemDataTable, userDataTable, this.FIELD_MANUFACTURERID, this.FIELD_MANUFACTURERISDELETED, id);
            scriptUtility = null;
            userDataTable = null;
            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions formatUtility = new CommonFormatFunctions();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            // The name goes into the SQL quoted and run through FormatStringForSave, while the
            // raw, unformatted name is what reaches LoadUserData below.
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERNAME + " = '" + formatUtility.FormatStringForSave(name) + "'";
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            systemDataTable = scriptUtility.LoadUserData(systemDataTable, userDataTable, this.FIELD_MANUFACTURERID, this.FIELD_MANUFACTURERNAME, this.FIELD_MANUFACTURERISDELETED, name);
            scriptUtility = null;
            userDataTable = null;
            formatUtility = null;

            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, bool isDeleted)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            // Concatenating a C# bool writes "True" or "False", so the filter reads
            // MANUFACTURERISDELETED = True or = False.
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERISDELETED + " = " + isDeleted;
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            systemDataTable = scriptUtility.LoadUserData(systemDataTable, userDataTable, this.FIELD_MANUFACTURERID, this.FIELD_MANUFACTURERISDELETED, isDeleted);
            scriptUtility = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Builds the shared SELECT of id, name, website URL, description, deleted flag and change
        /// code. It ends with a trailing space after the table name so each caller can append its
        /// WHERE clause straight on.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript;
            selectScript = scriptUtility.SQLSCRIPT_SELECT
                                + this.FIELD_MANUFACTURERID
                                + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + this.FIELD_MANUFACTURERNAME
                                + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + this.FIELD_MANUFACTURERWEBSITEURL
                                + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + this.FIELD_MANUFACTURERDESCRIPTION
                                + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + this.FIELD_MANUFACTURERISDELETED
                                + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                + this.FIELD_CHANGECODE + " " + scriptUtility.SQLSCRIPT_FROM + this.TABLE_NAME + " ";
            scriptUtility = null;
            return selectScript;
        }

        /// <summary>
        /// Fetches the full user table, then applies each caller row by its RowState. It returns
        /// true whatever the individual scripts reported, and returns true without writing anything
        /// when the argument is null.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        { 
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);

            //Save Manufacturer Records
            if (systemDataTable != null)
            {
                // Rows in the Unchanged or Detached state fall through SaveData without any script
                // being run.
                foreach (DataRow currentSystemDataRow in systemDataTable.Rows)
                {
                    userDataTable = SaveData(userDataTable, currentSystemDataRow);
                }
                
                if (userDataTable != null)
                {
                    // AcceptChanges is called on the fetched user copy, not on the caller's table,
                    // so the caller's row states are left as they are apart from the rows Delete
                    // edits.
                    userDataTable.AcceptChanges();
                }
            }
            scriptUtility = null;
            userDataTable = null;
            return true;
        }

        /// <summary>
        /// Saves only the first caller row whose id matches and returns the caller's table as
        /// passed in. The user query above is run even when no matching row is found.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            DataRow[] systemRow;
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERID + " = " + id;
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            if (systemDataTable != null)
            {
                // Select would throw if the filter named a missing column, so tables without the
                // id column are skipped.
                if (systemDataTable.Columns.Contains(this.FIELD_MANUFACTURERID))
                {                    
                    systemRow = systemDataTable.Select(this.FIELD_MANUFACTURERID + " = " + id);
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
            return systemDataTable;
        }

        /// <summary>
        /// Same flow as the id overload, but keyed on the manufacturer name, and only the first
        /// matching caller row is saved.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions formatUtility = new CommonFormatFunctions();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            DataRow[] systemRow;
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERNAME + " = '" + formatUtility.FormatStringForSave(name) + "'";
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_MANUFACTURERNAME))
                {
                    // DataTable.Select filter strings delimit text with single quotes, so the name
                    // is escaped for the filter separately from the SQL formatting above.
                    systemRow = systemDataTable.Select(this.FIELD_MANUFACTURERNAME + " = '" + EscapeQuotes(name) + "'");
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
            formatUtility = null;
            return systemDataTable;
        }

        /// <summary>
        /// Doubles each single quote for a DataTable filter expression, so O'Neil becomes O''Neil.
        /// A null value is returned unchanged.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Dispatches a single row by its RowState: Added goes to Create, Modified to Update and
        /// Deleted to Delete. Any other state leaves the user table untouched.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            if (systemDataRow != null)
            {                
                switch (systemDataRow.RowState)
                {
                    case DataRowState.Added:
                        userDataTable = Create(userDataTable, systemDataRow);
                        break;

                    case DataRowState.Modified:
                        userDataTable = Update(userDataTable, systemDataRow);
                        break;

                    case DataRowState.Deleted:
                        userDataTable = Delete(userDataTable, systemDataRow);
                        break;
                }
            }
            return userDataTable;
        }

        private DataTable Create (DataTable userDataTable, DataRow systemDataRow)
        {
            // The change code text is the enum member's name upper-cased, here taken from
            // ChangeCode.ADD.
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Inserts the row into the user database unless its id already exists there, in which case
        /// the work goes to Update with the same change code. Convert.ToInt32 throws a
        /// FormatException if the id cell converts to an empty string.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[this.FIELD_MANUFACTURERID].ToString());

            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions formatUtility = new CommonFormatFunctions();

            // The existence check is a fresh database query for each row, not a lookup in
            // userDataTable.
            bool recordExists = this.Exists(id);
            
            if (recordExists)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The flag is written as a bare true or false literal, with no quotes, in both the
                // INSERT and the UPDATE.
                string isDeletedText = "false";
                bool isDeleted = scriptUtility.ConvertStringToBoolean(systemDataRow[this.FIELD_MANUFACTURERISDELETED].ToString());

                if (isDeleted)
                {
                    isDeletedText = "true";
                }


                string createSQL;
                bool queryResult;
                // The column list and the VALUES list must keep the same order: id, name, URL,
                // description, deleted flag, change code. The id is written unquoted, while the
                // three text values are quoted and passed through FormatStringForSave.
                createSQL = scriptUtility.SQLSCRIPT_CREATE
                                            + this.TABLE_NAME + " ("
                                            + this.FIELD_MANUFACTURERID + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_MANUFACTURERNAME + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_MANUFACTURERWEBSITEURL + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_MANUFACTURERDESCRIPTION + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_MANUFACTURERISDELETED + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_CHANGECODE + ") "
                                            + scriptUtility.SQLSCRIPT_VALUES + "("
                                            + systemDataRow[this.FIELD_MANUFACTURERID].ToString() + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + "'" + formatUtility.FormatStringForSave(systemDataRow[this.FIELD_MANUFACTURERNAME].ToString()) + "'" + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + "'" + formatUtility.FormatStringForSave(systemDataRow[this.FIELD_MANUFACTURERWEBSITEURL].ToString()) + "'" + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + "'" + formatUtility.FormatStringForSave(systemDataRow[this.FIELD_MANUFACTURERDESCRIPTION].ToString()) + "'" + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + isDeletedText + scriptUtility.SQLSCRIPT_FIELDDELIMITER                                                                                        
                                            + "'" + currentChangeCodeText + "') "                                        
                                            + scriptUtility.SQLSCRIPT_END;

                queryResult = scriptUtility.ExecuteScript(createSQL, scriptUtility.UserConnectionString);
            }

            scriptUtility = null;
            formatUtility = null;
            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Rewrites every column of the existing user row with the given id. When that id is not
        /// yet present, it redirects to Create, which inserts the row using the same change code.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[this.FIELD_MANUFACTURERID].ToString());

            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions formatUtility = new CommonFormatFunctions();

            bool recordExists = this.Exists(id);

            // Create only calls Update when the id exists and Update only calls Create when it
            // does not, so one hop normally settles the row.
            if (!recordExists)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                string isDeletedText = "false";
                bool isDeleted = scriptUtility.ConvertStringToBoolean(systemDataRow[this.FIELD_MANUFACTURERISDELETED].ToString());

                if (isDeleted)
                {
                    isDeletedText = "true";
                    // Any row flagged deleted is written with the CHANGE code whatever code was
                    // passed in. As a result, Delete on an id already in the user table stores
                    // CHANGE, while Delete on a missing id inserts with DELETE.
                    currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
                }

                string updateSQL;
                bool queryResult;
                // The SET list also assigns MANUFACTURERID from the row, and the WHERE clause
                // matches on that same id.
                updateSQL = scriptUtility.SQLSCRIPT_UPDATE
                                            + this.TABLE_NAME + " "
                                            + scriptUtility.SQLSCRIPT_SET
                                            + this.FIELD_MANUFACTURERID + " = " + systemDataRow[this.FIELD_MANUFACTURERID].ToString() + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_MANUFACTURERNAME + " = '" + formatUtility.FormatStringForSave(systemDataRow[this.FIELD_MANUFACTURERNAME].ToString()) + "'" + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_MANUFACTURERWEBSITEURL + " = '" + formatUtility.FormatStringForSave(systemDataRow[this.FIELD_MANUFACTURERWEBSITEURL].ToString()) + "'" + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_MANUFACTURERDESCRIPTION + " = '" + formatUtility.FormatStringForSave(systemDataRow[this.FIELD_MANUFACTURERDESCRIPTION].ToString()) + "'" + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_MANUFACTURERISDELETED + " = " + isDeletedText + scriptUtility.SQLSCRIPT_FIELDDELIMITER
                                            + this.FIELD_CHANGECODE + " = '" + currentChangeCodeText + "' "
                                            + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERID + " = " + id 
                                            + scriptUtility.SQLSCRIPT_END;
                queryResult = scriptUtility.ExecuteScript(updateSQL, scriptUtility.UserConnectionString);
            }
            scriptUtility = null;
            formatUtility = null;
            return userDataTable;
        }

        /// <summary>
        /// Turns a deletion into a soft delete: the caller's row is restored, flagged as deleted
        /// and then inserted or updated in the user table.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            if (systemDataRow.RowState == DataRowState.Deleted)
            {
                // A row in the Deleted state cannot be read through its current values, so
                // RejectChanges restores its original values and Unchanged state first; without
                // it, the id lookup below would throw.
                systemDataRow.RejectChanges();
            }
            int id = Convert.ToInt32(systemDataRow[this.FIELD_MANUFACTURERID].ToString());
            // Setting the flag changes the caller's row from Unchanged to Modified, and it is this
            // flag value that Create or Update writes.
            systemDataRow[this.FIELD_MANUFACTURERISDELETED] = true;

            bool recordExists = this.Exists(id);

            if (!recordExists)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            return userDataTable;
        }

        /// <summary>
        /// Returns null when the query yields no table or the id column is absent. Otherwise it
        /// returns the rows matching the id, which is an empty array when there are none.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easySuiteUpdateDAO_Handler scriptUtility = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            DataTable userDataTable;
            DataRow[] dataRow;
            selectScript = selectScript + scriptUtility.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERID + " = " + id;
            userDataTable = scriptUtility.GetUserDataTable(selectScript, this.TABLE_NAME);
            dataRow = null;
            if (userDataTable != null)
            {
                if (userDataTable.Columns.Contains(this.FIELD_MANUFACTURERID))
                {
                    // The database query is already filtered by id, and Select applies the same
                    // condition again to the returned rows.
                    dataRow = userDataTable.Select(this.FIELD_MANUFACTURERID + " = " + id);                    
                }
            }

            scriptUtility = null;
            userDataTable = null;
            return dataRow;
        }

        /// <summary>
        /// True only when Find returns at least one row, so a null result and an empty array both
        /// count as not existing.
        /// </summary>
        public bool Exists(int id)
        {
            bool idExists = false;            
            DataRow[] foundRows = this.Find(id);            
            if (foundRows != null && foundRows.Length > 0)
            {
                idExists = true;
            }
            return idExists;
        }
    }
}
