/*
 * Sets up the thread chart, which has a main thread grid, a second variegated-thread grid and an
 * info panel. The constructor stores the shared toolbar height, status bar, MDI parent and module.
 * SetInfoPanelView, SetGrid and SetChildGrid each build their view into an inherited field. The
 * info panel receives the main grid reference that exists when it is built, and each grid is
 * placed under the panel only if the panel already exists.
 */
using System;
using System.Windows.Forms;


using QuanoLix.easySuite;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController
{
    public class ThreadChartController : IChartController
    {
        private const string MODULENAME = "ThreadChartController.cs";

        public ThreadChartController(
            int paneltoolbarheight,
            SuiteStatusBar suitestatusbar,
            Form mdiparent,
            easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;

            suiteStatusBar = suitestatusbar;

            mdiParent = mdiparent;

            currentModule = currentmodule;

            // Stores the numeric value of ChartTypes.Threads, obtained by parsing the member's own
            // name.
            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Threads.ToString());
        }

        public override IInfoPanelView SetInfoPanelView(int width)
        {
            currentInfoPanelView = new ThreadInfoPanelView(
                                        suiteStatusBar,
                                        currentDatagridView,
                                        currentModule,
                                        parentToolBarPanel);
            currentInfoPanelView.mdiParent = mdiParent;
            currentInfoPanelView.InitializePanel(panelToolBarHeight);

            int locationtop = 0;

            currentInfoPanelView.ResizePanel(width, locationtop);

            return currentInfoPanelView;
        }

        public override IDatagridView SetGrid(int chartIndex)
        {
            SystemUserDAO.Threads systemUserThread = new SystemUserDAO.Threads();
            
            currentDatagridView = new ThreadDatagridView(
                                            systemUserThread.TABLE_NAME,
                                            suiteStatusBar,
                                            currentModule);
            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            // The caller's chart index is passed to Load here, while the child grid below loads
            // without one.
            currentDatagridView.Load(chartIndex);

            if (currentInfoPanelView != null)
            {
                currentDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            currentDatagridView.Left = 0;

            // The data access object served only to supply TABLE_NAME.
            systemUserThread = null;

            return currentDatagridView;
        }

        public override IDatagridView SetChildGrid(int chartIndex)
        {
            SystemUserDAO.Variegateds systemUsers = new SystemUserDAO.Variegateds();

            // Built the same way as the main grid but from the variegated table; the chartIndex
            // parameter is not used in this method.
            currentChildDatagridView = new VariegatedThreadDatagridView(
                                            systemUsers.TABLE_NAME,
                                            suiteStatusBar,
                                            currentModule);
            currentChildDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentChildDatagridView.mdiParent = mdiParent;
            currentChildDatagridView.Load();

            if (currentInfoPanelView != null)
            {
                // Receives the same Top and Left as the main grid, so both sit in one spot beneath
                // the panel; the child starts hidden, leaving the main grid on view.
                currentChildDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            currentChildDatagridView.Left = 0;
            currentChildDatagridView.Visible = false;

            return currentChildDatagridView;
        }



}          
}
