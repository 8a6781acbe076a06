/*
 * Sets up the thread-set chart's info panel and grid from the toolbar height, status bar, MDI
 * parent and module that the constructor keeps in inherited fields. SetInfoPanelView passes the
 * current grid reference to the new panel, and SetGrid reads the current panel to stack the grid
 * below it. Whichever is built second therefore sees the first, and a panel built before any grid
 * receives the grid reference held at that moment.
 */
using System;
using System.Windows.Forms;


using QuanoLix.easySuite;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController
{
    public class ThreadSetChartController : IChartController
    {
        private const string MODULENAME = "ThreadSetChartController.cs";

        public ThreadSetChartController(
            int paneltoolbarheight,
            SuiteStatusBar suitestatusbar,
            Form mdiparent,
            easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;

            mdiParent = mdiparent;
            currentModule = currentmodule;

            // Stores the numeric value of ChartTypes.ThreadSets, obtained by parsing the member's
            // own name.
            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.ThreadSets.ToString());
        }

        public override IInfoPanelView SetInfoPanelView(int width)
        {
            currentInfoPanelView = new ThreadSetInfoPanelView(
                                        suiteStatusBar,
                                        currentDatagridView,
                                        currentModule,
                                        parentToolBarPanel);
            currentInfoPanelView.mdiParent = mdiParent;
            currentInfoPanelView.InitializePanel(panelToolBarHeight);

            int locationtop = 0;

            // The panel is sized to the given width, with 0 passed as its top location.
            currentInfoPanelView.ResizePanel(width, locationtop);

            return currentInfoPanelView;
        }

        public override IDatagridView SetGrid(int chartIndex)
        {
            SystemUserDAO.ThreadSets systemUserThreadSet = new SystemUserDAO.ThreadSets();


            currentDatagridView = new ThreadSetDatagridView(
                systemUserThreadSet.TABLE_NAME,
                suiteStatusBar,
                currentModule);

            // Format "g" turns the current Mode into its member name, or into digits if the value
            // has no name.
            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            // Load uses the caller's chart index and runs before Top and Left are set.
            currentDatagridView.Load(chartIndex);

            if (currentInfoPanelView != null)
            {
                currentDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            currentDatagridView.Left = 0;

            systemUserThreadSet = null;

            return currentDatagridView;
        }

}
}
