/*
 * Pushes unsaved changes from the available-threads view into whichever brand, thread,
 * category-item and inventory screens are currently open. For each screen found among the open
 * charts, it builds that screen's own unsaved-data manager from the shared open-charts manager,
 * status bar, grid and info panel. It then calls that manager's update with the AvailableThreads
 * chart type ID. The results are combined into one success flag.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// Fans one update out to other managers and does not sync any tables itself.
    /// </summary>
    public class AvailableThreadUnsavedDataManager: IUnsavedDataManager
    {
        private const string MODULENAME = "AvailableThreadUnsavedDataManager.cs";

        /// <summary>
        /// The base parameterless constructor runs first and leaves every shared reference null, so
        /// all four are assigned here for the sub-managers to reuse.
        /// </summary>
        public AvailableThreadUnsavedDataManager(QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController.OpenChartsManager openchartsmanager, 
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
        /// The four screens are checked and updated independently, in the order brands, threads,
        /// category items, inventory; a failed update does not stop the later ones.
        /// </summary>
        public override bool UpdateUnsavedDataInChart()
        {
            bool isSuccessful = false;
            bool anyFailed = false;
            // This same AvailableThreads type ID is handed to every sub-manager's update call.
            int chartTypeID = GetChartTypeID(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.AvailableThreads);

            // Brand chart
            QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView brandChart = GetOpenedChart(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Brands);
            if (brandChart != null)
            {
                BrandUnsavedDataManager unsavedBrandManager = new BrandUnsavedDataManager(this.openChartsManager, this.suiteStatusBar,
                                                                    this.availableThreadsCurrentGrid, this.availableThreadsCurrentInformationPanel);
                isSuccessful = unsavedBrandManager.UpdateUnsavedDataInChart(chartTypeID);
                // isSuccessful is overwritten by each later screen, so anyFailed keeps earlier
                // failures: if brands fails and threads succeeds, isSuccessful ends true but
                // anyFailed is true, and false is returned.
                anyFailed |= !isSuccessful;
            }

            // Thread chart
            QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView threadChart = GetOpenedChart(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Threads);
            if (threadChart != null)
            {
                ThreadUnsavedDataManager unsavedThreadManager = new ThreadUnsavedDataManager(this.openChartsManager, this.suiteStatusBar,
                                                                    this.availableThreadsCurrentGrid, this.availableThreadsCurrentInformationPanel);
                isSuccessful = unsavedThreadManager.UpdateUnsavedDataInChart(chartTypeID);
                anyFailed |= !isSuccessful;
            }

            // Category item chart
            QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView categoryItemChart = GetOpenedChart(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.CategoryItems);
            if (categoryItemChart != null)
            {
                // Unlike the other three, the category-item manager is built without the info
                // panel.
                CategoryItemUnsavedDataManager unsavedCategoryItemManager = new CategoryItemUnsavedDataManager(this.openChartsManager, this.suiteStatusBar,
                                                                                this.availableThreadsCurrentGrid);
                isSuccessful = unsavedCategoryItemManager.UpdateUnsavedDataInChart(chartTypeID);
                anyFailed |= !isSuccessful;
            }

            // Inventory chart
            QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView inventoryChart = GetOpenedChart(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Inventory);
            if (inventoryChart != null)
            {
                InventoryUnsavedDataManager unsavedInventoryManager = new InventoryUnsavedDataManager(this.openChartsManager, this.suiteStatusBar,
                                                                                this.availableThreadsCurrentGrid, this.availableThreadsCurrentInformationPanel);
                isSuccessful = unsavedInventoryManager.UpdateUnsavedDataInChart(chartTypeID);
                anyFailed |= !isSuccessful;
            }

            // The result is successful only if every open screen's update succeeded.
            // With none of the four screens open, false is returned.
            return isSuccessful && !anyFailed;
        }
    }
}
