/*
 * Records which chart windows are open so they can be reopened. Each OPENEDCHART row holds a
 * module id, chart type, file path, window location, size and state, and a session id.
 * LoadByModule, or Load for all modules, fills currentDataTable with unchanged rows, Add appends
 * rows with ids from GetNextID, and Save inserts Added rows and deletes Deleted ones through
 * easyModulesConfigDAO_Handler stored procedures. Save has no branch for Modified rows, so edits
 * to an existing row are not written. Clear chains these steps: it loads one module's rows, marks
 * each one deleted, then saves.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO
{
    /// <summary>
    /// The charts open when a module last closed (OPENEDCHART in the user database), with their
    /// file, window placement and chart type, so they can be opened again at the next start.
    /// </summary>
    public class OpenedCharts
    {
        #region Declarations
        private const string MODULENAME = "OpenedCharts.cs";

        /// <summary>
        /// The single table shared by Add, Save and GetNextID. Load and LoadByModule each replace
        /// it, and the first Add overload needs it to be set beforehand.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "OPENEDCHART";
        public readonly string PLURAL_TABLE_NAME = "OPENEDCHARTS";

        public readonly string FIELD_OPENEDCHARTID = "OPENEDCHARTID";
        /// <summary>
        /// The column names are shorter than the constant names. For example, the module id column
        /// is just "MODULEID".
        /// </summary>
        public readonly string FIELD_OPENEDCHARTMODULEID = "MODULEID";
        public readonly string FIELD_OPENEDCHARTCHARTTYPEID = "CHARTTYPEID";
        public readonly string FIELD_OPENEDCHARTFILEPATH = "FILEPATH";
        public readonly string FIELD_OPENEDCHARTLOCATION = "LOCATION";
        public readonly string FIELD_OPENEDCHARTSIZE = "SIZE";
        public readonly string FIELD_OPENEDCHARTWINDOWSTATE = "WINDOWSTATE";
        public readonly string FIELD_OPENEDCHARTSESSIONID = "SESSIONID";

        public readonly string SP_SELECT_ALL = "OPENEDCHART_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "OPENEDCHART_SELECT_BYMODULE";
        public readonly string SP_INSERT = "OPENEDCHART_INSERT";
        public readonly string SP_DELETE = "OPENEDCHART_DELETE";

        /// <summary>
        /// Slots 0 to 7 fix the order of the insert parameters. The delete call reuses slot 0 for
        /// the id alone.
        /// </summary>
        public readonly int OPENEDCHARTID_INDEX = 0;
        public readonly int OPENEDCHARTMODULEID_INDEX = 1;
        public readonly int OPENEDCHARTCHARTTYPEID_INDEX = 2;
        public readonly int OPENEDCHARTFILEPATH_INDEX = 3;
        public readonly int OPENEDCHARTLOCATION_INDEX = 4;
        public readonly int OPENEDCHARTSIZE_INDEX = 5;
        public readonly int OPENEDCHARTWINDOWSTATE_INDEX = 6;
        public readonly int OPENEDCHARTSESSIONID_INDEX = 7;

        public readonly string OPENEDCHARTID_PARAMETERNAME = "@OpenedChartID";
        public readonly string OPENEDCHARTMODULEID_PARAMETERNAME = "@OpenedChartModuleID";
        public readonly string OPENEDCHARTCHARTTYPEID_PARAMETERNAME = "@OpenedChartChartTypeID";
        public readonly string OPENEDCHARTFILEPATH_PARAMETERNAME = "@OpenedChartFilePath";
        public readonly string OPENEDCHARTLOCATION_PARAMETERNAME = "@OpenedChartLocation";
        public readonly string OPENEDCHARTSIZE_PARAMETERNAME = "@OpenedChartSize";
        public readonly string OPENEDCHARTWINDOWSTATE_PARAMETERNAME = "@OpenedChartWindowState";
        public readonly string OPENEDCHARTSESSIONID_PARAMETERNAME = "@OpenedChartSessionID";

        /// <summary>
        /// Seeded the same way as in GetNextID below: it is read from the stored rows only while it
        /// is 0.
        /// </summary>
        private int nextID = 0;
        #endregion

        #region Constructor
        public OpenedCharts()
        {
        }
        #endregion

        #region Load and Save
        /// <summary>
        /// Loads the opened charts of every module and makes them the current, unchanged table.
        /// </summary>
        public DataTable Load()
        {
            QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();

            DataTable dataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            handler = null;
            return dataTable;
        }

        /// <summary>
        /// Loads the opened charts of one module, in the order they were recorded.
        /// </summary>
        public DataTable LoadByModule(int moduleid)
        {
            QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[0] = new OleDbParameter(OPENEDCHARTMODULEID_PARAMETERNAME, moduleid);

            // Replacing currentDataTable drops any Added or Deleted rows of the previous table
            // that were not saved first.
            DataTable dataTable = handler.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            handler = null;
            return dataTable;
        }

        /// <summary>
        /// Writes the added and removed rows of the current table, then accepts the changes.
        /// </summary>
        public bool Save()
        {
            bool result = true;

            if (currentDataTable != null)
            {
                QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();

                foreach (DataRow dataRow in currentDataTable.Rows)
                {
                    if (dataRow.RowState == DataRowState.Added)
                    {
                        OleDbParameter[] parameters = new OleDbParameter[8];
                        // Id, module, chart type and session cells are converted from their text,
                        // so an empty or DBNull cell throws FormatException.
                        parameters[OPENEDCHARTID_INDEX] = new OleDbParameter(OPENEDCHARTID_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_OPENEDCHARTID].ToString()));
                        parameters[OPENEDCHARTMODULEID_INDEX] = new OleDbParameter(OPENEDCHARTMODULEID_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_OPENEDCHARTMODULEID].ToString()));
                        parameters[OPENEDCHARTCHARTTYPEID_INDEX] = new OleDbParameter(OPENEDCHARTCHARTTYPEID_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_OPENEDCHARTCHARTTYPEID].ToString()));
                        // Path, location, size and window state are passed as their raw cell text.
                        parameters[OPENEDCHARTFILEPATH_INDEX] = new OleDbParameter(OPENEDCHARTFILEPATH_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTFILEPATH].ToString());
                        parameters[OPENEDCHARTLOCATION_INDEX] = new OleDbParameter(OPENEDCHARTLOCATION_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTLOCATION].ToString());
                        parameters[OPENEDCHARTSIZE_INDEX] = new OleDbParameter(OPENEDCHARTSIZE_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTSIZE].ToString());
                        parameters[OPENEDCHARTWINDOWSTATE_INDEX] = new OleDbParameter(OPENEDCHARTWINDOWSTATE_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTWINDOWSTATE].ToString());
                        parameters[OPENEDCHARTSESSIONID_INDEX] = new OleDbParameter(OPENEDCHARTSESSIONID_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_OPENEDCHARTSESSIONID].ToString()));

                        // The call runs before "&& result", so every row is attempted, and one
                        // failure makes the whole Save return false.
                        result = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString) && result;
                    }
                    else if (dataRow.RowState == DataRowState.Deleted)
                    {
                        OleDbParameter[] parameters = new OleDbParameter[1];
                        // A deleted row only exposes its Original values, so the id is read from
                        // that version.
                        parameters[OPENEDCHARTID_INDEX] = new OleDbParameter(OPENEDCHARTID_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_OPENEDCHARTID, DataRowVersion.Original].ToString()));

                        result = handler.ExecuteSproc(SP_DELETE, parameters, handler.UserConnectionString) && result;
                    }
                }

                // Removes deleted rows and leaves added ones Unchanged, so a second Save sends
                // nothing, even for calls that failed.
                currentDataTable.AcceptChanges();

                handler = null;
            }

            return result;
        }
        #endregion

        #region Add and Clear
        /// <summary>
        /// Appends an opened chart with a new id to the current table; nothing is written until
        /// Save. Returns false when no table is loaded.
        /// </summary>
        public bool Add(int moduleid, int charttypeid, string filepath, string location, string size, string windowstate, int sessionid)
        {
            bool result = false;

            // Returns false until a table is loaded or passed in through the other overload.
            if (currentDataTable != null)
            {
                DataRow dataRow = currentDataTable.NewRow();
                dataRow[FIELD_OPENEDCHARTID] = GetNextID();
                dataRow[FIELD_OPENEDCHARTMODULEID] = moduleid;
                dataRow[FIELD_OPENEDCHARTCHARTTYPEID] = charttypeid;
                dataRow[FIELD_OPENEDCHARTFILEPATH] = filepath;
                dataRow[FIELD_OPENEDCHARTLOCATION] = location;
                dataRow[FIELD_OPENEDCHARTSIZE] = size;
                dataRow[FIELD_OPENEDCHARTWINDOWSTATE] = windowstate;
                dataRow[FIELD_OPENEDCHARTSESSIONID] = sessionid;
                currentDataTable.Rows.Add(dataRow);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Makes the given table the current one, then appends the opened chart to it.
        /// </summary>
        public bool Add(DataTable dataTable, int moduleid, int charttypeid, string filepath, string location, string size, string windowstate, int sessionid)
        {
            // The given table replaces currentDataTable even when it is null, in which case Add
            // returns false.
            currentDataTable = dataTable;

            return Add(moduleid, charttypeid, filepath, location, size, windowstate, sessionid);
        }

        /// <summary>
        /// Removes every opened chart of one module from the database.
        /// </summary>
        public bool Clear(int moduleid)
        {
            // If this returns null, currentDataTable keeps its earlier table, and the Save below
            // writes that table's pending changes.
            DataTable dataTable = LoadByModule(moduleid);

            if (dataTable != null)
            {
                // Deleting a loaded, unchanged row only marks it, so the Rows collection is not
                // changed while it is being enumerated.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    dataRow.Delete();
                }
            }

            return Save();
        }

        /// <summary>
        /// One above the highest stored id, or above the id handed out last.
        /// </summary>
        public int GetNextID()
        {
            QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();

            if (nextID == 0)
            {
                DataTable dataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
                nextID = handler.GetCurrentHighestID(dataTable, FIELD_OPENEDCHARTID);
            }
            // Example: a seed of 4 with 6 reported for currentDataTable gives 7, and the next call
            // starts from 7.
            nextID = Math.Max(nextID, handler.GetCurrentHighestID(currentDataTable, FIELD_OPENEDCHARTID)) + 1;
            handler = null;

            return nextID;
        }
        #endregion
    }
}
