/*
 * Manages the single design chart record behind a chart view. Its table is loaded by ID, chart
 * index and file path, a default row is created when the table is empty, and the row's ID is
 * settled. Unlike the other panel controllers, Add, Edit and Save all work on the controller's own
 * currentDataTable. Construction runs InitializeVariables, then InitializeData. That calls the
 * parameterless InitializeCurrentDataRow, which calls the named overload, which ends with
 * InitializeCurrentID. Save copies the current file path into the first row before writing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace  QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController
{
    public class DesignChartInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "DesignChartInfoPanelController.cs";

        public DesignChartInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        public DesignChartInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, Form mdiparent, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        /// <summary>
        /// currentChartViewNumber must be set before InitializeData, because an empty table gets a
        /// default name ending in this number. The other overloads leave it unset here.
        /// </summary>
        public DesignChartInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, Form mdiparent, easyModule currentmodule, int currentchartviewnumber)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartViewNumber = currentchartviewnumber;
            InitializeVariables();
            InitializeData();
        }

        public override void InitializeVariables()
        {
            DesignCharts DesignCharts = new DesignCharts();
            // Unlike most controllers here, rows have a sort column as well as the ID key.
            COLUMNNAME_SORT = DesignCharts.FIELD_DESIGNCHARTSORT;
            COLUMNNAME_ID = DesignCharts.FIELD_DESIGNCHARTID;
            DesignCharts = null;
        }

        public override void InitializeData()
        {
            // Reloads on every call, with no null guard, using currentID, currentChartIndex and
            // currentFilePath as they stand. parentDataTable just mirrors the result.
            DesignCharts designCharts = new DesignCharts();
            currentDataTable = designCharts.Load(currentID, currentChartIndex, currentFilePath);
            parentDataTable = currentDataTable;
            designCharts = null;

            InitializeCurrentDataRow();
        }

        /// <summary>
        /// Does nothing when no table was loaded. For an empty table, the default name is passed on
        /// so the overload can create a row with it: a title of T and view number 2 give "T 2".
        /// Otherwise the first row supplies the name and currentID.
        /// </summary>
        public override void InitializeCurrentDataRow()
        {
            if (currentDataTable != null)
            {
                string name = "";
                if (currentDataTable.Rows.Count == 0)
                {
                    name = getDefaultDesignChartName();
                }
                else
                {
                    if (currentDataTable.Rows.Count > 0)
                    {
                        currentDataRow = currentDataTable.Rows[0];

                        DesignCharts designCharts = new DesignCharts();
                        // The table is handed to the DAO first, because its parameterless Save
                        // takes no table argument.
                        designCharts.currentDataTable = currentDataTable;
                        name = currentDataRow[designCharts.FIELD_DESIGNCHARTNAME].ToString();
                        currentID = Convert.ToInt32(currentDataRow[designCharts.FIELD_DESIGNCHARTID].ToString());
                        designCharts.Save();
                        designCharts = null;
                    }
                }

                InitializeCurrentDataRow(name);
            }
        }

        /// <summary>
        /// The name is used only when the table is empty, to add a row with blank text fields and
        /// the current time. Afterwards the first row becomes current whatever the name was.
        /// </summary>
        public override void InitializeCurrentDataRow(string name)
        {
            if (currentDataTable != null)
            {
                DesignCharts designCharts = new DesignCharts();

                bool isadded = false;
                if (currentDataTable.Rows.Count == 0)
                {
                    isadded = designCharts.Add(currentDataTable, name,
                                                               "",
                                                               "",
                                                               "",
                                                               "",
                                                               "",
                                                               "",
                                                               DateTime.Now,
                                                               "",
                                                               "",
                                                               "");
                }

                if (currentDataTable.Rows.Count > 0)
                {
                    currentDataRow = currentDataTable.Rows[0];
                }

                if (currentDataRow != null)
                {
                    // A non-zero ID in the row is kept, and a zero ID is replaced by
                    // currentModule.GetNextDesignChartID(0). Without a module, currentID keeps its
                    // previous value. Either way currentID is then written back into the row, so a
                    // row holding 0 ends up with the module's next ID.
                    if (currentDataRow[designCharts.FIELD_DESIGNCHARTID] != null)
                    {
                        int designchartid = Convert.ToInt32(currentDataRow[designCharts.FIELD_DESIGNCHARTID].ToString());
                        if (currentModule != null)
                        {
                            if (designchartid != 0)
                            {
                                currentID = designchartid;
                            }
                            else
                            {
                                currentID = currentModule.GetNextDesignChartID(designchartid);
                            }
                        }
                        currentDataRow[designCharts.FIELD_DESIGNCHARTID] = currentID;
                    }
                }

                // Re-reads the ID just written, so currentID and the row agree.
                InitializeCurrentID();
                designCharts = null;
            }
        }

        /// <summary>
        /// currentID is left unchanged when there is no current row or its ID cell is null.
        /// </summary>
        public override void InitializeCurrentID()
        {
            if (currentDataRow != null)
            {
                DesignCharts designCharts = new DesignCharts();
                if (currentDataRow != null)
                {
                    if (currentDataRow[designCharts.FIELD_DESIGNCHARTID] != null)
                    {
                        currentID = Convert.ToInt32(currentDataRow[designCharts.FIELD_DESIGNCHARTID].ToString());
                    }
                }
                designCharts = null;
            }
        }

        /// <summary>
        /// A non-empty name makes the DesignCharts.Find result current. An empty name takes the
        /// first row, or keeps the previous row on a null or empty table.
        /// </summary>
        public override DataRow SetCurrentDataRow(string name)
        {
            DataRow datarow = null;

            if (name != "")
            {
                DesignCharts designCharts = new DesignCharts();
                datarow = designCharts.Find(currentDataTable, name);
                designCharts = null;
                currentDataRow = datarow;
            }
            else
            {
                if (currentDataTable != null)
                {
                    if (currentDataTable.Rows.Count > 0)
                    {
                        currentDataRow = currentDataTable.Rows[0];
                    }
                }
            }

            return currentDataRow;
        }

        public override bool Add(string name, string patternName, string designedBy, string company, string copyRight, string imageFileName, string embeddedImage, string notes, string sort, string filePath)
        {
            bool isadded = false;

            DesignCharts designCharts = new DesignCharts();
            // Written straight into currentDataTable rather than the grid view's table.
            // SetCurrentID then runs with the name whether or not the add succeeded.
            isadded = designCharts.Add(currentDataTable, name, patternName, designedBy, company, copyRight, imageFileName, embeddedImage, DateTime.Now, notes, sort, filePath);

            SetCurrentID(name);

            designCharts = null;

            return isadded;
        }

        public override bool Edit(int designChartID, string name, string patternName, string designedBy, string company, string copyRight, string imageFileName, string embeddedImage, string notes, string sort, string filePath)
        {
            bool isediteded = false;

            DesignCharts designCharts = new DesignCharts();
            // The modification time passed is always the moment of the edit, and SetCurrentID
            // follows whatever Change returned.
            isediteded = designCharts.Change(currentDataTable, designChartID, name, patternName, designedBy, company, copyRight, imageFileName, embeddedImage, DateTime.Now, notes, sort, filePath);

            SetCurrentID(name);

            designCharts = null;

            return isediteded;
        }

        /// <summary>
        /// The path is given to the DAO and copied into the first row before the table is saved, so
        /// the saved first row carries currentFilePath.
        /// </summary>
        public override bool Save()
        {
            DesignCharts designCharts = new DesignCharts();
            designCharts.currentFilePath = currentFilePath;
            setFilePath(currentFilePath);
            bool isSaved = designCharts.Save(currentDataTable);
            designCharts = null;

            return isSaved;
        }

        /// <summary>
        /// Only the first row is touched, and its file-path cell is assigned only when it differs
        /// from filePath. A null or empty table is left alone.
        /// </summary>
        private void setFilePath(string filePath)
        {
            DesignCharts designCharts = new DesignCharts();
            if (currentDataTable != null)
            {
                if (currentDataTable.Rows.Count > 0)
                {
                    DataRow dataRow = currentDataTable.Rows[0];
                    string xmlFile = dataRow[designCharts.FIELD_DESIGNCHARTFILEPATH].ToString();

                    if (xmlFile != filePath)
                    {
                        dataRow[designCharts.FIELD_DESIGNCHARTFILEPATH] = filePath;
                    }
                }
            }

            designCharts = null;
        }

        /// <summary>
        /// Returns an empty string when the module or its preferences are missing.
        /// </summary>
        private string getDefaultDesignChartName()
        {
            string chartName = "";

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    chartName = currentModule.modulePreference.Title_DefaultThreadChart + " " + currentChartViewNumber;
                }
            }

            return chartName;
        }
    }
}
