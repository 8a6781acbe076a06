/*
 * Copies rows of the INVENTORYTHREAD table in a Microsoft Access database, over OLE DB, to and
 * from an in-memory DataTable. Loading builds one SELECT, which adds a constant false deletion
 * flag, and hands the result to the update handler to merge into the caller's table. Saving either
 * passes the whole table to the handler with adapter-style insert, update and delete commands and
 * then accepts its changes, or picks one row by ID and acts on its RowState through Create, Update
 * or Delete. Create and Update each call Exists first and hand off to the other, so either one
 * inserts or updates as needed. Update deletes rows whose deletion flag is set.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;


namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Holds only readonly name strings and the public currentDataTable field; every method creates
    /// its own easySuiteUpdateDAO_Handler for SQL keywords, connection strings and script
    /// execution.
    /// </summary>
    public class UserInventoryThreads
    {
        #region Constant values - field names, table names, script characters, etc.

        public DataTable currentDataTable;

        /// <summary>
        /// The one table that every script in this class reads, writes or deletes from.
        /// </summary>
        public readonly string TABLE_NAME = "INVENTORYTHREAD";
        public readonly string PLURAL_TABLE_NAME = "INVENTORYTHREADS";
        public readonly string INVENTORY_TABLE_NAME = "INVENTORY";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";

        /// <summary>
        /// Key column: Find, Load by id, the UPDATE and DELETE WHERE clauses and the Save(table,
        /// id) row filter all match on it.
        /// </summary>
        public readonly string FIELD_INVENTORYTHREADID = "ITID";
        public readonly string FIELD_INVENTORYTHREADROWNUMBER = "INVENTORYTHREADROWNUMBER";
        public readonly string FIELD_INVENTORYTHREADINVENTORYID = "INVENTORYTHREADINVENTORYID";
        public readonly string FIELD_INVENTORYNAME = "INVENTORYNAME";
        public readonly string FIELD_INVENTORYTHREADBRANDID = "INVENTORYTHREADBRANDID";
        public readonly string FIELD_BRANDNAME = "BRANDNAME";
        public readonly string FIELD_INVENTORYTHREADTHREADID = "INVENTORYTHREADTHREADID";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_INVENTORYTHREADAMOUNT = "INVENTORYTHREADAMOUNT";
        public readonly string FIELD_INVENTORYTHREADLOCATION = "INVENTORYTHREADLOCATION";
        public readonly string FIELD_INVENTORYTHREADNOTES = "INVENTORYTHREADNOTES";
        /// <summary>
        /// Not read from the table: getMainSelectScript fills it with a literal false, and Update
        /// reads it to choose between writing the row and deleting it. No insert or update
        /// statement here writes it.
        /// </summary>
        public readonly string FIELD_INVENTORYTHREADISDELETED = "INVENTORYTHREADISDELETED";

        public readonly string FIELD_INVENTORYID = "INVENTORYID";
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_THREADID = "THREADID";

        #endregion

        #region Constructor / initialization procedures

        /// <summary>
        /// Needs no setup, because each method builds the handler objects it uses.
        /// </summary>
        public UserInventoryThreads()
        {

        }

        #endregion

        #region Create / Read / Update / Delete methods - general purpose

        /// <summary>
        /// Loads every INVENTORYTHREAD row, with no WHERE clause, and lets the handler merge them
        /// into systemDataTable keyed on the ITID column. The handler's result replaces the
        /// caller's table reference.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            // Call the "GetUserDataTable" and "LoadUserData" methods of the update handler
            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();

            // Starts from the shared column list so that both Load overloads and Find return the
            // same columns.
            string sqlScript = getMainSelectScript();
            DataTable userDataTable = updateDAOHandler.GetUserDataTable(sqlScript, TABLE_NAME);
            {
                // The empty string is passed through to the handler as given.
                systemDataTable = updateDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_INVENTORYTHREADID, "");
            }

            updateDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Same as the full Load but limited to one ID. For id 7 the script ends with the handler's
        /// WHERE text followed by "ITID = 7", and the id is also passed to LoadUserData.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            // Call the "GetUserDataTable" and "LoadUserData" methods of the update handler
            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            // The select script ends with a space after the table name, so the WHERE clause can be
            // appended directly.
            sqlScript += updateDAOHandler.SQLSCRIPT_WHERE + FIELD_INVENTORYTHREADID + " = ";
            sqlScript += id;

            DataTable userDataTable = updateDAOHandler.GetUserDataTable(sqlScript, TABLE_NAME);
            {
                systemDataTable = updateDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_INVENTORYTHREADID, "", id); 
            }

            updateDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Builds SELECT ITID, row number, inventory, brand and thread IDs, amount, location and
        /// notes, then a literal false aliased as INVENTORYTHREADISDELETED, FROM INVENTORYTHREAD.
        /// It ends with a trailing space so that callers can append a WHERE clause.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();

            // The literal false gives each loaded row a deletion flag set to false, which Update
            // later reads through ConvertStringToBoolean.
            string sqlScript = updateDAOHandler.SQLSCRIPT_SELECT +
                               FIELD_INVENTORYTHREADID + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                               FIELD_INVENTORYTHREADROWNUMBER + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                               FIELD_INVENTORYTHREADINVENTORYID + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                               FIELD_INVENTORYTHREADBRANDID + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER + 
                               FIELD_INVENTORYTHREADTHREADID + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                               FIELD_INVENTORYTHREADAMOUNT + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                               FIELD_INVENTORYTHREADLOCATION + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                               FIELD_INVENTORYTHREADNOTES + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                               "false" + updateDAOHandler.SQLSCRIPT_AS + FIELD_INVENTORYTHREADISDELETED + " " +
                               updateDAOHandler.SQLSCRIPT_FROM + TABLE_NAME + " ";

            updateDAOHandler = null;
            return sqlScript;
        }

        #endregion

        #region Save All Data in Table methods - save to Microsoft Access database

        /// <summary>
        /// Saves every pending change in the table at once. The three adapter commands are built
        /// here without a connection, and SaveTable receives the connection string separately.
        /// Returns true when SaveTable hands back a table and false when it returns null.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();

            // Create Insert, Update, Delete Command Objects
            OleDbCommand insertCommand = createInsertCommand();
            // Both commands bind their parameters to DataTable source columns, so the handler can
            // fill them row by row.
            OleDbCommand updateCommand = createUpdateCommand();
            OleDbCommand deleteCommand = createDeleteCommand();

            // Send datatable to saveTable method for saving
            systemDataTable = updateDAOHandler.SaveTable(systemDataTable, updateDAOHandler.UserConnectionString,
                                                         insertCommand, updateCommand, deleteCommand);

            // Tell System DataTable in memory that Changes have been saved,
            // so that saved rows no longer get saved on next save, creating duplicates!
            if (systemDataTable != null)
            {
                // Resets every row to Unchanged so that the next Save does not send the same
                // inserts, updates or deletes again.
                systemDataTable.AcceptChanges();
            }

            updateDAOHandler = null;
            // A null result also skips AcceptChanges, so the rows keep their pending states for a
            // later attempt.
            return systemDataTable != null;
        }

        /// <summary>
        /// Saves one row. The filter for id 12 is "ITID = 12". Only the first matching row is
        /// saved. If the table is null, lacks the ITID column or has no match, the table is
        /// returned without touching the database.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_INVENTORYTHREADID))
                {
                    DataRow[] systemDataRows = systemDataTable.Select(FIELD_INVENTORYTHREADID + " = " + id);
                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            // SaveData returns the table it was given, so systemDataTable still
                            // refers to the same table afterwards.
                            systemDataTable = SaveData(systemDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            return systemDataTable;
        }

        #endregion

        #region Save One Row of the Table methods - Add, Edit, Delete - save to Microsoft Access

        /// <summary>
        /// Acts on the row's RowState. Unchanged and Detached rows match no case and cause no
        /// database call. Each branch returns the table it received.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            if (systemDataRow != null)
            {
                // Get System Data Row action
                switch (systemDataRow.RowState)
                {
                    case DataRowState.Added:
                        // An Added row goes to Create with change code ADD. Create still checks
                        // Exists, so a row added in memory whose ID is already stored is updated
                        // instead.
                        userDataTable = Create(userDataTable, systemDataRow);
                        break;
                    case DataRowState.Modified:
                        userDataTable = Update(userDataTable, systemDataRow);
                        break;
                    case DataRowState.Deleted:
                        // Delete reads the row's ITID value to build its script.
                        userDataTable = Delete(userDataTable, systemDataRow);
                        break;
                }
            }

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Enum.GetName yields the member name, here "ADD", which is then upper-cased. Update
            // and Delete build CHANGE and DELETE the same way.
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode),
                                                        easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Inserts the row, or updates it when its ID is already stored. The change code is passed
        /// on to Update in that case. Returns the table unchanged because all writes go straight to
        /// the database.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The ID is read through ToString. A DBNull ID becomes an empty string, and
            // Convert.ToInt32 throws FormatException on it.
            int inventoryThreadID = Convert.ToInt32(systemDataRow[FIELD_INVENTORYTHREADID].ToString());

            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            // Exists runs its own SELECT, so each Create opens at least one extra database
            // connection before writing.
            bool recordExists = Exists(inventoryThreadID);

            if (recordExists)
            {
                // Record already in the database - update it instead
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Eight positional "?" placeholders match the eight listed columns. The values
                // passed to executeCommand must stay in the same order, because OLE DB binds
                // parameters by position, not by name.
                string sqlScript = updateDAOHandler.SQLSCRIPT_CREATE + TABLE_NAME +
                                   " (" +
                                   FIELD_INVENTORYTHREADID + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                   FIELD_INVENTORYTHREADROWNUMBER + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                   FIELD_INVENTORYTHREADINVENTORYID + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                   FIELD_INVENTORYTHREADBRANDID + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                   FIELD_INVENTORYTHREADTHREADID + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                   FIELD_INVENTORYTHREADAMOUNT + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                   FIELD_INVENTORYTHREADLOCATION + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                   FIELD_INVENTORYTHREADNOTES +
                                   ") " +
                                   updateDAOHandler.SQLSCRIPT_VALUES +
                                   "(?, ?, ?, ?, ?, ?, ?, ?) " +
                                   updateDAOHandler.SQLSCRIPT_END;

                // Amount, location and notes are passed as strings. A DBNull there becomes an
                // empty string, not a database NULL. The integer columns keep their DBNull values.
                bool wasScriptSuccessfullyRun = executeCommand(sqlScript, updateDAOHandler.UserConnectionString,
                                                               systemDataRow[FIELD_INVENTORYTHREADID],
                                                               systemDataRow[FIELD_INVENTORYTHREADROWNUMBER],
                                                               systemDataRow[FIELD_INVENTORYTHREADINVENTORYID],
                                                               systemDataRow[FIELD_INVENTORYTHREADBRANDID],
                                                               systemDataRow[FIELD_INVENTORYTHREADTHREADID],
                                                               systemDataRow[FIELD_INVENTORYTHREADAMOUNT].ToString(),
                                                               systemDataRow[FIELD_INVENTORYTHREADLOCATION].ToString(),
                                                               systemDataRow[FIELD_INVENTORYTHREADNOTES].ToString());
            }

            updateDAOHandler = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode),
                                                        easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Updates the stored row, creates it when it is missing, or deletes it when the row's
        /// deletion flag is set. A flagged row that is not stored causes no database call at all.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int inventoryThreadID = Convert.ToInt32(systemDataRow[FIELD_INVENTORYTHREADID].ToString());

            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            bool recordExists = Exists(inventoryThreadID);
            // The flag comes from the row as a string, for example "False" for rows loaded through
            // getMainSelectScript.
            bool recordMarkedForDelete = updateDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_INVENTORYTHREADISDELETED].ToString());

            if (!recordExists)
            {
                if (!recordMarkedForDelete)
                {
                    // Record not in the database yet - create it instead
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            else
            {
                if (!recordMarkedForDelete)
                {
                    // The SET list also assigns ITID, so a row can be given the ID held in the
                    // DataRow. The WHERE placeholder is the ninth parameter and takes
                    // inventoryThreadID, which executeCommand binds last.
                    string sqlScript = updateDAOHandler.SQLSCRIPT_UPDATE + TABLE_NAME + " " +
                                       updateDAOHandler.SQLSCRIPT_SET +
                                       FIELD_INVENTORYTHREADID + " = ?" + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                                       FIELD_INVENTORYTHREADROWNUMBER + " = ?" + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                                       FIELD_INVENTORYTHREADINVENTORYID + " = ?" + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                                       FIELD_INVENTORYTHREADBRANDID + " = ?" + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                                       FIELD_INVENTORYTHREADTHREADID + " = ?" + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                                       FIELD_INVENTORYTHREADAMOUNT + " = ?" + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                                       FIELD_INVENTORYTHREADLOCATION + " = ?" + updateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                                       FIELD_INVENTORYTHREADNOTES + " = ? " +
                                       updateDAOHandler.SQLSCRIPT_WHERE + FIELD_INVENTORYTHREADID + " = ?" +
                                       updateDAOHandler.SQLSCRIPT_END;

                    // The nine values follow the placeholder order: eight SET values, then the ID
                    // for the WHERE. A row with ITID 12 updates WHERE ITID = 12.
                    bool wasScriptSuccessfullyRun = executeCommand(sqlScript, updateDAOHandler.UserConnectionString,
                                                                   systemDataRow[FIELD_INVENTORYTHREADID],
                                                                   systemDataRow[FIELD_INVENTORYTHREADROWNUMBER],
                                                                   systemDataRow[FIELD_INVENTORYTHREADINVENTORYID],
                                                                   systemDataRow[FIELD_INVENTORYTHREADBRANDID],
                                                                   systemDataRow[FIELD_INVENTORYTHREADTHREADID],
                                                                   systemDataRow[FIELD_INVENTORYTHREADAMOUNT].ToString(),
                                                                   systemDataRow[FIELD_INVENTORYTHREADLOCATION].ToString(),
                                                                   systemDataRow[FIELD_INVENTORYTHREADNOTES].ToString(),
                                                                   inventoryThreadID);
                }
                else
                {
                    // Record is marked as deleted - remove it from the database
                    userDataTable = Delete(userDataTable, systemDataRow);
                }
            }

            updateDAOHandler = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        /// <summary>
        /// Deletes the stored row with the DataRow's ITID. The ID is joined into the script as an
        /// integer, so for 12 the clause reads "ITID = 12". The table is returned as given,
        /// whatever the script's outcome.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode),
                                                        easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            int inventoryThreadID = Convert.ToInt32(systemDataRow[FIELD_INVENTORYTHREADID].ToString());
            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();

            string sqlScript = updateDAOHandler.SQLSCRIPT_DELETE + TABLE_NAME + " " +
                               updateDAOHandler.SQLSCRIPT_WHERE + 
                               FIELD_INVENTORYTHREADID + " = " + inventoryThreadID +
                               updateDAOHandler.SQLSCRIPT_END;

            // Runs through the handler's ExecuteScript rather than executeCommand, because the
            // script has no parameters.
            bool wasScriptSuccessfullyRun = updateDAOHandler.ExecuteScript(sqlScript, updateDAOHandler.UserConnectionString);

            return userDataTable;
        }

        /// <summary>
        /// Opens a new connection for each call and binds values in order as "?" parameters. A C#
        /// null becomes DBNull.Value, while a DBNull passes through as it is. Returns true after
        /// ExecuteNonQuery and false only on OleDbException; any other exception reaches the
        /// caller.
        /// </summary>
        private bool executeCommand(string sqlScript, string connectionString, params object[] values)
        {
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                using (OleDbCommand command = new OleDbCommand(sqlScript, connection))
                {
                    foreach (object value in values)
                    {
                        // Every parameter has the same name "?", so only the order of values
                        // decides which placeholder each one fills.
                        command.Parameters.AddWithValue("?", value ?? DBNull.Value);
                    }
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                // True means the command ran without an OleDbException, even if it affected no
                // rows.
                return true;
            }
            catch (OleDbException)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes all InventoryThreads rows belonging to an Inventory.
        /// </summary>
        /// <param name="inventoryID"></param>
        /// <returns></returns>
        public bool DeleteByInventory(int inventoryID)
        {
            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();

            // Matches on the inventory foreign key, so one call removes every thread row of that
            // inventory. For inventoryID 4 the clause reads "INVENTORYTHREADINVENTORYID = 4".
            string sqlScript = updateDAOHandler.SQLSCRIPT_DELETE + TABLE_NAME + " " +
                               updateDAOHandler.SQLSCRIPT_WHERE +
                               FIELD_INVENTORYTHREADINVENTORYID + " = " + inventoryID +
                               updateDAOHandler.SQLSCRIPT_END;

            bool wasScriptSuccessfullyRun = updateDAOHandler.ExecuteScript(sqlScript, updateDAOHandler.UserConnectionString);

            updateDAOHandler = null;

            // Passes on the handler's success value, unlike the single-row Delete.
            return wasScriptSuccessfullyRun;
        }

        #endregion

        #region Primary Key Page Methods - search, check existance

        /// <summary>
        /// Queries the database for one ID, then filters the returned table in memory with the same
        /// condition. Returns null if the handler returns no table or the table lacks the ITID
        /// column; otherwise returns an array, which is empty when no row matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easySuiteUpdateDAO_Handler updateDAOHandler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            sqlScript += updateDAOHandler.SQLSCRIPT_WHERE + FIELD_INVENTORYTHREADID + " = " + id;

            DataTable userDataTable = updateDAOHandler.GetUserDataTable(sqlScript, TABLE_NAME);
            DataRow[] foundRows = null;

            if (userDataTable != null)
            {
                if (userDataTable.Columns.Contains(FIELD_INVENTORYTHREADID))
                {
                    // The in-memory Select repeats the SQL condition, so the result holds only
                    // rows with exactly this ID.
                    foundRows = userDataTable.Select(FIELD_INVENTORYTHREADID + " = " + id);
                }
            }

            updateDAOHandler = null;
            userDataTable = null;

            return foundRows;
        }

        /// <summary>
        /// True only when Find returns at least one row. A null result and an empty array both give
        /// false.
        /// </summary>
        public bool Exists(int id)
        {
            bool recordExists = false;

            DataRow[] foundRows = Find(id);
            if (foundRows != null && foundRows.Length > 0)
            {
                recordExists = true;
            }

            return recordExists;
        }

        #endregion

        #region Sql Command Generators for INSERT, UPDATE, and DELETE used with the OleDbDataAdapter

        /// <summary>
        /// Builds the adapter INSERT for the bulk Save. Each @ placeholder is tied to a source
        /// column of the same name, so the handler can fill it from each row. The parameters are
        /// added in the same order as the column list, because OLE DB binds them by position.
        /// </summary>
        private OleDbCommand createInsertCommand()
        {
            string sqlCommand = "INSERT INTO " + TABLE_NAME + " " +
                         "(" + FIELD_INVENTORYTHREADID + ", " +
                               FIELD_INVENTORYTHREADROWNUMBER + ", " +
                               FIELD_INVENTORYTHREADINVENTORYID + ", " +
                               FIELD_INVENTORYTHREADBRANDID + ", " +
                               FIELD_INVENTORYTHREADTHREADID + ", " +
                               FIELD_INVENTORYTHREADAMOUNT + ", " +
                               FIELD_INVENTORYTHREADLOCATION + ", " +
                               FIELD_INVENTORYTHREADNOTES + ") " +
                "VALUES (@" + FIELD_INVENTORYTHREADID + ", " +
                        "@" + FIELD_INVENTORYTHREADROWNUMBER + ", " +
                        "@" + FIELD_INVENTORYTHREADINVENTORYID + ", " +
                        "@" + FIELD_INVENTORYTHREADBRANDID + ", " +
                        "@" + FIELD_INVENTORYTHREADTHREADID + ", " +
                        "@" + FIELD_INVENTORYTHREADAMOUNT + ", " +
                        "@" + FIELD_INVENTORYTHREADLOCATION + ", " +
                        "@" + FIELD_INVENTORYTHREADNOTES + ")";

            OleDbCommand command = new OleDbCommand(sqlCommand);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADID);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADROWNUMBER, OleDbType.Integer, 5, FIELD_INVENTORYTHREADROWNUMBER);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADINVENTORYID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADINVENTORYID);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADBRANDID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADBRANDID);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADTHREADID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADTHREADID);
            // The text columns are Char with size 255 and marked nullable, unlike the integer
            // columns.
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADAMOUNT, OleDbType.Char, 255, FIELD_INVENTORYTHREADAMOUNT);
            command.Parameters["@" + FIELD_INVENTORYTHREADAMOUNT].IsNullable = true;
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADLOCATION, OleDbType.Char, 255, FIELD_INVENTORYTHREADLOCATION);
            command.Parameters["@" + FIELD_INVENTORYTHREADLOCATION].IsNullable = true;
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADNOTES, OleDbType.Char, 255, FIELD_INVENTORYTHREADNOTES);
            command.Parameters["@" + FIELD_INVENTORYTHREADNOTES].IsNullable = true;
            command.CommandType = CommandType.Text;

            return command;
        }

        /// <summary>
        /// Builds the adapter UPDATE for the bulk Save. The SET list leaves ITID out and uses it
        /// only in the WHERE clause, so a stored row's key cannot change through this path.
        /// </summary>
        private OleDbCommand createUpdateCommand()
        {
            string sqlCommand = "UPDATE " + TABLE_NAME + " SET " +
                                FIELD_INVENTORYTHREADINVENTORYID + " = @" + FIELD_INVENTORYTHREADINVENTORYID + ", " +
                                FIELD_INVENTORYTHREADROWNUMBER + " = @" + FIELD_INVENTORYTHREADROWNUMBER + ", " +
                                FIELD_INVENTORYTHREADBRANDID + " = @" + FIELD_INVENTORYTHREADBRANDID + ", " +
                                FIELD_INVENTORYTHREADTHREADID + " = @" + FIELD_INVENTORYTHREADTHREADID + ", " +
                                FIELD_INVENTORYTHREADAMOUNT + " = @" + FIELD_INVENTORYTHREADAMOUNT + ", " +
                                FIELD_INVENTORYTHREADLOCATION + " = @" + FIELD_INVENTORYTHREADLOCATION + ", " +
                                FIELD_INVENTORYTHREADNOTES + " = @" + FIELD_INVENTORYTHREADNOTES +
                                "  WHERE " + FIELD_INVENTORYTHREADID + " = @" + FIELD_INVENTORYTHREADID;

            OleDbCommand command = new OleDbCommand(sqlCommand);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADINVENTORYID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADINVENTORYID);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADROWNUMBER, OleDbType.Integer, 5, FIELD_INVENTORYTHREADROWNUMBER);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADBRANDID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADBRANDID);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADTHREADID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADTHREADID);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADAMOUNT, OleDbType.Char, 255, FIELD_INVENTORYTHREADAMOUNT);
            command.Parameters["@" + FIELD_INVENTORYTHREADAMOUNT].IsNullable = true;
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADLOCATION, OleDbType.Char, 255, FIELD_INVENTORYTHREADLOCATION);
            command.Parameters["@" + FIELD_INVENTORYTHREADLOCATION].IsNullable = true;
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADNOTES, OleDbType.Char, 255, FIELD_INVENTORYTHREADNOTES);
            command.Parameters["@" + FIELD_INVENTORYTHREADNOTES].IsNullable = true;
            // The ID parameter is added last to match the WHERE placeholder, the final one in the
            // SQL. Moving it earlier would shift every value by one position.
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADID);
            command.CommandType = CommandType.Text;

            return command;
        }

        private OleDbCommand createDeleteCommand()
        {
            // Uses a single "?" placeholder for the key. The one parameter below is bound to the
            // ITID source column of each deleted row.
            string sqlCommand = "DELETE FROM " + TABLE_NAME + " WHERE " + FIELD_INVENTORYTHREADID + " = ?";

            OleDbCommand command = new OleDbCommand(sqlCommand);
            command.Parameters.Add("@" + FIELD_INVENTORYTHREADID, OleDbType.Integer, 5, FIELD_INVENTORYTHREADID);
            return command;
        }

        #endregion
    }
}
