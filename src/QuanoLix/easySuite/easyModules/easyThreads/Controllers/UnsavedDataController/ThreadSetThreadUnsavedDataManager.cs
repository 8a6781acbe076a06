/*
 * Copies pending grid edits from the open thread-set-threads chart into the table of another open
 * chart. It also asks managers for each open related chart type to push their edits into the
 * thread-set-threads chart. The int overload runs SetSourceDataTable first, then resolves the
 * target table, then runs Add, Change and Remove in that order. These steps share sourceDataTable,
 * targetDataTable and hasChanges, and a true hasChanges reloads the target chart's combo box. Rows
 * are matched by thread-set-thread ID, and removal looks only at soft-deleted rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    public class ThreadSetThreadUnsavedDataManager : IUnsavedDataManager
    {
        private const string MODULENAME = "ThreadSetThreadUnsavedDataManager.cs";

        /// <summary>
        /// Stores the chart manager, status bar, grid and info panel so the parameterless
        /// UpdateUnsavedDataInChart can pass them to each related manager it creates.
        /// </summary>
        public ThreadSetThreadUnsavedDataManager(OpenChartsManager openchartsmanager, SuiteStatusBar suitestatusbar, IDatagridView availablethreadscurrentgrid, IInfoPanelView availablethreadsinformationpanel)
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
            availableThreadsCurrentInformationPanel = availablethreadsinformationpanel;
        }

        /// <summary>
        /// Visits five chart types in a fixed order and, for each one that is open, creates its
        /// manager. The result is doneflag from the last manager that ran, combined with the
        /// failures collected in anyfailed. With no related chart open, doneflag stays false and
        /// the method returns false.
        /// </summary>
        public override Boolean UpdateUnsavedDataInChart()
        {
            Boolean doneflag = false;
            Boolean anyfailed = false;

            // availablethreadsviewid is the thread-set-threads chart type id, given to every
            // related manager as the chart to update.
            IChartView availablethreadsview = GetOpenedChart(IChartView.ChartTypes.ThreadSetThreads);
            int availablethreadsviewid = GetChartTypeID(IChartView.ChartTypes.ThreadSetThreads);

            IChartView threadsetthreadsview = GetOpenedChart(IChartView.ChartTypes.ThreadSets);
            if (threadsetthreadsview != null)
            {
                ThreadSetUnsavedDataManager threadsetunsaveddatamanager = new ThreadSetUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                doneflag = threadsetunsaveddatamanager.UpdateUnsavedDataInChart(availablethreadsviewid);
                anyfailed = anyfailed || !doneflag;
                // Reads hasChanges from the ThreadSet manager just created, not from this
                // instance, so the reload happens only when that manager wrote rows.
                if (threadsetunsaveddatamanager.hasChanges) availablethreadsview.currentInfoPanelView.ReloadComboBox();
            }

            IChartView threadsview = GetOpenedChart(IChartView.ChartTypes.Brands);
            if (threadsview != null)
            {
                BrandUnsavedDataManager brandunsaveddatamanager = new BrandUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                // Each related manager assigns doneflag in turn and any failure is kept, so the
                // returned value reflects all open charts that ran.
                doneflag = brandunsaveddatamanager.UpdateUnsavedDataInChart(availablethreadsviewid);
                anyfailed = anyfailed || !doneflag;
            }

            IChartView threadcolorsview = GetOpenedChart(IChartView.ChartTypes.Threads);
            if (threadcolorsview != null)
            {
                ThreadUnsavedDataManager threadunsaveddatamanager = new ThreadUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                doneflag = threadunsaveddatamanager.UpdateUnsavedDataInChart(availablethreadsviewid);
                anyfailed = anyfailed || !doneflag;
            }

            IChartView threaditemprefixview = GetOpenedChart(IChartView.ChartTypes.CategoryItems);
            if (threaditemprefixview != null)
            {
                // This manager is built without the info panel, unlike the other related managers.
                CategoryItemUnsavedDataManager categoryitemunsaveddatamanager = new CategoryItemUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid);
                doneflag = categoryitemunsaveddatamanager.UpdateUnsavedDataInChart(availablethreadsviewid);
                anyfailed = anyfailed || !doneflag;
            }

            IChartView inventoryview = GetOpenedChart(IChartView.ChartTypes.Inventory);
            if (inventoryview != null)
            {
                InventoryUnsavedDataManager inventoryunsaveddatamanager = new InventoryUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                // The Inventory result is not folded into anyfailed, but as the last assignment it
                // sets doneflag whenever the Inventory chart is open.
                doneflag = inventoryunsaveddatamanager.UpdateUnsavedDataInChart(availablethreadsviewid);
            }

            // Example: ThreadSets returns false and Brands returns true, with no other chart open;
            // doneflag is true and anyfailed is true, so the result is false.
            return doneflag && !anyfailed;
        }

        /// <summary>
        /// Returns false when the thread-set-threads chart is not open, or when it is dirty but the
        /// target chart is not open. Returns true when that chart is not dirty. Otherwise returns
        /// true only if at least one of Add, Change or Remove found rows.
        /// </summary>
        public override Boolean UpdateUnsavedDataInChart(int chartypeid)
        {
            Boolean doneflag = false;

            //What chart is the current displayed
            IChartView threadsetthreadschartview = GetOpenedChart(IChartView.ChartTypes.ThreadSetThreads);
            if (threadsetthreadschartview != null)
            {
                bool ischartdirty = IsChartDirty(threadsetthreadschartview);  //Check if something in the current thread chart changed
                
                if (ischartdirty)
                {
                    SetSourceDataTable();  //The current grid
                    // The target is whatever chart type chartypeid maps to, so the caller decides
                    // which open chart receives the rows.
                    IChartView.ChartTypes charttype = GetChartType(chartypeid);
                    IChartView availablethreadschartview = GetOpenedChart(charttype);
                    if (availablethreadschartview != null)
                    {
                        targetDataTable = GetDataTable(availablethreadschartview, TABLENAME_THREADSETTHREAD);
                        // Change runs before Remove, so a row edited to soft-deleted gets its
                        // target flag set to true first, and remove then leaves that row in place.
                        // Reordering these calls changes which target rows are removed.
                        doneflag = Add();
                        // The results of Add, Change and Remove are combined, so the returned
                        // value is true when any of them found rows to copy.
                        doneflag = Change() || doneflag;
                        // Each call sits on the left of the ||, so it always runs. With doneflag
                        // on the left, a true value would short-circuit and skip Change or Remove.
                        doneflag = Remove() || doneflag;
                        // Reloads only when a field was actually written or a row was added or
                        // removed, not merely when rows were found.
                        if (hasChanges) availablethreadschartview.currentInfoPanelView.ReloadComboBox();
                    }
                }
                else
                {
                    // A chart with no edits counts as a success, so callers do not treat it as a
                    // failure.
                    doneflag = true;
                }
            }
            return doneflag;
        }

        /// <summary>
        /// Always returns true. If the chart or its grid is missing, sourceDataTable keeps its
        /// previous value, which may be null, and Add, Change and Remove then skip their work.
        /// </summary>
        public override Boolean SetSourceDataTable()
        {
            IChartView currentchartview = GetOpenedChart(IChartView.ChartTypes.ThreadSetThreads);
            if (currentchartview != null)
            {
                if (currentchartview.currentDatagridView != null)
                {
                    this.sourceDataTable = currentchartview.currentDatagridView.dataTable;
                }
            }
            return true;
        }

        protected override Boolean Add()
        {
            Boolean doneflag = false;

            if (sourceDataTable != null)
            {
                ThreadSetThreads threadsetthreadsdao = new ThreadSetThreads();

                string findstatement = "";
                // An empty filter with DataViewRowState.Added returns every row inserted since the
                // table's last AcceptChanges, in table order.
                DataRow[] foundrows = sourceDataTable.Select(findstatement, "", DataViewRowState.Added);

                if (foundrows != null)
                {
                    if (foundrows.Length > 0)
                    {
                        foreach (DataRow sourcedatarow in foundrows)
                        {
                            // Each value goes through ToString and Convert.ToInt32, so these
                            // columns must hold integers. A DBNull value becomes an empty string,
                            // and Convert.ToInt32 throws on it.
                            int threadsetthreadid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADID].ToString());
                            int threadsetthreadthreadsetid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADSETID].ToString());
                            int threadsetthreadbrandid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADBRANDID].ToString());
                            int threadsetthreadthreadid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADID].ToString());
                            Boolean threadsetthreadisdeleted = commonConvertFunctions.ConvertStringToBoolean(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADISDELETED].ToString());
                            // add always returns true, so Add returns true exactly when at least
                            // one added row exists.
                            doneflag = add(threadsetthreadid, threadsetthreadthreadsetid, threadsetthreadbrandid, threadsetthreadthreadid, threadsetthreadisdeleted);
                        }
                    }
                }

                threadsetthreadsdao = null;
            }
            return doneflag;
        }

        /// <summary>
        /// Adds a row to the target only when the ID is found in the source and not in the target.
        /// This keeps a repeated run from inserting duplicates. Always returns true, even when
        /// nothing was added.
        /// </summary>
        private Boolean add(int threadSetThreadID, int threadSetThreadThreadSetID, int threadSetThreadBrandID, int threadSetThreadThreadID, Boolean threadSetThreadIsDeleted)
        {
            Boolean doneflag = false;

            ThreadSetThreads threadsetthreadsdao = new ThreadSetThreads();

            DataRow sourcerecord = threadsetthreadsdao.Find(sourceDataTable, threadSetThreadID);  //Record is in source table
            if (sourcerecord != null)
            {
                DataRow targetrecord = threadsetthreadsdao.Find(targetDataTable, threadSetThreadID);  //Record is in target table
                //Record is not in target table
                if (targetrecord == null)
                {
                    if (targetDataTable != null)
                    {
                        // Only the ID column is checked; the other four columns are assigned as if
                        // the target table has them.
                        if (targetDataTable.Columns.Contains(threadsetthreadsdao.FIELD_THREADSETTHREADID))
                        {
                            DataRow targettablerow = targetDataTable.NewRow();
                            targettablerow[threadsetthreadsdao.FIELD_THREADSETTHREADID] = threadSetThreadID;
                            targettablerow[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADSETID] = threadSetThreadThreadSetID;
                            targettablerow[threadsetthreadsdao.FIELD_THREADSETTHREADBRANDID] = threadSetThreadBrandID;
                            targettablerow[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADID] = threadSetThreadThreadID;
                            targettablerow[threadsetthreadsdao.FIELD_THREADSETTHREADISDELETED] = threadSetThreadIsDeleted;
                            targetDataTable.Rows.Add(targettablerow);
                            // This flag drives the combo box reload in the caller.
                            this.hasChanges = true;
                        }
                    }
                }
            }

            doneflag = true;

            threadsetthreadsdao = null;

            return doneflag;
        }

        /// <summary>
        /// Copies current values of edited source rows onto matching target rows. Returns true
        /// exactly when at least one modified row exists, because change always returns true.
        /// </summary>
        protected override Boolean Change()
        {
            Boolean doneflag = false;

            if (sourceDataTable != null)
            {
                ThreadSetThreads threadsetthreadsdao = new ThreadSetThreads();

                String findstatement = "";
                // ModifiedCurrent yields the current version of each edited row, so the copied
                // values are the user's edits, not the originals.
                DataRow[] foundrows = sourceDataTable.Select(findstatement, "", DataViewRowState.ModifiedCurrent);

                if (foundrows != null)
                {
                    if (foundrows.Length > 0)
                    {
                        foreach (DataRow sourcedatarow in foundrows)
                        {
                            int threadsetthreadid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADID].ToString());
                            int threadsetthreadthreadsetid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADSETID].ToString());
                            int threadsetthreadbrandid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADBRANDID].ToString());
                            int threadsetthreadthreadid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADID].ToString());
                            Boolean threadsetthreadisdeleted = commonConvertFunctions.ConvertStringToBoolean(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADISDELETED].ToString());
                            doneflag = change(threadsetthreadid, threadsetthreadthreadsetid, threadsetthreadbrandid, threadsetthreadthreadid, threadsetthreadisdeleted);
                        }
                    }
                }

                threadsetthreadsdao = null;
            }

            return doneflag;
        }

        /// <summary>
        /// Updates an existing target row field by field. If the ID is not in the target, nothing
        /// is written, since Change never adds rows.
        /// </summary>
        private Boolean change(int threadSetThreadID, int threadSetThreadThreadSetID, int threadSetThreadBrandID, int threadSetThreadThreadID, Boolean threadSetThreadIsDeleted)
        {
            Boolean doneflag = false;

            ThreadSetThreads threadsetthreadsdao = new ThreadSetThreads();

            DataRow targetrecord = threadsetthreadsdao.Find(targetDataTable, threadSetThreadID);
            if (targetrecord != null)
            {
                // Each field is written only when it differs, so a row whose values already match
                // leaves hasChanges false and avoids a needless reload.
                if (Convert.ToInt32(targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADSETID].ToString()) != threadSetThreadThreadSetID)
                {
                    targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADSETID] = threadSetThreadThreadSetID;
                    this.hasChanges = true;
                }
                if (Convert.ToInt32(targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADBRANDID].ToString()) != threadSetThreadBrandID)
                {
                    targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADBRANDID] = threadSetThreadBrandID;
                    this.hasChanges = true;
                }
                if (Convert.ToInt32(targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADID].ToString()) != threadSetThreadThreadID)
                {
                    targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADTHREADID] = threadSetThreadThreadID;
                    this.hasChanges = true;
                }
                if (commonConvertFunctions.ConvertStringToBoolean(targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADISDELETED].ToString()) != threadSetThreadIsDeleted)
                {
                    targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADISDELETED] = threadSetThreadIsDeleted;
                    this.hasChanges = true;
                }
            }

            doneflag = true;

            threadsetthreadsdao = null;

            return doneflag;
        }

        /// <summary>
        /// Selects every source row flagged as deleted and removes the matching target rows.
        /// Returns false when the flag column is absent or no row is flagged.
        /// </summary>
        protected override Boolean Remove()
        {
            Boolean doneflag = false;

            if (sourceDataTable != null)
            {
                //Only handle soft deleted records
                ThreadSetThreads threadsetthreadsdao = new ThreadSetThreads();
                DataRow[] foundrows = null;
                if (sourceDataTable.Columns.Contains(threadsetthreadsdao.FIELD_THREADSETTHREADISDELETED))
                {
                    // Concatenating the bool true yields the text True, giving a filter of the
                    // form Convert(column, 'System.Boolean') = True. The Convert lets string and
                    // bool column values compare alike.
                    string findstatement = "Convert(" + threadsetthreadsdao.FIELD_THREADSETTHREADISDELETED + ", 'System.Boolean') = " + true;
                    // Without a row-state argument, Select searches current rows, so rows flagged
                    // before this session's edits are included as well.
                    foundrows = sourceDataTable.Select(findstatement, "");
                }

                if (foundrows != null)
                {
                    if (foundrows.Length > 0)
                    {
                        foreach (DataRow sourcedatarow in foundrows)
                        {
                            int threadsetthreadid = Convert.ToInt32(sourcedatarow[threadsetthreadsdao.FIELD_THREADSETTHREADID].ToString());
                            doneflag = remove(threadsetthreadid);
                        }
                    }
                }

                threadsetthreadsdao = null;
            }

            return doneflag;
        }

        /// <summary>
        /// Removes a target row only while its own deleted flag is still false. A row already
        /// marked deleted in the target, for example by change or add, stays. Always returns true.
        /// </summary>
        private Boolean remove(int threadSetThreadID)
        {
            Boolean doneflag = false;

            ThreadSetThreads threadsetthreadsdao = new ThreadSetThreads();

            DataRow targetrecord = threadsetthreadsdao.Find(targetDataTable, threadSetThreadID);
            if (targetrecord != null)
            {
                if (commonConvertFunctions.ConvertStringToBoolean(targetrecord[threadsetthreadsdao.FIELD_THREADSETTHREADISDELETED].ToString()) == false)
                {
                    threadsetthreadsdao.Remove(targetDataTable, threadSetThreadID);
                    this.hasChanges = true;
                }
            }

            doneflag = true;

            threadsetthreadsdao = null;

            return doneflag;
        }
    }
}
