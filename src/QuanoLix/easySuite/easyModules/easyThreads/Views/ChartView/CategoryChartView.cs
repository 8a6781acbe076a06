/*
 * Loads the categories table into a chart window. The constructor fixes the chart type and creates
 * a controller; LoadChart then calls SetData, SetInfoPanelView and SetGrid in turn. Once all three
 * succeed, it links the grid to the info panel, filters the grid and lays both out, with the grid
 * placed below the panel.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView
{
    /// <summary>
    /// Chart window of the categories table.
    /// </summary>
    public class CategoryChartView : QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView
    {
        private const string MODULENAME = "CategoryChartView.cs";

        /// <summary>
        /// The base constructor has already built the window's controls; this one gives the view
        /// its chart type and its own controller.
        /// </summary>
        public CategoryChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            currentChartType = ChartTypes.Categories;
            // Parsing the member's own name returns that same member, so the ID is the integer
            // value of ChartTypes.Categories. LoadChart later passes it to
            // UpdateUnsavedDataInChart.
            currentChartTypeID = (int)Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Categories.ToString());

            // The controller receives the view's four arguments and is the only thing that builds
            // the panel and the grid. If it were null, both builders would return false and the
            // load would close the window.
            chartController = new CategoryChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule);
        }

        public override bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool success = false;

            // The data is the user's system table, so the file name is not used.
            success = LoadChart(chartIndex);
            // Runs whatever LoadChart returned, so it is also reached after a failed load has
            // already called Close.
            SetWindow(location, size, windowState);

            return success;
        }

        /// <summary>
        /// Builds the info panel, then the grid, then hands the grid to the panel. Each step runs
        /// only if the previous one succeeded; any failure closes the window and returns false.
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            bool success = false;

            currentChartIndex = chartIndex;
            // No file backs this chart, so each load resets the path to an empty string.
            currentFilePath = "";
            currentChartType = ChartTypes.Categories;

            // If SetData returns false, no panel or grid is built and the window is closed below.
            success = SetData(chartIndex);

            if (success == true)
            {
                success = SetInfoPanelView();
                if (success == true)
                {
                    success = SetGrid(chartIndex);

                    if (success == true)
                    {
                        if (currentInfoPanelView != null)
                        {
                            // The caption is copied from the title label that the controller
                            // filled while building the panel.
                            currentChartViewTitle = currentInfoPanelView.labelChartTitle.Text;
                            this.Text = currentChartViewTitle;
                            currentInfoPanelView.Visible = true;

                            currentInfoPanelView.currentDatagridView = currentDatagridView;
                            currentInfoPanelView.SetDatagridView();

                            currentInfoPanelView.Refresh();
                        }

                        if (currentModule != null)
                        {
                            currentModule.UpdateUnsavedDataInChart(currentChartTypeID);
                        }

                        this.Visible = true;

                        if (currentDatagridView != null)
                        {
                            currentDatagridView.Visible = true;
                            if (currentInfoPanelView != null)
                            {
                                // Filters the grid by the ID the info panel currently holds; this
                                // is skipped unless both the grid and the panel exist.
                                currentDatagridView.ApplyFilter(currentInfoPanelView.currentID, false);
                            }
                        }

                        if (currentInfoPanelView != null)
                        {
                            currentInfoPanelView.SetStatusBar();

                            int spacerLeft = 0;
                            if (currentDatagridView != null)
                            {
                                // For example, a spacer of 8 and a row header width of 40 give a
                                // left offset of 48. Without a grid the offset stays 0.
                                spacerLeft = currentDatagridView.spacerLeft + currentDatagridView.RowHeaderWidth;
                            }
                            currentInfoPanelView.ResizePanel(ClientSize.Width, 0, spacerLeft);

                            if (currentDatagridView != null)
                            {
                                // Runs after ResizePanel so the panel's height is final. The
                                // grid's top is the panel's bottom edge: Top 0 and Height 120 give
                                // 120.
                                currentDatagridView.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                            }
                        }
                    }
                }
            }

            if (success == false)
            {
                // Reached after any failed step, including SetData, so the caller gets false and
                // the window is closed.
                Close();
            }

            return success;
        }

        /// <summary>
        /// Returns true only when a controller exists and it returns a panel. The panel is built at
        /// the current client width and added to this window's controls.
        /// </summary>
        public override bool SetInfoPanelView()
        {
            bool success = false;

            if (chartController != null)
            {
                // The controller gets the toolbar panel before it builds the info panel.
                chartController.parentToolBarPanel = this.parentToolBarPanel;
                currentInfoPanelView = chartController.SetInfoPanelView(ClientSize.Width);
                if (currentInfoPanelView != null)
                {
                    this.Controls.Add(currentInfoPanelView);
                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// The controller builds the grid for chartIndex. Only a non-null grid is added and
        /// reported as success; on failure currentDatagridView may be left null.
        /// </summary>
        public override bool SetGrid(int chartIndex)
        {
            bool success = false;

            if (chartController != null)
            {
                currentDatagridView = chartController.SetGrid(chartIndex);
                if (currentDatagridView != null)
                {
                    this.Controls.Add(currentDatagridView);
                    success = true;
                }
            }

            return success;
        }
    }
}
