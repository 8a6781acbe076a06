/*
 * Holds the views, status bar, toolbar panel and module that a panel works with. When a chart
 * becomes active, it hands that chart's grid or links view to the tree view and asks the module to
 * make the chart's MDI child current by its chart index. The constructor assigns nothing, so
 * callers fill the public fields first. Both Set methods do nothing until currentTreeViewView is
 * assigned. They also do nothing when the tree view already holds the same object, so activating
 * the same chart again skips the module call.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.PanelController
{
    /// <summary>
    /// Shared base for the panel controllers: keeps the panel's tree view pointed at the grid or
    /// the links view of the chart in front.
    /// </summary>
    public class IPanelController
    {
        private const string MODULENAME = "IPanel.cs";

        public ErrorLogger errorLogger = new ErrorLogger();

        #region View Members
        public IInfoPanelView currentInfoPanelView;
        public SuiteStatusBar suiteStatusBar;
        public Panel parentToolBarPanel;
        public IDatagridView currentGrid = null;
        public ITreeViewView currentTreeViewView;
        #endregion

        #region Model Members
        public easyModule currentModule;
        public Form mdiParent;
        #endregion

        public IPanelController()
        {
        }

        public virtual void SetCurrentChartsDataGrid(IChartView currentchart)
        {
            if ((currentchart != null) && (currentTreeViewView != null))
            {
                if (currentTreeViewView.currentChartsDataGrid != currentchart.currentGrid)
                {
                    currentTreeViewView.currentChartsDataGrid = currentchart.currentGrid;
                    if (currentModule != null)
                    {
                        // currentModule is optional here: without it the tree view still switches
                        // to the new grid, but no MDI child is made current.
                        currentModule.SetCurrentMdiChild(currentchart.currentChartIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Works like SetCurrentChartsDataGrid but tracks the links view. Each method compares and
        /// updates only its own target, so switching the grid leaves the links view on the tree
        /// view unchanged, and the other way round.
        /// </summary>
        public virtual void SetCurrentChartsLinksView(IChartView currentchart)
        {
            if ((currentchart != null) && (currentTreeViewView != null))
            {
                if (currentTreeViewView.currentChartsLinksView != currentchart.currentLinksView)
                {
                    currentTreeViewView.currentChartsLinksView = currentchart.currentLinksView;
                    if (currentModule != null)
                    {
                        currentModule.SetCurrentMdiChild(currentchart.currentChartIndex);
                    }
                }
            }
        }
    }
}
