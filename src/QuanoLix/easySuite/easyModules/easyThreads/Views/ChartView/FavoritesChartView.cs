using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView
{
    /// <summary>
    /// Chart window of the user's favourite threads lists: a list chooser panel above the threads grid.
    /// </summary>
    public class FavoritesChartView : QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView
    {
        private const string MODULENAME = "FavoritesChartView.cs";

        /// <summary>
        /// The base constructor has already built the window's controls; this one gives the view
        /// its chart type and its own controller.
        /// </summary>
        public FavoritesChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            currentChartType = ChartTypes.Favorites;
            currentChartTypeID = (int)Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Favorites.ToString());

            chartController = new FavoritesChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule);
        }

        /// <summary>
        /// Closing the chart also clears its check mark in the View menu.
        /// </summary>
        public override void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.Form_Closing(sender, e);

            if (currentModule != null)
            {
                if (currentModule.viewMenuUtility != null)
                {
                    currentModule.viewMenuUtility.SetCheckedStatus("My &Favorites", false);
                }
            }
        }

        public override bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool success = false;

            // The favourites are kept in the user database, so the file name is not used.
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
            currentChartType = ChartTypes.Favorites;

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
                                // As the list box's own pick does, so the grid's controller also
                                // learns the list shown, the one Add Thread adds to.
                                currentDatagridView.ApplyFilter(currentInfoPanelView.currentID);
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
