/*
 * Serves as the base for managers that carry unsaved data between open chart screens. It holds the
 * shared state that subclasses work on: the open-charts manager, status bar, source and target
 * tables, the available-threads grid and info panel, plus table-name and category-ID constants.
 * Its update entry points report success without doing anything until a subclass overrides them.
 * UpdateUnsavedData(DataTable) drives the flow: it sets the source table, then the target, then
 * runs Add, Change and Remove. Helpers find an open chart by type, test whether a chart or its
 * panel or grid is dirty, and locate a named DataTable through a chart, grid or info panel.
 */
using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// A concrete class whose overridable methods all have working defaults, so a subclass
    /// overrides only the steps it needs.
    /// </summary>
    public class IUnsavedDataManager
    {
        private const string MODULENAME = "IUnsavedDataManager.cs";
        /// <summary>
        /// Members take the values 0 through 14 in declaration order; Unknown is set to 999, the
        /// same number as unknownChartTypeID.
        /// </summary>
        public enum ManagerTypes
        {
            DesignChart,
            Inventory,
            Favorites,
            Manufacturers,
            Brands,
            Threads,
            ThreadSets,
            ThreadSetThreads,
            Categories,
            CategoryItems,
            Columns,
            MatchingThread,
            AvailableThreads,
            Variegated,
            ImportIntoInventory,

            Unknown = 999
        }

        /// <summary>
        /// Shared references are filled by the constructors, and any not passed stays null; helpers
        /// such as GetOpenedChart check for null before using them.
        /// </summary>
        public QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController.OpenChartsManager openChartsManager = null;

        public QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suiteStatusBar = null;
        /// <summary>
        /// These are the source and target tables used by the Add, Change and Remove steps;
        /// SetTargetDataTable fills the target, and loading the source is left to subclasses.
        /// </summary>
        public DataTable sourceDataTable = null;
        public DataTable targetDataTable = null;
        public QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView availableThreadsCurrentGrid = null;
        public QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView.IInfoPanelView availableThreadsCurrentInformationPanel = null;
        public QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView currentOpenChart = null;

        /// <summary>
        /// Each manager instance creates its own logger and converter.
        /// </summary>
        public QuanoLix.easySuite.Controllers.Logger.ErrorLogger errorLogger = new QuanoLix.easySuite.Controllers.Logger.ErrorLogger();
        public QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions commonConvertFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions();

        /// <summary>
        /// These names are used as keys when looking tables up in a DataSet; the last four are
        /// mixed case, unlike the others.
        /// </summary>
        public string TABLENAME_MANUFACTURER = "MANUFACTURER";
        public string TABLENAME_BRAND = "BRAND";
        public string TABLENAME_THREAD = "THREAD";
        public string TABLENAME_THREADSET = "THREADSET";
        public string TABLENAME_THREADSETTHREAD = "THREADSETTHREAD";
        public string TABLENAME_COLUMN = "COLUMN";
        public string TABLENAME_CATEGORY = "CATEGORY";
        public string TABLENAME_CATEGORYITEM = "CATEGORYITEM";
        public string TABLENAME_INVENTORYTHREAD = "INVENTORYTHREAD";
        public string TABLENAME_FAVORITETHREAD = "FAVORITETHREAD";
        public string TABLENAME_DESIGNCHARTTHREAD = "DESIGNCHARTTHREAD";
        public string TABLENAME_MATCHINGTHREAD = "MATCHINGTHREAD";
        public string TABLENAME_THREADBRANDTYPE = "ThreadBrandType";
        public string TABLENAME_THREADBRANDWEIGHT = "ThreadBrandWeight";
        public string TABLENAME_THREADBRANDSPOOL = "ThreadBrandSpool";
        public string TABLENAME_COLORFAMILY = "ColorFamily";

        /// <summary>
        /// GetDataTable(chart, name, categoryID) maps these IDs to the Brands grid's type, weight
        /// and spool tables; for the other chart types it accepts only category 1.
        /// </summary>
        public int CATEGORYID_BRANDTYPE = 2;
        public int CATEGORYID_BRANDWEIGHT = 3;
        public int CATEGORYID_BRANDSPOOL = 4;

        public int unknownChartTypeID = (int)999;

        public bool hasChanges = false;

        /// <summary>
        /// Leaves every shared reference null.
        /// </summary>
        public IUnsavedDataManager()
        {
        }

        /// <summary>
        /// Each overload sets one more shared reference, in the order open-charts manager, status
        /// bar, grid, info panel; references not passed stay null.
        /// </summary>
        public IUnsavedDataManager(QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController.OpenChartsManager openchartsmanager)
        {
            openChartsManager = openchartsmanager;
        }

        
        public IUnsavedDataManager(QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController.OpenChartsManager openchartsmanager, 
            QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar)
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
        }

        public IUnsavedDataManager(QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController.OpenChartsManager openchartsmanager, 
            QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                   QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView availablethreadscurrentgrid)
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
        }

        public IUnsavedDataManager(QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController.OpenChartsManager openchartsmanager, 
            QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                   QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView availablethreadscurrentgrid, 
                                   QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView.IInfoPanelView availablethreadsinformationpanel)
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
            availableThreadsCurrentInformationPanel = availablethreadsinformationpanel;
        }

        /// <summary>
        /// The default update hooks do nothing and report success.
        /// AvailableThreadUnsavedDataManager overrides the parameterless form and calls the int
        /// form on the managers it creates.
        /// </summary>
        public virtual bool UpdateUnsavedDataInChart()
        {
            return true;
        }

        public virtual bool UpdateUnsavedDataInChart(int chartTypeID)
        {
            return true;
        }

        public virtual bool UpdateUnsavedDataInOpenCharts()
        {
            return true;
        }

        public virtual bool UpdateUnsavedDataInOpenCharts(int categoryID)
        {
            return true;
        }

        /// <summary>
        /// By default the target is returned unchanged and the source is ignored.
        /// </summary>
        public virtual DataTable UpdateUnsavedData(DataTable sourcedatatable, DataTable targetdatatable)
        {
            return targetdatatable;
        }

        /// <summary>
        /// Runs Add, Change and Remove in that order, so later steps see what earlier ones did to
        /// the target table. Every step runs, and true is returned when any of them synced rows.
        /// </summary>
        public virtual bool UpdateUnsavedData()
        {
            bool blnReturn = false;

            blnReturn = Add();
            blnReturn = Change() | blnReturn;
            blnReturn = Remove() | blnReturn;

            return blnReturn;
        }

        /// <summary>
        /// The source table is set before the target, and both before the update runs. Only the
        /// last step's result reaches the caller.
        /// </summary>
        public virtual bool UpdateUnsavedData(DataTable targetdatatable)
        {
            bool blnReturn = false;

            blnReturn = SetSourceDataTable();
            blnReturn = SetTargetDataTable(targetdatatable);
            blnReturn = UpdateUnsavedData();

            return blnReturn;
        }

        /// <summary>
        /// A chart counts as dirty if its own flag, its info panel's or its grid's is set. They are
        /// checked in that order, stopping at the first true. A null chart is reported clean, and a
        /// missing panel or grid is skipped.
        /// </summary>
        public bool IsChartDirty(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView chart)
        {
            bool isChartDirty = false;

            if (chart != null)
            {
                isChartDirty = chart.IsDirty;

                if (!isChartDirty)
                {
                    if (chart.currentInfoPanelView != null)
                    {
                        isChartDirty = chart.currentInfoPanelView.IsDirty;
                    }

                    if (!isChartDirty)
                    {
                        if (chart.currentDatagridView != null)
                        {
                            isChartDirty = chart.currentDatagridView.IsDirty;
                        }
                    }
                }
            }

            return isChartDirty;
        }

        /// <summary>
        /// This default leaves sourceDataTable untouched and reports success.
        /// </summary>
        public virtual bool SetSourceDataTable()
        {           
            return true;
        }

        /// <summary>
        /// Stores the given reference as is, null included, and always reports success.
        /// </summary>
        public virtual bool SetTargetDataTable(DataTable dataTable)
        {
            this.targetDataTable = dataTable;
            return true;
        }

        /// <summary>
        /// Returns the first chart of the given type in openedCharts order, skipping null entries.
        /// If two charts of one type are open, only the first is found. The result is null when no
        /// open-charts manager is set or no chart matches.
        /// </summary>
        public QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView GetOpenedChart(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes chartType)
        {
            QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView chart = null;

            if (openChartsManager != null)
            {
                foreach (QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView tempChart in openChartsManager.openedCharts) 
                {
                    if (tempChart != null)
                    {                
                        if (tempChart.currentChartType == chartType)
                        {
                            chart = tempChart;
                            break;
                        }
                    }
                }
            }

            return chart;
        }

        /// <summary>
        /// Decides where a table lives for each chart type and name. Parent-table pairs (Brands
        /// with MANUFACTURER, Threads or ThreadSets with BRAND, ThreadSetThreads with THREADSET)
        /// come from the info panel's parent table. Threads with CATEGORYITEM comes from the grid's
        /// color-family table. Other pairs go through the grid's DataSet lookup. A missing panel or
        /// grid yields null.
        /// </summary>
        public DataTable GetDataTable(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView chart, string tableName)
        {
            DataTable currentDataTable = null;

            if (chart != null)
            {
                if ((chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Brands && tableName == TABLENAME_MANUFACTURER)
                    || (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Threads && tableName == TABLENAME_BRAND)
                    || (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.ThreadSets && tableName == TABLENAME_BRAND)
                    || (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.ThreadSetThreads && tableName == TABLENAME_THREADSET))
                {
                    if (chart.currentInfoPanelView != null)
                    {
                        currentDataTable = chart.currentInfoPanelView.parentDataTable;
                    }
                }
                else if (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Threads && tableName == TABLENAME_CATEGORYITEM)
                {
                    if (chart.currentDatagridView != null)
                    {
                        currentDataTable = chart.currentDatagridView.dtColorFamily;
                    }
                }
                else if (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Brands && tableName == TABLENAME_CATEGORYITEM)
                {
                    if (chart.currentDatagridView != null)
                    {
                        currentDataTable = chart.currentDatagridView.dtThreadBrandType;
                    }
                    if (chart.currentDatagridView != null)
                    {
                        currentDataTable = chart.currentDatagridView.dtThreadBrandWeight;
                    }
                    if (chart.currentDatagridView != null)
                    {
                        currentDataTable = chart.currentDatagridView.dtThreadBrandSpool;
                    }
                }
                else if (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.MatchingThread && tableName == TABLENAME_THREAD)
                {
                    // On a MatchingThread chart, a request for THREAD is served from the
                    // MATCHINGTHREAD table in the grid's DataSet.
                    if (chart.currentDatagridView != null)
                    {
                        currentDataTable = GetDataTable(chart.currentDatagridView, TABLENAME_MATCHINGTHREAD);
                    }
                }
                else if (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.MatchingThread && tableName == TABLENAME_INVENTORYTHREAD)
                {
                    if (chart.currentDatagridView != null)
                    {
                        currentDataTable = GetDataTable(chart.currentDatagridView, TABLENAME_INVENTORYTHREAD);
                    }
                }
                else
                {
                    // Any other chart and name pair is looked up by name in the grid's DataSet.
                    if (chart.currentDatagridView != null)
                    {
                        currentDataTable = GetDataTable(chart.currentDatagridView, tableName);
                    }
                }
            }

            return currentDataTable;
        }

        /// <summary>
        /// Category-aware lookup. On the Brands chart, CATEGORYITEM with ID 2, 3 or 4 gives the
        /// grid's brand type, weight or spool table. On the five chart types listed below,
        /// CATEGORYITEM gives the grid DataSet's table only for ID 1. Any other combination returns
        /// null, for example Brands with ID 1 or Inventory with ID 2.
        /// </summary>
        public DataTable GetDataTable(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView chart, string tableName, int categoryID)
        {
            DataTable currentDataTable = null;

            if (chart != null)
            {
                if (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Brands && tableName == TABLENAME_CATEGORYITEM)
                {
                    if (categoryID == this.CATEGORYID_BRANDTYPE)
                    {
                        if (chart.currentDatagridView != null)
                        {
                            currentDataTable = chart.currentDatagridView.dtThreadBrandType;
                        }
                    }
                    else if (categoryID == this.CATEGORYID_BRANDWEIGHT)
                    {
                        if (chart.currentDatagridView != null)
                        {
                            currentDataTable = chart.currentDatagridView.dtThreadBrandWeight;
                        }
                    }
                    else if (categoryID == this.CATEGORYID_BRANDSPOOL)
                    {
                        if (chart.currentDatagridView != null)
                        {
                            currentDataTable = chart.currentDatagridView.dtThreadBrandSpool;
                        }
                    }
                }
                else if ((chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.DesignChart && tableName == TABLENAME_CATEGORYITEM)
                    || (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Favorites && tableName == TABLENAME_CATEGORYITEM)
                    || (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Inventory && tableName == TABLENAME_CATEGORYITEM)
                    || (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.MatchingThread && tableName == TABLENAME_CATEGORYITEM)
                    || (chart.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.ThreadSetThreads && tableName == TABLENAME_CATEGORYITEM))

                {
                    if (categoryID == 1)
                    {
                        if (chart.currentDatagridView != null)
                        {
                            currentDataTable = GetDataTable(chart.currentDatagridView, tableName);
                        }
                    }
                }
            }

            return currentDataTable;
        }

        /// <summary>
        /// If the grid's table belongs to a DataSet, the named table from that DataSet is returned,
        /// or null if it has none by that name. If the grid's table has no DataSet, the name is
        /// ignored and the table behind the grid's current view is returned instead.
        /// </summary>
        public DataTable GetDataTable(QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView dataGrid, string tableName)
        {
            DataTable retDataTable = null;

            if (dataGrid != null)
            {
                if (dataGrid.dataTable != null)
                {
                    if (dataGrid.dataTable.DataSet != null)
                    {
                        if (dataGrid.dataTable.DataSet.Tables.Count > 0)
                        {
                            if (dataGrid.dataTable.DataSet.Tables[tableName] != null)
                            {
                                retDataTable = dataGrid.dataTable.DataSet.Tables[tableName];
                            }
                        }
                    }
                    else
                    {
                        if (dataGrid.CurrentDataView != null)
                        {
                            if (dataGrid.CurrentDataView.Table != null)
                            {
                                retDataTable = dataGrid.CurrentDataView.Table;
                            }
                        }
                    }
                }
            }
            return retDataTable;
        }

        /// <summary>
        /// Uses the same DataSet lookup as the grid overload, but has no fallback: a panel table
        /// outside any DataSet gives null.
        /// </summary>
        public DataTable GetDataTable(QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView.IInfoPanelView informationPanel, string tableName)
        {
            DataTable retDataTable = null;

            if (informationPanel != null)
            {
                if (informationPanel.currentDataTable != null)
                {
                    if (informationPanel.currentDataTable.DataSet != null)
                    {
                        if (informationPanel.currentDataTable.DataSet.Tables.Count > 0)
                        {
                            if (informationPanel.currentDataTable.DataSet.Tables[tableName] != null)
                            {
                                retDataTable = informationPanel.currentDataTable.DataSet.Tables[tableName];
                            }
                        }
                    }
                }
            }

            return retDataTable;
        }

        /// <summary>
        /// An empty default for subclasses to override.
        /// </summary>
        public virtual void SetStatusBar() 
        { 
        }

        /// <summary>
        /// Converts the number through its decimal string. Enum.Parse accepts a numeric string and
        /// returns that value even if no ChartTypes member has it, and nothing here checks for
        /// that.
        /// </summary>
        public QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes GetChartType(int chartTypeID)
        {
            QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes currentChartType;

            currentChartType = (QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes)Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), 
                                                                                            chartTypeID.ToString());
            return currentChartType;
        }

        /// <summary>
        /// Converts the value to its name and parses that back to the same int. A value with no
        /// named member already prints as a number and parses the same way.
        /// </summary>
        public int GetChartTypeID(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes chartType)
        {
            int chartTypeID = (int)Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), chartType.ToString());
            return chartTypeID;
        }

        /// <summary>
        /// Add, Change and Remove each default to true, so a subclass that overrides none of them
        /// makes UpdateUnsavedData() return true.
        /// </summary>
        protected virtual bool Add()
        {
            bool blnReturn = true;
            return blnReturn;
        }

        protected virtual bool Change()
        {
            bool blnReturn = true;
            return blnReturn;
        }

        protected virtual bool Remove()
        {
            bool blnReturn = true;
            return blnReturn;
        }
    }       
}
