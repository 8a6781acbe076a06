/*
 * Drives the wizard page where the user can activate a Pro Edition upgrade key, open the purchase
 * path or decline, chosen with three radio buttons. Load runs InitializeVariables, then
 * SetControls (which calls SetTitles), then the resize handler. The Next click first asks
 * GetEditionActivationKey for a stored key and, if one exists, goes straight to the service
 * agreement page. Otherwise it copies the typed key into the page's field and the manager,
 * validates, and branches on the checked radio button. Activate passes the edition-upgrade
 * activation type to the inherited Activate(int) overload. panelDetails_Resize stacks the controls
 * vertically below panelLine1, so later controls depend on the positions of earlier ones.
 */
using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
    public class ActivationWizard_EditionUpgrade : IActivationWizard
    {
        private const string MODULENAME = "ActivationWizard_EditionUpgrade.cs";

        #region "Constructors"

        /// <summary>
        /// Sets only the module id, so mdiParent keeps whatever value the base class gives it.
        /// </summary>
        public ActivationWizard_EditionUpgrade(int moduleid)
        {
            currentModuleID = moduleid;
        }

        public ActivationWizard_EditionUpgrade(int moduleid, Form mdiparent)
        {
            currentModuleID = moduleid;
            mdiParent = mdiparent;
        }

        #endregion

        #region "Base Methods"

        /// <summary>
        /// Set Controls
        /// </summary>
        public override void SetControls()
        {
            // Each control is null-checked on its own, so a missing control is skipped and the
            // rest are still shown.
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

            if (radioButtonNoThanks != null)
            {
                radioButtonNoThanks.Visible = true;
            }

            // Back starts disabled, so buttonBack_Click only runs after other code enables the
            // button.
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }

            // Puts focus in the key box with a zero-length selection at position 0, so the caret
            // sits at the start of any restored key.
            if (textBoxActivationKey != null)
            {
                textBoxActivationKey.Focus();
                textBoxActivationKey.Select(0, 0);
            }

            // SetTitles runs last because it writes the radio button texts, restores the saved key
            // into the text box and re-checks the Activate option. Any call to SetControls
            // therefore resets the choice to Activate.
            SetTitles();
            this.Refresh();
        }

        /// <summary>
        /// Hide Controls
        /// </summary>
        public override void HideControls()
        {
            // Hides the same controls SetControls shows but leaves the Back and Next buttons as
            // they are.
            radioButtonActivate.Visible = false;
            labelActivateKey.Visible = false;
            textBoxActivationKey.Visible = false;
            panelLine2.Visible = false;
            radioButtonPurchase.Visible = false;
            panelLine3.Visible = false;
            radioButtonNoThanks.Visible = false;
            this.Refresh();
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
                ActivationWizard_Resize(sender, e);
            }
            catch (Exception ex)
            {
                // Exceptions during initialisation or layout are logged and not rethrown, so the
                // form still opens, possibly partly set up.
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Button Next
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            // A non-empty result means a key is already on record, so validation and the radio
            // choice are skipped and the service agreement page opens.
            string svalue = GetEditionActivationKey();
            
            if (string.IsNullOrEmpty(svalue))
            {
                // The typed key is stored before validation. If validation fails, SetControls
                // calls SetTitles, which refills the text box from this field, so the user's input
                // survives the redraw.
                currentProEditionUpgradeActivationKey = textBoxActivationKey.Text;

                if (activationWizardManager != null)
                {
                    activationWizardManager.currentProEditionUpgradeActivationKey = textBoxActivationKey.Text;
                }

                bool bValid = ValidateForm();

                if (bValid)
                {
                    if (radioButtonActivate.Checked)
                    {
                        //if this is an activation after purchasing product.  then the key is almost the same.
                        currentProEditionActivationKey = currentProEditionUpgradeActivationKey;
                        // Refresh repaints the wait message at once, because Activate runs on this
                        // thread and the form cannot redraw until it returns.
                        labelDescription.Text = "Please wait while the system attempts to activate.  This may take awhile.";
                        this.Refresh();
                        if (Activate())
                        {
                            // A successful activation switches the wizard to Pro mode before the
                            // congratulations page opens. On failure, the error code and message
                            // set by the activation attempt go to the alternative activation page.
                            currentMode = IActivationWizard.Mode.Pro;
                            OpenCongratulations(IActivationWizard.ActivationWizardFormType.EditionUpgrade, IActivationWizard.ActivationWizardFormType.ServiceAgreement);
                        }
                        else
                        {
                            OpenAlternativeActivation(IActivationWizard.ActivationWizardFormType.EditionUpgrade, IActivationWizard.ActivationWizardFormType.ServiceAgreement, errorCode, errorMessage);
                        }
                    }
                    else if (radioButtonPurchase.Checked)
                    {
                        PurchaseEditionUpgrade();
                    }
                    else
                    {
                        NoThanks();
                    }
                }
                else
                {
                    // On a failed validation the page is redrawn and laid out again. SetTitles
                    // re-checks the Activate option during the redraw.
                    SetControls();
                    ActivationWizard_Resize(sender, e);
                }
            }
            else
            {
                OpenServiceAgreement(IActivationWizard.ActivationWizardFormType.EditionUpgrade, IActivationWizard.ActivationWizardFormType.ServiceAgreement);
            }
        }

        /// <summary>
        /// Button Back
        /// </summary>
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            // Passes Welcome as the first form type and this page as the second.
            OpenCongratulations(IActivationWizard.ActivationWizardFormType.Welcome, IActivationWizard.ActivationWizardFormType.EditionUpgrade);
        }

        /// <summary>
        /// Link Label 'Visit Website' Click
        /// </summary>
        public override void linkLabelVisitWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string sWebsiteUrl = GetWebsiteUrl_PurchaseEditionUpgrade();
            OpenWebsite(sWebsiteUrl);
        }

        /// <summary>
        /// Initialize Variables
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = IActivationWizard.ActivationWizardFormType.EditionUpgrade;
        }

        /// <summary>
        /// Set Titles
        /// </summary>
        public override void SetTitles()
        {
            string moduleTitle = GetModuleName();
            SetText(moduleTitle + " Pro Edition Upgrade");

            if (labelTitle != null)
            {
                labelTitle.Text = moduleTitle + " Pro Edition Upgrade";
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "There are different editions of " + moduleTitle + ".  Please click on the 'Visit our website' link below to learn more about Editions.  Please select an option below.";
            }

            if (radioButtonActivate != null)
            {
                radioButtonActivate.Text = "I would like to activate " + moduleTitle + " Pro Edition Upgrade.";
            }

            if (radioButtonPurchase != null)
            {
                radioButtonPurchase.Text = "I would like to purchase " + moduleTitle + " Pro Edition Upgrade.";
            }

            if (radioButtonNoThanks != null)
            {
                radioButtonNoThanks.Text = "I would rather not purchase " + moduleTitle + " Pro Edition Upgrade at this time.";
            }

            if (textBoxActivationKey != null)
            {
                // Refills the box from the stored key. This runs on every SetControls call, not
                // only on first load.
                textBoxActivationKey.Text = currentProEditionUpgradeActivationKey;
            }

            if (radioButtonActivate != null)
            {
                radioButtonActivate.Checked = true;
            }

            if (panelLine2 != null)
            {
                panelLine2.Visible = true;
            }
        }

        /// <summary>
        /// Activate the System by Using the Activation Serial Number
        /// </summary>
        public override bool Activate()
        {
            bool bIsActivated = false;

            //if activating edition upgrade, switch to edition upgrade activation mode
            int iActivationWizardManagerActivationType = (int)Enum.Parse(typeof(QuanoLix.easySuite.Controllers.ActivationController.ActivationManager.ActivationType), QuanoLix.easySuite.Controllers.ActivationController.ActivationManager.ActivationType.editionupgradeactivation.ToString());

            // User details are set before the activation call, so that call runs with current user
            // information.
            SetCurrentUserInfo();

            bIsActivated = Activate(iActivationWizardManagerActivationType);

            return bIsActivated;
        }

        /// <summary>
        /// Panel Details Resize
        /// </summary>
        public override void panelDetails_Resize(object sender, EventArgs e)
        {
            // Gap unit in pixels. A radio button gets twice this gap above it, and other controls
            // get one gap. Example: panelLine1.Top 40 and Height 2 put radioButtonActivate at 40 +
            // 2 + 18 = 60.
            int iNewTop = 9;

            if (radioButtonActivate != null)
            {
                radioButtonActivate.Top = this.panelLine1.Top + this.panelLine1.Height + (iNewTop * 2);
                // Width fills the panel minus a 9-pixel right margin. Example: client width 400
                // and Left 20 give 400 − 9 − 20 = 371.
                radioButtonActivate.Width = this.panelDetails.ClientSize.Width - 9 - radioButtonActivate.Left;
            }

            if (labelActivateKey != null)
            {
                // The label and the text box get the same Top, so they sit on one row.
                labelActivateKey.Top = radioButtonActivate.Top + radioButtonActivate.Height + iNewTop;
            }

            if (textBoxActivationKey != null)
            {
                textBoxActivationKey.Top = radioButtonActivate.Top + radioButtonActivate.Height + iNewTop;
                textBoxActivationKey.Width = this.panelDetails.ClientSize.Width - 9 - textBoxActivationKey.Left;
            }

            if (panelLine2 != null)
            {
                // Reads textBoxActivationKey's position, so the text box must be laid out first.
                // The null check covers only panelLine2 and not the controls it reads.
                panelLine2.Top = textBoxActivationKey.Top + textBoxActivationKey.Height + iNewTop;
                panelLine2.Width = this.panelDetails.ClientSize.Width - 9 - panelLine2.Left;
            }

            if (radioButtonPurchase != null)
            {
                radioButtonPurchase.Top = panelLine2.Top + panelLine2.Height + (iNewTop * 2);
                radioButtonPurchase.Width = this.panelDetails.ClientSize.Width - 9 - radioButtonPurchase.Left;
            }

            if (panelLine3 != null)
            {
                panelLine3.Top = radioButtonPurchase.Top + radioButtonPurchase.Height + iNewTop;
                panelLine3.Width = this.panelDetails.ClientSize.Width - 9 - panelLine3.Left;
            }

            if (radioButtonNoThanks != null)
            {
                radioButtonNoThanks.Top = panelLine3.Top + panelLine3.Height + (iNewTop * 2);
                radioButtonNoThanks.Width = this.panelDetails.ClientSize.Width - 9 - radioButtonNoThanks.Left;
            }
        }

        /// <summary>
        /// Validate Form
        /// </summary>
        public override bool ValidateForm()
        {
            // Starts false, so the result stays false if radioButtonActivate is null, or if
            // Activate is checked while textBoxActivationKey is null. In both of those cases no
            // message is shown.
            bool bValid = false;
            string sErrorMessage = "";

            if (radioButtonActivate != null)
            {
                if (radioButtonActivate.Checked)
                {
                    if (textBoxActivationKey != null)
                    {
                        // Example: Activate checked with an empty box gives false and a message.
                        // Purchase or No Thanks checked gives true whatever the box holds.
                        if (string.IsNullOrEmpty(textBoxActivationKey.Text))
                        {
                            bValid = false;
                            sErrorMessage += "You must enter an Edition Upgrade Activation Key." + Environment.NewLine;
                        }
                        else
                        {
                            bValid = true;
                        }
                    }
                }
                else
                {
                    bValid = true;
                }
            }

            // Messages are joined with line breaks and shown in a single dialog, only when at
            // least one check failed.
            if (sErrorMessage != "")
            {
                DisplayMessage(sErrorMessage);
            }

            return bValid;
        }

        #endregion
    }
}
