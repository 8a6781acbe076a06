/*
 * Shows the choices offered after an online activation attempt fails, and sends the user to the
 * next wizard page that matches the chosen option. When the page loads, it sets its form type,
 * shows the three radio buttons and their divider panels, and builds the texts from the stored
 * error code and message. It then lays the controls out down the details panel. Error code 200
 * turns the middle option into a deactivation choice. With any other code, both the middle and
 * last options lead to confirmation-code activation.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.ActivationController;


using QuanoLix.easySuite.Controllers.EmailController;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
    /// <summary>
    /// Reads formType_From, formType_To, errorCode and errorMessage from the base wizard to decide
    /// both the wording and where Next and Back go.
    /// </summary>
    public class ActivationWizard_AlternativeActivationOptions : IActivationWizard
    {
        #region Constants
        private const string MODULENAME = "ActivationWizard_AlternativeActivationOptions.cs";
        #endregion

        #region Constructor
        public ActivationWizard_AlternativeActivationOptions()
        {
        }

        /// <summary>
        /// Leaves errorCode and errorMessage at whatever values the base gives them, so SetTitles
        /// falls through to its last branch unless they are set elsewhere.
        /// </summary>
        public ActivationWizard_AlternativeActivationOptions(int moduleid)
        {
            this.currentModuleID = moduleid;
        }

        /// <summary>
        /// Used when a failed activation has to be explained: the code and message chosen here
        /// drive the text in SetTitles and the branch in buttonNext_Click.
        /// </summary>
        public ActivationWizard_AlternativeActivationOptions(int moduleid, int errorcode, string errormessage)
        {
            this.currentModuleID = moduleid;
            this.errorCode = errorcode;
            this.errorMessage = errormessage;
        }
        #endregion

        #region Methods
        #region Override Methods for IActivationWizard interface
        /// <summary>
        /// Sets all the Controls in the form to appear as accesible.
        /// </summary>
        public override void SetControls()
        {
            // Each control is checked for null before use, so the page still works when a designer
            // layout leaves one out.
            if (this.radioButtonActivate != null)
                this.radioButtonActivate.Visible = true;

            if (this.panelLine2 != null)
                this.panelLine2.Visible = true;

            if (this.radioButtonPurchase != null)
                this.radioButtonPurchase.Visible = true;

            if (this.panelLine3 != null)
                this.panelLine3.Visible = true;

            if (this.radioButtonNoThanks != null)
                this.radioButtonNoThanks.Visible = true;

            // Titles are set after the controls are made visible, and SetTitles also re-checks the
            // first option, so every call here resets the selection.
            SetTitles();

            if (this.buttonBack != null)
                this.buttonBack.Enabled = true;

            this.Refresh();
        }

        public override void HideControls()
        {
            // Unlike SetControls, this does no null checks, so all five controls must exist.
            this.radioButtonActivate.Visible = false;
            this.panelLine2.Visible = false;
            this.radioButtonPurchase.Visible = false;
            this.panelLine3.Visible = false;
            this.radioButtonNoThanks.Visible = false;
            this.Refresh();
        }

        public override void ActivationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                // The form type has to be set before SetControls runs, so that any navigation call
                // made later passes AlternativeActivation as the page it came from.
                this.InitializeVariables();
                this.SetControls();
                this.ActivationWizard_Resize(sender, e);
            }
            catch (Exception error)
            {
                // Any exception during load is logged and swallowed, so the page may stay partly
                // built and no error is shown to the user.
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", error.Message, error.StackTrace, error);
            }
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool isFormValidated;

            // ValidateForm always returns true here, so in practice the branch depends only on
            // which radio button is checked.
            isFormValidated = ValidateForm();
            if (isFormValidated)
            {
                // If the first radio button does not exist, clicking Next does nothing at all.
                if (this.radioButtonActivate != null)
                {
                    if (this.radioButtonActivate.Checked)
                    {

                        // "Try again" returns to the page the user came from. From Welcome and
                        // from Registration it opens Welcome and passes on formType_To.
                        if (formType_From == ActivationWizardFormType.Welcome)
                        {
                            OpenWelcome(this.currentFormType, this.formType_To);
                        }
                        else if (formType_From == ActivationWizardFormType.EditionUpgrade)
                        {
                            // For EditionUpgrade and ServiceAgreement, the current form type is
                            // passed as both the from and the to argument.
                            OpenEditionUpgrade(this.currentFormType, this.currentFormType);
                        }
                        else if (formType_From == ActivationWizardFormType.ServiceAgreement)
                        {
                            OpenServiceAgreement(this.currentFormType, this.currentFormType);
                        }
                        else if (formType_From == ActivationWizardFormType.Registration)
                        {
                            OpenWelcome(this.currentFormType, this.formType_To);
                        }
                    }
                    else if (this.radioButtonPurchase.Checked)
                    {

                        // The middle option means deactivation only when error code 200 caused
                        // this page. Otherwise it is the email choice, which uses the same
                        // confirmation-code page as the telephone choice.
                        if (this.errorCode == 200)
                            OpenDeactivation(formType_From, formType_To);
                        else
                            OpenConfirmationCodeActivation(formType_From, formType_To);
                    }
                    else
                    {
                        // Reached by the last option. With code 200 it reads "Email or Telephone",
                        // and otherwise "Telephone"; both land on confirmation-code activation.
                        OpenConfirmationCodeActivation(formType_From, formType_To);
                    }
                }
            }
        }

        public override void buttonBack_Click(object sender, EventArgs e)
        {
            // Any formType_From not listed, such as Welcome, leaves Back with no effect.
            switch (formType_From)
            {
                case ActivationWizardFormType.Registration:
                    OpenRegistration(this.currentFormType, this.formType_To);
                    break;
                case ActivationWizardFormType.EditionUpgrade:
                    OpenEditionUpgrade(this.currentFormType, this.formType_To);
                    break;
                case ActivationWizardFormType.ServiceAgreement:
                    OpenServiceAgreement(this.currentFormType, this.formType_To);
                    break;
                case ActivationWizardFormType.DeActivation:
                    OpenDeactivation(this.currentFormType, this.formType_To);
                    break;
            }
        }

        public override void InitializeVariables()
        {
            this.currentFormType = ActivationWizardFormType.AlternativeActivation;
        }

        public override void SetTitles()
        {
            String moduleName = GetModuleName();
            String programName = GetProgramName();
            String websiteUrl = GetWebsiteUrl_Home();
            String activationType;

            // Sets the window caption through the base helper, separately from the title label
            // inside the page.
            SetText(moduleName + " Alternative Activation Options");

            if (this.labelTitle != null)
                labelTitle.Text = moduleName + " Alternative Activation Options";

            if (this.labelDescription != null)
            {
                // The description is built in three parts: a fixed prefix, a reason chosen by
                // error code, and a fixed closing prompt.
                this.labelDescription.Text = "Activation has failed by Internet.  ";
                // 404 gives a connectivity message naming the program and its home site, and 200
                // gives a message about too many activations. Any other code appends errorMessage
                // verbatim with no separator added. For example, code 500 with "Timeout. " yields
                // "Activation has failed by Internet.  Timeout. Please select an option below."
                if (this.errorCode == 404)
                    this.labelDescription.Text += "You do not have internet access or the " + programName + " website (" + websiteUrl + ") is experiencing technical difficulties.  ";
                else if (this.errorCode == 200)
                    this.labelDescription.Text += "You have exceeded the allowed number of activations.  ";
                else
                    this.labelDescription.Text += this.errorMessage;
                this.labelDescription.Text += "Please select an option below.";
            }

            activationType = GetActivationTypeText();
            // Code 200 swaps the middle and last option texts to deactivation and combined
            // email-or-telephone. This matches the routing in buttonNext_Click.
            if (errorCode == 200)
            {
                if (this.radioButtonActivate != null)
                {
                    this.radioButtonActivate.Text = "I would like to try to activate " + moduleName + activationType + " by the internet again.";
                }
                if (this.radioButtonPurchase != null)
                {
                    this.radioButtonPurchase.Text = "I would like to deactivate an older activation key for " + moduleName + activationType + ".";
                }
                if (this.radioButtonNoThanks != null)
                {
                    this.radioButtonNoThanks.Text = "I would like to activate " + moduleName + activationType + " by Email or Telephone.";
                }
            }
            else
            {
                if (this.radioButtonActivate != null)
                {
                    this.radioButtonActivate.Text = "I would like to try to activate " + moduleName + activationType + " by the internet again.";
                }
                if (this.radioButtonPurchase != null)
                {
                    this.radioButtonPurchase.Text = "I would like to activate " + moduleName + activationType + " by Email.";
                }
                if (this.radioButtonNoThanks != null)
                {
                    this.radioButtonNoThanks.Text = "I would like to activate " + moduleName + activationType + " by Telephone.";
                }
            }

            if (this.radioButtonActivate != null)
            {
                // Makes "try again" the default choice each time the titles are rebuilt.
                this.radioButtonActivate.Checked = true;
            }
        }

        public override void panelDetails_Resize(object sender, EventArgs e)
        {
            // Options sit two spacings (18) below the divider above them, and dividers sit one
            // spacing (9) below the option above. For example, panelLine1 at Top 0 with Height 2
            // puts radioButtonActivate at 20. If that button is 17 high, panelLine2 goes to 46.
            int verticalSpacing = 9;

            // Each Top depends on the control placed just before it, so the order of these
            // assignments must be kept.
            radioButtonActivate.Top = panelLine1.Top + panelLine1.Height + verticalSpacing * 2;
            panelLine2.Top = radioButtonActivate.Top + radioButtonActivate.Height + verticalSpacing;
            radioButtonPurchase.Top = panelLine2.Top + panelLine2.Height + verticalSpacing * 2;
            panelLine3.Top = radioButtonPurchase.Top + radioButtonPurchase.Height + verticalSpacing;
            radioButtonNoThanks.Top = panelLine3.Top + panelLine3.Height + verticalSpacing * 2;
        }

        /// <summary>
        /// Performs all validation associated with the form.
        /// </summary>
        /// <returns>Returns true or false depending on whether validation passed.</returns>
        public override bool ValidateForm()
        {
            // This page has no input to check, so validation always passes.
            bool isValidated = true;

            return isValidated;
        }
        #endregion
        #endregion
    }
}
