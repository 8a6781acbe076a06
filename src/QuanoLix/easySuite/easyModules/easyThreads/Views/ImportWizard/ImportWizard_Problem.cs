using System;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
    /// <summary>
    /// This class represents the view on the ImportWizard form which displays
    /// a message that there was something wrong with the import, together with the error message.
    /// It derives from IImportWizard.
    /// 
    /// It is part of the presentation layer.
    /// </summary>
    public class ImportWizard_Problem : IImportWizard
    {
        #region CONST variables
        //page especific constant
        private const string MODULENAME = "ImportWizard_Problem.cs";
        #endregion

        #region Constructors
        public ImportWizard_Problem(easyModule currentmodule)
        {
            currentModule = currentmodule;
            this.importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        public ImportWizard_Problem(int moduleid, easyModule currentmodule)
        {
            currentModuleID = moduleid;
            currentModule = currentmodule;
            this.importManager = new ImportManager(moduleid, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        public ImportWizard_Problem(OpenChartsManager openchartsmanager, int moduleid, easyModule currentmodule)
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
            // formType_From names the page that opened this one; from any page other than the
            // three below the buttons and labels are left as they were.
            switch (formType_From)
            {
                //This form is called from the SelectFile form
                case ImportWizardFormType.SelectFile:
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }
                    if (buttonNext != null)
                    {
                        // Coming from SelectFile the Next button keeps its text, while the other
                        // two cases relabel it Close; buttonNext_Click always closes the wizard
                        // either way.
                        buttonNext.Enabled = true;
                    }
                    if (labelDescription != null)
                        labelDescription.Text = "Problem encountered.";
                    if (labelCurrentProcess != null)
                    {
                        // The error text is joined to the message as is, so an empty errorMessage
                        // shows nothing after the colon.
                        labelCurrentProcess.Text = "There was a problem importing the file.  \n\nError message:  " + errorMessage;
                        labelCurrentProcess.Visible = true;
                    }
                    break;
                //This form is called from the SelectChartType form
                case ImportWizardFormType.SelectChartType:
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }
                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = true;
                        buttonNext.Text = "&Close";
                    }
                    if (labelDescription != null)
                        labelDescription.Text = "Problem encountered.";
                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "There was a problem importing the file.  \n\nError message:  " + errorMessage;
                        labelCurrentProcess.Visible = true;
                    }
                    break;
                //This form is called from the SelectChart form
                case ImportWizardFormType.SelectChart:
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }
                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = true;
                        buttonNext.Text = "&Close";
                    }
                    if (labelDescription != null)
                        labelDescription.Text = "Problem encountered.";
                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "There was a problem importing the file.  \n\nError message:  " + errorMessage;
                        labelCurrentProcess.Visible = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// This method hides all of the form's specific controls (user interface).
        /// </summary>
        public override void HideControls()
        {
            // This page adds no controls of its own, so there is nothing to hide beyond redrawing.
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
                // InitializeVariables is not called here, so currentFormType is not set to Problem
                // while this page loads.
                SetControls();

                //force the panel sizes to be refreshed and shown on the screen
                this.Form_Resize(sender, e);
            }
            catch (Exception exc)
            {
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
                int displaywidth = 0;

                //Calculate the Current Process Label Size
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null)
                        labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        // Same layout as the other pages so the message wraps inside the details
                        // panel.
                        displaywidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new System.Drawing.Size(displaywidth, 0);
                        labelCurrentProcess.Width = displaywidth;
                    }
                }
            }
            catch (Exception exc)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", exc.Message, exc.StackTrace, exc);
            }
        }

        /// <summary>
        /// This method closes the import wizard.
        /// </summary>
        public override void buttonNext_Click(Object sender, EventArgs e)
        {
            if (importWizardForm != null)
            {
                // Closing the whole form ends the wizard; with no form set the button does
                // nothing.
                importWizardForm.Close();
            }
        }

        /// <summary>
        /// This method sets the current form type.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ImportWizardFormType.Problem;
        }
        #endregion
    }
}
