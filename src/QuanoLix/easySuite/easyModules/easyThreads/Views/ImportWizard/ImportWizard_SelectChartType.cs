using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
    /// <summary>
    /// This class represents the view on the ImportWizard form which allows
    /// the user to select the type of chart the file is imported into.
    /// It derives from IImportWizard and stores user input in the ImportManager.
    /// 
    /// It is part of the presentation layer.
    /// </summary>
    public class ImportWizard_SelectChartType : IImportWizard
    {
        #region CONST variables
        //page especific constant
        private const string MODULENAME = "ImportWizard_SelectChartType.cs";
        #endregion

        #region Constructors
        /// <summary>
        /// Every constructor creates its own ImportManager and calls SetDelimiters, so each page
        /// instance holds separate import state from the other pages.
        /// </summary>
        public ImportWizard_SelectChartType(easyModule currentmodule)
        {
            currentModule = currentmodule;
            this.importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        public ImportWizard_SelectChartType(int moduleid, easyModule currentmodule)
        {
            currentModuleID = moduleid;
            currentModule = currentmodule;
            // This overload passes the module id on to the ImportManager; the first constructor
            // leaves currentModuleID at its default.
            this.importManager = new ImportManager(moduleid, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        public ImportWizard_SelectChartType(OpenChartsManager openchartsmanager, int moduleid, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            currentModule = currentmodule;
            this.importManager = new ImportManager(openchartsmanager, moduleid, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method sets the properties of the form elements.
        /// </summary>
        public override void SetControls()
        {
            // The chart type is saved here and restored near the end of this method, because
            // checking the Thread Chart button below fires its CheckedChanged handler, which
            // overwrites chartType with DesignChart.
            IChartView.ChartTypes holdcharttype = chartType;

            //This method can be called to refresh the labels and ensure they contain the desired value
            components = new Container();
            #region Chart Type Information
            //Radio Button Chart Type
            if (radioButtonChartType_ChartThread != null)
            {
                radioButtonChartType_ChartThread.Visible = true;
                radioButtonChartType_ChartThread.Location = new System.Drawing.Point(71, 90);
                // Checking this button forces Thread Chart as the visible choice on every call;
                // SetFormFieldValues, which runs after this in Form_Load, re-checks the button
                // that matches the restored chartType.
                radioButtonChartType_ChartThread.Checked = true;
                radioButtonChartType_ChartThread.Text = "Thread Chart";
                radioButtonChartType_ChartThread.BringToFront();
            }
            if (radioButtonChartType_Inventory != null)
            {
                radioButtonChartType_Inventory.Visible = true;
                radioButtonChartType_Inventory.Location = new System.Drawing.Point(71, 114);
                radioButtonChartType_Inventory.Text = "My Inventory";
                radioButtonChartType_Inventory.BringToFront();
            }
            if (radioButtonChartType_Favorites != null)
            {
                radioButtonChartType_Favorites.Visible = true;
                radioButtonChartType_Favorites.Location = new System.Drawing.Point(71, 138);
                radioButtonChartType_Favorites.Text = "My Favorites";
                radioButtonChartType_Favorites.BringToFront();
            }
            if (radioButtonChartType_SystemThreadChart != null)
            {
                radioButtonChartType_SystemThreadChart.Visible = true;
                radioButtonChartType_SystemThreadChart.Location = new System.Drawing.Point(71, 162);
                radioButtonChartType_SystemThreadChart.Text = "System Threads";
                radioButtonChartType_SystemThreadChart.BringToFront();
            }
            #endregion

            #region Buttons
            if (buttonBack != null)
                buttonBack.Enabled = true;
            #endregion

            #region Label Information
            if (labelDescription != null)
                labelDescription.Text = "Click Next to select a chart.";
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "Select a chart type to import the file into.";
            }
            #endregion

            // Restores the chart type the user had picked before the Thread Chart button was
            // forced on above; without this a Back or a failed validation would always reset the
            // choice to Thread Chart.
            chartType = holdcharttype;

            //force the focus to the Next button
            if (buttonNext != null)
                buttonNext.Focus();
        }



        /// <summary>
        /// This method hides all of the form's specific controls (user interface).
        /// </summary>
        public override void HideControls()
        {
            if (radioButtonChartType_ChartThread != null)
            {
                radioButtonChartType_ChartThread.Visible = false;
            }
            if (radioButtonChartType_Inventory != null)
            {
                radioButtonChartType_Inventory.Visible = false;
            }
            if (radioButtonChartType_Favorites != null)
            {
                radioButtonChartType_Favorites.Visible = false;
            }
            if (radioButtonChartType_SystemThreadChart != null)
            {
                radioButtonChartType_SystemThreadChart.Visible = false;
            }
            Refresh();
        }

        /// <summary>
        /// Initializes all form specific settings when the form is first loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Load(Object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                bool result = false;
                if (this.importManager != null)
                {
                    // The result is not checked, so a failed table setup does not stop the page
                    // from loading.
                    result = this.importManager.SetDataTables(chartType);
                }
                // SetControls must run before SetFormFieldValues, because SetControls checks
                // Thread Chart and SetFormFieldValues then checks the radio button for the stored
                // chart type.
                SetControls();
                SetFormFieldValues();

                //force the panel sizes to be refreshed and shown on the screen
                this.Form_Resize(sender, e);
            }
            catch (Exception exc)
            {
                // Errors are logged and swallowed, so a failure here leaves the page partly set up
                // instead of closing the wizard.
                errorLogger.LogError(MODULENAME, "Form_Load()", exc.Message, exc.StackTrace, exc);
            }
        }

        /// <summary>
        /// This method is called when the form.Resize event occurs. 
        /// </summary>
        public override void Form_Resize(Object sender, EventArgs e)
        {
            try
            {
                // Each control is placed below the one above it, so the order of these blocks
                // matters: the label first, then the radio buttons from top to bottom.
                int displaywidth = 0;

                //Calculate the Current Process Label Size
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null)
                        labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        // The label spans the details panel minus a margin on each side; with a
                        // 500-wide panel and a margin of 10, Left is 10 and the width is 480.
                        displaywidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A MaximumSize height of 0 leaves the height open, so a long message
                        // wraps to more lines instead of running past the panel.
                        labelCurrentProcess.MaximumSize = new System.Drawing.Size(displaywidth, 0);
                        labelCurrentProcess.Width = displaywidth;
                    }
                }

                #region Chart Type Information
                //Radio Button Chart
                if (radioButtonChartType_ChartThread != null)
                {
                    if (labelCurrentProcess != null)
                    {
                        radioButtonChartType_ChartThread.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                        radioButtonChartType_ChartThread.Left = widthMargin;
                    }
                    if (panelDetails != null)
                        radioButtonChartType_ChartThread.Width = panelDetails.Width - widthMargin - radioButtonChartType_ChartThread.Left;
                }

                //Radio Button Inventory
                if (radioButtonChartType_Inventory != null)
                {
                    if (radioButtonChartType_ChartThread != null)
                    {
                        radioButtonChartType_Inventory.Top = radioButtonChartType_ChartThread.Top + radioButtonChartType_ChartThread.Height + heightMargin;
                        radioButtonChartType_Inventory.Left = widthMargin;
                    }
                    if (panelDetails != null)
                        radioButtonChartType_Inventory.Width = panelDetails.Width - widthMargin - radioButtonChartType_Inventory.Left;
                }

                //Radio Button Favorites
                if (radioButtonChartType_Favorites != null)
                {
                    if (radioButtonChartType_Inventory != null)
                    {
                        radioButtonChartType_Favorites.Top = radioButtonChartType_Inventory.Top + radioButtonChartType_Inventory.Height + heightMargin;
                        radioButtonChartType_Favorites.Left = widthMargin;
                    }
                    if (panelDetails != null)
                        radioButtonChartType_Favorites.Width = panelDetails.Width - widthMargin - radioButtonChartType_Favorites.Left;
                }

                //Radio Button System Threads
                if (radioButtonChartType_SystemThreadChart != null)
                {
                    // This null test is on the Thread Chart button, yet the line below reads the
                    // Favorites button, which has no null test of its own.
                    if (radioButtonChartType_ChartThread != null)
                    {
                        // Stacks this button under Favorites, the last button above it, so the
                        // four buttons form one column with heightMargin between them.
                        radioButtonChartType_SystemThreadChart.Top = radioButtonChartType_Favorites.Top + radioButtonChartType_Favorites.Height + heightMargin;
                        radioButtonChartType_SystemThreadChart.Left = widthMargin;
                    }
                    if (panelDetails != null)
                        radioButtonChartType_SystemThreadChart.Width = panelDetails.Width - widthMargin - radioButtonChartType_SystemThreadChart.Left;
                }
                #endregion

                // Brings the wizard form back in front after layout, because the controls were
                // repositioned while the form may have been behind its parent.
                if (importWizardForm != null)
                {
                    importWizardForm.BringToFront();
                }
                Refresh();
            }
            catch (Exception exc)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", exc.Message, exc.StackTrace, exc);
            }
        }

        /// <summary>
        /// This method hides the chart type radio buttons and goes back to the
        /// select file page.
        /// </summary>
        public override void buttonBack_Click(Object sender, EventArgs e)
        {
            //Set the radio buttons back to invisible
            if (radioButtonChartType_ChartThread != null)
            {
                radioButtonChartType_ChartThread.Visible = false;
            }
            if (radioButtonChartType_Inventory != null)
            {
                radioButtonChartType_Inventory.Visible = false;
            }
            if (radioButtonChartType_Favorites != null)
            {
                radioButtonChartType_Favorites.Visible = false;
            }
            if (radioButtonChartType_SystemThreadChart != null)
            {
                radioButtonChartType_SystemThreadChart.Visible = false;
            }

            // The radio buttons are hidden before the switch because they are shared with the
            // other pages and would otherwise stay visible on the select file page.
            OpenSelectFile();
        }

        /// <summary>
        /// This method validates the selected chart type and then opens the
        /// select chart or select brand page.
        /// </summary>
        public override void buttonNext_Click(Object sender, EventArgs e)
        {
            // Syncs the radio buttons with chartType before validating, so ValidateForm sees the
            // type the user last picked.
            SetFormFieldValues();
            if (labelDescription != null)
            {
                labelDescription.Text = "Please wait while the chart type is validated.";
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Validating the chart type ...";
            }
            // Refresh makes the waiting text appear before the validation, which may block the UI
            // thread.
            Refresh();

            bool valid = ValidateForm();
            if (valid)
            {
                // Only Threads (the system thread chart) leads to the brand page; the other three types go to the
                // chart page, and a type outside these four does nothing.
                switch (this.chartType)
                {
                    case (IChartView.ChartTypes.DesignChart):
                        OpenSelectChart();
                        break;
                    case (IChartView.ChartTypes.Threads):
                        OpenSelectBrand();
                        break;
                    case (IChartView.ChartTypes.Inventory):
                        OpenSelectChart();
                        break;
                    case (IChartView.ChartTypes.Favorites):
                        OpenSelectChart();
                        break;
                }
            }
            else
            {
                // On a failed validation the page is drawn again, which also puts back the prompt
                // text replaced above.
                SetControls();
            }
        }

        /// <summary>
        /// This method is called when the radioButtonChartType_ChartThread Radio Button is Checked
        /// </summary>
        public override void radioButtonChartType_ChartThread_CheckedChanged(Object sender, EventArgs e)
        {
            if (radioButtonChartType_ChartThread != null)
            {
                // CheckedChanged fires for both the button being checked and the one being
                // cleared, so only the checked one may set chartType.
                if (radioButtonChartType_ChartThread.Checked)
                {
                    chartType = IChartView.ChartTypes.DesignChart;
                }
            }
        }

        /// <summary>
        /// This method is called when the radioButtonChartType_Inventory Radio Button is Checked
        /// </summary>
        public override void radioButtonChartType_Inventory_CheckedChanged(Object sender, EventArgs e)
        {
            if (radioButtonChartType_Inventory != null)
            {
                if (radioButtonChartType_Inventory.Checked)
                {
                    chartType = IChartView.ChartTypes.Inventory;
                }
            }
        }

        /// <summary>
        /// This method is called when the radioButtonChartType_Favorites Radio Button is Checked
        /// </summary>
        public override void radioButtonChartType_Favorites_CheckedChanged(Object sender, EventArgs e)
        {
            if (radioButtonChartType_Favorites != null)
            {
                if (radioButtonChartType_Favorites.Checked)
                {
                    chartType = IChartView.ChartTypes.Favorites;
                }
            }
        }

        /// <summary>
        /// This method is called when the radioButtonChartType_SystemThreadChart Radio Button is Checked
        /// </summary>
        public override void radioButtonChartType_SystemThreadChart_CheckedChanged(Object sender, EventArgs e)
        {
            if (radioButtonChartType_SystemThreadChart != null)
            {
                if (radioButtonChartType_SystemThreadChart.Checked)
                {
                    chartType = IChartView.ChartTypes.Threads;
                }
            }
        }

        /// <summary>
        /// This method sets the current form type.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ImportWizardFormType.SelectChartType;
        }

        /// <summary>
        /// This method checks the radio button that matches the current chart type.
        /// </summary>
        public override void SetFormFieldValues()
        {
            // A chartType outside the four listed cases leaves all radio buttons as they are.
            switch (this.chartType)
            {
                case (IChartView.ChartTypes.DesignChart):
                    if (radioButtonChartType_ChartThread != null)
                    {
                        radioButtonChartType_ChartThread.Checked = true;
                    }
                    break;
                case (IChartView.ChartTypes.Threads):
                    if (radioButtonChartType_SystemThreadChart != null)
                    {
                        radioButtonChartType_SystemThreadChart.Checked = true;
                    }
                    break;
                case (IChartView.ChartTypes.Inventory):
                    if (radioButtonChartType_Inventory != null)
                    {
                        radioButtonChartType_Inventory.Checked = true;
                    }
                    break;
                case (IChartView.ChartTypes.Favorites):
                    if (radioButtonChartType_Favorites != null)
                    {
                        radioButtonChartType_Favorites.Checked = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// This method validates the form to ensure it can be submitted.
        /// </summary>
        /// <returns>True or False, boolean value</returns>
        public override bool ValidateForm()
        {
            bool returnvalue = true;
            string validationmsg = "";

            //If neither the Thread Chart, System Thread Chart, Inventory and Favorites have not been selected, display a message
            if (radioButtonChartType_ChartThread != null
                && radioButtonChartType_SystemThreadChart != null
                && radioButtonChartType_Inventory != null
                && radioButtonChartType_Favorites != null)
            {
                if ((!radioButtonChartType_ChartThread.Checked)
                    && (!radioButtonChartType_SystemThreadChart.Checked)
                    && (!radioButtonChartType_Inventory.Checked)
                    && (!radioButtonChartType_Favorites.Checked))
                {
                    validationmsg = "You must select a chart type.";
                    returnvalue = false;
                }
            }

            // The message is shown only through the ImportManager; with no manager the form still
            // fails without telling the user.
            if (!string.IsNullOrEmpty(validationmsg))
            {
                if (this.importManager != null)
                {
                    this.importManager.DisplayMessage(validationmsg, MessageBoxButtons.OK);
                }
            }

            return returnvalue;
        }
        #endregion
    }
}
