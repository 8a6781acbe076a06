/*
 * Builds and lays out the Columns chart window. The constructor fixes the chart type and creates a
 * ColumnChartController. LoadChart then fills the window in a fixed order: it loads the data,
 * creates a ColumnInfoPanelView at the top, creates a ColumnDatagridView whose parent ID is the
 * panel's current ID, links the panel to the grid, filters the grid to that ID and sizes both.
 * SaveChart writes the panel and then the grid, and getRowIDColumnName reports the grid's ID
 * column.
 */
using System;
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
    /// Represents the view for displaying and editing Columns.
    /// </summary>
    public class ColumnChartView : IChartView
    {
        /// <summary>
        /// Source name passed to the error logger, so errors logged here are tagged with this
        /// class.
        /// </summary>
        private const string MODULENAME = "ColumnChartView.cs";
        private const string MENU_ITEM_NAME = "&Columns";

        /// <summary>
        /// InitializeComponent runs first. The four arguments are then kept on the base class and
        /// also handed to the controller, because the base event handlers read the toolbar height,
        /// status bar, MDI parent and module through chartController.
        /// </summary>
        public ColumnChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
            : base()
        {
            InitializeComponent();

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;

            this.CurrentChartType = IChartView.ChartTypes.Columns;
            // Parsing the enum's own name gives back the same member, so the cast yields its
            // numeric value, which is the type ID passed to the controller.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Columns.ToString());
            this.chartController = new ColumnChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        #region Event Handlers

        /// <summary>
        /// Replaces the base Form_Load without calling it. It sets the same scroll flags, turns off
        /// drag and drop, and names the print document after the window title. Failures are logged,
        /// not rethrown.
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

        #endregion Event Handlers

        /// <summary>
        /// Load a chart with a file name, location, size, and window state.
        /// </summary>
        /// <param name="chartIndex">The index of the currently selected Chart.</param>
        /// <param name="fileName">The fileName of the document.</param>
        /// <param name="location">The location of the document.</param>
        /// <param name="size">The size of the document.</param>
        /// <param name="windowState">The window state of the document.</param>
        /// <returns>A value indicating whether the chart was successfully loaded.</returns>
        public override bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool returnValue = false;
            // The window position, size and state come from the three strings and are applied
            // after the load.
            returnValue = this.LoadChart(chartIndex);
            this.setWindow(location, size, windowState);
            return returnValue;
        }

        /// <summary>
        /// Load the chart.
        /// </summary>
        /// <returns>A value indicating whether the chart was created successfully.</returns>
        public override bool LoadChart(int chartIndex)
        {
            bool returnValue = false;

            // Stored first because setGrid reads it to tag the grid's undo entries.
            this.currentChartIndex = chartIndex;
            this.currentFilePath = "";
            // Each step runs only when the one before returned true. The panel must exist before
            // the grid, so that the grid can take the panel's current ID as its parent and sit
            // directly below it.
            returnValue = this.setData(chartIndex); 
            if (returnValue)
            {
                returnValue = setInfoPanelView();
                if(returnValue)
                {
                    returnValue = this.setGrid(chartIndex);
                    if(returnValue)
                    {
                        if (this.currentInfoPanelView != null)
                        {
                            this.currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
                            this.Text = this.currentChartTitle;

                            this.currentInfoPanelView.Visible = true;
                            // The panel was built before the grid existed, so it is given the grid
                            // here.
                            this.currentInfoPanelView.currentDatagridView = this.currentGrid;
                            this.currentInfoPanelView.Refresh();
                            if (this.currentGrid != null)
                            {
                                this.currentGrid.Visible = true;
                                // Limits the grid to the rows of the record the panel is showing.
                                this.currentGrid.ApplyFilter(this.currentInfoPanelView.currentID, false);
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
                    // Setting Text above raises TextChanged, and the base handler copies the title
                    // into the controller, so this normally reads back the panel title. When the
                    // panel branch did not run, the controller's existing title is used.
                    this.Text = chartController.currentChartTitle;
                }

                this.Visible = true;

               int panelTop = this.panelToolBarHeight;

                if (this.currentInfoPanelView != null)
                {
                    if (this.currentGrid != null)
                    {
                        // The panel goes just under the toolbar, with a left margin equal to the
                        // grid's spacer plus its row header width. The grid is then laid out
                        // starting at the panel's bottom edge.
                        this.currentInfoPanelView.ResizePanel(this.ClientSize.Width, panelTop, this.currentGrid.spacerLeft + this.currentGrid.RowHeaderWidth);
                        this.currentGrid.resizeGrid(this.Width, this.Height, (this.currentInfoPanelView.Top + this.currentInfoPanelView.Height));
                    }
                }
            }
            else
            {
                // A failed step closes the window, which runs the base Form_Closing save prompt
                // and the module cleanup.
                this.Close();
            }

            return returnValue;
        }

        public override bool setInfoPanelView()
        {
            bool returnValue = false;

            // The grid field is passed as it stands at this point. LoadChart creates the grid only
            // after this call and then hands it to the panel.
            this.currentInfoPanelView = new ColumnInfoPanelView(this.suiteStatusBar, this.currentGrid);

            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                this.currentInfoPanelView.InitializePanel(this.panelToolBarHeight);
                returnValue = true;
            }

            if (returnValue)
            {
                int panelTop = 0;
                // A provisional layout at the top of the form. LoadChart resizes the panel again
                // with the toolbar offset.
                this.currentInfoPanelView.ResizePanel(this.Width, panelTop);
                this.Controls.Add(this.currentInfoPanelView);
            }
            return true;
        }

        public override bool setGrid(int chartIndex)
        {
            bool returnValue = false;

            Columns daoColumn = new Columns();
            // The DAO is created only to read the Columns table name.
            this.currentGrid = new ColumnDatagridView(daoColumn.TABLE_NAME, this.suiteStatusBar, this.currentModule);
            // The undo entries of the grid carry the slot of its chart.
            this.currentGrid.CurrentChartIndex = this.currentChartIndex;
            if (this.currentGrid != null)
            {
                if (this.currentInfoPanelView != null)
                {
                    // Without a panel, the grid keeps its default parent ID.
                    this.currentGrid.CurrentParentID = this.currentInfoPanelView.currentID;
                }
                
                this.currentGrid.mdiParent = this.mdiParent;
                this.currentGrid.Load();
                if (this.currentInfoPanelView != null)
                {
                    // Placed directly under the panel. Without a panel, the grid keeps its own
                    // Top.
                    this.currentGrid.Top = this.currentInfoPanelView.Top + this.currentInfoPanelView.Height;
                }
                this.currentGrid.Left = 0;
                returnValue = true;

                daoColumn = null;

                if (returnValue)
                {
                    this.Controls.Add(this.currentGrid);
                }
            }
            return true;
        }

        /// <summary>
        /// Saves the panel, then the grid; the dirty flags are
        /// cleared only when both succeed.
        /// </summary>
        public override bool SaveChart()
        {
            bool returnValue = false;

            // With no info panel, returnValue stays false, so the grid is not saved and the dirty
            // flags stay set.
            if (this.currentInfoPanelView != null)
            {
                returnValue = this.currentInfoPanelView.Save();
            }

            if (returnValue)
            {
                if (this.currentGrid != null)
                {
                    // A missing grid leaves the panel's result standing.
                    returnValue = this.currentGrid.Save();
                }
            }

            if (returnValue)
            {
                this.setAllDirtyFlag(false);
            }

            return returnValue;
        }

        public override string getRowIDColumnName()
        {
            // Empty string when no grid exists.
            string returnValue = "";

            if (this.currentGrid != null)
            {
                returnValue = this.currentGrid.COLUMNNAME_ID;
            }
            return returnValue;
        }
    }
}
