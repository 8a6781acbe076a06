/*
 * Reads and edits rows of the OPENEDCHART table, which holds module, chart type, file path,
 * location, size, window state and session for each chart. Load methods call stored procedures
 * through easyWebsitesConfigDAO_Handler and keep the result in currentDataTable, the shared table
 * that the Find, Add, Change, Remove, Clear and Save methods then work on. Every overload that
 * takes a DataTable first replaces that shared table with the caller's. When no table is set, the
 * Find methods, Clear, and Change and Remove through Find load one on demand. Edits stay in
 * memory, deletes only set the ISDELETED flag, and Save passes the whole table to
 * UserOpenedCharts.
 */
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
    #region OpenedCharts class provides all functions for OPENEDCHARTs
    public class OpenedCharts
    {
        /// <summary>
        /// Shared working table. It is set by each Load that returns a table and by every overload
        /// that takes a DataTable. A new instance starts with null, so Add returns false until a
        /// table has been loaded or passed in.
        /// </summary>
        public System.Data.DataTable currentDataTable;

        /// <summary>
        /// Each load assigns this as TableName, so the on-demand checks never reload a named table,
        /// even when it has no rows; only a null table or one that is both unnamed and empty is
        /// replaced.
        /// </summary>
        public readonly string TABLE_NAME = "OPENEDCHART";
        public readonly string PLURAL_TABLE_NAME = "OPENEDCHARTS";

        /// <summary>
        /// Column names used in Select filters, Columns.Contains checks and SetField calls.
        /// </summary>
        public readonly string FIELD_OPENEDCHARTID = "OPENEDCHARTID";
        public readonly string FIELD_OPENEDCHARTMODULEID = "MODULEID";
        public readonly string FIELD_OPENEDCHARTCHARTTYPEID = "CHARTTYPEID";
        public readonly string FIELD_OPENEDCHARTFILEPATH = "FILEPATH";
        public readonly string FIELD_OPENEDCHARTLOCATION = "LOCATION";
        public readonly string FIELD_OPENEDCHARTSIZE = "SIZE";
        public readonly string FIELD_OPENEDCHARTWINDOWSTATE = "WINDOWSTATE";
        public readonly string FIELD_OPENEDCHARTSESSIONID = "SESSIONID";
        public readonly string FIELD_OPENEDCHARTISDELETED = "ISDELETED";

        /// <summary>
        /// Stored procedure names the Load overloads pass to GetUserDataTable.
        /// </summary>
        public readonly string SP_SELECT = "OPENEDCHART_SELECT";
        public readonly string SP_SELECT_ALL = "OPENEDCHART_SELECT_ALL";
        public readonly string SP_SELECT_BYFILEPATH = "OPENEDCHART_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "OPENEDCHART_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYCHARTTYPE = "OPENEDCHART_SELECT_BYCHARTTYPE";

        public readonly string SP_INSERT = "OPENEDCHART_INSERT";
        public readonly string SP_UPDATE = "OPENEDCHART_UPDATE";
        public readonly string SP_DELETE = "OPENEDCHART_DELETE";

        /// <summary>
        /// Column positions. Add fills its row array in this order, so the order must match the
        /// columns of the table the procedures return. OPENEDCHARTID_INDEX is 0, and every
        /// one-parameter Load also uses it as the slot for its single parameter.
        /// </summary>
        public readonly int OPENEDCHARTID_INDEX = 0;
        public readonly int OPENEDCHARTMODULEID_INDEX = 1;
        public readonly int OPENEDCHARTCHARTTYPEID_INDEX = 2;
        public readonly int OPENEDCHARTFILEPATH_INDEX = 3;
        public readonly int OPENEDCHARTLOCATION_INDEX = 4;
        public readonly int OPENEDCHARTSIZE_INDEX = 5;
        public readonly int OPENEDCHARTWINDOWSTATE_INDEX = 6;
        public readonly int OPENEDCHARTSESSIONID_INDEX = 7;
        public readonly int OPENEDCHARTISDELETED_INDEX = 8;

        /// <summary>
        /// Names of the OleDb parameters the Load overloads build for their stored procedures.
        /// </summary>
        public readonly string OPENEDCHARTID_PARAMETERNAME = "@OpenedChartID";
        public readonly string OPENEDCHARTMODULEID_PARAMETERNAME = "@OpenedChartModuleID";
        public readonly string OPENEDCHARTCHARTTYPEID_PARAMETERNAME = "@OpenedChartChartTypeID";
        public readonly string OPENEDCHARTFILEPATH_PARAMETERNAME = "@OpenedChartFilePath";
        public readonly string OPENEDCHARTLOCATION_PARAMETERNAME = "@OpenedChartLocation";
        public readonly string OPENEDCHARTSIZE_PARAMETERNAME = "@OpenedChartSize";
        public readonly string OPENEDCHARTWINDOWSTATE_PARAMETERNAME = "@OpenedChartWindowState";
        public readonly string OPENEDCHARTSESSIONID_PARAMETERNAME = "@OpenedChartSessionID";
        public readonly string OPENEDCHARTISDELETED_PARAMETERNAME = "@OpenedChartIsDeleted";

        #region Constructor: OpenedCharts
        /// <summary>
        /// Nothing is loaded here; the first Find, Clear, Change or Remove call loads a table when
        /// none has been set.
        /// </summary>
        public OpenedCharts()
        {
        }
        #endregion

        #region Load() function loads OPENEDCHARTs from the whole database
        /// <summary>
        /// Loads every row, with no parameters. When the handler returns null, currentDataTable
        /// keeps its previous value, but null is still returned.
        /// </summary>
        public System.Data.DataTable Load()
        {
            easyWebsitesConfigDAO_Handler aConfigHandler = new easyWebsitesConfigDAO_Handler();
            System.Data.DataTable aTable = aConfigHandler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);
            if (aTable != null)
            {
                aTable.TableName = this.TABLE_NAME;
                this.currentDataTable = aTable;
                // AcceptChanges marks every loaded row Unchanged, so only edits made after the
                // load show up as changes in the table.
                this.currentDataTable.AcceptChanges();
            }
            aConfigHandler = null;
            return (aTable);
        }
        #endregion

        #region Load() function loads OPENEDCHARTs from the given OPENEDCHART id
        public System.Data.DataTable Load(int id)
        {
            easyWebsitesConfigDAO_Handler aConfigHandler = new easyWebsitesConfigDAO_Handler();
            System.Data.OleDb.OleDbParameter[] aParamArray = new System.Data.OleDb.OleDbParameter[1];
            // The int is boxed as the parameter value, and OleDb infers the parameter type from
            // it.
            System.Data.OleDb.OleDbParameter anID = new System.Data.OleDb.OleDbParameter(this.OPENEDCHARTID_PARAMETERNAME, id);
            aParamArray[this.OPENEDCHARTID_INDEX] = anID;
            System.Data.DataTable aTable = aConfigHandler.GetUserDataTable(this.SP_SELECT, aParamArray, this.TABLE_NAME);
            if (aTable != null)
            {
                aTable.TableName = this.TABLE_NAME;
                this.currentDataTable = aTable;
                this.currentDataTable.AcceptChanges();
            }
            aConfigHandler = null;
            return (aTable);
        }
        #endregion

        #region Load() function loads OPENEDCHARTs from the given OPENEDCHART filepath
        public System.Data.DataTable Load(string filepath)
        {
            easyWebsitesConfigDAO_Handler aConfigHandler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions aCommonFormatHandler = new CommonFormatFunctions();
            System.Data.OleDb.OleDbParameter[] aParamArray = new System.Data.OleDb.OleDbParameter[1];
            // The path passes through FormatStringForSave before binding. Find(string) does not do
            // this and filters on the raw value.
            System.Data.OleDb.OleDbParameter aParameter = new System.Data.OleDb.OleDbParameter(this.OPENEDCHARTFILEPATH_PARAMETERNAME, aCommonFormatHandler.FormatStringForSave(filepath));
            aParamArray[this.OPENEDCHARTID_INDEX] = aParameter;
            System.Data.DataTable aTable = aConfigHandler.GetUserDataTable(this.SP_SELECT_BYFILEPATH, aParamArray, this.TABLE_NAME);
            if (aTable != null)
            {
                aTable.TableName = this.TABLE_NAME;
                this.currentDataTable = aTable;
                this.currentDataTable.AcceptChanges();
            }
            aConfigHandler = null;
            aCommonFormatHandler = null;
            return (aTable);
        }
        #endregion

        #region LoadByModule() function loads OPENEDCHARTs from the given filter
        /// <summary>
        /// Only rows of one module become the current table, so later in-memory finds and Clear()
        /// see only that module.
        /// </summary>
        public System.Data.DataTable LoadByModule(int moduleid)
        {
            easyWebsitesConfigDAO_Handler aConfigHandler = new easyWebsitesConfigDAO_Handler();
            System.Data.OleDb.OleDbParameter[] aParamArray = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter aParameter = new System.Data.OleDb.OleDbParameter(this.OPENEDCHARTMODULEID_PARAMETERNAME, moduleid);
            aParamArray[this.OPENEDCHARTID_INDEX] = aParameter;
            System.Data.DataTable aTable = aConfigHandler.GetUserDataTable(this.SP_SELECT_BYMODULE, aParamArray, this.TABLE_NAME);
            if (aTable != null)
            {
                aTable.TableName = this.TABLE_NAME;
                this.currentDataTable = aTable;
                this.currentDataTable.AcceptChanges();
            }
            aConfigHandler = null;
            return (aTable);
        }
        #endregion

        #region LoadByChartType() function loads OPENEDCHARTs from the given filter
        /// <summary>
        /// As with LoadByModule, the current table then holds only rows of this chart type.
        /// </summary>
        public System.Data.DataTable LoadByChartType(int charttypeid)
        {
            easyWebsitesConfigDAO_Handler aConfigHandler = new easyWebsitesConfigDAO_Handler();
            System.Data.OleDb.OleDbParameter[] aParamArray = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter aParameter = new System.Data.OleDb.OleDbParameter(this.OPENEDCHARTCHARTTYPEID_PARAMETERNAME, charttypeid);
            aParamArray[this.OPENEDCHARTID_INDEX] = aParameter;
            System.Data.DataTable aTable = aConfigHandler.GetUserDataTable(this.SP_SELECT_BYCHARTTYPE, aParamArray, this.TABLE_NAME);
            if (aTable != null)
            {
                aTable.TableName = this.TABLE_NAME;
                this.currentDataTable = aTable;
                this.currentDataTable.AcceptChanges();
            }
            aConfigHandler = null;
            return (aTable);
        }
        #endregion

        #region Find() function finds one OPENEDCHART from the given OPENEDCHART id
        /// <summary>
        /// The caller's table replaces the shared one and stays current for later calls that take
        /// no table.
        /// </summary>
        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;
            return Find(id);
        }
        #endregion

        #region Find() function finds one OPENEDCHART from the given OPENEDCHART id
        public System.Data.DataRow Find(int id)
        {
            System.Data.DataRow foundRow = null;
            System.Data.DataRow[] aRowArray;

            if (this.currentDataTable == null || (this.currentDataTable.TableName == "" && this.currentDataTable.Rows.Count == 0))
            {
                // The whole table is loaded, then searched in memory.
                this.currentDataTable = Load();
            }
            if (this.currentDataTable.Columns.Contains(this.FIELD_OPENEDCHARTID) == true)
            {
                // Convert makes the comparison numeric whether the column holds ints or the
                // strings that Add writes. For id 12 the filter is Convert(OPENEDCHARTID,
                // 'System.Int32') = 12.
                aRowArray = this.currentDataTable.Select("Convert(" + this.FIELD_OPENEDCHARTID + ", 'System.Int32') = " + id);
                if (aRowArray != null)
                {
                    if (aRowArray.Length > 0)
                    {
                        // Only the first match is returned. The result is null when nothing
                        // matches or the table has no ID column.
                        foundRow = aRowArray[0];
                    }
                }
            }

            return (foundRow);
        }

        public System.Data.DataRow Find(System.Data.DataTable dataTable, string filepath)
        {
            this.currentDataTable = dataTable;
            return Find(filepath);
        }
        #endregion

        #region Find() function finds one OPENEDCHART from the given OPENEDCHART filepath
        public System.Data.DataRow Find(string filepath)
        {
            System.Data.DataRow foundRow = null;
            System.Data.DataRow[] aRowArray;

            if (this.currentDataTable == null || (this.currentDataTable.TableName == "" && this.currentDataTable.Rows.Count == 0))
            {
                // Unlike Find(int), only rows with this file path are loaded when no table is set.
                this.currentDataTable = Load(filepath);
            }
            if (this.currentDataTable.Columns.Contains(this.FIELD_OPENEDCHARTFILEPATH) == true)
            {
                // Single quotes are doubled so the value stays one string literal. For example, a
                // path a'b gives the filter FILEPATH = 'a''b'.
                string aFilterValue = (filepath == null) ? filepath : filepath.Replace("'", "''");
                aRowArray = this.currentDataTable.Select(this.FIELD_OPENEDCHARTFILEPATH + " = '" + aFilterValue + "'");
                if (aRowArray != null)
                {
                    if (aRowArray.Length > 0)
                    {
                        foundRow = aRowArray[0];
                    }
                }
            }

            return (foundRow);
        }
        #endregion

        #region FindByChartType() function finds rows by the given OPENEDCHART type
        /// <summary>
        /// Sets the shared table to the caller's, then filters it by chart type.
        /// </summary>
        public System.Data.DataRow[] FindByChartType(System.Data.DataTable dataTable, int charttypeid)
        {
            this.currentDataTable = dataTable;
            return FindByChartType(charttypeid);
        }
        #endregion

        #region FindByChartType() function finds rows by the given OPENEDCHART type
        public System.Data.DataRow[] FindByChartType(int charttypeid)
        {
            System.Data.DataRow[] matchedRows;

            if (this.currentDataTable == null || (this.currentDataTable.TableName == "" && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            matchedRows = null;
            if (this.currentDataTable.Columns.Contains(this.FIELD_OPENEDCHARTCHARTTYPEID) == true)
            {
                // Select returns an empty array when the column exists but nothing matches.
                // Callers must therefore handle both that and null, which comes back when the
                // column is missing.
                matchedRows = this.currentDataTable.Select("Convert(" + this.FIELD_OPENEDCHARTCHARTTYPEID + ", 'System.Int32') = " + charttypeid);
            }

            return (matchedRows);
        }
        #endregion

        #region FindBySession() function finds rows by the given OPENEDCHART session
        public System.Data.DataRow[] FindBySession(System.Data.DataTable dataTable, int sessionid)
        {
            this.currentDataTable = dataTable;
            return FindBySession(sessionid);
        }
        #endregion

        #region FindBySession() function finds rows by the given OPENEDCHART session
        /// <summary>
        /// Works like FindByChartType on the SESSIONID column: it loads the whole table when none
        /// is set and compares numerically through Convert.
        /// </summary>
        public System.Data.DataRow[] FindBySession(int sessionid)
        {
            System.Data.DataRow[] matchedRows;

            if (this.currentDataTable == null || (this.currentDataTable.TableName == "" && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            matchedRows = null;
            if (this.currentDataTable.Columns.Contains(this.FIELD_OPENEDCHARTSESSIONID) == true)
            {
                matchedRows = this.currentDataTable.Select("Convert(" + this.FIELD_OPENEDCHARTSESSIONID + ", 'System.Int32') = " + sessionid);
            }

            return (matchedRows);
        }
        #endregion

        #region Save() function saves all changed OPENEDCHART
        /// <summary>
        /// Hands the whole current table to UserOpenedCharts, including rows only flagged by Remove
        /// or Clear, and returns what that call reports.
        /// </summary>
        public bool Save()
        {
            bool isSuccess = false;
            UserOpenedCharts aUserOpenedChart = new UserOpenedCharts();
            isSuccess = aUserOpenedChart.Save(this.currentDataTable);
            aUserOpenedChart = null;
            return (isSuccess);
        }
        #endregion

        #region Save() function saves all OPENEDCHART from the given DataTable
        /// <summary>
        /// The given table becomes the current one and stays current after the save.
        /// </summary>
        public bool Save(System.Data.DataTable dataTable)
        {
            bool isSuccess = false;
            this.currentDataTable = dataTable;
            isSuccess = Save();
            return (isSuccess);
        }
        #endregion

        #region Add() function adds a new OPENEDCHART row in the given OPENEDCHART data table
        public bool Add(System.Data.DataTable dataTable, int moduleid, int charttypeid, string filepath, string location, string size, string windowstate, int sessionid)
        {
            bool isSuccess = false;
            this.currentDataTable = dataTable;
            isSuccess = Add(moduleid, charttypeid, filepath, location, size, windowstate, sessionid);
            return (isSuccess);
        }
        #endregion

        #region Add() function adds a new OPENEDCHART row
        /// <summary>
        /// Builds the new row by column position rather than by column name, so the array must
        /// follow the *_INDEX order.
        /// </summary>
        public bool Add(int moduleid, int charttypeid, string filepath, string location, string size, string windowstate, int sessionid)
        {
            bool isSuccess = false;

            object[] aNewUser = new object[9];
            aNewUser[0] = (GetNextID()).ToString();
            // Numbers are stored as strings; the Convert in the Find filters still lets them match
            // numerically.
            aNewUser[1] = (moduleid).ToString();
            aNewUser[2] = (charttypeid).ToString();
            aNewUser[3] = filepath;
            aNewUser[4] = location;
            aNewUser[5] = size;
            aNewUser[6] = windowstate;
            aNewUser[7] = (sessionid).ToString();
            // New rows start with the ISDELETED flag set to 0.
            aNewUser[8] = 0;

            try
            {
                // With no table set, Add returns false. Unlike Find, Add never loads a table.
                if (this.currentDataTable != null)
                {
                    this.currentDataTable.Rows.Add(aNewUser);
                    isSuccess = true;
                }
            }
            catch (System.Exception ex)
            {
                string aMessageString = ex.Message;
                string aStackTraceString = ex.StackTrace;
                // Rows.Add throws when the array does not fit the table's columns or breaks a
                // constraint. The exception is caught here and Add returns false.
                isSuccess = false;
            }
            return (isSuccess);
        }
        #endregion

        #region Change() function changes an OPENEDCHART row in the given OPENEDCHART data table
        public bool Change(System.Data.DataTable dataTable, int id, int moduleid, int charttypeid, string filepath, string location, string size, string windowstate, int sessionid)
        {
            bool isSuccess = false;
            this.currentDataTable = dataTable;
            isSuccess = Change(id, moduleid, charttypeid, filepath, location, size, windowstate, sessionid);
            return (isSuccess);
        }
        #endregion

        #region Change() function changes an OPENEDCHART row
        public bool Change(int id, int moduleid, int charttypeid, string filepath, string location, string size, string windowstate, int sessionid)
        {
            bool isSuccess = false;
            // Find may load the table when no table is set, and it replaces the current table
            // when it does.
            System.Data.DataRow aRow = this.Find(id);
            // An unknown id returns false with nothing changed.
            if (aRow != null)
            {
                easyWebsitesConfigDAO_Handler aConfigHandler = new easyWebsitesConfigDAO_Handler();
                // Each SetField runs only while the previous one succeeded. A failure stops the
                // remaining columns, and the columns already set stay changed in the row. The ID
                // and ISDELETED columns are never touched here.
                isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTMODULEID, moduleid);
                if (isSuccess)
                {
                    isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTCHARTTYPEID, charttypeid);
                }
                if (isSuccess)
                {
                    isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTFILEPATH, filepath);
                }
                if (isSuccess)
                {
                    isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTLOCATION, location);
                }
                if (isSuccess)
                {
                    isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTSIZE, size);
                }
                if (isSuccess)
                {
                    isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTWINDOWSTATE, windowstate);
                }
                if (isSuccess)
                {
                    isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTSESSIONID, sessionid);
                }
                aConfigHandler = null;
            }
            return (isSuccess);
        }
        #endregion

        #region Remove() function deletes a OPENEDCHART row in the given OPENEDCHART data table
        public bool Remove(System.Data.DataTable dataTable, int id)
        {
            bool isSuccess = false;
            this.currentDataTable = dataTable;
            isSuccess = Remove(id);
            return (isSuccess);
        }
        #endregion

        #region Remove() function deletes one OPENEDCHART row from the given OPENEDCHART id
        /// <summary>
        /// Soft delete: the row stays in the table and only ISDELETED is set to true. Save still
        /// receives the row, and Find still returns it.
        /// </summary>
        public bool Remove(int id)
        {
            bool isSuccess = false;
            System.Data.DataRow aRow = this.Find(id);
            if (aRow != null)
            {
                easyWebsitesConfigDAO_Handler aConfigHandler = new easyWebsitesConfigDAO_Handler();
                isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTISDELETED, true);
                aConfigHandler = null;
            }
            return (isSuccess);
        }
        #endregion

        #region Remove() function deletes a OPENEDCHART row in the given OPENEDCHART data table
        public bool Remove(System.Data.DataTable dataTable, string name)
        {
            bool isSuccess = false;
            this.currentDataTable = dataTable;
            isSuccess = Remove(name);
            return (isSuccess);
        }
        #endregion

        #region Remove() function deletes one OPENEDCHART row from the given OPENEDCHART filepath name
        /// <summary>
        /// The name is matched against FILEPATH through Find(string). When no table is set, that
        /// call loads only rows with this path.
        /// </summary>
        public bool Remove(string name)
        {
            bool isSuccess = false;
            System.Data.DataRow aRow = this.Find(name);
            if (aRow != null)
            {
                easyWebsitesConfigDAO_Handler aConfigHandler = new easyWebsitesConfigDAO_Handler();
                isSuccess = aConfigHandler.SetField(this.currentDataTable, aRow, this.FIELD_OPENEDCHARTISDELETED, true);
                aConfigHandler = null;
            }
            return (isSuccess);
        }
        #endregion

        #region Clear() function deletes all OPENEDCHARTs
        public bool Clear()
        {
            bool isSuccess = false;

            if (this.currentDataTable == null || (this.currentDataTable.TableName == "" && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }
            // Each Remove looks up its row again by ID through Find, so the loop runs one Select
            // per row.
            foreach (System.Data.DataRow aRow in this.currentDataTable.Rows)
            {
                isSuccess = Remove(System.Convert.ToInt32(aRow[this.FIELD_OPENEDCHARTID].ToString()));
            }
            // The results from the loop are overwritten, so Clear reports only whether Save
            // succeeded.
            isSuccess = Save();
            return (isSuccess);
        }
        //end Clear()
        #endregion

        #region Clear() function deletes open charts by moduleid
        public bool Clear(int moduleid)
        {
            bool isSuccess = false;

            // The table is loaded by module only when none is set. An already loaded table is used
            // as it stands, and only rows of the given module are flagged.
            if (this.currentDataTable == null || (this.currentDataTable.TableName == "" && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = LoadByModule(moduleid);
            }
            foreach (System.Data.DataRow aRow in this.currentDataTable.Rows)
            {
                // Module IDs go through ToString and Convert.ToInt32, so int and string columns
                // compare alike. A value that is not integer text throws FormatException.
                if (System.Convert.ToInt32(aRow[this.FIELD_OPENEDCHARTMODULEID].ToString()) == moduleid)
                {
                    isSuccess = Remove(System.Convert.ToInt32(aRow[this.FIELD_OPENEDCHARTID].ToString()));
                }
            }
            // As in Clear(), only the result of Save is returned, whatever the individual Remove
            // calls reported.
            isSuccess = Save();
            return (isSuccess);
        }
        #endregion

        #region GetNextID() function gets next available ID for OPENEDCHART
        /// <summary>
        /// The ID comes from UserOpenedCharts, one sequence per instance, so that rows added
        /// before a save each get an ID of their own.
        /// </summary>
        private UserOpenedCharts idSequence = new UserOpenedCharts();
        /// <summary>
        /// Forwards to this instance's UserOpenedCharts. Add calls it once for each new row, before
        /// the row is built.
        /// </summary>
        public int GetNextID()
        {
            int nextID = 0;
            nextID = idSequence.GetNextID();
            return (nextID);
        }
        #endregion
    }
    #endregion
}
