/*
 * Shows inventory projects as an info panel on top and a links list below it, inside an MDI child
 * window. Each constructor stores the toolbar height, status bar, MDI parent and module, fixes the
 * chart type, and builds the matching chart controller from that type's integer id. LoadChart is
 * the entry point. It runs setData, then setInfoPanelView, then setLinksView, and only when all
 * three succeed does it wire the two views together, pick a record id, filter the links and size
 * both views. A failed step closes the window. Closing may offer to save, then releases the MDI
 * slot and unchecks the view menu entry.
 */
using System;
using System.ComponentModel;
using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.ChartController;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView
{
    /// <summary>
    /// Represents the view for displaying the projects of the user's inventory lists.
    /// </summary>
    public class MyInventoryProjectChartView : IChartView
    {
        /// <summary>
        /// Module name given to the error logger, so Form_Load failures can be traced to this view.
        /// </summary>
        private const string MODULENAME = "MyInventoryProjectChartView.cs";
        /// <summary>
        /// Text of the view menu entry that Form_Closing unchecks; the &amp; is the WinForms
        /// access-key marker and is part of the string.
        /// </summary>
        private const string MENU_ITEM_NAME = "View My &Inventory Projects";

        /// <summary>
        /// This constructor does not assign panelToolBarPanel, so setInfoPanelView hands the info
        /// panel whatever the base class holds there.
        /// </summary>
        public MyInventoryProjectChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
            : base()
        {
            InitializeComponent();

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;

            this.CurrentChartType = IChartView.ChartTypes.MyInventoryProject;
            // Parsing the member's own name returns that same member, so this equals
            // (int)ChartTypes.MyInventoryProject; it must be set before the next line, which
            // passes it to the controller.
            CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyInventoryProject.ToString());
            this.chartController = new MyInventoryProjectChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        /// <summary>
        /// This constructor also keeps the toolbar panel, which the info panel is given.
        /// </summary>
        public MyInventoryProjectChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule, System.Windows.Forms.Panel paneltoolbarpanel)
            : base()
        {
            InitializeComponent();

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;

            // Only this constructor stores the panel; LoadChart still places the views from
            // panelToolBarHeight, not from this panel.
            this.panelToolBarPanel = paneltoolbarpanel;

            this.CurrentChartType = IChartView.ChartTypes.MyInventoryProject;
            CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyInventoryProject.ToString());
            this.chartController = new MyInventoryProjectChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);

        }

        #region Event Handlers

        /// <summary>
        /// Turns off drag-and-drop, names print jobs after the current caption and enables
        /// scrolling; any exception is logged under MODULENAME and swallowed, so loading goes on.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                this.AllowDrop = false;
                this.printDocument.DocumentName = this.Text;
                this.HScroll = true;
                this.VScroll = true;
                this.AutoScroll = true;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Check to see if the window has unsaved changes. 
        /// If so, prompt the user for whether the changes should be saved.
        /// </summary>
        /// <param name="sender">The chart view.</param>
        /// <param name="e">System event arguments</param>
        public override void Form_Closing(object sender, CancelEventArgs e)
        {
            bool isSaved = false;
            // No prompt while a delete is under way, but the cleanup at the end still runs.
            if (!this.isDeleting)
            {
                bool saveNeeded = this.isSaveNeeded();
                if (saveNeeded)
                {
                    // The controller is needed for the message box and the info panel for the
                    // title; without either, the window closes without asking.
                    if (this.chartController != null && this.currentInfoPanelView != null)
                    {
                        string messageText = "Do you want to save changes?";
                        if (this.currentInfoPanelView.labelChartTitle != null)
                        {
                            // Example: a title label showing Garage gives the prompt Do you want
                            // to save changes to Garage?
                            messageText = "Do you want to save changes to " + this.currentInfoPanelView.labelChartTitle.Text + "?";
                        }
                        System.Windows.Forms.DialogResult msgBoxResult = this.chartController.MsgBox(messageText, "Save", System.Windows.Forms.MessageBoxButtons.YesNo);
                        if (msgBoxResult.Equals(System.Windows.Forms.DialogResult.Yes))
                        {
                            // e.Cancel is never set here, so the close goes ahead whatever
                            // SaveChart returns.
                            isSaved = this.SaveChart();
                        }
                        else
                        {
                            // Answering No clears every dirty flag, so the discarded edits no
                            // longer count as unsaved.
                            this.setAllDirtyFlag(false);
                        }
                    }
                }
            }

            // This cleanup runs on every close, whether deleting, saved or not.
            if (this.chartController != null)
            {
                if (this.chartController.currentModule != null)
                {
                    // Releases this window's slot in the module using the index LoadChart stored,
                    // then refreshes the associations panel with id 0.
                    this.chartController.currentModule.CloseCurrentMdiChild(this.currentChartIndex);
                    this.chartController.currentModule.UpdateAssociationsPanel(0);

                    if (this.chartController.currentModule.viewMenuUtility != null)
                    {
                        this.chartController.currentModule.viewMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
                    }
                }
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Load the chart.
        /// </summary>
        /// <returns>A value indicating whether the chart was created successfully.</returns>
        public override bool LoadChart(int chartIndex)
        {
            bool returnValue = false;

            // Stored before anything can fail, so closing code that reads currentChartIndex sees
            // this chart's index even when the load fails below.
            this.currentChartIndex = chartIndex;
            this.currentFilePath = "";
            // Each step runs only if the one before returned true; the info panel must exist
            // before the links view because setLinksView copies the panel's currentID as its
            // parent id.
            returnValue = this.setData(chartIndex); 
            if (returnValue)
            {
                returnValue = setInfoPanelView();
                if(returnValue)
                {
                    returnValue = setLinksView(chartIndex);
                    if(returnValue)
                    {
                        // The caption comes first from the panel's title label and is replaced by
                        // the controller's title once the whole load has succeeded.
                        this.currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
                        this.Text = this.currentChartTitle;

                        if (this.currentInfoPanelView != null)
                        {
                            this.currentInfoPanelView.Visible = true;
                            // The panel was created before the links view existed, so it receives
                            // the new links view only now.
                            this.currentInfoPanelView.currentLinksView = this.currentLinksView;
                            this.currentInfoPanelView.currentID = this.currentID;
                            // Example: with currentID 0 and a combo holding three projects, index
                            // 0 is selected and the chart takes the panel's currentID after that
                            // selection, so the links are filtered by that id rather than by 0.
                            if (this.currentID == 0)
                            {
                                if (this.currentInfoPanelView.comboBox != null && this.currentInfoPanelView.comboBox.Items.Count > 0)
                                {
                                    this.currentInfoPanelView.comboBox.SelectedIndex = 0;
                                    this.currentID = this.currentInfoPanelView.currentID;
                                }
                            }
                            this.currentInfoPanelView.Refresh();

                            if (this.currentLinksView != null)
                            {
                                this.currentLinksView.Visible = true;
                                // Filters the links by the id chosen above.
                                this.currentLinksView.ApplyFilter(this.currentID);
                            }
                            this.currentInfoPanelView.SetStatusBar();
                        }
                    }
                }
            }

            if (returnValue)
            {
                if (this.chartController != null)
                {
                    this.Text = chartController.currentChartTitle;
                }

                // Keeps the window's top edge from sitting above its container's client area.
                if (this.Top < 0) this.Top = 0;

                this.Visible = true;

                // The charts manager gives the toolbar's height (the four-argument constructor),
                // not the toolbar panel.
                int panelTop = this.panelToolBarHeight;

                if (this.currentInfoPanelView != null && this.currentLinksView != null)
                {
                    // The panel spans the client width at the toolbar height, indented by the
                    // links view's left spacer.
                    this.currentInfoPanelView.ResizePanel(this.ClientSize.Width, panelTop, this.currentLinksView.spacerLeft);
                    // The links view is sized below the panel's bottom edge; example: panel Top 25
                    // and Height 120 pass 145.
                    this.currentLinksView.resizeLinksView(this.Width, this.Height, (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height));
                }
            }
            else
            {
                // Any failed step closes the half-built window and returns false.
                this.Close();
            }

            return returnValue;
        }

        public override bool setInfoPanelView()
        {
            bool returnValue = false;

            // The links view for this load is not created yet, which is why LoadChart hands the
            // panel the new one afterwards.
            this.currentInfoPanelView = new MyInventoryProjectInfoPanelView(this.suiteStatusBar, this.currentLinksView, this.currentModule, panelToolBarPanel);

            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                if (this.currentModule != null)
                {
                    // Copied only when a module is present; otherwise the panel keeps its own
                    // value.
                    this.currentInfoPanelView.currentModuleID = this.currentModule.currentModuleID;
                }
                // The panel is initialized with the toolbar height, then sized to the window width
                // with that height as its top.
                this.currentInfoPanelView.InitializePanel(this.panelToolBarHeight);
                int panelTop = this.panelToolBarHeight;
                this.currentInfoPanelView.ResizePanel(this.Width, panelTop);

                // Adding the panel to Controls is what places it on the form; success is reported
                // once that is done.
                this.Controls.Add(this.currentInfoPanelView);
                returnValue = true;
            }
            return returnValue;
        }

        public override bool setLinksView(int chartIndex)
        {
            bool returnValue = false;

            this.currentLinksView = new MyInventoryProjectLinksView(this.suiteStatusBar, this.currentModule);
            if (this.currentLinksView != null)
            {
                if (this.currentInfoPanelView != null)
                {
                    // The links view's parent id comes from the panel, so the panel must be
                    // created first.
                    this.currentLinksView.CurrentParentID = this.currentInfoPanelView.currentID;
                }

                this.currentLinksView.mdiParent = this.mdiParent;
                // The sizes below are adjusted from whatever width and height the view has after
                // Load.
                this.currentLinksView.Load();
                if (this.currentInfoPanelView != null)
                {
                    // Example: panel Top 25, Height 120 and toolbar height 25 give a Top of 170.
                    this.currentLinksView.Top = this.currentInfoPanelView.Top + this.currentInfoPanelView.Height + this.panelToolBarHeight;
                }
                if (this.suiteStatusBar != null)
                {
                    // Takes away the view's own top and the status bar height; example: Height
                    // 600, Top 170 and status bar 22 give 408.
                    this.currentLinksView.Height = this.currentLinksView.Height - this.currentLinksView.Top - this.suiteStatusBar.Height;
                }
                // Trims a fixed 23 pixels from the width and pins the view to the left edge.
                this.currentLinksView.Width = this.currentLinksView.Width - 23;
                this.currentLinksView.Left = 0;
                this.Controls.Add(this.currentLinksView);

                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the links view's id column name, or an empty string when no links view has been
        /// created yet.
        /// </summary>
        public override string getRowIDColumnName()
        {
            string returnValue = "";
            if (this.currentLinksView != null)
            {
                returnValue = this.currentLinksView.COLUMNNAME_ID;
            }
            return returnValue;

        }
    }
}
