/*
 * Shows the rating chart as an MDI child window with an info panel above a data grid, using a
 * RatingChartController for save prompts and for reaching the module. LoadChart builds it through
 * setData, setInfoPanelView and setGrid, each step gated on the one before, then links, filters
 * and sizes the controls. Form_Closing can run SaveChart, which writes the panel, the grid and any
 * open form and, on success, asks the module to reload ratings in its open charts. The window is
 * released from the module by the index stored during LoadChart.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView
{
    public class RatingChartView : IChartView
    {
        /// <summary>
        /// Source name handed to the error logger for entries written from Form_Load.
        /// </summary>
        private const string MODULENAME = "RatingChartView.cs";
        /// <summary>
        /// Tools menu entry text unchecked by Form_Closing; it must match the item's text in the
        /// menu.
        /// </summary>
        private const string MENU_ITEM_NAME = "&Ratings";

        public RatingChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.CurrentChartType = IChartView.ChartTypes.Ratings;
            // Parsing the member's name back into ChartTypes yields the numeric value of Ratings,
            // which is stored and passed to the controller.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Ratings.ToString());
            this.chartController = new RatingChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        /// <summary>
        /// Disables drag-and-drop, names the print document after the caption and enables
        /// scrolling; exceptions are logged under this class's name.
        /// </summary>
        public override void Form_Load(Object sender, EventArgs e)
        {
            try
            {
                this.AllowDrop = false;
                this.printDocument.DocumentName = this.Text;
                this.HScroll = true;
                this.VScroll = true;
                this.AutoScroll = true;
            }
            catch(Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// No prompt appears while isDeleting is true. Otherwise a needed save is offered only when
        /// both the controller and the panel exist, and a failed save cancels the close and returns
        /// before cleanup.
        /// </summary>
        public override void Form_Closing(Object sender, CancelEventArgs e)
        {
            bool saved = false;
            if(this.isDeleting == false)
            {
                bool answer = this.isSaveNeeded();
                if(answer == true)
                {
                    if(this.chartController != null && this.currentInfoPanelView != null)
                    {
                        string message = "Do you want to save changes?";
                        if(this.currentInfoPanelView.labelChartTitle != null)
                        {
                            // For example, a title label reading Premium gives "Do you want to
                            // save changes to Premium?".
                            message = "Do you want to save changes to " + this.currentInfoPanelView.labelChartTitle.Text + "?";
                        }
                        DialogResult result = this.chartController.MsgBox(message, "Save", MessageBoxButtons.YesNo);
                        if(result == DialogResult.Yes)
                        {
                            saved = this.SaveChart();
                            if(saved == false)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else
                        {
                            // Answering No clears the dirty flags, so nothing is reported as
                            // unsaved afterwards.
                            this.setAllDirtyFlag(false);
                        }
                    }
                }
            }
            // Cleanup goes through the controller's module reference: it releases the window by
            // its stored index, resets the associations panel with 0 and unchecks the Ratings menu
            // entry.
            if(this.chartController != null && this.chartController.currentModule != null)
            {
                this.chartController.currentModule.CloseCurrentMdiChild(this.currentChartIndex);
                this.chartController.currentModule.UpdateAssociationsPanel(0);
                if(this.chartController.currentModule.toolsMenuUtility != null)
                {
                    this.chartController.currentModule.toolsMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
                }
            }
        }

        /// <summary>
        /// Runs the build steps in order and stops at the first false. It then copies the panel
        /// title into the caption and currentChartTitle, links the new grid to the panel, and
        /// filters the grid by the panel's currentID.
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            bool result = false;
            // Kept for Form_Closing, which releases the window by this index.
            this.currentChartIndex = chartIndex;
            
            this.currentFilePath = "";
            result = this.setData(chartIndex);
            if(result == true)
            {
                result = this.setInfoPanelView();
                if(result == true)
                {
                    result = this.setGrid(chartIndex);
                    if(result == true)
                    {
                        if(this.currentInfoPanelView != null)
                        {
                            this.currentChartTitle = this.currentInfoPanelView.labelChartTitle.Text;
                            this.Text = this.currentChartTitle;
                            this.currentInfoPanelView.Visible = true;
                            this.currentInfoPanelView.currentDatagridView = this.currentGrid;
                            this.currentInfoPanelView.Refresh();
                        }
                        if(this.currentGrid != null)
                        {
                            this.currentGrid.Visible = true;
                            // The filter needs the panel's currentID, so without a panel the grid
                            // is shown unfiltered.
                            if(this.currentInfoPanelView != null)
                            {
                                this.currentGrid.ApplyFilter(this.currentInfoPanelView.currentID, false);
                            }
                        }
                        if(this.currentInfoPanelView != null)
                        {
                            this.currentInfoPanelView.SetStatusBar();
                        }
                    }
                }
            }
            if(result == true)
            {
                if(chartController != null)
                {
                    // When a controller exists, its title replaces the caption copied from the
                    // panel label.
                    this.Text = chartController.currentChartTitle;
                }
                this.Visible = true;
                int panelToolBarHeight = this.panelToolBarHeight;

                if(this.currentInfoPanelView != null)
                {
                    if(this.currentGrid != null)
                    {
                        // The panel is sized to the client width and toolbar height, offset by the
                        // spacer plus the row header width (for example 10 + 40 = 50); the grid
                        // then starts below the panel (for example 30 + 60 = 90).
                        this.currentInfoPanelView.ResizePanel(ClientSize.Width, panelToolBarHeight, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
                        this.currentGrid.resizeGrid(Width, Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                    }
                }
            }
            else
            {
                this.Close();
            }
            if(this.currentModule != null)
            {
                // Menu items are re-enabled after both success and failure.
                this.currentModule.EnableMenuItems();
            }
            return result;
        }

        /// <summary>
        /// Builds the rating panel before the grid exists, passing currentGrid as it stands, which
        /// LoadChart later replaces with the new grid. It copies the module ID, initialises the
        /// panel with the toolbar height, adds it with a placeholder height of 0 and returns true
        /// whenever it completes.
        /// </summary>
        public override bool setInfoPanelView()
        {
            this.currentInfoPanelView = new RatingInfoPanelView(this.suiteStatusBar, this.currentGrid, this.currentModule);
            if(this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                if(this.currentModule != null)
                {
                    this.currentInfoPanelView.currentID = this.currentModule.currentModuleID;
                }
                this.currentInfoPanelView.InitializePanel(this.panelToolBarHeight);
                int height = 0;
                this.currentInfoPanelView.ResizePanel(this.Width, height);
                this.Controls.Add(this.currentInfoPanelView);
            }
            return true;
        }

        /// <summary>
        /// Creates the rating grid for the Ratings DAO's table name, sets the panel's currentID as
        /// its parent ID, loads it and places it at the panel's bottom edge on the left. It returns
        /// true whenever it completes.
        /// </summary>
        public override bool setGrid(int chartIndex)
        {
            easySuite.easyModules.easyFabrics.SystemUserDAO.Ratings ratings = new SystemUserDAO.Ratings();
            this.currentGrid = new RatingDatagridView(ratings.TABLE_NAME, suiteStatusBar, this.currentModule);
            if(this.currentGrid != null)
            {
                if(this.currentInfoPanelView != null)
                {
                    this.currentGrid.CurrentParentID = this.currentInfoPanelView.currentID;
                }
                this.currentGrid.mdiParent = this.mdiParent;
                this.currentGrid.Load();
                if(this.currentInfoPanelView != null)
                {
                    this.currentGrid.Top = this.currentInfoPanelView.Top + this.currentInfoPanelView.Height;
                }
                this.currentGrid.Left = 0;
                // Format "g" gives the current Mode's member name, or digits when no member
                // matches.
                this.currentGrid.CurrentEditionTypeName = Enum.Format(typeof(IChartView.Mode), this.CurrentMode, "g");
                this.Controls.Add(this.currentGrid);
            }
            ratings = null;
            return true;
        }

        /// <summary>
        /// Saves the panel first; the grid and any open form are saved only after the panel
        /// succeeds, and the grid's result decides the outcome. With no panel the result stays
        /// false and nothing is written. On success the dirty flags are cleared and the
        /// controller's module is asked to ReloadRatingsInOpenCharts.
        /// </summary>
        public override bool SaveChart()
        {
            bool result = false;
            if(this.currentInfoPanelView != null)
            {
                result = this.currentInfoPanelView.Save();
            }
            if(result == true)
            {
                if(this.currentGrid != null)
                {
                    result = this.currentGrid.Save();
                }
                if(this.currentForm != null)
                {
                    this.currentForm.Save();
                    this.currentModule.UpdateAvailablePanel();
                }
            }
            if(result == true)
            {
                this.setAllDirtyFlag(false);
                if(chartController != null)
                {
                    if(this.chartController.currentModule != null)
                    {
                        this.chartController.currentModule.ReloadRatingsInOpenCharts();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the grid's ID column name, or an empty string when no grid exists.
        /// </summary>
        public override string getRowIDColumnName()
        {
            string result = "";
            if(this.currentGrid != null)
            {
                result = currentGrid.COLUMNNAME_ID;
            }
            return result;
        }
    }
}
