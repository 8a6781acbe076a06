/*
 * Shows a panel of available embroidery designs: a tree view built from the category and
 * chart-type tables passed in, with an info panel added after it. LoadPanel sizes the panel and
 * asks an AvailableDesignsPanelController for data. It then builds the tree view and then the info
 * panel, because the info panel is constructed with the tree view. Panel_Resize keeps the panel
 * below the toolbar panel and fits both children to it. Closing is overridden to do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.PanelView
{
    public class AvailableDesignsPanelView : IPanelView
    {
        #region Constants
        private const string MODULENAME = "AvailableDesignsPanelView.cs";
        #endregion
        #region Instance Constructors
        /// <summary>
        /// Takes the toolbar height as a number rather than the toolbar panel, so
        /// parentToolBarPanel stays null and Panel_Resize skips its Top alignment. The category and
        /// chart-type tables also stay null for the tree view.
        /// </summary>
        public AvailableDesignsPanelView(int parentToolBarPanelheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.parentToolBarPanelHeight = parentToolBarPanelheight;
            this.currentDataTable = currentdatatable;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            // The base parameterless constructor has already created an IPanelController; this one
            // replaces it.
            this.panelController = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController.AvailableDesignsPanelController(parentToolBarPanelheight, currentdatatable, suitestatusbar, mdiparent, currentmodule);
        }

        public AvailableDesignsPanelView(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel, DataTable categoriesdatatable, DataTable charttypesdatatable)
        {
            InitializeComponent();

            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.parentToolBarPanel = parenttoolbarpanel;
            this.categoriesDataTable = categoriesdatatable;
            this.chartTypesDataTable = charttypesdatatable;
            this.panelController = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController.AvailableDesignsPanelController(suitestatusbar, mdiparent, currentmodule, parenttoolbarpanel);
        }
        #endregion

        #region Instance Methods
        /// <summary>
        /// Replaces the base Panel_Load without calling it, so no print handler is attached to
        /// printDocument here; LoadPanel sets WindowName instead.
        /// </summary>
        public override void Panel_Load(object sender, EventArgs e)
        {
            try
            {
                this.currentPanelType = IPanelView.PanelTypes.AvailableDesigns;
            }
            catch (Exception p_ex)
            {
                errorLogger.LogError(MODULENAME, "Panel_Load()", p_ex.Message, p_ex.StackTrace, p_ex);
            }
        }

        public override void Panel_Resize(object sender, EventArgs e)
        {
            try
            {
                if (parentToolBarPanel != null)
                {
                    // Keeps the panel 2 pixels below the toolbar panel's current height: a
                    // 40-pixel toolbar gives Top 42. The comparison avoids reassigning Top when it
                    // already matches.
                    if (Top != parentToolBarPanel.Height + 2)
                        Top = parentToolBarPanel.Height + 2;
                }

                // Setting Width here raises Resize again, and that second pass finds the width at
                // 25 and carries on.
                if (this.Width < 25)
                {
                    this.Width = 25;
                }

                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.ResizePanel(Width, 0);
                }

                if (currentTreeViewView != null)
                {
                    if (suiteStatusBar != null)
                    {
                        if (currentInfoPanelView != null)
                        {
                            // Runs only when the tree view, the status bar and the info panel all
                            // exist. The height passed is the panel height less the status bar
                            // plus 2, for example 500 - 22 + 2 = 480, and the third argument is
                            // the info panel's bottom edge.
                            currentTreeViewView.resizeTreeViewView(Width, Height - suiteStatusBar.Height + 2, currentInfoPanelView.Top + currentInfoPanelView.Height);
                        }
                    }
                }
            }
            catch (Exception p_ex)
            {
                errorLogger.LogError(MODULENAME, "Panel_Resize()", p_ex.Message, p_ex.StackTrace, p_ex);
            }
        }

        /// <summary>
        /// Left empty, so the base save prompt never runs for this panel and closing is never
        /// cancelled here.
        /// </summary>
        public override void Panel_Closing(object sender, CancelEventArgs e)
        {

        }

        public override bool LoadPanel(int optionsPanelWidth, int height, int top)
        {
            bool p_returnflag = false;

            if (panelController != null)
            {
                panelController.WindowName = this.Text;
            }

            // A zero or negative width falls back to 100 pixels; height and top are used as given.
            if (optionsPanelWidth <= 0)
            {
                optionsPanelWidth = 100;
            }

            Location = new Point(2, top);
            Size = new Size(optionsPanelWidth, height);

            this.currentPanelType = PanelTypes.AvailableDesigns;
            if (panelController != null)
            {
                // Each step runs only if the one before returned true. A failed data load leaves
                // both child views unbuilt, yet the panel is still made visible below.
                p_returnflag = panelController.setData();
            }

            if (p_returnflag)
            {
                p_returnflag = setTreeViewView();
                if (p_returnflag)
                {
                    p_returnflag = setInfoPanelView();
                }
            }

            if (p_returnflag)
            {
                // The resize handler fits the tree view only once the info panel exists, so it is
                // run by hand now that both children are built.
                Panel_Resize(new object(), new System.EventArgs());
                if (currentTreeViewView != null)
                {
                    if (suiteStatusBar != null)
                    {
                        if (currentInfoPanelView != null)
                        {
                            // Uses 30 pixels less height than Panel_Resize does, for example 500 -
                            // 22 + 2 - 30 = 450. This lasts until the next Resize event recomputes
                            // it.
                            currentTreeViewView.resizeTreeViewView(Width, Height - suiteStatusBar.Height + 2-30, currentInfoPanelView.Top + currentInfoPanelView.Height);
                        }
                    }
                    currentTreeViewView.SetCurrentRow(0);
                }
            }

            Visible = true;
            Refresh();
            return p_returnflag;
        }
        public override bool setInfoPanelView()
        {
            bool p_returnflag = false;

            // Both sizing calls are made with 0 before the panel is added to Controls;
            // Panel_Resize later passes the full panel width.
            currentInfoPanelView = new AvailableDesignsInfoPanelView(currentTreeViewView, suiteStatusBar, currentModule, mdiParent);
            if (currentInfoPanelView != null)
            {
                currentInfoPanelView.InitializePanel(0);
                currentInfoPanelView.ResizePanel(0);
                Controls.Add(currentInfoPanelView);
                p_returnflag = true;
            }
            this.Refresh();
            return p_returnflag;
        }

        public override bool setTreeViewView()
        {
            bool p_returnflag = false;

            currentTreeViewView = new EmbroideryDesignTreeViewView("DESIGN", suiteStatusBar, currentModule, mdiParent, this.categoriesDataTable, this.chartTypesDataTable);
            if (currentTreeViewView != null)
            {
                currentTreeViewView.Load();
                Controls.Add(currentTreeViewView);
                p_returnflag = true;
            }
            return p_returnflag;
        }
        #endregion
    }
}
