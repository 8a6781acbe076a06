/*
 * Runs the user-data step. On Next it hides the progress bar, shows a wait text and has
 * updateManager update the user data files. It then ends the progress bar and opens the
 * congratulations page or the problem page, depending on the result.
 */
using QuanoLix.easySuite;
using System;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizard_UpdateUserDataFiles : IUpdateWizard
    {
        #region "Class Attributes"

        private const string MODULENAME = "UpdateWizard_UpdateUserDataFiles.cs";

        #endregion

        #region "Constructor/Destructors"

        public UpdateWizard_UpdateUserDataFiles() { }

        public UpdateWizard_UpdateUserDataFiles(int moduleid)
        {
            SetDelimiters();

            currentModuleID       = moduleid;
        }

        #endregion

        #region "buttonNext Subroutine"

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool actionResult = false;

            if (labelDescription != null)
            {
                labelDescription.Text = "Please wait.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text   = "Please wait while your data files are being updated ... ";
                labelCurrentProcess.Visible = true;
            }

            if (progressBar != null)
            {
                progressBar.Visible = false;
            }

            // Refresh paints the wait text before the update call.
            Refresh();

            // With no updateManager nothing more happens: neither the congratulations page nor the
            // problem page opens, and this page stays as it is.
            if (updateManager != null)
            {
                //
                // update user data files
                //
                actionResult = updateManager.UpdateUserDataFiles();

                // TerminateProgressBar runs whatever the result, before either page is opened.
                TerminateProgressBar();

                if (actionResult)
                {
                    OpenCongrats(currentFormType);
                }
                else
                {
                    //
                    // present problem form
                    //
                    string message = "There was a problem updating your data files.";
                    OpenProblem(message, currentFormType, formType_To);
                }
            }
        }

        #endregion

        #region "InitializeVariables Subroutine"

        public override void InitializeVariables()
        {
            // buttonNext_Click passes currentFormType to OpenCongrats and OpenProblem.
            currentFormType = UpdateWizardFormType.UpdateUserDataFiles;
        }

        #endregion

        #region "SetTitles Subroutine"

        public override void SetTitles()
        {
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to update your data files.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Please click the Next button to update your data files.";
            }

            Refresh();
        }

        #endregion
    }
}
