/*
 * Shows the designs list as a chart window, with an info panel across the top and a data grid
 * beneath it, both hosted as child controls of this window. The constructor stores the shell
 * objects the panels need and builds a DesignsChartController for the same chart type. LoadChart
 * builds the window in a fixed order: data, then the info panel, then the grid. Each step runs
 * only when the one before returned true, and a failure anywhere closes the window. Once built,
 * the panel and grid are linked, the grid is filtered by the panel's ID, and the grid is laid out
 * below the panel.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView
{
    public class DesignsChartView : IChartView
    {
        /// <summary>
        /// Module name handed to the error logger, so logged failures identify this view.
        /// </summary>
        private const string MODULENAME = "DesignsChart.cs";
        private const string MENU_ITEM_NAME = "&Designs";

        ///<summary>
		///DesignsChartView Constructor, passes a standard set of variables into the View.
		///</summary> 
		///<param name = "paneltoolbarheight">System Parameter: Integer</param> 
		///<param name = "suitestatusbar">System Parameter: SuiteStatusBar</param>
		///<param name = "mdiparent">System Parameter: Form</param>
		///<param name = "currentmodule">System Parameter: easyModule</param>
		///<param name = "paneltoolbarpanel">System Parameter: Panel</param>
		///<exception cref="NullReferenceException">Throws caller a NullReferenceException 
		///</exception> 
        public DesignsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent,
            easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.CurrentChartType = ChartTypes.DesignsChart;
            // Parsing the member's own name back into ChartTypes and casting gives that member's
            // underlying integer, which becomes the numeric chart type passed to the controller.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.DesignsChart.ToString());
            this.panelToolBarPanel = paneltoolbarpanel;
            // The controller receives the same toolbar height, status bar, parent form and module
            // as the view, plus the numeric chart type, so both sides work on the same chart kind.
            this.chartController = new DesignsChartController(paneltoolbarheight, suitestatusbar, mdiparent,
                currentmodule, this.CurrentChartTypeID);
        }

        /// <summary>
        /// Handles the form load event
        /// </summary>
        /// <param name="sender">System parameter: Object</param>
        /// <param name="e">System parameter: EventArgs</param>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Turns off drag and drop, names the print job after the window title, and enables
                // both scroll bars with auto-scroll. Any exception is logged under MODULENAME
                // rather than escaping the load event.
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

        ///<summary> 
		///Loads the chart using a stringed value.
		///</summary> 
		///<param name = "">System Parameters</param>
        ///<returns>Boolean success</returns>
		///<exception cref="OverflowException">Throws caller a OverflowException
		///</exception> 
        public override bool LoadChart(int chartIndex, string fileName)
        {
            bool success = false;

            // Records the index and file name on the view, then hands the build to the
            // one-argument overload and returns its result unchanged.
            this.currentChartIndex = chartIndex;
            this.currentFilePath = fileName;

            success = LoadChart(chartIndex);

            return success;
        }

        /// <summary>
        /// Loads the chart and all of it's data.
        /// </summary>
        /// <param name="chartindex">System Paramter, Integer</param>
        /// <returns>Boolean success</returns>
        public override bool LoadChart(int chartIndex)
        {
            bool success = false;

            this.currentChartIndex = chartIndex;
            this.currentFilePath = "";

            // setData must succeed before any panel is created. If it returns false, no panel or
            // grid is built and the window is closed further down.
            success = setData(chartIndex);

            if (success)
            {
                success = setInfoPanelView();

                if (success)
                {
                    success = setGrid(chartIndex);
                    if (success)
                    {
                        if (currentInfoPanelView != null)
                        {
                            // The window title comes from the info panel's title label, so it
                            // shows whatever InitializePanel put there.
                            this.currentChartTitle = currentInfoPanelView.labelChartTitle.Text;
                            this.Text = currentChartTitle;
                            currentInfoPanelView.Visible = true;
                            // setInfoPanelView ran before setGrid, so the panel was built with the
                            // earlier value of currentGrid. This assignment gives the panel the
                            // grid that was just created.
                            currentInfoPanelView.currentDatagridView = currentGrid;
                            currentInfoPanelView.Refresh();
                        }

                        if (currentGrid != null)
                        {
                            currentGrid.Visible = true;
                            // Passes the info panel's current ID to the grid's filter, so the rows
                            // shown follow that ID.
                            currentGrid.ApplyFilter(currentInfoPanelView.currentID, false);
                        }
                        if (currentInfoPanelView != null)
                        {
                            currentInfoPanelView.SetStatusBar();
                        }
                    } // if setgrid is success
                }  // if setinformationview is success
            } // if setdata is success

            if (success)
            {
                this.Visible = true;

                // The panel is resized with a form height of 0 and an offset equal to the grid's
                // left spacer plus its row header width. The grid is then sized to the window with
                // its top at the panel's bottom edge; for example, a panel at Top 30 with Height
                // 60 puts the grid's top at 90.
                int formHeight = 0;
                if (currentInfoPanelView != null)
                {
                    if (currentGrid != null)
                    {
                        currentInfoPanelView.ResizePanel(this.ClientSize.Width, formHeight, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
                        currentGrid.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                    }
                }
            } // if success
            else
            {
                // Any failed step closes the window, and the caller still receives false.
                this.Close();
            }

            return success;
        }

        ///<summary>
        /// Delegate method
        /// Handles the default behavior of loading an entire chart.
        ///</summary>
        ///<param name = "">System Parameters</param>
        ///<returns>Boolean success</returns>
        public override bool setInfoPanelView()
        {
            bool success = false;
            // Built with the status bar and whatever currentGrid holds at this moment; during
            // LoadChart the grid is created afterwards and attached later. The panel then gets the
            // parent form, is initialized with the toolbar height and is added to this window's
            // controls.
            this.currentInfoPanelView = new DesignsInfoPanelView(suiteStatusBar, currentGrid);
            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                this.currentInfoPanelView.InitializePanel(panelToolBarHeight);
                this.Controls.Add(currentInfoPanelView);
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Returns the grid's design ID column name, or an empty string when no grid exists.
        /// </summary>
        public override string getRowIDColumnName()
        {
            string returnvalue = "";

            if (currentGrid != null)
            {
                returnvalue = currentGrid.COLUMNNAME_DESIGNID;
            }

            return returnvalue;
        }

        /// <summary>
        /// Counts the rows in the grid's dataTable, giving 0 when no grid has been created.
        /// </summary>
        public override int getNumberOfRows()
        {
            int number = 0;
            if (currentGrid != null)
            {
                number = currentGrid.dataTable.Rows.Count;
            }
            return number;
        }
    }

}
