using System;
using System.Windows.Forms;
using System.Drawing.Printing;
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
    /// <summary>
    /// Single website window: an info panel above an add/edit form for one website, not a grid.
    /// </summary>
    public class WebsiteChartView : IChartView
    {
        private const string MODULENAME = "WebsiteChartView.cs";
        private const string MENU_ITEM_NAME = "&Website";

        ///<summary>
		///WebsiteChartView Constructor, passes a standard set of variables into the View.
		///</summary> 
		///<param name = "paneltoolbarheight">System Parameter: Integer</param> 
		///<param name = "suitestatusbar">System Parameter: SuiteStatusBar</param>
		///<param name = "mdiparent">System Parameter: Form</param>
		///<param name = "currentmodule">System Parameter: easyModule</param>
		///<param name = "paneltoolbarpanel">System Parameter: Panel</param>
		///<exception cref="NullReferenceException">Throws caller a NullReferenceException 
		///</exception> 
        public WebsiteChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            this.CurrentChartType = ChartTypes.WebsiteChart;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.WebsiteChart.ToString());
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            // With no ID, the form opens for a website given only by currentID's default.
            this.chartController = new WebsiteChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        ///<summary>
		///WebsiteChartView Constructor, passes a standard set of variables into the View.
		///</summary> 
		///<param name = "id">System Parameter: Integer</param>
        ///<param name = "paneltoolbarheight">System Parameter: Integer</param> 
		///<param name = "suitestatusbar">System Parameter: SuiteStatusBar</param>
		///<param name = "mdiparent">System Parameter: Form</param>
		///<param name = "currentmodule">System Parameter: easyModule</param>
		///<param name = "paneltoolbarpanel">System Parameter: Panel</param>
		///<exception cref="NullReferenceException">Throws caller a NullReferenceException 
		///</exception> 
        public WebsiteChartView(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            // The ID is stored before the controller is built so the panel and form load this
            // website.
            this.currentID = id;
            this.CurrentChartType = ChartTypes.WebsiteChart;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.WebsiteChart.ToString());
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new WebsiteChartController(id, paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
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

        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                if (currentInfoPanelView != null)
                {
                    // Set the InfoPanelView's size on the screen.
                    int width = 0;
                    // The panel gets ten extra height units only when a form is present.
                    int height = 0;

                    if (currentForm != null)
                    {
                        height = 10;
                    }
                    // Eight is taken off the width, so the panel does not reach the client edge.
                    currentInfoPanelView.ResizePanel(this.ClientSize.Width - 8, width, height);
                }

                if (currentForm != null)
                {
                    int screenheight = this.ClientSize.Height;

                    if (this.WindowState == FormWindowState.Maximized)
                    {
                        if (chartController != null)
                        {
                            if (chartController.suiteStatusBar != null)
                            {
                                // When maximised, the status bar height is taken from the usable
                                // height, and four is added back.
                                screenheight = (this.ClientSize.Height - this.chartController.suiteStatusBar.Height) + 4;
                            }
                        }
                    }
                    if (currentInfoPanelView != null)
                    {
                        // The form is placed just below the panel's bottom edge.
                        currentForm.ResizePanel(this.ClientSize.Width - 8, screenheight, currentInfoPanelView.Top + currentInfoPanelView.Height);
                    }
                }

                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.SetGroupColumnsBounds();
                }

                // The panel toolbar is brought to the front on every resize, so it is not covered.
                BringPanelToolBarToFront();

                if (chartController != null)
                {
                    // A normal window whose top is above the toolbar's height is moved and its
                    // height reset, so the toolbar does not cover it.
                    if ((this.Top < chartController.panelToolBarHeight) && (this.WindowState == FormWindowState.Normal))
                    {
                        this.Form_Move(sender, e);
                        this.SetHeight();
                    }
                }
            }
            catch (Exception ex)
            {
                // Resize errors are logged and swallowed, so the window stays open.
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        ///<summary> 
		///Loads the chart using a keyed value.
		///</summary> 
		///<param name = "">System Parameters</param>
        ///<returns>Boolean success</returns>
		///<exception cref="OverflowException">Throws caller a OverflowException
		///</exception> 
        public override bool LoadChart(int chartIndex, int id)
        {
            bool success = false;

            this.currentChartIndex = chartIndex;
            // currentID must be set before the one-argument overload, which reads it for the panel
            // and form.
            this.currentID = id;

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

            success = setData(chartIndex);

            if (success)
            {
                // The panel is built before the form, so the form reference it receives is still
                // old; the link is set on success.
                success = setInfoPanelView(chartIndex, currentID);

                if (success)
                {
                    success = setForm(chartIndex, currentID);

                    if (success)
                    {
                        if (currentInfoPanelView != null)
                        {
                            this.currentChartTitle = currentInfoPanelView.labelChartTitle.Text;
                            this.Text = currentChartTitle;
                            currentInfoPanelView.Visible = true;
                            currentInfoPanelView.currentForm = currentForm;
                            currentInfoPanelView.Refresh();

                            if (currentForm != null)
                            {
                                currentForm.Visible = true; 
                            }
                            currentInfoPanelView.SetStatusBar();
                        }
                    } // if setform is success
                } // if setinformationview is success
            } // if setdata is success

            if (success)
            {
                if (chartController != null)
                {
                    this.Text = chartController.currentChartTitle;
                }

                if (currentInfoPanelView != null)
                {
                    int formHeight = 0;
                    // Zero height adjustment, with an offset of ten for the panel; the form goes
                    // under the panel's bottom.
                    currentInfoPanelView.ResizePanel(this.ClientSize.Width, formHeight, 10);

                    if (currentForm != null)
                    {
                        currentForm.ResizePanel(this.Width, this.Height, currentInfoPanelView.Top + currentInfoPanelView.Height);
                    }
                }
               
            } // if success
            else
            {
                // A failed load closes the window, yet focus and dirty flag reset below still run.
                this.Close();
            }

            if (currentForm != null)
            {
                currentForm.SetFirstFocus();
            }
            // Dirty flags are cleared even after a failed load, so a fresh window never counts as
            // changed.
            setAllDirtyFlag(false);
            return success;
        }

        public override bool setForm(int chartIndex, int id)
        {
            Websites datalayer = new Websites();
            // The form gets the website ID and currentDataRow from setData.
            this.currentForm = new WebsiteAddEditFormView(id, mdiParent, currentModule, this.currentDataRow);

            if (this.currentForm != null)
            {
                // Load runs before placement, so layout uses the loaded form.
                this.currentForm.Load();
                
                if (currentInfoPanelView != null)
                {
                        this.currentForm.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
                        this.currentForm.Left = 0;
                }
                this.Controls.Add(currentForm);
            }
            datalayer = null;
            return true;
        }

        public override bool setInfoPanelView(int chartIndex)
        {
            this.currentInfoPanelView = new WebsiteInfoPanelView(currentID, suiteStatusBar, currentForm,
                currentChartNumber, currentModule, mdiParent);

            if (currentInfoPanelView != null)
            {
                this.currentInfoPanelView.InitializePanel(panelToolBarHeight, chartIndex, currentChartNumber);
               
                int heightadjustment = 0;
                this.currentInfoPanelView.ResizePanel(this.Width, heightadjustment);
                this.Controls.Add(currentInfoPanelView);
            }

            return true;
        }

        public override bool setInfoPanelView(int chartIndex, int id)
        {
            this.currentInfoPanelView = new WebsiteInfoPanelView(id,
                suiteStatusBar, currentForm, currentChartNumber, currentModule, mdiParent);

            if (currentInfoPanelView != null)
            {
                this.currentInfoPanelView.InitializePanel(panelToolBarHeight, chartIndex, currentChartNumber);

                int heightadjustment = 0;
                this.currentInfoPanelView.ResizePanel(this.Width, heightadjustment);
                this.Controls.Add(currentInfoPanelView);
            }

            return true;
        }

        /// <summary>
        /// Printer settings come from the print dialog, else page setup; the form does the
        /// printing.
        /// </summary>
        public override void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            this.printDocument.DocumentName = this.Text;

            if (printDialog != null)
            {
                this.printerSettings = printDialog.PrinterSettings;
            }
            else
            {
                if (pageSetupDialog != null)
                {
                    this.printerSettings = pageSetupDialog.PrinterSettings;
                }
            }
            if (currentForm != null)
            {
                currentForm.Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings);
            }
        }
        
        /// <summary>
        /// Always returns an empty string; this window has no grid ID column.
        /// </summary>
        public override string getRowIDColumnName()
        {
            string returnvalue = "";

            if (currentForm != null)
            {
            }

            return returnvalue;
        }

        public override bool SaveChart()
        {
            bool success = false;

            if (currentInfoPanelView != null)
            {
                success = currentInfoPanelView.Save();
            }

            if (success)
            {
                if (currentForm != null)
                {
                    success = currentForm.Save();
                    if (success)
                    {
                        if (currentInfoPanelView != null)
                        {
                            // A save may create a new website; the panel takes the form's ID so
                            // later saves update that row.
                            currentInfoPanelView.currentID = currentForm.currentID;
                        }
                    }
                }
            }

            if (success)
            {
                setAllDirtyFlag(false);
                // The saved website is added to the available panel under its categories (or its
                // entry there is updated), then all open charts refresh; a failure at either step
                // makes the save fail.
                int tabcharttype = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.WebsiteChart.ToString());
                success = currentModule.AddToAvailablePanel(tabcharttype, currentForm.currentID);
                if (success)
                {
                    success = currentModule.UpdateOpenCharts();
                }
            }

            return success;
        }
    }

}
