using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules.easyEmbFile;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{
    /// <summary>
    /// ConvertWizard_Problem Class
    /// 
    /// This class will initialize all the operations necessary for the Problem form.
    /// </summary>
    public class ConvertWizard_Problem : IConvertWizard
    {
        #region Class Variables & Constructors

        private const string MODULENAME = "ConvertWizard_Problem.cs";

        /// <summary>
        /// ConvertWizard_Problem Constructor (Blank)
        /// </summary>
        public ConvertWizard_Problem()
        {
            
        }

        /// <summary>
        /// ConvertWizard_Problem Constructor (Module ID)
        /// </summary>
        /// <param name="moduleid"></param>
        public ConvertWizard_Problem(int moduleid)
        {
            // Only the module ID is stored here.
            this.SetDelimiters();

            this.currentModuleID = moduleid;
        }

        #endregion Class Variables & Constructors

        #region Main Overriden Functions - Set Controls, Initialize, Validate, Update Information

        /// <summary>
        /// Form_Load
        /// This function will open the selected module.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Load(object sender, EventArgs e)
        {
            // SetControls fills the label text before Form_Resize sizes the label, so the wrapped
            // height matches the final text.
            try
            {
                // set the controls
                this.SetControls();

                // make sure that the form has been sized to display all information
                this.Form_Resize(sender, e);
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Form_Resize
        /// This function will resize the form for better visual representation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                int widthLabelCurrentProcess;

                // process label
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;

                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        widthLabelCurrentProcess = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A height of 0 leaves the height unbounded, so only the width limits the
                        // message and long text wraps at it.
                        labelCurrentProcess.MaximumSize = new Size(widthLabelCurrentProcess, 0);
                        labelCurrentProcess.Width = widthLabelCurrentProcess;
                    }
                }
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        #endregion Main Overriden Functions - Set Controls, Initialize, Validate & Update Information

        #region Button Click Events

        /// <summary>
        /// Next Button Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult, unlike the Finish path of the other steps,
            // which sets OK.
            if (convertWizardForm != null)
            {
                convertWizardForm.Close();
            }
        }

        #endregion Button Click Functions

        #region Form Initialization Overriden Functions

        /// <summary>
        /// Initialize Variables
        /// </summary>
        public override void InitializeVariables()
        {
            this.currentFormType = ConvertWizardForm.ConvertWizardFormType.Problem;
        }

        /// <summary>
        /// Set Controls
        /// This function will set all the form controls.
        /// </summary>
        public override void SetControls()
        {
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
                // Next is relabelled as Finish and is the only way forward. Back is disabled
                // above, so the user cannot return to an earlier step from here.
                buttonNext.Text = buttonText_Finish;
            }

            if (progressBar != null)
            {
                progressBar.Visible = false;
            }

            // set label descriptions & values
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Finish to close the Convert Wizard.";
            }

            if (labelCurrentProcess != null)
            {
                // The heading always ends with a blank line. Example: with both fields empty, the
                // label shows only the heading and two line breaks.
                labelCurrentProcess.Text = "There was a problem converting the embroidery file(s)." + Environment.NewLine + Environment.NewLine;
                if (!string.IsNullOrEmpty(convertFileResults))
                {
                    // The failed formats are listed only when convertFileResults is non-empty, and
                    // they are appended exactly as stored.
                    labelCurrentProcess.Text += "Unable to convert to the following formats:" + Environment.NewLine + convertFileResults;
                }
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    // errorMessage is wrapped in line breaks so it stands apart from the format
                    // list above it.
                    labelCurrentProcess.Text += Environment.NewLine + errorMessage + Environment.NewLine;
                }
                labelCurrentProcess.Visible = true;
            }

            // hide the design image control
            if (pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Visible = false;
            }

            this.Refresh();
        }

        /// <summary>
        /// Hide Controls
        /// This function will hide the controls that will not be needed while validation occurs.
        /// </summary>
        public override void HideControls()
        {
            
        }

        #endregion Form Initialization Overriden Functions
    }
}
