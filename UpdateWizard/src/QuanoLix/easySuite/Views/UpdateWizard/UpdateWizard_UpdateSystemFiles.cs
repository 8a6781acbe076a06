/*
 * Runs the system-file step. On Next it shows a wait text and asks updateManager, in this order,
 * to update directories, update and register system files, update data and image files, and delete
 * system files. It then opens the user-data page with Congrats as the next page, or the problem
 * page if any step failed.
 */
using QuanoLix.easySuite;
using System;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizard_UpdateSystemFiles : IUpdateWizard
    {
        #region "Class Attributes"

        private const string MODULENAME = "UpdateWizard_UpdateSystemFiles.cs";

        #endregion

        #region "Constructor/Destructors"

        public UpdateWizard_UpdateSystemFiles() { }

        public UpdateWizard_UpdateSystemFiles(int moduleid)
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
                labelCurrentProcess.Text   = "Please wait while your system files are being updated ... ";
                labelCurrentProcess.Visible = true;
            }

            // Refresh paints the wait text before the updateManager calls start.
            Refresh();

            if (updateManager != null)
            {
                //
                // opt. update system directories
                //
                actionResult = updateManager.UpdateSystemDirectories();

                //
                // update system files
                //
                actionResult &= updateManager.UpdateSystemFiles();

                //
                // register system files
                //
                actionResult &= updateManager.RegisterSystemFiles();

                //
                // update system data files
                //
                actionResult &= updateManager.UpdateSystemDataFiles();

                //
                // update system image files
                //
                actionResult &= updateManager.UpdateSystemImageFiles();

                //
                // delete system files
                //
                actionResult &= updateManager.DeleteSystemFiles();
            }

            // Worked case: five steps true and RegisterSystemFiles false gives false, so the
            // problem page opens, and the later steps have still run.
            if (actionResult)
            {
                OpenUpdateUserDataFiles(currentFormType, UpdateWizardFormType.Congrats);
            }
            else
            {
                //
                // present problem form
                //
                string message = "There was a problem updating your system files.";
                OpenProblem(message, currentFormType, formType_To);
            }
        }

        #endregion

        #region "InitializeVariables Subroutine"

        public override void InitializeVariables()
        {
            // buttonNext_Click passes currentFormType to OpenUpdateUserDataFiles and OpenProblem.
            currentFormType = UpdateWizardFormType.UpdateSystemFiles;
        }

        #endregion

        #region "SetTitles Subroutine"

        public override void SetTitles()
        {
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to update your system files.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Please click Next to update your system files.";
            }

            Refresh();
        }

        #endregion
    }
}
