using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImportWizard
{     
    /// <summary>
    /// Wizard step shown after a failure. It displays errorMessage and sets Back and Next according
    /// to formType_From, the step it came from.
    /// </summary>
    public class ImportWizard_Problem : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_Problem.cs";

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_Problem"/> class.
        /// </summary>
        public ImportWizard_Problem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_Problem"/> class.
        /// </summary>
        /// <param name="moduleid">The module identifier.</param>
        public ImportWizard_Problem(int moduleid)
        {
            // set the delimiters to the default [---DO NOT CHANGE THIS CODE---]
            SetDelimiters();

            // set the module id
            currentModuleID = moduleid;

        }
        #endregion

        #region public methods
        /// <summary>
        /// Sets the controls.
        /// </summary>
        public override void SetControls()
        {

            // set the labelPrevious
            if (buttonBack != null)
            {
                // Defaults are Back off and Next on. The switch below may turn Back on again.
                buttonBack.Enabled = false;
            }

            // set the buttonNext
            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }

            // set the description label
            if (labelDescription != null)
            {
                labelDescription.Text = "Problem encountered.";
            }

            // set the current process label
            if (labelCurrentProcess != null)
            {
                // The error text is inserted as it is. A null errorMessage concatenates as an
                // empty string.
                labelCurrentProcess.Text = "There was a problem importing.\n\nError message:  " + errorMessage;
                labelCurrentProcess.Visible = true;
                // The height is set here. Form_Resize later changes only the position, width and
                // maximum size.
                labelCurrentProcess.Height = 45;
            }

            // Any other source step keeps Back disabled and leaves Next's caption unchanged.
            switch (formType_From)
            {
                case ImportWizardForm.ImportWizardFormType.SelectFile:
                    // set the back button
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }
                    break;
                // Coming from the source step, Back stays available and Next becomes Close. The &
                // makes C its access key.
                case ImportWizardForm.ImportWizardFormType.SelectSourceType:
                    // set the back button
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }

                    // set the Next button
                    if (buttonNext != null)
                    {
                        buttonNext.Text = "&Close";
                    }
                    break;
                // Coming from the import step, Back stays disabled and Next only offers Close.
                case ImportWizardForm.ImportWizardFormType.Import:
                    // set the Next button
                    if (buttonNext != null)
                    {
                        buttonNext.Text = "&Close";
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the Load event of the Form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public override void Form_Load(System.Object sender, System.EventArgs e)
        {
            // Exceptions are logged, not rethrown, so the page stays open.
            try
            {
                // set the controls
                SetControls();
            }
            catch (Exception ex)
            {
                // log the error
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Handles the Resize event of the Form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public override void Form_Resize(System.Object sender, System.EventArgs e)
        {
            int maxwidth;

            try
            {
                // set the label
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        maxwidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(maxwidth, 0);
                        labelCurrentProcess.Width = maxwidth;
                    }
                }
            }
            catch (Exception ex)
            {
                // log the error
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public override void buttonNext_Click(System.Object sender, System.EventArgs e)
        {
            // Next closes the wizard whatever its caption. No DialogResult is set here, so Close
            // gives Cancel when the form was shown with ShowDialog.
            if (importWizardForm != null)
            {
                importWizardForm.Close();
            }
        }

        /// <summary>
        /// Initializes the variables.
        /// </summary>
        public override void InitializeVariables()
        {
            // initialize variables
            currentFormType = ImportWizardForm.ImportWizardFormType.Problem;
        }

        #endregion

    }      
}
