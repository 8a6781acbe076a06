/*
 * Lets the user pick one recorded activation to release when the activation limit is exceeded,
 * then runs a deactivation through the shared activation base class. Loading sets the form type,
 * builds or re-shows one radio button per activation date inside panelDetails, and writes the
 * title and the limit message. Next reads the checked button's Tag and copies that name to this
 * page and to activationWizardManager. It then calls Activate with the Deactivate type and routes
 * to the congratulations or problem page. The radio buttons are created once and afterwards only
 * shown or hidden, so SetControls and HideControls work as a pair.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.ActivationController;
using QuanoLix.easySuite.Controllers.EmailController;

namespace QuanoLix.easySuite.Views.ActivationWizard
{
    public class ActivationWizard_Deactivation : IActivationWizard
    {
        #region Variables

        /// <summary>
        /// Module name passed to errorLogger, so logged failures point to this page.
        /// </summary>
        private const string MODULENAME = "ActivationWizard_Deactivation.cs";

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivationWizard_Deactivation()
        {
        }
        public ActivationWizard_Deactivation(int moduleid)
        {
            currentModuleID = moduleid;
        }
        /// <summary>
        /// Keeps the module id together with the supplied error code and message in the inherited
        /// fields.
        /// </summary>
        public ActivationWizard_Deactivation(int moduleid, int errorcode, string errormessage)
        {
            currentModuleID = moduleid;

            errorCode = errorcode;
            errorMessage = errormessage;
        }

        #endregion
        #region Override methods

        /// <summary>
        /// Setting Controls
        /// </summary>
        public override void SetControls()
        {
            // Both navigation buttons are enabled here; the null checks skip any button that is
            // not present.
            if (buttonBack != null)
            {
                buttonBack.Enabled = true;
            }
            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }

            // The buttons are laid out before Refresh, so the repaint already shows them.
            setRadioButtons();
            Refresh();
        }

        /// <summary>
        /// Set Radio Buttons
        /// </summary>
        private void setRadioButtons()
        {
            string[] computernames2;
            string[] activationDates2;
            int spacer;
            int spacer2;
            int t;
            int l;
            int w;
            int i;
            RadioButton radiobutton;

            if (panelDetails != null)
            {
                // Controls[name] returns the first child with that Name, or null if there is none.
                // The buttons are therefore built only on the first call, and later calls (after
                // HideControls) just make the existing ones visible again. Every generated button
                // shares one Name, which is how the loops in this class find them.
                if (panelDetails.Controls["radioButtonComputerName"] == null)
                {
                    // Both comma lists are split, but the loop count comes from the dates list.
                    // Extra names are ignored, and dates without a name get a placeholder.
                    computernames2 = computerNames.Split(charCommaDelimiter);
                    activationDates2 = activationDates.Split(charCommaDelimiter);
                    spacer = 9;
                    spacer2 = 36;
                    t = 88;

                    l = 32;
                    w = 0;
                    // The first button sits 18 px (two spacers) below panelLine1, and each next
                    // one is 36 px lower. The width runs from the left offset of 32 to 9 px short
                    // of the right edge. Example: panelLine1 Top 40, Height 2 and client width 400
                    // give buttons at y 60, 96 and 132, each 359 px wide.
                    t = panelLine1.Top + panelLine1.Height + (spacer * 2);
                    w = panelDetails.ClientSize.Width - l - spacer;
                    for (i = 0; i < activationDates2.Length; i++)
                    {
                        radiobutton = new RadioButton();
                        radiobutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        radiobutton.Location = new System.Drawing.Point(l, t);
                        radiobutton.Name = "radioButtonComputerName";
                        radiobutton.Size = new System.Drawing.Size(w, 24);
                        // Tab order starts at 10 and follows the list order.
                        radiobutton.TabIndex = 10 + i;
                        if (i < computernames2.Length)
                        {
                            radiobutton.Text = computernames2[i];
                        }
                        // A new RadioButton starts with empty Text, so this catches both a missing
                        // name and an empty entry. For example, names "A,,C" give "A", "Computer
                        // 2" and "C".
                        if (radiobutton.Text == "")
                        {
                            radiobutton.Text = "Computer " + (i + 1);
                        }
                        // Tag keeps the bare name before the date suffix is added, so
                        // getSelectedComputerName returns "Computer 2" rather than the display
                        // text.
                        radiobutton.Tag = radiobutton.Text;
                        radiobutton.Text = radiobutton.Text + " (Activated on " + activationDates2[i] + ")";
                        panelDetails.Controls.Add(radiobutton);
                        t += spacer2;
                        // The first button is checked as the default choice. Buttons that share
                        // panelDetails as parent exclude each other, so only one stays checked.
                        if (i == 0)
                        {
                            radiobutton.Checked = true;
                        }
                    }
                }
                else
                {
                    if (panelDetails != null)
                    {
                        foreach (Control control in panelDetails.Controls)
                        {
                            if (control.Name == "radioButtonComputerName")
                            {
                                control.Visible = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hide Controls
        /// </summary>
        public override void HideControls()
        {
            // The generated buttons are hidden, not removed, so setRadioButtons can show them
            // again without rebuilding them.
            if (panelDetails != null)
            {
                foreach (Control control in panelDetails.Controls)
                {
                    if (control.Name == "radioButtonComputerName")
                    {
                        control.Visible = false;
                    }
                }
            }

            Refresh();
        }

        /// <summary>
        /// ActivationWizard_Load
        /// </summary>
        public override void ActivationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters: the form type is set first, then the buttons, then the titles.
                InitializeVariables();

                SetControls();
                SetTitles();
            }
            catch (Exception ex)
            {
                // Any exception during load is logged instead of propagating, and the page stays
                // as far as it got.
                errorLogger.LogError(MODULENAME, "ActivationWizard_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// buttonNext_Click
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool IsFormValid = ValidateForm();
            string computernamevalue;
            bool rtnBool;
            string errormsg;

            if (IsFormValid == true)
            {
                // This is an empty string when no button is checked.
                computernamevalue = getSelectedComputerName();

                // The selection is written to both this page and the shared manager before
                // Activate runs.
                currentComputerName = computernamevalue;
                if (activationWizardManager != null)
                {
                    activationWizardManager.currentComputerName = computernamevalue;
                }

                // Refresh right after the text change forces a repaint, so the wait message shows
                // before the Activate call holds the UI thread.
                labelDescription.Text = "Please wait while the system attempts to deactivate.  This may take awhile.";
                Refresh();
                
                rtnBool = Activate();
                // Success opens the congratulations page. Any failure opens the problem page with
                // a fixed message, and both pass along the current and target form types.
                if (rtnBool == true)
                {
                    OpenCongratulations(currentFormType, formType_To);
                }
                else
                {
                    errormsg = "There was a problem deactivating this Activation Key.";

                    OpenProblem(errormsg, currentFormType, formType_To);
                }
            }
        }

        /// <summary>
        /// buttonBack_Click
        /// </summary>
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            // Back returns to whichever page opened this one; any other formType_From value makes
            // Back do nothing.
            switch (formType_From)
            {
                case ActivationWizardFormType.Registration:
                    OpenRegistration(currentFormType, formType_To);
                    break;
                case ActivationWizardFormType.EditionUpgrade:
                    OpenEditionUpgrade(currentFormType, formType_To);
                    break;
                case ActivationWizardFormType.ServiceAgreement:
                    OpenServiceAgreement(currentFormType, formType_To);
                    break;
            }
        }

        /// <summary>
        /// Variables
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ActivationWizardFormType.DeActivation;
        }

        /// <summary>
        /// SetTitles
        /// </summary>
        public override void SetTitles()
        {
            string productname = GetModuleName();

            SetText(productname + " Deactivation");
            if (labelTitle != null)
            {
                labelTitle.Text = productname + " Deactivation";
            }
            if (labelDescription != null)
            {
                labelDescription.Text = "You are allowed " + numberAllowed +
                        " activations, however you have exceeded the limit.  Please select an activation below " +
                        "to deactivate and then click on the Next>> button.";
            }
        }

        /// <summary>
        /// Activate
        /// </summary>
        public override bool Activate()
        {
            bool rtnBool = false;
            // Deactivation reuses the shared Activate(int) overload, selected by the Deactivate
            // activation type.
            int act = (int)QuanoLix.easySuite.Controllers.ActivationController.ActivationManager.ActivationType
                    .Deactivate;

            rtnBool = Activate(act);
            return rtnBool;
        }

        /// <summary>
        /// panelDetails_Resize
        /// </summary>
        public override void panelDetails_Resize(object sender, EventArgs e)
        {
            try
            {
                int spacer = 9;

                if (panelDetails != null)
                {
                    foreach (Control control in panelDetails.Controls)
                    {
                        // Every child of panelDetails, the generated buttons included, is
                        // stretched to end 9 px from the right edge. With client width 400, a
                        // control at Left 32 gets width 359, which matches setRadioButtons.
                        control.Width = panelDetails.ClientSize.Width - control.Left - spacer;
                    }
                }

            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "panelDetails_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Validate Form
        /// </summary>
        public override bool ValidateForm()
        {
            // No check is made here, so Next proceeds whenever it is clicked.
            bool isValid = true;

            return (isValid);
        }

        private string getSelectedComputerName()
        {
            string rtn = "";
            RadioButton radiobutton;

            if (panelDetails != null)
            {
                // Scans by the shared Name and stops at the first checked button. Returns an empty
                // string if panelDetails is null or nothing is checked.
                foreach (Control control in panelDetails.Controls)
                {
                    if (control.Name == "radioButtonComputerName")
                    {
                        radiobutton = (RadioButton)control;
                        if (radiobutton.Checked == true)
                        {
                            rtn = radiobutton.Tag.ToString();
                            break;
                        }
                    }
                }
            }
            return rtn;
        }

        #endregion
    }
}
