/*
 * Keyword chart window that shows an info panel above a keyword grid. Loading runs setData through
 * the controller, builds the info panel and then the grid, links the two and sizes them to the
 * form. If setData or the info panel fails, the form closes itself. The info panel takes its
 * current ID from the module, and that ID becomes both the grid's parent ID and its filter. Saving
 * writes the info panel first and continues to the grid and add/edit form only if that succeeds.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.LinksView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView
{
    public class KeywordChartView : IChartView
    {
        private const string MODULENAME = "KeywordChartView.cs";
        private const string MENU_ITEM_NAME = "&Keywords";

        ///<summary>
		///KeywordChartView Constructor, passes a standard set of variables into the View.
		///</summary> 
		///<param name = "paneltoolbarheight">System Parameter: Integer</param> 
		///<param name = "suitestatusbar">System Parameter: SuiteStatusBar</param>
		///<param name = "mdiparent">System Parameter: Form</param>
		///<param name = "currentmodule">System Parameter: easyModule</param>
		///<param name = "paneltoolbarpanel">System Parameter: Panel</param>
		///<exception cref="NullReferenceException">Throws caller a NullReferenceException 
		///</exception> 
        public KeywordChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            // The parameterless base constructor has already run and created an IChartController
            // for type 14. This constructor replaces the type, sets type ID 18 and installs a
            // KeywordChartController.
            InitializeComponent();
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar; 
            this.mdiParent = mdiparent; 
            this.currentModule = currentmodule;
            this.CurrentChartType = ChartTypes.Keywords;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Keywords.ToString());
            this.chartController = new KeywordChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }
        
        /// <summary>
        /// Handles the form load event
        /// </summary>
        /// <param name="sender">System parameter: Object</param>
        /// <param name="e">System parameter: EventArgs</param>
        public override void Form_Load(object sender, EventArgs e)
        {
            // Any exception here is logged and not rethrown.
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
            
            // The index is stored before setData and setGrid run, so that setGrid can copy it into
            // the grid's CurrentChartIndex.
            this.currentChartIndex = chartIndex;
            this.currentFilePath = "";

            success = setData(chartIndex);

            if (success)
            {
                // The info panel is built before the grid, so the grid passed to its constructor
                // is the one from an earlier load, or null. The link to the new grid is made later
                // through currentDatagridView.
                success = setInfoPanelView();

                if (success)
                {
                    // setGrid in this class always returns true, so only setData or
                    // setInfoPanelView can stop the load.
                    success = setGrid(chartIndex);
                    if (success)
                    {
                        if (currentInfoPanelView != null)
                        {
                            this.currentChartTitle = currentInfoPanelView.labelChartTitle.Text;
                            this.Text = currentChartTitle;
                            currentInfoPanelView.Visible = true;
                            currentInfoPanelView.currentDatagridView = currentGrid;
                            currentInfoPanelView.Refresh();
                        }

                        if (currentGrid != null)
                        {
                            currentGrid.Visible = true;
                            // The info panel is non-null here because setInfoPanelView reports
                            // success only after creating it. The grid is filtered by the module
                            // ID the panel took over.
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
                if (chartController != null)
                {
                    // The controller's title replaces the title read from the info panel label
                    // above.
                    this.Text = chartController.currentChartTitle;
                }
                this.Visible = true;

                int formHeight = 0;
                if (currentGrid != null)
                {
                    if (currentInfoPanelView != null)
                    {
                        // Sizes the info panel to the client width, using a left offset of the
                        // grid's spacerLeft plus its row header width. The grid is then placed
                        // below the panel's bottom edge.
                        currentInfoPanelView.ResizePanel(this.ClientSize.Width, formHeight, currentGrid.spacerLeft + currentGrid.RowHeaderWidth);
                        currentGrid.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                    }
                }
            } // if success
            else
            {
                // A failed load closes the form and returns false to the caller.
                this.Close();
            }

            return success;
        }

        /// <summary>
        /// Creates a KeywordInfoPanelView and copies the MDI parent and the module's current ID
        /// into it. It then initialises the panel with the toolbar height, sizes it to the form
        /// width and adds it to the form's controls.
        /// </summary>
        public override bool setInfoPanelView()
        {
            bool success = false;
            this.currentInfoPanelView = new KeywordInfoPanelView(suiteStatusBar, currentGrid, currentModule, panelToolBarPanel);
            if (this.currentInfoPanelView != null)
            {
                this.currentInfoPanelView.mdiParent = this.mdiParent;
                if (currentModule != null)
                {
                    currentInfoPanelView.currentID = currentModule.currentModuleID;
                }
                this.currentInfoPanelView.InitializePanel(panelToolBarHeight);
                success = true;
                if (success)
                {
                    int heightadjustment = 0;
                    this.currentInfoPanelView.ResizePanel(this.Width, heightadjustment);
                    this.Controls.Add(currentInfoPanelView);
                }
                
            }

            return success;
        }

        public override bool setGrid(int chartIndex)
        {
            bool success = false;
            Keywords datalayer = new Keywords();
            this.currentGrid = new KeywordDatagridView(datalayer.TABLE_NAME, suiteStatusBar, currentModule);
            // The undo entries of the grid carry the slot of its chart.
            this.currentGrid.CurrentChartIndex = this.currentChartIndex;
            if (this.currentGrid != null)
            {
                if (this.currentInfoPanelView != null)
                {
                    // This depends on setInfoPanelView having run first, which LoadChart ensures;
                    // without a panel, the parent ID is not set here.
                    this.currentGrid.CurrentParentID = currentInfoPanelView.currentID;
                }
                this.currentGrid.mdiParent = this.mdiParent;
                this.currentGrid.Load();
                if (currentInfoPanelView != null)
                {
                    // After loading, the grid is placed directly below the info panel, at the left
                    // edge.
                    this.currentGrid.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
                }
                currentGrid.Left = 0;

                datalayer = null;
                success = true;
                if (success)
                {
                    // Format "g" gives the mode's name, for example "Trial" for the default mode.
                    this.currentGrid.CurrentEditionTypeName = Enum.Format(typeof(Mode), CurrentMode, "g");
                    this.Controls.Add(currentGrid);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false and saves nothing when there is no info panel or its save fails. Otherwise
        /// the result follows the grid save, and the add/edit form's save result does not affect
        /// it; after that save the module's available panel is refreshed. Dirty flags are cleared
        /// only on success, so isSaveNeeded keeps reporting true after a failed save.
        /// </summary>
        public override bool SaveChart()
        {
            bool success = false;

            if (currentInfoPanelView != null)
            {
                success = currentInfoPanelView.Save();
            }

            if (success)
            {
                if (currentGrid != null)
                {
                    success = currentGrid.Save();
                }

                if (currentForm != null)
                {
                    currentForm.Save();
                    if (currentModule != null)
                    {
                        currentModule.UpdateAvailablePanel();
                    }
                }
            }

            if (success)
            {
                setAllDirtyFlag(false);
            }

            return success;
        }

        /// <summary>
        /// Returns the grid's ID column name, or an empty string when there is no grid.
        /// </summary>
        public override string getRowIDColumnName()
        {
            string returnvalue = "";

            if (currentGrid != null)
            {
                returnvalue = currentGrid.COLUMNNAME_ID;
            }

            return returnvalue;
        }
    }
}
