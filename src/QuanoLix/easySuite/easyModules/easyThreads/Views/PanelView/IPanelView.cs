using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.PanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView
{
    /// <summary>
    /// Base of a panel docked in the suite's options panel: an info panel above a grid, laid out
    /// again whenever the options panel is resized. Derived panels build their own info panel and
    /// grid in setGrid and setInfoPanelView.
    /// </summary>
    public class IPanelView : Panel
    {
        #region Constants
        private const string MODULENAME = "IPanelView.cs";
        #endregion

        #region Variables
        public ErrorLogger errorLogger = new ErrorLogger();

        public SuiteStatusBar suiteStatusBar;
        public Form mdiParent;
        public easyModule currentModule;
        public Panel parentToolBarPanel;
        public int parentToolBarPanelHeight;

        public IPanelController panelController;
        public IInfoPanelView currentInfoPanelView;
        public IDatagridView currentDatagridView;
        #endregion

        #region Constructors
        public IPanelView()
        {
            InitializeComponent();
        }

        public IPanelView(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            InitializeComponent();

            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
        }
        #endregion

        #region Component Designer generated code
        public void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // IPanelView
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "IPanelView";
            this.Size = new System.Drawing.Size(200, 400);
            this.Resize += new System.EventHandler(this.Panel_Resize);
            this.Enter += new System.EventHandler(this.Panel_Activated);
            this.ResumeLayout(false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Places the panel under the suite's toolbar, fills the options panel with it and builds
        /// its grid and info panel.
        /// </summary>
        public virtual bool LoadPanel(int optionsPanelWidth, int height, int paneltoolbarheight, Panel parenttoolbarpanel)
        {
            bool success = false;

            parentToolBarPanelHeight = paneltoolbarheight;
            parentToolBarPanel = parenttoolbarpanel;

            if (optionsPanelWidth <= 0)
            {
                optionsPanelWidth = 100;
            }

            Location = new Point(0, paneltoolbarheight);
            Size = new Size(optionsPanelWidth, Math.Max(0, height - paneltoolbarheight));

            success = setGrid();
            if (success)
            {
                success = setInfoPanelView();
            }

            if (success)
            {
                Panel_Resize(this, EventArgs.Empty);
            }

            Visible = true;
            return success;
        }

        public virtual bool setGrid()
        {
            return true;
        }

        public virtual bool setInfoPanelView()
        {
            return true;
        }

        /// <summary>
        /// The info panel takes the top, the grid the rest of the panel.
        /// </summary>
        public virtual void Panel_Resize(object sender, EventArgs e)
        {
            try
            {
                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.ResizePanel(ClientSize.Width, 0);
                }

                if (currentDatagridView != null)
                {
                    int top = 0;
                    if (currentInfoPanelView != null)
                    {
                        top = currentInfoPanelView.Top + currentInfoPanelView.Height;
                    }
                    currentDatagridView.resizeGrid(ClientSize.Width, ClientSize.Height, top);
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Panel_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Brings the panel's buttons and the status bar up to date when the user moves into it.
        /// </summary>
        public virtual void Panel_Activated(object sender, EventArgs e)
        {
            try
            {
                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.EnableButtons();
                    currentInfoPanelView.SetStatusBar();
                }

                if (currentDatagridView != null)
                {
                    currentDatagridView.SetStatusBar();
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Panel_Activated()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Makes the chart's grid the one the panel's rows are added to.
        /// </summary>
        public virtual void SetCurrentChartsDataGrid(IChartView currentchart)
        {
            if (panelController != null)
            {
                panelController.currentDatagridView = currentDatagridView;
                panelController.SetCurrentChartsDataGrid(currentchart);
            }

            if (currentInfoPanelView != null && currentchart != null)
            {
                currentInfoPanelView.currentChartsDatagridView = currentchart.currentDatagridView;
            }
        }
        #endregion
    }
}
