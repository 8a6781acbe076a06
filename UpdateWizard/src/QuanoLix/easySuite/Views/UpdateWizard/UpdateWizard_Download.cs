/*
 * Runs the download step of the update wizard. On Next it works out the upgrade file name from the
 * download address and, when a copy is already in the download folder, asks whether to fetch it
 * again. Otherwise it empties and recreates that folder before fetching. Progress and completion
 * arrive through two handlers wired to a fresh FileDownloader, and they share the wizard's labels,
 * progress bar and isCancelling flag with buttonNext_Click. The unzip page opens only when the
 * download was skipped, or when it returned without a cancel; failures are logged and sent to the
 * problem page.
 */
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.InternetController;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizard_Download : IUpdateWizard
    {
        #region "Class Attributes"

        private const string MODULENAME = "UpdateWizard_Download.cs";

        /// <summary>
        /// Read only by SetTitles. When true, the status text starts with a sentence naming the
        /// program as having a newer version; when false, only the click-Next prompt is shown.
        /// </summary>
        public bool displayNewerVersionText = true;

        #endregion

        #region "Constructor/Destructors"

        /// <summary>
        /// The parameterless constructor skips SetDelimiters and leaves currentModuleID unset.
        /// </summary>
        public UpdateWizard_Download() { }

        public UpdateWizard_Download(int moduleid)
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
                // The progress bar stays hidden here; buttonNext_Click sets it up through
                // InitializeProgressBar only when a download is actually needed.
                progressBar.Visible = false;
            }

            Refresh();
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            try
            {
                // With these starting values, a null buttonNext leaves the download needed but not
                // done, so the final check below fails and the unzip page is not opened.
                bool downloadResult = false;

                bool isNeededToDownloadFile = true;

                if (buttonNext != null)
                {
                    // downloader_ProgressChanged sets the Finish text after a cancel, so a click
                    // then closes the wizard instead of downloading again.
                    if (buttonNext.Text == this.buttonText_Finish)
                    {
                        Close();
                        return;
                    }
                    else
                    {
                        string downloadUpgradeWebsitePage = GetWebsite_DownloadUpgrade();
                        // When GetWebsite_DownloadUpgrade gives null, a fixed address is used.
                        // UpdateWizard_UnzipFile has the same fallback and name rule, so both
                        // pages arrive at the same file name.
                        if (downloadUpgradeWebsitePage == null)
                        {
                            downloadUpgradeWebsitePage = "http://www.product-downloads.example/downloads/upgrade/upgrade.zip";
                        }

                        // Takes everything after the last '/': for example a/b/pkg.zip gives
                        // pkg.zip. With no '/', LastIndexOf returns -1, adding 1 makes 0, and the
                        // whole string is used.
                        string downloadFileName = downloadUpgradeWebsitePage.Substring(downloadUpgradeWebsitePage.LastIndexOf("/") + 1);

                        // Check if the file has already been downloaded and ask user if it should be re-downloaded
                        if (this.isFileDownloaded(downloadFileName))
                        {
                            // Only an explicit Yes re-downloads. No leaves isNeededToDownloadFile
                            // false, and the existing file goes straight on to unzipping.
                            if (!this.shouldRedownloadFile())
                            {
                                if (labelDescription != null)
                                {
                                    labelDescription.Text = "Download not needed.";
                                }

                                if (labelCurrentProcess != null)
                                {
                                    labelCurrentProcess.Text = "Please click on the Next button to unzip the upgrade program.";
                                    labelCurrentProcess.Visible = true;
                                }

                                Refresh();

                                isNeededToDownloadFile = false;
                            }
                        }

                        if (isNeededToDownloadFile)
                        {
                            if (labelDescription != null)
                            {
                                labelDescription.Text = "Please wait while the file is downloaded.";
                            }

                            if (labelCurrentProcess != null)
                            {
                                labelCurrentProcess.Text = "Downloading upgrade file ...";
                            }

                            InitializeProgressBar("Downloading file ...", 0, 100, 1);

                            // The folder is emptied before any download. If that fails, no
                            // download runs and downloadResult stays false, so the unzip page is
                            // not opened.
                            downloadResult = initializeDefaultDownloadFolder();

                            if (downloadResult)
                            {
                                downloadResult = downloadFile(downloadUpgradeWebsitePage);
                            }
                            else
                            {
                                OpenProblem("The download folder " + defaultDownloadFolderName + " could not be emptied.  Please close any program using its files and try again.", UpdateWizardFormType.Download, UpdateWizardFormType.None);
                            }
                        }
                    }
                } //end of null button if ...

                Refresh();

                // Worked cases: existing file kept → unzip page; download returned true with no
                // cancel → unzip page; folder error, cancel or null button → no move, with the
                // problem page already shown for the folder error.
                if (!isNeededToDownloadFile || (downloadResult && !base.isCancelling))
                {
                    OpenUnzipFile(currentFormType, UpdateWizardFormType.None);
                }
            }
            catch (WebException ex)
            {
                // A WebException is treated as the file missing on the site and gets a fixed
                // message. This catch must come before the general Exception catch, since C#
                // rejects a more specific catch placed after it.
                errorLogger.LogError(MODULENAME, "buttonNext_Click()", ex.Message, ex.StackTrace, ex);

                //
                // present problem form
                //
                string message = "The upgrade file was not found on the website.  Please contact the Support Department to alert them to this discrepancy.";
                OpenProblem(message, UpdateWizardFormType.Download, UpdateWizardFormType.None);
            }
            catch (Exception ex)
            {
                // Any other failure puts its own exception message on the problem page, with the
                // same form types as the web case.
                errorLogger.LogError(MODULENAME, "buttonNext_Click()", ex.Message, ex.StackTrace, ex);

                //
                // present problem form
                //
                OpenProblem(ex.Message, UpdateWizardFormType.Download, UpdateWizardFormType.None);
            }
        }

        public override void InitializeVariables()
        {
            // buttonNext_Click passes currentFormType to OpenUnzipFile, so it must be set before
            // Next is clicked.
            currentFormType = UpdateWizardFormType.Download;
        }

        #endregion

        #region "SetTitles Subroutine"

        public override void SetTitles()
        {
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to download the upgrade file.";
            }

            if (labelCurrentProcess != null)
            {
                // The label is cleared and then built in two parts. With the flag set and
                // programName X it reads "There is a newer version of X.  Please click the Next
                // button…"; with the flag cleared only the second sentence remains.
                labelCurrentProcess.Text = "";
            }

            string programName = GetProgramName();

            if (displayNewerVersionText)
            {
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "There is a newer version of " + programName + ".  ";
                }
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text += "Please click the Next button to download the upgrade file.";
            }

            Refresh();
        }

        #endregion

        #region "File Downloader Event Handler Subroutine"

        public void downloader_ProgressChanged(object sender, DownloadEventArgs e)
        {
            // isCancelling is checked on every progress report. The first report after a cancel
            // ends the progress bar and turns Next into Finish, so the next click closes the
            // wizard.
            if (base.isCancelling)
            {
                TerminateProgressBar();

                if (labelDescription != null)
                {
                    labelDescription.Text = "Download aborted.";
                }

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "The download has been aborted.  The Upgrade Wizard cannot be completed.  Click Finish to close the Upgrade Wizard.";
                }

                if (buttonNext != null)
                {
                    buttonNext.Text = this.buttonText_Finish;
                }
            }
            else
            { 
                // PercentDone is used as both text and value: 42 shows "42% complete" and puts the
                // bar at 42 of the 0–100 range set in buttonNext_Click.
                UpdateProgressBar(e.PercentDone + "% complete", e.PercentDone);
            }
        }

        /******************************************************************
         * Notification that the file has downloaded successfully
         ******************************************************************/
        public void downloader_DownloadedComplete(object sender, EventArgs e)
        {
            // Ends the progress bar and enables Next again for the move to the unzip step.
            TerminateProgressBar();

            if (labelDescription != null)
            {
                labelDescription.Text = "Download complete.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "The download has completed.  Please click on the Next button to unzip the upgrade program.";
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
            }
        }

        #endregion

        #region "File Download Helper Subroutines"

        private bool isFileDownloaded (string fileName)
        {
            bool isFileDownloaded = false;

            if (updateManager != null)
            {
                // The folder name and file name are joined as they are, so
                // defaultDownloadFolderName needs its trailing separator. Existence is decided
                // only by updateManager.IsExistingFile; without an updateManager this reports
                // false and the download goes ahead.
                FileInfo myFileInfo = new FileInfo(defaultDownloadFolderName + fileName);

                if (updateManager.IsExistingFile(defaultDownloadFolderName + fileName))
                {
                    isFileDownloaded = true;
                }

                myFileInfo = null;

            } // end of updatemanager if ...

            return isFileDownloaded;
        }

        private bool shouldRedownloadFile()
        {
            bool shouldReDownloadFile = false;

            // With no updateManager no question is asked, and the answer counts as No.
            if (updateManager != null)
            {
                string message = "It appears the file is already downloaded.  " + Environment.NewLine + "Would you like to download it again?";

                DialogResult response = updateManager.DisplayMessage(message, MessageBoxButtons.YesNo);

                if (response == DialogResult.Yes)
                {
                    shouldReDownloadFile = true;
                }
            }

            return shouldReDownloadFile;
        }

        private bool downloadFile(string downloadUpgradeWebsitePage)
        {
            bool downloadResult = false;

            // Each call makes a new FileDownloader and attaches both handlers to it.
            FileDownloader downloader = new FileDownloader();

            // Setup events
            downloader.DownloadComplete += new EventHandler(downloader_DownloadedComplete);
            downloader.ProgressChanged += new DownloadProgressHandler(downloader_ProgressChanged);

            //
            // names are based on last part of path (after last '/')
            // 
            downloader.Download(downloadUpgradeWebsitePage, defaultDownloadFolderName);

            // The result is true whenever Download returns. Errors reach buttonNext_Click as
            // exceptions, where a WebException gets its own message.
            downloadResult = true;

            return downloadResult;
        }

        private bool initializeDefaultDownloadFolder()
        {
            bool createDirectoryFlag = false;

            if (updateManager != null)
            {
                // An existing folder is deleted with all its contents through the recursive
                // Delete(true). This also removes any earlier download and unzipped files, and the
                // folder is then created again, empty.
                if (updateManager.IsExistingDirectory(defaultDownloadFolderName))
                {
                    //
                    // delete the directory and its contents
                    //
                    try
                    {
                        DirectoryInfo deleteMetaDataFolder = updateManager.GetFolder(defaultDownloadFolderName);
                        deleteMetaDataFolder.Delete(true);

                        createDirectoryFlag = true;
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = ex.Message;
                        string errorStackTrace = ex.StackTrace;
                        // If the delete throws, for example because another program holds a file
                        // open, the error is logged. The folder is then not recreated and false is
                        // returned, which makes buttonNext_Click show the folder message.
                        errorLogger.LogError(MODULENAME, "initializeDefaultDownloadFolder()", errorMessage, errorStackTrace, ex);

                        createDirectoryFlag = false;
                    }
                }
                else
                {
                    createDirectoryFlag = true;
                }

                //
                // recreate the metadata folder
                //
                if (createDirectoryFlag)
                {
                    updateManager.CreateDirectory(defaultDownloadFolderName);
                }

            } // end of updatemanager if ...
            else
            {
                // Without an updateManager nothing on disk is touched and true is returned, so the
                // download goes into whatever folder exists.
                createDirectoryFlag = true;
            }

            return createDirectoryFlag;
        }

        #endregion
    }
}
