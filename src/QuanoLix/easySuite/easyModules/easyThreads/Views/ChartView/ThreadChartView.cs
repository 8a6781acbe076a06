using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView
{
    /// <summary>
    /// Chart window of the threads table, one brand at a time, with a second grid for the colour stops of a variegated thread.
    /// </summary>
    public class ThreadChartView : QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView
    {
        private const string MODULENAME = "ThreadChartView.cs";

        /// <summary>
        /// The base constructor has already built the window's controls; this one gives the view
        /// its chart type and its own controller.
        /// </summary>
        public ThreadChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            currentChartType = ChartTypes.Threads;
            currentChartTypeID = (int)Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Threads.ToString());

            chartController = new ThreadChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule);
        }

        /// <summary>
        /// A thread added and not stored, when the close's save is declined, leaves the open charts and lists (their rows
        /// of it go, unsaved, an inventory row by its id) and, flagged deleted and handed on, the Available Threads panel,
        /// before the table is loaded again: it stayed there, and a list stored a row of a thread never stored.
        /// </summary>
        public override void Form_Closed(object sender, EventArgs e)
        {
            if (isSaveDeclined && currentDatagridView != null && currentModule != null)
            {
                System.Data.DataTable inventory = currentModule.GetInventoryDataTable();
                foreach (System.Data.DataRow added in currentDatagridView.dataTable.Select("", "", System.Data.DataViewRowState.Added))
                {
                    int threadID = Convert.ToInt32(added["THREADID"]), brandID = Convert.ToInt32(added["THREADBRANDID"]);
                    added["ISDELETED"] = true;
                    currentModule.DeleteThreadInOpenCharts(brandID, threadID, false, 0, 0);
                    foreach (System.Data.DataRow listRow in (inventory == null ? new System.Data.DataRow[0] : inventory.Select("Convert(INVENTORYTHREADTHREADID, 'System.Int32') = " + threadID)))
                    {
                        currentModule.DeleteThreadInOpenCharts(brandID, threadID, true, Convert.ToInt32(listRow["ITID"]), 0);
                    }
                }
                currentModule.UpdateUnsavedDataInOpenCharts(currentChartTypeID);
            }
            base.Form_Closed(sender, e);
        }

        public override bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool success = false;

            // The data is the user's system table, so the file name is not used.
            success = LoadChart(chartIndex);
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
            currentFilePath = "";
            currentChartType = ChartTypes.Threads;

            success = SetData(chartIndex);

            if (success == true)
            {
                success = SetInfoPanelView();
                if (success == true)
                {
                    success = SetGrid(chartIndex);

                    if (success == true)
                    {
                        // The variegated colour stops of a thread are shown in a second grid at
                        // the same place, hidden until Show Variegated is clicked.
                        currentChildDatagridView = chartController.SetChildGrid(chartIndex);
                        if (currentChildDatagridView != null)
                        {
                            this.Controls.Add(currentChildDatagridView);
                            if (currentInfoPanelView != null)
                            {
                                currentInfoPanelView.currentChildDatagridView = currentChildDatagridView;
                            }
                        }
                    }

                    if (success == true)
                    {
                        if (currentInfoPanelView != null)
                        {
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
                                currentDatagridView.ApplyFilter(currentInfoPanelView.currentID, false);
                            }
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
    }
}
