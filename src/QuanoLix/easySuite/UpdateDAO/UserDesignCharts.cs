/*
 * Copies design chart records between a user database table and an in-memory DataTable that the
 * caller supplies. The Load methods build a SELECT over the chart columns, optionally filtered by
 * id or name. They fetch the rows through easySuiteUpdateDAO_Handler and merge them into the
 * caller's table with LoadUserData. The Save methods walk rows of that table and route each by its
 * RowState to Create, Update or Delete, which build INSERT, UPDATE or DELETE text and run it on
 * the handler's user connection. Create and Update first ask Exists, which queries the user table
 * by id, so each can hand a row to the other.
 */
using System;
using System.Data;
using System.Linq;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Each method creates its own easySuiteUpdateDAO_Handler and CommonFormatFunctions instead of
    /// keeping them in fields.
    /// </summary>
    public class UserDesignCharts 
    {
        #region Variables
        public DataTable currentDataTable;
        /// <summary>
        /// Used as the FROM target of every select, the target of every INSERT, UPDATE and DELETE,
        /// and as the table name given to GetUserDataTable.
        /// </summary>
        public readonly string TABLE_NAME = "DESIGNCHART";
        public readonly string PLURAL_TABLE_NAME = "DESIGNCHARTS";
        /// <summary>
        /// These column names appear both in the SQL text and in DataTable.Select filters, so the
        /// caller's table must carry columns with exactly these names for Save and the script
        /// builders to read values.
        /// </summary>
        public readonly string FIELD_DESIGNCHARTID = "CHARTID";
        public readonly string FIELD_DESIGNCHARTNAME = "CHARTNAME";
        public readonly string FIELD_DESIGNCHARTPATTERNNAME = "PATTERNNAME";
        public readonly string FIELD_DESIGNCHARTDESIGNEDBY = "DESIGNEDBY";
        public readonly string FIELD_DESIGNCHARTCOMPANY = "COMPANY";
        public readonly string FIELD_DESIGNCHARTCOPYRIGHT = "COPYRIGHT";
        public readonly string FIELD_DESIGNCHARTIMAGEFILENAME = "IMAGEFILENAME";
        public readonly string FIELD_DESIGNCHARTEMBEDDEDIMAGE = "EMBEDDEDIMAGE";
        public readonly string FIELD_DESIGNCHARTLASTUPDATED = "LASTUPDATED";
        public readonly string FIELD_DESIGNCHARTNOTES = "NOTES";
        public readonly string FIELD_DESIGNCHARTSORT = "SORT";
        /// <summary>
        /// ISDELETED is never written by Create or Update. The select script fills it with a
        /// literal false, and Update reads it from the caller's row to choose between updating and
        /// deleting.
        /// </summary>
        public readonly string FIELD_DESIGNCHARTISDELETED = "ISDELETED";
        public readonly string FIELD_DESIGNCHARTFILEPATH = "FILEPATH";
        #endregion Variables


        #region Constructors

        public UserDesignCharts()
        {

        }
        #endregion Constructors


        #region Public Methods

        /// <summary>
        /// Loads every chart row from the user table and merges it into systemDataTable. The table
        /// returned by LoadUserData is returned, not the argument.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            var daoHandler = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            var userDataTable = daoHandler.GetUserDataTable(selectScript, TABLE_NAME);

            // LoadUserData receives both tables and the key column name. How rows are merged is
            // decided in the handler.
            systemDataTable = daoHandler.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNCHARTID, "");

            daoHandler = null;
            userDataTable = null;

            return systemDataTable;
        }
        public DataTable Load(DataTable systemDataTable, int id)
        {
            var daoHandler = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            // The id is an int, so it is appended unquoted. For id 7 the script ends in CHARTID =
            // 7 after the handler's WHERE text.
            selectScript = selectScript + daoHandler.SQLSCRIPT_WHERE + FIELD_DESIGNCHARTID + " = " + id;
            var userDataTable = daoHandler.GetUserDataTable(selectScript, TABLE_NAME);

            systemDataTable = daoHandler.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNCHARTID, "", id);

            daoHandler = null;
            userDataTable = null;

            return systemDataTable;
        }
        public DataTable Load(DataTable systemDataTable, string name)
        {
            var daoHandler = new easySuiteUpdateDAO_Handler();
            var formatFunctions = new CommonFormatFunctions();
            string selectScript = getMainSelectScript();
            // The name goes through FormatStringForSave and is wrapped in single quotes, the same
            // way Create and Update write CHARTNAME.
            selectScript = selectScript + daoHandler.SQLSCRIPT_WHERE + FIELD_DESIGNCHARTNAME + " = '" + formatFunctions.FormatStringForSave(name) + "'";
            var userDataTable = daoHandler.GetUserDataTable(selectScript, TABLE_NAME);

            // Unlike the id overload, the name column and the unformatted name are passed to
            // LoadUserData as well.
            systemDataTable = daoHandler.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNCHARTID, FIELD_DESIGNCHARTNAME, "", name);

            daoHandler = null;
            userDataTable = null;
            formatFunctions = null;

            return systemDataTable;
        }

        /// <summary>
        /// Builds a SELECT over the twelve stored columns in a fixed order ending in FILEPATH, then
        /// a literal false under the ISDELETED name, then FROM DESIGNCHART. The trailing space lets
        /// callers append the handler's WHERE text directly.
        /// </summary>
        private string getMainSelectScript()
        {
            var daoHandler = new easySuiteUpdateDAO_Handler();
            string selectScript = daoHandler.SQLSCRIPT_SELECT
                                 + FIELD_DESIGNCHARTID
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTNAME
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTPATTERNNAME
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTDESIGNEDBY
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTCOMPANY
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTCOPYRIGHT
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTIMAGEFILENAME
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTEMBEDDEDIMAGE
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTLASTUPDATED
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTNOTES
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTSORT
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + FIELD_DESIGNCHARTFILEPATH
                                 + daoHandler.SQLSCRIPT_FIELDDELIMITER
                                 + "false"
                                 + daoHandler.SQLSCRIPT_AS
                                 + FIELD_DESIGNCHARTISDELETED
                                 + " "
                                 + daoHandler.SQLSCRIPT_FROM
                                 + TABLE_NAME
                                 + " ";

            daoHandler = null;

            return selectScript;
        }

        /// <summary>
        /// Saves every row according to its RowState, then calls AcceptChanges. That makes all
        /// remaining rows Unchanged and removes rows marked Deleted, so a repeat call sends nothing
        /// again. Returns true in every case, including a null table, where nothing is done.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // SaveData hands back the table it was given, so this reassignment leaves the
                    // loop's table the same.
                    systemDataTable = SaveData(systemDataTable, systemDataRow);
                }
                systemDataTable.AcceptChanges();
            }
            return true;
        }
        /// <summary>
        /// Saves only the first row whose CHARTID equals id; a missing column or no match leaves
        /// the store untouched. AcceptChanges is not called, so the row keeps its RowState and a
        /// later whole-table Save sends it again.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_DESIGNCHARTID))
                {
                    DataRow[] foundRows;
                    // DataTable.Select with only a filter searches current rows, so a row already
                    // marked Deleted is not found here and is not deleted by this overload.
                    foundRows = systemDataTable.Select(FIELD_DESIGNCHARTID + " = " + id);

                    if (foundRows != null)
                    {
                        if (foundRows.Length > 0)
                        {
                            systemDataTable = SaveData(systemDataTable, foundRows[0]);
                        }
                    }
                }
            }
            return systemDataTable;
        }
        /// <summary>
        /// Works like the id overload but matches on CHARTNAME, with the name passed through
        /// FormatStringForSave inside the filter literal. When names repeat, the first match wins.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            var formatFunctions = new CommonFormatFunctions();

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_DESIGNCHARTNAME))
                {
                    DataRow[] foundRows;
                    foundRows = systemDataTable.Select(FIELD_DESIGNCHARTNAME + " = '" + formatFunctions.FormatStringForSave(name) + "'");

                    if (foundRows != null)
                    {
                        if (foundRows.Length > 0)
                        {
                            systemDataTable = SaveData(systemDataTable, foundRows[0]);
                        }
                    }
                }
            }
            formatFunctions = null;
            return systemDataTable;
        }

        #endregion Public Methods


        #region Private Methods
        /// <summary>
        /// Routes one row by RowState: Added goes to Create, Modified to Update and Deleted to
        /// Delete. Unchanged and Detached rows match no case and are skipped, which is why
        /// AcceptChanges in Save stops a second pass from resending work.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    userDataTable = this.Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    userDataTable = this.Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    userDataTable = this.Delete(userDataTable, systemDataRow);
                    break;
            }
            return userDataTable;
        }
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Enum.GetName yields the member name, so ChangeCode.ADD gives ADD. The text is passed
            // to the three-argument overload and on to Update if the row turns out to be stored
            // already.
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            var formatFunctions = new CommonFormatFunctions();
            // An empty CHARTID is treated as 0 for the existence check.
            int id = 0;
            if (systemDataRow[FIELD_DESIGNCHARTID].ToString() != "")
            {
                id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTID].ToString());
            }
            var daoHandler = new easySuiteUpdateDAO_Handler();
            // Exists runs a SELECT on the user table, and a stored id is updated instead of
            // inserted. Create hands off to Update only when the id exists, and Update hands back
            // only when it does not, so with an unchanged store one hand-off settles the row.
            bool exists = this.Exists(id);
            if (exists == true)
            {
                userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The column list and the VALUES list must stay in the same order, and ISDELETED
                // is left out of both. CHARTID is written unquoted; every other value is quoted
                // after FormatStringForSave, including SORT. LASTUPDATED is the current local time
                // as long date plus long time strings, whose format follows the current culture.
                string executableScript =
                daoHandler.SQLSCRIPT_CREATE +
                TABLE_NAME + " (" +
                FIELD_DESIGNCHARTID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTNAME + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTPATTERNNAME + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTDESIGNEDBY + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTCOMPANY + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTCOPYRIGHT + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTIMAGEFILENAME + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTEMBEDDEDIMAGE + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTLASTUPDATED + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTNOTES + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTSORT + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNCHARTFILEPATH +
                ") " +
                daoHandler.SQLSCRIPT_VALUES +
                "(" +
                systemDataRow[FIELD_DESIGNCHARTID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                "'" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTNAME].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTCOMPANY].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                "'" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTNOTES].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTSORT].ToString()) + "' " + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                " '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTFILEPATH].ToString()) +
                "' ) " +
                daoHandler.SQLSCRIPT_END;

                var executeSuccessful = daoHandler.ExecuteScript(executableScript, daoHandler.UserConnectionString);
            }

            formatFunctions = null;

            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // ChangeCode.CHANGE gives CHANGE, which is passed on unchanged if Update falls through
            // to Create.
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            var formatFunctions = new CommonFormatFunctions();
            // Unlike Create, an empty CHARTID is not mapped to 0 here; Convert.ToInt32 throws
            // FormatException for an empty string.
            int id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTID].ToString());
            var daoHandler = new easySuiteUpdateDAO_Handler();
            bool exists = this.Exists(id);
            // Rows filled by Load carry the literal false in this column, so only a row whose flag
            // the caller has set reaches the delete branch.
            bool isDeleted = daoHandler.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNCHARTISDELETED].ToString());
            // There are four outcomes. A missing row that is not deleted goes to Create, and a
            // missing row that is deleted is ignored. A stored row that is not deleted gets the
            // UPDATE, and a stored row that is deleted goes to Delete.
            if (exists == false)
            {
                if (isDeleted == false)
                {
                    userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
                }

            }
            else
            {
                if (isDeleted == false)
                {
                    // SET rewrites every stored column, including CHARTID to its own value, and
                    // stamps LASTUPDATED with the current time. The WHERE uses the parsed id, so
                    // for id 12 it ends in CHARTID = 12 after the handler's WHERE text.
                    string executableScript =
                        daoHandler.SQLSCRIPT_UPDATE + TABLE_NAME + " " +
                        daoHandler.SQLSCRIPT_SET +
                        FIELD_DESIGNCHARTID + " = " + systemDataRow[FIELD_DESIGNCHARTID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTNAME + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTNAME].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTPATTERNNAME + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTDESIGNEDBY + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTCOMPANY + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTCOMPANY].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTCOPYRIGHT + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTIMAGEFILENAME + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTEMBEDDEDIMAGE + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTLASTUPDATED + " = '" + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTNOTES + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTNOTES].ToString()) + "'" + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTSORT + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTSORT].ToString()) + "' " + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_DESIGNCHARTFILEPATH + " = '" + formatFunctions.FormatStringForSave(systemDataRow[FIELD_DESIGNCHARTFILEPATH].ToString()) + "' " +
                        daoHandler.SQLSCRIPT_WHERE +
                        FIELD_DESIGNCHARTID + " = " + id +
                        daoHandler.SQLSCRIPT_END;

                    var executeSuccessful = daoHandler.ExecuteScript(executableScript, daoHandler.UserConnectionString);

                }
                else
                {
                    userDataTable = this.Delete(userDataTable, systemDataRow);
                }
            }
            return userDataTable;
        }
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // Reading the Current version of a row in the Deleted state throws
            // DeletedRowInaccessibleException, so the id of such a row comes from its Original
            // version. Rows sent here from Update are Modified and read their current id.
            DataRowVersion idVersion = systemDataRow.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
            int id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTID, idVersion].ToString());
            var daoHandler = new easySuiteUpdateDAO_Handler();
            // No Exists check is made here; for an id that is not stored, the DELETE simply
            // matches no rows.
            string executableScript =
                daoHandler.SQLSCRIPT_DELETE + TABLE_NAME + " " +
                daoHandler.SQLSCRIPT_WHERE +
                FIELD_DESIGNCHARTID + " = " + id +
                daoHandler.SQLSCRIPT_END;

            var executeSuccessful = daoHandler.ExecuteScript(executableScript, daoHandler.UserConnectionString);

            return userDataTable;
        }
        #endregion  Private Methods



        /// <summary>
        /// Queries the user table for the id, then filters the returned DataTable again with Select
        /// on the same id. Returns null when the handler gives no table or the table lacks CHARTID;
        /// otherwise returns an array that may be empty.
        /// </summary>
        public DataRow[] Find(int id)
        {
            var daoHandler = new easySuiteUpdateDAO_Handler();
            string selectScript = getMainSelectScript();
            selectScript = selectScript + daoHandler.SQLSCRIPT_WHERE + FIELD_DESIGNCHARTID + " = " + id;
            var userDataTable = daoHandler.GetUserDataTable(selectScript, TABLE_NAME);
            DataRow[] foundRows = null;
            if (userDataTable != null)
            {
                if (userDataTable.Columns.Contains(FIELD_DESIGNCHARTID))
                {
                    foundRows = userDataTable.Select(FIELD_DESIGNCHARTID + " = " + id);
                }
            }
            daoHandler = null;
            userDataTable = null;
            return foundRows;
        }
        /// <summary>
        /// Returns true when Find returns at least one row. Create and Update call this before each
        /// write, so every saved row costs one extra SELECT.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;
            DataRow[] foundRows = this.Find(id);
            if (foundRows.Length > 0)
            {
                exists = true;
            }
            return exists;
        }
    }
}
