using System;
using System.Collections.Generic;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// Represents the unsaved data manager for the column table
    /// </summary>
    public class ColumnUnsavedDataManager : IUnsavedDataManager
    {
        /// <summary>
        /// Gets or sets the module name
        /// </summary>
        private const string MODULENAME = "ColumnUnsavedDataManager.cs";

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnUnsavedDataManager"/> class
        /// </summary>
        /// <param name="openchartsmanager">An instance of type <see cref="OpenChartsManager"/> that holds the open charts</param>
        /// <param name="suitestatusbar">An instance of type <see cref="SuiteStatusBar"/> that represents the status bar</param>
        /// <param name="availablethreadscurrentgrid">An instance of type <see cref="IDatagridView"/> that represents the threads grid</param>
        public ColumnUnsavedDataManager(OpenChartsManager openchartsmanager, SuiteStatusBar suitestatusbar, IDatagridView availablethreadscurrentgrid)
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
        }

        /// <summary>
        /// Updates the unsaved data for the given table
        /// </summary>
        /// <param name="chartypeid">An integer that represents the chart type</param>
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            // Only the result of the last step that runs is returned. When no column chart is
            // open, the result stays false.
            bool ret = false;

            // The column chart is always the source. The chartypeid argument only picks the target
            // chart that receives the edits.
            IChartView columnChart = GetOpenedChart(IChartView.ChartTypes.Columns);
            if (columnChart != null)
            {
                // This local shadows the hasChanges member that add, change and remove set.
                // Reading it here does not reset that member.
                bool hasChanges = IsChartDirty(columnChart);
                if (hasChanges)
                {
                    // The source table is refreshed only when the column chart has unsaved edits.
                    // If the chart is open but clean, the table from an earlier call stays in
                    // place.
                    SetSourceDataTable();

                    IChartView.ChartTypes chartType = GetChartType(chartypeid);
                    IChartView openedChart = GetOpenedChart(chartType);
                    if (openedChart != null)
                    {
                        // The target table is read before the three steps because add, change and
                        // remove all look up and write rows in it.
                        targetDataTable = GetDataTable(openedChart, TABLENAME_COLUMN);
                        // The results of all three steps are combined, so ret is true when any step ran.
                        // Add runs before Change so that rows copied over already carry their
                        // current values. Remove runs last so it also sees rows that Add just
                        // copied.
                        ret = Add() | Change() | Remove();
                    }
                }
                else
                {
                    // A clean column chart counts as success, even though nothing is copied.
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Updated the unsaved data contents in all open charts
        /// </summary>
        public override bool UpdateUnsavedDataInOpenCharts()
        {
            bool ret = false;

            SetSourceDataTable();
            return ret;
        }

        /// <summary>
        /// Sets the source data table (where we get our changes from)
        /// </summary>
        public override bool SetSourceDataTable()
        {
            // If no column chart is open, or it has no grid, sourceDataTable keeps its earlier
            // value. The method still returns true.
            IChartView openedChart = GetOpenedChart(IChartView.ChartTypes.Columns);
            if (openedChart != null)
            {
                if (openedChart.currentDatagridView != null)
                {
                    sourceDataTable = openedChart.currentDatagridView.dataTable;
                }
            }
            return true;
        }

        #region Changing Data

        /// <summary>
        /// Adds new table contents that are only new
        /// </summary>
        protected override bool Add()
        {
            bool ret = false;
            if (sourceDataTable != null)
            {
                SystemUserDAO.Columns columns = new SystemUserDAO.Columns();
                CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

                string filter = "";
                // DataViewRowState.Added selects only rows created since the last AcceptChanges.
                // Loaded rows and rows that were only edited are skipped here.
                DataRow[] newColumns = sourceDataTable.Select(filter, "", DataViewRowState.Added);
                if (newColumns != null)
                {
                    if (newColumns.Length > 0)
                    {
                        foreach (DataRow column in newColumns)
                        {
                            // Values are read through ToString. An empty cell gives an empty
                            // string, and Convert.ToInt32 then throws FormatException.
                            int columnID = Convert.ToInt32(column[columns.FIELD_COLUMNID].ToString());
                            int columnChartTypeID = Convert.ToInt32(column[columns.FIELD_COLUMNCHARTTYPEID].ToString());
                            string columnMappingName = column[columns.FIELD_COLUMNMAPPINGNAME].ToString();
                            string columnName = column[columns.FIELD_COLUMNNAME].ToString();
                            string columnWidth = column[columns.FIELD_COLUMNWIDTH].ToString();
                            string columnAlignment = column[columns.FIELD_COLUMNALIGNMENT].ToString();
                            bool columnIsDeleted = commonConvertFunctions.ConvertStringToBoolean(column[columns.FIELD_COLUMNISDELETED].ToString());
                            // After the loop, ret holds the result for the last row only.
                            ret = add(columnID, columnChartTypeID, columnMappingName, columnName, columnWidth, columnAlignment, columnIsDeleted);
                        }
                    }
                }
                columns = null;
            }
            return ret;
        }

        /// <summary>
        /// Adds new contents
        /// </summary>
        /// <param name="columnID">An integer that represents the columns id</param>
        /// <param name="columnMappingName">A string that represents the columns mapping name</param>
        /// <param name="columnName">A string that represents the columns name</param>
        /// <param name="columnIsDeleted">A boolean that shows if the column is virtual deleted</param>
        private bool add(int columnID, int chartTypeID, string columnMappingName, string columnName, string columnWidth, string columnAlignment, bool columnIsDeleted)
        {
            bool ret = false;

            SystemUserDAO.Columns columns = new Columns();

            DataRow column = columns.Find(sourceDataTable, columnID);
            if (column != null)
            {
                DataRow matchColumn = columns.Find(targetDataTable, columnID);
                // A target row with the same id is left untouched here; Change updates it.
                if (matchColumn == null)
                {
                    if (targetDataTable != null)
                    {
                        // If the target table has no column-id column, for example because it
                        // holds another table shape, nothing is written.
                        if (targetDataTable.Columns.Contains(columns.FIELD_COLUMNID))
                        {
                            DataRow newColumn = targetDataTable.NewRow();
                            newColumn[columns.FIELD_COLUMNID] = columnID;
                            newColumn[columns.FIELD_COLUMNCHARTTYPEID] = chartTypeID;
                            newColumn[columns.FIELD_COLUMNMAPPINGNAME] = columnMappingName;
                            newColumn[columns.FIELD_COLUMNNAME] = columnName;
                            newColumn[columns.FIELD_COLUMNWIDTH] = columnWidth;
                            newColumn[columns.FIELD_COLUMNALIGNMENT] = columnAlignment;
                            newColumn[columns.FIELD_COLUMNISDELETED] = columnIsDeleted;
                            targetDataTable.Rows.Add(newColumn);
                            hasChanges = true;
                        }
                    }
                }
            }
            // Returns true even when nothing was added.
            ret = true;

            columns = null;

            return ret;
        }

        /// <summary>
        /// Changes the table contents
        /// </summary>
        protected override bool Change()
        {
            bool ret = false;
            if (sourceDataTable != null)
            {
                SystemUserDAO.Columns columns = new SystemUserDAO.Columns();

                string filter = "";
                // ModifiedCurrent yields the edited rows with their new values. Added rows are not
                // included, so Add handles them.
                DataRow[] changedColumns = sourceDataTable.Select(filter, "", DataViewRowState.ModifiedCurrent);
                if (changedColumns != null)
                {
                    if (changedColumns.Length > 0)
                    {
                        foreach (DataRow column in changedColumns)
                        {
                            int columnID = Convert.ToInt32(column[columns.FIELD_COLUMNID].ToString());
                            int columnChartTypeID = Convert.ToInt32(column[columns.FIELD_COLUMNCHARTTYPEID].ToString());
                            string columnMappingName = column[columns.FIELD_COLUMNMAPPINGNAME].ToString();
                            string columnName = column[columns.FIELD_COLUMNNAME].ToString();
                            string columnWidth = column[columns.FIELD_COLUMNWIDTH].ToString();
                            string columnAlignment = column[columns.FIELD_COLUMNALIGNMENT].ToString();
                            bool columnIsDeleted = commonConvertFunctions.ConvertStringToBoolean(column[columns.FIELD_COLUMNISDELETED].ToString());
                            ret = change(columnID, columnChartTypeID, columnMappingName, columnName, columnWidth, columnAlignment, columnIsDeleted);
                        }
                    }
                }
                columns = null;
            }
            return ret;
        }

        /// <summary>
        /// Changes the content
        /// </summary>
        /// <param name="columnID">An integer that represents the columns id</param>
        /// <param name="columnMappingName">A string that represents the columns mapping name</param>
        /// <param name="columnName">A string that represents the columns name</param>
        /// <param name="columnIsDeleted">A boolean that shows if the column is virtual deleted</param>
        private bool change(int columnID, int chartTypeID, string columnMappingName, string columnName, string columnWidth, string columnAlignment, bool columnIsDeleted)
        {
            bool ret = false;

            SystemUserDAO.Columns columns = new Columns();

            DataRow matchColumn = columns.Find(targetDataTable, columnID);
            if (matchColumn != null)
            {
                // The stored value is parsed through its string form. An empty cell throws
                // FormatException.
                if (Convert.ToInt32(matchColumn[columns.FIELD_COLUMNCHARTTYPEID].ToString()) != chartTypeID)
                {
                    matchColumn[columns.FIELD_COLUMNCHARTTYPEID] = chartTypeID;
                    hasChanges = true;
                }
                if (matchColumn[columns.FIELD_COLUMNMAPPINGNAME].ToString() != columnMappingName)
                {
                    matchColumn[columns.FIELD_COLUMNMAPPINGNAME] = columnMappingName;
                    hasChanges = true;
                }
                if (matchColumn[columns.FIELD_COLUMNNAME].ToString() != columnName)
                {
                    matchColumn[columns.FIELD_COLUMNNAME] = columnName;
                    hasChanges = true;
                }
                if (matchColumn[columns.FIELD_COLUMNWIDTH].ToString() != columnWidth)
                {
                    matchColumn[columns.FIELD_COLUMNWIDTH] = columnWidth;
                    hasChanges = true;
                }
                if (matchColumn[columns.FIELD_COLUMNALIGNMENT].ToString() != columnAlignment)
                {
                    matchColumn[columns.FIELD_COLUMNALIGNMENT] = columnAlignment;
                    hasChanges = true;
                }
                // The soft-delete flag is compared as a boolean, so differently spelled true
                // values are not counted as a change.
                if (commonConvertFunctions.ConvertStringToBoolean(matchColumn[columns.FIELD_COLUMNISDELETED].ToString()) != columnIsDeleted)
                {
                    matchColumn[columns.FIELD_COLUMNISDELETED] = columnIsDeleted;
                    hasChanges = true;
                }
            }
            ret = true;

            columns = null;

            return ret;
        }

        /// <summary>
        /// Removes the deleted contents
        /// </summary>
        protected override bool Remove()
        {
            bool ret = false;
            if (sourceDataTable != null)
            {
                SystemUserDAO.Columns columns = new SystemUserDAO.Columns();

                DataRow[] deletedColumns = null;
                // Without a deleted-flag column, deletedColumns stays null and the method returns
                // false.
                if (sourceDataTable.Columns.Contains(columns.FIELD_COLUMNISDELETED))
                {
                    // Concatenating true gives the text True. The Convert in the expression turns
                    // the stored flag into a boolean before it is compared.
                    string filter = "Convert(" + columns.FIELD_COLUMNISDELETED + ", 'System.Boolean') = " + true;
                    deletedColumns = sourceDataTable.Select(filter, "");
                }
                if (deletedColumns != null)
                {
                    if (deletedColumns.Length > 0)
                    {
                        foreach (DataRow column in deletedColumns)
                        {
                            int columnID = Convert.ToInt32(column[columns.FIELD_COLUMNID].ToString());
                            ret = remove(columnID);
                        }
                    }
                }
                columns = null;
            }
            return ret;
        }

        /// <summary>
        /// removes the given content
        /// </summary>
        /// <param name="columnID">An integer that represents the list id</param>
        private bool remove(int columnID)
        {
            bool ret = false;

            Columns columns = new Columns();

            DataRow matchColumn = columns.Find(targetDataTable, columnID);
            if (matchColumn != null)
            {
                if (!commonConvertFunctions.ConvertStringToBoolean(matchColumn[columns.FIELD_COLUMNISDELETED].ToString()))
                {
                    columns.Remove(targetDataTable, columnID);
                    // hasChanges is set after the call without checking what Remove did.
                    hasChanges = true;
                }
            }
            ret = true;

            columns = null;

            return ret;
        }

        #endregion
    }
}
