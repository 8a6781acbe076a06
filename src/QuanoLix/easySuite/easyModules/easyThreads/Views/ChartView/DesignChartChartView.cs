using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView
{
    /// <summary>
    /// Chart window of a thread (design) chart: the chart's details and design picture above its
    /// grid of threads and matches. The chart is kept in its own file; a new chart has no file
    /// until it is saved.
    /// </summary>
    public class DesignChartChartView : QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView
    {
        private const string MODULENAME = "DesignChartChartView.cs";

        /// <summary>
        /// The base constructor has already built the window's controls and the thread chart's
        /// controller; this one gives the controller the toolbar height, status bar and module.
        /// </summary>
        public DesignChartChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            currentChartType = ChartTypes.DesignChart;
            currentChartTypeID = (int)Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.DesignChart.ToString());

            chartController = new IChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule);
        }

        /// <summary>
        /// chartNumber is the chart's number among the open thread charts; a new chart is titled
        /// with it (for example "Thread Chart 2").
        /// </summary>
        public override bool LoadChart(int chartIndex, int chartNumber, string fileName, string location, string size, string windowState)
        {
            bool success = false;

            currentChartViewNumber = chartNumber;
            if (chartController != null)
            {
                chartController.currentChartViewNumber = chartNumber;
            }

            success = LoadChart(chartIndex, fileName);
            SetWindow(location, size, windowState);

            return success;
        }

        public override bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool success = false;

            success = LoadChart(chartIndex, fileName);
            SetWindow(location, size, windowState);

            return success;
        }

        /// <summary>
        /// Builds the info panel from the chart file, then the grid of its threads, then hands the
        /// grid to the panel. Each step runs only if the previous one succeeded; any failure
        /// closes the window and returns false.
        /// </summary>
        public override bool LoadChart(int chartIndex, string fileName)
        {
            bool success = false;

            currentChartIndex = chartIndex;
            currentFilePath = (fileName == null) ? "" : fileName;
            currentChartType = ChartTypes.DesignChart;

            if (chartController != null)
            {
                chartController.currentFilePath = currentFilePath;
            }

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
                            currentID = currentInfoPanelView.currentID;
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
                        }

                        if (currentInfoPanelView != null)
                        {
                            currentInfoPanelView.SetStatusBar();

                            int spacerLeft = 0;
                            if (currentDatagridView != null)
                            {
                                spacerLeft = currentDatagridView.spacerLeft + currentDatagridView.RowHeaderWidth;
                            }
                            currentInfoPanelView.ResizePanel(ClientSize.Width, 0, spacerLeft);
                            currentInfoPanelView.SetGroupColumnsBounds();

                            if (currentDatagridView != null)
                            {
                                currentDatagridView.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                            }
                        }
                    }
                }
            }

            if (success == false)
            {
                Close();
            }

            return success;
        }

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

        /// <summary>
        /// The file may have been chosen (Save As) since the chart was opened, so the controller
        /// saves to the view's current file.
        /// </summary>
        public override bool SaveChart()
        {
            if (chartController != null)
            {
                chartController.currentFilePath = currentFilePath;
            }

            return base.SaveChart();
        }

        public override bool SaveChartAs(string newFilePath)
        {
            currentFilePath = newFilePath;

            return base.SaveChartAs(newFilePath);
        }
    }
}
