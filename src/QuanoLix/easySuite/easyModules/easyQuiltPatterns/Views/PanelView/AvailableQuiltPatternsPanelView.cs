using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.PanelController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.TreeViewView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.PanelView
{
    /// <summary>
    /// The options panel of the module, at the left of the main window: an info panel with the
    /// category buttons over the tree of the available quilt patterns. Its panel controller keeps
    /// the tree pointed at the grid and links view of the chart in front.
    /// </summary>
    public class AvailableQuiltPatternsPanelView : System.Windows.Forms.Panel
    {
        private const string MODULENAME = "AvailableQuiltPatternsPanelView.cs";

        public ErrorLogger errorLogger = new ErrorLogger();
        public AvailableQuiltPatternsPanelController panelController;
        public ITreeViewView currentTreeViewView;
        public IInfoPanelView currentInfoPanelView;
        public IDatagridView currentGrid;
        public SuiteStatusBar suiteStatusBar;
        public Form mdiParent;
        public easyModule currentModule;
        public Panel parentToolBarPanel;

        public AvailableQuiltPatternsPanelView(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;

            panelController = new AvailableQuiltPatternsPanelController(suitestatusbar, mdiparent, currentmodule, parenttoolbarpanel);

            QuiltPatterns quiltPatterns = new QuiltPatterns();
            QuiltPatternTreeViewController treeViewController = new QuiltPatternTreeViewController(quiltPatterns.TABLE_NAME, suitestatusbar, currentmodule, mdiparent);
            quiltPatterns = null;

            currentTreeViewView = new ITreeViewView(treeViewController, suitestatusbar, currentmodule, mdiparent);
            currentInfoPanelView = new AvailableQuiltPatternsInfoPanelView(suitestatusbar, currentTreeViewView, mdiparent, currentmodule);

            panelController.currentTreeViewView = currentTreeViewView;
            panelController.currentInfoPanelView = currentInfoPanelView;
            panelController.currentGrid = currentGrid;

            this.Name = "IPanel";
            this.Controls.Add(currentTreeViewView);
            this.Controls.Add(currentInfoPanelView);
            this.Resize += new EventHandler(this.panel_Resize);
            currentTreeViewView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
        }

        /// <summary>
        /// Sizes the panel to its host, fills the tree and lays the two views out.
        /// </summary>
        public void LoadPanel(int width, int height)
        {
            this.Location = new Point(0, (parentToolBarPanel != null) ? parentToolBarPanel.Height : 0);
            this.Size = new Size(width, height);

            currentInfoPanelView.InitializePanel(0);
            currentTreeViewView.Reload();
            panel_Resize(this, EventArgs.Empty);
        }

        public void panel_Resize(object sender, EventArgs e)
        {
            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.ResizePanel(this.ClientSize.Width, 0);
            }

            if (currentTreeViewView != null)
            {
                int top = (currentInfoPanelView != null) ? currentInfoPanelView.Bottom : 0;
                currentTreeViewView.Location = new Point(0, top);
                currentTreeViewView.Size = new Size(this.ClientSize.Width, Math.Max(this.ClientSize.Height - top, 0));
            }
        }

        /// <summary>
        /// The category buttons follow the node selected.
        /// </summary>
        public void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.EnableEditButtons();
            }
        }

        /// <summary>
        /// Points the tree at the grid of the chart now in front.
        /// </summary>
        public void SetCurrentChartsDataGrid(IChartView currentchart)
        {
            if (panelController != null)
            {
                panelController.SetCurrentChartsDataGrid(currentchart);
            }
        }

        /// <summary>
        /// Points the tree at the links view of the chart now in front.
        /// </summary>
        public void SetCurrentChartsLinksView(IChartView currentchart)
        {
            if (panelController != null)
            {
                panelController.SetCurrentChartsLinksView(currentchart);
            }
        }
    }
}
