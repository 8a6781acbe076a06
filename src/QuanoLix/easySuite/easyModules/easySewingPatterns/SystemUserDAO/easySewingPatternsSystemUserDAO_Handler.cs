/*
 * Connects the sewing-pattern module's business code to its stored data. It wraps DALManager calls
 * that fetch system and user tables and run scripts or procedures, and it reads and writes chart
 * files through FileFunctions. It also merges a user's local edits into system tables. On that
 * path, LoadUserData first widens the system table with the user table's columns through
 * SetColumns, then hands each chosen user row to SetUserData, where the CHANGECODE column selects
 * an add, change or delete resolved against the id and optional matching key columns. Text moves
 * through the apostrophe converters on the way in and out, and GetNextID and GetCurrentHighestID
 * supply ids for new records. The foreign-key methods copy lookup tables into the caller's
 * DataSet, relate them by id and turn a child name column into a computed Parent(...) expression,
 * with the lookup rows chosen by the shared currentModuleID field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// This class provides all the communication between the business layer and the system/user database and filesystem.
    /// 
    /// It provides the following functionality:
    ///     - opening and saving of files that persist chart data and settings
    ///     - database persistence methods
    ///     - database query methods
    ///     - constant SQL script formatting strings
    /// </summary>
    public class easySewingPatternsSystemUserDAO_Handler
    {
        #region Private Constants

        // SQL Script
        public readonly string SQLSCRIPT_SELECT = "SELECT ";
        /// <summary>
        /// Statement openers such as this one end with a single trailing space, while clause words
        /// further down such as FROM and WHERE are padded on both sides, so pieces can be
        /// concatenated directly: SELECT, then NAME, then FROM, then T gives "SELECT NAME FROM T".
        /// </summary>
        public readonly string SQLSCRIPT_CREATE = "INSERT INTO ";
        public readonly string SQLSCRIPT_UPDATE = "UPDATE ";
        public readonly string SQLSCRIPT_DELETE = "DELETE FROM ";
        public readonly string SQLSCRIPT_SET = "SET ";
        public readonly string SQLSCRIPT_VALUES = "VALUES ";
        public readonly string SQLSCRIPT_FROM = " FROM ";
        public readonly string SQLSCRIPT_WHERE = " WHERE ";
        public readonly string SQLSCRIPT_INNERJOIN = " INNER JOIN ";
        public readonly string SQLSCRIPT_LEFTOUTERJOIN = " LEFT OUTER JOIN ";
        public readonly string SQLSCRIPT_ON = " ON ";
        public readonly string SQLSCRIPT_IN = " IN ";
        public readonly string SQLSCRIPT_AS = " AS ";
        /// <summary>
        /// Joins a table name to a field name, as in T.NAME; unlike the field delimiter below, it
        /// carries no spaces, so nothing may sit between the two names.
        /// </summary>
        public readonly string SQLSCRIPT_TABLEDELIMITER = ".";
        public readonly string SQLSCRIPT_FIELDDELIMITER = ", ";
        /// <summary>
        /// Brackets wrap a table or field name inside a script, as in [NAME], and are added by the
        /// caller around each name that needs them.
        /// </summary>
        public readonly string SQLSCRIPT_LEFT_BRACKET = "[";
        public readonly string SQLSCRIPT_RIGHT_BRACKET = "]";
        /// <summary>
        /// Parentheses enclose lists, such as the value list after VALUES or IN, or the field
        /// inside MAX.
        /// </summary>
        public readonly string SQLSCRIPT_LEFT_PARENTHESIS = "(";
        public readonly string SQLSCRIPT_RIGHT_PARENTHESIS = ")";
        /// <summary>
        /// Comparison operators carry a space on each side, so ID followed by this and 5 reads "ID
        /// &lt;= 5" without further padding.
        /// </summary>
        public readonly string SQLSCRIPT_LESSTHANOREQUALTO = " <= ";
        public readonly string SQLSCRIPT_GREATERTHANOREQUALTO = " >= ";
        public readonly string SQLSCRIPT_EQUALS = " = ";
        public readonly string SQLSCRIPT_ISNOTEQUALTO = " <> ";
        /// <summary>
        /// Statement terminator appended once at the end of a built script.
        /// </summary>
        public readonly string SQLSCRIPT_END = ";";
        /// <summary>
        /// Has no spaces or parentheses of its own, so a caller adds them around the field: MAX,
        /// then (, then ID, then ) gives MAX(ID).
        /// </summary>
        public readonly string SQLSCRIPT_MAX = "MAX";

        // SQL Operators
        public readonly string SQLSCRIPT_AND = " AND ";
        /// <summary>
        /// Logical operators are padded like the clause words, so conditions chain by plain
        /// concatenation, as in "A = 1 OR B = 2".
        /// </summary>
        public readonly string SQLSCRIPT_OR = " OR ";

        // Common Field Names
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        #endregion

        #region Private Variables

        /// <summary>
        /// Backing field that the getter overwrites on every read, so a value stored here through
        /// the setter only lasts until the next get.
        /// </summary>
        private string systemConnectionString;
        /// <summary>
        /// Same behaviour as the system connection string: refreshed from DALManager each time the
        /// property is read.
        /// </summary>
        private string userConnectionString;
        /// <summary>
        /// An empty string marks the program directory as not yet loaded; the getter fills it once
        /// and reuses it after that.
        /// </summary>
        private string programDirectory = "";
        /// <summary>
        /// Refreshed on every read of UserDataDirectory, like the connection strings.
        /// </summary>
        private string userDataDirectory = "";

        #endregion

        #region Public Variables

        /// <summary>
        /// Module filter read by the foreign-key loaders: AddDataTable_CategoryItem loads every
        /// category item when this is 0 and only the module's items otherwise, while the
        /// manufacturer, rating and module item image loaders pass it on unchanged. Set it before
        /// the SetForeignKeys calls, because a lookup table already present in the DataSet is not
        /// loaded again.
        /// </summary>
        public int currentModuleID = 0;

        /// <summary>
        /// Codes stored in each user row's CHANGECODE column. SetUserData reads the stored text
        /// with Enum.Parse, so either the name, such as CHANGE, or its number, such as 1, is
        /// accepted, while a blank or DBNull value is treated as ADD.
        /// </summary>
        public enum ChangeCode: int
        {
            ADD = 0,
            CHANGE = 1,
            DELETE = 2,
            /// <summary>
            /// UNKNOWN has no case in SetUserData's switch, so a user row carrying it, or the text
            /// 3, leaves the system table untouched.
            /// </summary>
            UNKNOWN = 3
        }
        #endregion


        #region Public readonly Properties

        // Returns the Connection String of the current System/Program database.
        public string SystemConnectionString
        {
            // Creates a new DALManager on each read and returns its current value instead of the
            // backing field.
            get
            {
                QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
                systemConnectionString = dalControllerHandler.SystemConnectionString;
                dalControllerHandler = null;
                return systemConnectionString;
            }
            // Only stores the value; because the getter fetches a fresh value first, an assignment
            // made here is replaced by the next read.
            set
            {
                this.systemConnectionString = value;
            }
        }

        // Returns the Connection String of the current User's database.
        public string UserConnectionString
        {
            // Works like SystemConnectionString: every read fetches the user database connection
            // string from a new DALManager.
            get
            {
                QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
                userConnectionString = dalControllerHandler.UserConnectionString;
                dalControllerHandler = null;
                return userConnectionString;
            }
            // As with the system connection string, an assigned value is overwritten the next time
            // the property is read.
            set
            {
                this.userConnectionString = value;
            }
        }

        // Returns the Program Directory
        public string ProgramDirectory
        {
            // Asks DALManager only while the cached value is empty. Assigning a non-empty path
            // through the setter therefore replaces the manager's value for every later read, and
            // assigning "" makes the next read fetch it again.
            get
            {
                if (programDirectory == "")
                {
                    QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
                    programDirectory = dalControllerHandler.Directory_Program;
                    dalControllerHandler = null;
                    return programDirectory;
                }
                else
                {
                    return programDirectory;
                }
            }
            set
            {
                this.programDirectory = value;
            }
        }

        // Returns the User Data Directory
        public string UserDataDirectory
        {
            // Unlike ProgramDirectory, this is fetched from DALManager on every read, so the
            // setter has no lasting effect on what callers get back.
            get
            {
                QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
                userDataDirectory = dalControllerHandler.Directory_UserData;
                dalControllerHandler = null;
                return userDataDirectory;
            }
            set
            {
                this.userDataDirectory = value;
            }
        }

        #endregion

        #region Private Misc Methods

        /// <summary>
        /// This function converts boolean strings to their boolean types.
        /// 
        /// </summary>
        /// <param name="booleanString">The boolean string to be converted.</param>
        /// <returns>The boolean equivalent value.</returns>
        public bool ConvertStringToBoolean(string booleanString)
        {
            // Starting at false means null, an empty string and any text not matched below, such
            // as "yes" or "2", all give false rather than an error.
            bool booleanValue = false;

            if (booleanString != null)
            {
                // ToLower makes the test case-insensitive, so "TRUE", "True" and "true" all give
                // true; "1" and "0" are accepted as the numeric forms.
                if (booleanString.ToLower() == "true")
                {
                    booleanValue = true;
                }
                else if (booleanString.ToLower() == "false")
                {
                    booleanValue = false;
                }
                else if (booleanString.ToLower() == "1")
                {
                    booleanValue = true;
                }
                else if (booleanString.ToLower() == "0")
                {
                    booleanValue = false;
                }
            }
            return booleanValue;
        }

        /// <summary>
        /// This function converts booleans to its string equivalents.
        /// 
        /// </summary>
        /// <param name="boolean">The boolean to be converted.</param>
        /// <returns>The string equivalent value.</returns>
        public string ConvertBooleanToString(bool boolean)
        {
            // Returns the lower-case words, which are exactly the "true" and "false" that the
            // special-character converters leave unchanged.
            string booleanString = "false";

            if (boolean)
            {
                booleanString = "true";
            }
            else if (!boolean)
            {
                booleanString = "false";
            }

            return booleanString;
        }

        /// <summary>
        /// This function converts booleans to its integer equivalents.
        /// </summary>
        /// <param name="boolean">The boolean to be converted.</param>
        /// <returns>The integer equivalent value.</returns>
        public int ConvertBooleanToInt(bool boolean)
        {
            // Gives 1 for true and 0 for false, both of which ConvertStringToBoolean reads back to
            // the same boolean.
            int booleanInt = 0;

            if (boolean)
            {
                booleanInt = 1;
            }
            else if (!boolean)
            {
                booleanInt = 0;
            }

            return booleanInt;
        }

        /// <summary>
        /// This function returns a system DataTable containing all the database records resulting from the specified sql script provided.
        /// 
        /// </summary>
        /// <param name="sqlScript">The sql script.</param>
        /// <param name="tableName">The table name.</param>
        /// <returns>A system DataTable populated by the records resulting from the sql script.</returns>
        public DataTable GetSystemDataTable(string sqlScript, string tableName)
        {
            DataTable dataTable = null;

            // Each call creates its own DALManager and runs the script through it; this class
            // keeps no copy of the returned table.
            QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
            dataTable = dalControllerHandler.GetSystemDataTable(sqlScript, tableName);
            dalControllerHandler = null;

            return dataTable;
        }

        /// <summary>
        /// This function calls a sql stored procedure from the system database and returns a populated DataTable.
        /// 
        /// </summary>
        /// <param name="sprocName">The stored procedure name and arguments.</param>
        /// <param name="tableName">The table name of the returned DataTable.</param>
        /// <returns>A DataTable with the results from the stored procedure.</returns>
        public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;

            // Same delegation for a stored procedure; the parameter array is handed on as given.
            QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
            dataTable = dalControllerHandler.GetSystemDataTable(sprocName, parameters, tableName);
            dalControllerHandler = null;

            return dataTable;
        }

        /// <summary>
        /// This function returns a user DataTable containing all the database records resulting from the specified sql script provided.
        /// 
        /// </summary>
        /// <param name="sqlScript">The sql script.</param>
        /// <param name="tableName">The table name.</param>
        /// <returns>A user DataTable populated by the records resulting from the sql script.</returns>
        public DataTable GetUserDataTable(string sqlScript, string tableName)
        {
            DataTable dataTable = null;

            // User-database counterpart of the system query; DALManager chooses the user
            // connection, not this method.
            QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
            dataTable = dalControllerHandler.GetUserDataTable(sqlScript, tableName);
            dalControllerHandler = null;

            return dataTable;
        }

        /// <summary>
        /// This function calls a sql stored procedure from the user database and returns a populated DataTable.
        /// 
        /// </summary>
        /// <param name="sprocName">The stored procedure name and arguments.</param>
        /// <param name="tableName">The table name of the returned DataTable.</param>
        /// <returns>A DataTable with the results from the stored procedure.</returns>
        public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;

            // GetNextID calls this overload with a null parameter array to run its max-ID
            // procedure.
            QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
            dataTable = dalControllerHandler.GetUserDataTable(sprocName, parameters, tableName);
            dalControllerHandler = null;

            return dataTable;
        }

        /// <summary>
        /// This method returns a DataTable containing all the records of a given table, while incorporating any changes made locally.
        /// 
        /// </summary>
        /// <param name="systemDataTable">System DataTable for saving the data.</param>
        /// <param name="userDataTable">Local user DataTable to compare against.</param>
        /// <param name="idFieldName">Name of the field for reference when checking for changes.</param>
        /// <param name="isDeletedFieldName">Name of the field for determining if the item has been deleted.</param>
        /// <returns>A local DataTable populated by system data with changes.</returns>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName)
        {
            // SetColumns runs first so that every user column also exists in the system table; the
            // copy loops in SetUserData walk the system table's columns, so a user-only column
            // would otherwise never be copied.
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            // User rows are applied in table order, and each one acts on the result of those
            // before it; for example, an ADD row followed by a DELETE row for the same id first
            // inserts the row and then removes or flags it.
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
            }

            // The system table is changed in place; the returned reference is the same object that
            // was passed in.
            return systemDataTable;
        }


        /// <summary>
        /// Same merge as the overload above, but each user row is located in the system table by
        /// its id together with matchingFieldName, through the five-argument SetUserData.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string matchingFieldName)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName);
            }

            return systemDataTable;
        }

        /// <summary>
        /// Passes three matching fields on, so SetUserData can match on up to four keys and keeps
        /// key and image columns when the user's values are blank.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string matchingFieldName, string secondmatchingFieldName, string thirdmatchingFieldName)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName, secondmatchingFieldName, thirdmatchingFieldName);
            }

            return systemDataTable;
        }

        /// <summary>
        /// This method returns a DataTable containing one record of a given table based upon selected criteria.,
        ///     while incorporating any changes made locally.
        /// 
        /// </summary>
        /// <param name="systemDataTable">System DataTable for saving the data.</param>
        /// <param name="userDataTable">Local user DataTable to compare against.</param>
        /// <param name="idFieldName">Name of the field for reference when checking for changes.</param>
        /// <param name="id">The ID to lookup.</param>
        /// <returns>A local DataTable populated by system data with changes.</returns>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, int id)
        {
            // Only user rows whose id equals the requested id are applied. The system table itself
            // is not filtered, so every system row comes back, with at most that one record
            // changed.
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                // Convert.ToInt32 throws FormatException on a blank id, so every user row needs a
                // numeric id here, not only the one being sought.
                int currentid = Convert.ToInt32(userDataRow[idFieldName].ToString());

                if (currentid == id)
                {   
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Selects user rows by matchingFieldName and by their deleted flag; idFieldName is used
        /// only later, by SetUserData, to find the system row.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, 
                                      string idFieldName, string isDeletedFieldName, string matchingFieldName,
                                      int id, bool isDeleted)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int currentid = Convert.ToInt32(userDataRow[matchingFieldName].ToString());

                if (currentid == id)
                {
                    // Convert.ToBoolean accepts "True" or "False" in any letter case but throws on
                    // "1" or a blank value, unlike ConvertStringToBoolean, so the flag column must
                    // hold boolean text.
                    bool currentIsDeleted = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());

                    if (currentIsDeleted == isDeleted)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }

                }

            }

            return systemDataTable;
        }

        /// <summary>
        /// Both the id and the sewing pattern field must equal the given values before a row is
        /// applied; the sewing pattern value is only converted for rows whose id already matched.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
                                      string idFieldName, string isDeletedFieldName, string sewingPatternIDFieldName, int id, int sewingPatternid)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int currentid = Convert.ToInt32(userDataRow[idFieldName].ToString());

                if (currentid == id)
                {
                    int currentsewingpatternid = Convert.ToInt32(userDataRow[sewingPatternIDFieldName].ToString());

                    if (currentsewingpatternid == sewingPatternid)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }

                }

            }

            return systemDataTable;
        }

        /// <summary>
        /// Selects user rows by module and then module item; idFieldName plays no part in the
        /// filter and is only passed on to locate the system row.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
                                      string idFieldName, string isDeletedFieldName, string moduleIDFieldName, string moduleItemIDFieldName,
                                      int moduleid, int moduleitemid)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int currentmoduleid = Convert.ToInt32(userDataRow[moduleIDFieldName].ToString());

                if (currentmoduleid == moduleid)
                {
                    int currentmoduleitemid = Convert.ToInt32(userDataRow[moduleItemIDFieldName].ToString());

                    if (currentmoduleitemid == moduleitemid)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }

                }

            }

            return systemDataTable;
        }

        /// <summary>
        /// Applies the user rows of one category, comparing the category field as an integer, so
        /// that field must be numeric in every user row.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
                                      string idFieldName, string isDeletedFieldName, string categoryIDFieldName,
                                      int categoryid)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int currentcategoryid = Convert.ToInt32(userDataRow[categoryIDFieldName].ToString());

                if (currentcategoryid == categoryid)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }

            }

            return systemDataTable;
        }

        /// <summary>
        /// Compares names with an exact, case-sensitive string test after ToString, so "Silk" does
        /// not match "silk" and a DBNull name matches only "".
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
                                      string idFieldName, string isDeletedFieldName, string nameFieldName,
                                      string name)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                string currentname = userDataRow[nameFieldName].ToString();

                if (currentname == name)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }

            }

            return systemDataTable;
        }

        /// <summary>
        /// Applies only user rows whose deleted flag equals isDeleted; passing false merges the
        /// rows the user has not deleted.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, bool isDeleted)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                bool currentdeleted = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());

                if (currentdeleted == isDeleted)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Passes false to the isDeleted overload, so exactly the user rows not flagged as deleted
        /// are merged.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, 
                                      string idFieldName, string isDeletedFieldName, string isIncludedFieldName, bool isIncluded)
        {
            systemDataTable = LoadUserData(systemDataTable, userDataTable, idFieldName, isDeletedFieldName, false);
            return systemDataTable;
        }


        /// <summary>
        /// This method detemines the necessary SQL operation using the ChangeCode flag and executes the operation.
        ///     
        /// </summary>
        /// <param name="systemDataTable">The system DataTable to edit.</param>
        /// <param name="userDataRow">The user DataRow to reference during the operation.</param>
        /// <param name="idFieldName">The name of the field to reference for system/user comparison.</param>
        /// <returns>The edited system DataTable.</returns>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName)
        {
            // A null system table or user row returns the table as it came in, without any change
            // or error.
            if (systemDataTable != null && userDataRow != null)
            {
                // This check will determine which action to take.
                // The assumption is that if system data or a specification thereof is passed to this function
                // then there is data corresponding to it in the local data
                // otherwise, user created data is indicated by the [ADD] change code.
                ChangeCode changeCode = ChangeCode.UNKNOWN;
                
                // Blank, whitespace-only or DBNull codes (DBNull gives "" from ToString) count as
                // ADD. Any other text goes to Enum.Parse, which throws ArgumentException for
                // something like "MOVE".
                if (!string.IsNullOrEmpty(userDataRow[FIELD_CHANGECODE].ToString().Trim()))
                {
                    changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
                }
                else
                {
                    changeCode = ChangeCode.ADD;
                }

                switch (changeCode)
                {
                    // In this case, the row will be created (considered as an add rather than an edit for that reason).
                    case ChangeCode.ADD:
                        // Tests the id with a quoted string filter against the system table as it
                        // stands, so a row added earlier in the same merge also counts as
                        // existing.
                        bool exists = this.exists(systemDataTable, userDataRow, idFieldName);
                        if (exists)
                        {
                            // Rewrites the caller's user row to CHANGE and reenters, so a user row
                            // that the system table already holds becomes an update instead of a
                            // duplicate; the user table keeps CHANGE afterwards.
                            userDataRow[FIELD_CHANGECODE] = "CHANGE";
                            systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        }
                        else
                        {
                            // NewRow starts from the system table's column defaults; only columns
                            // the user table also has are filled, and the rest keep those
                            // defaults.
                            DataRow systemDataRow = systemDataTable.NewRow();
                            
                            for (int x = 0; x < systemDataTable.Columns.Count; x++)
                            {
                                string columnName = systemDataTable.Columns[x].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    // Converts stored apostrophes in the user row itself before
                                    // copying, so the user row's text changes as well as the new
                                    // system row.
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    systemDataRow[columnName] = userDataRow[columnName];
                                }
                            }

                            // The row joins the table in the Added state, so a later SaveTable
                            // call on this table sends it through the insert command.
                            systemDataTable.Rows.Add(systemDataRow);
                        }
                        break;
                    // In this case, the row will be modified.
                    case ChangeCode.CHANGE:
                        // The id text is converted to an int and looked up with a quoted
                        // single-key filter; a blank id throws FormatException at this point.
                        DataRow systemDataRow1 = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));

                        if (systemDataRow1 != null)
                        {
                            // Copies every column both tables share, blanks included, so an empty
                            // user value overwrites the system value; the seven-argument overload
                            // instead keeps key and image columns in that case.
                            for (int x = 0; x < systemDataRow1.Table.Columns.Count; x++)
                            {
                                string columnName = systemDataTable.Columns[x].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    systemDataRow1[columnName] = userDataRow[columnName];
                                }
                            }
                        }
                        else
                        {
                            // No system row has this id: the code is switched to ADD and the
                            // method reenters, so the edit is inserted as a new row. The table is
                            // changed in place, so the return value of the inner call is not
                            // needed.
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        }

                        break;
                    // In this case, the row will be deleted or marked as deleted if the key exists.
                    case ChangeCode.DELETE:
                        // Deletion locates its row with the same single-key lookup as CHANGE.
                        DataRow systemDataRow2 = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));

                        if (systemDataRow2 != null)
                        {
                            // With no deleted-flag column the row is removed by DataRow.Delete: a
                            // row still in the Added state leaves the table at once, while an
                            // unchanged one is marked Deleted for SaveTable's delete command. With
                            // a flag column the row stays and the flag is set to true.
                            if (isDeletedFieldName == "")
                            {
                                systemDataRow2.Delete();
                            }
                            else
                            {
                                systemDataRow2[isDeletedFieldName] = true;
                            }
                        }
                        else
                        {
                            // A delete for a row the system table lacks turns into an ADD, so the
                            // user row is inserted as it stands, deleted flag included.
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        }
                        break;

                }
            }
            return systemDataTable;
        }       


        /// <summary>
        /// Same flow as the four-argument SetUserData, with matchingFieldName acting as a second
        /// key in each lookup.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName, string matchingFieldName)
        {
            if (systemDataTable != null && userDataRow != null)
            {
                // This check will determine which action to take.
                // The assumption is that if system data or a specification thereof is passed to this function
                // then there is data corresponding to it in the local data
                // otherwise, user created data is indicated by the [ADD] change code.
                ChangeCode changeCode = ChangeCode.UNKNOWN;

                if (!string.IsNullOrEmpty(userDataRow[FIELD_CHANGECODE].ToString().Trim()))
                {
                    changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
                }
                else
                {
                    changeCode = ChangeCode.ADD;
                }

                switch (changeCode)
                {
                    // In this case, the row will be created (considered as an add rather than an edit for that reason).
                    case ChangeCode.ADD:
                        // Builds an unquoted numeric filter from the id and the matching value,
                        // leaving out whichever of them is blank.
                        bool exists = this.exists(systemDataTable, userDataRow, idFieldName, matchingFieldName);
                        if (exists)
                        {
                            userDataRow[FIELD_CHANGECODE] = "CHANGE";
                            // Reenters this overload, not the four-argument one, so the CHANGE
                            // lookup also uses both keys.
                            systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName);
                        }
                        else
                        {
                            DataRow systemDataRow = systemDataTable.NewRow();

                            for (int x = 0; x < systemDataTable.Columns.Count; x++)
                            {
                                string columnName = systemDataTable.Columns[x].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    systemDataRow[columnName] = userDataRow[columnName];
                                }
                            }

                            systemDataTable.Rows.Add(systemDataRow);
                        }
                        break;
                    // In this case, the row will be modified.
                    case ChangeCode.CHANGE:
                        // An empty matching value leaves the lookup to the id alone, as in
                        // exists(). Otherwise both keys go through Convert.ToInt32.
                        DataRow systemDataRow1 = string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()) ?
                                                 getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString())) :
                                                 getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                                                             matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()));

                        if (systemDataRow1 != null)
                        {
                            // Copies all shared columns, blanks included, just as the
                            // four-argument overload does.
                            for (int x = 0; x < systemDataRow1.Table.Columns.Count; x++)
                            {
                                string columnName = systemDataTable.Columns[x].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    systemDataRow1[columnName] = userDataRow[columnName];
                                }
                            }
                        }
                        else
                        {
                            // Unmatched changes become inserts through the ADD branch of this same
                            // overload.
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName);
                        }

                        break;
                    // In this case, the row will be deleted or marked as deleted if the key exists.
                    case ChangeCode.DELETE:
                        // Unlike CHANGE, the delete lookup always converts both values, so a blank
                        // matching value throws FormatException here.
                        DataRow systemDataRow2 = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                                                             matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()));

                        if (systemDataRow2 != null)
                        {
                            // Same choice between removing the row and setting the deleted flag as
                            // in the four-argument overload.
                            if (isDeletedFieldName == "")
                            {
                                systemDataRow2.Delete();
                            }
                            else
                            {
                                systemDataRow2[isDeletedFieldName] = true;
                            }
                        }
                        else
                        {
                            // A delete that finds no system row is inserted through the ADD branch
                            // instead.
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName);
                        }
                        break;

                }
            }
            return systemDataTable;
        }


        /// <summary>
        /// Three-key form: the id plus two matching fields, with blank matching values dropped from
        /// the existence test.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName, string matchingFieldName, string secondmatchingFieldName)
        {
            if (systemDataTable != null && userDataRow != null)
            {
                // This check will determine which action to take.
                // The assumption is that if system data or a specification thereof is passed to this function
                // then there is data corresponding to it in the local data
                // otherwise, user created data is indicated by the [ADD] change code.
                ChangeCode changeCode = ChangeCode.UNKNOWN;

                if (!string.IsNullOrEmpty(userDataRow[FIELD_CHANGECODE].ToString().Trim()))
                {
                    changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
                }
                else
                {
                    changeCode = ChangeCode.ADD;
                }

                switch (changeCode)
                {
                    // In this case, the row will be created (considered as an add rather than an edit for that reason).
                    case ChangeCode.ADD:
                        // exists tries the id with both matching values, then with whichever one
                        // is filled; with both blank it reports no match, so a new row is added.
                        bool exists = this.exists(systemDataTable, userDataRow, idFieldName, matchingFieldName, secondmatchingFieldName);
                        if (exists)
                        {
                            userDataRow[FIELD_CHANGECODE] = "CHANGE";
                            // Reenters with the same three key names, so the CHANGE lookup below
                            // applies.
                            systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName, secondmatchingFieldName);
                        }
                        else
                        {
                            DataRow systemDataRow = systemDataTable.NewRow();

                            for (int x = 0; x < systemDataTable.Columns.Count; x++)
                            {
                                string columnName = systemDataTable.Columns[x].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    systemDataRow[columnName] = userDataRow[columnName];
                                }
                            }

                            systemDataTable.Rows.Add(systemDataRow);
                        }
                        break;
                    // In this case, the row will be modified.
                    case ChangeCode.CHANGE:
                        // When the second key is empty only the id and first key are used, as in
                        // exists(). Other empty keys still make this lookup throw.
                        DataRow systemDataRow1 = string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString()) ?
                                                 getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                                                             matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString())) :
                                                 getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                                                             matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()),
                                                                             secondmatchingFieldName, Convert.ToInt32(userDataRow[secondmatchingFieldName].ToString()));

                        // Copies all shared columns, blanks included, as in the shorter overloads.
                        if (systemDataRow1 != null)
                        {
                            for (int x = 0; x < systemDataRow1.Table.Columns.Count; x++)
                            {
                                string columnName = systemDataTable.Columns[x].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    systemDataRow1[columnName] = userDataRow[columnName];
                                }
                            }
                        }
                        else
                        {
                            // Unmatched changes are inserted through the ADD branch of this
                            // overload.
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName, secondmatchingFieldName);
                        }

                        break;
                    // In this case, the row will be deleted or marked as deleted if the key exists.
                    case ChangeCode.DELETE:
                        // The delete lookup converts all three values, so each of them must hold a
                        // number.
                        DataRow systemDataRow2 = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                                                             matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()),
                                                                             secondmatchingFieldName, Convert.ToInt32(userDataRow[secondmatchingFieldName].ToString()));

                        if (systemDataRow2 != null)
                        {
                            if (isDeletedFieldName == "")
                            {
                                systemDataRow2.Delete();
                            }
                            else
                            {
                                systemDataRow2[isDeletedFieldName] = true;
                            }
                        }
                        else
                        {
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName, secondmatchingFieldName);
                        }
                        break;

                }
            }
            return systemDataTable;
        }


        /// <summary>
        /// Four-key form with two differences from the other overloads: CHANGE and DELETE fall back
        /// to the id alone when any matching value is not numeric, and CHANGE keeps system values
        /// that a blank user value would otherwise erase.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName, string matchingFieldName, string secondmatchingFieldName, string thirdmatchingFieldName)
        {
            // Declared outside the switch so that all three branches can share one variable.
            DataRow systemDataRow = null;
            if (systemDataTable != null && userDataRow != null)
            {
                // This check will determine which action to take.
                // The assumption is that if system data or a specification thereof is passed to this function
                // then there is data corresponding to it in the local data
                // otherwise, user created data is indicated by the [ADD] change code.
                ChangeCode changeCode = ChangeCode.UNKNOWN;

                if (!string.IsNullOrEmpty(userDataRow[FIELD_CHANGECODE].ToString().Trim()))
                {
                    changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
                }
                else
                {
                    changeCode = ChangeCode.ADD;
                }

                switch (changeCode)
                {
                    // In this case, the row will be created (considered as an add rather than an edit for that reason).
                    case ChangeCode.ADD:
                        // exists uses the third key only when all three matching values are
                        // filled.
                        bool exists = this.exists(systemDataTable, userDataRow, idFieldName, matchingFieldName, secondmatchingFieldName, thirdmatchingFieldName);
                        if (exists)
                        {
                            userDataRow[FIELD_CHANGECODE] = "CHANGE";
                            systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName, secondmatchingFieldName, thirdmatchingFieldName);
                        }
                        else
                        {
                            // The ADD branch copies every shared column without the blank checks
                            // used by CHANGE below.
                            systemDataRow = systemDataTable.NewRow();

                            for (int x = 0; x < systemDataTable.Columns.Count; x++)
                            {
                                string columnName = systemDataTable.Columns[x].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    systemDataRow[columnName] = userDataRow[columnName];
                                }
                            }

                            systemDataTable.Rows.Add(systemDataRow);
                        }
                        break;
                    // In this case, the row will be modified.
                    case ChangeCode.CHANGE:
                        // isNumber accepts integers and decimals, and only when all three matching
                        // values pass are all four keys used. For example, matching values 12, 3
                        // and "" fall back to the id alone, and the first system row with that id
                        // is changed.
                        if (isNumber(userDataRow[matchingFieldName].ToString()) && isNumber(userDataRow[secondmatchingFieldName].ToString()) && isNumber(userDataRow[thirdmatchingFieldName].ToString()))
                        {
                            systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                                                                 matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()),
                                                                                 secondmatchingFieldName, Convert.ToInt32(userDataRow[secondmatchingFieldName].ToString()),
                                                                                 thirdmatchingFieldName, Convert.ToInt32(userDataRow[thirdmatchingFieldName].ToString()));
                        }
                        else
                        {
                            systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                        }
                        
                        if (systemDataRow != null)
                        {
                            for (int x = 0; x < systemDataRow.Table.Columns.Count; x++)
                            {
                                string columnName = systemDataTable.Columns[x].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);
                                    bool saveField = false;

                                    // Key columns are copied only when the user value is not
                                    // blank, so a user row with an empty matching value keeps the
                                    // system's key.
                                    if ((columnName == matchingFieldName || columnName == secondmatchingFieldName || columnName == thirdmatchingFieldName))
                                    {
                                        if (!string.IsNullOrEmpty(userDataRow[columnName].ToString()))
                                        {
                                            saveField = true;
                                        }
                                    }
                                    else
                                    {
                                        // The lower-cased name is tested for the substrings
                                        // embeddedimage and imagefilename, so any image column
                                        // keeps its system value when the user's is blank; every
                                        // other column is copied as it is, blanks included.
                                        if (columnName.ToLower().Contains("embeddedimage") || columnName.ToLower().Contains("imagefilename"))
                                        {
                                            if (!string.IsNullOrEmpty(userDataRow[columnName].ToString()))
                                            {
                                                saveField = true;
                                            }
                                        }
                                        else
                                        {
                                            saveField = true;
                                        }
                                    }
                                    
                                    if (saveField)
                                    {
                                        systemDataRow[columnName] = userDataRow[columnName];
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unmatched changes are inserted through the ADD branch of this
                            // overload.
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName, secondmatchingFieldName, thirdmatchingFieldName);
                        }

                        break;
                    // In this case, the row will be deleted or marked as deleted if the key exists.
                    case ChangeCode.DELETE:
                        // Uses the same all-numeric test as CHANGE to choose between the four-key
                        // and the id-only lookup.
                        if (isNumber(userDataRow[matchingFieldName].ToString()) && isNumber(userDataRow[secondmatchingFieldName].ToString()) && isNumber(userDataRow[thirdmatchingFieldName].ToString()))
                        {
                            systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                                                                 matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()),
                                                                                 secondmatchingFieldName, Convert.ToInt32(userDataRow[secondmatchingFieldName].ToString()),
                                                                                 thirdmatchingFieldName, Convert.ToInt32(userDataRow[thirdmatchingFieldName].ToString()));
                        }
                        else
                        {
                            systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                        }

                        if (systemDataRow != null)
                        {
                            // With no deleted-flag column the row is removed; otherwise it is kept
                            // and its flag set to true.
                            if (isDeletedFieldName == "")
                            {
                                systemDataRow.Delete();
                            }
                            else
                            {
                                systemDataRow[isDeletedFieldName] = true;
                            }
                        }
                        else
                        {
                            // A delete with no matching system row is inserted through the ADD
                            // branch.
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName, matchingFieldName, secondmatchingFieldName, thirdmatchingFieldName);
                        }
                        break;

                }
            }
            return systemDataTable;
        }
        

        /// <summary>
        /// Single-key test: the id text is placed in quotes, and DataTable.Select converts the
        /// quoted literal to the column's type before comparing, so "5" matches an integer column
        /// holding 5.
        /// </summary>
        private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName)
        {
            bool exists = false;

            DataRow[] systemDataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'");
            if (systemDataRows.Length > 0)
            {
                exists = true;
            }
            return exists;
        }

        /// <summary>
        /// Builds an unquoted numeric filter from whichever of the two values is present; a column
        /// the user table lacks counts as blank.
        /// </summary>
        private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName)
        {
            bool exists = false;
            string id = "";
            if (userDataRow.Table.Columns.Contains(idFieldName))
            {
                if (!string.IsNullOrEmpty(userDataRow[idFieldName].ToString())) id = userDataRow[idFieldName].ToString();
            }
            string matchingid = "";
            if (userDataRow.Table.Columns.Contains(matchingFieldName))
            {
                if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString())) matchingid = userDataRow[matchingFieldName].ToString();
            }

            // With id 7 and matching value 3 the filter reads "ID = 7 AND M = 3", using the given
            // field names; with id 7 alone it reads "ID = 7".
            string whereclause = "";
            if (!string.IsNullOrEmpty(id))
                whereclause = idFieldName + " = " + id;
            if (!string.IsNullOrEmpty(matchingid))
                whereclause = whereclause + " AND " + matchingFieldName + " = " + matchingid;

            DataRow[] systemDataRows = systemDataTable.Select(whereclause);
            if (systemDataRows.Length > 0)
            {
                exists = true;
            }
            return exists;
        }

        /// <summary>
        /// Chooses the widest filter the filled matching values allow. When both are blank,
        /// dataRows stays null and the result is false, so such a row is always treated as new.
        /// </summary>
        private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName, string secondmatchingFieldName)
        {
            bool exists = false;
            DataRow[] dataRows = null;
            if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()) && (!string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString())))
            {
                // Values are quoted here, as in the single-key test, and Select converts each
                // literal to its column's type.
                dataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() +
                                                          "' AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() +
                                                          "' AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'");
                
            }
            else if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()))
            {
                dataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() +
                                                          "' AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() + "'");
            }
            else if (!string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString()))
            {
                dataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() +
                                                          "' AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'");
            }
            if (dataRows != null && dataRows.Length > 0)
            {
                exists = true;
            }
            return exists;
        }

        /// <summary>
        /// Same approach with three matching values. The third is used only when all three are
        /// filled; for example, blank first and second values with a filled third give no filter
        /// and false.
        /// </summary>
        private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName, string secondmatchingFieldName, string thirdmatchingFieldName)
        {
            bool exists = false;
            DataRow[] dataRows = null; 
            if ((!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()) &&
                !string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString())) &&
                !string.IsNullOrEmpty(userDataRow[thirdmatchingFieldName].ToString()))
            {
                dataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() +
                                                          "' AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() +
                                                          "' AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() +
                                                          "' AND " + thirdmatchingFieldName + " = '" + userDataRow[thirdmatchingFieldName].ToString() +"'");
            }
            else if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()) &&
                (!string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString())))
            {
                dataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() +
                                                          "' AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() +
                                                          "' AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'");
            }
            else if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()))
            {
                dataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() +
                                                          "' AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() + "'");
            }
            else if (!string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString()))
            {
                dataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() +
                                                          "' AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'");
            }
            
            if (dataRows != null && dataRows.Length > 0)
            {
                exists = true;
            }
            return exists;
        }

        /// <summary>
        /// Convenience form that shows the corrupted-file message.
        /// </summary>
        public string GetChartXML(string filePath)
        {
            string chartXML = GetChartXML(filePath, true);

            return chartXML;
        }

        /// <summary>
        /// Reads a chart file through FileFunctions and renames old tags with UpdateChartXML. An
        /// empty path returns "" at once, while a missing file or any read failure gives "" after
        /// the update step.
        /// </summary>
        public string GetChartXML(string filePath, bool alertOfCorruptedFile)
        {
            string chartXML = "";
            string message = "";
            string caption = "";

            if (filePath != "")
            {
                // Open the File
                FileFunctions fileFunctions = new FileFunctions();

                if (fileFunctions.IsExistingFile(filePath))
                {
                    // Both flags are passed as true, so the file is opened as encrypted and
                    // zip-compressed content.
                    bool encryption = true;
                    bool zipCompression = true;

                    try
                    {
                        chartXML = fileFunctions.OpenFile(filePath, encryption, zipCompression);
                    }
                    catch (InvalidQueryStringException iqse)
                    {
                        // An InvalidQueryStringException is reported as a corrupted file, and only
                        // when alertOfCorruptedFile is true, so callers can load files quietly.
                        if (alertOfCorruptedFile)
                        {
                            message = "The file (" + filePath + ") has been corrupted and cannot be opened.";
                            caption = "Corrupted File";
                            displayMessage(message, caption, MessageBoxButtons.OK);
                        }
                        string errorMessage = iqse.Message;
                        
                        // Fall back to a blank chart XML
                        chartXML = "";
                    }
                    catch (Exception e)
                    {
                        // Any other failure always shows a message, whatever alertOfCorruptedFile
                        // says, and the result falls back to "".
                        message = "The file (" + filePath + ") cannot be opened.";
                        caption = "Unable to Open File";
                        displayMessage(message, caption, MessageBoxButtons.OK);
                        string errorMessage = e.Message;

                        // Fall back to a blank chart XML
                        chartXML = "";
                    }
                }

                // Update to the ChartXML strings
                chartXML = UpdateChartXML(chartXML);


                fileFunctions = null;
            }
            
            return chartXML;
        }

        /// <summary>
        /// Update to the Chart XML dataset to new format
        /// </summary>
        /// <param name="chartXML"></param>
        /// <returns></returns>
        public string UpdateChartXML(string chartXML)
        {
            // The rename runs on every load, so charts written under the old name are read under
            // the new one, and a second pass finds nothing left to replace. It is a plain text
            // replace, so the token also changes wherever it appears inside values.
            string newChartXML = chartXML;

            // Update to fix naming issue of threads to brands.  THREADTYPEDISPLAYNAME is the old name and BRANDDISPLAYNAME is the new name.
            newChartXML = newChartXML.Replace("THREADTYPEDISPLAYNAME", "BRANDDISPLAYNAME");

            return newChartXML;
        }

        /// <summary>
        /// Returns the first system row whose id equals the given number, or null. The number is
        /// quoted in the filter, and Select converts it to the column's type.
        /// </summary>
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
        {
            DataRow row = null;
            DataRow[] rows = dataTable.Select(idFieldName + " = '" + id + "'");

            if (rows.Length > 0)
            {
                row = rows[0];
            }

            return row;
        }


        /// <summary>
        /// Multi-key lookups wrap each field in Convert(..., 'System.Int32'), so keys stored as
        /// text still compare as numbers. For example, id 7 and matching value 2 give "Convert(ID,
        /// 'System.Int32') = 7 AND Convert(M, 'System.Int32') = 2".
        /// </summary>
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id, string matchingFieldName, int matchingid)
        {
            DataRow row = null;
            DataRow[] rows = dataTable.Select("Convert(" + idFieldName + ", 'System.Int32') = " + id + 
                                              " AND Convert(" + matchingFieldName + ", 'System.Int32') = " + matchingid);

            if (rows.Length > 0)
            {
                row = rows[0];
            }

            return row;
        }

        /// <summary>
        /// Three-key version of the same filter; the first row that meets all three conditions is
        /// returned, or null.
        /// </summary>
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id, 
            string matchingFieldName, int matchingid, string secondmatchingFieldName, int secondmatchingid)
        {
            DataRow row = null;
            DataRow[] rows = dataTable.Select("Convert(" + idFieldName + ", 'System.Int32') = " + id +
                                              " AND Convert(" + matchingFieldName + ", 'System.Int32') = " + matchingid +
                                              " AND Convert(" + secondmatchingFieldName + ", 'System.Int32') = " + secondmatchingid);

            if (rows.Length > 0)
            {
                row = rows[0];
            }

            return row;
        }

        /// <summary>
        /// Four-key version used by the seven-argument SetUserData; the first match wins.
        /// </summary>
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id,
            string matchingFieldName, int matchingid, string secondmatchingFieldName, int secondmatchingid, string thirdmatchingFieldName, int thirddmatchingid)
        {
            DataRow row = null;
            DataRow[] rows = dataTable.Select("Convert(" + idFieldName + ", 'System.Int32') = " + id +
                                              " AND Convert(" + matchingFieldName + ", 'System.Int32') = " + matchingid +
                                              " AND Convert(" + secondmatchingFieldName + ", 'System.Int32') = " + secondmatchingid +
                                              " AND Convert(" + thirdmatchingFieldName + ", 'System.Int32') = " + thirddmatchingid);

            if (rows.Length > 0)
            {
                row = rows[0];
            }

            return row;
        }
        
        /// <summary>
        /// Executes an SQL script.
        /// 
        /// </summary>
        /// <param name="sqlScript">The sql script to execute.</param>
        /// <param name="connectionString">The connection string to use.</param>
        /// <returns>True if the script was successfully executed.</returns>
        public bool ExecuteScript(string sqlScript, string connectionString)
        {
            bool executed = false;

            QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
            // Returns DALManager's success flag; the connection string picks the database, for
            // example SystemConnectionString or UserConnectionString.
            executed = dalControllerHandler.ExecuteScript(sqlScript, connectionString);
            dalControllerHandler = null;

            return executed;
        }

        /// <summary>
        /// Executes an SQL stored procedure.
        /// 
        /// </summary>
        /// <param name="sprocName">The stored procedure name and arguments.</param>
        /// <param name="connectionString">The connection string to use.</param>
        /// <returns>True if the stored procedure was successfully executed.</returns>
        public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
        {
            bool executed = false;

            QuanoLix.easySuite.DALController.DALManager dalControllerHandler = new QuanoLix.easySuite.DALController.DALManager();
            // Same delegation for a stored procedure with its parameter array.
            executed = dalControllerHandler.ExecuteSproc(sprocName, parameters, connectionString);
            dalControllerHandler = null;

            return executed;
        }

        /// <summary>
        /// This function assigns the specified value to the requested system DataTable's field.
        /// </summary>
        /// <param name="dataTable">The DataTable containing the desired field.</param>
        /// <param name="dataRow">The DataRow of the DataTable containing the desired field.</param>
        /// <param name="fieldName">The field to be assigned.</param>
        /// <param name="value">The value to assign.</param>
        /// <returns>True if the assignment was successful.</returns>
        public bool SetField(DataTable dataTable, DataRow dataRow, string fieldName, object value)
        {
            // Clears ReadOnly just long enough to write the value, then restores the previous
            // setting. dataRow must belong to dataTable, since the flag is toggled on dataTable's
            // column, not on the row's own table.
            bool readOnly;
            if (dataTable != null && dataTable.Columns.Contains(fieldName))
            {
                readOnly = dataTable.Columns[fieldName].ReadOnly;
                dataTable.Columns[fieldName].ReadOnly = false;
                dataRow[fieldName] = value;
                dataTable.Columns[fieldName].ReadOnly = readOnly;
            }

            // Returns true even when the table is null or lacks the field and nothing was written.
            return true;
        }

        /// <summary>
        /// This method saves the changes of a DataTable to the database.
        /// 
        /// </summary>
        /// <param name="dataTable">DataTable to save.</param>
        /// <param name="connectionString">The connection string to use.</param>
        /// <param name="insertCommand">The insert command.</param>
        /// <param name="updateCommand">The update command.</param>
        /// <param name="deleteCommand">The delete command.</param>
        /// <returns>The updated DataTable.</returns>
        public DataTable SaveTable(DataTable dataTable, string connectionString, OleDbCommand insertCommand, OleDbCommand updateCommand, OleDbCommand deleteCommand)
        {
            // Writes the table's pending rows to the database through an OleDbDataAdapter that
            // uses the three supplied commands, one for each row state.
            try
            {
                using (OleDbConnection cn = new OleDbConnection(connectionString))
                {
                    OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
                    // All three commands are bound to the one connection, so each must be
                    // non-null; a null command throws NullReferenceException here, before the
                    // connection opens.
                    insertCommand.Connection = cn;
                    dataAdapter.InsertCommand = insertCommand;
                    updateCommand.Connection = cn;
                    dataAdapter.UpdateCommand = updateCommand;
                    deleteCommand.Connection = cn;
                    dataAdapter.DeleteCommand = deleteCommand;
                    
                    cn.Open();

                    try
                    {
                        // The adapter issues inserts, updates and deletes according to each row's
                        // state. A failure is caught here and not passed on, and by the usual
                        // adapter behaviour the rows written before it are accepted while the rest
                        // keep their pending state.
                        dataAdapter.Update(dataTable);
                    }
                    catch (Exception e)
                    {
                        string errorMessage = e.Message;
                        string errorStackTrace = e.StackTrace;
                    }

                    dataAdapter = null;

                    cn.Close();
                }



            }
            catch (ArgumentException ae)
            {
                // Only ArgumentException is caught at this level, such as the one the
                // OleDbConnection constructor raises for a malformed connection string; an error
                // from Open reaches the caller.
                string errorMessage = ae.Message;
                string errorStackTrace = ae.StackTrace;
            }

            // The same table is returned, and its row states show which rows were written.
            return dataTable;
        }

        /// <summary>
        /// This method takes the specified chartXML string and permanently saves the chart to the specified file path.
        /// 
        /// </summary>
        /// <param name="filePath">The file path of the saved chart file.</param>
        /// <param name="chartXML">The chart string to save.</param>
        /// <returns>True if the chart was successfully saved.</returns>
        public bool SaveFile(string filePath, string chartXML)
        {
            bool fileSaved = false;

            // Save the File
            FileFunctions fileFunctions = new FileFunctions();
            // Delegates to FileFunctions.SaveFile, passing true as the third argument, and returns
            // its result.
            fileSaved = fileFunctions.SaveFile(filePath, chartXML, true);
            fileFunctions = null;

            return fileSaved;
        }

        /// <summary>
        /// This function displays a message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        public void displayMessage(string message, string caption, MessageBoxButtons buttons)
        {
            CommonFormFunctions cff = new CommonFormFunctions();

            // Passes null as the first argument of MsgBox; GetChartXML reports its unreadable
            // files through this method.
            cff.MsgBox(null, message, caption, buttons);
            cff = null;
        }

        /// <summary>
        /// This function returns the value of the specified registry value name.
        /// 
        /// </summary>
        /// <returns>The value from the Registry.</returns>
        public string GetRegistryKeyValue(string valuename)
        {
            string versionKeyValue = "";

            QuanoLix.easySuite.DALController.RegistryManager rm = new QuanoLix.easySuite.DALController.RegistryManager();
            // Reads one value by name through a new RegistryManager and returns it unchanged.
            versionKeyValue = rm.GetRegistryKeyValue(valuename);
            rm = null;

            return versionKeyValue;
        }

        /// <summary>
        /// This function changes saved single quote marks back to a displayable form for a specified single DataRow
        /// for a specified field.  The following conversion will be performed:
        /// 
        ///     apos; => ' 
        /// </summary>
        /// <param name="dataRow">The DataRow to edit.</param>
        /// <param name="columnName">The column name to examine and convert.</param>
        /// <returns>A DataRow with the appropriate single quote marks changed for a specified field.</returns>
        public DataRow changeSpecialCharactersForDisplay(DataRow dataRow, string columnName)
        {
            // Changes the given row in place; the returned row is the same object.
            DataRow editedDataRow = dataRow;

            if (editedDataRow != null)
            {
                if (editedDataRow.Table.Columns.Contains(columnName))
                {
                    string stringTextToConvert = editedDataRow[columnName].ToString();

                    // Empty values and the exact lower-case strings "true" and "false" are
                    // skipped, so they keep their original type. Both "&apos;" and a bare "apos;"
                    // are turned back into a quote.
                    if (stringTextToConvert != "true" && stringTextToConvert != "false" && stringTextToConvert != "")
                    {
                        // For example, "It&apos;s" and "Itapos;s" both become "It's". The longer
                        // pattern is replaced first, because replacing "apos;" first would turn
                        // "&apos;" into "&'".
                        stringTextToConvert = stringTextToConvert.Replace("&apos;", "'").Replace("apos;", "'");
                        editedDataRow[columnName] = stringTextToConvert;
                    }
                }
            }

            return editedDataRow;
        }

        /// <summary>
        /// This function changes single quote marks to a save ready equivalent for a specified single DataRow
        /// for a specified field. The following conversion will be performed:
        /// 
        ///     ' => &amp;apos; 
        /// 
        /// The IsReadOnly property is temporarily set to false to allow the edit to occur, then it is
        /// set back to IsReadOnly = true.
        /// </summary>
        /// <param name="dataRow">The DataRow to edit.</param>
        /// <param name="columnName">The column name to examine and convert.</param>
        /// <returns>A DataRow with the appropriate single quote marks changed for a specified field.</returns>
        public DataRow ChangeSpecialCharactersForSaving(DataRow dataRow, string columnName)
        {
            DataRow editedDataRow = dataRow;
            bool readOnly;

            if (editedDataRow != null)
            {
                if (editedDataRow.Table.Columns.Contains(columnName))
                {
                    // ReadOnly is cleared only when it was set, and is set back once the value has
                    // been written.
                    readOnly = dataRow.Table.Columns[columnName].ReadOnly;
                    if (readOnly)
                    {
                        dataRow.Table.Columns[columnName].ReadOnly = false;
                    }

                    string stringTextToConvert = dataRow[columnName].ToString();
                    // Only the exact "true" and "false" are skipped; every other value, blanks
                    // included, is written back as text. For example, "It's" becomes "It&apos;s",
                    // the form changeSpecialCharactersForDisplay turns back.
                    if (stringTextToConvert != "true" && stringTextToConvert != "false")
                    {
                        stringTextToConvert = stringTextToConvert.Replace("'", "&apos;");
                        editedDataRow[columnName] = stringTextToConvert;
                    }

                    if (readOnly)
                    {
                        dataRow.Table.Columns[columnName].ReadOnly = true;
                    }
                }
            }

            return editedDataRow;
        }

        /// <summary>
        /// This function changes single quote marks to an sql save ready equivalent for a specified string
        /// depending on whether or not the string will be saved to the database or displayed.
        /// 
        ///     ' => '' 
        /// </summary>
        /// <param name="stringText">The string to examine and edit.</param>
        /// <param name="forSaving">The flag determining the appropriate conversion.</param>
        /// <returns>A string with the appropriate single quote marks changed.</returns>
        public string ConvertSpecialCharacters(string stringText, bool forSaving)
        {
            string convertedText = stringText;

            // Booleans stored as text pass through untouched in both directions.
            if (convertedText != "true" && convertedText != "false")
            {
                if (forSaving)
                {
                    // Doubles each quote for a SQL literal, so "It's" becomes "It''s".
                    convertedText = convertedText.Replace("'", "''");
                }
                else
                {
                    // Reverses the saving step, so "It''s" becomes "It's" again; a single quote on
                    // its own stays as it is.
                    convertedText = convertedText.Replace("''", "'");
                }
            }

            return convertedText;
        }


        /// <summary>
        /// This function returns the current highest ID value of the specified field of the specified DataTable.
        /// 
        /// </summary>
        /// <param name="dataTable">The DataTable to search.</param>
        /// <param name="idFieldName">The field name to examine for the highest value.</param>
        /// <returns>The current highest ID value.</returns>
        public int GetCurrentHighestID(DataTable dataTable, string idFieldName)
        {
            // Starting at 0 means a null or empty table, or one whose ids are all negative, gives
            // 0.
            int maxID = 0;

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Deleted rows are skipped because reading a field of a row in the Deleted
                    // state throws DeletedRowInaccessibleException.
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        // Blank and non-numeric ids are left out of the maximum.
                        if (isNumber(dataRow[idFieldName].ToString()))
                        {
                            maxID = Math.Max(maxID, Convert.ToInt32(dataRow[idFieldName].ToString()));
                        }
                    }
                }
            }

            return maxID;
        }

        /// <summary>
        /// This function returns the max ID for the database.
        /// 
        /// </summary>
        /// <param name="nextID">The next ID that will be used to set for a new record.</param>
        /// <param name="maxIDSprocName">The stored procedure to retrieve the max ID from the database.</param>
        /// <param name="tableName">The database table name of the table to be checked for max ID.</param>
        /// <param name="idFieldName">The field name to be examined.</param>
        /// <returns>The max ID for the database.</returns>
        public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
        {
            // The procedure's first row is read through the MAXID column; a DBNull there leaves
            // the database maximum at 0.
            string maxID = "MAXID";
            int maxIDInt = 0;
            DataTable dataTable = GetUserDataTable(maxIDSprocName, null, tableName);
            
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    if (!System.DBNull.Value.Equals(dataTable.Rows[0][maxID]))
                    {
                        maxIDInt = Convert.ToInt32(dataTable.Rows[0][maxID]);
                    }
                }
            }

            // Keeps the larger of the caller's candidate and the database maximum.
            if (nextID < maxIDInt)
            {
                nextID = maxIDInt;
            }

            // Any value below 500000 is raised by 500000 before the final increment. For example,
            // nextID 3 with MAXID 0 gives 500004, nextID 10 with MAXID 500120 gives 500121, and
            // nextID 499999 gives 1000000.
            if (nextID < 500000)
            {
                nextID = nextID + 500000;
            }

            nextID++;
            dataTable = null;

            return nextID;
        }

        /// <summary>
        /// This function gets a data set from a system data table based upon specified rows.
        /// 
        /// </summary>
        /// <param name="dataTable">The DataTable to search.</param>
        /// <param name="dataRows">The selected data rows.</param>
        /// <param name="limitRows">The flag to limit to a number of rows.</param>
        /// <param name="numberOfRows">The number of rows to limit to.</param>
        /// <param name="tableName">The table name of the new data set.</param>
        /// <returns>A new dataset from a system data table based upon specified rows.</returns>
        public DataTable GetDataTableFromDataRows(DataTable dataTable, DataRow[] dataRows, bool limitRows, int numberOfRows, string tableName)
        {
            // Filters the given table in place down to the rows in dataRows, compared by
            // reference. A null array leaves the table as it is, and an empty array clears it.
            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    // AcceptChanges first puts every row in the Unchanged state, so Delete below
                    // only marks rows instead of removing Added rows from the collection being
                    // enumerated; it also commits any edits the caller still had pending.
                    dataTable.AcceptChanges();

                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        if (!dataRowsContains(dataRows, dataRow))
                        {
                            dataRow.Delete();
                        }
                    }

                    // The second AcceptChanges removes the marked rows, so they do not reach a
                    // later SaveTable as deletions.
                    dataTable.AcceptChanges();
                }
                else
                {
                    dataTable.Clear();
                }
            }

            return dataTable;
        }


        /// <summary>
        /// This function gets a data set from a an existing data table based upon specified rows.
        /// 
        /// </summary>
        /// <param name="dataRows">The chosen rows to create the new DataSet from.</param>
        /// <param name="columns">The chosen columns for the new DataSet.</param>
        /// <param name="limitRows">The flag to limit to a number of rows.</param>
        /// <param name="numberOfRows">The number of rows to limit to.</param>
        /// <returns>A new dataset from a an existing data table based upon specified rows.</returns>
        public DataTable GetDataTableFromDataRows(DataRow[] dataRows, DataColumn[] columns, bool limitRows, int numberOfRows)
        {
            // Builds a separate table named after the source rows' table, with the given columns
            // and copies of the rows' values.
            DataTable newDataTable = new DataTable();

            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    DataRow[] newDataRows = new DataRow[dataRows.Length];
                    // The array is cloned, but the rows are not. Values are copied from the
                    // original rows, which stay in their own table.
                    newDataRows = (DataRow[])dataRows.Clone();

                    // A new, empty table with the source table's name is filled, so the caller's
                    // table and rows are left as they are.
                    newDataTable = new DataTable(dataRows[0].Table.TableName);
                    newDataTable.Rows.Clear();
                    newDataTable.AcceptChanges();

                    // A null columns array returns the named table with no columns and no rows.
                    if (columns != null)
                    {
                        foreach (DataColumn originalDataColumn in columns)
                        {
                            DataColumn newDataColumn = createNewColumn(originalDataColumn);
                            newDataTable.Columns.Add(newDataColumn);
                        }

                        // Values are copied by position over the source table's column count, so
                        // columns must list at least that many, in the same order as the source
                        // table.
                        newDataTable = fillNewDataTable(newDataTable, newDataRows, limitRows, numberOfRows);
                    }
                }
            }

            return newDataTable;
        }

        /// <summary>
        /// This function determines if the given container of DataRows contains a particular DataRow.
        /// </summary>
        /// <param name="dataRowsContainer">The collection of containing DataRows.</param>
        /// <param name="suspectDataRow">The suspected DataRow to search for.</param>
        /// <returns>True if the suspected DataRow is contained within the collection of DataRows.</returns>
        private bool dataRowsContains(DataRow[] dataRowsContainer, DataRow suspectDataRow)
        {
            // Compares row references, not values, so a different row holding the same data is not
            // found; the loop stops at the first hit.
            bool containsRow = false;

            foreach (DataRow dataRow in dataRowsContainer)
            {
                if (dataRow == suspectDataRow)
                {
                    containsRow = true;
                    break;
                }
            }

            return containsRow;
        }

        /// <summary>
        /// This function creates a new DataColumn object based upon an existing one.
        /// </summary>
        /// <param name="oldDataColumn">The column to mimic in the new DataColumn.</param>
        /// <returns>A new DataColumn that is the same as the original referenced DataColumn.</returns>
        private DataColumn createNewColumn(DataColumn oldDataColumn)
        {
            // Copies the schema settings of one column onto a new column that belongs to no table,
            // so it can be added to another table.
            DataColumn newDataColumn = new DataColumn();
            newDataColumn.AllowDBNull = oldDataColumn.AllowDBNull;
            newDataColumn.AutoIncrement = oldDataColumn.AutoIncrement;
            newDataColumn.AutoIncrementSeed = oldDataColumn.AutoIncrementSeed;
            newDataColumn.AutoIncrementStep = oldDataColumn.AutoIncrementStep;
            newDataColumn.Caption = oldDataColumn.Caption;
            newDataColumn.ColumnMapping = oldDataColumn.ColumnMapping;
            newDataColumn.ColumnName = oldDataColumn.ColumnName;
            newDataColumn.DataType = oldDataColumn.DataType;
            newDataColumn.DateTimeMode = oldDataColumn.DateTimeMode;
            newDataColumn.DefaultValue = oldDataColumn.DefaultValue;
            newDataColumn.Expression = oldDataColumn.Expression;
            newDataColumn.MaxLength = oldDataColumn.MaxLength;
            newDataColumn.ReadOnly = oldDataColumn.ReadOnly;
            newDataColumn.Unique = oldDataColumn.Unique;
            newDataColumn.Expression = oldDataColumn.Expression;

            return newDataColumn;
        }

        /// <summary>
        /// This function fills a new DataTable with the specified data and layout.
        /// </summary>
        /// <param name="newDataTable">The prepared new data table.</param>
        /// <param name="dataRows">The incoming data rows to pull data from.</param>
        /// <param name="limitRows">The toggle to limit the number of rows.</param>
        /// <param name="numberOfRows">The number of maximum rows to return.</param>
        /// <returns>The new data table with the specified data and schema requirements.</returns>
        private DataTable fillNewDataTable(DataTable newDataTable, DataRow[] dataRows, bool limitRows, int numberOfRows)
        {
            if (newDataTable != null)
            {
                if (dataRows != null)
                {
                    // With limitRows set, numberOfRows sets the loop count and the bounds check
                    // below caps it at the rows available: a limit of 3 over 10 rows gives 3, and
                    // a limit of 20 over 5 rows gives 5.
                    int numOfRows = dataRows.Length;

                    if (limitRows)
                    {
                        numOfRows = numberOfRows;
                    }

                    // The column count comes from the first source row's table, and all rows are
                    // assumed to share that layout.
                    int numOfColumns = dataRows[0].Table.Columns.Count;

                    for (int counter = 0; counter < numOfRows; counter++)
                    {
                        if (counter < dataRows.Length)
                        {
                            DataRow dataRow = dataRows[counter];
                            DataRow newDataRow = newDataTable.NewRow();
                            // BeginEdit and EndEdit group the value copies into one edit before
                            // the row is added in the Added state.
                            newDataRow.BeginEdit();

                            for (int x = 0; x < numOfColumns; x++)
                            {
                                newDataRow[x] = dataRow[x];
                            }

                            newDataRow.EndEdit();
                            newDataTable.Rows.Add(newDataRow);
                        }
                    }
                }
            }

            return newDataTable;
        }

        #region foreign key methods

        /// <summary>
        /// The order matters: the lookup table is placed in the DataSet first, then the relation is
        /// built on it, and last the name column receives an expression that names that relation.
        /// </summary>
        public void SetForeignKeys_Manufacturer(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            AddDataTable_Manufacturer(dataTable);

            string relationName = AddRelation_Manufacturer(dataTable, childIDFieldName);

            SetExpression_Manufacturer(dataTable, childNameFieldName, relationName);
        }

        public void AddDataTable_Manufacturer(DataTable dataTable)
        {
            // Manufacturers is created here only for its TABLE_NAME and its loader.
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers();

            if (dataTable != null)
            {
                // A table that is not in a DataSet gets no lookup table, and the call does
                // nothing.
                if (dataTable.DataSet != null)
                {
                    // A lookup table already present is kept, so currentModuleID only matters on
                    // the first call for a given DataSet.
                    if (!dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        DataTable foreignDataTable = DAL.LoadByModule(currentModuleID);

                        if (foreignDataTable != null)
                        {
                            // Copy gives the DataSet a table of its own, since a DataTable can
                            // belong to only one DataSet.
                            dataTable.DataSet.Tables.Add(foreignDataTable.Copy());
                        }
                    }
                }
            }

            DAL = null;
        }

        /// <summary>
        /// Relates the lookup table's id column to the child id column and returns the relation
        /// name, or "" when the table has no DataSet or the lookup table is missing.
        /// </summary>
        public string AddRelation_Manufacturer(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        DataTable parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        if (parentDataTable == null)
                        {
                            parentDataTable = DAL.Load();
                            dataTable.DataSet.Tables.Add(parentDataTable.Copy());

                            parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        }


                        // The name is built from both field names, so each child field gets its
                        // own relation and repeated calls produce the same name.
                        relationName = DAL.FIELD_MANUFACTURERID + "_" + childIDFieldName + "_DataRelation";
                        // The final false creates no constraints, so child ids with no parent row
                        // are allowed; for such rows the Parent() expression yields DBNull.
                        DataRelation relation = new DataRelation(relationName, parentDataTable.Columns[DAL.FIELD_MANUFACTURERID], dataTable.Columns[childIDFieldName], false);

                        // Adding a second relation with the same name would throw, so a repeated
                        // call for the same child field adds nothing.
                        if (!dataTable.DataSet.Relations.Contains(relation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(relation);
                        }

                    }
                }
            }

            DAL = null;

            return relationName;
        }

        /// <summary>
        /// Same three-step sequence for category items: lookup table, relation, then the name
        /// expression.
        /// </summary>
        public void SetForeignKeys_CategoryItem(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            AddDataTable_CategoryItem(dataTable);

            string relationName = AddRelation_CategoryItem(dataTable, childIDFieldName);

            SetExpression_CategoryItem(dataTable, childNameFieldName, relationName);
        }

        public void AddDataTable_CategoryItem(DataTable dataTable)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        DataTable foreignDataTable = null;
                        // A module id of 0 loads every category item; any other value loads that
                        // module's items only.
                        if (currentModuleID == 0)
                        {
                            foreignDataTable = DAL.Load();
                        }
                        else
                        {
                            foreignDataTable = DAL.LoadByModule(currentModuleID);
                        }

                        if (foreignDataTable != null)
                        {
                            // The copy keeps the DAL's own table out of this DataSet.
                            dataTable.DataSet.Tables.Add(foreignDataTable.Copy());
                        }
                    }
                }
            }

            DAL = null;
        }

        public string AddRelation_CategoryItem(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        DataTable parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        if (parentDataTable == null)
                        {
                            parentDataTable = DAL.Load();
                            dataTable.DataSet.Tables.Add(parentDataTable.Copy());

                            parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        }


                        // Relation names follow the same parent-field, child-field, _DataRelation
                        // pattern as the manufacturer relation.
                        relationName = DAL.FIELD_CATEGORYITEMID + "_" + childIDFieldName + "_DataRelation";
                        DataRelation relation = new DataRelation(relationName, parentDataTable.Columns[DAL.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);

                        if (!dataTable.DataSet.Relations.Contains(relation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(relation);
                        }

                    }
                }
            }

            DAL = null;

            return relationName;
        }

        /// <summary>
        /// The child name column is bound to the parent column of the same name, because
        /// childNameFieldName is passed as both the child and the parent field.
        /// </summary>
        public void SetForeignKeys_SewingPattern(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            AddDataTable_SewingPattern(dataTable);

            string relationName = AddRelation_SewingPattern(dataTable, childIDFieldName);

            SetExpression_SewingPattern(dataTable, childNameFieldName, childNameFieldName, relationName);
        }

        public void AddDataTable_SewingPattern(DataTable dataTable)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        // Sewing patterns come from Load_Domestic, with no module filter applied.
                        DataTable foreignDataTable = DAL.Load_Domestic();

                        if (foreignDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(foreignDataTable.Copy());
                        }
                    }
                }
            }

            DAL = null;
        }

        public string AddRelation_SewingPattern(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        DataTable parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        if (parentDataTable == null)
                        {
                            parentDataTable = DAL.Load();
                            dataTable.DataSet.Tables.Add(parentDataTable.Copy());

                            parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        }


                        // Relates the sewing pattern id column to the child id column without
                        // constraints.
                        relationName = DAL.FIELD_SEWINGPATTERNID + "_" + childIDFieldName + "_DataRelation";
                        DataRelation relation = new DataRelation(relationName, parentDataTable.Columns[DAL.FIELD_SEWINGPATTERNID], dataTable.Columns[childIDFieldName], false);

                        if (!dataTable.DataSet.Relations.Contains(relation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(relation);
                        }

                    }
                }
            }

            DAL = null;

            return relationName;
        }




        /// <summary>
        /// Like the sewing pattern form, the child name column reads the parent column of the same
        /// name.
        /// </summary>
        public void SetForeignKeys_ModuleItemImage(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            AddDataTable_ModuleItemImage(dataTable);

            string relationName = AddRelation_ModuleItemImage(dataTable, childIDFieldName);

            SetExpression_ModuleItemImage(dataTable, childNameFieldName, childNameFieldName, relationName);
        }

        public void AddDataTable_ModuleItemImage(DataTable dataTable)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        // The lookup rows come from LoadByModule_First for the current module id.
                        DataTable foreignDataTable = DAL.LoadByModule_First(currentModuleID);
                        if (foreignDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(foreignDataTable.Copy());
                        }
                    }
                }
            }

            DAL = null;
        }

        public string AddRelation_ModuleItemImage(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        DataTable parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        if (parentDataTable == null)
                        {
                            parentDataTable = DAL.LoadByModule(currentModuleID);
                            dataTable.DataSet.Tables.Add(parentDataTable.Copy());

                            parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        }


                        // The parent key is FIELD_MODULEITEMIMAGEMODULEITEMID, so child rows join
                        // on the module item id.
                        relationName = DAL.FIELD_MODULEITEMIMAGEMODULEITEMID + "_" + childIDFieldName + "_DataRelation";
                        DataRelation relation = new DataRelation(relationName, parentDataTable.Columns[DAL.FIELD_MODULEITEMIMAGEMODULEITEMID], dataTable.Columns[childIDFieldName], false);

                        if (!dataTable.DataSet.Relations.Contains(relation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(relation);
                        }

                    }
                }
            }

            DAL = null;

            return relationName;
        }



        /// <summary>
        /// Same three-step sequence for ratings.
        /// </summary>
        public void SetForeignKeys_Rating(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            AddDataTable_Rating(dataTable);

            string relationName = AddRelation_Rating(dataTable, childIDFieldName);

            SetExpression_Rating(dataTable, childNameFieldName, relationName);
        }

        public void AddDataTable_Rating(DataTable dataTable)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        // Ratings are always loaded through LoadByModule, including when the
                        // module id is 0.
                        DataTable foreignDataTable = DAL.LoadByModule(currentModuleID);

                        if (foreignDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(foreignDataTable.Copy());
                        }
                    }
                }
            }

            DAL = null;
        }

        public string AddRelation_Rating(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(DAL.TABLE_NAME))
                    {
                        DataTable parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        if (parentDataTable == null)
                        {
                            parentDataTable = DAL.Load();
                            dataTable.DataSet.Tables.Add(parentDataTable.Copy());

                            parentDataTable = dataTable.DataSet.Tables[DAL.TABLE_NAME];
                        }


                        // The relation joins FIELD_RATINGID to the child id column without
                        // constraints.
                        relationName = DAL.FIELD_RATINGID + "_" + childIDFieldName + "_DataRelation";
                        DataRelation relation = new DataRelation(relationName, parentDataTable.Columns[DAL.FIELD_RATINGID], dataTable.Columns[childIDFieldName], false);

                        if (!dataTable.DataSet.Relations.Contains(relation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(relation);
                        }

                    }
                }
            }

            DAL = null;

            return relationName;
        }


        /// <summary>
        /// Turns the child name column into a computed column that reads the manufacturer name
        /// through the relation, for example Parent(relationName) followed by the name field; the
        /// values shown come from the parent row.
        /// </summary>
        public void SetExpression_Manufacturer(DataTable dataTable, string childNameFieldName, string relationName)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    // The column must already exist; a missing column is skipped without error.
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + DAL.FIELD_MANUFACTURERNAME;
                }
            }
            DAL = null;
        }

        /// <summary>
        /// Same computed-column setup, reading the category item name through the relation.
        /// </summary>
        public void SetExpression_CategoryItem(DataTable dataTable, string childNameFieldName, string relationName)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + DAL.FIELD_CATEGORYITEMNAME;
                }
            }
            DAL = null;
        }        

        /// <summary>
        /// Reads the sewing pattern name constant through the relation.
        /// </summary>
        public void SetExpression_SewingPattern(DataTable dataTable, string childNameFieldName,  string relationName)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + DAL.FIELD_SEWINGPATTERNNAME;
                }
            }
            DAL = null;
        }

        /// <summary>
        /// The parent column is named by the caller instead of taken from a constant.
        /// </summary>
        public void SetExpression_SewingPattern(DataTable dataTable, string childNameFieldName, string parentNameFieldName, string relationName)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + parentNameFieldName;
                }
            }
            DAL = null;
        }




        /// <summary>
        /// Reads the image file name constant through the relation.
        /// </summary>
        public void SetExpression_ModuleItemImage(DataTable dataTable, string childNameFieldName, string relationName)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + DAL.FIELD_MODULEITEMIMAGEIMAGEFILENAME;
                }
            }
            DAL = null;
        }

        /// <summary>
        /// Caller-named parent column form, used by SetForeignKeys_ModuleItemImage with the child
        /// column's own name.
        /// </summary>
        public void SetExpression_ModuleItemImage(DataTable dataTable, string childNameFieldName, string parentNameFieldName, string relationName)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + parentNameFieldName;
                }
            }
            DAL = null;
        }


        /// <summary>
        /// Reads the rating name constant through the relation.
        /// </summary>
        public void SetExpression_Rating(DataTable dataTable, string childNameFieldName, string relationName)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings DAL =
                new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + DAL.FIELD_RATINGNAME;
                }
            }
            DAL = null;
        }


        #endregion

        /// <summary>
        /// Tries an integer parse first, then a decimal one: "12" and "1.5" give true, while "",
        /// "abc" and DBNull text give false.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                try
                {
                    // The decimal parse uses the current culture's number format.
                    decimal number = Convert.ToDecimal(numberText);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Adds each user column missing from the system table so the merge can carry user-only
        /// fields; columns already present are left as they are, even when their types differ.
        /// </summary>
        public DataTable SetColumns(DataTable systemDataTable, DataTable userDataTable)
        {
            foreach (DataColumn userDataColumn in userDataTable.Columns)
            {
                if (!systemDataTable.Columns.Contains(userDataColumn.ColumnName))
                {
                    DataColumn clonedUserDataColumn = CloneColumn(userDataColumn);
                    systemDataTable.Columns.Add(clonedUserDataColumn);
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Copies fewer settings than createNewColumn: AllowDBNull, AutoIncrement, MaxLength and
        /// Unique keep their defaults, so an added column accepts nulls and repeated values.
        /// </summary>
        public DataColumn CloneColumn(DataColumn originalDataColumn)
        {
            DataColumn clonedDataColumn = new DataColumn();
            clonedDataColumn.Caption = originalDataColumn.Caption;
            clonedDataColumn.ColumnMapping = originalDataColumn.ColumnMapping;
            clonedDataColumn.ColumnName = originalDataColumn.ColumnName;
            clonedDataColumn.DataType = originalDataColumn.DataType;
            clonedDataColumn.DefaultValue = originalDataColumn.DefaultValue;
            clonedDataColumn.Expression = originalDataColumn.Expression;
            clonedDataColumn.ReadOnly = originalDataColumn.ReadOnly;

            return clonedDataColumn;
        }

        /// <summary>
        /// Returns the first row whose field equals name, or null when the field is missing or
        /// nothing matches; name must not be null.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name, string fieldName)
        {
            DataRow dataRow = null;
            CommonFormatFunctions cff = new CommonFormatFunctions();

            if (dataTable.Columns.Contains(fieldName))
            {
                // The first attempt formats name with FormatStringForSave before filtering.
                DataRow[] foundRows = dataTable.Select(fieldName + " = '" + cff.FormatStringForSave(name) + "'");

                if (foundRows.Length > 0)
                {
                    dataRow = foundRows[0];
                }
                else
                {
                    string quote = "'";
                    if (name.Contains(quote))
                    {
                        // The fallback doubles single quotes, which is how a DataTable filter
                        // escapes them: "It's" becomes the literal 'It''s'.
                        name = name.Replace(quote, quote + quote);
                    }

                    foundRows = dataTable.Select(fieldName + " = '" + name + "'");

                    if (foundRows.Length > 0)
                    {
                        dataRow = foundRows[0];
                    }
                }
            }

            cff = null;
            return dataRow;
        }


        #endregion
        
    }
}
