/*
 * Final wizard page: confirms a successful activation and either closes the wizard or moves on.
 * Load sets the form type and disables Back. When no further page is set, it changes Next into a
 * Finish button, then writes a message that depends on the page the user came from and the current
 * mode. Clicking Finish sets the dialog result to OK before the base opens the next form.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.ActivationController;


namespace QuanoLix.easySuite.Views.ActivationWizard
{
    public class ActivationWizard_Congratulations : IActivationWizard
    {
        #region Constants
        private const string MODULENAME = "ActivationWizard_Congratulations.cs";
        #endregion

        #region Constructor
        public ActivationWizard_Congratulations(int moduleid)
        {
            this.currentModuleID = moduleid;
        }
        #endregion

        #region Methods
        #region Override Methods for IActivationWizard interface
        /// <summary>
        /// Sets all the Controls in the form to appear as accesible.
        /// </summary>
        public override void SetControls()
        {
            // Back is disabled because the activation has already been applied.
            if (this.buttonBack != null)
                this.buttonBack.Enabled = false;
            // Only when formType_To is None does the Next button become Finish. Otherwise it keeps
            // its text and moves on to the next page.
            if (formType_To == ActivationWizardFormType.None)
            {
                if (this.buttonNext != null)
                    this.buttonNext.Text = this.buttonText_Finish;
            }
            if (this.buttonNext != null)
            {
                this.buttonNext.Enabled = true;
                this.buttonNext.Focus();
            }
            if (this.panelLine2 != null)
                this.panelLine2.Visible = false;
            this.Refresh();
        }

        public override void HideControls()
        {
            this.Refresh();
        }

        public override void ActivationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                // SetControls does not call SetTitles here, so Load calls both, and the texts are
                // filled after the buttons are set.
                this.InitializeVariables();
                this.SetControls();
                this.SetTitles();
            }
            catch (Exception error)
            {
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", error.Message, error.StackTrace, error);
            }
        }

        public override void buttonBack_Click(object sender, EventArgs e)
        {
            this.OpenPreviousForm();
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (this.buttonNext != null)
            {
                // The dialog result is set only when the button text matches Finish. OpenNextForm
                // still runs afterwards in both cases.
                if (this.buttonNext.Text == buttonText_Finish)
                {
                    SetDialogResult(DialogResult.OK);
                }
            }
            this.OpenNextForm();
        }

        public override void InitializeVariables()
        {
            this.currentFormType = ActivationWizardFormType.Congratulations;
        }

        public override void SetTitles()
        {
            String moduleName, descriptionText;

            if (this.activationWizardManager != null)
            {
                moduleName = this.GetModuleName();

                this.SetText(moduleName + " Congratulations");
                this.labelTitle.Text = "Congratulations!";

                descriptionText = this.getDescriptionText(moduleName);
                this.labelDescription.Text = descriptionText;
            }
        }

        private String getDescriptionText(String moduleName)
        {
            String descriptionText = "";
            String edition = "Standard";

            // The edition is "Pro" only in Pro mode. Any other mode, including Trial, reads as
            // "Standard".
            if (this.currentMode == Mode.Pro)
            {
                edition = "Pro";
            }

            // Registration and EditionUpgrade produce the same sentence. ServiceAgreement uses a
            // fixed sentence without the module name.
            switch (this.formType_From)
            {
                case ActivationWizardFormType.Registration:
                    descriptionText = "You have successfully activated the " + edition + " Edition of " + moduleName + ".";
                    break;
                case ActivationWizardFormType.EditionUpgrade:
                    descriptionText = "You have successfully activated the " + edition + " Edition of " + moduleName + ".";
                    break;
                case ActivationWizardFormType.ServiceAgreement:
                    descriptionText = "You have successfully activated your Service Agreement for Easy Organizer Suite.";
                    break;
                // Any origin not listed leaves the description empty.
                case ActivationWizardFormType.ConfirmationCodeActivation:
                    descriptionText = "You have successfully activated the " + edition + " Edition Confirmation Code of " + moduleName + ".";
                    break;
            }

            return descriptionText;
        }
        #endregion
        #endregion
    }
}
