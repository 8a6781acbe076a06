/*
 * Runs the welcome page of the update wizard when the check starts automatically. Loading checks
 * for an update at once and either moves straight to the download page or closes, without setting
 * controls or titles. If the page stays, Next routes by the radio buttons: check now leads to the
 * download, problem or no-updates page, while check later saves the reset date and the day count
 * and then closes. Without radio buttons, the check also consults isUpdateAllowed. The resize
 * handler stacks the controls below panelLine1 with a 9-pixel gap.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard {
    public class CheckForUpdatesWizard_Welcome_AutoCheck : ICheckForUpdatesWizard {

        #region - - - - - Variables - - - - -

        /// <summary>
        /// Name of the module containing this file.
        /// </summary>
        private const string MODULENAME = "CheckForUpdatesWizard_Welcome_AutoCheck.cs";

        #endregion Variables

        #region ************* Properties *************

        #endregion Properties

        #region ---------- Constructors ----------

        /// <summary>
        /// Constructs a CheckForUpdateWizard_Welcome_AutoCheck object.
        /// </summary>
        public CheckForUpdatesWizard_Welcome_AutoCheck() {
            // Only the manager is created; currentModuleID, mdiParent and
            // checkForUpdatesWizardForm keep the values they already have.
            checkForUpdatesManager = new CheckForUpdatesManager();
        }

        /// <summary>
        /// Constructs a CheckForUpdateWizard_Welcome_AutoCheck object.
        /// </summary>
        /// <param name="moduleid">Unique module id number.</param>
        public CheckForUpdatesWizard_Welcome_AutoCheck(int moduleid) {
            currentModuleID = moduleid;
            // The manager and currentModuleID get the same module id, while mdiParent and the
            // wizard form are left as they are.
            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }

        /// <summary>
        /// Constructs a CheckForUpdateWizard_Welcome_AutoCheck object.
        /// </summary>
        /// <param name="moduleid">Unique module id number.</param>
        /// <param name="mdiparent">MDI parent form.</param>
        /// <param name="checkforupdateswizardform">Parent form.</param>
        public CheckForUpdatesWizard_Welcome_AutoCheck(int moduleid, Form mdiparent, CheckForUpdatesWizardForm checkforupdateswizardform) {
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            // Only this constructor stores the MDI parent and the parent wizard form; all three
            // constructors build a new CheckForUpdatesManager.
            checkForUpdatesWizardForm = checkforupdateswizardform;
            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }

        #endregion Constructors

        #region # # # # # Methods # # # # #

        /// <summary>
        /// Sets controls on form in their default state.
        /// </summary>
        public override void SetControls() {
            if (buttonBack != null) {
                // Back is disabled here and Next is enabled at the end; each control is
                // null-checked before use.
                buttonBack.Enabled = false;
            }
            if (radioButtonCheckNow != null) {
                radioButtonCheckNow.Visible = true;
            }
            if (radioButtonCheckLater != null) {
                radioButtonCheckLater.Visible = true;
            }
            if (numericUpDownAutoUpdates != null) {
                numericUpDownAutoUpdates.Visible = true;
            }
            if (labelDays != null) {
                labelDays.Visible = true;
            }
            if (labelCurrentProcess != null) {
                labelCurrentProcess.Visible = true;
            }
            if (buttonNext != null) {
                buttonNext.Enabled = true;
            }

            Refresh();
        }

        /// <summary>
        /// Hides controls on current form.
        /// </summary>
        public override void HideControls() {
            // Hides the same controls that SetControls shows, except Back and Next, which keep
            // their current state.
            if (radioButtonCheckNow != null) {
                radioButtonCheckNow.Visible = false;
            }
            if (radioButtonCheckLater != null) {
                radioButtonCheckLater.Visible = false;
            }
            if (numericUpDownAutoUpdates != null) {
                numericUpDownAutoUpdates.Visible = false;
            }
            if (labelDays != null) {
                labelDays.Visible = false;
            }
            if (labelCurrentProcess != null) {
                labelCurrentProcess.Visible = false;
            }

            Refresh();
        }

        /// <summary>
        /// Performs tasks on loading form.
        /// </summary>
        /// <param name="sender">Object calling this method.</param>
        /// <param name="e">Parameters for event.</param>
        public override void Form_Load(Object sender, EventArgs e) {
            try {
                #region - - - - - Local Variables - - - - -

                #endregion Local Variables

                InitializeVariables();
                // The check runs right away, and latestBuildDate is read after it and passed to
                // the download page. When there is no update, the page closes without showing any
                // message.
                bool isupdateavailable = IsUpdateAvailable();

                if (isupdateavailable) {
                    OpenDownload(latestBuildDate);
                } else {
                    Close();
                }

                // Form_Resize runs after either branch, including after Close.
                Form_Resize(sender, e);
            } catch (Exception ex) {
                // Exceptions are only logged, and the page stays in whatever state it reached.
                errorLogger.LogError(
                    MODULENAME,
                    "Form_Load()",
                    ex.Message,
                    ex.StackTrace,
                    ex);
            }
        }

        /// <summary>
        /// Performs tasks on clicking next button.
        /// </summary>
        /// <param name="sender">Object calling this method.</param>
        /// <param name="e">Parameters for event.</param>
        public override void buttonNext_Click(Object sender, EventArgs e) {
            // Unlike Form_Load, this handler has no try/catch, so an exception from the check or
            // from opening a page leaves the handler before SetMode(true).
            SetMode(false);
            // The branch depends on whether the radio buttons exist. With them, the user's choice
            // decides. Without them, the check always runs and also looks at isUpdateAllowed.
            if (radioButtonCheckNow != null) {
                if (radioButtonCheckNow.Checked) {
                    // This path does not consult isUpdateAllowed, so an available update always
                    // leads to the download page.
                    bool isupdateavailable = IsUpdateAvailable();

                    if (isupdateavailable) {
                        OpenDownload(latestBuildDate);
                    } else {
                        // With no update, hasProblem separates a failed check, which opens the
                        // problem page, from one that found nothing newer, which opens the
                        // no-updates page with latestBuildDate.
                        if (hasProblem) {
                            string problem = "Did not receive a response from the website.";
                            OpenProblem(
                                problem,
                                ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Welcome,
                                ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
                        } else {
                            OpenNoUpdates(
                                ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Welcome,
                                ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None,
                                latestBuildDate);
                        }
                    }
                } else {
                    // When neither radio button is checked, the page just closes without saving
                    // anything.
                    if (radioButtonCheckLater.Checked) {
                        ResetAutoCheckDate();
                        // The date is reset before the day count is stored. Convert.ToInt32 rounds
                        // the decimal Value to the nearest integer, with halves going to the even
                        // number, so 7 gives 7 and 2.5 gives 2.
                        ResetAutoCheckDays(Convert.ToInt32(numericUpDownAutoUpdates.Value));
                    }
                    Close();
                }
            } else {
                bool isupdateavailable = IsUpdateAvailable();

                if (isupdateavailable) {
                    // An available update is offered for download only when isUpdateAllowed is
                    // set; otherwise the not-allowed page opens.
                    if (isUpdateAllowed) {
                        OpenDownload(latestBuildDate);
                    } else {
                        OpenUpdatesNotAllowed(
                            ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Welcome,
                            ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
                    }
                } else {
                    if (hasProblem) {
                        string problem = "Did not receive a response from the website.";
                        OpenProblem(
                            problem,
                            ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Welcome,
                            ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
                    } else {
                        OpenNoUpdates(
                            ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Welcome,
                            ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None,
                            latestBuildDate);
                    }
                }
            }
            SetMode(true);
        }

        /// <summary>
        /// Adjusts contents of panel to fit within it.
        /// </summary>
        /// <param name="sender">Object calling this method.</param>
        /// <param name="e">Parameters for event.</param>
        public override void panelDetails_Resize(Object sender, EventArgs e) {
            // Spacing in pixels, used both between stacked controls and as the margin from the
            // panel's right edge.
            int gap = 9;

            if (radioButtonCheckNow != null) {
                if (panelLine1 != null) {
                    // Each control's top is the bottom of the one above plus the gap, so with
                    // panelLine1 at Top 10 and Height 2, the check-now button goes to 21. Width
                    // leaves a gap-wide right margin, so a 400-pixel client area with Left 20
                    // gives 371.
                    radioButtonCheckNow.Top = panelLine1.Top + panelLine1.Height + gap;
                    if (panelDetails != null) {
                        radioButtonCheckNow.Width = panelDetails.ClientSize.Width - gap - radioButtonCheckNow.Left;
                    }
                }
            }
            if (radioButtonCheckLater != null) {
                if (radioButtonCheckNow != null) {
                    radioButtonCheckLater.Top = radioButtonCheckNow.Top + radioButtonCheckNow.Height + gap;
                    if (panelDetails != null) {
                        radioButtonCheckLater.Width = panelDetails.ClientSize.Width - gap - radioButtonCheckLater.Left;
                    }
                }

                // The days label and the number box get the same top, forming one row under the
                // check-later button.
                labelDays.Top = radioButtonCheckLater.Top + radioButtonCheckLater.Height + gap;

                if (numericUpDownAutoUpdates != null) {
                    numericUpDownAutoUpdates.Top = radioButtonCheckLater.Top + radioButtonCheckLater.Height + gap;
                }
            }
            if (labelCurrentProcess != null) {
                if (labelDays != null) {
                    // The current-process label goes under the days label and is made visible on
                    // every resize where both labels exist.
                    labelCurrentProcess.Top = labelDays.Top + labelDays.Height + gap;
                    if (panelDetails != null) {
                        labelCurrentProcess.Width = panelDetails.ClientSize.Width - gap - labelCurrentProcess.Left;
                    }

                    labelCurrentProcess.Visible = true;
                }
            }

            Refresh();
        }

        /// <summary>
        /// Initializes some variables.
        /// </summary>
        public override void InitializeVariables() {
            // Marks this page as the Welcome step; Form_Load calls this before the update check.
            currentFormType = ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Welcome;
        }

        /// <summary>
        /// Sets titles corresponding to current form.
        /// </summary>
        public override void SetTitles() {
            // This runs its own update check, separate from the checks in Form_Load and
            // buttonNext_Click.
            bool isupdateavailable = IsUpdateAvailable();

            if (isupdateavailable) {
                labelDescription.Text = "Click Next to proceed.";

                labelCurrentProcess.Visible = true;
                string programname = GetProgramName();
                // The program name appears twice in the message, once as the product and once as
                // the name of its website.
                labelCurrentProcess.Text =
                    "This program will check if there is a new version and/or build of " +
                    programname +
                    " available by going to the " +
                    programname +
                    " website via the internet.  If you are not connected to the internet, it will not be able to check for updates.  " +
                    "Click the Next button below to check for updates.  ";
            } else {
                // Here a negative check result disables Next and opens the not-allowed page,
                // whereas buttonNext_Click treats the same result as a problem or as no updates.
                buttonNext.Enabled = false;

                OpenUpdatesNotAllowed(
                    ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Welcome,
                    ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
            }

            Refresh();
        }

        #endregion Methods
    }
}
