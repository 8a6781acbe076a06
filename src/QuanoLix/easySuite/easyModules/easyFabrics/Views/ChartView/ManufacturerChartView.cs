/*
 * Shows the manufacturer chart as an MDI child window with an info panel above a data grid, backed
 * by a ManufacturerChartController. LoadChart runs setData, setInfoPanelView and setGrid in that
 * order, stops at the first false, and then links, filters, reports status and sizes the two
 * controls. Form_Closing offers to save through SaveChart and passes this chart type's ID to the
 * module before the window is released. Unlike the keyword and rating charts, this one allows
 * drag-and-drop and sets its chart type in Form_Load and LoadChart rather than in the constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView
{
    public class ManufacturerChartView : IChartView
    {
        /// <summary>
        /// Source name handed to the error logger for entries written from Form_Load.
        /// </summary>
        private const string MODULENAME = "ManufacturerChartView.cs";
        /// <summary>
        /// Tools menu entry text unchecked by Form_Closing; it must match the item's text in the
        /// menu.
        /// </summary>
        private const string MENU_ITEM_NAME = "&Manufacturers";

        public ManufacturerChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            // Converting the name back to the enum yields the numeric value of Manufacturers,
            // which the controller receives; the chart type member itself is assigned later, in
            // Form_Load and LoadChart.
            this.currentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Manufacturers.ToString());
            this.chartController = new ManufacturerChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.currentChartTypeID);
        }

        public override void Form_Load(Object sender, EventArgs e)
        {
            try
            {
                this.currentChartType = IChartView.ChartTypes.Manufacturers;
                // This chart accepts drag-and-drop. Exceptions during this setup are logged rather
                // than thrown.
                this.AllowDrop = true;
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
        /// There is no isDeleting check here, so any pending change reported by isSaveNeeded
        /// prompts the user. Answering Yes runs SaveChart, and a failed save cancels the close and
        /// returns before the module is notified.
        /// </summary>
        public override void Form_Closing(Object sender, CancelEventArgs e)
        {
            bool saved = false;
            bool answer = this.isSaveNeeded();
            if(answer == true)
            {
                string message = this.GetSaveMessage();
                DialogResult result = this.MsgBox(message, "Save", MessageBoxButtons.YesNo);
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
                    // Answering No clears the dirty flags and calls the grid's GetDataTable before
                    // the module is told about the close.
                    this.SetAllDirtyFlag(false);
                    if(this.currentGrid != null)
                    {
                        this.currentGrid.GetDataTable();
                    }
                }
            }
            if(this.currentModule != null)
            {
                // The module receives this chart's type ID through UpdateUnsavedDataInOpenCharts
                // before the window is released by the index stored in LoadChart.
                this.currentModule.UpdateUnsavedDataInOpenCharts(this.currentChartTypeID);
                // The chart leaves the module's opened charts, so another one becomes current.
                this.currentModule.CloseCurrentMdiChild(this.currentChartIndex);
                if(this.currentModule.toolsMenuUtility != null)
                {
                    this.currentModule.toolsMenuUtility.SetCheckedStatus(MENU_ITEM_NAME, false);
                }
            }
        }

        /// <summary>
        /// Stores the given record ID in currentID and delegates to the single-argument LoadChart,
        /// returning its result unchanged.
        /// </summary>
        public override bool LoadChart(int chartIndex, int currentid, string location, string size, string windowState)
        {
            this.currentID = currentid;
            bool result = this.LoadChart(chartIndex);
            return result;
        }

        /// <summary>
        /// The panel must be built before setGrid, because the grid takes its parent ID and top
        /// position from the panel. All work after setGrid sits inside the panel and grid null
        /// checks, so the grid is shown, filtered and sized only when both exist.
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            bool result = false;
            this.currentChartIndex = chartIndex;

            this.currentFilePath = "";
            this.currentChartType = IChartView.ChartTypes.Manufacturers;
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
                            // The panel is linked to the grid only here, because it was created
                            // before the grid.
                            this.currentInfoPanelView.currentDatagridView = this.currentGrid;
                            this.currentInfoPanelView.Refresh();
                            if(this.currentGrid != null)
                            {
                                if(this.currentModule != null)
                                {
                                    // The module is passed the grid's chart type ID before the
                                    // grid is shown and filtered.
                                    this.currentModule.UpdateUnsavedDataInChart(this.currentGrid.CurrentChartTypeID);
                                }
                                this.currentGrid.Visible = true;
                                this.Visible = true;
                                // This chart filters with a single flag and no parent ID, unlike
                                // the keyword and rating charts.
                                this.currentGrid.ApplyFilter(false);
                                this.currentInfoPanelView.SetStatusBar();
                                int panelToolBarHeight = this.panelToolBarHeight;
                                // The panel gets the client width and toolbar height, offset by
                                // the spacer plus the row header width (for example 10 + 40 = 50);
                                // the grid then starts at the panel's bottom edge (for example 30
                                // + 60 = 90).
                                this.currentInfoPanelView.ResizePanel(ClientSize.Width, panelToolBarHeight, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
                                this.currentGrid.resizeGrid(Width, Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                            }
                        }
                    }
                }
            }
            // Any false step closes the form; unlike the other charts, this method does not call
            // EnableMenuItems.
            if(result == false)
            {
                this.Close();
            }
            return result;
        }

        /// <summary>
        /// Builds the panel with currentGrid as it stands before setGrid runs, copies the module
        /// ID, initialises the panel with the toolbar height and adds it at the form's width with a
        /// placeholder height of 0. It returns true whenever it completes.
        /// </summary>
        public override bool setInfoPanelView()
        {
            bool result = false;
            this.currentInfoPanelView = new ManufacturerInfoPanelView(this.suiteStatusBar, this.currentGrid, this.currentModule);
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
            result = true;
            return result;
        }

        /// <summary>
        /// Creates the manufacturer grid for the DAO's table name, also passing the MDI parent to
        /// its constructor, sets the panel's currentID as its parent ID, loads it and stacks it
        /// below the panel. It returns true whenever it completes.
        /// </summary>
        public override bool setGrid(int chartIndex)
        {
            easySuite.easyModules.easyFabrics.SystemUserDAO.Manufacturers manufacturers = new SystemUserDAO.Manufacturers();
            this.currentGrid = new ManufacturerDatagridView(manufacturers.TABLE_NAME, suiteStatusBar, this.currentModule, this.mdiParent);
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
                // Format "g" turns the current Mode into its member name, or into digits when no
                // member matches.
                this.currentGrid.CurrentEditionTypeName = Enum.Format(typeof(IChartView.Mode), this.CurrentMode, "g");
                this.Controls.Add(this.currentGrid);
            }
            manufacturers = null;
            return true;
        }
    }
}
