/*
 * Runs the first wizard page. SetTitles checks through updateManager whether the product is
 * installed and whether a newer version exists, then sets upgradeNeeded and the texts; it may also
 * open the download page or the problem page itself. buttonNext_Click closes the wizard when Next
 * reads Finish. Otherwise it calls CloseEOS and goes to the download page or to the user-data
 * backup, depending on upgradeNeeded. SetTitles must run before Next is clicked, because it sets
 * both upgradeNeeded and the Finish text.
 */
using QuanoLix.easySuite;
using System;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizard_Welcome : IUpdateWizard
    {
        #region "Class Attributes"

        private const string MODULENAME = "UpdateWizard_Welcome.cs";

        #endregion

        #region "Constructor/Destructors"

        public UpdateWizard_Welcome() { }

        public UpdateWizard_Welcome(int moduleid, UpdateWizardForm updatewizardform)
        {
            SetDelimiters();

            currentModuleID       = moduleid;
            // This constructor, unlike the other pages' constructors, also keeps the
            // UpdateWizardForm.
            updateWizardForm      = updatewizardform;
        }

        #endregion

        #region "SetControl and InitializeVariables Subroutines"

        public override void SetControls()
        {
            if (buttonBack != null)
            {
                // Back is disabled because there is no earlier page.
                buttonBack.Enabled = false;
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
            }

            if (buttonNext != null)
            {
                buttonNext.Focus();
            }

            Refresh();
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (buttonNext != null)
            {
                // SetTitles sets Finish when the product is not installed, so in that case Next
                // only closes.
                if (buttonNext.Text == this.buttonText_Finish)
                {
                    Close();
                }
                else
                {
                    if (updateManager != null)
                    {
                        // CloseEOS is called on both paths, before any download or file update
                        // starts.
                        updateManager.CloseEOS();
                    }

                    // upgradeNeeded comes from SetTitles. True leads to the download page with
                    // Unzip as the next page; false leads to backing up user data with
                    // UpdateSystemFiles next.
                    if (upgradeNeeded)
                    {
                        if (labelDescription != null)
                        {
                            labelDescription.Text = "Please wait while downloading the upgrade program.";
                        }

                        if (labelCurrentProcess != null)
                        {
                            labelCurrentProcess.Text    = "Downloading file ...";
                            labelCurrentProcess.Visible = true;
                        }

                        Refresh();

                        OpenDownload(UpdateWizardFormType.Welcome, UpdateWizardFormType.Unzip);
                    }
                    else
                    {
                        if (labelDescription != null)
                        {
                            labelDescription.Text = "Please wait while updating.";
                        }

                        if (labelCurrentProcess != null)
                        {
                            labelCurrentProcess.Text    = "Updating ...";
                            labelCurrentProcess.Visible = true;
                        }

                        Refresh();

                        OpenBackupUserDataFiles(UpdateWizardFormType.Welcome, UpdateWizardFormType.UpdateSystemFiles);
                    }
                } //end of text changed if ...
            } //end of next button text not null if ...
        }

        public override void InitializeVariables()
        {
            // currentFormType is set here, but buttonNext_Click and SetTitles pass Welcome as a
            // literal.
            currentFormType = UpdateWizardFormType.Welcome;
      }

        #endregion

        #region "SetTitles Subroutine"

        public override void SetTitles()
        {
            string programName = "";
            string description = "";
            string message     = "";

            string newHelpWebpage = "http://www.product-downloads.example";

            //
            // check if any of the components are missing ...
            //
            if (updateManager != null)
            {
                // A fixed program name is used on the not-installed branch; GetProgramName is
                // called only once the product is found installed.
                bool eosInstalled = updateManager.IsEOSInstalled();
                if (!eosInstalled)
                {
                    programName = "Easy Organizer Suite";
                    description = "Click Finish to close the Update Wizard.";
                    message = programName + " is not installed.  The Update Wizard cannot continue.  Please go to our website at " + newHelpWebpage + " to download and install " + programName + ".";

                    if (buttonNext != null)
                    {
                        buttonNext.Text = this.buttonText_Finish;
                    }
                }
                else
                {
                    programName = GetProgramName();

                    upgradeNeeded = this.IsNewerVersionAvailable();
                    if (upgradeNeeded)
                    {
                        description = "Click Next to upgrade.";
                        message = "There is a newer version of " + programName + ".  Click the Next button to download the upgrade program.";

                        // SetTitles opens the download page here itself, passing None as the next
                        // page, while buttonNext_Click passes Unzip.
                        OpenDownload(UpdateWizardFormType.Welcome, UpdateWizardFormType.None); 
                    }
                    else
                    {
                        // hasProblem and errorMessage are read only after IsNewerVersionAvailable
                        // has run. errorMessage is added on a new line below the fixed text.
                        if (hasProblem)
                        {
                            //
                            // present problem form
                            //
                            string msg = "There was a problem checking whether there is an update available.  Please try again.";
                            msg = msg + Environment.NewLine + errorMessage;
                            
                            // Welcome is passed as both form types. If it ends up as the problem
                            // page's formType_To, Next there reopens this page instead of closing
                            // the wizard.
                            OpenProblem(msg, UpdateWizardFormType.Welcome, UpdateWizardFormType.Welcome);
                            // The problem page has put up its own titles.
                            return;
                        }
                        else
                        {
                            description = "Click Next to update.";
                            message = "This program will update your " + programName + " program to the latest version.  Click the Next button below to begin.  ";
                        }
                    }
                    
                } // end of eos installed if ...
            } // end of updatemanager if ...

            // With no updateManager, description and message stay empty, so both labels are
            // cleared.
            if (labelDescription != null)
            {
                labelDescription.Text = description;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = message;
            }

            Refresh();
        }

        #endregion
    }
}
