using System;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard
{
    #region CheckForUpdatesWizard_NoUpdates

    /// <summary>
    /// This is a form for the NoUpdates page in the Check For Updates Wizard.
    /// </summary>
    public class CheckForUpdatesWizard_NoUpdates : ICheckForUpdatesWizard
    {
        #region Module Constants

        private const String MODULENAME = "CheckForUpdatesWizard_NoUpdates.cs";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs its own CheckForUpdatesManager.
        /// </summary>
        public CheckForUpdatesWizard_NoUpdates()
        {
            checkForUpdatesManager = new CheckForUpdatesManager();
        }
        public CheckForUpdatesWizard_NoUpdates(int moduleid)
        {
            currentModuleID = moduleid;
            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Sets certain controls.
        /// </summary>
        public override void SetControls()
        {
            if (buttonBack != null)
                buttonBack.Enabled = true;
            if (labelCurrentProcess != null)
                labelCurrentProcess.Visible = true;
            Refresh();
        }

        /// <summary>
        /// Hides certain controls.
        /// </summary>
        public override void HideControls()
        {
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
        /// Redirects to the appropriate form.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            if (buttonBack != null)
            {
                if (buttonBack.Text == buttonText_Next)
                    OpenDownload(latestBuildDate, false);
                else
                {
                    if (formType_From == ICheckForUpdatesWizard.
                        CheckForUpdatesWizardFormType.None)
                        Close();
                    else
                        OpenPreviousForm();
                }
            }
        }

        /// <summary>
        /// When the Next button is clicked.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            //-- Reset the Auto Check Date
            ResetAutoCheckDate();
            Close();
        }

        /// <summary>
        /// Initializes the variables.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ICheckForUpdatesWizard.
                CheckForUpdatesWizardFormType.NoUpdates;
        }
  
        /// <summary>
        /// Sets the form's title and other labels.
        /// </summary>
        public override void SetTitles()
        {
            buttonBack.Text = buttonText_Next;
            buttonNext.Text = buttonText_Finish;

            labelDescription.Text = "Click Finish to close this window.";
            String programName = GetProgramName();
            labelCurrentProcess.Text = "You have the most current version of " +
                programName + ".  Click Finish " +
                " to close this window." + System.Environment.NewLine + 
                System.Environment.NewLine +
                "If you would like to re-run the update program, click the Next button.";
            Refresh();
        }

        #endregion
    }

    #endregion
}
