/*
 * Shows the rating list as a chart window, with an info panel at the top and a rating data grid
 * below it. The constructor stores the shell objects and creates a RatingChartController for the
 * same chart type. LoadChart loads data, then the panel, then the grid, each only after the
 * previous step succeeded, and closes the window on failure. The panel takes its ID from the
 * module, and the grid uses that ID as its parent ID and filter. After a successful save, the
 * module reloads ratings in every open chart through the controller.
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
    public class RatingChartView : IChartView
    {
        private const string MODULENAME = "RatingChartView.cs";
        private const string MENU_ITEM_NAME = "&Ratings";

        ///<summary>
		///RatingChartView Constructor, passes a standard set of variables into the View.
		///</summary> 
		///<param name = "paneltoolbarheight">System Parameter: Integer</param> 
		///<param name = "suitestatusbar">System Parameter: SuiteStatusBar</param>
		///<param name = "mdiparent">System Parameter: Form</param>
		///<param name = "currentmodule">System Parameter: easyModule</param>
		///<param name = "paneltoolbarpanel">System Parameter: Panel</param>
		///<exception cref="NullReferenceException">Throws caller a NullReferenceException 
		///</exception> 
        public RatingChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.CurrentChartType = ChartTypes.Ratings;
            // Parsing the member's name back into ChartTypes and casting gives its underlying
            // integer, which the controller receives as the chart type.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Ratings.ToString());
            this.panelToolBarPanel = paneltoolbarpanel;
            this.chartController = new RatingChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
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
                // Names the print job after the window title and enables scrolling. Exceptions are
                // logged under MODULENAME instead of leaving the load event.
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

            // setData must succeed before any panel is built. If a later step fails, the remaining
            // steps are skipped and the window closes below.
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
                            // The title is taken from the panel's title label first; the
                            // controller's title replaces it further down.
                            this.currentChartTitle = currentInfoPanelView.labelChartTitle.Text;
                            this.Text = currentChartTitle;
                            currentInfoPanelView.Visible = true;
                            // The panel was built before the grid existed, so it is given the new
                            // grid here.
                            currentInfoPanelView.currentDatagridView = currentGrid;
                            currentInfoPanelView.Refresh();
                        }

                        if (currentGrid != null)
                        {
                            currentGrid.Visible = true;
                            // The filter only runs when a panel exists, because the filter value
                            // is the panel's current ID.
                            if (currentInfoPanelView != null)
                            {
                                currentGrid.ApplyFilter(currentInfoPanelView.currentID, false);
                            }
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
                if (this.chartController != null)
                {
                    this.Text = chartController.currentChartTitle;
                }
                this.Visible = true;

                int formHeight = 0;
                if (currentInfoPanelView != null)
                {
                    if (currentGrid != null)
                    {
                        // The panel is resized with a form height of 0 and an offset equal to the
                        // grid's left spacer plus its row header width. The grid is then sized to
                        // the window with its top at the panel's bottom; a panel at Top 30 with
                        // Height 60 gives a grid top of 90.
                        currentInfoPanelView.ResizePanel(this.ClientSize.Width, formHeight, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
                        currentGrid.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                    }
                }
            } // if success
            else
            {
                // A failed step closes the window, and false is returned to the caller.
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
            // The panel receives the status bar, the current grid value, the module and the shared
            // toolbar panel. Its ID is copied from the module before initialization, and the
            // method returns true in every case.
            this.currentInfoPanelView = new RatingInfoPanelView(suiteStatusBar, currentGrid, currentModule, panelToolBarPanel);
            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                if (currentModule != null)
                {
                    currentInfoPanelView.currentID = currentModule.currentModuleID;
                }
                this.currentInfoPanelView.InitializePanel(panelToolBarHeight);
                int heightadjustment = 0;
                // Gives the panel an initial size of the window's width with a height adjustment
                // of 0, then adds it to this window's controls.
                this.currentInfoPanelView.ResizePanel(this.Width, heightadjustment);
                this.Controls.Add(currentInfoPanelView);
            }

            return true;
        }

        public override bool setGrid(int chartIndex)
        {
            Ratings datalayer = new Ratings();
            // The grid is built for the Ratings data layer's table name; the data layer object is
            // only used to read that name.
            this.currentGrid = new RatingDatagridView(datalayer.TABLE_NAME, suiteStatusBar, currentModule);
            if (this.currentGrid != null)
            {
                if (currentInfoPanelView != null)
                {
                    // The grid's parent ID comes from the panel, which is why setInfoPanelView
                    // must run before setGrid.
                    this.currentGrid.CurrentParentID = currentInfoPanelView.currentID;   
                }

                this.currentGrid.mdiParent = this.mdiParent;

                // Load runs before the grid is positioned and added, and the method returns true
                // in every case.
                this.currentGrid.Load();

                if (currentInfoPanelView != null)
                {
                    this.currentGrid.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
                }
                currentGrid.Left = 0;

                // Format "g" gives the name of the CurrentMode member, or its number when the
                // value has no name.
                this.currentGrid.CurrentEditionTypeName = Enum.Format(typeof(Mode), CurrentMode, "g");
                this.Controls.Add(currentGrid);
            }
            datalayer = null;
            return true;
        }

        public override bool SaveChart()
        {
            bool success = false;

            if (currentInfoPanelView != null)
            {
                // The info panel saves first. If there is no panel or its save fails, nothing else
                // is saved and false is returned.
                success = currentInfoPanelView.Save();
            }

            if (success)
            {
                if (currentGrid != null)
                {
                    // The grid's save result becomes the overall result.
                    success = currentGrid.Save();
                }

                if (currentForm != null)
                {
                    // The form's save result is not checked; the module's available panel is
                    // refreshed after it.
                    currentForm.Save();
                    currentModule.UpdateAvailablePanel();
                }
            }

            if (success)
            {
                // After a successful save, the dirty flags are cleared. Ratings are then reloaded
                // in all open charts through the controller's module, when both the controller and
                // the module exist.
                setAllDirtyFlag(false);
                if (chartController != null)
                {
                    if (chartController.currentModule != null)
                    {
                        chartController.currentModule.ReloadRatingsInOpenCharts();
                    }
                }
                
            }

            return success;
        }

        public override string getRowIDColumnName()
        {
            string returnvalue = "";

            if (currentGrid != null)
            {
                // Returns the grid's ID column name, or an empty string when no grid exists.
                returnvalue = currentGrid.COLUMNNAME_ID;
            }

            return returnvalue;
        }
    }
}
