using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard
{
    #region CheckForUpdatesWizard_Problem

    /// <summary>
    /// This is a form for the Problem page in the Check For Updates Wizard.
    /// </summary>
    public class CheckForUpdatesWizard_Problem : ICheckForUpdatesWizard
    {
        #region Module Constants

        private const String MODULENAME = "CheckForUpdatesWizard_Problem.cs";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs its own CheckForUpdatesManager.
        /// </summary>
        public CheckForUpdatesWizard_Problem()
        {
            checkForUpdatesManager = new CheckForUpdatesManager();
        }
        public CheckForUpdatesWizard_Problem(int moduleid)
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
            {
                buttonBack.Visible = true;
                buttonBack.Enabled = false;
            }
            if (buttonNext != null)
            {
                buttonNext.Visible = true;
                buttonNext.Enabled = true;
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Size = new System.Drawing.Size(labelCurrentProcess.Width,
                    labelCurrentProcess.Height * 5);
            }
                
            if (progressBar != null)
                progressBar.Visible = false;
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
            Close();
        }

        /// <summary>
        /// Initializes the variables.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ICheckForUpdatesWizard.
                CheckForUpdatesWizardFormType.Problem;
        }
  
        /// <summary>
        /// Sets the form's title and other labels.
        /// </summary>
        public override void SetTitles()
        {
            buttonNext.Text = "&Close";
            labelDescription.Text = "Problem encountered.";
            
            switch (formType_From)
            {
                case ICheckForUpdatesWizard.
                    CheckForUpdatesWizardFormType.Welcome:
                    labelCurrentProcess.Text = "There was a problem checking for updates.  \n";
                    break;
                case ICheckForUpdatesWizard.
                    CheckForUpdatesWizardFormType.Download:
                    if (String.IsNullOrEmpty(message))
                        message = "There was a problem downloading the update file from the website.  \n";
                    labelCurrentProcess.Text = message;
                    break;
            }

            Refresh();
        }

        #endregion
    }

    #endregion
}
