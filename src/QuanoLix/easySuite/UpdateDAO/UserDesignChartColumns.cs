/*
 * Reads and writes chart column design rows between an in-memory DataTable and the
 * DESIGNCHARTCOLUMN table of the user database. The Load overloads select user rows, either all of
 * them or filtered by id, mapping name or chart type, and hand them with the caller's table to the
 * handler's LoadUserData. The table-wide Save walks every row and sends each one, by its
 * DataRowState, to Create, Update or Delete. The id and name overloads save only the first
 * matching row. Those three methods turn a row into an INSERT or UPDATE tagged with an ADD, CHANGE
 * or DELETE change code. Create and Update each call Exists first and hand the row to the other
 * when the id's presence differs, keeping the caller's change code. Write failures reach callers
 * only through hasWriteFailed, which the table-wide Save reads.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class UserDesignChartColumns
    {
        #region ATTRIBUTE
        /// <summary>
        /// Used in brackets as the SQL table name in every script, and as the name of the DataTable
        /// filled when reading user rows.
        /// </summary>
        public readonly string TABLE_NAME = "DESIGNCHARTCOLUMN";
        public readonly string PLURAL_TABLE_NAME = "DESIGNCHARTCOLUMNS";

        /// <summary>
        /// Each FIELD_ value serves as a SQL column name and as a DataRow column key, and with an @
        /// prefix as a SQL parameter name, so it must match the database column and the caller's
        /// DataTable column at once.
        /// </summary>
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_COLUMNCHARTINDEX = "COLUMNCHARTINDEX";
        public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        #endregion

        #region INTERNAL
        public DataTable currentDataTable;
        /// <summary>
        /// Only Save(DataTable) clears this before its writes, and ExecuteUserScript sets it on a
        /// SqlException, so after that overload it tells whether any row's write failed.
        /// </summary>
        private bool hasWriteFailed;
        public UserDesignChartColumns()
        {
            ;
        }

        private static string EscapeQuotes(string value)
        {
            // A null value is passed through unchanged, so callers get null back instead of an
            // exception from Replace.
            if (value == null)
            {
                return value;
            }
            // Doubling each single quote keeps the value one string literal inside a
            // DataTable.Select filter, e.g. it's becomes it''s and the filter reads
            // COLUMNMAPPINGNAME = 'it''s'.
            return value.Replace("'", "''");
        }

        private DataTable GetUserDataTableByMappingName(string scriptText, string name, string connectionString)
        {
            DataTable table = new DataTable(TABLE_NAME);
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(scriptText, connection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                // The name is bound rather than spliced into the text, and a null name is sent as
                // DBNull.Value, the ADO.NET form of SQL NULL.
                command.Parameters.AddWithValue("@" + FIELD_COLUMNMAPPINGNAME, (object)name ?? DBNull.Value);
                // Fill opens and closes the connection itself, so no Open call is needed; the
                // using blocks dispose all three objects afterwards.
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Returns false only on SqlException and marks the save as failed; any other exception, such as a missing column in the
        /// row, reaches the caller. The change code is put into the script text, not bound, so only
        /// the seven fields here are parameters.
        /// </summary>
        private bool ExecuteUserScript(string scriptText, DataRow systemDataRow, string connectionString)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                using (SqlCommand command = new SqlCommand(scriptText, connection))
                {
                    // Values come from the row's current version, which is why Delete restores a
                    // Deleted row before the write reaches here; AddWithValue infers each SQL type
                    // from the runtime value.
                    command.Parameters.AddWithValue("@" + FIELD_COLUMNID, systemDataRow[FIELD_COLUMNID]);
                    command.Parameters.AddWithValue("@" + FIELD_COLUMNCHARTTYPEID, systemDataRow[FIELD_COLUMNCHARTTYPEID]);
                    command.Parameters.AddWithValue("@" + FIELD_COLUMNCHARTINDEX, systemDataRow[FIELD_COLUMNCHARTINDEX]);
                    command.Parameters.AddWithValue("@" + FIELD_COLUMNMAPPINGNAME, systemDataRow[FIELD_COLUMNMAPPINGNAME]);
                    command.Parameters.AddWithValue("@" + FIELD_COLUMNNAME, systemDataRow[FIELD_COLUMNNAME]);
                    command.Parameters.AddWithValue("@" + FIELD_COLUMNWIDTH, systemDataRow[FIELD_COLUMNWIDTH]);
                    command.Parameters.AddWithValue("@" + FIELD_COLUMNALIGNMENT, systemDataRow[FIELD_COLUMNALIGNMENT]);
                    // The connection opens only after all seven parameters are bound, and the
                    // using block closes it even when ExecuteNonQuery throws.
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                return true;
            }
            catch (SqlException)
            {
                hasWriteFailed = true;
                return false;
            }
        }
        #endregion

        #region LOAD
        public DataTable Load(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string currentScriptText = getMainSelectScript();
            // No filter is appended, so every user row is read.
            DataTable userDataTable = handler.GetUserDataTable(currentScriptText, TABLE_NAME);
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED);
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string currentScriptText = getMainSelectScript();
            // The id is an int, so for 42 the text appended is the handler's WHERE text followed
            // by COLUMNID = 42, and the trailing space from getMainSelectScript separates it from
            // the table name.
            currentScriptText = currentScriptText + handler.SQLSCRIPT_WHERE + FIELD_COLUMNID + " = " + id;
            DataTable userDataTable = handler.GetUserDataTable(currentScriptText, TABLE_NAME);
            // The same id is passed on, so LoadUserData gets the filter the query used.
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, id);
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatFunction = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            string currentScriptText = getMainSelectScript();
            // Unlike the id filter, the name stays as the @COLUMNMAPPINGNAME placeholder and is
            // bound in GetUserDataTableByMappingName, so quotes in it need no escaping here.
            currentScriptText = currentScriptText + handler.SQLSCRIPT_WHERE + FIELD_COLUMNMAPPINGNAME + " = @" + FIELD_COLUMNMAPPINGNAME;
            DataTable userDataTable = GetUserDataTableByMappingName(currentScriptText, name, handler.UserConnectionString);
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, FIELD_COLUMNMAPPINGNAME, name);
            handler = null;
            userDataTable = null;
            formatFunction = null;
            return systemDataTable;
        }
        public DataTable LoadByChartType(DataTable systemDataTable, int charttypeid)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string currentScriptText = getMainSelectScript();
            // Filters on COLUMNCHARTTYPEID, so all columns of one chart type load together.
            currentScriptText = currentScriptText + handler.SQLSCRIPT_WHERE + FIELD_COLUMNCHARTTYPEID + " = " + charttypeid;
            DataTable userDataTable = handler.GetUserDataTable(currentScriptText, TABLE_NAME);
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, FIELD_COLUMNCHARTTYPEID, charttypeid);
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // Builds a select list of eight columns ending in CHANGECODE, then FROM and the
            // bracketed table name, with a trailing space; every Load, Save and Find overload
            // starts from this text and appends its WHERE clause when it filters.
            string currentScriptText = handler.SQLSCRIPT_SELECT +
                       FIELD_COLUMNID + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNCHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNCHARTINDEX + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNMAPPINGNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNWIDTH + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNALIGNMENT + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_CHANGECODE + " " +
                       handler.SQLSCRIPT_FROM + handler.SQLSCRIPT_LEFT_BRACKET + TABLE_NAME + handler.SQLSCRIPT_RIGHT_BRACKET + " ";
            handler = null;
            return currentScriptText;
        }
        #endregion LOAD

        #region SAVE
        public bool Save(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string currentScriptText = getMainSelectScript();
            // This user table is only passed through SaveData and then accepted, because Create,
            // Update and Delete return the table they were given; the writes go to the database
            // through ExecuteUserScript.
            DataTable userDataTable = handler.GetUserDataTable(currentScriptText, TABLE_NAME);
            hasWriteFailed = false;
            // Each row gets its own connection and its own try, so a SqlException on one row does
            // not stop the loop, while any other exception ends it.
            foreach (DataRow systemRow in systemDataTable.Rows)
            {
                userDataTable = SaveData(userDataTable, systemRow);
            }
            // Only the user copy is accepted; the caller's table keeps its row states, so a row
            // the caller had deleted is back as Modified with COLUMNISDELETED set to true.
            userDataTable.AcceptChanges();
            handler = null;
            userDataTable = null;
            // False when any write in ExecuteUserScript failed.
            return !hasWriteFailed;
        }
        public DataTable Save(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string currentScriptText = getMainSelectScript();
            currentScriptText = currentScriptText + handler.SQLSCRIPT_WHERE + FIELD_COLUMNID + " = " + id;
            DataTable userDataTable = handler.GetUserDataTable(currentScriptText, TABLE_NAME);
            DataRow[] systemDataRows = null;
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_COLUMNID))
                {
                    // Only the first row with this id is saved; if none matches, nothing is
                    // written.
                    systemDataRows = systemDataTable.Select(FIELD_COLUMNID + " = " + id);
                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            userDataTable = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }
        public DataTable Save(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatFunction = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            string currentScriptText = getMainSelectScript();
            currentScriptText = currentScriptText + handler.SQLSCRIPT_WHERE + FIELD_COLUMNMAPPINGNAME + " = @" + FIELD_COLUMNMAPPINGNAME;
            DataTable userDataTable = GetUserDataTableByMappingName(currentScriptText, name, handler.UserConnectionString);

            DataRow[] systemDataRows = null;
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_COLUMNID))
                {
                    // The row is matched by mapping name, escaped for the Select filter, and only
                    // the first match is saved.
                    systemDataRows = systemDataTable.Select(FIELD_COLUMNMAPPINGNAME + " = '" + EscapeQuotes(name) + "'");
                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            userDataTable = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Detached rows fall to default and are skipped. A Modified row whose COLUMNISDELETED
            // converts to true goes to Delete, so a row can be soft-deleted either by removing it
            // or by setting that flag.
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    bool isdeleted = handler.ConvertStringToBoolean(systemDataRow[FIELD_COLUMNISDELETED].ToString());
                    if (isdeleted)
                    {
                        userDataTable = Delete(userDataTable, systemDataRow);
                    }
                    else
                    {
                        userDataTable = Update(userDataTable, systemDataRow);
                    }
                    break;
                // Reading fields from a row in the Deleted state throws unless the Original
                // version is asked for, so Delete first restores the row's original values before
                // reading the id and setting the deleted flag.
                case DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
                // Unchanged rows are written too, tagged CHANGE, so saving a freshly loaded table
                // rewrites every row.
                case DataRowState.Unchanged:
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;
                default:
                    break;
            }
            handler = null;
            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Gives the enum name upper-cased, here ADD, which ends up as the CHANGECODE literal
            // of the write.
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // COLUMNID is read through its string form, so it must hold an integer; any other
            // value throws FormatException before any database call.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatFunction = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            // An id already stored goes to Update with the same change code, so an ADD for an
            // existing id becomes an UPDATE that is still tagged ADD.
            bool isExist = Exists(currentID);
            if (isExist)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The column list and the VALUES list must stay in the same order, since SQL pairs
                // them by position, not by parameter name.
                string currentScriptText = handler.SQLSCRIPT_CREATE +
                handler.SQLSCRIPT_LEFT_BRACKET + TABLE_NAME + handler.SQLSCRIPT_RIGHT_BRACKET + " (" +
                       FIELD_COLUMNID + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNCHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNCHARTINDEX + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNMAPPINGNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNWIDTH + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_COLUMNALIGNMENT + handler.SQLSCRIPT_FIELDDELIMITER +
                       FIELD_CHANGECODE + ") " +
                       handler.SQLSCRIPT_VALUES + "(" +
                       "@" + FIELD_COLUMNID + handler.SQLSCRIPT_FIELDDELIMITER +
                       "@" + FIELD_COLUMNCHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER +
                       "@" + FIELD_COLUMNCHARTINDEX + handler.SQLSCRIPT_FIELDDELIMITER +
                       "@" + FIELD_COLUMNMAPPINGNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                       " @" + FIELD_COLUMNNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                       " @" + FIELD_COLUMNWIDTH + handler.SQLSCRIPT_FIELDDELIMITER +
                       " @" + FIELD_COLUMNALIGNMENT + handler.SQLSCRIPT_FIELDDELIMITER +
                       " '" + currentChangeCodeText + "') " +
                       handler.SQLSCRIPT_END;

                // A failed insert is reported only through hasWriteFailed; the user table is
                // returned as it came in.
                bool isSuccessful = ExecuteUserScript(currentScriptText, systemDataRow, handler.UserConnectionString);
            }
            handler = null;
            formatFunction = null;
            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // CHANGE tags both Modified rows that are not flagged as deleted and Unchanged rows.
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int currentID = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatFunction = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            // Mirror of Create: a missing id is inserted instead, keeping the caller's change
            // code, e.g. a CHANGE for an id not yet stored becomes an INSERT tagged CHANGE.
            bool isExist = Exists(currentID);

            if (!isExist)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // COLUMNID is set to the row's own value, the same id used in the WHERE clause, so
                // the key stays as it was while the other six columns and the change code are
                // overwritten.
                string currentScriptText = handler.SQLSCRIPT_UPDATE +
                handler.SQLSCRIPT_LEFT_BRACKET + TABLE_NAME + handler.SQLSCRIPT_RIGHT_BRACKET + " " +
                handler.SQLSCRIPT_SET +
                FIELD_COLUMNID + " = @" + FIELD_COLUMNID + handler.SQLSCRIPT_FIELDDELIMITER + " " +
                FIELD_COLUMNCHARTTYPEID + " = @" + FIELD_COLUMNCHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER + " " +
                FIELD_COLUMNCHARTINDEX + " = @" + FIELD_COLUMNCHARTINDEX + handler.SQLSCRIPT_FIELDDELIMITER + " " +
                FIELD_COLUMNMAPPINGNAME + " = @" + FIELD_COLUMNMAPPINGNAME + handler.SQLSCRIPT_FIELDDELIMITER + " " +
                FIELD_COLUMNNAME + " = @" + FIELD_COLUMNNAME + handler.SQLSCRIPT_FIELDDELIMITER + " " +
                FIELD_COLUMNWIDTH + " = @" + FIELD_COLUMNWIDTH + handler.SQLSCRIPT_FIELDDELIMITER + " " +
                FIELD_COLUMNALIGNMENT + " = @" + FIELD_COLUMNALIGNMENT + handler.SQLSCRIPT_FIELDDELIMITER + " " +
                FIELD_CHANGECODE + " = '" + currentChangeCodeText + "' " +
                handler.SQLSCRIPT_WHERE + FIELD_COLUMNID + " = " + currentID +
                handler.SQLSCRIPT_END;
                bool isSuccessful = ExecuteUserScript(currentScriptText, systemDataRow, handler.UserConnectionString);
            }
            handler = null;
            formatFunction = null;
            return userDataTable;
        }
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            if (systemDataRow.RowState == DataRowState.Deleted)
            {
                systemDataRow.RejectChanges();
            }
            int currentID = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());
            // Setting the flag marks the caller's row Modified. The database row is kept and
            // tagged DELETE, and this class issues no SQL DELETE statement.
            systemDataRow[FIELD_COLUMNISDELETED] = true;
            // Delete picks Create or Update itself and passes DELETE; since each of them calls
            // Exists again, the id is looked up twice before the write.
            bool isExist = Exists(currentID);
            if (!isExist)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            return userDataTable;
        }
        #endregion SAVE

        #region FIND

        /// <summary>
        /// Queries by id and then filters the result again with Select. It returns null, not an
        /// empty array, when the table is null or has no COLUMNID column.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string currentScriptText = getMainSelectScript();
            currentScriptText = currentScriptText + handler.SQLSCRIPT_WHERE + FIELD_COLUMNID + " = " + id;
            DataTable userDataTable = handler.GetUserDataTable(currentScriptText, TABLE_NAME);
            DataRow[] userDataRows = null;
            if (userDataTable != null)
            {
                if (userDataTable.Columns.Contains(FIELD_COLUMNID))
                {
                    userDataRows = userDataTable.Select(FIELD_COLUMNID + " = " + id);
                }
            }
            handler = null;
            userDataTable = null;
            return userDataRows;
        }
        #endregion FIND

        #region EXISTS
        /// <summary>
        /// Each call runs one Find, which is one database round trip. The id counts as present when
        /// at least one row comes back.
        /// </summary>
        public bool Exists(int id)
        {
            bool isExisted = false;
            DataRow[] rows = Find(id);
            if (rows.Length > 0)
            {
                isExisted = true;
            }
            return isExisted;
        }
        #endregion
    }
}
