/*
 * Pushes pending edits from the open brand, thread, category item and inventory charts into the
 * design chart by running each chart type's unsaved data manager in turn. Every manager is given
 * the design chart's type id, so each one copies into the design chart's tables rather than its
 * own. The four managers run in the fixed order brands, threads, category items, inventory.
 */
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    public class DesignChartUnsavedDataManager:IUnsavedDataManager
    {
        private const string MODULENAME = "DesignChartUnsavedDataManager.cs";

        /// <summary>
        /// Stores the shared collaborators, which are passed on unchanged to each manager built in
        /// UpdateUnsavedDataInChart.
        /// </summary>
        public DesignChartUnsavedDataManager(OpenChartsManager openchartsmanager
            , QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar
            , IDatagridView availablethreadscurrentgrid
            , IInfoPanelView availablethreadsinformationpanel)
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
            availableThreadsCurrentInformationPanel = availablethreadsinformationpanel;
        }

        /// <summary>
        /// Method cobsolidates all the necesssary unsaved changes for the opened chart.
        /// </summary>
        /// <returns>True if changes are saved; otherwise, false.</returns>
        public override bool UpdateUnsavedDataInChart()
        {
            bool results = false;
            bool failed = false;
            IChartView currentChart = GetOpenedChart(IChartView.ChartTypes.DesignChart);
            // This id is the target handed to every manager below. A source chart that is not open
            // is skipped and does not affect the result.
            int chartypeid = GetChartTypeID(IChartView.ChartTypes.DesignChart);

            IChartView brandChart = GetOpenedChart(IChartView.ChartTypes.Brands);

            if (brandChart != null)
            {
                BrandUnsavedDataManager threadbranddatamanager = new BrandUnsavedDataManager(openChartsManager
                     , suiteStatusBar
                     , availableThreadsCurrentGrid
                     , availableThreadsCurrentInformationPanel);
                // results is true only when every manager that ran updated the design chart. If
                // none of these charts is open, it stays false.
                results = threadbranddatamanager.UpdateUnsavedDataInChart(chartypeid);
                failed |= !results;
            }

            IChartView threadsChart = GetOpenedChart(IChartView.ChartTypes.Threads);

            if (threadsChart != null)
            {
                ThreadUnsavedDataManager threaddatamanager = new ThreadUnsavedDataManager(openChartsManager
                     , suiteStatusBar
                     , availableThreadsCurrentGrid
                     , availableThreadsCurrentInformationPanel);
                results = threaddatamanager.UpdateUnsavedDataInChart(chartypeid);
                failed |= !results;
            }

            IChartView categoryitemsChart = GetOpenedChart(IChartView.ChartTypes.CategoryItems);

            if (categoryitemsChart != null)
            {
                // The category item manager returns without copying when the category items chart has no
                // pending edits.
                CategoryItemUnsavedDataManager categoryitemsmanager = new CategoryItemUnsavedDataManager(openChartsManager
                     , suiteStatusBar
                     , availableThreadsCurrentGrid);
                results = categoryitemsmanager.UpdateUnsavedDataInChart(chartypeid);
                failed |= !results;
            }

            IChartView inventoryChart = GetOpenedChart(IChartView.ChartTypes.Inventory);

            if (inventoryChart != null)
            {
                InventoryUnsavedDataManager inventorymanager = new InventoryUnsavedDataManager(openChartsManager
                     , suiteStatusBar
                     , availableThreadsCurrentGrid
                     , availableThreadsCurrentInformationPanel);
                results = inventorymanager.UpdateUnsavedDataInChart(chartypeid);
                failed |= !results;
            }

            // Example: brands true, threads false and inventory true leave results true but failed
            // true, so the method returns false. With only the category items chart open and no
            // pending edits in it, the method returns true.
            return results && !failed;
        }
    }
}
