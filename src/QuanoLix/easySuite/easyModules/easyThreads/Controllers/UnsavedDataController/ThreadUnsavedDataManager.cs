/*
 * Keeps thread rows in step across open charts by merging pending edits from the Threads chart's
 * grid table into other charts' thread tables. UpdateUnsavedDataInOpenCharts sends the Threads
 * table through the inherited UpdateUnsavedData for the available-threads grid and for several
 * chart types. The int overload of UpdateUnsavedDataInChart targets one chart and runs Add, Change
 * and Remove on it. The parameterless overload instead hands the work to the brand, category item
 * and inventory managers, one for each of those charts that is open. SetSourceDataTable has to run
 * before any merge, because Add, Change and Remove read the shared sourceDataTable and write the
 * shared targetDataTable, and the lowercase helpers set hasChanges whenever they alter a target
 * row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// Copies unsaved thread edits from the threads chart into other open charts, and pulls
    /// related brand, category item and inventory edits back into it.
    /// </summary>
    public class ThreadUnsavedDataManager : IUnsavedDataManager
    {
        #region Declarations
        private const string MODULENAME = "ThreadUnsavedDataManager.cs";
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the chart registry, status bar, available-threads grid and info panel, so later
        /// calls can look up charts and pass the same references on to the brand, category item and
        /// inventory managers they create.
        /// </summary>
        public ThreadUnsavedDataManager(OpenChartsManager openchartsmanager, SuiteStatusBar suitestatusbar, IDatagridView availablethreadscurrentgrid, IInfoPanelView availablethreadsinformationpanel) : base()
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
            // The result is overwritten by each related manager that runs, so it reports only the
            // last one; if none of the three charts is open it stays false.
            bool output = false;

            IChartView thisForm = GetOpenedChart(IChartView.ChartTypes.ThreadSets);
            // This ID is passed to every related manager as its chart type argument; in this
            // class's own int overload, that argument selects the chart whose thread table
            // receives the merge.
            int threadChartTypeID = GetChartTypeID(IChartView.ChartTypes.ThreadSets);

            IChartView availableThreadsForm = GetOpenedChart(IChartView.ChartTypes.AvailableThreads);
            if (availableThreadsForm != null)
            {
                BrandUnsavedDataManager brandUnsavedDataManager = new BrandUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                output = brandUnsavedDataManager.UpdateUnsavedDataInChart(threadChartTypeID);

                // The combo box on the ThreadSets chart's info panel is reloaded only when the
                // brand pass reports that it altered something, which avoids a reload when no
                // brand data moved.
                if (brandUnsavedDataManager.hasChanges)
                {
                    if (thisForm.currentInfoPanelView != null)
                    {
                        // The info panel is checked for null, but thisForm is dereferenced
                        // directly here.
                        thisForm.currentInfoPanelView.ReloadComboBox();
                    }
                }
            }

            IChartView itemsForm = GetOpenedChart(IChartView.ChartTypes.CategoryItems);
            if (itemsForm != null)
            {
                // Unlike the brand and inventory managers, this one is built without the info
                // panel reference.
                CategoryItemUnsavedDataManager categoryItemUnsavedDataManager = new CategoryItemUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid);
                output = categoryItemUnsavedDataManager.UpdateUnsavedDataInChart(threadChartTypeID);
            }

            IChartView inventoryForm = GetOpenedChart(IChartView.ChartTypes.Inventory);
            if (inventoryForm != null)
            {
                InventoryUnsavedDataManager inventoryUnsavedDataManager = new InventoryUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                output = inventoryUnsavedDataManager.UpdateUnsavedDataInChart(threadChartTypeID);
            }
            return output;
        }
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            bool output = false;

            // The source table must be set before Add, Change and Remove read it; if no threads
            // chart or grid is open, the previous sourceDataTable is kept.
            SetSourceDataTable();

            IChartView thisForm = GetOpenedChart(IChartView.ChartTypes.ThreadSets);
            // If the ThreadSets chart is not open, nothing is merged and the method returns false.
            if (thisForm != null)
            {
                // A clean ThreadSets chart has nothing pending to merge, so the else branch
                // reports success without touching any table.
                bool isChartDirty = IsChartDirty(thisForm);
                if (isChartDirty)
                {
                    // Turns the numeric chart type back into an enum value so the chart that asked
                    // for the merge can be found and used as the target.
                    IChartView.ChartTypes sourceForm_ChartType = GetChartType(chartypeid);
                    IChartView sourceForm = GetOpenedChart(sourceForm_ChartType);
                    if (sourceForm != null)
                    {
                        // All three steps below write into this table, so it must be assigned
                        // before they run.
                        targetDataTable = GetDataTable(sourceForm, TABLENAME_THREAD);

                        // Each step overwrites output, so only the result of Remove is returned.
                        // Add inserts rows the target lacks, Change rewrites fields that differ on
                        // rows both tables hold, and Remove then handles rows flagged as deleted.
                        output = Add();
                        output = Change();
                        output = Remove();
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
            // As in the other overloads, output holds only the result of the last
            // UpdateUnsavedData call: the last matching open chart if there is one, otherwise the
            // available-threads grid.
            bool output = false;

            SetSourceDataTable();

            // The available-threads grid is merged before any chart, then repainted so its rows
            // show the new values.
            targetDataTable = GetDataTable(availableThreadsCurrentGrid, TABLENAME_THREAD);
            output = UpdateUnsavedData();

            if (availableThreadsCurrentGrid != null)
            {
                ((Control)availableThreadsCurrentGrid).Refresh();
            }

            if (openChartsManager != null)
            {
                foreach (IChartView openedChart in openChartsManager.openedCharts)
                {
                    if (openedChart != null)
                    {
                        // Only these chart types receive thread edits; any other open chart type,
                        // including the Threads chart itself, is skipped.
                        if (openedChart.currentChartType == IChartView.ChartTypes.DesignChart ||
                            openedChart.currentChartType == IChartView.ChartTypes.ThreadSetThreads ||
                            openedChart.currentChartType == IChartView.ChartTypes.Inventory ||
                            openedChart.currentChartType == IChartView.ChartTypes.Favorites ||
                            openedChart.currentChartType == IChartView.ChartTypes.MatchingThread ||
                            openedChart.currentChartType == IChartView.ChartTypes.Unknown)
                        {
                            // targetDataTable is reassigned for each matching chart, so after the
                            // loop it points at the table of the last chart merged.
                            targetDataTable = GetDataTable(openedChart, TABLENAME_THREAD);
                            output = UpdateUnsavedData();
                        }
                    }
                }
            }
            return output;
        }
        public override bool SetSourceDataTable()
        {
            // Only the grid of the Threads chart is read; when that chart or its grid is missing,
            // sourceDataTable keeps whatever it held before.
            IChartView currentChart = GetOpenedChart(IChartView.ChartTypes.Threads);
            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null)
                {
                    sourceDataTable = currentChart.currentDatagridView.dataTable;
                }
            }
            // This method reports true even when no source table could be set.
            return true;
        }

        protected override bool Add()
        {
            bool output = false;

            if (sourceDataTable != null)
            {
                Threads threadDao = new Threads();

                string filter = "";
                // DataViewRowState.Added selects only rows inserted since the table's last
                // AcceptChanges, so rows that were loaded and then edited are left to Change.
                DataRow[] addrows = sourceDataTable.Select(filter, "", DataViewRowState.Added);
                if (addrows != null)
                {
                    if (addrows.Length > 0)
                    {
                        foreach (DataRow sourceDataRow in addrows)
                        {
                            // Each numeric field goes through ToString before conversion, so a
                            // DBNull value becomes an empty string and Convert.ToInt32 throws a
                            // FormatException.
                            int threadID = Convert.ToInt32(sourceDataRow[threadDao.FIELD_THREADID].ToString());
                            int threadBrandID = Convert.ToInt32(sourceDataRow[threadDao.FIELD_THREADBRANDID].ToString());
                            int threadColorFamilyID = Convert.ToInt32(sourceDataRow[threadDao.FIELD_THREADCOLORFAMILYID].ToString());
                            string threadName = sourceDataRow[threadDao.FIELD_THREADNAME].ToString();
                            string threadColor = sourceDataRow[threadDao.FIELD_THREADCOLOR].ToString();
                            int red = Convert.ToInt32(sourceDataRow[threadDao.FIELD_RED].ToString());
                            int green = Convert.ToInt32(sourceDataRow[threadDao.FIELD_GREEN].ToString());
                            int blue = Convert.ToInt32(sourceDataRow[threadDao.FIELD_BLUE].ToString());
                            bool threadIsVariegated = commonConvertFunctions.ConvertStringToBoolean(sourceDataRow[threadDao.FIELD_THREADISVARIEGATED].ToString());
                            string threadSwatch = sourceDataRow[threadDao.FIELD_THREADSWATCH].ToString();
                            bool threadIsDeleted = commonConvertFunctions.ConvertStringToBoolean(sourceDataRow[threadDao.FIELD_THREADISDELETED].ToString());

                            // The lowercase add always returns true, so Add returns true exactly
                            // when at least one added row exists, and false when the table has
                            // none.
                            output = this.add(threadID, threadBrandID, threadColorFamilyID, threadName, threadColor, red, green, blue, threadIsVariegated, threadSwatch, threadIsDeleted);
                        }
                    }
                }

                threadDao = null;
            }
            return output;
        }
        protected override bool Change()
        {
            bool output = false;

            if (sourceDataTable != null)
            {
                Threads threadDao = new Threads();

                string filter = "";
                // ModifiedCurrent gives the current values of rows edited since the last
                // AcceptChanges; newly inserted rows are not included here.
                DataRow[] updaterows = sourceDataTable.Select(filter, "", DataViewRowState.ModifiedCurrent);
                if (updaterows != null)
                {
                    if (updaterows.Length > 0)
                    {
                        foreach (DataRow sourceRow in updaterows)
                        {
                            int threadID = Convert.ToInt32(sourceRow[threadDao.FIELD_THREADID].ToString());
                            int threadBrandID = Convert.ToInt32(sourceRow[threadDao.FIELD_THREADBRANDID].ToString());
                            int threadColorFamilyID = Convert.ToInt32(sourceRow[threadDao.FIELD_THREADCOLORFAMILYID].ToString());
                            string threadName = sourceRow[threadDao.FIELD_THREADNAME].ToString();
                            string threadColor = sourceRow[threadDao.FIELD_THREADCOLOR].ToString();
                            int red = Convert.ToInt32(sourceRow[threadDao.FIELD_RED].ToString());
                            int green = Convert.ToInt32(sourceRow[threadDao.FIELD_GREEN].ToString());
                            int blue = Convert.ToInt32(sourceRow[threadDao.FIELD_BLUE].ToString());
                            bool threadIsVariegated = commonConvertFunctions.ConvertStringToBoolean(sourceRow[threadDao.FIELD_THREADISVARIEGATED].ToString());
                            string threadSwatch = sourceRow[threadDao.FIELD_THREADSWATCH].ToString();
                            bool threadIsDeleted = commonConvertFunctions.ConvertStringToBoolean(sourceRow[threadDao.FIELD_THREADISDELETED].ToString());

                            // Because change always returns true, this is true when at least one
                            // modified row was visited, whether or not anything in the target
                            // differed.
                            output = this.change(threadID, threadBrandID, threadColorFamilyID, threadName, threadColor, red, green, blue, threadIsVariegated, threadSwatch, threadIsDeleted);
                        }
                    }
                }

                threadDao = null;
            }
            return output;
        }
        protected override bool Remove()
        {
            bool output = false;

            if (sourceDataTable != null)
            {
                Threads threadDao = new Threads();

                DataRow[] removerows = null;
                // Without the deleted-flag column there is nothing to filter on, so removerows
                // stays null and the method returns false.
                if (sourceDataTable.Columns.Contains(threadDao.FIELD_THREADISDELETED))
                {
                    // The bool concatenates as "True", giving a filter of the form Convert(column,
                    // 'System.Boolean') = True. The two-argument Select uses current rows of any
                    // state, so an unedited row whose flag is already set is also passed to
                    // remove.
                    string filter = "Convert(" + threadDao.FIELD_THREADISDELETED + ", 'System.Boolean') = " + true;
                    removerows = sourceDataTable.Select(filter, "");
                }
                if (removerows != null)
                {
                    if (removerows.Length > 0)
                    {
                        foreach (DataRow sourceRow in removerows)
                        {
                            int threadID = Convert.ToInt32(sourceRow[threadDao.FIELD_THREADID].ToString());

                            output = this.remove(threadID);
                        }
                    }
                }

                threadDao = null;
            }
            return output;
        }
        #endregion

        #region Common Methods
        private bool add(int threadID, int threadBrandID, int threadColorFamilyID, string threadName, string threadColor, int red, int green, int blue, bool threadIsVariegated, string threadSwatch, bool threadIsDeleted)
        {
            bool output = false;

            Threads threadDao = new Threads();
            // The row must still be present in the source table, looked up again by ID, before
            // anything is copied.
            DataRow sourceDataRow = threadDao.Find(sourceDataTable, threadID);
            if (sourceDataRow != null)
            {
                DataRow targetDataRow = threadDao.Find(targetDataTable, threadID);
                // A thread the target already holds is not inserted a second time; its field
                // values are left for change to reconcile.
                if (targetDataRow == null)
                {
                    if (targetDataTable != null)
                    {
                        // A target table with no deleted-flag column is taken not to hold full
                        // thread rows, and gets no new row.
                        if (targetDataTable.Columns.Contains(threadDao.FIELD_THREADISDELETED))
                        {
                            DataRow dataRow = targetDataTable.NewRow();
                            dataRow[threadDao.FIELD_THREADID] = threadID;
                            dataRow[threadDao.FIELD_THREADBRANDID] = threadBrandID;
                            dataRow[threadDao.FIELD_THREADCOLORFAMILYID] = threadColorFamilyID;
                            dataRow[threadDao.FIELD_THREADNAME] = threadName;
                            dataRow[threadDao.FIELD_THREADCOLOR] = threadColor;
                            dataRow[threadDao.FIELD_RED] = red;
                            dataRow[threadDao.FIELD_GREEN] = green;
                            dataRow[threadDao.FIELD_BLUE] = blue;
                            dataRow[threadDao.FIELD_THREADISVARIEGATED] = threadIsVariegated;
                            dataRow[threadDao.FIELD_THREADSWATCH] = threadSwatch;
                            dataRow[threadDao.FIELD_THREADISDELETED] = threadIsDeleted;
                            // Rows.Add puts the new row in the Added state in the target table, so
                            // it counts as unsaved there as well.
                            targetDataTable.Rows.Add(dataRow);

                            hasChanges = true;
                        }
                    }
                }
            }
            // The result is true on every path, including when no row was inserted.
            output = true;
            threadDao = null;
            return output;
        }
        private bool change(int threadID, int threadBrandID, int threadColorFamilyID, string threadName, string threadColor, int red, int green, int blue, bool threadIsVariegated, string threadSwatch, bool threadIsDeleted)
        {
            bool output = false;

            Threads threadDao = new Threads();
            // A thread missing from the target is skipped here; only add creates rows.
            DataRow targetDataRow = threadDao.Find(targetDataTable, threadID);
            if (targetDataRow != null)
            {
                // Each field is compared before it is written, and hasChanges is set only on a
                // real difference. For example, target red 120 against source red 125 writes 125
                // and sets the flag, while equal values leave the field unwritten.
                if (Convert.ToInt32(targetDataRow[threadDao.FIELD_THREADBRANDID].ToString()) != threadBrandID)
                {
                    targetDataRow[threadDao.FIELD_THREADBRANDID] = threadBrandID;
                    hasChanges = true;
                }

                if (Convert.ToInt32(targetDataRow[threadDao.FIELD_THREADCOLORFAMILYID].ToString()) != threadColorFamilyID)
                {
                    targetDataRow[threadDao.FIELD_THREADCOLORFAMILYID] = threadColorFamilyID;
                    hasChanges = true;
                }

                if (targetDataRow[threadDao.FIELD_THREADNAME].ToString() != threadName)
                {
                    targetDataRow[threadDao.FIELD_THREADNAME] = threadName;
                    hasChanges = true;
                }

                if (targetDataRow[threadDao.FIELD_THREADCOLOR].ToString() != threadColor)
                {
                    targetDataRow[threadDao.FIELD_THREADCOLOR] = threadColor;
                    hasChanges = true;
                }

                if (Convert.ToInt32(targetDataRow[threadDao.FIELD_RED].ToString()) != red)
                {
                    targetDataRow[threadDao.FIELD_RED] = red;
                    hasChanges = true;
                }

                if (Convert.ToInt32(targetDataRow[threadDao.FIELD_GREEN].ToString()) != green)
                {
                    targetDataRow[threadDao.FIELD_GREEN] = green;
                    hasChanges = true;
                }

                if (Convert.ToInt32(targetDataRow[threadDao.FIELD_BLUE].ToString()) != blue)
                {
                    targetDataRow[threadDao.FIELD_BLUE] = blue;
                    hasChanges = true;
                }

                // The stored flag is read as a string and parsed with ConvertStringToBoolean, so
                // the comparison is bool against bool, whatever the column's own type is.
                if (commonConvertFunctions.ConvertStringToBoolean(targetDataRow[threadDao.FIELD_THREADISVARIEGATED].ToString()) != threadIsVariegated)
                {
                    targetDataRow[threadDao.FIELD_THREADISVARIEGATED] = threadIsVariegated;
                    hasChanges = true;
                }

                if (targetDataRow[threadDao.FIELD_THREADSWATCH].ToString() != threadSwatch)
                {
                    targetDataRow[threadDao.FIELD_THREADSWATCH] = threadSwatch; ;
                    hasChanges = true;
                }

                if (commonConvertFunctions.ConvertStringToBoolean(targetDataRow[threadDao.FIELD_THREADISDELETED].ToString()) != threadIsDeleted)
                {
                    targetDataRow[threadDao.FIELD_THREADISDELETED] = threadIsDeleted;
                    hasChanges = true;
                }
            }
            output = true;
            threadDao = null;
            return output;
        }
        private bool remove(int threadID)
        {
            bool output = false;

            Threads threadDao = new Threads();
            DataRow targetDataRow = threadDao.Find(targetDataTable, threadID);
            if (targetDataRow != null)
            {
                // The target row is passed to threadDao.Remove only while its own deleted flag is
                // still false; a target row already flagged true is left as it is, and hasChanges
                // is not set.
                if (commonConvertFunctions.ConvertStringToBoolean(targetDataRow[threadDao.FIELD_THREADISDELETED].ToString()) == false)
                {
                    threadDao.Remove(targetDataTable, threadID);

                    hasChanges = true;
                }
            }
            // As with add and change, true is returned whether or not a row was removed.
            output = true;
            threadDao = null;
            return output;
        }
        #endregion
        #endregion
    }
}
