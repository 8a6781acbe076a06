using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
    /// <summary>
    /// form logic of import wizard which lets users import binary, <c>PES</c> and <c>JEF</c> files into easyThreads application
    /// </summary>
    public class ImportWizard_Congratulations : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_Congratulations.cs";

        /// <summary>
        /// Set the delimiters for all grid views related to easyModules
        /// </summary>
        public ImportWizard_Congratulations(easyModule currentmodule)
        {     
            SetDelimiters();
            currentModule = currentmodule;
            // progressBar and labelCurrentProcess are read here as they stand in the base class
            // when the constructor runs, so ImportManager receives whatever those fields hold at
            // that moment; controls assigned to them later are not seen by it.
            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
        }

        /// <summary>
        /// Set the delimiters for all grid views related to easyModules
        /// </summary>
        public ImportWizard_Congratulations(int moduleid, easyModule currentmodule)
        {
            SetDelimiters();
            currentModuleID = moduleid;
            SetDelimiters();
            currentModule = currentmodule;
            importManager = new ImportManager(currentModuleID, progressBar, labelCurrentProcess, currentModule);
        }

        /// <summary>
        /// Set the delimiters for all grid views related to easyModules
        /// </summary>
        public ImportWizard_Congratulations(OpenChartsManager openchartsmanager, int moduleid, easyModule currentmodule)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            SetDelimiters();
            currentModule = currentmodule;
            currentModuleID = moduleid;
            importManager = new ImportManager(openChartsManager, currentModuleID, progressBar, labelCurrentProcess, currentModule);
        }

        /// <summary>
        /// Set the <c>form specific</c> controls for the <c>ImportWizard_Congratulations</c> form
        /// </summary>
        public override void SetControls()
        {
            if (buttonBack != null)
            {
                // Going back is disabled because the import has already run, so only Finish is
                // offered on this page.
                buttonBack.Enabled = false;
            }
            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
                buttonNext.Text = buttonText_Finish;
            }
            if (progressBar != null)
            {
                // The progress bar carried over from the import page is hidden, since no work
                // remains once this page is shown.
                progressBar.Visible = false;
            }
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Finish to close the Import Wizard.";
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Congratulations, your file has been successfully imported.";
                labelCurrentProcess.Visible = true;
            }
            Refresh();
        }

        /// <summary>
        /// Hides the <c>form specific</c> controls for the <c>ImportWizard_Congratulations</c> form
        /// </summary>
        public override void HideControls()
        {
            ;
        }

        /// <summary>
        /// Acts as the constructor for the <c>ImportWizard_Congratulations</c> form
        /// </summary>
        /// <param name="sender"><c>ImportWizard_Congratulations</c> form</param>
        /// <param name="eventArgs">events related to the form like load, refresh etc.</param>
        public override void Form_Load(object sender, EventArgs eventArgs)
        {
            try
            {
                InitializeVariables();
                SetControls();
                // Resize is called after SetControls so the label is placed using its success text
                // and visible state.
                Form_Resize(sender, eventArgs);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Called when the <c>ImportWizard_Congratulations</c> is resized
        /// </summary>
        /// <param name="sender">ImportWizard_Congratulations</param>
        /// <param name="eventArgs">events related to the form like load, refresh etc.</param>
        public override void Form_Resize(object sender, EventArgs eventArgs)
        {
            try
            {
                int width;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null)
                        labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        // Because Left equals widthMargin, the label ends one margin from the
                        // right edge of the panel; with a panel 500 wide and a margin 10 this
                        // gives 480.
                        width = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A maximum height of zero leaves the height unbounded, so a long message
                        // wraps within this width instead of running off the panel.
                        labelCurrentProcess.MaximumSize = new Size(width, 0);
                        labelCurrentProcess.Width = width;
                    }
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// moves on to the previous screen in the <c>ImportWizard_Congratulations</c>
        /// </summary>
        /// <param name="sender">ImportWizard_Congratulations</param>
        /// <param name="eventArgs">event related to the button click</param>
        public override void buttonBack_Click(object sender, EventArgs eventArgs)
        {            
            OpenPreviousForm();
            if (buttonNext != null)
            {
                // The Next button text is reset because this page had relabelled it as Finish.
                buttonNext.Text = buttonText_Next;
            }
        }

        /// <summary>
        /// moves on to the next screen in the <c>ImportWizard_Congratulations</c>
        /// </summary>
        /// <param name="sender">ImportWizard_Congratulations</param>
        /// <param name="eventArgs">event related to the button click</param>
        public override void buttonNext_Click(object sender, EventArgs eventArgs)
        {
            if (importWizardForm != null)
            {
                // Setting DialogResult before Close lets the caller that opened the wizard as a
                // dialog see OK as the result.
                importWizardForm.DialogResult = DialogResult.OK;
                if (mdiParent != null)
                {
                    // The parent window is refreshed before the wizard closes so that newly
                    // imported charts are drawn behind it.
                    mdiParent.Refresh();
                }
                importWizardForm.Close();
            }
        }

        /// <summary>
        /// Intializes form specific variables in the <c>ImportWizard_Congratulations</c>
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ImportWizardFormType.Congratulations;
        }
    }

    /// <summary>
    /// form logic of import wizard which lets users import binary, <c>PES</c> and <c>JEF</c> files into easyThreads application
    /// </summary>
    public class ImportWizard_Import : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_Import.cs";

        /// <summary>
        /// Set the delimiters for all grid views related to easyModules
        /// </summary>
        public ImportWizard_Import(easyModule currentmodule)
        {
            currentModule = currentmodule;
            // The manager is built before SetDelimiters runs, so it receives progressBar and
            // labelCurrentProcess as they are at construction time rather than after any later
            // setup.
            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// Set the delimiters for all grid views related to easyModules
        /// </summary>
        public ImportWizard_Import(int moduleid, easyModule currentmodule)
        {
            currentModuleID = moduleid;
            currentModule = currentmodule;
            importManager = new ImportManager(moduleid, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// Set the delimiters for all grid views related to easyModules
        /// </summary>
        public ImportWizard_Import(OpenChartsManager openchartsmanager, int moduleid, IChartView.ChartTypes charttype, easyModule currentmodule)
        {
            chartType = charttype;
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            currentModule = currentmodule;           
            importManager = new ImportManager(openchartsmanager, moduleid, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// Set the <c>form specific</c> controls for the <c>ImportWizard_Import</c> form
        /// </summary>
        public override void SetControls()
        {
            if (labelDescription != null)
            {
                labelDescription.Text = "Please wait while the file(s) are being imported.";
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Importing the file(s) ...";
                labelCurrentProcess.Height = 45;
            }
            if (progressBar != null)
            {
                if (buttonNext != null)
                {
                    // The progress bar sits one margin above the Next button; its own height is
                    // subtracted so that its bottom edge, not its top, lands there.
                    progressBar.Top = buttonNext.Top - heightMargin - progressBar.Height;
                }
            }
            if (pictureBoxDesignImage != null)
            {
                if (labelCurrentProcess != null)
                {
                    pictureBoxDesignImage.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }
                if (progressBar != null)
                {
                    // The height fills the space from the picture box top down to one margin above
                    // the progress bar, so the progress bar must already be positioned above the
                    // Next button before this runs.
                    pictureBoxDesignImage.Height = progressBar.Top - heightMargin - pictureBoxDesignImage.Top;
                }
                if (panelDetails != null)
                {
                    pictureBoxDesignImage.Width = panelDetails.Width - heightMargin * 2;
                }
                pictureBoxDesignImage.Left = heightMargin;
                // Together with the next check this makes the picture box square, using the
                // smaller of its two sides, so the design image is never stretched wider or taller
                // than the space between the label and the progress bar.
                if (pictureBoxDesignImage.Height > pictureBoxDesignImage.Width)
                {
                    pictureBoxDesignImage.Height = pictureBoxDesignImage.Width;
                }
                if (pictureBoxDesignImage.Width > pictureBoxDesignImage.Height)
                {
                    pictureBoxDesignImage.Width = pictureBoxDesignImage.Height;
                }
                if (panelDetails != null)
                {
                    // Centring is done only after the box is squared, because the left edge
                    // depends on the final width; for a panel 400 wide and a box 300 wide the left
                    // edge becomes 50.
                    pictureBoxDesignImage.Left = (panelDetails.Width - pictureBoxDesignImage.Width) / 2;
                }
            }
            if (progressBar != null)
            {
                progressBar.Visible = true;
                progressBar.Enabled = true;
                progressBar.BringToFront();
                progressBar.Refresh();
            }
            if (labelDescription != null)
            {
                labelDescription.BringToFront();
                labelDescription.Refresh();
            }
            if (buttonNext != null)
            {
                // Both navigation buttons are disabled while the page shows the import in
                // progress, so the user cannot leave or start it again until buttonNext_Click
                // finishes its work.
                buttonNext.Enabled = false;
            }
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
            }
            Refresh();
        }

        /// <summary>
        /// Hides the <c>form specific</c> controls for the <c>ImportWizard_Import</c> form
        /// </summary>
        public override void HideControls()
        {
            if (progressBar != null)
            {
                progressBar.Visible = false;
            }
            if (pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Visible = false;
            }
            Refresh();
        }

        /// <summary>
        /// Acts as the constructor for the <c>ImportWizard_Import</c> form
        /// </summary>
        /// <param name="sender"><c>ImportWizard_Import</c> form</param>
        /// <param name="eventArgs">events related to the form like load, refresh etc.</param>
        public override void Form_Load(object sender, EventArgs eventArgs)
        {
            try
            {
                InitializeVariables();
                bool settables = false;
                if (importManager != null)
                {
                    // The data tables for the chart type are prepared before the controls are
                    // shown; the returned flag is stored but does not affect what the page shows
                    // next.
                    settables = importManager.SetDataTables(chartType);
                }
                SetControls();
                SetFormFieldValues();
                // Resize is called once at load so the label, progress bar and picture box are
                // positioned before the first user interaction, not only when the window size
                // changes.
                Form_Resize(sender, eventArgs);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Called when the <c>ImportWizard_Import</c> is resized
        /// </summary>
        /// <param name="sender">ImportWizard_Import</param>
        /// <param name="eventArgs">events related to the form like load, refresh etc.</param>
        public override void Form_Resize(object sender, EventArgs eventArgs)
        {
            try
            {
                int width;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null)
                        labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        width = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(width, 0);
                        labelCurrentProcess.Width = width;
                    }
                }
                if (progressBar != null)
                {
                    progressBar.Left = widthMargin;
                    if (panelLine5 != null)
                    {
                        progressBar.Top = panelLine5.Top - heightMargin - progressBar.Height;
                        // Width is computed only when panelLine5 exists, but it reads panelDetails
                        // without checking it; any exception here is caught and logged by the
                        // surrounding handler, and the remaining layout steps are skipped.
                        progressBar.Width = panelDetails.Width - widthMargin - progressBar.Left;
                    }                    
                }
                if (pictureBoxDesignImage != null)
                {
                    if (labelCurrentProcess != null)
                    {
                        // The label height is doubled here, leaving extra room below the label
                        // text, which differs from the single height used in SetControls; the
                        // resize layout overrides the top set there.
                        pictureBoxDesignImage.Top = labelCurrentProcess.Top + 
                                                    (labelCurrentProcess.Height * 2) +
                                                    heightMargin;
                        if (panelDetails != null)
                            pictureBoxDesignImage.Left = (panelDetails.Width - pictureBoxDesignImage.Width) / 2;
                        if(progressBar != null)
                            pictureBoxDesignImage.Height = progressBar.Top - pictureBoxDesignImage.Top - heightMargin;
                    }
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// moves on to the previous screen in the <c>ImportWizard_Import</c>
        /// </summary>
        /// <param name="sender">ImportWizard_Import</param>
        /// <param name="eventArgs">event related to the button click</param>
        public override void buttonBack_Click(object sender, EventArgs eventArgs)
        {            
            OpenPreviousForm();
        }

        /// <summary>
        /// moves on to the next screen in the <c>ImportWizard_Import</c>
        /// </summary>
        /// <param name="sender">ImportWizard_Import</param>
        /// <param name="eventArgs">event related to the button click</param>
        public override void buttonNext_Click(object sender, EventArgs eventArgs)
        {           
            // The import runs only when validation passes; otherwise the page controls are
            // restored so the user can try again.
            bool validated = ValidateForm();
            if (validated)
            {
                bool successfulimport = ImportFiles();
                // The form is repainted before navigating so the final progress and status text
                // are drawn even though the import ran on the UI thread.
                Refresh();
                if (successfulimport)
                {
                    OpenCongratulations();
                }
                else
                {
                    // This fallback text is shown whenever the manager is missing or reports no
                    // error message of its own.
                    string errorMessage = "Unknown error message";
                    if (importManager != null)
                    {
                        if(importManager.errorMessage != null)
                        {
                            errorMessage = importManager.errorMessage;
                        }
                    }
                    // The problem page receives the from and to form types so it can route the
                    // user back into the wizard.
                    OpenProblem(errorMessage, formType_From, formType_To);
                }
            }
            else
            {
                SetControls();
            }
        }

        /// <summary>
        /// Intializes form specific variables in the <c>ImportWizard_Import</c>
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ImportWizardFormType.Import;
        }

        /// <summary>
        /// validates the form
        /// </summary>
        /// <returns>true if valid, otherwise false</returns>
        public override bool ValidateForm()
        {
            // With customMessage always empty, this method always returns true and never displays
            // a message.
            bool varify = true;
            string customMessage = "";

            if (!string.IsNullOrEmpty(customMessage))
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(customMessage, MessageBoxButtons.OK);
                }
            }

            return varify;
        }
    }
}
