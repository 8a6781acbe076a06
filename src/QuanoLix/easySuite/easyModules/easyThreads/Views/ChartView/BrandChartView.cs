/*
 * Shows the brands chart as a window. The constructor fixes the chart type and builds a
 * BrandChartController with the same settings. LoadChart asks that controller for an info panel
 * and a grid, adds both to the form and lays them out. Loading runs in a fixed order (data, then
 * info panel, then grid), and a failed step closes the window. Closing asks to save when
 * IsSaveNeeded reports pending edits, then clears the Brand check on the module's view menu.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView
{
    public class BrandChartView : QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView
    {
        private const string MODULENAME = "BrandChartView.cs";
        public BrandChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            //
            // Required for Windows Form Designer support: the base constructor runs InitializeComponent; a
            // second run here hooked Closing and Closed twice, so the save question came again after a No.
            //

            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            // The type name is parsed back into ChartTypes and cast, so currentChartTypeID holds
            // the numeric value of Brands; LoadChart later passes it to the module's
            // UpdateUnsavedDataInChart.
            currentChartTypeID = (int)Enum.Parse(typeof(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes), QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.Brands.ToString());

            // The controller gets the same toolbar height, status bar, parent and module, and
            // builds the info panel and grid that this view adds to its controls.
            chartController = new BrandChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule);
        }

        public override void Form_Load(Object sender, EventArgs e)
        {
            // Setup errors are logged under this file's module name and are not rethrown from the
            // Load handler.
            try
            {
                currentChartType = ChartTypes.Brands;

                this.AllowDrop = false;
                printDocument.DocumentName = this.Text;

                this.HScroll = true;
                this.VScroll = true;
                this.AutoScroll = true;

                // Runs the resize handler once so the layout matches the starting size before any
                // resize event arrives.
                Form_Resize(sender, e);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        public override void Form_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool saved = false;
            // The window stays open only when the user answers Yes and the save fails, unless the
            // module closes.
            bool isSaveNeeded = IsSaveNeeded();

            if (isSaveNeeded == true)
            {
                string sMessage = GetSaveMessage();
                DialogResult result = MsgBox(sMessage, "Save", MessageBoxButtons.YesNo);
                // Declining the save drops the unsaved edits once the chart is closed (Form_Closed): a later
                // chart may still cancel File > Exit, and this one then keeps them, shown and stored alike.
                isSaveDeclined = result != DialogResult.Yes;

                if (result == DialogResult.Yes)
                {
                    saved = SaveChart();
                    if (saved == false && !isModuleClosing)
                    {
                        e.Cancel = true;
                        // Returning here skips unchecking the Brand menu item, so it stays checked
                        // while the chart stays open.
                        return;
                    }
                }
            }

            // Reached when no save was needed, the user answered No, the save succeeded, or the
            // module is closing.
            if (currentModule != null)
            {
                if (currentModule.viewMenuUtility != null)
                {
                    currentModule.viewMenuUtility.SetCheckedStatus("&Brand", false);
                }
            }
        }

        /// <summary>
        /// Drops the edits declined and tells the module the chart is gone, once it is closed, as every chart does
        /// (IChartView.Form_Closed): a later chart may cancel File > Exit, and the brand chart then stays open with its edits.
        /// </summary>
        public override void Form_Closed(object sender, System.EventArgs e)
        {
            base.Form_Closed(sender, e);
        }

        public override bool LoadChart(int chartIndex, string fileName, string location, string size, string windowState)
        {
            bool success = false;

            // The chart loads first; the saved location, size and window state strings are applied
            // afterwards through SetWindow.
            success = LoadChart(chartIndex);
            SetWindow(location, size, windowState);

            return success;
        }

        public override bool LoadChart(int chartIndex)
        {
            bool success = false;

            currentChartIndex = chartIndex;
            currentFilePath = "";
            currentChartType = ChartTypes.Brands;

            // Each step runs only if the one before succeeded (SetData, then SetInfoPanelView,
            // then SetGrid); the first false skips the rest and closes the form below.
            success = SetData(chartIndex);

            if (success == true)
            {
                success = SetInfoPanelView();
                if(success == true)
                {
                    success = SetGrid(chartIndex);

                    if (success == true)
                    {
                        if (currentInfoPanelView != null)
                        {
                            // The window title is taken from the info panel's chart title label,
                            // so it shows whatever the controller put there.
                            currentChartViewTitle = currentInfoPanelView.labelChartTitle.Text;
                            this.Text = currentChartViewTitle;
                            currentInfoPanelView.Visible = true;

                            // The panel is given the grid built by SetGrid before SetDatagridView
                            // is called, which is why this follows the grid step.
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
                                // Filters the grid to the row the info panel currently shows, by
                                // the panel's currentID.
                                currentDatagridView.ApplyFilter(currentInfoPanelView.currentID, false);
                            }
                        }

                        if (currentInfoPanelView != null)
                        {
                            currentInfoPanelView.SetStatusBar();
                        }
                        
                        int spacerTop = 0;
                        int spacerLeft = 0;
                        if (currentDatagridView != null)
                        {
                            // The panel is indented past the grid's left spacer and row headers:
                            // for example, spacerLeft 10 and RowHeaderWidth 40 give 50. The top
                            // spacer stays 0.
                            spacerLeft = currentDatagridView.spacerLeft + currentDatagridView.RowHeaderWidth;
                        }
                            
                        if (currentInfoPanelView != null)
                        {
                            currentInfoPanelView.ResizePanel(ClientSize.Width, spacerTop, spacerLeft);

                            if (currentDatagridView != null)
                            {
                                // The grid gets the form's size and starts at the panel's bottom
                                // edge; a panel at Top 0 with Height 120 puts the grid at 120.
                                currentDatagridView.resizeGrid(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                            }
                        }
                    }
                }
            }

            if (success == false)
            {
                // Any failed step closes the view, which raises the closing events and their save
                // check.
                Close();
            }

            return success;
        }


        public override bool SetInfoPanelView()
        {
            bool success = false;

            if (chartController != null)
            {
                // The toolbar panel is handed over before the controller builds the info panel,
                // which is sized to the current client width.
                chartController.parentToolBarPanel = this.parentToolBarPanel;
                currentInfoPanelView = chartController.SetInfoPanelView(ClientSize.Width);

                this.Controls.Add(currentInfoPanelView);
                // Success only means a controller exists; the panel it returns is added as it is.
                success = true;
            }

            return success; 
        }
            
        public override bool SetGrid(int chartIndex)
        {
            bool success = false;
    
            if (chartController != null)
            {
                // As with the info panel, the grid is built by the controller for this chart index
                // and added directly to the form.
                currentDatagridView = chartController.SetGrid(chartIndex);
                this.Controls.Add(currentDatagridView);
                success = true;
            }

            return success; 
        }
        
        public override string  GetRowIDColumnName()
	    {
            // Stays empty when there is no controller to ask.
            string  keyName    = "";

            if (chartController != null)
            {
                keyName = chartController.GetRowIDColumnName();
            }

		    return keyName;
	    }
    }
}
