/*
 * Runs the unzip step. On Next it rebuilds the upgrade file name from the download address the
 * same way the download page does. It runs an external unzip program on that file, hidden, and
 * waits for it to finish. It then checks that the upgrade program is in the download folder or its
 * upgrade subfolder. When it is found, the program is started and the wizard closes; a failure
 * opens the problem page and closes this one. An exception is logged and opens the problem page
 * without closing. The name UpgradeWizard.exe from GetFileName is replaced by Upgrade.exe, both
 * for the check and for the start.
 */
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.IOFunctions;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizard_UnzipFile : IUpdateWizard
    {
        #region "Class Attributes"

        private const string MODULENAME = "UpdateWizard_UnzipFile.cs";

        #endregion

        #region "Constructor/Destructors"

        public UpdateWizard_UnzipFile() { }

        public UpdateWizard_UnzipFile(int moduleid)
        {
            SetDelimiters();

            currentModuleID       = moduleid;
        }

        #endregion

        #region "SetControl and InitializeVariables Subroutines"

        public override void SetControls()
        {
            // Next is not changed here, unlike on the download page.
            if (buttonBack != null)
            {
                buttonBack.Enabled = true;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
            }

            if (progressBar != null)
            {
                progressBar.Visible = false;
            }

            Refresh();
        }

        public override void HideControls()
        {
            // Hides the status label as well as the progress bar; SetControls keeps the label
            // visible.
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = false;
            }

            if (progressBar != null)
            {
                progressBar.Visible = false;
            }

            Refresh();
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (labelDescription != null)
                {
                    labelDescription.Text = "Please wait while the file is unzipped.";
                }

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "Unzipping the upgrade file ...";
                    labelCurrentProcess.Visible = true;
                }

                // Refresh paints the wait text now, because unzipFile below blocks the UI thread
                // until the unzip program exits.
                Refresh();

                //
                // get upgrade file
                //
                string downloadUpgradeWebsitePage = GetWebsite_DownloadUpgrade();
                if (downloadUpgradeWebsitePage == null)
                {
                    // Same fallback and same file-name rule as UpdateWizard_Download, so this
                    // finds the file that page saved. For example, a/b/pkg.zip leads to
                    // defaultDownloadFolderName + pkg.zip.
                    downloadUpgradeWebsitePage = "http://www.product-downloads.example/downloads/upgrade/upgrade.zip";
                }

                string downloadFileName = downloadUpgradeWebsitePage.Substring(downloadUpgradeWebsitePage.LastIndexOf("/") + 1);

                bool unzipResult = unzipFile(defaultDownloadFolderName + downloadFileName);

                if (unzipResult)
                {
                    //
                    // validate upgrade file
                    // 
                    unzipResult = ValidateFileExistence(GetFileName("Upgrade") == "UpgradeWizard.exe" ? "Upgrade.exe" : GetFileName("Upgrade"));

                    if (unzipResult)
                    {
                        string upgradeFileName = GetFileName("Upgrade");

                        errorLogger.LogInfo(MODULENAME, "buttonNext_Click()", "upgradeFileName = '" + upgradeFileName + "'", "");

                        //
                        // 2011/03/12 - File name of upgrade tool was changed from UpgradeWizard.exe to Upgrade.exe so the upgrade tool works on Vista and Windows 7.
                        //
                        if (upgradeFileName == "UpgradeWizard.exe")
                        {
                            upgradeFileName = "Upgrade.exe";

                            //
                            //  Force upgrade file name to be Upgrade.exe
                            //
                        }

                        // The path is logged before Process.Start, so the attempt is on record
                        // even if the start throws. The path is converted to local separators and
                        // made absolute, and the wizard closes straight after, without waiting for
                        // the program.
                        errorLogger.LogInfo(MODULENAME, "buttonNext_Click()", "Attempting to run " + defaultDownloadFolderName + upgradeFileName, "");

                        //
                        // run install file
                        //
                        System.Diagnostics.Process.Start(Path.GetFullPath(FolderFunctions.LocalPath(defaultDownloadFolderName + upgradeFileName)));

                        //
                        // exit form
                        //
                        Close();
                    }
                    else
                    {
                        //
                        // present problem form
                        //
                        OpenProblem("The upgrade file was not found after unzipping.  Please contact the Support Department.", UpdateWizardFormType.Download, UpdateWizardFormType.None);
                        // The problem page is opened before this page closes. Download is passed
                        // as the form type, not currentFormType.
                        Close();
                    }
                }
                else
                {
                    //
                    // present problem form
                    //
                    OpenProblem("There was a problem unzipping the file.  Please contact the Support Department.", UpdateWizardFormType.Download, UpdateWizardFormType.None);
                    Close();
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "buttonNext_Click()", ex.Message, ex.StackTrace, ex);

                //
                // present problem form
                //
                OpenProblem(ex.Message, UpdateWizardFormType.Download, UpdateWizardFormType.None);
            }
        }

        public override void InitializeVariables()
        {
            currentFormType = UpdateWizardFormType.Unzip;
        }

        #endregion

        #region "unzipFile Helper Subroutine"

        /// <summary>
        /// Runs the program named by GetFileName("Unzip") from the application folder. Its two
        /// arguments are the archive path and the download folder, and the call blocks until the
        /// program exits. Exit code 0 means success and any other code gives false. If the program
        /// file is missing, a message box is shown and false returned; with no updateManager, false
        /// is returned without a message.
        /// </summary>
        private bool unzipFile(string fileName)
        {
            bool programStatus = false;

            //
            // run file
            //
            string programFileName = GetFileName("Unzip");

            if (updateManager != null)
            {
                if (updateManager.IsExistingFile(programFileName))
                {
                    //
                    // set the process information
                    //
                    ProcessStartInfo processInfo      = new ProcessStartInfo();
                    processInfo.FileName              = AppDomain.CurrentDomain.BaseDirectory + programFileName;

                    // The paths with the separators of the system it runs on: where '/' is the
                    // separator, a backslash in the argument list reads as an escape.
                    processInfo.Arguments             = FolderFunctions.LocalPath(fileName) + " " + FolderFunctions.LocalPath(defaultDownloadFolderName);

                    processInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    //
                    // run the process
                    //
                    Process unzipProcess              = new Process();
                    unzipProcess.StartInfo            = processInfo;
                    unzipProcess.Start();
                    // Waits for the exit, because ExitCode can only be read once the process has
                    // ended.
                    unzipProcess.WaitForExit();

                    //
                    // interpret the result
                    //
                    if (unzipProcess.ExitCode == 0)
                    {
                        programStatus = true;
                    }
                    else
                    {
                        programStatus = false;
                    }
                }
                else
                {
                    string message = "The zipped file (" + programFileName + ") does not exist.  Please begin the Update Wizard again to re-download the file.";

                    updateManager.DisplayMessage(message, MessageBoxButtons.OK);

                    //
                    // exit method
                    //
                    programStatus = false;
                }

            } // end of updatemanager if ...

            return programStatus;
        }

        /// <summary>
        /// Looks in the download folder first, then in its upgrade subfolder. For Upgrade.exe it
        /// tries defaultDownloadFolderName + Upgrade.exe, then defaultDownloadFolderName +
        /// upgrade\Upgrade.exe. With no updateManager the answer is false.
        /// </summary>
        private bool ValidateFileExistence(string fileName)
        {
            bool fileExistsFlag = false;

            if (updateManager != null)
            {
                if (!updateManager.IsExistingFile(defaultDownloadFolderName + fileName))
                {
                    //
                    // see if file exists in upgrade subdirectory
                    //
                    if (updateManager.IsExistingFile(defaultDownloadFolderName + "upgrade\\" + fileName))
                    {
                        fileExistsFlag = true;
                    }
                }
                else
                {
                    fileExistsFlag = true;
                }
            }

            return fileExistsFlag;
        }

        #endregion

        #region "SetTitles Subroutine"

        public override void SetTitles()
        {
            // Sets the start texts shown before Next is clicked.
            labelDescription.Text      = "Click Next to unzip the file.";
            labelCurrentProcess.Text   = "Please click the Next button to unzip the upgrade file.";

            Refresh();
        }

        #endregion
    }
}
