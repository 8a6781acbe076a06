/*
 * Drives the opening page of the update wizard, where the user starts the check. Next puts the
 * page in busy mode and asks the base class whether a newer build and a newer version exist. It
 * opens the Download page when a build is available; otherwise it opens the Problem page if
 * hasProblem is set, or the NoUpdates page. panelDetails_Resize stacks the radio buttons, the days
 * controls and the process label under a divider line and stretches them to the panel's width.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard
{
    #region CheckForUpdatesWizard_Welcome

    /// <summary>
    /// This is a form for the Welcome page in the Check For Updates Wizard.
    /// </summary>
    public class CheckForUpdatesWizard_Welcome : ICheckForUpdatesWizard
    {
        #region Module Constants

        private const string MODULENAME = "CheckForUpdatesWizard_Welcome.cs";

        #endregion
        
        #region Constructors

        /// <summary>
        /// Constructs its own CheckForUpdatesManager.
        /// </summary>
        public CheckForUpdatesWizard_Welcome()
        {
            // Without a module id the manager uses its parameterless constructor.
            checkForUpdatesManager = new CheckForUpdatesManager();
        }
        public CheckForUpdatesWizard_Welcome(int moduleid,
            Form mdiparent)
        {
            currentModuleID = moduleid;
            // Keeps the MDI parent given by the caller; the module id also goes to the manager.
            mdiParent = mdiparent;
            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }
        public CheckForUpdatesWizard_Welcome(int moduleid,
                Form mdiparent,
                CheckForUpdatesWizardForm checkforupdateswizardform)
        {
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            // Only this constructor stores the wizard form instance.
            checkForUpdatesWizardForm = checkforupdateswizardform;
            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Sets certain controls.
        /// </summary>
        public override void SetControls()
        {
            // Back stays disabled and Next enabled, so starting the check is the only way forward
            // from this page.
            if (buttonBack != null)
                buttonBack.Enabled = false;
            if (buttonNext != null)
                buttonNext.Enabled = true;
            if (labelCurrentProcess != null)
                labelCurrentProcess.Visible = true;
            Refresh();
        }
        
        /// <summary>
        /// Hides certain controls.
        /// </summary>
        public override void HideControls()
        {
            if (labelCurrentProcess != null)
                labelCurrentProcess.Visible = false;
            Refresh();
        }

        /// <summary>
        /// Sets the Form_Load event and calls other functions.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void Form_Load(object sender, EventArgs e)
        {
            // Same load order as the other wizard pages; exceptions are logged and the page stays
            // as it was.
            try
            {
                //-- Initialize the Variables
                InitializeVariables();

                //-- Set the Controls
                SetControls();

                //-- Sets the form's title and other labels
                SetTitles();

                //-- Re-size items
                Form_Resize(sender, e);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// When the Next button is clicked.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            // Busy mode holds for the whole check. The labels are repainted first because the
            // checks run on this thread.
            SetMode(false);
            if (labelDescription != null)
                labelDescription.Text = "Please wait while checking for updates.";
            if (labelCurrentProcess != null)
                labelCurrentProcess.Text = "Checking for updates ...";
            Refresh();

            //-- Verify if there is a new build available for download
            Boolean buildAvailable = IsUpdateAvailable();
            // Both checks run before branching. versionAvailable is only passed on to the Download
            // page and does not change which page opens.
            Boolean versionAvailable = IsNewerVersionAvailable();
            if (buildAvailable)
                OpenDownload(latestBuildDate, versionAvailable);
            else
            {
                //-- Open the Problem or NoUpdates forms
                if (hasProblem)
                {
                    // hasProblem is not set in this class, so whatever the checks above leave in
                    // it decides between Problem and NoUpdates. Because the source is Welcome, the
                    // Problem page's SetTitles shows its own fixed text instead of this message.
                    String result = "Did not receive a response from the website.";
                    OpenProblem(result,
                        ICheckForUpdatesWizard.
                        CheckForUpdatesWizardFormType.Welcome,
                        ICheckForUpdatesWizard.
                        CheckForUpdatesWizardFormType.Problem);
                }
                else
                    OpenNoUpdates(ICheckForUpdatesWizard.
                        CheckForUpdatesWizardFormType.Welcome,
                        ICheckForUpdatesWizard.
                        CheckForUpdatesWizardFormType.NoUpdates,
                        latestBuildDate);
            }

            // Nothing here catches exceptions; if a check throws, this line is skipped and the
            // exception leaves the handler.
            SetMode(true);
        }

        /// <summary>
        /// Re-sizes the form's controls.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void panelDetails_Resize(object sender,
            EventArgs e)
        {
            // Serves both as the vertical gap between stacked controls and as the right margin.
            // For example, a panel client width of 400 and a control Left of 12 give a width of
            // 400 - 9 - 12 = 379.
            Int32 width = 9;
            
            //-- The CheckForUpdates radio button
            if (radioButtonCheckNow != null)
            {
                // Each Top is computed from the control above, so these steps must run in this
                // order; when a reference control is null, the dependent control keeps its
                // previous position.
                if (panelLine1 != null)
                    radioButtonCheckNow.Top = panelLine1.Top +
                        panelLine1.Height + width;
                if (panelDetails != null)
                    radioButtonCheckNow.Width = panelDetails.ClientSize.Width -
                        width - radioButtonCheckNow.Left;
            }

            //-- The AutoCheck radio button
            if (radioButtonCheckLater != null)
            {
                // The second radio button goes below the first, and labelDays and the up/down box
                // below share one Top, so they sit side by side.
                if (radioButtonCheckNow != null)
                    radioButtonCheckLater.Top = radioButtonCheckNow.Top +
                        radioButtonCheckNow.Height + width;
                if (panelDetails != null)
                    radioButtonCheckLater.Width = panelDetails.ClientSize.Width -
                        width - radioButtonCheckLater.Left;

                //-- The label below AutoCheck radio button
                if (labelDays != null)
                    labelDays.Top = radioButtonCheckLater.Top +
                        radioButtonCheckLater.Height + width;

                //-- The AutoCheck up/down box
                if (numericUpDownAutoUpdates != null)
                    numericUpDownAutoUpdates.Top = radioButtonCheckLater.Top +
                        radioButtonCheckLater.Height + width;
            }
                        
            // The process label goes below labelDays and is made visible on every resize, which
            // overrides HideControls whenever the panel is resized afterwards.
            if (labelCurrentProcess != null)
            {
                if (labelDays != null)
                    labelCurrentProcess.Top = labelDays.Top +
                        labelDays.Height + width;
                if (panelDetails != null)
                    labelCurrentProcess.Width = panelDetails.ClientSize.Width -
                        width - labelCurrentProcess.Left;
                labelCurrentProcess.Visible = true;
            }
            Refresh();
        }
  
        #region Miscellaneous Events
        
        /// <summary>
        /// Initializes the variables.
        /// </summary>
        public override void InitializeVariables()
        {
            // Runs first in Form_Load so the page identifies itself as the Welcome form.
            currentFormType = ICheckForUpdatesWizard.
                CheckForUpdatesWizardFormType.Welcome;
        }

        /// <summary>
        /// Sets the form's title and other labels.
        /// </summary>
        public override void SetTitles()
        {
            Boolean result = true;
            if (result)
            {
                labelDescription.Text = "Click Next to check for updates.";
                // The program name appears twice in the text, once for the program and once for
                // its website.
                String programName = GetProgramName();
                labelCurrentProcess.Text = "This program will check if there is a new version and/or build " +
                    "of " + programName + " available by going to the " + programName + " " +
                    "website via the internet.  If you are not connected to the internet, it will " +
                    "not be able to check for updates.  Click the Next button below to " +
                    "check for updates.  ";
            }
            else
            {
                buttonNext.Enabled = false;
                OpenUpdatesNotAllowed(ICheckForUpdatesWizard.
                    CheckForUpdatesWizardFormType.Welcome,
                    ICheckForUpdatesWizard.
                    CheckForUpdatesWizardFormType.None);
            }
            Refresh();
        }

        #endregion

        #endregion
    }

    #endregion
}
