/*
 * Adds thread charts to a design chart: it asks the user for chart files, opens a new design chart
 * window with the module's preferred window settings, writes a name and a note into the info
 * panel's data table, adds thread rows and matches to the datagrid view, and checks a thread
 * against inventory. Calls that touch the chart go through openChartsManager.currentChartView and
 * do nothing when the manager, that view or the needed sub-view is null. CreateNewChart runs
 * Initialize first, so the window defaults and chart type are set before OpenChart reads them.
 * Thread pairs are kept as "threadID,matchThreadID" strings in one shared array, written by
 * AddToThreadCombo and searched by IsExistingThreadCombo.
 */
using System;
using System.Data;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MultipleChartController
{
    public class MultipleChartManager
    {
        private const string MODULENAME = "MultipleChartManager.cs";
        public ErrorLogger errorLogger = new ErrorLogger();
        public easyModule currentModule = null;
        public OpenChartsManager openChartsManager = null;

        /// <summary>
        /// Starts empty and is read only by UpdateInfo, which writes it as the chart name and at
        /// the start of the note.
        /// </summary>
        public string chartName = "";

        public int threadChartChartTypeID = 0;
        public string defaultWindowLocation = "";
        public string defaultWindowSize = "";
        public string defaultWindowState = "";

        /// <summary>
        /// Next free slot in threadCombos; it only grows, so entries are never reused or removed.
        /// </summary>
        public int currentThreadComboIndex = 0;
        /// <summary>
        /// Fixed capacity of 1000 pairs; AddToThreadCombo does no bounds check, so the 1001st call
        /// indexes past the end and throws IndexOutOfRangeException.
        /// </summary>
        public string[] threadCombos = new string[1000];

        public MultipleChartManager()
        {
        }

        public MultipleChartManager(
                                    OpenChartsManager openChartsManager,
                                    easyModule currentmodule
                                    )
        {
            this.openChartsManager = openChartsManager;
            currentModule = currentmodule;
        }

        /// <summary>
        /// Returns null when the dialog yields an empty string, otherwise the comma-separated
        /// result split into one entry per file, so "a,b" gives two entries.
        /// </summary>
        public string[] GetFileNames()
        {
            string[] threadChartFilesArray = null;

            CommonOpenDialogFunctions commondialogfunctions = new CommonOpenDialogFunctions(currentModule);

            string programname = GetProgramName();
            string extension_threadcharts = GetExtension_ThreadCharts();

            string dialog_title = "Add Thread Chart(s)";
            string dialogfilename = extension_threadcharts;
            string initialDirectory = GetDefaultDirectory();
            // Both the filter's display text and its pattern use the configured extension, so only
            // files with that extension are listed.
            string filter = programname + " Thread Chart files (*." + extension_threadcharts + ")|*." + extension_threadcharts;
            bool multiselect = true;
            
            string threadcharts = commondialogfunctions.OpenAFileDialog(dialog_title, dialogfilename, initialDirectory, filter, multiselect);

            if (threadcharts != "")
            {
                char[] delimiters = ",".ToCharArray();
                threadChartFilesArray = threadcharts.Split(delimiters);
            }
            commondialogfunctions = null;
            return threadChartFilesArray;
        }

        /// <summary>
        /// Initialize runs even without an OpenChartsManager, so the default fields are refreshed
        /// either way.
        /// </summary>
        public void CreateNewChart()
        {
            Initialize();

            if (openChartsManager != null)
            {
                // The empty string is passed as the file name, so a new unsaved chart is opened
                // rather than a file.
                openChartsManager.OpenChart(threadChartChartTypeID, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
            }
        }

        /// <summary>
        /// fileNames is used only as text inside the note and is not split or checked.
        /// </summary>
        public void UpdateInfo(
                                string fileNames
                               )
        {
            DesignCharts designchartsDAO = new DesignCharts();

            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    IChartView currentchart = openChartsManager.currentChartView;

                    if (openChartsManager.currentChartView.currentInfoPanelView != null)
                    {
                        IInfoPanelView currentinfopanelview = openChartsManager.currentChartView.currentInfoPanelView;

                        // check whether there is a related info data table and create a new one if not
                        DataTable infotable = openChartsManager.currentChartView.currentInfoPanelView.currentDataTable;

                        // If the info panel has no table, a freshly loaded one is attached to the
                        // info panel and used from here on.
                        if (infotable == null)
                        {
                            // The loaded table is attached to the info panel before use, so later
                            // calls find it there and skip the load.
                            currentinfopanelview.currentDataTable = designchartsDAO.Load();
                            currentinfopanelview.currentDataTable.TableName = designchartsDAO.TABLE_NAME;
                            infotable = currentinfopanelview.currentDataTable;
                        }

                        // Only an empty table gets a blank row that becomes the current row; when
                        // the table already has rows, currentDataRow is left unchanged and may
                        // still be null.
                        if (infotable.Rows.Count == 0)
                        {
                            DataRow newrow = infotable.NewRow();
                            infotable.Rows.Add(newrow);
                            currentinfopanelview.currentDataRow = infotable.Rows[0];
                        }

                        // insert chart information into the appropriate fields
                        if (currentinfopanelview.currentDataRow != null)
                        {
                            // Fields are written only when a current row exists; otherwise nothing
                            // is written, but the bounds are still refreshed below.
                            currentinfopanelview.currentDataRow[designchartsDAO.FIELD_DESIGNCHARTNAME] = chartName;

                            // With chartName "Design" and fileNames "a,b" the note reads "Design
                            // of a,b created on " followed by the long date and the short time.
                            currentinfopanelview.currentDataRow[designchartsDAO.FIELD_DESIGNCHARTNOTES] = chartName + " of " + fileNames + " created on " + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString();
                        }
                        currentinfopanelview.SetChartInformationDataBounds();
                    }
                }
            }
            designchartsDAO = null;
        }

        /// <summary>
        /// rowIndex is used only for the match, and the row itself is appended by the datagrid
        /// view, so the caller must pass the index that row will get.
        /// </summary>
        public void AddRow(
                           int rowIndex,
                           int threadID,
                           int matchThreadID
                          )
        {
            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    if (openChartsManager.currentChartView.currentDatagridView != null)
                    {
                        // get the current designsheetview            
                        IDatagridView currentdesignsheetview = openChartsManager.currentChartView.currentDatagridView;

                        currentdesignsheetview.AddRow(
                                                         threadID
                                                     );

                        // A matchThreadID of 0 means no match, so only the thread row is added.
                        if (matchThreadID != 0)
                        {
                            currentdesignsheetview.AddMatch(
                                                               rowIndex,
                                                               matchThreadID
                                                           );
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Preferences are copied only when both the module and its preferences exist; otherwise
        /// the fields keep their earlier values, which start empty.
        /// </summary>
        private void Initialize()
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    defaultWindowLocation = currentModule.modulePreference.NewChart_Window_Location;
                    defaultWindowSize = currentModule.modulePreference.NewChart_Window_Size;
                    defaultWindowState = currentModule.modulePreference.NewChart_Window_WindowState;
                }
            }
            // Round-tripping the enum through its name yields the DesignChart enum's integer
            // value, which OpenChart takes as its chart type.
            threadChartChartTypeID = (int) Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.DesignChart.ToString());
        }

        /// <summary>
        /// Matching is on the exact string, so order counts: (3,5) builds "3,5", which does not
        /// match a stored "5,3".
        /// </summary>
        public bool IsExistingThreadCombo(
                                         int threadID,
                                         int matchThreadID
                                         )
        { 
            bool isexistingthreadcombo = false;
            string delimiter = ",";
            string currentthreadcombo = threadID.ToString() + delimiter + matchThreadID.ToString();
            int i;

            if (threadCombos != null)
            {
                // Scans every slot, skipping the unused null ones, and stops at the first match.
                for (i = 0; i < threadCombos.Length; i++)
                {
                    if (threadCombos[i] != null)
                    {
                        if (threadCombos[i] == currentthreadcombo)
                        {
                            isexistingthreadcombo = true;
                            break;
                        }
                    }
                }
            }
            return isexistingthreadcombo;
        }

        /// <summary>
        /// No duplicate check is made here; callers that want unique pairs must call
        /// IsExistingThreadCombo first.
        /// </summary>
        public void AddToThreadCombo(
                                         int threadID,
                                         int matchThreadID
                                    )
        {
            string delimiter = ",";
            string currentthreadcombo = threadID.ToString() + delimiter + matchThreadID.ToString();

            if (threadCombos != null)
            {
                threadCombos[currentThreadComboIndex] = currentthreadcombo;
            }
            // The index moves on even when the array is null, so it counts calls rather than
            // stored entries.
            currentThreadComboIndex = currentThreadComboIndex + 1;
        }

        /// <summary>
        /// Returns an empty string when the module or its preferences are missing, which leaves the
        /// dialog with no initial directory value.
        /// </summary>
        public string GetDefaultDirectory()
        {
            string defaultdirectory = "";
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    defaultdirectory = currentModule.modulePreference.DefaultThreadChartsDirectory;
                }
            }
            return defaultdirectory;
        }

        /// <summary>
        /// Returns an empty string when the module or its configuration is missing; the dialog
        /// filter text then starts with " Thread Chart files".
        /// </summary>
        public string GetProgramName()
        {
            string programname = "";
            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    programname = currentModule.moduleConfig_Module.ProgramName;
                }
            }
            return programname;
        }

        /// <summary>
        /// Returns an empty string when the module or its configuration is missing, so the filter
        /// pattern becomes "*.".
        /// </summary>
        public string GetExtension_ThreadCharts()
        {
            string extension_threadcharts = "";
            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    extension_threadcharts = currentModule.moduleConfig_Module.Extension_ThreadCharts;
                }
            }
            return extension_threadcharts;
        }

        /// <summary>
        /// True only when LoadByThread returns a table with at least one row; a null table or an
        /// empty one both give false.
        /// </summary>
        public bool IsInInventory(
                                    int threadID     
                                  )
        {
            bool isininventory = false;

            InventoryThreads it = new InventoryThreads();

            DataTable dt = it.LoadByThread(threadID);

            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    isininventory = true;
                }
            }
            dt = null;
            it = null;
            return isininventory;
        }
    }
}
