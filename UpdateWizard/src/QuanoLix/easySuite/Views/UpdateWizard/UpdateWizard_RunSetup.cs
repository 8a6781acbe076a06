/*
 * Runs the final install step. On Next it removes the installed product through Windows Installer,
 * then runs setup.exe from the application folder. It then opens the congratulations page or the
 * problem page, depending on the setup step alone. Each program is first checked with
 * ValidateFileExistence and passed to RunFile only if it is found.
 */
using QuanoLix.easySuite;
using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizard_RunSetup : IUpdateWizard
    {
        #region "Class Attributes"

        private const string MODULENAME = "UpdateWizard_RunSetup.cs";

        #endregion

        #region "Constructor/Destructors"

        public UpdateWizard_RunSetup() { }

        public UpdateWizard_RunSetup(int moduleid)
        {
            SetDelimiters();

            currentModuleID       = moduleid;
        }

        #endregion

        #region "SetControl and InitializeVariables Subroutines"

        public override void SetControls()
        {
            if (buttonBack != null)
            {
                buttonBack.Enabled = true;
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
            }
            if (progressBar != null)
            {
                progressBar.Visible = false;
            }

            if (buttonNext != null)
            {
                // Focus goes to Next so that pressing Enter starts the update.
                buttonNext.Focus();
            }

            Refresh();
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool actionResult = false;

            string workingDirectory = "";
            string fileName = "";

            string arguments = "";

            Refresh();

            //
            // run the uninstaller
            //
            workingDirectory = "C:\\WINDOWS\\System32\\";
            // msiexec is looked for only in this fixed folder. If it is not found, the uninstall
            // is skipped and the setup step still runs.
            fileName         = "msiexec.exe";

            actionResult = ValidateFileExistence(workingDirectory, fileName);
            
            if (actionResult)
            {
                string productCode = "{F4687A38-B316-49A5-B0D5-8A0DCE01631C}";          //  Easy Organizer Suite 5.0

                // /x uninstalls the product with the given product code, and /qn runs msiexec
                // without a user interface.
                arguments = " /x " + productCode + " /qn ";

                actionResult = RunFile(workingDirectory, fileName, arguments, false, true);
            }

            //
            // run the upgraded setup
            //
            workingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            fileName         = "setup.exe";

            // actionResult is overwritten here, so the uninstall outcome does not decide the next
            // page. Only whether setup.exe was found and RunFile succeeded decides it.
            actionResult = ValidateFileExistence(workingDirectory, fileName);

            if (actionResult)
            {
                arguments = " /quiet";

                actionResult = RunFile(workingDirectory, fileName, arguments, false, true);
            }

            // Worked cases: setup found and RunFile true → OpenCongrats; setup.exe missing → false
            // → problem page, even when the uninstall ran.
            if (actionResult)
            {
                OpenCongrats(currentFormType);
            }
            else
            {
                //
                // present problem form
                //
                string message = "There was a problem updating your program.";
                OpenProblem(message, currentFormType, formType_To);
            }
        }

        public override void InitializeVariables()
        {
            // buttonNext_Click passes currentFormType to both OpenCongrats and OpenProblem.
            currentFormType = UpdateWizardFormType.RunSetup;
        }

        #endregion

        #region "SetTitles Subroutine"

        public override void SetTitles()
        {
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to update your program.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Please click the Next button to update your program.";
            }

            Refresh();
        }

        #endregion
    }
}
