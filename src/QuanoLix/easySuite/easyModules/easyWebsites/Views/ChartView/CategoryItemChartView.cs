/*
 * Builds an MDI child window that shows Category Items in an editable grid under an info panel,
 * outside their parent Category. The constructor stores the host form, status bar, module and
 * toolbar height, then creates a CategoryItemChartController tagged with the CategoryItems chart
 * type ID. LoadChart runs setData, setInfoPanelView and setGrid in that order, so the grid can
 * read the panel's currentID as its parent ID, and it closes the window if setData or
 * setInfoPanelView fails. SaveChart saves the panel before the grid. Form_Closing offers that save
 * when isSaveNeeded reports changes, then has the module release this chart's slot.
 */
using System;
using System.ComponentModel;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ChartController;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView
{
    /// <summary>
    /// Represents the view for displaying and editing Category Items outside of their Category parent.
    /// </summary>
    public class CategoryItemChartView : IChartView
    {
        /// <summary>
        /// Source name passed to the error logger when Form_Load fails.
        /// </summary>
        private const string MODULENAME = "CategoryItemChartView.cs";
        /// <summary>
        /// Text of the Tools menu entry whose check mark is cleared on close; it is passed by name
        /// to the menu utility, ampersand included.
        /// </summary>
        private const string MENU_ITEM_NAME = "&Categories";

        public CategoryItemChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
            : base()
        {
            InitializeComponent();

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;

            this.CurrentChartType = IChartView.ChartTypes.CategoryItems;
            // Parsing the member's own name gives back the same member, so CurrentChartTypeID
            // holds the numeric value of ChartTypes.CategoryItems; it must be set before the next
            // line, which hands it to the controller.
            CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItems.ToString());
            this.chartController = new CategoryItemChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);

        }

        #region Event Handlers

        /// <summary>
        /// Any exception is logged with MODULENAME instead of propagating, and the assignments
        /// after the failing one are skipped.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                this.AllowDrop = false;
                // The print document takes the window title as it stands when the form loads.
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
        /// <param name="sender">The Category Item Chart View.</param>
        /// <param name="e">System event arguments</param>
        public override void Form_Closing(object sender, CancelEventArgs e)
        {
            bool isSaved = false;
            // While a delete is in progress no prompt is shown and the module cleanup below still
            // runs.
            if (!this.isDeleting)
            {
                bool saveNeeded = this.isSaveNeeded();
                if (saveNeeded)
                {
                    // The prompt needs both the controller, which shows the message box, and the
                    // info panel, whose label names the chart; without either the window closes
                    // without asking.
                    if (this.chartController != null && this.currentInfoPanelView != null)
                    {
                        string messageText = "Do you want to save changes?";
                        if (this.currentInfoPanelView.labelChartTitle != null)
                        {
                            // With a panel title of "Books", the prompt reads "Do you want to save
                            // changes to Books?".
                            messageText = "Do you want to save changes to " + this.currentInfoPanelView.labelChartTitle.Text + "?";
                        }
                        System.Windows.Forms.DialogResult msgBoxResult = this.chartController.MsgBox(messageText, "Save", System.Windows.Forms.MessageBoxButtons.YesNo);
                        if (msgBoxResult.Equals(System.Windows.Forms.DialogResult.Yes))
                        {
                            isSaved = this.SaveChart();
                        }
                        else
                        {
                            // Answering No clears every dirty flag rather than reverting anything.
                            this.setAllDirtyFlag(false);
                        }
                    }
                }
            }

            // This cleanup runs whether the user saved, declined or was never asked; this handler
            // never sets e.Cancel.
            if (this.chartController != null)
            {
                if (this.chartController.currentModule != null)
                {
                    // The module releases the slot recorded in currentChartIndex by LoadChart.
                    this.chartController.currentModule.CloseCurrentMdiChild(this.currentChartIndex);
                    this.chartController.currentModule.UpdateAssociationsPanel(0);

                    if (this.chartController.currentModule.toolsMenuUtility != null)
                    {
                        // Unticks this chart's entry in the Tools menu.
                        this.chartController.currentModule.toolsMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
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
            // Each setup step runs only when the one before it returned true.
            bool returnValue = false;

            // Stored before setGrid runs, because setGrid copies currentChartIndex into the new
            // grid.
            this.currentChartIndex = chartIndex;
            this.currentFilePath = "";
            returnValue = this.setData(chartIndex); 
            if (returnValue)
            {
                returnValue = setInfoPanelView();
                if(returnValue)
                {
                    returnValue = setGrid(chartIndex);
                    if(returnValue)
                    {
                        // The window title starts as the info panel's label text; the controller's
                        // title replaces it further down.
                        this.currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
                        this.Text = this.currentChartTitle;

                        if (this.currentInfoPanelView != null)
                        {
                            this.currentInfoPanelView.Visible = true;
                            // The panel was constructed with whatever currentGrid held before
                            // setGrid built the new grid, so the new grid is linked to it here.
                            this.currentInfoPanelView.currentDatagridView = this.currentGrid;
                            this.currentInfoPanelView.Refresh();
                            this.currentGrid.Visible = true;
                        }

                        if (this.currentGrid != null)
                        {
                            // The grid is filtered to rows belonging to the panel's current ID.
                            this.currentGrid.ApplyFilter(this.currentInfoPanelView.currentID, false);
                        }

                        if (this.currentInfoPanelView != null)
                        {
                            this.currentInfoPanelView.SetStatusBar();
                        }
                    }
                }
            }

            if (returnValue)
            {
                if (this.chartController != null)
                {
                    // Overrides the label-based title set just above.
                    this.Text = chartController.currentChartTitle;
                }

                this.Visible = true;

               // On success the info panel sits just below the toolbar, whose height was given to
               // the constructor.
               int panelTop = this.panelToolBarHeight;

                if (this.currentInfoPanelView != null)
                {
                    if (this.currentGrid != null)
                    {
                        // The third argument lines the panel up with the grid's data columns; a
                        // spacerLeft of 8 and a RowHeaderWidth of 41 give 49.
                        this.currentInfoPanelView.ResizePanel(this.ClientSize.Width, panelTop, this.currentGrid.spacerLeft + this.currentGrid.RowHeaderWidth);
                        // The grid starts at the panel's bottom edge; a panel at Top 30 with
                        // Height 60 puts the grid at 90.
                        this.currentGrid.resizeGrid(this.Width, this.Height, (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height));
                    }
                }
            }
            else
            {
                this.Close();
            }

            if (this.currentModule != null)
            {
                // Menu items are re-enabled after both a successful and a failed load.
                this.currentModule.EnableMenuItems();
            }

            return returnValue;
        }

        /// <summary>
        /// Creates the info panel with the module ID, places it at the top of the client area and
        /// adds it to the form; LoadChart later moves it below the toolbar.
        /// </summary>
        public override bool setInfoPanelView()
        {
            bool returnValue = false;

            this.currentInfoPanelView = new CategoryItemInfoPanelView(this.suiteStatusBar, this.currentGrid, this.currentModule.currentModuleID);

            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                this.currentInfoPanelView.currentModule = this.currentModule;
                this.currentInfoPanelView.InitializePanel(this.panelToolBarHeight);
                int panelTop = 0;
                this.currentInfoPanelView.ResizePanel(this.Width, panelTop);
                this.Controls.Add(this.currentInfoPanelView);
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Creates the Category Items grid, gives it the chart slot, the panel's ID as parent ID
        /// and the host form, loads it and places it under the panel. The final return is true on
        /// every path, so LoadChart carries on after it.
        /// </summary>
        public override bool setGrid(int chartIndex)
        {
            bool returnValue = false;

            // The DAO is used here only for its TABLE_NAME, which names the table the grid works
            // on.
            CategoryItems daoCategoryItem = new CategoryItems();
            this.currentGrid = new CategoryItemDatagridView(daoCategoryItem.TABLE_NAME, this.suiteStatusBar, this.currentModule);
            // The undo entries of the grid carry the slot of its chart.
            this.currentGrid.CurrentChartIndex = this.currentChartIndex;
            if (this.currentGrid != null)
            {
                if (this.currentInfoPanelView != null)
                {
                    // The parent ID must be set before Load so the grid loads with the panel's
                    // current ID.
                    this.currentGrid.CurrentParentID = this.currentInfoPanelView.currentID;
                }

                this.currentGrid.mdiParent = this.mdiParent;
                this.currentGrid.Load();
                if (this.currentInfoPanelView != null)
                {
                    this.currentGrid.Top = this.currentInfoPanelView.Top + this.currentInfoPanelView.Height;
                }
                this.currentGrid.Left = 0;
                returnValue = true;

                daoCategoryItem = null;
            }

            if (returnValue)
            {
                // Format "g" gives the name of the CurrentMode member, or its number if it matches
                // no named member.
                this.currentGrid.CurrentEditionTypeName = Enum.Format(typeof(IChartView.Mode), (object)CurrentMode, "g");
                this.Controls.Add(this.currentGrid);
            }
            return true;
        }


        /// <summary>
        /// Attempt to save the chart.
        /// </summary>
        /// <returns>true, if the save was performed; else, false.</returns>
        public override bool SaveChart()
        {
            // Saving is ordered panel first, then grid; if there is no panel, nothing is saved and
            // false is returned.
            bool returnValue = false;

            if (this.currentInfoPanelView != null)
            {
                returnValue = this.currentInfoPanelView.Save();
            }

            if (returnValue)
            {
                if (this.currentGrid != null)
                {
                    // The grid is saved only after the panel saved successfully.
                    returnValue = this.currentGrid.Save();
                }
            }

            if (returnValue)
            {
                // Dirty flags are cleared only when every save attempted here succeeded.
                this.setAllDirtyFlag(false);
            }

            return returnValue;
        }

        public override string getRowIDColumnName()
        {
            // An empty string is returned when no grid has been created yet.
            string returnValue = "";
            if (this.currentGrid != null)
            {
                returnValue = this.currentGrid.COLUMNNAME_ID;
            }
            return returnValue;
        }

    }
}
