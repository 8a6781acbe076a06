/*
 * Provides manual activation: the user contacts support by email or telephone, then types in the
 * confirmation code they receive. The page shows the support contact details and the activation
 * key, user name and email that support needs. It lets a link click send those details by email
 * through EmailManager. On Next, the typed code is stored in the page and in the wizard manager,
 * then checked as required and verified by confirmationCodeManager. It goes to the congratulations
 * page on success, or rebuilds the page on failure. Back returns to the alternative options page
 * with the same error code and message, so that page shows the same choices again.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.ActivationController;


using QuanoLix.easySuite.Controllers.EmailController;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
    /// <summary>
    /// Shares currentConfirmationCode, currentActivationKey, the user fields and currentMode with
    /// the base wizard. These values carry what was typed and verified across page changes.
    /// </summary>
    public class ActivationWizard_ConfirmationCodeActivation : IActivationWizard
    {
        #region Constants
        private const string MODULENAME = "ActivationWizard_ConfirmationCodeActivation.cs";
        #endregion

        #region Constructor
        public ActivationWizard_ConfirmationCodeActivation()
        {
        }

        public ActivationWizard_ConfirmationCodeActivation(int moduleid)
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
            // Every label, divider and the input box are null-checked one by one, so a layout
            // without some of them still loads.
            if (this.labelEmailTitle != null)
                this.labelEmailTitle.Visible = true;

            if (this.labelEmailAddress != null)
                this.labelEmailAddress.Visible = true;

            if (this.labelTelephoneTitle != null)
                this.labelTelephoneTitle.Visible = true;

            if (this.labelTelephoneDescription != null)
                this.labelTelephoneDescription.Visible = true;

            if (this.panelLine2 != null)
                this.panelLine2.Visible = true;

            if (this.panelLine3 != null)
                this.panelLine3.Visible = true;

            if (this.labelProvideInfo != null)
                this.labelProvideInfo.Visible = true;

            if (this.labelActivationKeyTitle != null)
                this.labelActivationKeyTitle.Visible = true;

            if (this.labelActivationKey != null)
                this.labelActivationKey.Visible = true;

            if (this.labelUserNameTitle != null)
                this.labelUserNameTitle.Visible = true;

            if (this.labelUserName != null)
                this.labelUserName.Visible = true;

            if (this.labelUserEmailTitle != null)
                this.labelUserEmailTitle.Visible = true;

            if (this.labelUserEmail != null)
                this.labelUserEmail.Visible = true;

            if (this.panelLine4 != null)
                this.panelLine4.Visible = true;

            if (this.labelConfirmationCodeDescription != null)
                this.labelConfirmationCodeDescription.Visible = true;

            if (this.labelConfirmationCode != null)
                this.labelConfirmationCode.Visible = true;

            if (this.textBoxConfirmationCode != null)
                this.textBoxConfirmationCode.Visible = true;

            // SetTitles fills the text box from currentConfirmationCode when that value is set.
            // Because of this, calling SetControls again after a failed Next keeps what the user
            // typed.
            SetTitles();

            if (this.buttonBack != null)
                this.buttonBack.Enabled = true;

            // Focus goes to the input box after the texts are filled, so the user can type or
            // paste the code right away.
            if (this.textBoxConfirmationCode != null)
                this.textBoxConfirmationCode.Focus();

            this.Refresh();
        }

        public override void HideControls()
        {
            // No null checks here, and panelLine2 is left as it is.
            this.labelEmailTitle.Visible = false;
            this.labelEmailAddress.Visible = false;
            this.labelTelephoneTitle.Visible = false;
            this.labelTelephoneDescription.Visible = false;
            this.panelLine3.Visible = false;
            this.labelProvideInfo.Visible = false;
            this.labelActivationKeyTitle.Visible = false;
            this.labelActivationKey.Visible = false;
            this.labelUserNameTitle.Visible = false;
            this.labelUserName.Visible = false;
            this.labelUserEmailTitle.Visible = false;
            this.labelUserEmail.Visible = false;
            this.panelLine4.Visible = false;
            this.labelConfirmationCodeDescription.Visible = false;
            this.labelConfirmationCode.Visible = false;
            this.textBoxConfirmationCode.Visible = false;
            this.Refresh();
        }

        public override void ActivationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                // The form type is set first so that navigation from this page reports
                // ConfirmationCodeActivation as its origin.
                this.InitializeVariables();
                this.SetControls();
                this.ActivationWizard_Resize(sender, e);
            }
            catch (Exception error)
            {
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", error.Message, error.StackTrace, error);
            }
        }

        public virtual void labelEmailAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Builds and sends a message holding all the stored activation and user data, so
            // support can produce a confirmation code without the user retyping anything.
            EmailManager emailManager = new EmailManager();
            String emailBody = "";
            String moduleVersion;
            String moduleBuild;

            //Subject
            if (this.labelEmailAddress != null)
            {
                // The recipient is the text shown in the link label; if the label is missing, To
                // is left unset.
                emailManager.To = this.labelEmailAddress.Text;
            }
            // The sender address is the user's stored email, not anything typed on this page.
            emailManager.From = this.currentUserEmail;
            emailManager.Subject = "Alternative Activation Option - Email";

            //Body
            moduleVersion = this.GetModuleVersion();
            moduleBuild = this.GetModuleBuild();
            // The body is one "name: value" line for each field, ending with the module version
            // and build read just before.
            emailBody = "Activation Key: " + this.currentActivationKey + Environment.NewLine;
            emailBody += "currentServiceAgreementType: " + this.currentServiceAgreementType + Environment.NewLine;
            emailBody += "currentMode: " + this.currentMode + Environment.NewLine;
            emailBody += "currentModuleID: " + this.currentModuleID + Environment.NewLine;
            emailBody += "currentUserName: " + this.currentUserName + Environment.NewLine;
            emailBody += "currentUserCompany: " + this.currentUserCompany + Environment.NewLine;
            emailBody += "currentUserAddress: " + this.currentUserAddress + Environment.NewLine;
            emailBody += "currentUserCity: " + this.currentUserCity + Environment.NewLine;
            emailBody += "currentUserState: " + this.currentUserState + Environment.NewLine;
            emailBody += "currentUserZip: " + this.currentUserZip + Environment.NewLine;
            emailBody += "currentUserCountry: " + this.currentUserCountry + Environment.NewLine;
            emailBody += "currentUserEmail: " + this.currentUserEmail + Environment.NewLine;
            emailBody += "currentUserPhone: " + this.currentUserPhone + Environment.NewLine;
            emailBody += "currentUserComputerName: " + this.currentUserComputerName + Environment.NewLine;
            emailBody += "currentUserPurchasedFrom: " + this.currentUserPurchasedFrom + Environment.NewLine;
            emailBody += "currentWorkingMode: " + this.currentWorkingMode + Environment.NewLine;
            emailBody += "currentVersion: " + moduleVersion + Environment.NewLine;
            emailBody += "currentBuild: " + moduleBuild + Environment.NewLine;
            emailManager.Body = emailBody;

            try
            {
                // If sending throws, the user is told to email or phone support, and the failure
                // is logged. Nothing is retried.
                emailManager.Send();
            }
            catch (Exception error)
            {
                String messageText;
                messageText = "Your email was unable to be sent.  Please send an email through your email program or call the Support Department.";
                // The message is only shown when a wizard manager is attached, but the error is
                // logged in either case.
                if (this.activationWizardManager != null)
                    this.activationWizardManager.DisplayMessage(messageText);
                errorLogger.LogError(MODULENAME, "labelEmailAddress_LinkClicked", error.Message, error.StackTrace, error);
            }
            emailManager = null;
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool isFormValidated;
            bool isConfirmationCodeVerified;

            // The typed code is saved to the page and to the manager before validation. A rebuild
            // through SetTitles then shows the same text, and later pages can read it from the
            // manager.
            if (this.textBoxConfirmationCode != null)
            {
                this.currentConfirmationCode = this.textBoxConfirmationCode.Text;
                if (this.activationWizardManager != null)
                    this.activationWizardManager.currentConfirmationCode = this.textBoxConfirmationCode.Text;
            }

            // An empty box fails here and shows a message. A non-empty one goes on to real
            // verification.
            isFormValidated = this.ValidateForm();
            if (isFormValidated)
            {
                // Verification also updates license info on success, or drops currentMode to Trial
                // on failure.
                isConfirmationCodeVerified = this.verifyConfirmationCode();

                if (isConfirmationCodeVerified)
                {
                    this.OpenCongratulations(this.currentFormType, this.formType_To);
                }
                else
                {
                    // On a failed verification the page is rebuilt, and SetTitles restores the
                    // typed code from currentConfirmationCode.
                    this.SetControls();
                }
            }
            else
            {
                this.SetControls();
            }
        }

        public override void buttonBack_Click(object sender, EventArgs e)
        {
            // The typed code is kept so it reappears if the user comes back to this page.
            if (this.textBoxConfirmationCode != null)
            {
                this.currentConfirmationCode = this.textBoxConfirmationCode.Text;
            }
            // Passes the original from and to types and the error details back, so the options
            // page rebuilds the same wording and routing.
            this.OpenAlternativeActivation(this.formType_From, this.formType_To, this.errorCode, this.errorMessage);
        }

        public override void InitializeVariables()
        {
            this.currentFormType = ActivationWizardFormType.ConfirmationCodeActivation;
        }

        /// <summary>
        /// Nothing is filled in when no wizard manager is attached, because the lookups below
        /// depend on it.
        /// </summary>
        public override void SetTitles()
        {
            String moduleName;
            String confirmationCode;
            String activationKey;
            String userName;
            String userEmail;

            if (this.activationWizardManager != null)
            {
                moduleName = this.GetModuleName();

                this.SetText(moduleName + " Alternative Activation");

                // Unlike the caption, the title label and description are set without null checks.
                this.labelTitle.Text = "Activation by Email or Telephone";
                this.labelDescription.Text = "Either email or call using the following contact information to activate " + moduleName + ".";

                // The lookup gives a code from the page the user came from. A non-empty
                // currentConfirmationCode then overrides it. This override matters most for
                // origins that getConfirmationCode does not handle, where it returns an empty
                // string.
                confirmationCode = this.getConfirmationCode();
                if (!String.IsNullOrEmpty(this.currentConfirmationCode))
                {
                    confirmationCode = this.currentConfirmationCode;
                }
                // The activation key is resolved the same way as the code: first a lookup by
                // origin, then currentActivationKey if it is set.
                activationKey = this.getActivationKey();
                if (!String.IsNullOrEmpty(this.currentActivationKey))
                {
                    activationKey = this.currentActivationKey;
                }
                this.textBoxConfirmationCode.Text = confirmationCode;
                this.labelActivationKey.Text = activationKey;

                // The name stored by the base helper is preferred, and currentUserName is the
                // fallback when that is empty.
                userName = GetUserName();
                if (!String.IsNullOrEmpty(userName))
                {
                    this.labelUserName.Text = userName;
                }
                else
                {
                    this.labelUserName.Text = this.currentUserName;
                }

                // The email follows the same rule: GetUserEmail first, then currentUserEmail when
                // the helper returns nothing.
                userEmail = GetUserEmail();
                if (!String.IsNullOrEmpty(userEmail))
                {
                    this.labelUserEmail.Text = userEmail;
                }
                else
                {
                    this.labelUserEmail.Text = currentUserEmail;
                }
            }
        }

        /// <summary>
        /// Chooses which stored confirmation code to show, based on formType_From. It returns an
        /// empty string with no manager or for any origin besides Registration, EditionUpgrade and
        /// ServiceAgreement.
        /// </summary>
        private String getConfirmationCode()
        {
            String confirmationcode = "";
            String productConfirmationCode;
            String editionConfirmationCode;
            String serviceAgreementConfirmationCode;

            if (this.activationWizardManager != null)
            {
                switch (this.formType_From)
                {
                    // From Registration, a code already entered wins. Otherwise the product code
                    // is used, replaced by the edition code when that is non-empty.
                    case ActivationWizardFormType.Registration:
                        confirmationcode = this.currentConfirmationCode;
                        if (String.IsNullOrEmpty(this.currentConfirmationCode))
                        {
                            productConfirmationCode = this.GetProductConfirmationCode();
                            confirmationcode = productConfirmationCode;

                            editionConfirmationCode = this.GetEditionConfirmationCode();
                            if (!String.IsNullOrEmpty(editionConfirmationCode))
                            {
                                confirmationcode = editionConfirmationCode;
                            }
                        }
                        break;
                    // From EditionUpgrade, only the edition code is used as a fallback. If it is
                    // empty too, the result stays as currentConfirmationCode.
                    case ActivationWizardFormType.EditionUpgrade:
                        confirmationcode = this.currentConfirmationCode;
                        if (String.IsNullOrEmpty(this.currentConfirmationCode))
                        {
                            editionConfirmationCode = this.GetEditionConfirmationCode();
                            if (!String.IsNullOrEmpty(editionConfirmationCode))
                            {
                                confirmationcode = editionConfirmationCode;
                            }
                        }
                        break;
                    // From ServiceAgreement, the service agreement code is the only fallback.
                    case ActivationWizardFormType.ServiceAgreement:
                        confirmationcode = this.currentConfirmationCode;
                        if (String.IsNullOrEmpty(this.currentConfirmationCode))
                        {
                            serviceAgreementConfirmationCode = this.GetServiceAgreementConfirmationCode();
                            if (!String.IsNullOrEmpty(serviceAgreementConfirmationCode))
                            {
                                confirmationcode = serviceAgreementConfirmationCode;
                            }
                        }
                        break;
                }
            }

            return confirmationcode;
        }

        /// <summary>
        /// Mirrors getConfirmationCode for activation keys: current key first, then product,
        /// edition or service agreement keys depending on formType_From. Otherwise it returns an
        /// empty string.
        /// </summary>
        private String getActivationKey()
        {
            String activationKey = "";
            String productActivationKey;
            String editionActivationKey;
            String serviceAgreementActivationKey;

            if (this.activationWizardManager != null)
            {
                switch (this.formType_From)
                {
                    // From Registration, the edition key replaces the product key whenever the
                    // edition key is non-empty.
                    case ActivationWizardFormType.Registration:
                        activationKey = this.currentActivationKey;
                        if (String.IsNullOrEmpty(this.currentActivationKey))
                        {
                            productActivationKey = this.GetProductActivationKey();
                            activationKey = productActivationKey;

                            editionActivationKey = this.GetEditionActivationKey();
                            if (!String.IsNullOrEmpty(editionActivationKey))
                            {
                                activationKey = editionActivationKey;
                            }
                        }
                        break;
                    case ActivationWizardFormType.EditionUpgrade:
                        activationKey = this.currentActivationKey;
                        if (String.IsNullOrEmpty(this.currentActivationKey))
                        {
                            editionActivationKey = this.GetEditionActivationKey();
                            if (!String.IsNullOrEmpty(editionActivationKey))
                            {
                                activationKey = editionActivationKey;
                            }
                        }
                        break;
                    case ActivationWizardFormType.ServiceAgreement:
                        activationKey = this.currentActivationKey;
                        if (String.IsNullOrEmpty(this.currentActivationKey))
                        {
                            serviceAgreementActivationKey = this.GetServiceAgreementActivationKey();
                            if (!String.IsNullOrEmpty(serviceAgreementActivationKey))
                            {
                                activationKey = serviceAgreementActivationKey;
                            }
                        }
                        break;
                }
            }

            return activationKey;
        }

        /// <summary>
        /// Returns false when no confirmationCodeManager is attached, which is handled the same as
        /// a rejected code.
        /// </summary>
        private bool verifyConfirmationCode()
        {
            int confirmationCodePackage;
            bool rtn = false;

            // The package number is taken from the code text itself, and the manager needs it to
            // check the code.
            confirmationCodePackage = this.GetPackage(this.textBoxConfirmationCode.Text);
            if (this.confirmationCodeManager != null)
            {
                rtn = this.confirmationCodeManager.verifyConfirmationCode(this.textBoxConfirmationCode.Text, confirmationCodePackage);
            }
            if (rtn)
            {
                // Saves the accepted code and applies the license info only after a success, so a
                // rejected code never changes license state.
                this.currentConfirmationCode = this.textBoxConfirmationCode.Text;
                this.SetUserLicenseInfo();
            }
            else
            {
                // A rejected code puts the wizard back into Trial mode, except on the service
                // agreement path, where currentMode is left unchanged.
                if (this.formType_From != ActivationWizardFormType.ServiceAgreement)
                    this.currentMode = Mode.Trial;
            }

            return rtn;
        }

        /// <summary>
        /// Performs all validation associated with the form.
        /// </summary>
        /// <returns>Returns true or false depending on whether validation passed.</returns>
        public override bool ValidateForm()
        {
            // Starts as false, so a missing text box fails validation silently with no message.
            bool isValidated = false;
            String errorMessage = "";

            if (this.textBoxConfirmationCode != null)
            {
                if (String.IsNullOrEmpty(this.textBoxConfirmationCode.Text))
                {
                    isValidated = false;
                    errorMessage += "You must enter a Confirmation Code." + Environment.NewLine;
                }
                else
                {
                    isValidated = true;
                }
            }

            //Final check
            if (errorMessage != "")
            {
                this.DisplayMessage(errorMessage);
            }

            return isValidated;
        }

        public override void panelDetails_Resize(object sender, EventArgs e)
        {
            // Rows are spaced by integer division 9 / 3 = 3 pixels, and dividers get a full 9.
            // Each title and its value label share one Top, so they sit side by side on the same
            // row.
            int verticalSpacing = 9;

            if (this.panelLine1 != null)
            {
                if (this.labelEmailTitle != null)
                {
                    this.labelEmailTitle.Top = this.panelLine1.Top + this.panelLine1.Height + verticalSpacing / 3;
                }
                if (this.labelEmailAddress != null)
                {
                    this.labelEmailAddress.Top = this.panelLine1.Top + this.panelLine1.Height + verticalSpacing / 3;
                    if (this.panelDetails != null)
                    {
                        // Value widths stretch to the panel's right edge minus 9. For example, a
                        // client width of 400 with Left at 120 gives a width of 271.
                        this.labelEmailAddress.Width = this.panelDetails.ClientSize.Width - this.labelEmailAddress.Left - verticalSpacing;
                    }
                }
            }
            if (this.labelTelephoneTitle != null)
            {
                if (this.labelEmailTitle != null)
                {
                    // Both telephone labels are placed under the email title row. Each row below
                    // is positioned from the row above it, so the assignments must stay in this
                    // order.
                    this.labelTelephoneTitle.Top = this.labelEmailTitle.Top + this.labelEmailTitle.Height + verticalSpacing / 3;
                }
            }
            if (this.labelTelephoneDescription != null)
            {
                if (this.labelEmailTitle != null)
                {
                    this.labelTelephoneDescription.Top = this.labelEmailTitle.Top + this.labelEmailTitle.Height + verticalSpacing / 3;
                }
                if (this.panelDetails != null)
                {
                    this.labelTelephoneDescription.Width = this.panelDetails.ClientSize.Width - this.labelTelephoneDescription.Left - verticalSpacing;
                }
            }
            if (this.panelLine2 != null)
            {
                if (this.labelTelephoneTitle != null)
                {
                    // The divider sits 9 pixels below the telephone row, and the "provide info"
                    // label sits 3 below the divider.
                    this.panelLine2.Top = this.labelTelephoneTitle.Top + this.labelTelephoneTitle.Height + verticalSpacing;
                }
            }
            if (this.labelProvideInfo != null)
            {
                if (this.panelLine2 != null)
                {
                    this.labelProvideInfo.Top = this.panelLine2.Top + this.panelLine2.Height + verticalSpacing / 3;
                }
            }
            if (this.labelActivationKeyTitle != null)
            {
                if (this.labelProvideInfo != null)
                {
                    this.labelActivationKeyTitle.Top = this.labelProvideInfo.Top + this.labelProvideInfo.Height + verticalSpacing / 3;
                }
            }
            if (this.labelActivationKey != null)
            {
                if (this.labelProvideInfo != null)
                {
                    this.labelActivationKey.Top = this.labelProvideInfo.Top + this.labelProvideInfo.Height + verticalSpacing / 3;
                }
                if (this.panelDetails != null)
                {
                    this.labelActivationKey.Width = this.panelDetails.ClientSize.Width - this.labelActivationKey.Left - verticalSpacing;
                }
            }
            if (this.panelLine3 != null)
            {
                if (this.labelActivationKeyTitle != null)
                {
                    this.panelLine3.Top = this.labelActivationKeyTitle.Top + this.labelActivationKeyTitle.Height + verticalSpacing;
                }
            }
            if (this.labelUserNameTitle != null)
            {
                if (this.panelLine3 != null)
                {
                    this.labelUserNameTitle.Top = this.panelLine3.Top + this.panelLine3.Height + verticalSpacing / 3;
                }
            }
            if (this.labelUserName != null)
            {
                if (this.panelLine3 != null)
                {
                    this.labelUserName.Top = this.panelLine3.Top + this.panelLine3.Height + verticalSpacing / 3;
                }
                if (this.panelDetails != null)
                {
                    this.labelUserName.Width = this.panelDetails.ClientSize.Width - this.labelUserName.Left - verticalSpacing;
                }
            }
            if (this.labelUserEmailTitle != null)
            {
                if (this.labelUserNameTitle != null)
                {
                    this.labelUserEmailTitle.Top = this.labelUserNameTitle.Top + this.labelUserNameTitle.Height + verticalSpacing / 3;
                }
            }
            if (this.labelUserEmail != null)
            {
                if (this.labelUserNameTitle != null)
                {
                    this.labelUserEmail.Top = this.labelUserNameTitle.Top + this.labelUserNameTitle.Height + verticalSpacing / 3;
                }
                if (this.panelDetails != null)
                {
                    this.labelUserEmail.Width = this.panelDetails.ClientSize.Width - this.labelUserEmail.Left - verticalSpacing;
                }
            }
            if (this.panelLine4 != null)
            {
                if (this.labelUserNameTitle != null)
                {
                    // panelLine4 goes one full spacing below the user email row, closing the block
                    // of details that support needs.
                    this.panelLine4.Top = this.labelUserEmailTitle.Top + this.labelUserEmailTitle.Height + verticalSpacing;
                }
            }
            if (this.labelConfirmationCodeDescription != null)
            {
                if (this.panelLine4 != null)
                {
                    // The confirmation code description is the first row after panelLine4. The
                    // label and input box below both take their Top from it.
                    this.labelConfirmationCodeDescription.Top = this.panelLine4.Top + this.panelLine4.Height + verticalSpacing / 3;
                }
                if (this.panelDetails != null)
                {
                    this.labelConfirmationCodeDescription.Width = this.panelDetails.ClientSize.Width - this.labelConfirmationCodeDescription.Left - verticalSpacing;
                }
            }
            if (this.labelConfirmationCode != null)
            {
                if (this.labelConfirmationCodeDescription != null)
                {
                    this.labelConfirmationCode.Top = this.labelConfirmationCodeDescription.Top + this.labelConfirmationCodeDescription.Height + verticalSpacing / 3;
                }
            }
            if (this.textBoxConfirmationCode != null)
            {
                if (this.labelConfirmationCodeDescription != null)
                {
                    // The input box shares its row with its label and takes up the rest of the
                    // panel width.
                    this.textBoxConfirmationCode.Top = this.labelConfirmationCodeDescription.Top + this.labelConfirmationCodeDescription.Height + verticalSpacing / 3;
                }
                if (this.panelDetails != null)
                {
                    this.textBoxConfirmationCode.Width = this.panelDetails.ClientSize.Width - this.textBoxConfirmationCode.Left - verticalSpacing;
                }
            }
        }
        #endregion
        #endregion
    }
}
