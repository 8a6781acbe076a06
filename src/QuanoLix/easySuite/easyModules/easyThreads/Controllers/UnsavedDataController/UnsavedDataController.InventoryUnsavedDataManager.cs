/*
 * Carries the unsaved edits of the open Inventory chart into another open chart's inventory-thread
 * table, and can also hand the Inventory chart type id to the managers of other open charts.
 * UpdateUnsavedDataInChart(int) checks that the Inventory chart is open and dirty. It then takes
 * that chart's grid table as sourceDataTable through SetSourceDataTable, and takes the
 * inventory-thread table of the chart with the given type id as targetDataTable. Add, Change and
 * Remove select added, modified and deleted-flagged source rows and pass each row's values to the
 * private add, change and remove. Those look rows up in the target by inventory thread id, edit it
 * and set hasChanges when they alter it. The parameterless overload instead creates a manager for
 * each open Brands, Threads or CategoryItems chart and passes it the Inventory chart type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// sourceDataTable, targetDataTable, hasChanges, errorLogger and commonConvertFunctions are not
    /// declared here and come from the IUnsavedDataManager base class, so the passes of one
    /// instance share the same two tables and flag.
    /// </summary>
    public class InventoryUnsavedDataManager : IUnsavedDataManager
    {
        /// <summary>
        /// Passed to errorLogger.LogError as the module name when add fails to insert a row.
        /// </summary>
        private const string MODULENAME = "InventoryUnsavedDataManager.cs";
        #region Constructor
        /// <summary>
        /// Stores the collaborators. The information panel is only passed on to the Brand and
        /// Thread managers that the parameterless UpdateUnsavedDataInChart creates.
        /// </summary>
        public InventoryUnsavedDataManager(OpenChartsManager openchartsmanager, SuiteStatusBar suitestatusbar, IDatagridView availablethreadscurrentgrid, IInfoPanelView availablethreadsinformationpanel)
        {
            this.openChartsManager = openchartsmanager;
            this.suiteStatusBar = suitestatusbar;
            this.availableThreadsCurrentGrid = availablethreadscurrentgrid;
            this.availableThreadsCurrentInformationPanel = availablethreadsinformationpanel;
        }
        #endregion Constructor
        #region recursive public method
        /// <summary>
        /// Update the other opened charts with the unsaved data of the IChartView.ChartTypes.Inventory chart. 
        /// </summary>
        /// <returns>bool</returns>
        public override bool UpdateUnsavedDataInChart()
        {
            bool isSuccess = false;
            IChartView availableInventoryThreadChartView = GetOpenedChart(IChartView.ChartTypes.Inventory);
            // The Inventory chart's type id is what each manager below receives, so the Inventory
            // chart is the chart those managers are pointed at.
            int currentChartTypeID = GetChartTypeID(IChartView.ChartTypes.Inventory);
            IChartView brandChartView = GetOpenedChart(IChartView.ChartTypes.Brands);
            if (brandChartView != null)
            {
                BrandUnsavedDataManager brandchartunsaveddatamanager = new BrandUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                // isSuccess is overwritten rather than combined, so the returned value comes from
                // the last open chart handled, in the order Brands, Threads, CategoryItems. With
                // none of them open it stays false.
                isSuccess = brandchartunsaveddatamanager.UpdateUnsavedDataInChart(currentChartTypeID);
            }
            IChartView threadChartView = GetOpenedChart(IChartView.ChartTypes.Threads);
            if (threadChartView != null)
            {
                ThreadUnsavedDataManager threadchartunsaveddatamanager = new ThreadUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                isSuccess = threadchartunsaveddatamanager.UpdateUnsavedDataInChart(currentChartTypeID);
            }
            IChartView categoryItemChartView = GetOpenedChart(IChartView.ChartTypes.CategoryItems);
            if (categoryItemChartView != null)
            {
                // Unlike the Brand and Thread managers, this one is built without the information
                // panel.
                CategoryItemUnsavedDataManager categoryitemchartunsaveddatamanager = new CategoryItemUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid);
                isSuccess = categoryitemchartunsaveddatamanager.UpdateUnsavedDataInChart(currentChartTypeID);
            }
            return isSuccess;
        }
        #endregion recursive public method
        #region Interface.Controllers.UnsavedDataController method
        /// <summary>
        /// Update chart's unsaved data for the chart according to the chart type's id specified. 
        /// </summary>
        /// <param name="chartypeid">int</param>
        /// <returns>bool</returns>
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            bool isSuccess = false;
            // With no Inventory chart open, the method returns false without touching either
            // table.
            IChartView availableInventoryThreadChartView = GetOpenedChart(IChartView.ChartTypes.Inventory);
            if (availableInventoryThreadChartView != null)
            {
                // A clean Inventory chart leaves nothing to carry over, so the else branch reports
                // success without running any pass.
                bool ismodified = IsChartDirty(availableInventoryThreadChartView);
                if (ismodified == true)
                {
                    // This must come before the passes, because Add, Change and Remove all read
                    // sourceDataTable and do nothing when it is null.
                    SetSourceDataTable();
                    // The id picks the target chart. For example, the Brands chart type id makes
                    // the open Brands chart the target; if openedchartview is null, no pass runs
                    // and the method returns false.
                    IChartView.ChartTypes type = GetChartType(chartypeid);
                    IChartView openedchartview = GetOpenedChart(type);
                    if (openedchartview != null)
                    {
                        // Every later lookup by inventory thread id goes against this table, so it
                        // must be set before Add runs.
                        targetDataTable = GetDataTable(openedchartview, TABLENAME_INVENTORYTHREAD);
                        // The passes run in this order so that Change and Remove also see rows
                        // that Add has just inserted. All three passes always run, and the result
                        // is true when any of them succeeded.
                        isSuccess = Add();
                        isSuccess = Change() | isSuccess;
                        isSuccess = Remove() | isSuccess;
                    }
                }
                else { isSuccess = true; }
            }
            return isSuccess;
        }

        /// <summary>
        /// Set the source DataTable from the chart's current grid.
        /// </summary>
        /// <returns>bool : True</returns>
        public override bool SetSourceDataTable()
        {
            // If the chart or its grid is missing, sourceDataTable keeps whatever it held before,
            // which may be null or a table from an earlier call, and true is still returned.
            IChartView availableInventoryThreadChartView = GetOpenedChart(IChartView.ChartTypes.Inventory);
            #region Validate chart for null reference exception
            if (availableInventoryThreadChartView != null)
            {
                if (availableInventoryThreadChartView.currentDatagridView != null)
                {
                    sourceDataTable = availableInventoryThreadChartView.currentDatagridView.dataTable;
                }
            }
            #endregion Validate chart for null reference exception

            return true;
        }
        #endregion Interface.Controllers.UnsavedDataController method
        #region private method
        /// <summary>
        /// Sends each row added to the source grid since its last AcceptChanges to add. The result
        /// is the last add call's result, which is true, so Add returns false only when
        /// sourceDataTable is null or no row is in the Added state.
        /// </summary>
        protected override bool Add()
        {
            bool isSuccess = false;
            #region Validate sourceDataTable for null reference exception
            if (sourceDataTable != null)
            {
                InventoryThreads inventorythreads = new InventoryThreads();
                string filterExpression = "";
                // An empty filter and sort select every row in the requested state.
                DataRow[] rows = sourceDataTable.Select(filterExpression, "", DataViewRowState.Added);
                #region Validate rows for null reference exception
                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        foreach (DataRow row in rows)
                        {
                            #region store the row's data
                            // A DBNull cell turns into an empty string, which Convert.ToInt32
                            // rejects with a FormatException that nothing in this method catches.
                            int inventoryThreadID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADID].ToString());
                            int inventoryRowNumber = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADROWNUMBER].ToString());
                            int inventoryThreadInventoryID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADINVENTORYID].ToString());
                            int inventoryThreadBrandID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADBRANDID].ToString());
                            int inventoryThreadThreadID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADTHREADID].ToString());
                            string inventoryThreadAmount = row[inventorythreads.FIELD_INVENTORYTHREADAMOUNT].ToString();
                            string inventoryThreadLocation = row[inventorythreads.FIELD_INVENTORYTHREADLOCATION].ToString();
                            string inventoryThreadNotes = row[inventorythreads.FIELD_INVENTORYTHREADNOTES].ToString();
                            bool inventoryIsDeleted = commonConvertFunctions.ConvertStringToBoolean(row[inventorythreads.FIELD_INVENTORYTHREADISDELETED].ToString());
                            #endregion store the row's data
                            isSuccess = add(inventoryThreadID, inventoryRowNumber, inventoryThreadInventoryID,
                                inventoryThreadBrandID, inventoryThreadThreadID, inventoryThreadAmount, inventoryThreadLocation, inventoryThreadNotes, inventoryIsDeleted);
                        }
                    }
                }
                #endregion Validate rows for null reference exception
                inventorythreads = null;
            }
            #endregion Validate sourceDataTable for null reference exception
            return isSuccess;
        }
        /// <summary>
        /// Append row to targetDataTable if the row was not present.
        /// </summary>
        /// <param name="inventoryThreadID">int</param>
        /// <param name="inventoryRowNumber">int</param>
        /// <param name="inventoryThreadInventoryID">int</param>
        /// <param name="inventoryThreadBrandID">int</param>
        /// <param name="inventoryThreadThreadID">int</param>
        /// <param name="inventoryThreadAmount">string</param>
        /// <param name="inventoryThreadLocation">string</param>
        /// <param name="inventoryThreadNotes">string</param>
        /// <param name="inventoryIsDeleted">bool</param>
        /// <returns></returns>
        private bool add(int inventoryThreadID, int inventoryRowNumber, int inventoryThreadInventoryID,
            int inventoryThreadBrandID, int inventoryThreadThreadID, string inventoryThreadAmount, string inventoryThreadLocation, string inventoryThreadNotes,
            bool inventoryIsDeleted)
        {
            bool isSuccess = false;
            InventoryThreads inventorythreads = new InventoryThreads();
            // Find is given the id and the source table. If it yields several rows with the same
            // id, the row is still added only once, because on the second pass the target lookup
            // finds the row just added.
            DataRow[] sourcerows = inventorythreads.Find(sourceDataTable, inventoryThreadID);
            #region Validate sourcerows for null reference exception
            if (sourcerows != null)
            {
                foreach (DataRow sourcerow in sourcerows)
                {
                    // The target is searched by id on every pass, so a row is inserted only when
                    // the target has no row with this id, and running Add twice inserts nothing
                    // new.
                    DataRow[] foundrows = inventorythreads.Find(targetDataTable, inventoryThreadID);
                    #region Validate foundrows for null reference exception
                    if (foundrows != null)
                    {
                        if (foundrows.Length == 0)
                        {
                            #region Validate targetDataTable for null reference exception
                            if (targetDataTable != null)
                            {
                                #region Validate targetDataTable columns for data compatibility
                                // A target table that lacks the inventory thread id column has a
                                // different layout and receives no row.
                                if (targetDataTable.Columns.Contains(inventorythreads.FIELD_INVENTORYTHREADID) == true)
                                {
                                    #region Populate row
                                    DataRow newRow = targetDataTable.NewRow();
                                    newRow[inventorythreads.FIELD_INVENTORYTHREADID] = inventoryThreadID;
                                    newRow[inventorythreads.FIELD_INVENTORYTHREADINVENTORYID] = inventoryThreadInventoryID;
                                    newRow[inventorythreads.FIELD_INVENTORYTHREADBRANDID] = inventoryThreadBrandID;
                                    newRow[inventorythreads.FIELD_INVENTORYTHREADTHREADID] = inventoryThreadThreadID;
                                    newRow[inventorythreads.FIELD_INVENTORYTHREADAMOUNT] = inventoryThreadAmount;
                                    newRow[inventorythreads.FIELD_INVENTORYTHREADLOCATION] = inventoryThreadLocation;
                                    newRow[inventorythreads.FIELD_INVENTORYTHREADNOTES] = inventoryThreadNotes;
                                    #endregion Populate row
                                    #region Add to target datatable
                                    try
                                    {
                                        // If Rows.Add throws, for example on a unique constraint,
                                        // the error is logged, hasChanges stays as it was and add
                                        // still returns true.
                                        targetDataTable.Rows.Add(newRow);
                                        this.hasChanges = true;
                                    }
                                    catch(Exception ex) { errorLogger.LogError(MODULENAME, "add(int inventoryThreadID, int inventoryRowNumber, int inventoryThreadInventoryID, int inventoryThreadBrandID, int inventoryThreadThreadID, string inventoryThreadAmount, string inventoryThreadLocation, string inventoryThreadNotes, bool inventoryIsDeleted)", ex.Message, ex.StackTrace, ex); }
                                    #endregion Add to target datatable
                                }
                                #endregion Validate targetDataTable columns for data compatibility
                            }
                            #endregion Validate targetDataTable for null reference exception
                        }
                    }
                    #endregion Validate foundrows for null reference exception
                }
            }
            #endregion Validate sourcerows for null reference exception
            // The result is true whether a row was inserted, skipped as already present, or
            // skipped for a missing table or column.
            isSuccess = true;
            inventorythreads = null;
            return isSuccess;
        }
        /// <summary>
        /// Sends the current values of every modified source row to change. For example, a source
        /// row with id 7 whose amount went from 2 to 3 is selected here, and change writes 3 into
        /// target row 7. The result follows the same rule as Add.
        /// </summary>
        protected override bool Change()
        {
            bool isSuccess = false;
            #region Validate sourceDataTable for null reference exception
            if (sourceDataTable != null)
            {
                InventoryThreads inventorythreads = new InventoryThreads();
                string filterExpression = "";
                // ModifiedCurrent yields the current version of rows edited since the last
                // AcceptChanges. Rows that were only added are in the Added state, so they are
                // handled by Add and not here.
                DataRow[] rows = sourceDataTable.Select(filterExpression, "", DataViewRowState.ModifiedCurrent);
                #region Validate rows for null reference exception
                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        foreach (DataRow row in rows)
                        {
                            #region skip if row was unchanged
                            if (row.RowState != DataRowState.Unchanged)
                            {
                                #region store the row's data
                                int inventoryThreadID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADID].ToString());
                                int inventoryRowNumber = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADROWNUMBER].ToString());
                                int inventoryThreadInventoryID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADINVENTORYID].ToString());
                                int inventoryThreadBrandID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADBRANDID].ToString());
                                int inventoryThreadThreadID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADTHREADID].ToString());
                                string inventoryThreadAmount = row[inventorythreads.FIELD_INVENTORYTHREADAMOUNT].ToString();
                                string inventoryThreadLocation = row[inventorythreads.FIELD_INVENTORYTHREADLOCATION].ToString();
                                string inventoryThreadNotes = row[inventorythreads.FIELD_INVENTORYTHREADNOTES].ToString();
                                bool inventoryIsDeleted = commonConvertFunctions.ConvertStringToBoolean(row[inventorythreads.FIELD_INVENTORYTHREADISDELETED].ToString());
                                #endregion store the row's data
                                isSuccess = change(inventoryThreadID, inventoryRowNumber, inventoryThreadInventoryID,
                                    inventoryThreadBrandID, inventoryThreadThreadID, inventoryThreadAmount, inventoryThreadLocation, inventoryThreadNotes, inventoryIsDeleted);
                            }
                            #endregion skip if row was unchanged
                        }
                    }
                }
                #endregion Validate rows for null reference exception
                inventorythreads = null;
            }
            #endregion Validate sourceDataTable for null reference exception
            return isSuccess;
        }
        /// <summary>
        /// Update row in targetDataTable if any of the column was different to the passed in parameters.
        /// </summary>
        /// <param name="inventoryThreadID">int</param>
        /// <param name="inventoryRowNumber">int</param>
        /// <param name="inventoryThreadInventoryID">int</param>
        /// <param name="inventoryThreadBrandID">int</param>
        /// <param name="inventoryThreadThreadID">int</param>
        /// <param name="inventoryThreadAmount">string</param>
        /// <param name="inventoryThreadLocation">string</param>
        /// <param name="inventoryThreadNotes">string</param>
        /// <param name="inventoryIsDeleted">bool</param>
        /// <returns>bool</returns>
        private bool change(int inventoryThreadID, int inventoryRowNumber, int inventoryThreadInventoryID,
            int inventoryThreadBrandID, int inventoryThreadThreadID, string inventoryThreadAmount, string inventoryThreadLocation, string inventoryThreadNotes,
            bool inventoryIsDeleted)
        {
            bool isSuccess = false;
            InventoryThreads inventorythreads = new InventoryThreads();
            // Every target row with this id is compared. An id the target lacks is skipped, so
            // Change never inserts rows.
            DataRow[] foundrows = inventorythreads.Find(targetDataTable, inventoryThreadID);
            #region Validate foundrows for null reference exception
            if (foundrows != null)
            {
                foreach (DataRow foundrow in foundrows)
                {
                    #region Validate and update data
                    // Integer columns are compared after converting the cell text, so a DBNull
                    // target cell raises a FormatException; string columns are compared as text.
                    // For example, a target brand id of 3 against 5 writes 5 and sets hasChanges,
                    // while equal values write nothing.
                    if (Convert.ToInt32(foundrow[inventorythreads.FIELD_INVENTORYTHREADINVENTORYID].ToString()) != inventoryThreadInventoryID)
                    { foundrow[inventorythreads.FIELD_INVENTORYTHREADINVENTORYID] = inventoryThreadInventoryID; this.hasChanges = true; }
                    if (Convert.ToInt32(foundrow[inventorythreads.FIELD_INVENTORYTHREADBRANDID].ToString()) != inventoryThreadBrandID)
                    { foundrow[inventorythreads.FIELD_INVENTORYTHREADBRANDID] = inventoryThreadBrandID; this.hasChanges = true; }
                    if (Convert.ToInt32(foundrow[inventorythreads.FIELD_INVENTORYTHREADTHREADID].ToString()) != inventoryThreadThreadID)
                    { foundrow[inventorythreads.FIELD_INVENTORYTHREADTHREADID] = inventoryThreadThreadID; this.hasChanges = true; }
                    if (foundrow[inventorythreads.FIELD_INVENTORYTHREADAMOUNT].ToString() != inventoryThreadAmount)
                    { foundrow[inventorythreads.FIELD_INVENTORYTHREADAMOUNT] = inventoryThreadAmount; this.hasChanges = true; }
                    if (foundrow[inventorythreads.FIELD_INVENTORYTHREADLOCATION].ToString() != inventoryThreadLocation)
                    { foundrow[inventorythreads.FIELD_INVENTORYTHREADLOCATION] = inventoryThreadLocation; this.hasChanges = true; }
                    if (foundrow[inventorythreads.FIELD_INVENTORYTHREADNOTES].ToString() != inventoryThreadNotes)
                    { foundrow[inventorythreads.FIELD_INVENTORYTHREADNOTES] = inventoryThreadNotes; this.hasChanges = true; }
                    #endregion Validate and update data
                }
            }
            #endregion Validate foundrows for null reference exception
            // True is returned even when no target row matched the id.
            isSuccess = true;
            inventorythreads = null;
            return isSuccess;
        }
        /// <summary>
        /// Takes every source row whose IsDeleted column converts to true and calls remove with its
        /// id. If the source has no such column, rows stays null and Remove returns false without
        /// removing anything.
        /// </summary>
        protected override bool Remove()
        {
            bool isSuccess = false;
            #region Validate sourceDataTable for null reference exception
            if (sourceDataTable != null)
            {
                InventoryThreads inventorythreads = new InventoryThreads();
                DataRow[] rows = null;
                #region Validate sourceDataTable for data compatibility
                if (sourceDataTable.Columns.Contains(inventorythreads.FIELD_INVENTORYTHREADISDELETED) == true)
                {
                    // Concatenating the bool yields "True", so the filter has the form
                    // Convert(column, 'System.Boolean') = True.
                    string filterExpression = "Convert(" + inventorythreads.FIELD_INVENTORYTHREADISDELETED + ", 'System.Boolean') = " + true;
                    // No row-state argument is given, so Select uses current rows. This includes
                    // unchanged rows that already carried the flag when they were loaded, not only
                    // those flagged since.
                    rows = sourceDataTable.Select(filterExpression, "");
                }
                #endregion Validate sourceDataTable for data compatibility
                #region Validate rows for null reference exception
                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        foreach (DataRow row in rows)
                        {
                            #region store the row's data
                            int inventoryThreadID = Convert.ToInt32(row[inventorythreads.FIELD_INVENTORYTHREADID].ToString());
                            #endregion store the row's data
                            isSuccess = remove(inventoryThreadID);
                        }
                    }
                }
                #endregion Validate rows for null reference exception
                inventorythreads = null;
            }
            #endregion Validate sourceDataTable for null reference exception
            return isSuccess;
        }
        /// <summary>
        /// Remove the row from tagetDataTable if IsDeleted flag is true.
        /// </summary>
        /// <param name="inventoryThreadID">int</param>
        /// <returns>bool</returns>
        private bool remove(int inventoryThreadID)
        {
            bool isSuccess = false;
            InventoryThreads inventorythreads = new InventoryThreads();
            // Every target row with this id is visited, and each is checked against its own table
            // for the IsDeleted column.
            DataRow[] rows = inventorythreads.Find(targetDataTable, inventoryThreadID);
            #region Validate rows for null reference exception
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    #region Validate target datatable for data compatibility
                    if (row.Table.Columns.Contains(inventorythreads.FIELD_INVENTORYTHREADISDELETED) == true)
                    {
                        bool IsSourceDataSetIsDeleted = commonConvertFunctions.ConvertStringToBoolean(row[inventorythreads.FIELD_INVENTORYTHREADISDELETED].ToString());
                        // Only a target row whose own flag is still false is removed; a row
                        // already flagged deleted stays. For example, source row 12 flagged true
                        // and target row 12 flagged false removes row 12 from the target and sets
                        // hasChanges.
                        if (IsSourceDataSetIsDeleted == false)
                        {
                            inventorythreads.Remove(targetDataTable, inventoryThreadID);
                            this.hasChanges = true;
                        }
                    }
                    #endregion Validate target datatable for data compatibility
                }
            }
            #endregion Validate rows for null reference exception
            // True is returned whether or not any row was removed.
            isSuccess = true;
            inventorythreads = null;
            return isSuccess;
        }
        #endregion private method
    }
}
