using System;
using System.Windows.Forms;
using System.Drawing;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{
    /// <summary>
    /// This class represents the Convert Wizard Form - "Congratulations".
    /// </summary>
    public class ConvertWizard_Congratulations : IConvertWizard
    {
        // Class constants - messages/notifications
        private const String MODULENAME = "ConvertWizard_Congratulations.cs";

        /// <summary>
        /// This method is a constructor for the class.
        /// </summary>
        /// <param name="currentmodule"></param>
        public ConvertWizard_Congratulations(easyModule currentmodule)
        {
            // Set the delimiters
            this.SetDelimiters();

            // Set the libraries
            this.currentModule = currentmodule;

            this.convertManager = new ConvertManager(this.progressBar, this.labelCurrentProcess, this.currentModule);
        }

        /// <summary>
        /// This method is a constructor for the class.
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="currentmodule"></param>
        public ConvertWizard_Congratulations(Int32 moduleid, easyModule currentmodule)
        {
            // Set the delimiters
            this.SetDelimiters();

            // Set the module-ID
            this.currentModuleID = moduleid;

            // Set the delimiters
            this.SetDelimiters();

            // Set the libraries
            this.currentModule = currentmodule;

            // Only this overload passes the module-ID on to the manager, so currentModuleID must
            // be set before this line.
            this.convertManager = new ConvertManager(this.progressBar, this.labelCurrentProcess, this.currentModuleID, this.currentModule);
        }

        #region Methods - Controls, Form Fields
        /// <summary>
        /// This method sets the Form controls.
        /// </summary>
        public override void SetControls()
        {
            // Back button
            if (buttonBack != null)
            {
                // The conversion has already run when this page shows, so Back is turned off.
                this.buttonBack.Enabled = false;
            }

            // Next button
            if (buttonNext != null)
            {
                this.buttonNext.Enabled = true;
                // The same Next button now reads Finish, and buttonNext_Click on this page closes
                // the wizard instead of moving on.
                this.buttonNext.Text = this.buttonText_Finish;
            }

            // Progress bar
            if (progressBar != null)
            {
                this.progressBar.Visible = false;
            }

            // Description label
            if (this.labelDescription != null)
            {
                this.labelDescription.Text = "Click Finish to close the Convert Wizard.";
            }

            // Process label
            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Text = "Congratulations, your file(s) has been successfully converted." + System.Environment.NewLine;
                // convertFileResults is non-empty only when some formats failed. Its text is added
                // after the success line, so a partial success shows both messages.
                if (!string.IsNullOrEmpty(convertFileResults))
                {
                    this.labelCurrentProcess.Text += "However, some files were not able to be converted." + System.Environment.NewLine + "Unable to convert to the following formats:" + System.Environment.NewLine + convertFileResults;
                }
                this.labelCurrentProcess.Visible = true;
            }

            // Picturebox - Design Image
            if (pictureBoxDesignImage != null)
            {
                this.pictureBoxDesignImage.Visible = false;
            }

            this.Refresh();
        }

        /// <summary>
        /// This method hides the Form controls.
        /// </summary>
        public override void HideControls()
        {
        }
        #endregion Methods - Controls, Form Fields

        #region Methods - Form Events
        /// <summary>
        /// This event occurs when the Form is loaded in memory.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Initialize the variables on the Form
                this.InitializeVariables();

                // Set the controls on the Form
                this.SetControls();

                // Resize the Form
                this.Form_Resize(sender, e);

                // Refresh the containing Form
                if (convertWizardForm != null)
                {
                    // The containing form lays out its details panel again after this page has
                    // changed the controls.
                    convertWizardForm.panelDetails_Resize(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed load can leave the page partly
                // set up.
                this.errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// This event occurs when the Form is resized.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                // Variable declarations
                Int32 labelWidth;

                // Process label
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        labelWidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(labelWidth, 0);
                        // MaximumSize with a height of 0 leaves the height unlimited, so the label
                        // wraps at this width. For example, a panel 500 wide with widthMargin 10
                        // gives Left 10 and width 500 - 10 - 10 = 480, the same margin on both
                        // sides.
                        labelCurrentProcess.Width = labelWidth;
                    }
                }
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// This event occurs when the user clicks button 'Back'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            this.OpenPreviousForm();

            if (buttonNext != null)
            {
                // This page changed the caption to Finish, so returning to a previous page must
                // restore the Next caption.
                this.buttonNext.Text = this.buttonText_Next;
            }
        }

        /// <summary>
        /// This event occurs when the user clicks button 'Next'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            // Close the form & return focus to the calling Form
            if (this.convertWizardForm != null)
            {
                // DialogResult is set before Close so the calling code sees OK once the dialog
                // returns.
                convertWizardForm.DialogResult = DialogResult.OK;

                if (this.mdiParent != null)
                {
                    // The MDI parent is refreshed while the wizard is still open, before it
                    // closes.
                    mdiParent.Refresh();
                }

                convertWizardForm.Close();
            }
        }
        #endregion Methods - Form Events

        #region Methods - Form Logic
        /// <summary>
        /// This method initializes the variables on the Form.
        /// </summary>
        public override void InitializeVariables()
        {
            // Set the ConvertWizardForm Type
            this.currentFormType = ConvertWizardForm.ConvertWizardFormType.Congratulations;
        }
        #endregion Methods - Form Logic
    }
}
