/*
 * Reads rows of the COLUMN table from the user database and merges them into a caller's DataTable.
 * It also writes that caller's added and modified rows back as INSERT or UPDATE scripts. Each Load
 * overload builds the shared select script, may add a WHERE filter, fetches the user rows through
 * the handler and lets LoadUserData combine them with the caller's table. Each Save overload sends
 * rows to SaveData, which picks Create, Update or Delete by row state. Those three decide between
 * insert and update with Exists, which runs a fresh query each time, and tag every write with an
 * ADD, CHANGE or DELETE change code. No SQL DELETE is issued here; a deletion is recorded as a row
 * carrying the DELETE code, and every method creates its own handler, so calls share no state.
 */
namespace QuanoLix.easySuite.UpdateDAO {
    using System;
    using System.Data;
    using System.Globalization;
    using System.Windows.Forms;

    public class UserColumns {
        public DataTable currentDataTable;
        /// <summary>
        /// Used in the bracketed FROM, INSERT and UPDATE targets and as the name given to the
        /// DataTable that GetUserDataTable returns.
        /// </summary>
        public readonly string TABLE_NAME = "COLUMN";
        public readonly string PLURAL_TABLE_NAME = "COLUMNS";
        /// <summary>
        /// These names go both into SQL text and into DataTable.Select filters, so they must match
        /// the column names in the user table and in the caller's table alike.
        /// </summary>
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// The whole user table is read with no filter and handed to LoadUserData together with the
        /// id and deletion-flag field names. The returned table replaces the caller's reference, so
        /// callers must use the return value.
        /// </summary>
        public DataTable Load(DataTable systemDataTable) {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = this.getMainSelectScript();
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_COLUMNID, this.FIELD_COLUMNISDELETED);
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, int id) {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = this.getMainSelectScript();
            // The id is appended unquoted as a number: id 12 adds the handler's WHERE text
            // followed by "COLUMNID = 12".
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + this.FIELD_COLUMNID + " = " + id;
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            // This overload also passes the id, so the handler knows which single key was
            // requested.
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, id);
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name) {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions format = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            string sqlScript = this.getMainSelectScript();
            // The mapping name is quoted after FormatStringForSave, while LoadUserData below
            // receives the unformatted name for its own matching.
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + FIELD_COLUMNMAPPINGNAME + " = '" + format.FormatStringForSave(name) + "'";
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, this.FIELD_COLUMNMAPPINGNAME, name);
            handler = null;
            userDataTable = null;
            format = null;
            return systemDataTable;
        }

        public DataTable LoadByChartType(DataTable systemDataTable, int charttypeid) {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = this.getMainSelectScript();
            // A chart type id can match many rows, unlike the id overload, which matches one key.
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + FIELD_COLUMNCHARTTYPEID + " = " + charttypeid;
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, FIELD_COLUMNCHARTTYPEID, charttypeid);
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Builds the shared SELECT of seven fields from the bracketed table name. COLUMNISDELETED
        /// and CHARTTYPENAME are not selected, so rows read through this script carry no
        /// deletion-flag column. The script ends with a space, and every filtering caller appends
        /// the handler's WHERE text straight after it.
        /// </summary>
        private string getMainSelectScript() {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = handler.SQLSCRIPT_SELECT + FIELD_COLUMNID + handler.SQLSCRIPT_FIELDDELIMITER + FIELD_COLUMNCHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER + FIELD_COLUMNMAPPINGNAME + handler.SQLSCRIPT_FIELDDELIMITER + FIELD_COLUMNNAME + handler.SQLSCRIPT_FIELDDELIMITER + FIELD_COLUMNWIDTH + handler.SQLSCRIPT_FIELDDELIMITER + FIELD_COLUMNALIGNMENT + handler.SQLSCRIPT_FIELDDELIMITER + FIELD_CHANGECODE + " " + handler.SQLSCRIPT_FROM + handler.SQLSCRIPT_LEFT_BRACKET + this.TABLE_NAME + handler.SQLSCRIPT_RIGHT_BRACKET + " ";
            handler = null;
            return sqlScript;
        }

        /// <summary>
        /// Writes every row of the caller's table by passing it to SaveData. A null table writes
        /// nothing, and the method returns true once the loop finishes.
        /// </summary>
        public bool Save(DataTable systemDataTable) {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = this.getMainSelectScript();
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            if (systemDataTable != null) {
                foreach (DataRow row in systemDataTable.Rows) {
                    userDataTable = this.SaveData(userDataTable, row);
                }
            }
            // This only marks the in-memory copy's rows unchanged; nothing goes to the database
            // here, because each row was already written by its own script. The caller's rows keep
            // their row states, so saving the same table again writes them again.
            userDataTable.AcceptChanges();
            handler = null;
            userDataTable = null;
            return true;
        }

        public DataTable Save(DataTable systemDataTable, int id) {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = this.getMainSelectScript();
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + FIELD_COLUMNID + " = " + id;
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            if (systemDataTable != null) {
                if (systemDataTable.Columns.Contains(FIELD_COLUMNID)) {
                    // Only the first row with the requested id is saved; a table without a
                    // COLUMNID column, or with no match, writes nothing.
                    DataRow[] rows = systemDataTable.Select(FIELD_COLUMNID + " = " + id);
                    if (rows != null) {
                        if (rows.Length > 0) {
                            userDataTable = this.SaveData(userDataTable, rows[0]);
                        }
                    }
                }
            }
            handler = null;
            userDataTable = null;
            // The caller's table is returned, and Delete may have set the deletion flag on the
            // saved row.
            return systemDataTable;
        }

        public DataTable Save(DataTable systemDataTable, string name) {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions format = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            string sqlScript = this.getMainSelectScript();
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + FIELD_COLUMNMAPPINGNAME + " = '" + format.FormatStringForSave(name) + "'";
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            if (systemDataTable != null) {
                // The guard checks for COLUMNID, while the filter below selects by mapping name.
                if (systemDataTable.Columns.Contains(FIELD_COLUMNID)) {
                    // Quotes are doubled for the Select expression syntax, and a null name becomes
                    // empty: a name of Item's gives the filter COLUMNMAPPINGNAME = 'Item''s'.
                    DataRow[] rows = systemDataTable.Select(FIELD_COLUMNMAPPINGNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");
                    if (rows != null) {
                        if (rows.Length > 0) {
                            userDataTable = this.SaveData(userDataTable, rows[0]);
                        }
                    }
                }
            }
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Dispatches one caller row by its RowState and returns the user table it was given.
        /// Unchanged and Detached rows fall to the default case and write nothing.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow) {
            if (systemDataRow != null) {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                switch (systemDataRow.RowState) {
                    case System.Data.DataRowState.Added:
                        userDataTable = this.Create(userDataTable, systemDataRow);
                        break;
                    case System.Data.DataRowState.Modified:
                        // A modified row whose deletion flag reads as true is written as a
                        // deletion rather than an update. If the caller's table has no
                        // COLUMNISDELETED column, the indexer throws.
                        bool isDelete = handler.ConvertStringToBoolean(systemDataRow[this.FIELD_COLUMNISDELETED].ToString());
                        if (isDelete) {
                            userDataTable = this.Delete(userDataTable, systemDataRow);
                        }
                        else {
                            userDataTable = this.Update(userDataTable, systemDataRow);
                        }
                        break;
                    // Delete skips rows in this state, so a removed row produces no script.
                    case System.Data.DataRowState.Deleted:
                        userDataTable = this.Delete(userDataTable, systemDataRow);
                        break;
                    default:
                        break;
                }
                handler = null;
            }
            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow) {
            // Enum.GetName yields the member name, so this text is "ADD", and it is stored in
            // CHANGECODE.
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Inserts the row unless its id is already in the user table, in which case it hands off
        /// to Update with the same change code. Update does the reverse, so either entry point ends
        /// as an insert for a new id and an update for a known id.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText) {
            // The id is read through its text form; a DBNull id gives an empty string, and
            // Convert.ToInt32 throws a FormatException.
            int currentId = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions format = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            bool exists = this.Exists(currentId);
            if (exists) {
                userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else {
                // The value list follows the field list order exactly. Text fields are
                // single-quoted after FormatStringForSave, numeric fields come from
                // FormatNumberForScript and may be an unquoted NULL, and the change code is quoted
                // last.
                string sqlScript = handler.SQLSCRIPT_CREATE + handler.SQLSCRIPT_LEFT_BRACKET + this.TABLE_NAME + handler.SQLSCRIPT_RIGHT_BRACKET + " (" + FIELD_COLUMNID + handler.SQLSCRIPT_FIELDDELIMITER + FIELD_COLUMNCHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER  
                                                    + FIELD_COLUMNMAPPINGNAME + handler.SQLSCRIPT_FIELDDELIMITER  
                                                    + FIELD_COLUMNNAME + handler.SQLSCRIPT_FIELDDELIMITER  
                                                    + FIELD_COLUMNWIDTH + handler.SQLSCRIPT_FIELDDELIMITER  
                                                    + FIELD_COLUMNALIGNMENT + handler.SQLSCRIPT_FIELDDELIMITER  
                                                    + FIELD_CHANGECODE + ") " + handler.SQLSCRIPT_VALUES + "(" 
                                                    + currentId.ToString(CultureInfo.InvariantCulture) + handler.SQLSCRIPT_FIELDDELIMITER 
                                                    + FormatNumberForScript(systemDataRow[FIELD_COLUMNCHARTTYPEID]) + handler.SQLSCRIPT_FIELDDELIMITER 
                                                    + "'" + format.FormatStringForSave(systemDataRow[FIELD_COLUMNMAPPINGNAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER 
                                                    + " '" + format.FormatStringForSave(systemDataRow[FIELD_COLUMNNAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER 
                                                    + " " + FormatNumberForScript(systemDataRow[FIELD_COLUMNWIDTH]) + handler.SQLSCRIPT_FIELDDELIMITER 
                                                    + " '" + format.FormatStringForSave(systemDataRow[FIELD_COLUMNALIGNMENT].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER 
                                                    + " '" + currentChangeCodeText + "') " 
                                                    + handler.SQLSCRIPT_END;
                bool isValid = handler.ExecuteScript(sqlScript, handler.UserConnectionString);
            }
            handler = null;
            format = null;
            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow) {
            // Gives the text "CHANGE" for a plain update.
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Updates the row with this id, or inserts it through Create when the user table has no
        /// such id yet. The SET list rewrites all seven selected fields, including the id itself,
        /// and stamps the given change code.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText) {
            int currentId = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions format = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            bool exists = this.Exists(currentId);
            if (!exists) {
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else {
                // Update Data in userDatatable
                string sqlScript = handler.SQLSCRIPT_UPDATE + handler.SQLSCRIPT_LEFT_BRACKET + this.TABLE_NAME + handler.SQLSCRIPT_RIGHT_BRACKET + " " 
                                                            + handler.SQLSCRIPT_SET 
                                                            + FIELD_COLUMNID + " = " + currentId.ToString(CultureInfo.InvariantCulture) + handler.SQLSCRIPT_FIELDDELIMITER + " " 
                                                            + FIELD_COLUMNCHARTTYPEID + " = " + FormatNumberForScript(systemDataRow[FIELD_COLUMNCHARTTYPEID]) + handler.SQLSCRIPT_FIELDDELIMITER + " " 
                                                            + FIELD_COLUMNMAPPINGNAME + " = '" + format.FormatStringForSave(systemDataRow[FIELD_COLUMNMAPPINGNAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " " 
                                                            + FIELD_COLUMNNAME + " = '" + format.FormatStringForSave(systemDataRow[FIELD_COLUMNNAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " "
                                                            + FIELD_COLUMNWIDTH + " = " + FormatNumberForScript(systemDataRow[FIELD_COLUMNWIDTH]) + handler.SQLSCRIPT_FIELDDELIMITER + " " 
                                                            + FIELD_COLUMNALIGNMENT + " = '" + format.FormatStringForSave(systemDataRow[FIELD_COLUMNALIGNMENT].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " "
                                                            + FIELD_CHANGECODE + " = '" + currentChangeCodeText + "' "
                                                            + handler.SQLSCRIPT_WHERE + FIELD_COLUMNID + " = " + currentId + handler.SQLSCRIPT_END;

                bool isValid = handler.ExecuteScript(sqlScript, handler.UserConnectionString);
            }
            handler = null;
            format = null;
            return userDataTable;
        }

        /// <summary>
        /// Records a deletion by writing the row with the "DELETE" change code: as an insert when
        /// the id is new to the user table, otherwise as an update. For example, a modified row
        /// with id 7 that is not yet in the user table is inserted with CHANGECODE 'DELETE'.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow) {
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // A row in the Deleted state cannot be read through its current version, so reading
            // its id here would throw.
            if (systemDataRow.RowState != DataRowState.Deleted) {
                int currentId = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());
                // This writes the flag back to the caller's row, and the Save overloads that
                // return a DataTable hand that row back to the caller.
                systemDataRow[this.FIELD_COLUMNISDELETED] = true;
                bool exists = this.Exists(currentId);
                if (!exists) {
                    userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
                else {
                    userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            return userDataTable;
        }

        /// <summary>
        /// Queries the user table for one id and returns the matching rows. The result is null when
        /// no table comes back or the table lacks COLUMNID, and an empty array when the id is
        /// absent.
        /// </summary>
        public DataRow[] Find(int id) {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = this.getMainSelectScript();
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + FIELD_COLUMNID + " = " + id;
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            DataRow[] rows = null;
            if (userDataTable != null) {
                if (userDataTable.Columns.Contains(FIELD_COLUMNID)) {
                    // The rows come back filtered by the same id condition a second time, now as a
                    // Select expression on the fetched DataTable.
                    rows = userDataTable.Select(FIELD_COLUMNID + " = " + id);
                }
            }
            handler = null;
            userDataTable = null;
            return rows;
        }

        /// <summary>
        /// Formats numbers with the invariant culture so a decimal separator never becomes a comma
        /// inside the value list. For example, 120.5 gives "120.5" even under a culture that would
        /// print "120,5", which would otherwise split into two values. Null and DBNull return the
        /// SQL NULL literal, so that slot still holds a value in the script.
        /// </summary>
        private static string FormatNumberForScript(object value) {
            if (value == null || value == DBNull.Value) {
                return "NULL";
            }
            // A string value is parsed with the invariant culture, so "120.5" parses but "120,5"
            // does not. A decimal keeps its scale: 120.50m gives "120.50", and an integer 3 gives
            // "3".
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when Find returns at least one row. Each call runs its own database query, so
        /// Create, Update and Delete each query before they write.
        /// </summary>
        public bool Exists(int id) {
            bool isValid = false;
            DataRow[] rows = this.Find(id);
            if (rows != null && rows.Length > 0) {
                isValid = true;
            }
            return isValid;
        }
    }
}
