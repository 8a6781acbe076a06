/*
 * Opens the activation wizard, first deciding from the module's state whether to show the page at
 * all. If shown, it offers activating with a key, purchasing, or continuing the trial. SetControls
 * is the central step: it checks that the module is included and active and calls SetModes. It
 * then ends the wizard with OK when no choice is needed, or shows the options, preselects one from
 * the trial state and fills the titles. Next validates and verifies a typed key, records the key
 * and its package type in this page and in activationWizardManager, and moves to registration.
 * Several paths call SetControls again, so it has to work when repeated.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.ActivationController;
using QuanoLix.easySuite.Controllers.EmailController;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
    public class ActivationWizard_Welcome : IActivationWizard
    {
        #region Variables

        /// <summary>
        /// Module name for errorLogger entries from this page.
        /// </summary>
        private const string MODULENAME = "ActivationWizard_Welcome.cs";

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivationWizard_Welcome(int moduleid)
        {
            // SetDelimiters runs before the module id is stored, in both constructors.
            SetDelimiters();
            currentModuleID = moduleid;
        }
        public ActivationWizard_Welcome(int moduleid, Form mdiparent)
        {
            SetDelimiters();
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
            string msg;

            // All options are shown first; the checks below may still close or finish the wizard.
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
            if (radioButtonUseTrialVersion != null)
            {
                radioButtonUseTrialVersion.Visible = true;
            }
            if (labelDaysLeft != null)
            {
                labelDaysLeft.Visible = true;
            }

            SetText("Welcome");
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }
            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }

            // A module that is not included closes the wizard with a message. One that is included
            // but not active closes it silently. An active one runs SetModes and finishes with OK
            // if already activated, or if in Special mode while not upgrading; otherwise the page
            // is shown.
            if (IsModuleIncluded() == true)
            {
                if (IsModuleActive() == true)
                {
                    SetModes();

                    if (IsModuleActivated() == true)
                    {
                        // An already activated module ends the wizard with OK and needs no input.
                        SetDialogResult(System.Windows.Forms.DialogResult.OK);
                    }
                    else if (currentMode == Mode.Special && isUpgrading == false)
                    {
                        SetDialogResult(System.Windows.Forms.DialogResult.OK);
                    }
                    else
                    {
                        if (radioButtonActivate != null)
                        {
                            radioButtonActivate.Visible = true;
                        }
                        if (radioButtonPurchase != null)
                        {
                            radioButtonPurchase.Visible = true;
                        }
                        if (radioButtonUseTrialVersion != null)
                        {
                            radioButtonUseTrialVersion.Visible = true;
                        }

                        // The controls are laid out again before the form is made visible, so the
                        // options appear in place.
                        ActivationWizard_Resize(new object(), new EventArgs());

                        if (activationWizardForm != null)
                        {
                            activationWizardForm.Visible = true;
                        }
                        
                        if (trialManager != null)
                        {
                            // trialManager is given config_System if it has none, before any trial
                            // property is read.
                            if (trialManager.config_System == null)
                            {
                                trialManager.config_System = config_System;
                            }

                            if (trialManager.TrialBegun == true)
                            {
                                // Expired trial: the trial option is disabled and focus goes to
                                // the key box, since only activation or purchase remain.
                                if (trialManager.TrialExpired == true)
                                {
                                    if (radioButtonUseTrialVersion != null)
                                    {
                                        radioButtonUseTrialVersion.Enabled = false;
                                    }
                                    if (textBoxActivationKey != null)
                                    {
                                        textBoxActivationKey.Focus();
                                    }
                                }
                                else
                                {
                                    if (radioButtonUseTrialVersion != null)
                                    {
                                        radioButtonUseTrialVersion.Enabled = true;
                                    }

                                    // Running trial: the key box is filled from the current or
                                    // stored key. A non-empty key preselects Activate; otherwise
                                    // the trial option is preselected.
                                    setActivationKey();
                                    if (textBoxActivationKey != null)
                                    {
                                        if (string.IsNullOrEmpty(textBoxActivationKey.Text) == true)
                                        {
                                            if (radioButtonUseTrialVersion != null)
                                            {
                                                radioButtonUseTrialVersion.Checked = true;
                                            }
                                        }
                                        else
                                        {
                                            if (radioButtonActivate != null)
                                            {
                                                radioButtonActivate.Checked = true;
                                            }
                                        }
                                    }
                                    if (buttonNext != null)
                                    {
                                        buttonNext.Focus();
                                    }
                                }
                            }
                            else
                            {
                                // Trial not started: the trial option is enabled and preselected.
                                if (radioButtonUseTrialVersion != null)
                                {
                                    radioButtonUseTrialVersion.Enabled = true;
                                }
                                if (radioButtonUseTrialVersion != null)
                                {
                                    radioButtonUseTrialVersion.Checked = true;
                                }
                                if (buttonNext != null)
                                {
                                    buttonNext.Focus();
                                }
                            }
                        }

                        // Titles are set last, so labelDaysLeft.Enabled copies the trial option's
                        // final Enabled state.
                        SetTitles();
                    }
                }
                else
                {
                    Close();
                }
            }
            else
            {
                Close();

                msg = "This module is not included.";

                DisplayMessage(msg, "", MessageBoxButtons.OK);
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
            panelLine2.Visible = false;
            radioButtonPurchase.Visible = false;
            panelLine3.Visible = false;
            radioButtonUseTrialVersion.Visible = false;
            labelDaysLeft.Visible = false;

            Refresh();
        }

        /// <summary>
        /// ActivationWizard_Load
        /// </summary>
        public override void ActivationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();

                // No separate SetTitles call is made; SetControls calls it only when the page is
                // actually shown.
                SetControls();

                ActivationWizard_Resize(sender, e);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// (override) ActivationWizard_Closing
        /// </summary>
        public override void ActivationWizard_Closing(object sender, CancelEventArgs e)
        {
            // Coming back from alternative activation, closing is cancelled so the page stays
            // open, and Back is disabled. Any other close recomputes the modes first.
            if (formType_From == ActivationWizardFormType.AlternativeActivation)
            {
                e.Cancel = true;
                buttonBack.Enabled = false;
            }
            else
            {
                SetModes();
            }
        }

        /// <summary>
        /// textBoxActivationKey_TextChanged
        /// </summary>
        public override void textBoxActivationKey_TextChanged(object sender, EventArgs e)
        {
            // Typing a key switches the selection to Activate, so Next acts on the key.
            if (radioButtonActivate != null)
            {
                radioButtonActivate.Checked = true;
            }
        }

        /// <summary>
        /// buttonNext_Click
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool IsFormValid = ValidateForm();
            bool rtnBool;

            if (IsFormValid == true)
            {
                if (radioButtonActivate.Checked == true)
                {
                    // The key is saved in both places before verification, so it is kept even if
                    // verification fails.
                    currentActivationKey = textBoxActivationKey.Text;

                    if (activationWizardManager != null)
                    {
                        activationWizardManager.currentActivationKey = textBoxActivationKey.Text;
                    }

                    rtnBool = VerifyActivationKey(textBoxActivationKey.Text);
                    // Failed verification sets Trial mode, selects the box and re-runs
                    // SetControls, which rebuilds the page from module and trial state.
                    if (rtnBool == false)
                    {
                        currentMode = Mode.Trial;

                        textBoxActivationKey.Select();
                        SetControls();
                    }
                    else
                    {
                        SetModes();
                        // The package id read from the key decides which extra key field is
                        // filled. Ids 2 and 4 are marked as ProEdition and ProEditionUpgrade; any
                        // other id fills neither.
                        currentActivationTypeID = GetPackage(currentActivationKey);
                        if (activationWizardManager != null)
                        {
                            activationWizardManager.currentActivationTypeID = currentActivationTypeID;
                        }

                        if (currentActivationTypeID == 2) //ProEdition
                        {
                            currentProEditionActivationKey = currentActivationKey;
                            if (activationWizardManager != null)
                            {
                                activationWizardManager.currentProEditionActivationKey = textBoxActivationKey.Text;
                            }
                        }
                        else if (currentActivationTypeID == 4) //ProEditionUpgrade
                        {
                            currentProEditionUpgradeActivationKey = currentActivationKey;
                            if (activationWizardManager != null)
                            {
                                activationWizardManager.currentProEditionUpgradeActivationKey = textBoxActivationKey.Text;
                            }
                        }

                        // Every verified key goes on to registration, whatever its package.
                        OpenRegistration();
                    }
                }
                else if (radioButtonPurchase.Checked == true)
                {
                    // After a purchase, the page is re-evaluated by SetControls. If the module is
                    // activated by then, this ends the wizard with OK.
                    Purchase();
                    SetControls();
                }
                else if (radioButtonUseTrialVersion.Checked == true)
                {
                    currentMode = Mode.Trial;
                    // Choosing the trial ends the wizard with OK in Trial mode; in an upgrade it declines
                    // the upgrade, so the wizard ends cancelled and the edition stays as it is.
                    SetDialogResult((activationWizardForm != null && activationWizardForm.isUpgrading) ? System.Windows.Forms.DialogResult.Cancel : System.Windows.Forms.DialogResult.OK);
                }
                else
                {
                    // With no option checked, the wizard closes.
                    Close();
                }
            }
            else
            {
                // Invalid input re-shows the page with its state recomputed.
                SetControls();
            }
        }

        /// <summary>
        /// Variables
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ActivationWizardFormType.Welcome;
        }

        /// <summary>
        /// SetTitles
        /// </summary>
        public override void SetTitles()
        {
            string productname;

            // Without a manager no text is set; the page is only refreshed.
            if (activationWizardManager != null)
            {
                productname = activationWizardManager.GetModuleName(currentModuleID);

                SetText(productname + " Activation Wizard Welcome");
                labelTitle.Text = "Welcome to " + productname + " Activation Wizard";

                labelDescription.Text = "Please select an option below, then click on the Next>> button.";
                radioButtonActivate.Text = "I would like to activate " + productname + ".";
                radioButtonPurchase.Text = "I would like to purchase " + productname + ".";
                radioButtonUseTrialVersion.Text = "I would like to continue using " + productname + " trial version.";

                if (trialManager != null)
                {
                    if (trialManager.config_System == null)
                    {
                        trialManager.config_System = config_System;
                    }
                    // Days left come from trialManager; for example, 12 gives "There are 12 days
                    // left in the trial period."
                    labelDaysLeft.Text = "There are " + trialManager.TrialDaysLeft.ToString() + " days left in the trial period.";
                }

                // The days label is greyed out together with the trial option, for example once
                // the trial has expired.
                labelDaysLeft.Enabled = radioButtonUseTrialVersion.Enabled;
            }
            Refresh();
        }

        /// <summary>
        /// SetActivationKey
        /// </summary>
        private void setActivationKey()
        {
            // The in-memory key is preferred; the stored key is read only when
            // currentActivationKey is empty.
            if (currentActivationKey != "")
            {
                textBoxActivationKey.Text = currentActivationKey;
            }
            else
            {
                textBoxActivationKey.Text = GetActivationKey();
            }
        }

        /// <summary>
        /// panelDetails_Resize
        /// </summary>
        public override void panelDetails_Resize(object sender, EventArgs e)
        {
            // Uses the same stacking as the other pages: a 9 px gap, or 18 px before a radio
            // button, with widths ending 9 px from the right edge. Each step checks for null, so a
            // missing control leaves the controls placed from it at their previous positions.
            // Example: panelLine1 Top 40, Height 2 puts Activate at 60, and a 24 px button puts
            // the key box at 93.
            int spacer = 9;

            if (radioButtonActivate != null)
            {
                if (panelLine1 != null)
                {
                    radioButtonActivate.Top = panelLine1.Top + panelLine1.Height + (spacer * 2);
                }
                if (panelDetails != null)
                {
                    radioButtonActivate.Width = panelDetails.ClientSize.Width - spacer - radioButtonActivate.Left;
                }
            }
            if (labelActivateKey != null)
            {
                if (radioButtonActivate != null)
                {
                    labelActivateKey.Top = radioButtonActivate.Top + radioButtonActivate.Height + (spacer);
                }
            }
            if (textBoxActivationKey != null)
            {
                if (radioButtonActivate != null)
                {
                    textBoxActivationKey.Top = radioButtonActivate.Top + radioButtonActivate.Height + (spacer);
                }
                if (panelDetails != null)
                {
                    textBoxActivationKey.Width = panelDetails.ClientSize.Width - spacer - textBoxActivationKey.Left;
                }
            }
            if (panelLine2 != null)
            {
                if (textBoxActivationKey != null)
                {
                    panelLine2.Top = textBoxActivationKey.Top + textBoxActivationKey.Height + (spacer);
                }
                if (panelDetails != null)
                {
                    panelLine2.Width = panelDetails.ClientSize.Width - spacer - panelLine2.Left;
                }
            }
            if (radioButtonPurchase != null)
            {
                if (panelLine2 != null)
                {
                    radioButtonPurchase.Top = panelLine2.Top + panelLine2.Height + (spacer * 2);
                }
                if (panelDetails != null)
                {
                    radioButtonPurchase.Width = panelDetails.ClientSize.Width - spacer - radioButtonPurchase.Left;
                }
            }
            if (panelLine3 != null)
            {
                if (radioButtonPurchase != null)
                {
                    panelLine3.Top = radioButtonPurchase.Top + radioButtonPurchase.Height + (spacer);
                }
                if (panelDetails != null)
                {
                    panelLine3.Width = panelDetails.ClientSize.Width - spacer - panelLine3.Left;
                }
            }
            if (radioButtonUseTrialVersion != null)
            {
                if (panelLine3 != null)
                {
                    radioButtonUseTrialVersion.Top = panelLine3.Top + panelLine3.Height + (spacer * 2);
                }
                if (panelDetails != null)
                {
                    radioButtonUseTrialVersion.Width = panelDetails.ClientSize.Width - spacer - radioButtonUseTrialVersion.Left;
                }
            }
            if (labelDaysLeft != null)
            {
                if (radioButtonUseTrialVersion != null)
                {
                    labelDaysLeft.Top = radioButtonUseTrialVersion.Top + radioButtonUseTrialVersion.Height + (spacer);
                }
                if (panelDetails != null)
                {
                    labelDaysLeft.Width = panelDetails.ClientSize.Width - labelDaysLeft.Left - (spacer);
                }
            }
        }

        /// <summary>
        /// Validate Form
        /// </summary>
        public override bool ValidateForm()
        {
            // isValid starts false, so a missing radioButtonActivate makes the form invalid.
            bool isValid = false;
            string messages;

            if (radioButtonActivate != null)
            {
                if (radioButtonActivate.Checked == true)
                {
                    // The message appears only when a manager is present, but an empty key leaves
                    // the form invalid either way.
                    if (String.IsNullOrEmpty(textBoxActivationKey.Text) == true)
                    {
                        isValid = false;
                        messages = "You must enter a Product Activation Key." + Environment.NewLine;
                        if (activationWizardManager != null)
                        {
                            activationWizardManager.DisplayMessage(messages);
                        }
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
            return (isValid);
        }

        #endregion
    }
}
