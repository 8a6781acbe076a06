/*
 * Copies unsaved thread set rows from the thread sets chart grid into the thread set tables of
 * other open charts. SetSourceDataTable takes the source table from the thread sets chart grid.
 * Each call then chooses a target table, and Add, Change and Remove copy added rows, edited values
 * and deletion-flagged rows into it through the private add, change and remove helpers. Those
 * helpers set the inherited hasChanges flag only when the target really changes.
 * UpdateUnsavedDataInOpenCharts pushes into every open thread set threads chart, and
 * UpdateUnsavedDataInChart(int) pushes into one chart chosen by type ID when the thread sets chart
 * is dirty. sourceDataTable and targetDataTable are shared fields, so the source must be set
 * before the step methods run, and the target is replaced for each chart.
 */
using System;
using System.Data;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// Copies unsaved thread set edits from the thread sets chart into thread set thread charts, and
    /// pulls brand edits back into it.
    /// </summary>
    public class ThreadSetUnsavedDataManager : IUnsavedDataManager
    {
        #region Declarations
        private const string MODULENAME = "ThreadSetUnsavedDataManager.cs";
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the chart registry, status bar, available threads grid and information panel in
        /// inherited fields. In this class the grid and panel are only handed on to the
        /// BrandUnsavedDataManager built in UpdateUnsavedDataInChart.
        /// </summary>
        public ThreadSetUnsavedDataManager(OpenChartsManager openchartsmanager, SuiteStatusBar suitestatusbar, IDatagridView availablethreadscurrentgrid, IInfoPanelView availablethreadsinformationpanel)
            : base()
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
            availableThreadsCurrentInformationPanel = availablethreadsinformationpanel;
        }
        #endregion

        #region Methods
        #region Inherited Methods
        public override bool UpdateUnsavedDataInChart()
        {
            bool output = false;
            IChartView thisForm = GetOpenedChart(IChartView.ChartTypes.ThreadSets);
            // The thread sets type is passed on as an ID, so the brand manager can look up this
            // chart and write into its table through its own UpdateUnsavedDataInChart(int).
            int threadSetChartTypeID = GetChartTypeID(IChartView.ChartTypes.ThreadSets);

            IChartView availableThreadsForm = GetOpenedChart(IChartView.ChartTypes.AvailableThreads);
            if (availableThreadsForm != null)
            {
                BrandUnsavedDataManager brandUnsavedDataManager = new BrandUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                // Only the brand manager is consulted; the result is false when no available
                // threads chart is open.
                output = brandUnsavedDataManager.UpdateUnsavedDataInChart(threadSetChartTypeID);
            }

            return output;
        }
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            bool output = false;

            // With no thread sets chart open there is nothing to compare and the result stays
            // false; the dirty check decides whether any merge is attempted.
            IChartView thisForm = GetOpenedChart(IChartView.ChartTypes.ThreadSets);
            if (thisForm != null)
            {
                bool isChartDirty = IsChartDirty(thisForm);
                if (isChartDirty)
                {
                    // The source is loaded only when the chart is dirty, unlike the thread
                    // manager, which always loads it first.
                    SetSourceDataTable();

                    // chartypeid names the chart that receives the edits, even though the
                    // variables call it the source. If that chart is not open, the result stays
                    // false.
                    IChartView.ChartTypes sourceForm_ChartType = GetChartType(chartypeid);
                    IChartView sourceForm = GetOpenedChart(sourceForm_ChartType);
                    if (sourceForm != null)
                    {
                        // targetDataTable is replaced here, so the add, change and remove helpers
                        // write into this chart's thread set table for the rest of the pass.
                        targetDataTable = GetDataTable(sourceForm, TABLENAME_THREADSET);

                        // Each step runs; the result is true when any step merged rows.
                        output = Add();
                        // Change runs after Add, so a row added in this pass is matched again with
                        // identical values and sets no flag. Change also runs before Remove. A
                        // modified row whose deleted flag was set therefore carries the flag into
                        // the target, and remove() then leaves that row in place.
                        output |= Change();
                        output |= Remove();

                        // The source chart's combo box is reloaded after every merge, even when
                        // nothing changed, so it lists the merged thread sets.
                        if (sourceForm.currentInfoPanelView != null)
                        {
                            sourceForm.currentInfoPanelView.ReloadComboBox();
                        }
                    }
                }
                else
                {
                    output = true;
                }
            }
            return output;
        }
        public override bool UpdateUnsavedDataInOpenCharts()
        {
            bool output = false;
            // The source is set once before the loop, so every matching chart receives the same
            // edits from the same table.
            SetSourceDataTable();
            if (openChartsManager != null)
            {
                foreach (IChartView openedChart in openChartsManager.openedCharts)
                {
                    if (openedChart != null)
                    {
                        // Thread sets reach only thread set thread charts; other chart types are skipped.
                        if (openedChart.currentChartType == IChartView.ChartTypes.ThreadSetThreads)
                        {
                            targetDataTable = GetDataTable(openedChart, TABLENAME_THREADSET);
                            // output is overwritten for each chart, so it reports only the last
                            // thread set threads chart; with none open it stays false.
                            output = UpdateUnsavedData();

                            if (openedChart.currentInfoPanelView != null)
                            {
                                // The combo box is reloaded for every such chart so its list
                                // matches the updated table.
                                openedChart.currentInfoPanelView.ReloadComboBox();
                            }
                        }
                    }
                }
            }
            return output;
        }
        /// <summary>
        /// Always returns true. When no thread sets chart or grid is open, the previously stored
        /// sourceDataTable is kept and reused by the step methods.
        /// </summary>
        public override bool SetSourceDataTable()
        {
            IChartView currentChart = GetOpenedChart(IChartView.ChartTypes.ThreadSets);
            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null)
                {
                    sourceDataTable = currentChart.currentDatagridView.dataTable;
                }
            }
            return true;
        }

        protected override bool Add()
        {
            bool output = false;

            if (sourceDataTable != null)
            {
                ThreadSets threadSetDao = new ThreadSets();

                string filter = "";
                // DataViewRowState.Added selects only rows created since the last AcceptChanges,
                // so rows that are already saved are not copied again.
                DataRow[] addrows = sourceDataTable.Select(filter, "", DataViewRowState.Added);
                if (addrows != null)
                {
                    if (addrows.Length > 0)
                    {
                        foreach (DataRow sourceDataRow in addrows)
                        {
                            // An empty ID or brand cell makes Convert.ToInt32 throw, so added rows
                            // must have both set.
                            int threadSetID = Convert.ToInt32(sourceDataRow[threadSetDao.FIELD_THREADSETID].ToString());
                            int threadSetBrandID = Convert.ToInt32(sourceDataRow[threadSetDao.FIELD_THREADSETBRANDID].ToString());
                            string threadSetName = sourceDataRow[threadSetDao.FIELD_THREADSETNAME].ToString();
                            string threadSetDisplayName = sourceDataRow[threadSetDao.FIELD_THREADSETDISPLAYNAME].ToString();
                            string threadSetDescription = sourceDataRow[threadSetDao.FIELD_THREADSETDESCRIPTION].ToString();
                            bool threadSetIsDeleted = commonConvertFunctions.ConvertStringToBoolean(sourceDataRow[threadSetDao.FIELD_THREADSETISDELETED].ToString());

                            // add always returns true, so Add reports true whenever at least one
                            // added row exists, even if every ID was already in the target. Only
                            // hasChanges records real writes.
                            output = this.add(threadSetID, threadSetBrandID, threadSetName, threadSetDisplayName, threadSetDescription, threadSetIsDeleted);
                        }
                    }
                }

                threadSetDao = null;
            }
            return output;
        }
        protected override bool Change()
        {
            bool output = false;

            if (sourceDataTable != null)
            {
                ThreadSets threadSetDao = new ThreadSets();

                string filter = "";
                // ModifiedCurrent yields the current values of edited rows. A row that was added
                // and then edited keeps the Added state, so it is handled by Add, not here.
                DataRow[] updaterows = sourceDataTable.Select(filter, "", DataViewRowState.ModifiedCurrent);
                if (updaterows != null)
                {
                    if (updaterows.Length > 0)
                    {
                        foreach (DataRow sourceRow in updaterows)
                        {
                            int threadSetID = Convert.ToInt32(sourceRow[threadSetDao.FIELD_THREADSETID].ToString());
                            int threadSetBrandID = Convert.ToInt32(sourceRow[threadSetDao.FIELD_THREADSETBRANDID].ToString());
                            string threadSetName = sourceRow[threadSetDao.FIELD_THREADSETNAME].ToString();
                            string threadSetDisplayName = sourceRow[threadSetDao.FIELD_THREADSETDISPLAYNAME].ToString();
                            string threadSetDescription = sourceRow[threadSetDao.FIELD_THREADSETDESCRIPTION].ToString();
                            bool threadSetIsDeleted = commonConvertFunctions.ConvertStringToBoolean(sourceRow[threadSetDao.FIELD_THREADSETISDELETED].ToString());

                            // As in Add, output becomes true whenever any modified row exists, not
                            // only when the target was actually changed.
                            output = this.change(threadSetID, threadSetBrandID, threadSetName, threadSetDisplayName, threadSetDescription, threadSetIsDeleted);
                        }
                    }
                }

                threadSetDao = null;
            }
            return output;
        }
        protected override bool Remove()
        {
            bool output = false;

            if (sourceDataTable != null)
            {
                ThreadSets threadSetDao = new ThreadSets();

                DataRow[] removerows = null;
                if (sourceDataTable.Columns.Contains(threadSetDao.FIELD_THREADSETISDELETED))
                {
                    // A row counts as deleted only when its flag converts to true; tables without
                    // the column remove nothing.
                    string filter = "Convert(" + threadSetDao.FIELD_THREADSETISDELETED + ", 'System.Boolean') = " + true;
                    // Concatenating the C# true puts "= True" at the end of the expression.
                    // Without a row-state argument, Select searches current rows of every state,
                    // so saved rows that were flagged as deleted are also passed to remove().
                    removerows = sourceDataTable.Select(filter, "");
                }
                if (removerows != null)
                {
                    if (removerows.Length > 0)
                    {
                        foreach (DataRow sourceRow in removerows)
                        {
                            int threadSetID = Convert.ToInt32(sourceRow[threadSetDao.FIELD_THREADSETID].ToString());

                            // A flagged ID that is missing from the target is skipped inside
                            // remove(), and the result is still true.
                            output = this.remove(threadSetID);
                        }
                    }
                }

                threadSetDao = null;
            }
            return output;
        }
        #endregion

        #region Common Methods
        /// <summary>
        /// Appends the row only if the source holds the ID and the target does not, so repeated
        /// passes add no duplicates; always returns true.
        /// </summary>
        private bool add(int threadSetID, int threadSetBrandID, string threadSetName, string threadSetDisplayName, string threadSetDescription, bool threadSetIsDeleted)
        {
            bool output = false;

            ThreadSets threadSetDao = new ThreadSets();
            // The ID is looked up in the source again, so an ID not found there is skipped
            // silently and the call still returns true.
            DataRow sourceDataRow = threadSetDao.Find(sourceDataTable, threadSetID);
            if (sourceDataRow != null)
            {
                DataRow targetDataRow = threadSetDao.Find(targetDataTable, threadSetID);
                if (targetDataRow == null)
                {
                    if (targetDataTable != null)
                    {
                        // Unlike the thread manager, this checks the ID column to decide whether
                        // the target has the thread set layout.
                        if (targetDataTable.Columns.Contains(threadSetDao.FIELD_THREADSETID))
                        {
                            // NewRow builds the row from the target's own schema, so the target
                            // must contain every column written below, not only the ID column
                            // checked above.
                            DataRow dataRow = targetDataTable.NewRow();
                            dataRow[threadSetDao.FIELD_THREADSETID] = threadSetID;
                            dataRow[threadSetDao.FIELD_THREADSETBRANDID] = threadSetBrandID;
                            dataRow[threadSetDao.FIELD_THREADSETNAME] = threadSetName;
                            dataRow[threadSetDao.FIELD_THREADSETDISPLAYNAME] = threadSetDisplayName;
                            dataRow[threadSetDao.FIELD_THREADSETDESCRIPTION] = threadSetDescription;
                            // The typed bool is stored here, while the reads in change and remove
                            // convert the cell's text through ConvertStringToBoolean.
                            dataRow[threadSetDao.FIELD_THREADSETISDELETED] = threadSetIsDeleted;
                            targetDataTable.Rows.Add(dataRow);

                            hasChanges = true;
                        }
                    }
                }
            }
            output = true;
            threadSetDao = null;
            return output;
        }
        private bool change(int threadSetID, int threadSetBrandID, string threadSetName, string threadSetDisplayName, string threadSetDescription, bool threadSetIsDeleted)
        {
            bool output = false;

            ThreadSets threadSetDao = new ThreadSets();
            // A thread set missing from the target is not created here; only add appends rows. For
            // example, renaming ID 7 in the source changes nothing in a target that lacks ID 7.
            DataRow targetDataRow = threadSetDao.Find(targetDataTable, threadSetID);
            // The target's brand ID cell must hold a number, because an empty cell makes
            // Convert.ToInt32 throw before any field is compared.
            if (targetDataRow != null)
            {
                // Only fields that differ are written, so an unchanged row leaves hasChanges
                // false.
                if (Convert.ToInt32(targetDataRow[threadSetDao.FIELD_THREADSETBRANDID].ToString()) != threadSetBrandID)
                {
                    targetDataRow[threadSetDao.FIELD_THREADSETBRANDID] = threadSetBrandID;
                    hasChanges = true;
                }

                // The names are compared ordinally, so a case-only rename such as "Silk" to "silk"
                // still counts as a change and is written.
                if (targetDataRow[threadSetDao.FIELD_THREADSETNAME].ToString() != threadSetName)
                {
                    targetDataRow[threadSetDao.FIELD_THREADSETNAME] = threadSetName;
                    hasChanges = true;
                }

                if (targetDataRow[threadSetDao.FIELD_THREADSETDISPLAYNAME].ToString() != threadSetDisplayName)
                {
                    targetDataRow[threadSetDao.FIELD_THREADSETDISPLAYNAME] = threadSetDisplayName;
                    hasChanges = true;
                }

                if (targetDataRow[threadSetDao.FIELD_THREADSETDESCRIPTION].ToString() != threadSetDescription)
                {
                    targetDataRow[threadSetDao.FIELD_THREADSETDESCRIPTION] = threadSetDescription;
                    hasChanges = true;
                }

                // The flag is compared after converting the cell text, so a stored true matches a
                // source true and nothing is written.
                if (commonConvertFunctions.ConvertStringToBoolean(targetDataRow[threadSetDao.FIELD_THREADSETISDELETED].ToString()) != threadSetIsDeleted)
                {
                    targetDataRow[threadSetDao.FIELD_THREADSETISDELETED] = threadSetIsDeleted;
                    hasChanges = true;
                }
            }
            output = true;
            threadSetDao = null;
            return output;
        }
        private bool remove(int threadSetID)
        {
            bool output = false;

            ThreadSets threadSetDao = new ThreadSets();
            DataRow targetDataRow = threadSetDao.Find(targetDataTable, threadSetID);
            if (targetDataRow != null)
            {
                // Target rows already flagged as deleted are kept, and no change is reported for
                // them.
                if (commonConvertFunctions.ConvertStringToBoolean(targetDataRow[threadSetDao.FIELD_THREADSETISDELETED].ToString()) == false)
                {
                    // The target row is removed through the DAO using the table and the ID; the
                    // source row and its row state are not touched.
                    threadSetDao.Remove(targetDataTable, threadSetID);

                    hasChanges = true;
                }
            }
            // Returns true whether the ID was removed, was absent, or was already flagged, so
            // callers cannot tell these cases apart from the result.
            output = true;
            threadSetDao = null;
            return output;
        }
        #endregion
        #endregion
    }
}
