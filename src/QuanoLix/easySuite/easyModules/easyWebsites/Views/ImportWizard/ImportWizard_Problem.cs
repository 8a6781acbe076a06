/*
 * Shows the wizard's error page: which browser the import failed for and the error text, with a
 * Next button that closes the whole wizard. How Back and Next are set depends on which page opened
 * it, read from formType_From.
 */
using System;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ImportWizard
{
    public class ImportWizard_Problem
        : IImportWizard
    {
        //constants
        private const string MODULENAME = "ImportWizard_Problem.cs";

        #region CONSTRUCTORS

        public ImportWizard_Problem() : base()
        {
            
        }

        /// <summary>
        /// The base parameterless constructor runs implicitly, so this constructor calls
        /// SetDelimiters and stores the module ID itself.
        /// </summary>
        public ImportWizard_Problem(int moduleid)
        {
            //set the delimiters
            SetDelimiters();

            currentModuleID = moduleid;
        }

        #endregion

        #region SET CONTROLS

        /// <summary>
        /// Handles only the SelectFile and SelectBrowserType origins; any other formType_From
        /// leaves the shared controls as the previous page left them. Both cases enable Back and
        /// Next and show the browser name with errorMessage. Only the browser-page case relabels
        /// Next to Close; from file selection Next keeps its text, but a click still closes.
        /// </summary>
        public override void SetControls()
        {
            //hide or show controls as appropriate
            switch (formType_From)
            {
                case ImportWizardFormType.SelectFile:
                    //buttons
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }

                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = true;
                    }

                    //description
                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Problem encountered.";
                    }

                    //current process
                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "There was a problem importing your favorites from " + GetBrowserName(browserType) + ".\n\nError message:  " + errorMessage;
                        labelCurrentProcess.Visible = true;
                    }

                    break;

                case ImportWizardFormType.SelectBrowserType:
                    //buttons
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }

                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = true;
                        buttonNext.Text = "&Close";
                    }

                    //description
                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Problem encountered.";
                    }

                    //current process
                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "There was a problem importing your favorites from " + GetBrowserName(browserType) + ".\n\nError message:  " + errorMessage;
                        labelCurrentProcess.Visible = true;
                    }

                    break;
            }
        }
        #endregion

        #region FORM ACTIONS

        /// <summary>
        /// Runs only SetControls, logging and swallowing any exception.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                //set controls
                SetControls();

            }
            catch (Exception err)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", err.Message, err.StackTrace, err);
            }
        }

        #endregion

        #region BUTTON ACTIONS

      
        /// <summary>
        /// Next never advances here: whatever its text, it closes the host form without setting a
        /// DialogResult.
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            //close the whole form
            if (importWizardForm != null)
            {
                importWizardForm.Close();
            }
        }

        #endregion

        #region CONTROL FIELDS

        /// <summary>
        /// Marks this page as the Problem step.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ImportWizardFormType.Problem;
        }

        #endregion
    }
}
