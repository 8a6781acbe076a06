using System;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard
{
    #region CheckForUpdatesWizard_UpdatesNotAllowed

    /// <summary>
    /// This is a form for the UpdatesNotAllowed page in the Check For Updates Wizard.
    /// </summary>
    public class CheckForUpdatesWizard_UpdatesNotAllowed : ICheckForUpdatesWizard
    {
        #region Module Constants

        private const String MODULENAME = "CheckForUpdatesWizard_UpdatesNotAllowed.cs";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs its own CheckForUpdatesManager.
        /// </summary>
        public CheckForUpdatesWizard_UpdatesNotAllowed()
        {
            checkForUpdatesManager = new CheckForUpdatesManager();
        }
        public CheckForUpdatesWizard_UpdatesNotAllowed(int moduleid)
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
            Purchase();
            Close();
        }

        /// <summary>
        /// Initializes the variables.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ICheckForUpdatesWizard.
                CheckForUpdatesWizardFormType.UpdatesNotAllowed;
        }
  
        /// <summary>
        /// Sets the form's title and other labels.
        /// </summary>
        public override void SetTitles()
        {
            String servicePackageID = GetServiceAgreementPackage();
            if (servicePackageID == "")
            {
                labelDescription.Text = "Click Next to purchase a Service Agreement.";
                labelCurrentProcess.Text = "You do not have a Service Agreement Package.  The Check " +
                    "For Updates feature is only available if you have a current Service " +
                    "Agreement.  Please click Next to purchase a Service Agreement.";
            }
            else
            {
                labelDescription.Text = "Click Next to renew your Service Agreement.";
                labelCurrentProcess.Text = "Your Service Agreement has expired.  The Check For Updates " +
                    "feature is only available if you have an unexpired Service Agreement.  " + 
                    "Please click Next to renew your Service Agreement.";
            }
            Refresh();
        }

        #endregion
    }

    #endregion
}
