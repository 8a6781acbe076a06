/*
 * Runs the final step of the update wizard: a page that, on Next, confirms the downloaded update
 * is present and starts it. Loading sets the form type, puts the controls in their default state,
 * writes the titles and then lays out the form, in that order. The Next handler takes a file name
 * from the download address to check that the file exists, but starts the program named by
 * GetFileName("Update") under defaultDownloadFolderName. When the file is missing, or any step
 * throws, it opens the problem page with Download and None as the page types.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard {
    public class CheckForUpdatesWizard_RunUpdate : ICheckForUpdatesWizard {

        #region - - - - - Variables - - - - -

        /// <summary>
        /// Name of the module containing this file.
        /// </summary>
        private const string MODULENAME = "CheckForUpdatesWizard_RunUpdate.cs";

        #endregion Variables

        #region ************* Properties *************

        #endregion Properties

        #region ---------- Constructors ----------

        /// <summary>
        /// Constructs a CheckForUpdateWizard_RunUpdate object.
        /// </summary>
        public CheckForUpdatesWizard_RunUpdate() {
            // Only the manager is created here; currentModuleID keeps whatever value it already
            // has.
            checkForUpdatesManager = new CheckForUpdatesManager();
        }

        /// <summary>
        /// Constructs a CheckForUpdateWizard_RunUpdate object.
        /// </summary>
        /// <param name="moduleid">Unique module id number.</param>
        public CheckForUpdatesWizard_RunUpdate(int moduleid) {
            currentModuleID = moduleid;
            // The manager gets the same module id that is stored in currentModuleID.
            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }

        #endregion Constructors

        #region # # # # # Methods # # # # #

        /// <summary>
        /// Sets controls on form in their default state.
        /// </summary>
        public override void SetControls() {
            // Back is enabled on this page, while the welcome page's SetControls disables it; each
            // control is checked for null before use.
            if (buttonBack != null) {
                buttonBack.Enabled = true;
            }

            if (labelCurrentProcess != null) {
                labelCurrentProcess.Visible = true;
            }

            // The progress bar stays hidden on this page, and only the current-process label is
            // shown.
            if (progressBar != null) {
                progressBar.Visible = false;
            }

            Refresh();
        }

        /// <summary>
        /// Hides controls on current form.
        /// </summary>
        public override void HideControls() {
            // Unlike SetControls, this uses labelCurrentProcess without a null check, so the label
            // must exist when this is called.
            labelCurrentProcess.Visible = false;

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

                // InitializeVariables runs first so that currentFormType is RunUpdate before
                // controls and titles are set, and Form_Resize runs last, once the texts and
                // visibility are in place.
                InitializeVariables();

                SetControls();
                SetTitles();

                Form_Resize(sender, e);
            } catch (Exception ex) {
                // Exceptions during loading are only logged, and the page stays open in whatever
                // state it reached.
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
            try {
                // SetMode(false) here is paired with SetMode(true) at the end of the try block,
                // around the whole check-and-run step.
                SetMode(false);
                if (labelDescription != null) {
                    labelDescription.Text = "Please wait while the update file is run.";
                }
                if (labelCurrentProcess != null) {
                    labelCurrentProcess.Text = "Running the update file ...";
                }

                #region Check for update file

                string websitedownloadupdate = GetWebsite_DownloadUpdate();
                string url = websitedownloadupdate;
                string filename = url.Substring(url.LastIndexOf("/") + 1);
                bool fileexists = ValidateFileExistence(filename);

                if (fileexists) {
                    // The auto-check date is reset only when the file is found, and before the
                    // update is started.
                    ResetAutoCheckDate();

                    string updatefilename = GetFileName("Update");
                    // The path is a plain concatenation, so defaultDownloadFolderName must already
                    // end with a path separator. If Process.Start cannot start the file, it
                    // throws, and control lands in the catch.
                    System.Diagnostics.Process.Start(defaultDownloadFolderName + updatefilename);
                    Close();
                    // Both this page and its owner are closed, and closeOwner is set only after
                    // both calls return.
                    CloseOwner();
                    closeOwner = true;
                } else {
                    // The catch makes the same OpenProblem call, so a missing file and a thrown
                    // error reach the same page with different messages.
                    OpenProblem("The update file was not found.  Please contact the Support Department.",
                        ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Download,
                        ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
                }

                SetMode(true);

                #endregion Check for update file
            } catch (Exception ex) {
                errorLogger.LogError(
                    MODULENAME,
                    "buttonNext_Click()",
                    ex.Message,
                    ex.StackTrace,
                    ex);

                OpenProblem(ex.Message,
                    ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Download,
                    ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
            }
        }

        /// <summary>
        /// Initializes some variables.
        /// </summary>
        public override void InitializeVariables() {
            // Marks this page as the RunUpdate step; Form_Load calls this before anything else.
            currentFormType = ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.RunUpdate;
        }

        /// <summary>
        /// Sets titles corresponding to current form.
        /// </summary>
        public override void SetTitles() {
            // Like HideControls, both labels are used here without null checks.
            labelDescription.Text = "Click Next to run the update.";

            labelCurrentProcess.Text = "Please click the Next button to run the update file.";

            Refresh();
        }

        #endregion Methods
    }
}
