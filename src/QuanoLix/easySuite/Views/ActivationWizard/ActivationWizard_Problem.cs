/*
 * Shows the wizard's error page: on load it sets this page's form type, enables only Next, and
 * writes the stored message and error text into labelCurrentProcess. Both constructors call
 * SetDelimiters before anything else. SetTitles relabels Next with buttonText_Finish, and a Next
 * click closes the form only while the button carries that caption. The resize handler places the
 * single detail label under panelLine1 and logs any exception instead of throwing.
 */
using System;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
    public class ActivationWizard_Problem : IActivationWizard
    {
        private const string MODULENAME = "ActivationWizard_Problem.cs";

        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivationWizard_Problem()
        {
            SetDelimiters();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivationWizard_Problem(int moduleid)
        {
            SetDelimiters();
            currentModuleID = moduleid;
        }

        #endregion

        #region "Base Methods"

        /// <summary>
        /// Set Controls
        /// </summary>
        public override void SetControls()
        {
            // Back stays disabled, so the Next button (once it shows the Finish caption) is the
            // way out of this page.
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
            }

            this.Refresh();
        }

        /// <summary>
        /// Hide Controls
        /// </summary>
        public override void HideControls()
        {
            // Only labelCurrentProcess is hidden, because it is the one detail control this page
            // shows.
            labelCurrentProcess.Visible = false;
        }

        /// <summary>
        /// Activation Wizard Load
        /// </summary>
        public override void ActivationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                SetControls();
                // SetTitles runs after SetControls so that the Finish caption and the error text
                // are in place before layout.
                SetTitles();
                ActivationWizard_Resize(sender, e);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Button Next
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            // This compares the button text with buttonText_Finish, so the click does nothing
            // until SetTitles has set that caption.
            if (buttonNext.Text == buttonText_Finish)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Panel Details Resize
        /// </summary>
        public override void panelDetails_Resize(object sender, EventArgs e)
        {
            try
            {
                int iNewTop = 9;

                // Sits one 9-pixel gap below panelLine1. The width leaves a 9-pixel right margin
                // inside panelDetails.
                labelCurrentProcess.Top = this.panelLine1.Top + this.panelLine1.Height + iNewTop;
                labelCurrentProcess.Width = this.panelDetails.ClientSize.Width - 9 - labelCurrentProcess.Left;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "panelDetails_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Initialize Variables
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = IActivationWizard.ActivationWizardFormType.Problem;
        }

        /// <summary>
        /// Set Titles
        /// </summary>
        public override void SetTitles()
        {
            string moduleTitle = GetModuleName();

            SetText(moduleTitle + " Problem");
            labelTitle.Text = moduleTitle + " Problem";
            labelDescription.Text = "Problem encountered.";
            // Shows the message field, a blank line, then the error message. An empty message
            // leaves only the error part.
            labelCurrentProcess.Text = message + "\n\nError message:  " + errorMessage;
            buttonNext.Text = buttonText_Finish;
            this.Refresh();
        }

        #endregion
    }
}
