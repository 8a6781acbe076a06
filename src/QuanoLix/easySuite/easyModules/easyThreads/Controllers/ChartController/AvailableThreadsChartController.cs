using System;
using System.Windows.Forms;


using QuanoLix.easySuite;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController
{
    /// <summary>
    /// Controller for the available threads list: the grid of one brand's threads with the brand
    /// chooser and the buttons that add a thread, or a match, to the current chart.
    /// </summary>
    public class AvailableThreadsChartController : IChartController
    {
        private const string MODULENAME = "AvailableThreadsChartController.cs";

        public AvailableThreadsChartController()
        {
            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.AvailableThreads.ToString());
            currentChartType = ChartTypes.AvailableThreads;
        }

        /// <summary>
        /// The threads are read by the grid itself, so there is nothing to read beforehand.
        /// </summary>
        public override bool SetInfoData()
        {
            return true;
        }

        public override IInfoPanelView SetInfoPanelView(int width)
        {
            currentInfoPanelView = new AvailableThreadsInfoPanelView(
                                        currentDatagridView,
                                        suiteStatusBar,
                                        currentModule);
            currentInfoPanelView.mdiParent = mdiParent;
            currentInfoPanelView.InitializePanel(panelToolBarHeight);
            currentInfoPanelView.ResizePanel(width, 0);

            return currentInfoPanelView;
        }

        /// <summary>
        /// The grid is built first, so the info panel's brand chooser can filter it.
        /// </summary>
        public override IDatagridView SetGrid(int width, int height, int top)
        {
            SystemUserDAO.Threads systemUserThread = new SystemUserDAO.Threads();

            currentDatagridView = new AvailableThreadsDatagridView(
                                            systemUserThread.TABLE_NAME,
                                            suiteStatusBar,
                                            currentModule);
            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            currentDatagridView.Load();
            currentDatagridView.resizeGrid(width, height, top);

            systemUserThread = null;

            return currentDatagridView;
        }

        /// <summary>
        /// Rows are identified by their thread id.
        /// </summary>
        public override string GetRowIDColumnName()
        {
            SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
            string rowIDColumnName = threads.FIELD_THREADID;
            threads = null;

            return rowIDColumnName;
        }
    }
}
