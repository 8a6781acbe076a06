/*
 * Shows the keyword chart as an MDI child window made of an info panel stacked above a data grid,
 * with a KeywordChartController used for save prompts and for reaching the module. LoadChart
 * builds the window in a fixed order: setData, then setInfoPanelView, then setGrid, each step
 * running only if the previous one returned true, and then applies titles, filtering and sizing.
 * The panel and grid live in inherited fields that SaveChart and Form_Closing read later.
 * SaveChart writes the panel, then the grid, then any open add/edit form, and Form_Closing offers
 * that save before releasing the window from the module.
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
    public class KeywordChartView : IChartView
    {
        /// <summary>
        /// Source name handed to the error logger, so entries written from Form_Load can be traced
        /// to this class.
        /// </summary>
        private const string MODULENAME = "KeywordChartView.cs";
        /// <summary>
        /// Tools menu entry text, where the ampersand marks the access key; Form_Closing unchecks
        /// the entry by this text, so it must match the item's text in the menu.
        /// </summary>
        private const string MENU_ITEM_NAME = "&Keywords";

        /// <summary>
        /// Stores the toolbar height, status bar, MDI parent and module before creating the
        /// controller, which receives the same values plus the numeric chart type ID computed just
        /// above it.
        /// </summary>
        public KeywordChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.CurrentChartType = IChartView.ChartTypes.Keywords;
            // Parsing the member's own name back into ChartTypes yields the same member, so the
            // cast gives the numeric value of Keywords, and the controller is built with that
            // number.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Keywords.ToString());
            this.chartController = new KeywordChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        /// <summary>
        /// Turns off drag-and-drop, names the print document after the current caption and enables
        /// scrolling; any exception here is logged under this class's name instead of stopping the
        /// form from loading.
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
        /// While isDeleting is true no save prompt appears. Otherwise, if isSaveNeeded reports
        /// changes and both the controller and the info panel exist, the user is asked. Answering
        /// Yes runs SaveChart; a failed save sets Cancel and returns, so the window stays open with
        /// its changes and the cleanup below does not run.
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
                            // The title label's text names the chart in the prompt; for example, a
                            // label reading Wool gives "Do you want to save changes to Wool?".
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
                            // Answering No clears every dirty flag, so later dirty checks report
                            // nothing to save.
                            this.setAllDirtyFlag(false);
                        }
                    }
                }
            }
            // Cleanup runs unless the close was cancelled: the MDI child is released by index, the associations panel is
            // refreshed with 0, and the menu item is unchecked.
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
        /// The build order matters because setGrid reads the panel's currentID as the grid's parent
        /// ID and places the grid below the panel, so the panel must exist first. Any false result
        /// skips the remaining steps and closes the form, and EnableMenuItems runs in both
        /// outcomes.
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            bool result = false;
            // The index is kept because Form_Closing passes it to CloseCurrentMdiChild to release
            // this window.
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
                            // The panel is linked to the new grid only here, because
                            // setInfoPanelView ran before setGrid created it.
                            this.currentInfoPanelView.currentDatagridView = this.currentGrid;
                            this.currentInfoPanelView.Refresh();
                        }
                        if(this.currentGrid != null)
                        {
                            this.currentGrid.Visible = true;
                            // The filter uses the panel's currentID, which setInfoPanelView copied
                            // from the module's currentModuleID.
                            this.currentGrid.ApplyFilter(this.currentInfoPanelView.currentID, false);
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
                    // When a controller exists, its title replaces the caption just taken from the
                    // panel label, while currentChartTitle keeps the label text.
                    this.Text = chartController.currentChartTitle;
                }
                this.Visible = true;
                int panelToolBarHeight = this.panelToolBarHeight;

                if(this.currentGrid != null)
                {
                    if(this.currentInfoPanelView != null)
                    {
                        // Sizing is repeated now that both controls exist. The panel gets the
                        // client width and toolbar height, with an offset equal to the grid's left
                        // spacer plus its row header width (for example 10 + 40 = 50). The grid
                        // then starts at the panel's bottom edge (for example Top 30 + Height 60 =
                        // 90).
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
                this.currentModule.EnableMenuItems();
            }
            return result;
        }

        /// <summary>
        /// Creates the keyword panel with currentGrid as it stands before setGrid runs, so
        /// LoadChart re-links the new grid afterwards. It copies the module ID into the panel,
        /// initialises the panel with the toolbar height and adds it at this form's width with a
        /// placeholder height of 0; LoadChart resizes it once the grid exists.
        /// </summary>
        public override bool setInfoPanelView()
        {
            bool result = false;
            this.currentInfoPanelView = new KeywordInfoPanelView(this.suiteStatusBar, this.currentGrid, this.currentModule);
            if(this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                if(this.currentModule != null)
                {
                    this.currentInfoPanelView.currentID = this.currentModule.currentModuleID;
                }
                this.currentInfoPanelView.InitializePanel(this.panelToolBarHeight);
                result = true;
                if(result == true)
                {
                    int height = 0;
                    this.currentInfoPanelView.ResizePanel(this.Width, height);
                    this.Controls.Add(this.currentInfoPanelView);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the keyword grid for the table name held by a Keywords DAO instance, sets the
        /// panel's currentID as its parent ID, loads it and places it directly under the panel at
        /// the left edge. It returns true whenever it completes.
        /// </summary>
        public override bool setGrid(int chartIndex)
        {
            bool result = false;
            easySuite.easyModules.easyFabrics.SystemUserDAO.Keywords keywords = new SystemUserDAO.Keywords();
            this.currentGrid = new KeywordDatagridView(keywords.TABLE_NAME, suiteStatusBar, this.currentModule);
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
                keywords = null;
                result = true;
                if(result == true)
                {
                    // Format "g" gives the name of the current Mode member, or its decimal digits
                    // if no member matches, and the grid receives that text as its edition type
                    // name.
                    this.currentGrid.CurrentEditionTypeName = Enum.Format(typeof(IChartView.Mode), this.CurrentMode, "g");
                    this.Controls.Add(this.currentGrid);
                }
            }
            return true;
        }

        /// <summary>
        /// Saves in the order panel, grid, open add/edit form; the grid and form are saved only
        /// after the panel save succeeds, and the grid's result decides the return value. With no
        /// panel the result stays false, nothing is written and Form_Closing keeps the window open.
        /// Dirty flags are cleared only when the result is true.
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
                    if(this.currentModule != null)
                    {
                        // Saving an open add/edit form is followed by a refresh of the module's
                        // available panel.
                        this.currentModule.UpdateAvailablePanel();
                    }
                }
            }
            if(result == true)
            {
                this.setAllDirtyFlag(false);
            }
            return result;
        }

        /// <summary>
        /// Returns the grid's ID column name, or an empty string when no grid has been built.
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
