/*
 * Offers three choices for a product service agreement: activate it with a key, buy one on the
 * website, or decline. Loading sets the form type, shows the option controls, fills titles and
 * texts with Activate preselected, and then runs the wizard resize so panelDetails_Resize can
 * stack the controls. Next first copies the typed key into this page and into
 * activationWizardManager, then validates it. It then either calls Activate with the
 * ActivateServiceAgreement type, opens the purchase URL, or closes the wizard with OK. A failed
 * activation passes activationManager's error code and message on to the alternative activation
 * page.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.ActivationController;
using QuanoLix.easySuite.Controllers.EmailController;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
    public class ActivationWizard_ServiceAgreement : IActivationWizard
    {
        #region Variables

        /// <summary>
        /// Module name used in errorLogger entries from this page.
        /// </summary>
        private const string MODULENAME = "ActivationWizard_ServiceAgreement.cs";

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivationWizard_ServiceAgreement(int moduleid)
        {
            currentModuleID = moduleid;
        }
        /// <summary>
        /// Overload that also records the parent form in mdiParent.
        /// </summary>
        public ActivationWizard_ServiceAgreement(int moduleid, Form mdiparent)
        {
            currentModuleID = moduleid;
            mdiParent = mdiparent;
        }

        #endregion
        #region Override methods

        /// <summary>
        /// Setting Controls
        /// </summary>
        public override void SetControls()
        {
            string servicekey;

            // All option controls are shown. The separator panels are brought to the top of the
            // z-order, so they draw over any control they overlap.
            if (radioButtonActivate != null)
            {
                radioButtonActivate.Visible = true;
            }
            if (labelActivateKey != null)
            {
                labelActivateKey.Visible = true;
            }
            if (textBoxActivationKey != null)
            {
                textBoxActivationKey.Visible = true;
            }
            if (panelLine2 != null)
            {
                panelLine2.Visible = true;
                panelLine2.BringToFront();
            }
            if (panelLine3 != null)
            {
                panelLine3.Visible = true;
                panelLine3.BringToFront();
            }
            if (radioButtonPurchase != null)
            {
                radioButtonPurchase.Visible = true;
            }
            if (panelLine5 != null)
            {
                panelLine5.Visible = true;
                panelLine5.BringToFront();
            }
            if (radioButtonNoThanks != null)
            {
                radioButtonNoThanks.Visible = true;
            }
            // Back is disabled here, so buttonBack_Click can only fire once Back is enabled again.
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }
            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }

            // Focus goes to the key box only when no service agreement key is already stored.
            // Select(0, 0) puts the caret at the start without highlighting any text.
            servicekey = GetServiceAgreementActivationKey();
            if (string.IsNullOrEmpty(servicekey) == true)
            {
                if (textBoxActivationKey != null)
                {
                    textBoxActivationKey.Focus();
                    textBoxActivationKey.Select(0, 0);
                }
            }
            Refresh();
        }

        /// <summary>
        /// Hide Controls
        /// </summary>
        public override void HideControls()
        {
            radioButtonActivate.Visible = false;
            labelActivateKey.Visible = false;
            textBoxActivationKey.Visible = false;
            panelLine3.Visible = false;
            radioButtonPurchase.Visible = false;
            panelLine2.Visible = false;
            radioButtonNoThanks.Visible = false;

            Refresh();
        }

        /// <summary>
        /// ActivationWizard_Load
        /// </summary>
        public override void ActivationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                // SetTitles runs after SetControls, so its default check of Activate and its
                // refill of the key box override earlier state. The resize call then lays the
                // controls out for the current size.
                InitializeVariables();

                SetControls();
                SetTitles();

                ActivationWizard_Resize(sender, e);
            }
            catch (Exception ex)
            {
                // Load errors are logged and not rethrown.
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// buttonBack_Click
        /// </summary>
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            // Back always goes to the edition upgrade page with fixed form types, whatever
            // formType_From holds.
            OpenEditionUpgrade(ActivationWizardFormType.Registration, ActivationWizardFormType.ServiceAgreement);
        }

        /// <summary>
        /// buttonNext_Click
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool IsFormValid;
            bool rtnBool;

            // The key is saved before validation, so it survives a failed check. SetTitles later
            // copies currentServiceAgreementActivationKey back into the box.
            if (textBoxActivationKey != null)
            {
                currentServiceAgreementActivationKey = textBoxActivationKey.Text;
                if (activationWizardManager != null)
                {
                    activationWizardManager.currentServiceAgreementActivationKey = textBoxActivationKey.Text;
                }
            }

            IsFormValid = ValidateForm();
            if (IsFormValid == true)
            {
                // Nothing happens if either radio button is missing. The options are tested in
                // order: Activate, then Purchase, then No thanks, so No thanks also covers the
                // case where neither of the first two is checked.
                if (radioButtonActivate != null && radioButtonPurchase != null)
                {
                    if (radioButtonActivate.Checked == true)
                    {
                        // Refresh forces the wait text to paint before Activate blocks.
                        labelDescription.Text = "Please wait while the system attempts to activate.  This may take awhile.";
                        Refresh();

                        rtnBool = Activate();
                        if (rtnBool == true)
                        {
                            OpenCongratulations(ActivationWizardFormType.ServiceAgreement, ActivationWizardFormType.None);
                        }
                        else
                        {
                            // On failure, the error code and message are read from
                            // activationManager after the attempt and passed to the alternative
                            // activation page.
                            OpenAlternativeActivation(ActivationWizardFormType.ServiceAgreement, ActivationWizardFormType.None,
                                    activationManager.errorCode, activationManager.errorMessage);
                        }
                    }
                    else if (radioButtonPurchase.Checked == true)
                    {
                        // Purchase opens the website and leaves the wizard on this page.
                        Purchase();
                    }
                    else
                    {
                        NoThanks();
                    }
                }
            }
            else
            {
                // On invalid input, SetControls re-shows the page and refocuses the key box when
                // no stored key exists.
                SetControls();
            }
        }

        /// <summary>
        /// linkLabelVisitWebsite_LinkClicked
        /// </summary>
        public override void linkLabelVisitWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string website = "";
            // The link is followed only when a manager is present and the URL is not empty.
            if (activationWizardManager != null)
            {
                website = GetWebsiteUrl_PurchaseServiceAgreement();
                if (string.IsNullOrEmpty(website) == false)
                {
                    OpenWebsite(website);
                }
            }
        }

        /// <summary>
        /// Variables
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ActivationWizardFormType.ServiceAgreement;
        }

        /// <summary>
        /// SetTitles
        /// </summary>
        public override void SetTitles()
        {
            string productname;

            // Activate becomes the selected option each time the titles are set.
            if (radioButtonActivate != null)
            {
                radioButtonActivate.Checked = true;
            }

            // Without a manager the product name stays empty, so the title reads " Service
            // Agreements" with a leading space.
            productname = "";
            if (activationWizardManager != null)
            {
                productname = activationWizardManager.GetProgramName();
            }

            SetText(productname + " Service Agreements");
            if (labelTitle != null)
            {
                labelTitle.Text = productname + " Service Agreements";
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "There are different levels of Service Agreements available for upgrades " +
                        "for " + productname + "." +
                        "  Please click on the 'Visit our website' link below to learn more about Service Agreements." +
                        "  Please select an option below.";
            }
            if (radioButtonActivate != null)
            {
                radioButtonActivate.Text = "I would like to activate " + productname + " Service Agreement.";
            }
            if (radioButtonPurchase != null)
            {
                radioButtonPurchase.Text = "I would like to purchase " + productname + " Service Agreement.";
            }
            if (radioButtonNoThanks != null)
            {
                radioButtonNoThanks.Text = "I would rather not purchase a Service Agreement for " + productname + " at this time.";
            }
            if (textBoxActivationKey != null)
            {
                // Restores the last key saved by buttonNext_Click.
                textBoxActivationKey.Text = currentServiceAgreementActivationKey;
            }
        }

        /// <summary>
        /// Activate
        /// </summary>
        public override bool Activate()
        {
            bool rtnBool = false;
            // Uses the shared Activate(int) with the service agreement activation type.
            int act = (int)QuanoLix.easySuite.Controllers.ActivationController.ActivationManager.ActivationType
                    .ActivateServiceAgreement;

            rtnBool = Activate(act);
            return rtnBool;
        }

        /// <summary>
        /// Call Purchase
        /// </summary>
        public override void Purchase()
        {
            string website = GetWebsiteUrl_PurchaseServiceAgreement();
            OpenWebsite(website);
        }

        /// <summary>
        /// Call NoThanks
        /// </summary>
        public override void NoThanks()
        {
            // Declining ends the wizard with DialogResult.OK, not Cancel.
            SetDialogResult(System.Windows.Forms.DialogResult.OK);
            Close();
        }

        /// <summary>
        /// Validate Form
        /// </summary>
        public override bool ValidateForm()
        {
            // isValid starts false, so a missing radioButtonActivate makes the form invalid
            // without any message.
            bool isValid = false;
            string messages = "";

            if (radioButtonActivate != null)
            {
                if (radioButtonActivate.Checked == true)
                {
                    // Only the Activate option needs input. An empty key adds a message and leaves
                    // the form invalid; any other option is valid.
                    if (String.IsNullOrEmpty(textBoxActivationKey.Text) == true)
                    {
                        isValid = false;
                        messages += "You must enter a Service Agreement Activation Key." + Environment.NewLine;
                    }
                    else
                    {
                        isValid = true;
                    }
                }
                else
                {
                    isValid = true;
                }
            }

            // Messages are collected and shown together in one DisplayMessage call.
            if (messages != "")
            {
                DisplayMessage(messages);
            }
            return (isValid);
        }

        /// <summary>
        /// panelDetails_Resize
        /// </summary>
        public override void panelDetails_Resize(object sender, EventArgs e)
        {
            // Each control is placed below the previous one, with a 9 px gap, or 18 px before a
            // radio button, so the order of these blocks matters. Example: panelLine1 Top 40,
            // Height 2 puts Activate at 60. A 24 px button puts the key label and box at 93, and a
            // 20 px box puts panelLine2 at 122.
            int spacer = 9;

            if (radioButtonActivate != null)
            {
                radioButtonActivate.Top = panelLine1.Top + panelLine1.Height + (spacer * 2);
                // Widths extend to 9 px short of the panel's right edge, measured from each
                // control's own Left.
                radioButtonActivate.Width = panelDetails.ClientSize.Width - spacer - radioButtonActivate.Left;
            }
            if (labelActivateKey != null)
            {
                labelActivateKey.Top = radioButtonActivate.Top + radioButtonActivate.Height + (spacer);
            }
            if (textBoxActivationKey != null)
            {
                textBoxActivationKey.Top = radioButtonActivate.Top + radioButtonActivate.Height + (spacer);
                textBoxActivationKey.Width = panelDetails.ClientSize.Width - spacer - textBoxActivationKey.Left;
            }
            if (panelLine2 != null)
            {
                panelLine2.Top = textBoxActivationKey.Top + textBoxActivationKey.Height + (spacer);
                panelLine2.Width = panelDetails.ClientSize.Width - spacer - panelLine2.Left;
            }
            if (radioButtonPurchase != null)
            {
                radioButtonPurchase.Top = panelLine2.Top + panelLine2.Height + (spacer * 2);
                radioButtonPurchase.Width = panelDetails.ClientSize.Width - spacer - radioButtonPurchase.Left;
            }
            if (panelLine3 != null)
            {
                panelLine3.Top = radioButtonPurchase.Top + radioButtonPurchase.Height + (spacer);
                panelLine3.Width = panelDetails.ClientSize.Width - spacer - panelLine3.Left;
            }
            if (radioButtonNoThanks != null)
            {
                radioButtonNoThanks.Top = panelLine3.Top + panelLine3.Height + (spacer * 2);
                radioButtonNoThanks.Width = panelDetails.ClientSize.Width - spacer - radioButtonNoThanks.Left;
            }

        }

        #endregion
    }
}
