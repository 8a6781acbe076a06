/*
 * Merges user-side rows into system-side DataTables, applying each row's change code (add, change
 * or delete) after an optional filter, and links lookup tables into a DataSet so name columns can
 * be shown. Every LoadUserData overload first aligns columns through SetColumns, then passes
 * matching user rows to SetUserData. SetUserData finds system rows through exists and getDataRow
 * and may call itself again after rewriting a row's change code. Each database call creates its
 * own DALManager. The SetForeignKeys_* methods run add-table, add-relation and set-expression in
 * that order, and currentModuleID decides which lookup rows are loaded.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    /// <summary>
    /// Apart from the two cached strings and currentModuleID, the class holds no data. Each table
    /// method changes the DataTable passed to it in place and returns that same object.
    /// </summary>
    public class zalteRexSystemUserDAO_Handler
    {
        #region Fields
        #region Strings
        #region SQL Commands
        #endregion SQL Commands
        #region SQL Functions
        #endregion SQL Functions
        #region SQL Operators

        #endregion SQL Operators
        #endregion Strings

        #region Field Constants
        /// <summary>
        /// SetUserData reads this column from each user row to choose the action. It also writes
        /// the column back into the user row when it turns an add into a change, or a change or
        /// delete into an add.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        #endregion Field Constants

        #region ChangeCode Enum
        /// <summary>
        /// These values are parsed from FIELD_CHANGECODE with Enum.Parse, which matches
        /// case-sensitively here. The text must therefore be exactly ADD, CHANGE, DELETE or
        /// UNKNOWN, and any other non-blank text makes Enum.Parse throw ArgumentException.
        /// </summary>
        public enum ChangeCode
        {
            ADD,
            CHANGE,
            DELETE,
            /// <summary>
            /// SetUserData's switch has no case for UNKNOWN, so a row with this code leaves the
            /// system table unchanged.
            /// </summary>
            UNKNOWN
        }
        #endregion ChangeCode Enum
        #region Connection, Data Directory, and Other Fields

        /// <summary>
        /// The getter refreshes this field from a new DALManager on every read, so a value passed
        /// to the setter only lasts until the next read.
        /// </summary>
        private string userConnectionString;

        /// <summary>
        /// An empty string means the directory is not loaded yet. ProgramDirectory fills it from
        /// DALManager on the first read and returns the cached value after that.
        /// </summary>
        private string programDirectory = "";

        /// <summary>
        /// When this is zero, AddDataTable_CategoryItem loads every category item; any other value
        /// limits it to that module. AddDataTable_Rating passes the value to LoadByModule whatever
        /// it is, zero included.
        /// </summary>
        public int currentModuleID = 0;
        #endregion Connection, Data Directory, and Other Fields
        #endregion Fields

        public zalteRexSystemUserDAO_Handler()
        {
        }
        #region Properties


        public string UserConnectionString
        {
            get
            {
                // Every read asks a fresh DALManager for the connection string and stores it in
                // the backing field before returning it.
                DALManager dalManager = new DALManager();
                userConnectionString = dalManager.UserConnectionString;
                dalManager = null;

                return (userConnectionString);
            }
            set
            {
                userConnectionString = value;
            }
        }

        public string ProgramDirectory
        {
            get
            {
                // Setting the property to an empty string clears the cache, so the next read
                // fetches the directory from DALManager again.
                if (programDirectory == "")
                {
                    DALManager dalManager = new DALManager();
                    programDirectory = dalManager.Directory_Program;
                    dalManager = null;

                    return (programDirectory);
                }
                else
                    return (programDirectory);
            }
            set
            {
                programDirectory = value;
            }
        }
        #endregion Properties

        /// <summary>
        /// Matches true, false, 1 and 0 after ToLower, so case does not matter. Any other text,
        /// including padded text such as " true", and null all return false.
        /// </summary>
        public bool ConvertStringToBoolean(string booleanString)
        {
            bool boolean = false;
            if (booleanString != null)
            {
                if (booleanString.ToLower() == "true")
                {
                    boolean = true;
                }
                else
                {
                    if (booleanString.ToLower() == "false")
                    {
                        boolean = false;
                    }
                    else
                    {
                        if (booleanString.ToLower() == "1")
                        {
                            boolean = true;
                        }
                        else
                        {
                            if (booleanString.ToLower() == "0")
                            {
                                boolean = false;
                            }
                        }
                    }
                }
            }
            return (boolean);
        }

        /// <summary>
        /// Returns 1 for true and 0 for false, for writing a flag as an integer.
        /// </summary>
        public int ConvertBooleanToInt(bool boolean)
        {
            int booleanInt = 0;
            if (boolean == true)
            {
                booleanInt = 1;
            }
            else
            {
                if (boolean == false)
                {
                    booleanInt = 0;
                }
            }

            return (booleanInt);
        }

        /// <summary>
        /// Uses a DALManager for this call only and returns whatever its GetSystemDataTable gives
        /// back, null included.
        /// </summary>
        public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;

            DALManager dalManager = new DALManager();
            dataTable = dalManager.GetSystemDataTable(sprocName, parameters, tableName);

            dalManager = null;

            return (dataTable);
        }

        /// <summary>
        /// Same as GetSystemDataTable but reads through DALManager.GetUserDataTable.
        /// </summary>
        public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;

            DALManager dalManager = new DALManager();
            dataTable = dalManager.GetUserDataTable(sprocName, parameters, tableName);

            dalManager = null;

            return (dataTable);
        }

        /// <summary>
        /// Applies every user row without filtering. SetColumns runs first so every user column
        /// exists in the system table before SetUserData copies values across by name.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
            }

            return (systemDataTable);
        }

        /// <summary>
        /// Also unfiltered, but each row goes through the two-key SetUserData, which finds system
        /// rows by the ID together with matchingFieldName.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string matchingFieldName, string isDeletedFieldName)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
            }

            return (systemDataTable);
        }

        /// <summary>
        /// Applies only user rows whose ID equals id. Each user row's ID is converted before the
        /// comparison, so every ID must parse as Int32.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, int id)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int rowID = Convert.ToInt32(userDataRow[idFieldName].ToString());
                if (rowID == id)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return (systemDataTable);
        }

        /// <summary>
        /// This overload filters on matchingFieldName rather than the ID. A row is applied when its
        /// matching value equals id and its deleted flag, parsed with Convert.ToBoolean, equals
        /// isDeleted. Convert.ToBoolean only accepts True or False text, so a flag stored as 1, 0
        /// or DBNull throws FormatException.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string matchingFieldName, int id, bool isDeleted)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

             foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int rowID = Convert.ToInt32(userDataRow[matchingFieldName].ToString());
                if (rowID == id)
                {
                    bool rowBoolean = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());

                    if (rowBoolean == isDeleted)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }

            return (systemDataTable);
        }
        /// <summary>
        /// A user row must match both the ID and the project ID to be applied. Both columns must be
        /// integers in every row whose ID is read.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string projectIDFieldName, int id, int projectid)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int rowID = Convert.ToInt32(userDataRow[idFieldName].ToString());
                if (rowID == id)
                {
                    int rowProjectID = Convert.ToInt32(userDataRow[projectIDFieldName].ToString());

                    if (rowProjectID == projectid)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }

            return (systemDataTable);
        }

        /// <summary>
        /// Both filters use the module columns: a row is applied when its module ID equals moduleid
        /// and its module item ID equals moduleitemid. idFieldName is only passed on to SetUserData
        /// for the row lookup.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string moduleIDFieldName, string moduleItemIDFieldName, int moduleid, int moduleitemid)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int rowID = Convert.ToInt32(userDataRow[moduleIDFieldName].ToString());
                if (rowID == moduleid)
                {
                    int rowModuleItemID = Convert.ToInt32(userDataRow[moduleItemIDFieldName].ToString());

                    if (rowModuleItemID == moduleitemid)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }

            return (systemDataTable);
        }

        /// <summary>
        /// Applies rows whose category ID equals categoryid. Each row's category value is converted
        /// first, so every value must parse as Int32.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string categoryIDFieldName, int categoryid)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int rowCategoryID = Convert.ToInt32(userDataRow[categoryIDFieldName].ToString());
                if (rowCategoryID == categoryid)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return (systemDataTable);
        }

        /// <summary>
        /// Compares names exactly and case-sensitively with string ==. A DBNull name reads as empty
        /// text, so passing "" for name selects the rows that have no name.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string nameFieldName, string name)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                string rowName = userDataRow[nameFieldName].ToString();
                if (rowName == name)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return (systemDataTable);
        }

        /// <summary>
        /// Applies rows whose deleted flag equals isDeleted. Each flag must be True or False text
        /// for Convert.ToBoolean; a DBNull flag reads as empty text and throws.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, bool isDeleted)
        {
            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                bool rowIsDeleted = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());
                if (rowIsDeleted == isDeleted)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return (systemDataTable);
        }

        /// <summary>
        /// Delegates to the bool overload with isDeleted set to false, so the result contains only
        /// the user rows not flagged as deleted.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string isIncludedFieldName, bool isIncluded)
        {
            systemDataTable = LoadUserData(systemDataTable, userDataTable, idFieldName, isDeletedFieldName, false);
            return (systemDataTable);
        }

        /// <summary>
        /// brandIDList is split on every character of delimiter. For example, "3,7" with "," gives
        /// 3 and 7, so a row with brand 7 is applied. The break ends the scan at the first hit, so
        /// a list that names a brand twice still applies its row once. Every list entry and every
        /// row's brand value must parse as Int32.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string brandIDFieldName, string brandIDList, string delimiter)
        {
            char[] splitter = delimiter.ToCharArray();
            string[] brandIDs = brandIDList.Split(splitter);

            systemDataTable = SetColumns(systemDataTable, userDataTable);

            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int brandID = Convert.ToInt32(userDataRow[brandIDFieldName].ToString());
                foreach (String testID in brandIDs)
                {
                    if (brandID == Convert.ToInt32(testID))
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        break;
                    }
                }
            }

            return (systemDataTable);
        }

        /// <summary>
        /// Applies one user row to the system table according to its change code and returns that
        /// same table. The user row changes too: its FIELD_CHANGECODE is rewritten when the case
        /// switches, and apos; markers in its copied text columns are replaced in place.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName)
        {
            if ((systemDataTable != null) && (userDataRow != null))
            {
                // Get ChangeCode
                ChangeCode changeCode = ChangeCode.UNKNOWN;

                // Blank, whitespace-only and DBNull codes all read as empty text after Trim, so
                // they are treated as ADD.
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
                    case ChangeCode.ADD:
                        // An ADD for an ID that is already present becomes a CHANGE. Running the
                        // same user rows twice therefore updates the existing rows instead of
                        // duplicating them.
                        bool rowExists = exists(systemDataTable, userDataRow, idFieldName);

                        if (rowExists)
                        {
                            // Make update data row instead
                            userDataRow[FIELD_CHANGECODE] = "CHANGE";
                            systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        }
                        else
                        {
                            // Add row
                            DataRow newDataRow = systemDataTable.NewRow();
                            string columnName = "";

                            // Only columns present in both tables are copied. System columns that
                            // the user table lacks keep their default value in the new row.
                            for(int i = 0; i < systemDataTable.Columns.Count; i++)
                            {
                                columnName = systemDataTable.Columns[i].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);
                                    newDataRow[columnName] = userDataRow[columnName];
                                }
                            }

                            // Rows.Add gives the new row the Added state, so a later
                            // DataRow.Delete on it removes the row outright instead of marking it.
                            systemDataTable.Rows.Add(newDataRow);
                        }
                        break;

                    case ChangeCode.CHANGE:
                        // Looks the row up by ID alone, so the user ID must parse as Int32. Only
                        // the first system row with that ID is updated.
                        DataRow dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));

                        if (dataRow != null)
                        {
                            string columnName = "";

                            // Update row
                            for (int i = 0; i < dataRow.Table.Columns.Count; i++)
                            {
                                columnName = systemDataTable.Columns[i].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    bool updateColumn = false;

                                    // Image columns are overwritten only by a non-empty user
                                    // value, so a user row that leaves an image blank keeps the
                                    // system's image. Every other shared column is copied even
                                    // when the user value is DBNull.
                                    if (columnName.ToLower().Contains("embeddedimage") || columnName.ToLower().Contains("imagefilename"))
                                    {
                                        if (!string.IsNullOrEmpty(userDataRow[columnName].ToString()))
                                        {
                                            updateColumn = true;
                                        }
                                    }
                                    else
                                    {
                                        updateColumn = true;
                                    }

                                    if (updateColumn)
                                    {
                                        dataRow[columnName] = userDataRow[columnName];
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Add row
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            // When the ID is not in the system table, the row is recoded as ADD
                            // and run again. The return value can be dropped because the table is
                            // changed in place.
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        }
                        break;

                    case ChangeCode.DELETE:
                        dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));

                        // Without a flag column the row goes through DataRow.Delete: a row added
                        // in this pass disappears, and an existing row is marked Deleted. With a
                        // flag column the row stays and only its flag is set to true.
                        if (dataRow != null)
                        {
                            // Set row to be deleted
                            if (isDeletedFieldName == "")
                            {
                                dataRow.Delete();
                            }
                            else
                            {
                                dataRow[isDeletedFieldName] = true;
                            }
                        }
                        else
                        {
                            // Add row
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            // A DELETE for an ID the system table lacks is recoded as ADD, so the
                            // user row is inserted as given.
                            SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        }
                        break;
                }
            }
            return (systemDataTable);
        }

        /// <summary>
        /// Follows the same flow as the four-argument SetUserData, but identifies system rows by
        /// the pair idFieldName and matchingFieldName. This lets one ID appear in several system
        /// rows that differ in the matching column.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName, string isDeletedFieldName)
        {
            if ((systemDataTable != null) && (userDataRow != null))
            {
                // Get ChangeCode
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
                    case ChangeCode.ADD:
                        // exists checks the pair, so an ID that is present only with a different
                        // matching value is added as a new row.
                        bool rowExists = exists(systemDataTable, userDataRow, idFieldName, matchingFieldName);

                        if (rowExists)
                        {
                            // Make update data row instead
                            userDataRow[FIELD_CHANGECODE] = "CHANGE";
                            // The recursive call takes the CHANGE path, which looks the row up
                            // again by the same pair.
                            systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
                        }
                        else
                        {
                            // Add row
                            DataRow newDataRow = systemDataTable.NewRow();
                            string columnName = "";

                            for(int i = 0; i < systemDataTable.Columns.Count; i++)
                            {
                                columnName = systemDataTable.Columns[i].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);
                                    newDataRow[columnName] = userDataRow[columnName];
                                }
                            }

                            systemDataTable.Rows.Add(newDataRow);
                        }
                        break;

                    case ChangeCode.CHANGE:
                        DataRow dataRow;
                        // A numeric matching value looks the row up by the pair; blank or
                        // non-numeric text falls back to the ID alone. For ID 5 and matching value
                        // 7, only a system row holding both 5 and 7 is updated. For ID 5 with a
                        // blank matching value, the first row with ID 5 is updated.
                        if (isNumber(userDataRow[matchingFieldName].ToString()))
                        {
                            dataRow = getDataRow(systemDataTable, idFieldName,
                                Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                matchingFieldName,
                                Convert.ToInt32(userDataRow[matchingFieldName].ToString()));
                        }
                        else
                        {
                            dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                        }

                        if (dataRow != null)
                        {
                            string columnName = "";

                            // Update row
                            for (int i = 0; i < dataRow.Table.Columns.Count; i++)
                            {
                                columnName = systemDataTable.Columns[i].ColumnName;
                                if (userDataRow.Table.Columns.Contains(columnName))
                                {
                                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, columnName);

                                    bool updateColumn = false;

                                    // A blank matching key never overwrites the system row's key,
                                    // so the row stays findable by the pair; nor do the other columns
                                    // such a row, which names no link of its own, holds empty.
                                    if (columnName == matchingFieldName || (!isNumber(userDataRow[matchingFieldName].ToString()) && userDataRow[columnName] == DBNull.Value))
                                    {
                                        if (!string.IsNullOrEmpty(userDataRow[columnName].ToString()))
                                        {
                                            updateColumn = true;
                                        }
                                    }
                                    else
                                    {
                                        if (columnName.ToLower().Contains("embeddedimage") || columnName.ToLower().Contains("imagefilename"))
                                        {
                                            if (!string.IsNullOrEmpty(userDataRow[columnName].ToString()))
                                            {
                                                updateColumn = true;
                                            }
                                        }
                                        else
                                        {
                                            updateColumn = true;
                                        }
                                    }

                                    if (updateColumn)
                                    {
                                        dataRow[columnName] = userDataRow[columnName];
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Add row
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            // If the lookup finds nothing, the row is recoded as ADD and run
                            // again. The ADD path then checks the pair through exists.
                            SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
                        }
                        break;

                    case ChangeCode.DELETE:
                        // DELETE chooses its row with the same numeric test on the matching value
                        // that CHANGE uses.
                        if (isNumber(userDataRow[matchingFieldName].ToString()))
                        {
                            dataRow = getDataRow(systemDataTable, idFieldName,
                                Convert.ToInt32(userDataRow[idFieldName].ToString()),
                                matchingFieldName,
                                Convert.ToInt32(userDataRow[matchingFieldName].ToString()));
                        }
                        else
                        {
                            dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString())); ;
                        }

                        if (dataRow != null)
                        {
                            // Set row to be deleted
                            if (isDeletedFieldName == "")
                            {
                                dataRow.Delete();
                            }
                            else
                            {
                                dataRow[isDeletedFieldName] = true;
                            }
                        }
                        else
                        {
                            // Add row
                            userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                            // A DELETE that finds no row by the pair, or by the ID when the
                            // matching value is not numeric, inserts the user row as a new row.
                            SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
                        }
                        break;
                }
            }
            return (systemDataTable);
        }

        private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName)
        {
            bool exists = false;

            // The ID is quoted in the filter, and the DataTable expression engine converts it to
            // the ID column's type for the comparison. A true result only means that at least one
            // row matched.
            DataRow[] matchingDataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'");

            if (matchingDataRows.Length > 0)
            {
                exists = true;
            }

            return (exists);
        }

        /// <summary>
        /// Builds an unquoted filter from the raw text, such as idFieldName = 5 AND
        /// matchingFieldName = 7, so both values must be valid number literals.
        /// </summary>
        private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName)
        {
            bool exists = false;

            string id = "";
            if (!string.IsNullOrEmpty(userDataRow[idFieldName].ToString()))
                id = userDataRow[idFieldName].ToString();

            string matchingid = "";
            if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()))
                matchingid = userDataRow[matchingFieldName].ToString();

            string filterScript = "";
            if (!string.IsNullOrEmpty(id))
                filterScript = idFieldName + " = " + id;
            if (!string.IsNullOrEmpty(matchingid))
                filterScript = filterScript + " AND " + matchingFieldName + " = " + matchingid;

            // When both values are empty the filter is empty and Select returns every row, so any
            // non-empty table reports a match.
            DataRow[] matchingDataRows = systemDataTable.Select(filterScript);

            if (matchingDataRows.Length > 0)
            {
                exists = true;
            }

            return (exists);
        }

        /// <summary>
        /// Returns the first row whose ID equals id, or null if none matches. The quoted number is
        /// converted to the column's type by the expression engine.
        /// </summary>
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
        {
            DataRow dataRow = null;

            DataRow[] dataRows = dataTable.Select(idFieldName + " = '" + id + "'");
            if (dataRows.Length > 0)
            {
                dataRow = dataRows[0];
            }

            return (dataRow);
        }

        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id, string matchingFieldName, int matchingid)
        {
            DataRow dataRow = null;

            // Wraps both columns in Convert(..., 'System.Int32'), so string-typed key columns
            // still compare as numbers. Every value the filter evaluates must convert to Int32.
            DataRow[] dataRows = dataTable.Select("Convert(" +
                idFieldName + ", 'System.Int32') = " + id +
                " AND Convert(" + matchingFieldName + ", 'System.Int32') = " + matchingid);

            if (dataRows.Length > 0)
            {
                dataRow = dataRows[0];
            }

            return (dataRow);
        }

        /// <summary>
        /// Runs the procedure against the connection string passed in, not UserConnectionString,
        /// and returns DALManager's success flag.
        /// </summary>
        public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
        {
            bool success = false;

            DALManager dalManager = new DALManager();
            success = dalManager.ExecuteSproc(sprocName, parameters, connectionString);
            dalManager = null;

            return (success);
        }

        /// <summary>
        /// Clears ReadOnly only for the write and then restores the column's previous setting, so
        /// code can still set read-only columns. Returns true in every case, including when the
        /// table is null or lacks the column and nothing is written.
        /// </summary>
        public bool SetField(DataTable dataTable, DataRow dataRow, string fieldName, object value)
        {
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(fieldName))
                {
                    bool isReadOnly = dataTable.Columns[fieldName].ReadOnly;
                    dataTable.Columns[fieldName].ReadOnly = false;
                    dataRow[fieldName] = value;
                    dataTable.Columns[fieldName].ReadOnly = isReadOnly;
                }
            }
            return (true);
        }

        public void displayMessage(string message, string caption, MessageBoxButtons buttons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            // Passes null as the owner, so no parent form is given to MsgBox. The button the user
            // picks is not returned.
            commonFormFunctions.MsgBox(null, message, caption, buttons);
            commonFormFunctions = null;
        }

        /// <summary>
        /// Changes the row in place and returns the same instance. For example, Oapos;Brien becomes
        /// O'Brien. The exact values true, false and empty are skipped, so lowercase flag text is
        /// never reassigned.
        /// </summary>
        public DataRow changeSpecialCharactersForDisplay(DataRow dataRow, string columnName)
        {
            DataRow newDataRow = dataRow;
            if (newDataRow != null)
            {
                if (newDataRow.Table.Columns.Contains(columnName))
                {
                    string columnContents = newDataRow[columnName].ToString();

                    if (columnContents != "true" && columnContents != "false" && columnContents != "")
                    {
                        columnContents = columnContents.Replace("apos;", "'");
                        newDataRow[columnName] = columnContents;
                    }
                }
            }
            return (newDataRow);
        }

        /// <summary>
        /// Skips deleted rows, whose current values cannot be read, and IDs that fail isNumber. An
        /// empty or null table gives 0, and because the scan starts at 0, negative IDs never lower
        /// the result.
        /// </summary>
        public int GetCurrentHighestID(DataTable dataTable, string idFieldName)
        {
            int currentHighestID = 0;
            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        if (isNumber(dataRow[idFieldName].ToString()))
                        {
                            currentHighestID = Math.Max(currentHighestID, Convert.ToInt32(dataRow[idFieldName].ToString()));
                        }
                    }
                }
            }

            return (currentHighestID);
        }

        /// <summary>
        /// Takes the larger of nextID and the stored MAXID, shifts a value below 500000 up by
        /// 500000, then adds one. For nextID 10 and MAXID 500020: 500020 stays as it is, then
        /// becomes 500021. For nextID 3 and no MAXID row: 3 becomes 500003, then 500004.
        /// </summary>
        public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
        {
            string maxIDFieldName = "MAXID";

            int maxID = 0;

            DataTable dataTable = GetUserDataTable(maxIDSprocName, null, tableName);
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    // A DBNull MAXID, like a missing table or an empty result, leaves maxID at 0,
                    // so nextID alone decides the result.
                    if (!DBNull.Value.Equals(dataTable.Rows[0][maxIDFieldName]))
                    {
                        maxID = Convert.ToInt32(dataTable.Rows[0][maxIDFieldName]);
                    }
                }
            }

            if (nextID < maxID)
            {
                nextID = maxID;
            }

            if (nextID < 500000)
            {
                nextID = nextID + 500000;
            }

            nextID++;

            dataTable = null;

            return (nextID);
        }

        /// <summary>
        /// The order matters. AddRelation only builds a relation when the category table is already
        /// in the DataSet, and SetExpression needs the relation name that AddRelation returns.
        /// </summary>
        public void SetForeignKeys_CategoryItem(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            AddDataTable_CategoryItem(dataTable);
            string relationName = AddRelation_CategoryItem(dataTable, childIDFieldName);
            SetExpression_CategoryItem(dataTable, childNameFieldName, relationName);
        }

        /// <summary>
        /// Only works when dataTable belongs to a DataSet. It adds a copy because a DataTable can
        /// belong to only one DataSet. An existing table with the same name is kept, so a later
        /// call with a different currentModuleID does not reload it.
        /// </summary>
        public void AddDataTable_CategoryItem(DataTable dataTable)
        {
            CategoryItems categoryItems = new CategoryItems();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        DataTable categoryItemsTable = null;
                        if (currentModuleID == 0)
                        {
                            categoryItemsTable = categoryItems.Load();
                        }
                        else
                        {
                            categoryItemsTable = categoryItems.LoadByModule(currentModuleID);
                        }
                        if (categoryItemsTable != null)
                        {
                            dataTable.DataSet.Tables.Add(categoryItemsTable.Copy());
                        }
                    }
                }
            }

            categoryItems = null;
        }

        /// <summary>
        /// Returns an empty name and adds nothing when the table has no DataSet or the category
        /// table is missing. The name joins the parent ID field and the child column, so repeated
        /// calls for the same child column reuse a single relation.
        /// </summary>
        public string AddRelation_CategoryItem(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";

            CategoryItems categoryItems = new CategoryItems();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        DataTable categoryItemsTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                        if (categoryItemsTable == null)
                        {
                            categoryItemsTable = categoryItems.Load();
                            dataTable.DataSet.Tables.Add(categoryItemsTable.Copy());
                            categoryItemsTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                        }

                        relationName = categoryItems.FIELD_CATEGORYITEMID + "_" + childIDFieldName + "_DataRelation";

                        // With createConstraints set to false, no unique or foreign-key constraint
                        // is added, so child IDs that have no parent row are still allowed.
                        DataRelation dataRelation = new DataRelation(relationName, categoryItemsTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);

                        if (!dataTable.DataSet.Relations.Contains(dataRelation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                    }
                }
            }

            categoryItems = null;

            return (relationName);
        }

        public void SetForeignKeys_Project(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            AddDataTable_Project(dataTable);
            string relationName = AddRelation_Project(dataTable, childIDFieldName);
            // The child name column is also used as the parent column name, so the project table
            // must have a column with that same name.
            SetExpression_Project(dataTable, childNameFieldName, childNameFieldName, relationName);
        }

        /// <summary>
        /// Copies the project table into the DataSet once, like AddDataTable_CategoryItem, without
        /// using currentModuleID.
        /// </summary>
        public void AddDataTable_Project(DataTable dataTable)
        {
            Projects projects = new Projects();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(projects.TABLE_NAME))
                    {
                        // Only Load_Domestic rows are linked, so a child pointing to a project
                        // outside that set shows no name.
                        DataTable projectsTable = projects.Load_Domestic();
                        if (projectsTable != null)
                        {
                            dataTable.DataSet.Tables.Add(projectsTable.Copy());
                        }
                    }
                }
            }

            projects = null;
        }

        /// <summary>
        /// Follows the AddRelation_CategoryItem pattern, relating the project ID column to the
        /// child ID column under a name built the same way.
        /// </summary>
        public string AddRelation_Project(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";

            Projects projects = new Projects();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(projects.TABLE_NAME))
                    {
                        DataTable projectsTable = dataTable.DataSet.Tables[projects.TABLE_NAME];
                        if (projectsTable == null)
                        {
                            projectsTable = projects.Load();
                            dataTable.DataSet.Tables.Add(projectsTable.Copy());
                            projectsTable = dataTable.DataSet.Tables[projects.TABLE_NAME];
                        }

                        relationName = projects.FIELD_PROJECTID + "_" + childIDFieldName + "_DataRelation";

                        DataRelation dataRelation = new DataRelation(relationName, projectsTable.Columns[projects.FIELD_PROJECTID], dataTable.Columns[childIDFieldName], false);

                        if (!dataTable.DataSet.Relations.Contains(dataRelation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                    }
                }
            }

            projects = null;

            return (relationName);
        }

        public void SetForeignKeys_Rating(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            AddDataTable_Rating(dataTable);
            string relationName = AddRelation_Rating(dataTable, childIDFieldName);
            SetExpression_Rating(dataTable, childNameFieldName, relationName);
        }

        /// <summary>
        /// Always loads by currentModuleID, so a zero module ID is passed to LoadByModule instead
        /// of loading every rating.
        /// </summary>
        public void AddDataTable_Rating(DataTable dataTable)
        {
            Ratings ratings = new Ratings();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(ratings.TABLE_NAME))
                    {
                        DataTable ratingsTable = ratings.LoadByModule(currentModuleID);
                        if (ratingsTable != null)
                        {
                            dataTable.DataSet.Tables.Add(ratingsTable.Copy());
                        }
                    }
                }
            }

            ratings = null;
        }

        /// <summary>
        /// Follows the AddRelation_CategoryItem pattern, relating the rating ID column to the child
        /// ID column. It returns an empty name when the ratings table is absent.
        /// </summary>
        public string AddRelation_Rating(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";

            Ratings ratings = new Ratings();

            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(ratings.TABLE_NAME))
                    {
                        DataTable ratingsTable = dataTable.DataSet.Tables[ratings.TABLE_NAME];
                        if (ratingsTable == null)
                        {
                            ratingsTable = ratings.Load();
                            dataTable.DataSet.Tables.Add(ratingsTable.Copy());
                            ratingsTable = dataTable.DataSet.Tables[ratings.TABLE_NAME];
                        }

                        relationName = ratings.FIELD_RATINGID + "_" + childIDFieldName + "_DataRelation";

                        DataRelation dataRelation = new DataRelation(relationName, ratingsTable.Columns[ratings.FIELD_RATINGID], dataTable.Columns[childIDFieldName], false);

                        if (!dataTable.DataSet.Relations.Contains(dataRelation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                    }
                }
            }

            ratings = null;

            return (relationName);
        }

        public void SetExpression_CategoryItem(DataTable dataTable, string childNameFieldName, string relationName)
        {
            CategoryItems categoryItems = new CategoryItems();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    // Makes the child name column a computed, read-only column that shows the
                    // parent's category item name through the relation. A child with no matching
                    // parent shows DBNull.
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                }
            }

            categoryItems = null;
        }

        /// <summary>
        /// Same as the overload above, but the parent column to show is passed in instead of the
        /// project name field.
        /// </summary>
        public void SetExpression_Project(DataTable dataTable, string childNameFieldName, string parentNameFieldName, string relationName)
        {
            Projects projects = new Projects();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    // The parent column named here must exist in the project table for the
                    // expression to resolve.
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + parentNameFieldName;
                }
            }

            projects = null;
        }

        public void SetExpression_Rating(DataTable dataTable, string childNameFieldName, string relationName)
        {
            Ratings ratings = new Ratings();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    // Computes the rating name from the parent row through the relation, so the
                    // column becomes read-only and shows DBNull when no rating matches.
                    dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + ratings.FIELD_RATINGNAME;
                }
            }

            ratings = null;
        }

        /// <summary>
        /// Accepts any text that Convert.ToInt32 or Convert.ToDecimal can parse with the current
        /// culture: "12" and "12.5" pass, while "" and "abc" fail. Convert.ToInt32 returns 0 for
        /// null, so null also counts as a number.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return (true);
            }
            catch
            {
                try
                {
                    decimal number2 = Convert.ToDecimal(numberText);
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }
        }

        /// <summary>
        /// Adds each user column that the system table lacks, matched by name. Same-named columns
        /// are left as they are even if their types differ, and existing system rows get the new
        /// column's default value.
        /// </summary>
        public DataTable SetColumns(DataTable systemDataTable, DataTable userDataTable)
        {
            foreach (DataColumn userDataColumn in userDataTable.Columns)
            {
                if (!systemDataTable.Columns.Contains(userDataColumn.ColumnName))
                {
                    DataColumn systemDataColumn = CloneColumn(userDataColumn);
                    systemDataTable.Columns.Add(systemDataColumn);
                }
            }
            return (systemDataTable);
        }

        /// <summary>
        /// Copies only the caption, mapping, name, type, default value, expression and read-only
        /// flag. Other settings, such as AllowDBNull, MaxLength and Unique, keep DataColumn's
        /// defaults.
        /// </summary>
        public DataColumn CloneColumn(DataColumn originalDataColumn)
        {
            DataColumn newDataColumn = new DataColumn();

            newDataColumn.Caption = originalDataColumn.Caption;
            newDataColumn.ColumnMapping = originalDataColumn.ColumnMapping;
            newDataColumn.ColumnName = originalDataColumn.ColumnName;
            newDataColumn.DataType = originalDataColumn.DataType;
            newDataColumn.DefaultValue = originalDataColumn.DefaultValue;
            newDataColumn.Expression = originalDataColumn.Expression;
            newDataColumn.ReadOnly = originalDataColumn.ReadOnly;

            return (newDataColumn);
        }

        /// <summary>
        /// First tries the name as FormatStringForSave returns it. If that finds nothing, it tries
        /// the raw name with each single quote doubled so the filter literal stays valid: O'Brien
        /// is searched as 'O''Brien'. Returns the first hit, or null when nothing matches or the
        /// column is missing.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name, string fieldName)
        {
            DataRow dataRow = null;

            CommonFormatFunctions formatter = new CommonFormatFunctions();

            if (dataTable.Columns.Contains(fieldName))
            {
                 DataRow[] dataRows = dataTable.Select(fieldName + " = '" + formatter.FormatStringForSave(name) + "'");
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                    else
                    {
                        // Check if imported item
                        string quoteText = "'";
                        if (name.Contains(quoteText))
                        {
                            name = name.Replace(quoteText, quoteText + quoteText);
                        }
                        dataRows = dataTable.Select(fieldName + " = '" + name + "'");
                        if (dataRows.Length > 0)
                        {
                            dataRow = dataRows[0];
                        }
                    }
            }
            formatter = null;

            return (dataRow);
        }
    }
}
