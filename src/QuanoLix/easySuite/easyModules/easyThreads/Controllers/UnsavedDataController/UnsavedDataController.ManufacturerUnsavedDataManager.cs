/*
 * Copies unsaved edits made in the open Manufacturers chart into another open chart's data.
 * UpdateUnsavedDataInChart(int) uses the manufacturer table of the chart with the given type id as
 * its target. UpdateUnsavedDataInOpenCharts uses the Brands grid's parentDataTable as its target
 * and reloads that chart's information panel combo box when something changed. Both first set
 * sourceDataTable from the Manufacturers grid through SetSourceDataTable, then run Add, Change and
 * Remove. These pass added, modified and deleted-flagged rows to the private add, change and
 * remove, which look up one row per manufacturer id, edit the target table and set hasChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// The tables and hasChanges used here belong to the base class, so all passes of one instance
    /// share them.
    /// </summary>
    public class ManufacturerUnsavedDataManager : IUnsavedDataManager
    {
        private const string MODULENAME = "ManufacturerUnsavedDataManager.cs";
        #region Constructor
        /// <summary>
        /// No information panel is taken here; UpdateUnsavedDataInOpenCharts uses the Brands
        /// chart's own panel instead.
        /// </summary>
        public ManufacturerUnsavedDataManager(OpenChartsManager openchartsmanager, SuiteStatusBar suitestatusbar, IDatagridView availablethreadscurrentgrid)
        {
            this.openChartsManager = openchartsmanager;
            this.suiteStatusBar = suitestatusbar;
            this.availableThreadsCurrentGrid = availablethreadscurrentgrid;
        }
        #endregion Constructor
        #region Interface.Controllers.UnsavedDataController method
        /// <summary>
        /// Update chart's unsaved data for the chart according to the chart type's id specified. 
        /// </summary>
        /// <param name="chartypeid">int</param>
        /// <returns>bool</returns>
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            bool isSuccess = false;
            IChartView availableManufacturerChartView = GetOpenedChart(IChartView.ChartTypes.Manufacturers);
            if (availableManufacturerChartView != null)
            {
                // A clean Manufacturers chart returns true with no table touched, while a closed
                // one returns false.
                bool ismodified = IsChartDirty(availableManufacturerChartView);
                if (ismodified == true)
                {
                    SetSourceDataTable();
                    IChartView.ChartTypes type = GetChartType(chartypeid);
                    IChartView openedchartview = GetOpenedChart(type);
                    if (openedchartview != null)
                    {
                        // The target is the manufacturer table held by the chart of the given type
                        // id. If that chart is not open, no pass runs and false is returned.
                        targetDataTable = GetDataTable(openedchartview, TABLENAME_MANUFACTURER);
                        // Each pass overwrites isSuccess, so the method returns Remove's result.
                        // That result is false when no source row is flagged deleted, even after
                        // rows were added or changed.
                        isSuccess = Add();
                        isSuccess = Change();
                        isSuccess = Remove();
                    }
                }
                else { isSuccess = true; }
            }
            return isSuccess;
        }
        /// <summary>
        /// Update the opened brand chart with the unsaved manufacturer data. 
        /// </summary>
        /// <returns>bool</returns>
        public override bool UpdateUnsavedDataInOpenCharts()
        {
            // Returns false when either chart is closed or the Brands grid is missing; otherwise,
            // as in the per-id method, it returns Remove's result.
            bool isSuccess = false;
            IChartView availableManufacturerChartView = GetOpenedChart(IChartView.ChartTypes.Manufacturers);
            if (availableManufacturerChartView != null)
            {
                SetSourceDataTable();
                IChartView availableBrandChartView = GetOpenedChart(IChartView.ChartTypes.Brands);
                if (availableBrandChartView != null)
                {
                    #region Validate datagridcurrent for null reference exception
                    if (availableBrandChartView.currentDatagridView != null)
                    {
                        // The Brands grid's parentDataTable is edited in place, so the grid
                        // holding that table sees the merged manufacturer rows without any
                        // reassignment.
                        targetDataTable = availableBrandChartView.currentDatagridView.parentDataTable;
                        isSuccess = Add();
                        isSuccess = Change();
                        isSuccess = Remove();
                        #region Update current infopanel
                        // hasChanges is only ever set to true in this class, so a change made by
                        // an earlier pass on this same instance also triggers the reload.
                        if (hasChanges == true)
                        {
                            // The panel is handed the same table object the passes edited, and
                            // then rebuilds its combo box from it.
                            availableBrandChartView.currentInfoPanelView.parentDataTable = targetDataTable;
                            availableBrandChartView.currentInfoPanelView.ReloadComboBox();
                        }
                        #endregion Update current infopanel
                    }
                    #endregion Validate datagridcurrent for null reference exception
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Set the source DataTable from the chart's current grid.
        /// </summary>
        /// <returns>bool : True</returns>
        public override bool SetSourceDataTable()
        {
            // If the chart or its grid is missing, sourceDataTable keeps its earlier value and
            // true is still returned.
            IChartView availableManufacturerChartView = GetOpenedChart(IChartView.ChartTypes.Manufacturers);
            #region Validate chart for null reference exception
            if (availableManufacturerChartView != null)
            {
                if (availableManufacturerChartView.currentDatagridView != null)
                {
                    sourceDataTable = availableManufacturerChartView.currentDatagridView.dataTable;
                }
            }
            #endregion Validate chart for null reference exception

            return true;
        }
        #endregion Interface.Controllers.UnsavedDataController method
        #region private method
        /// <summary>
        /// Sends each row in the Added state to add. The result is true after any add call, and
        /// false when sourceDataTable is null or no row was added.
        /// </summary>
        protected override bool Add()
        {
            bool isSuccess = false;
            #region Validate sourceDataTable for null reference exception
            if (sourceDataTable != null)
            {
                Manufacturers manufacturers = new Manufacturers();
                string filterExpression = "";
                DataRow[] rows = sourceDataTable.Select(filterExpression, "", DataViewRowState.Added);
                #region Validate rows for null reference exception
                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        foreach (DataRow row in rows)
                        {
                            #region store the row's data
                            // A DBNull id cell becomes an empty string, which Convert.ToInt32
                            // rejects with a FormatException.
                            int manufacturerID = Convert.ToInt32(row[manufacturers.FIELD_MANUFACTURERID].ToString());
                            string manufacturerName = row[manufacturers.FIELD_MANUFACTURERNAME].ToString();
                            string manufacturerWebsiteUrl = row[manufacturers.FIELD_MANUFACTURERWEBSITEURL].ToString();
                            string manufacturerDescription = row[manufacturers.FIELD_MANUFACTURERDESCRIPTION].ToString();
                            bool manufacturerIsDeleted = commonConvertFunctions.ConvertStringToBoolean(row[manufacturers.FIELD_MANUFACTURERISDELETED].ToString());
                            #endregion store the row's data
                            isSuccess = add(manufacturerID, manufacturerName, manufacturerWebsiteUrl, manufacturerDescription, manufacturerIsDeleted);
                        }
                    }
                }
                #endregion Validate rows for null reference exception
                manufacturers = null;
            }
            #endregion Validate sourceDataTable for null reference exception
            return isSuccess;
        }
        /// <summary>
        /// Append row to targetDataTable if the row was not present.
        /// </summary>
        /// <param name="manufacturerID">int</param>
        /// <param name="manufacturerName">string</param>
        /// <param name="manufacturerWebsiteUrl">string</param>
        /// <param name="manufacturerDescription">string</param>
        /// <param name="manufacturerIsDeleted">bool</param>
        /// <returns></returns>
        private bool add(int manufacturerID, string manufacturerName, string manufacturerWebsiteUrl, string manufacturerDescription, bool manufacturerIsDeleted)
        {
            bool isSuccess = false;
            Manufacturers manufacturers = new Manufacturers();
            // Here Find yields a single row or null. A source id that is no longer present in
            // sourceDataTable is skipped.
            DataRow sourcerow = manufacturers.Find(sourceDataTable, manufacturerID);
            #region Validate sourcerow for null reference exception
            if (sourcerow != null)
            {
                DataRow foundrow = manufacturers.Find(targetDataTable, manufacturerID);
                #region Validate foundrow for null reference exception
                // A row is inserted only when the target has no row with this id, so repeated runs
                // add each manufacturer once.
                if (foundrow == null)
                {
                    #region Validate targetDataTable for null reference exception
                    if (targetDataTable != null)
                    {
                        #region Validate targetDataTable columns for data compatibility
                        // A target table without the manufacturer id column gets no row.
                        if (targetDataTable.Columns.Contains(manufacturers.FIELD_MANUFACTURERID) == true)
                        {
                            #region Populate row
                            DataRow newRow = targetDataTable.NewRow();
                            newRow[manufacturers.FIELD_MANUFACTURERID] = manufacturerID;
                            newRow[manufacturers.FIELD_MANUFACTURERNAME] = manufacturerName;
                            newRow[manufacturers.FIELD_MANUFACTURERWEBSITEURL] = manufacturerWebsiteUrl;
                            newRow[manufacturers.FIELD_MANUFACTURERDESCRIPTION] = manufacturerDescription;
                            // The IsDeleted flag is copied here, so a row that was added and
                            // flagged in the same edit arrives flagged. remove then leaves that
                            // row in place, since it removes only target rows flagged false.
                            newRow[manufacturers.FIELD_MANUFACTURERISDELETED] = manufacturerIsDeleted;
                            #endregion Populate row
                            #region Add to target datatable
                            // Nothing here catches an exception from Rows.Add, such as a
                            // constraint error, so it reaches the caller.
                            targetDataTable.Rows.Add(newRow);
                            this.hasChanges = true;
                            #endregion Add to target datatable
                        }
                        #endregion Validate targetDataTable columns for data compatibility
                    }
                    #endregion Validate targetDataTable for null reference exception
                }
                #endregion Validate foundrow for null reference exception
            }
            #endregion Validate sourcerow for null reference exception
            isSuccess = true;
            manufacturers = null;
            return isSuccess;
        }
        /// <summary>
        /// Sends the current values of each modified source row to change, with the same result
        /// rule as Add.
        /// </summary>
        protected override bool Change()
        {
            bool isSuccess = false;
            #region Validate sourceDataTable for null reference exception
            if (sourceDataTable != null)
            {
                Manufacturers manufacturers = new Manufacturers();
                string filterExpression = "";
                DataRow[] rows = sourceDataTable.Select(filterExpression, "", DataViewRowState.ModifiedCurrent);
                #region Validate rows for null reference exception
                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        foreach (DataRow row in rows)
                        {
                            #region store the row's data
                            int manufacturerID = Convert.ToInt32(row[manufacturers.FIELD_MANUFACTURERID].ToString());
                            string manufacturerName = row[manufacturers.FIELD_MANUFACTURERNAME].ToString();
                            string manufacturerWebsiteUrl = row[manufacturers.FIELD_MANUFACTURERWEBSITEURL].ToString();
                            string manufacturerDescription = row[manufacturers.FIELD_MANUFACTURERDESCRIPTION].ToString();
                            bool manufacturerIsDeleted = commonConvertFunctions.ConvertStringToBoolean(row[manufacturers.FIELD_MANUFACTURERISDELETED].ToString());
                            #endregion store the row's data
                            isSuccess = change(manufacturerID, manufacturerName, manufacturerWebsiteUrl, manufacturerDescription, manufacturerIsDeleted);
                        }
                    }
                }
                #endregion Validate rows for null reference exception
                manufacturers = null;
            }
            #endregion Validate sourceDataTable for null reference exception
            return isSuccess;
        }
        /// <summary>
        /// Update row in targetDataTable if any of the column was different to the passed in parameters.
        /// </summary>
        /// <param name="manufacturerID">int</param>
        /// <param name="manufacturerName">string</param>
        /// <param name="manufacturerWebsiteUrl">string</param>
        /// <param name="manufacturerDescription">string</param>
        /// <param name="manufacturerIsDeleted">bool</param>
        /// <returns>bool</returns>
        private bool change(int manufacturerID, string manufacturerName, string manufacturerWebsiteUrl, string manufacturerDescription, bool manufacturerIsDeleted)
        {
            bool isSuccess = false;
            Manufacturers manufacturers = new Manufacturers();
            // An id the target lacks is skipped, so Change never inserts rows.
            DataRow foundrow = manufacturers.Find(targetDataTable, manufacturerID);
            #region Validate foundrow for null reference exception
            if (foundrow != null)
            {
                #region Validate and update data
                // Name, website and description are compared as text and written only when they
                // differ, and each write sets hasChanges.
                if (foundrow[manufacturers.FIELD_MANUFACTURERNAME].ToString() != manufacturerName)
                { foundrow[manufacturers.FIELD_MANUFACTURERNAME] = manufacturerName; this.hasChanges = true; }
                if (foundrow[manufacturers.FIELD_MANUFACTURERWEBSITEURL].ToString() != manufacturerWebsiteUrl)
                { foundrow[manufacturers.FIELD_MANUFACTURERWEBSITEURL] = manufacturerWebsiteUrl; this.hasChanges = true; }
                if (foundrow[manufacturers.FIELD_MANUFACTURERDESCRIPTION].ToString() != manufacturerDescription)
                { foundrow[manufacturers.FIELD_MANUFACTURERDESCRIPTION] = manufacturerDescription; this.hasChanges = true; }
                // The flag is compared after converting the target cell text. For example, a
                // target flag of false against a source flag of true writes true. Remove, which
                // runs after Change, then leaves that row in place because its flag is no longer
                // false.
                if (commonConvertFunctions.ConvertStringToBoolean(foundrow[manufacturers.FIELD_MANUFACTURERISDELETED].ToString()) != manufacturerIsDeleted)
                { foundrow[manufacturers.FIELD_MANUFACTURERISDELETED] = manufacturerIsDeleted; this.hasChanges = true; }
                #endregion Validate and update data
            }
            #endregion Validate foundrow for null reference exception
            isSuccess = true;
            manufacturers = null;
            return isSuccess;
        }
        protected override bool Remove()
        {
            bool isSuccess = false;
            #region Validate sourceDataTable for null reference exception
            if (sourceDataTable != null)
            {
                Manufacturers manufacturers = new Manufacturers();
                DataRow[] rows = null;
                #region Validate sourceDataTable for data compatibility
                if (sourceDataTable.Columns.Contains(manufacturers.FIELD_MANUFACTURERISDELETED) == true)
                {
                    // Concatenating true yields "True", giving a filter of the form
                    // Convert(column, 'System.Boolean') = True.
                    string filterExpression = "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = " + true;
                    // With no row-state argument, Select searches current rows, including
                    // unchanged ones that were flagged when loaded.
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
                            int manufacturerID = Convert.ToInt32(row[manufacturers.FIELD_MANUFACTURERID].ToString());
                            #endregion store the row's data
                            isSuccess = remove(manufacturerID);
                        }
                    }
                }
                #endregion Validate rows for null reference exception
                manufacturers = null;
            }
            #endregion Validate sourceDataTable for null reference exception
            return isSuccess;
        }
        /// <summary>
        /// Remove the row from tagetDataTable if IsDeleted flag is true.
        /// </summary>
        /// <param name="manufacturerID">int</param>
        /// <returns>bool</returns>
        private bool remove(int manufacturerID)
        {
            bool isSuccess = false;
            Manufacturers manufacturers = new Manufacturers();
            DataRow foundrow = manufacturers.Find(targetDataTable, manufacturerID);
            #region Validate foundrow for null reference exception
            if (foundrow != null)
            {
                // The target table must have the IsDeleted column, or this indexer throws an
                // ArgumentException.
                bool IsSourceDataSetIsDeleted = commonConvertFunctions.ConvertStringToBoolean(foundrow[manufacturers.FIELD_MANUFACTURERISDELETED].ToString());
                // Only a target row still flagged false is removed. For example, source row 4
                // flagged true and target row 4 flagged false removes row 4 and sets hasChanges.
                if (IsSourceDataSetIsDeleted == false)
                {
                    manufacturers.Remove(targetDataTable, manufacturerID);
                    this.hasChanges = true;
                }
            }
            #endregion Validate foundrow for null reference exception
            isSuccess = true;
            manufacturers = null;
            return isSuccess;
        }
        #endregion private method
    }
}
