/*
 * Drives the step that extracts a downloaded archive and launches the program inside it. On Next
 * it looks in the default download folder for the archive named by the update URL, and falls back
 * to the upgrade URL's archive when that one is absent. It runs an external unzip program on the
 * archive. When extraction succeeds and both the archive and its same-named .exe are present, it
 * resets the auto-check date, starts the program named for the update type, and closes this page
 * and its owner. Each failure or exception sends the user to the Problem page with a message.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard
{
    #region CheckForUpdatesWizard_UnzipFile

    /// <summary>
    /// This is a form for the UnzipFile page in the Check For Updates Wizard.
    /// </summary>
    public class CheckForUpdatesWizard_UnzipFile : ICheckForUpdatesWizard
    {
        #region Module Constants

        private const String MODULENAME = "CheckForUpdatesWizard_UnzipFile.cs";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs its own CheckForUpdatesManager.
        /// </summary>
        public CheckForUpdatesWizard_UnzipFile()
        {
            // Without a module id the manager uses its parameterless constructor.
            checkForUpdatesManager = new CheckForUpdatesManager();
        }
        public CheckForUpdatesWizard_UnzipFile(int moduleid)
        {
            currentModuleID = moduleid;
            // The module id is kept on the page and also given to the manager.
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
            // The progress bar stays hidden until Next is clicked.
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
            // Also hides the progress bar that buttonNext_Click shows.
            if (progressBar != null)
                progressBar.Visible = false;
            Refresh();
        }

        /// <summary>
        /// Sets the Form_Load event and calls other functions.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        public override void Form_Load(object sender, EventArgs e)
        {
            // Same load order as the other wizard pages; an exception is only logged and the page
            // stays open.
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
            try
            {
                // Labels and bar are updated and the form repainted before unzipping, because
                // unzipFile blocks this thread until the external program exits.
                if (labelDescription != null)
                    labelDescription.Text = "Please wait while the file is unzipped.";
                if (labelCurrentProcess != null)
                    labelCurrentProcess.Text = "Unzipping the update file ...";
                if (progressBar != null)
                    progressBar.Visible = true;
                Refresh();

                // Starts as Update and becomes Upgrade when the upgrade URL is used; GetFileName
                // uses it to choose the program launched after extraction.
                String updateType = "Update";
                String downloadUpdateWebsitePage = GetWebsite_DownloadUpdate();
                // The file name is the text after the last slash and the type is the last three
                // characters, as on the Download page.
                String fileName = downloadUpdateWebsitePage.Substring(downloadUpdateWebsitePage.
                    LastIndexOf("/") + 1);
                String fileType = downloadUpdateWebsitePage.Substring(downloadUpdateWebsitePage.
                    Length - 3);
                // If the update archive is not found, the upgrade archive is tried, and the check
                // is then repeated on whichever name was chosen.
                Boolean fileExists = ValidateFileExistence(fileName);

                //-- Verify whether the file is an update or upgrade file
                if (!fileExists)
                {
                    downloadUpdateWebsitePage = GetWebsite_DownloadUpgrade();
                    fileName = downloadUpdateWebsitePage.Substring(downloadUpdateWebsitePage.
                        LastIndexOf("/") + 1);
                    fileType = downloadUpdateWebsitePage.Substring(downloadUpdateWebsitePage.
                        Length - 3);
                    updateType = "Upgrade";
                }
                
                fileExists = ValidateFileExistence(fileName);
                if (fileExists)
                {
                    // Folder and file name are joined directly, so defaultDownloadFolderName must
                    // end with a path separator for this to form a valid path.
                    Boolean result = unzipFile(defaultDownloadFolderName + fileName);
                    if (result)
                    {
                        result = ValidateFileExistence(fileName);
                        if (result)
                            result = ValidateFileExistence(fileName.Substring(0, fileName.Length - fileType.Length) + "exe");
                        if (result)
                        {
                            //-- Reset the Auto Check Date
                            ResetAutoCheckDate();

                            //-- Open the unzipped file
                            String programName = GetFileName(updateType);
                            // The program is started from the download folder and not waited on;
                            // the using block only releases the Process object. The page and its
                            // owner are then closed.
                            using (System.Diagnostics.Process.Start(defaultDownloadFolderName + programName)) { }
                            Close();
                            CloseOwner();
                        }
                        else
                            OpenProblem("The update file was not found after unzipping.  Please contact " +
                                "the Support Department.",
                                ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Download,
                                ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
                    }
                    else
                        OpenProblem("There was a problem unzipping the file.  Please contact the Support Department.",
                                ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Download, 
                                ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
                    // Runs after both unzip outcomes, including after Close on success, but not
                    // when no archive was found.
                    SetMode(true);
                }
                else
                    OpenProblem("The update file was not found.  Please contact the Support Department.",
                        ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Download,
                        ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
                
            }
            catch (Exception ex)
            {
                // Exceptions, such as Process.Start failing because the unzip program is missing,
                // show their own message on the Problem page.
                errorLogger.LogError(MODULENAME, "buttonNext_Click()", ex.Message, ex.StackTrace, ex);
                OpenProblem(ex.Message,
                    ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Download,
                    ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
            }
            
        }

        /// <summary>
        /// Initializes the variables.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ICheckForUpdatesWizard.
                CheckForUpdatesWizardFormType.UnzipFile;
        }
  
        /// <summary>
        /// Sets the form's title and other labels.
        /// </summary>
        public override void SetTitles()
        {
            labelDescription.Text = "Click Next to unzip the file.";
            labelCurrentProcess.Text = "Please click the Next button to unzip the update file.";
            Refresh();
        }

        #region Miscellaneous Events
        
        /// <summary>
        /// Unzips the file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private Boolean unzipFile(String fileName)
        {
            Boolean result = false;
            // The unzip program is looked up in the application's base directory under the name
            // GetFileName returns for Unzip.
            String unzipExeName = GetFileName("Unzip");
            
            // The archive path and destination folder are joined by one space without quotes, so a
            // path that contains a space reaches the unzip program split into more than two
            // arguments.
            System.Diagnostics.Process process = new System.Diagnostics.Process();

            // Locate the unzip program and configure it to run hidden in the background.
            process.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + unzipExeName;

            // Unzip the downloaded file to the default download folder.
            process.StartInfo.Arguments = fileName + " " + defaultDownloadFolderName;

            process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

            // Attempt to execute the process.
            process.Start();

            // Blocks the UI thread until extraction ends. Only exit code 0 counts as success, and
            // that result is fixed before the progress display below runs.
            process.WaitForExit();
            Boolean exitedCleanly = process.ExitCode == 0;
            process.Dispose();

            //-- Perform the loop to set the progress bar
            int seconds = 60;
            // The bar then counts 60 steps of about one second each after extraction has already
            // finished, so its progress is timed, not measured.
            this.InitializeProgressBar("Unzipping the update file ...", 0, seconds, 1);
            DateTime startTime = System.DateTime.Now;
            Int32 startTimeInSeconds = System.DateTime.Now.Second;
            Int32 i = 0;
            // i advances only when the clock's second equals startTimeInSeconds + i; otherwise the
            // i-- and the i++ below cancel out. For example, starting at second 10, i=0 matches at
            // once and i=1 waits for second 11, giving about one step per second.
            while (i < seconds)
            {
                if (startTimeInSeconds + i == System.DateTime.Now.Second)
                {
                    UpdateProgressBar(i + "% complete", i);
                }
                else
                {
                    // At the minute rollover the start moves back by i. For example, i=50 at
                    // second 0 gives a start of -50, so -50 + 50 matches 0 and counting continues;
                    // the other two branches realign a start that has drifted.
                    if (System.DateTime.Now.Second == 0)
                        startTimeInSeconds = System.DateTime.Now.Second - i;
                    else if (startTimeInSeconds > System.DateTime.Now.Second)
                            startTimeInSeconds = System.DateTime.Now.Second - i - 1;
                    else if (startTimeInSeconds < System.DateTime.Now.Second)
                            startTimeInSeconds = System.DateTime.Now.Second - i + 1;
                    i--;
                }
                // DoEvents keeps the window repainting and handling input while this loop spins.
                System.Windows.Forms.Application.DoEvents();
                i++;
            }

            //-- Terminate the progress bar
            this.TerminateProgressBar();
            // The result reflects only the unzip exit code, not the progress loop.
            result = exitedCleanly;

            return result;
        }
        
        #endregion

        #endregion
    }

    #endregion
}
