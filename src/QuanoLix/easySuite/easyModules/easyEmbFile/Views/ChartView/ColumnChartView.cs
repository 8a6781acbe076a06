/*
 * Shows the Columns chart as a window with an info panel above a grid of column rows, built on the
 * shared chart view base. The constructor fixes the chart type and builds a ColumnChartController
 * for it. LoadChart then runs the controller's data load, builds the panel, builds the grid
 * beneath it, and links the two so the grid is filtered by the panel's current ID. A failed load
 * closes the window. Saving goes panel first, then grid, and clears the dirty flags only when both
 * succeed.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView
{
    /// <summary>
    /// Columns window (Tools -> System Tables -> Columns): an info panel that picks the chart
    /// type above a grid of its columns.
    /// </summary>
    public class ColumnChartView : IChartView
    {
        /// <summary>
        /// Module name passed to the error logger so that logged entries show where they came from.
        /// </summary>
        private const string MODULENAME = "ColumnChartView.cs";

        public ColumnChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.CurrentChartType = ChartTypes.Columns;
            // Parsing the enum's own name back gives the same number as casting ChartTypes.Columns
            // to int; the controller receives this number.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Columns.ToString());
            this.panelToolBarPanel = paneltoolbarpanel;
            // The controller gets the same arguments plus the chart type ID, and setData later
            // asks it to load the data.
            this.chartController = new ColumnChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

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
                // Errors are logged, not rethrown, so a failure here does not stop the form from
                // loading.
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Loads the data, the info panel, then the grid, filtered to the panel's chart type.
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            bool success = false;

            this.currentChartIndex = chartIndex;
            // Clears the path, including one just set by a base overload that calls this method.
            this.currentFilePath = "";

            // Each step runs only if the previous one succeeded. The panel must exist before the
            // grid so that the grid can take the panel's ID and sit below it.
            success = setData(chartIndex);
            if (success)
            {
                success = setInfoPanelView();
                if (success)
                {
                    success = setGrid(chartIndex);
                    if (success && currentInfoPanelView != null)
                    {
                        this.currentChartTitle = currentInfoPanelView.labelChartTitle.Text;
                        this.Text = currentChartTitle;
                        currentInfoPanelView.Visible = true;
                        // The panel was built before this grid, so it is handed the new grid here.
                        currentInfoPanelView.currentDatagridView = currentGrid;
                        currentInfoPanelView.Refresh();

                        if (currentGrid != null)
                        {
                            currentGrid.Visible = true;
                            // Filters the grid by the panel's current ID.
                            currentGrid.ApplyFilter(currentInfoPanelView.currentID, false);
                        }
                        currentInfoPanelView.SetStatusBar();
                    }
                }
            }

            if (success)
            {
                // A non-empty title from the controller replaces the panel's title.
                if (chartController != null && !string.IsNullOrEmpty(chartController.currentChartTitle))
                {
                    this.Text = chartController.currentChartTitle;
                }
                this.Visible = true;

                if (currentGrid != null && currentInfoPanelView != null)
                {
                    // Resizing waits until the window is visible. The grid is then fitted below
                    // the panel's bottom edge.
                    currentInfoPanelView.ResizePanel(this.ClientSize.Width, 0, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
                    currentGrid.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                }
            }
            else
            {
                // A failed load closes the window, and the caller receives false.
                this.Close();
            }

            return success;
        }

        public override bool setInfoPanelView()
        {
            bool success = false;
            this.currentInfoPanelView = new ColumnInfoPanelView(suiteStatusBar, currentGrid);
            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                this.currentInfoPanelView.currentModule = this.currentModule;
                this.currentInfoPanelView.InitializePanel(panelToolBarHeight);
                this.currentInfoPanelView.ResizePanel(this.Width, 0);
                this.Controls.Add(currentInfoPanelView);
                success = true;
            }

            return success;
        }

        public override bool setGrid(int chartIndex)
        {
            bool success = false;
            Columns datalayer = new Columns();

            this.currentGrid = new ColumnDatagridView(datalayer.TABLE_NAME, suiteStatusBar, currentModule);
            if (this.currentGrid != null)
            {
                if (this.currentInfoPanelView != null)
                {
                    // The grid takes the panel's current ID as its parent ID only when the panel
                    // already exists; otherwise it keeps its default.
                    this.currentGrid.CurrentParentID = currentInfoPanelView.currentID;
                }
                this.currentGrid.mdiParent = this.mdiParent;
                this.currentGrid.Load();
                if (currentInfoPanelView != null)
                {
                    this.currentGrid.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
                }
                this.currentGrid.Left = 0;
                // Format "g" gives the name of CurrentMode, or its number when no name matches.
                this.currentGrid.CurrentEditionTypeName = Enum.Format(typeof(Mode), CurrentMode, "g");
                this.Controls.Add(currentGrid);
                success = true;
            }
            datalayer = null;

            return success;
        }

        /// <summary>
        /// The panel saves first, then the grid.
        /// </summary>
        public override bool SaveChart()
        {
            bool success = true;

            if (currentInfoPanelView != null)
            {
                success = currentInfoPanelView.Save();
            }
            // The grid is saved only if the panel saved, so a panel failure leaves the grid's
            // edits unsaved and still dirty.
            if (success && currentGrid != null)
            {
                success = currentGrid.Save();
            }
            if (success)
            {
                // Dirty flags are cleared only after each present view saved. With neither view
                // present, the save reports true and still clears them.
                setAllDirtyFlag(false);
            }

            return success;
        }

        public override string getRowIDColumnName()
        {
            string returnvalue = "";
            if (currentGrid != null)
            {
                // Returns an empty string when no grid has been built yet.
                returnvalue = currentGrid.COLUMNNAME_ID;
            }
            return returnvalue;
        }
    }
}
