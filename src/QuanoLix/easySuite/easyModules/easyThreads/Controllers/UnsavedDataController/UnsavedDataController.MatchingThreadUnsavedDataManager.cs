/*
 * Runs the managers of the open Brands, Threads, CategoryItems and Inventory charts for the
 * MatchingThread chart. For each of those charts found open, it builds that chart's manager with
 * this object's collaborators and calls its per-id update with the MatchingThread chart type id.
 * Each result is folded into allUpdated, and the outcome depends on both that value and on whether
 * any of the four charts is open.
 */
using System.Threading;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// Only the parameterless UpdateUnsavedDataInChart is defined here; every other member comes
    /// from the base class.
    /// </summary>
    public class MatchingThreadUnsavedDataManager : IUnsavedDataManager
    {
        private const string MODULENAME = "MatchingThreadUnsavedDataManager.cs";
        #region Constructor
        /// <summary>
        /// availableThreadsCurrentInformationPanel is not assigned by this constructor, so the
        /// Brand, Thread and Inventory managers receive whatever that base field holds.
        /// </summary>
        public MatchingThreadUnsavedDataManager(OpenChartsManager openchartsmanager, SuiteStatusBar suitestatusbar, IDatagridView availablethreadscurrentgrid)
        {
            this.openChartsManager = openchartsmanager;
            this.suiteStatusBar = suitestatusbar;
            this.availableThreadsCurrentGrid = availablethreadscurrentgrid;
        }
        #endregion Constructor
        #region recursive public method
        /// <summary>
        /// Update the other opened charts with the unsaved data of the IChartView.ChartTypes.MatchingThread chart. 
        /// </summary>
        /// <returns>bool</returns>
        public override bool UpdateUnsavedDataInChart()
        {
            bool isSuccess = false;
            // Starting at true lets the &= chain turn false only when a called manager returns
            // false.
            bool allUpdated = true;
            IChartView availableMatchingThreadChartView = GetOpenedChart(IChartView.ChartTypes.MatchingThread);
            int currentChartTypeID = GetChartTypeID(IChartView.ChartTypes.MatchingThread);
            IChartView brandChartView = GetOpenedChart(IChartView.ChartTypes.Brands);
            if (brandChartView != null)
            {
                BrandUnsavedDataManager brandchartunsaveddatamanager = new BrandUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                allUpdated &= brandchartunsaveddatamanager.UpdateUnsavedDataInChart(currentChartTypeID);
            }
            IChartView threadChartView = GetOpenedChart(IChartView.ChartTypes.Threads);
            if (threadChartView != null)
            {
                ThreadUnsavedDataManager threadchartunsaveddatamanager = new ThreadUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                allUpdated &= threadchartunsaveddatamanager.UpdateUnsavedDataInChart(currentChartTypeID);
            }
            IChartView categoryItemChartView = GetOpenedChart(IChartView.ChartTypes.CategoryItems);
            if (categoryItemChartView != null)
            {
                CategoryItemUnsavedDataManager categoryitemchartunsaveddatamanager = new CategoryItemUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid);
                allUpdated &= categoryitemchartunsaveddatamanager.UpdateUnsavedDataInChart(currentChartTypeID);
            }
            IChartView inventoryThreadChartView = GetOpenedChart(IChartView.ChartTypes.Inventory);
            if (inventoryThreadChartView != null)
            {
                InventoryUnsavedDataManager inventorychartunsaveddatamanager = new InventoryUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                // Each open chart's result is combined. The result returned is true only when every
                // open chart was updated, or false when none of the four is open.
                allUpdated &= inventorychartunsaveddatamanager.UpdateUnsavedDataInChart(currentChartTypeID);
            }
            // For example, with Brands open and returning true, Threads open and returning false,
            // and the others closed, allUpdated becomes false and so does the result.
            isSuccess = allUpdated && (brandChartView != null || threadChartView != null || categoryItemChartView != null || inventoryThreadChartView != null);
            return isSuccess;
        }
        #endregion recursive public method
    }
}
