using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView
{
    /// <summary>
    /// Window of the threads that match the thread selected in another grid (a chart's or the
    /// Available Threads panel's). It floats over the suite's window rather than docking in it,
    /// and Accept Match puts the chosen match into the other grid.
    /// </summary>
    public class MatchingThreadChartView : QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView
    {
        private const string MODULENAME = "MatchingThreadChartView.cs";

        /// <summary>
        /// The grid whose selected thread is matched.
        /// </summary>
        public IDatagridView sourceDatagridView;

        public MatchingThreadChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, IDatagridView currentdatagridview)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            sourceDatagridView = currentdatagridview;

            currentChartType = ChartTypes.MatchingThread;
            currentChartTypeID = (int)Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.MatchingThread.ToString());

            // The matches are read by the grid itself, so no table is handed over.
            chartController = new MatchingThreadChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, currentdatagridview, null);
        }

        public override bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool success = false;

            success = LoadChart(chartIndex);
            SetWindow(location, size, windowState);

            return success;
        }

        /// <summary>
        /// Builds the grid of matches first, since the info panel shows the matched thread and
        /// the number of matches, then the panel, then shows the Accept Match button.
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            bool success = false;

            currentChartIndex = chartIndex;
            currentFilePath = "";
            currentChartType = ChartTypes.MatchingThread;

            success = SetData(chartIndex);

            if (success == true)
            {
                success = SetGrid(chartIndex);
                if (success == true)
                {
                    success = SetInfoPanelView();
                }
            }

            if (success == true)
            {
                if (currentInfoPanelView != null)
                {
                    currentChartViewTitle = currentInfoPanelView.labelChartTitle.Text;
                    this.Text = currentChartViewTitle;
                    currentInfoPanelView.Visible = true;
                    currentInfoPanelView.SetStatusBar();

                    int spacerLeft = 0;
                    if (currentDatagridView != null)
                    {
                        spacerLeft = currentDatagridView.spacerLeft + currentDatagridView.RowHeaderWidth;
                    }
                    currentInfoPanelView.ResizePanel(ClientSize.Width, 0, spacerLeft);

                    if (currentDatagridView != null)
                    {
                        currentDatagridView.Visible = true;
                        currentDatagridView.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                    }
                }

                // The buttons sit in a strip along the window's bottom edge: Accept Match, Filter
                // Options, then Cancel (the base form's OK button has no use here).
                panelButtons.Bounds = new System.Drawing.Rectangle(0, ClientSize.Height - 32, ClientSize.Width, 32);
                panelButtons.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
                buttonOK.Visible = false;
                buttonAcceptMatch.Location = new System.Drawing.Point(4, 3);
                buttonFilterOptions.Location = new System.Drawing.Point(buttonAcceptMatch.Right + 6, 3);
                buttonCancel.Location = new System.Drawing.Point(buttonFilterOptions.Right + 6, 3);
                panelButtons.Visible = true;
                buttonAcceptMatch.Visible = true;
                panelButtons.BringToFront();

                this.Visible = true;
            }
            else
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
        /// Puts the selected match into the row of the other grid whose thread was matched, then
        /// closes the window.
        /// </summary>
        public override void buttonAcceptMatch_Click(object sender, EventArgs e)
        {
            if (currentDatagridView != null && sourceDatagridView != null && currentDatagridView.CurrentDataRow != null)
            {
                string threadIDText = currentDatagridView.CurrentDataRow[currentDatagridView.COLUMNNAME_THREADID].ToString();
                int threadID;
                if (Int32.TryParse(threadIDText, out threadID))
                {
                    sourceDatagridView.AddMatch(sourceDatagridView.CurrentRowIndex, threadID);
                }
            }

            // The matches are never saved, so closing asks nothing.
            SetAllDirtyFlag(false);
            Close();
        }

        public override void buttonCancel_Click(object sender, EventArgs e)
        {
            SetAllDirtyFlag(false);
            Close();
        }
    }
}
