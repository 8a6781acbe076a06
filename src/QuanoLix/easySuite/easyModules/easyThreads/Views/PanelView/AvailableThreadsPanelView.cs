using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.PanelController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView
{
    /// <summary>
    /// The Available Threads panel on the left of the suite: the threads of the brand chosen in
    /// its combo box, with a find box, and buttons (and dragging) that add the selected thread, or
    /// it as a match, to the current chart.
    /// </summary>
    public class AvailableThreadsPanelView : IPanelView
    {
        #region Constants
        private const string MODULENAME = "AvailableThreadsPanelView.cs";
        #endregion

        #region Constructors
        public AvailableThreadsPanelView(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
            : base(suitestatusbar, mdiparent, currentmodule, parenttoolbarpanel)
        {
            // The edit menu finds the panel by this name (EditMenu.getAvailableThreadsPanel).
            this.Name = "IPanel";
            panelController = new AvailableThreadsPanelController(suitestatusbar, mdiparent, currentmodule, parenttoolbarpanel);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The grid of threads; the info panel's brand choice filters it.
        /// </summary>
        public override bool setGrid()
        {
            bool success = false;

            Threads threads = new Threads();
            currentDatagridView = new AvailableThreadsDatagridView(threads.TABLE_NAME, suiteStatusBar, currentModule);
            threads = null;

            if (currentDatagridView != null)
            {
                currentDatagridView.mdiParent = mdiParent;
                currentDatagridView.Load();
                Controls.Add(currentDatagridView);
                if (panelController != null)
                {
                    panelController.currentDatagridView = currentDatagridView;
                }
                success = true;
            }

            return success;
        }

        /// <summary>
        /// The brand chooser, find box and add buttons above the grid; choosing the brand applies
        /// the saved default brand.
        /// </summary>
        public override bool setInfoPanelView()
        {
            bool success = false;

            currentInfoPanelView = new AvailableThreadsInfoPanelView(currentDatagridView, suiteStatusBar, currentModule);
            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.mdiParent = mdiParent;
                currentInfoPanelView.Width = ClientSize.Width;
                currentInfoPanelView.InitializePanel(0);
                Controls.Add(currentInfoPanelView);
                currentInfoPanelView.BringToFront();
                if (panelController != null)
                {
                    panelController.currentInfoPanelView = currentInfoPanelView;
                }
                success = true;
            }

            return success;
        }
        #endregion
    }
}
