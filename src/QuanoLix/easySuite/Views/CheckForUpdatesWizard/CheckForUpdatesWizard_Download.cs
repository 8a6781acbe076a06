/*
 * Drives the Download step of the update wizard. On Next it takes the file name and type from the
 * update URL and asks the CheckForUpdatesManager whether that file is already in the default
 * download folder and whether to fetch it again. It then downloads the file while the manager
 * reports progress through this page's progress bar, labels and Next button. A zip file leads to
 * OpenUnzipFile and any other file to OpenRunUpdate, while a false result or a thrown exception
 * leads to the Problem page. On load, SetTitles compares the user's version and build with the
 * latest ones to set the newer-version and newer-build flags.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CheckForUpdatesController;

namespace QuanoLix.easySuite.Views.CheckForUpdatesWizard
{
    #region CheckForUpdatesWizard_Download

    /// <summary>
    /// This is a form for the Download page in the Check For Updates Wizard.
    /// </summary>
    public class CheckForUpdatesWizard_Download : ICheckForUpdatesWizard
    {
        #region Module Constants

        private const String MODULENAME = "CheckForUpdatesWizard_Download.cs";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs its own CheckForUpdatesManager.
        /// </summary>
        public CheckForUpdatesWizard_Download()
        {
            // Without a module id the manager uses its parameterless constructor, and
            // currentModuleID keeps whatever value the base class gives it.
            checkForUpdatesManager = new CheckForUpdatesManager();
        }
        public CheckForUpdatesWizard_Download(int moduleid)
        {
            currentModuleID = moduleid;
            // The same id is kept on the page and handed to the manager, so both refer to one
            // module.
            checkForUpdatesManager = new CheckForUpdatesManager(moduleid);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Sets certain controls.
        /// </summary>
        public override void SetControls()
        {
            // Back stays usable and the progress bar stays hidden; InitializeProgressBar sets the
            // bar up only when a download actually starts in buttonNext_Click.
            if (buttonBack != null)
                buttonBack.Enabled = true;
            if (labelCurrentProcess != null)
                labelCurrentProcess.Visible = true;
            if (progressBar != null)
                progressBar.Visible = false;
            buttonNext.Focus();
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
            // InitializeVariables runs first so the page is marked as the Download form before
            // controls and labels are set, and Form_Resize runs last. An exception in any step is
            // logged, the later steps are skipped and the page stays open as it is.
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
                // result picks the final branch: true opens the next page, false opens the Problem
                // page with the manager's errorMessage. It becomes true only when the user
                // declines a redownload or the download call returns true.
                Boolean result = false;
                Boolean shouldDownload = true;
                Boolean isZipped = false;
                
                if (buttonNext != null)
                {
                    // Once Next reads Finish, a click only closes the page and skips everything
                    // below, including the final navigation.
                    if (buttonNext.Text == buttonText_Finish)
                    {
                        Close();
                        return;
                    }
                    else
                    {
                        String downloadUpdateWebsitePage = GetWebsite_Update();
                        // Everything after the last slash is the file name, so .../files/setup.zip
                        // gives setup.zip; with no slash, LastIndexOf returns -1 and the whole
                        // string is used.
                        String fileName = downloadUpdateWebsitePage.Substring(downloadUpdateWebsitePage.
                            LastIndexOf("/") + 1);
                        // The type is the last three characters, so setup.zip gives zip, and the
                        // comparison below ignores case. A string shorter than three characters
                        // throws here and is handled by the general catch.
                        String fileType = downloadUpdateWebsitePage.Substring(downloadUpdateWebsitePage.
                            Length - 3);
                        if (fileType.ToLower() == "zip")
                            isZipped = true;

                        // An existing file triggers a prompt. If the user declines, the download
                        // is skipped and result is set to true, so the wizard still moves on.
                        if (isFileDownloaded(fileName))
                        {
                            //-- Check with the user, asking if they want to re-download the file
                            if (!shouldRedownloadFile())
                            {
                                //-- Tell the user that redownloading is not needed
                                if (labelDescription != null)
                                    labelDescription.Text = "Download not needed.";
                                if (labelCurrentProcess != null)
                                    labelCurrentProcess.Text = "Please click on the Next button to " +
                                        "unzip the update program.";
                                shouldDownload = false;
                                result = true;
                            }
                        }
                        // Reached when the file is absent, or when it exists and the user chose to
                        // fetch it again.
                        if (shouldDownload)
                        {
                            if (labelDescription != null)
                                labelDescription.Text = "Please wait while the file is downloaded.";
                            if (labelCurrentProcess != null)
                                labelCurrentProcess.Text = "Downloading file ...";

                            //-- Initializes the Progress Bar
                            InitializeProgressBar("Downloading file ...", 0, 100, 1);
                            
                            //-- Set up default download folder
                            result = initializeDefaultDownloadFolder();

                            //-- Download the file
                            result = downloadFile(downloadUpdateWebsitePage);
                        }
                    }
                }

                //-- Refresh the frame
                Refresh();

                //-- Open the next dialog window
                if (result)
                {
                    // isZipped comes only from the URL's extension, not from the downloaded file.
                    if (isZipped)
                        OpenUnzipFile();
                    else
                        OpenRunUpdate();
                }
                else
                    OpenProblem(checkForUpdatesManager.errorMessage, ICheckForUpdatesWizard.
                        CheckForUpdatesWizardFormType.Download, 
                        formType_To);
            }
            catch (System.Net.WebException wex)
            {
                // Network errors get a fixed message rather than ex.Message. The Problem page is
                // opened with None as its target type, whereas the false-result path passes
                // formType_To.
                errorLogger.LogError(MODULENAME, "buttonNext_Click()", wex.Message, wex.StackTrace, wex);
                OpenProblem("The update file was not found on the website.  Please contact " + 
                    "the Support Department to alert them to this discrepancy.",
                    ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.Download,
                    ICheckForUpdatesWizard.CheckForUpdatesWizardFormType.None);
            }
            catch (Exception ex)
            {
                // Any other failure, including the string handling above, shows the exception's
                // own message on the Problem page.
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
            // Runs first in Form_Load so the page identifies itself as the Download form before
            // controls and titles are set.
            currentFormType = ICheckForUpdatesWizard.
                CheckForUpdatesWizardFormType.Download;
        }
  
        /// <summary>
        /// Sets the form's title and other labels.
        /// </summary>
        public override void SetTitles()
        {
            labelDescription.Text = "Click Next to download the update file.";
            labelCurrentProcess.Text = "";

            //-- Display the Newer Version Text info
            if (displayNewerVersionText)
            {
                String programName = GetProgramName();
                String version = GetUserVersion();
                String build = GetUserBuild();
                // The release text is built before the version comparison, so it appears whatever
                // the comparison decides; an empty latestVersion just leaves a gap in the
                // sentence.
                labelCurrentProcess.Text = "Your current Version is " + version + ", Build " + build + ".  " +
                    "\r\n\r\nVersion " + latestVersion + ", Build " + latestBuild + " of " + 
                    programName + " was released on " + 
                    latestBuildDate + " and is now available." + "\r\n\r\n" ;
                // The comparison runs only when both version strings are present.
                // Convert.ToDecimal parses with the current culture and throws on text that is not
                // a number. Form_Load catches and logs that exception, so the closing text and
                // button labels at the end of this method are then not set.
                if (!String.IsNullOrEmpty(version) && !String.IsNullOrEmpty(latestVersion))
                {
                    decimal userVersion = Convert.ToDecimal(version);
                    decimal latestVersionNumber = Convert.ToDecimal(latestVersion);
                    if (userVersion < latestVersionNumber)
                    {
                        //-- Determine at what level the user version needs to be updated to
                        decimal difference = latestVersionNumber - userVersion;
                        // A gap of one or more sets the build flag. For example, 3.5 to 4.6 gives
                        // 1.1 and sets displayNewerBuildText, while 3.5 to 4.2 gives 0.7 and keeps
                        // displayNewerVersionText.
                        if (difference >= 1)
                        {
                            displayNewerVersionText = false;
                            displayNewerBuildText = true;
                        }
                        else
                        {
                            displayNewerVersionText = true;
                            displayNewerBuildText = false;
                        }
                    }
                    else
                    {
                        displayNewerVersionText = false;
                        // When the user's version is equal or higher, only the builds are
                        // compared. For example, build 120 against latestBuild 135 sets the build
                        // flag.
                        if (Convert.ToDecimal(build) < Convert.ToDecimal(latestBuild))
                        {
                            displayNewerBuildText = true;
                        }
                        else
                        {
                            displayNewerBuildText = false;
                        }
                    }
                }
            }
            // Appended rather than assigned, so it follows the release text when that was shown.
            labelCurrentProcess.Text += "Please click the Next button to download the update file.";
            buttonBack.Text = buttonText_Back;
            buttonNext.Text = buttonText_Next;
            Refresh();
        }

        /// <summary>
        /// May check to see if the file has already been downloaded.
        /// </summary>
        /// <param name="fileName"></param>
        private Boolean isFileDownloaded(String fileName)
        {
            // Without a manager this returns false, which makes the caller download without
            // asking.
            Boolean result = false;

            if (checkForUpdatesManager != null)
            {
                result = checkForUpdatesManager.IsFileDownloaded(fileName, defaultDownloadFolderName);
            }

            return result;
        }

        /// <summary>
        /// Asks the user if they want to re-download the file.
        /// </summary>
        /// <returns></returns>
        private Boolean shouldRedownloadFile()
        {
            // Without a manager the answer is false; isFileDownloaded already returns false in
            // that case, so the prompt is not reached then.
            Boolean result = false;

            if (checkForUpdatesManager != null)
            {
                result = checkForUpdatesManager.ShouldRedownloadFile();
            }

            return result;
        }
        
        /// <summary>
        /// Downloads the update file.
        /// </summary>
        private Boolean downloadFile(String downloadUpdateWebsitePage)
        {
            // The page is put in its busy mode for the length of the download and restored
            // afterwards. An exception from DownloadFile leaves before SetMode(true) and goes to
            // buttonNext_Click's catch blocks.
            SetMode(false);
            Boolean result = false;

            if (checkForUpdatesManager != null)
            {
                // The manager gets this page's progress bar, labels, Next button and the current
                // isCancelling value, so it can report progress on this page while DownloadFile
                // runs.
                checkForUpdatesManager.progressBar = progressBar;
                checkForUpdatesManager.labelDescription = labelDescription;
                checkForUpdatesManager.labelCurrentProcess = labelCurrentProcess;
                checkForUpdatesManager.buttonNext = buttonNext;
                checkForUpdatesManager.isCancelling = isCancelling;

                // On a false return, buttonNext_Click shows checkForUpdatesManager.errorMessage on
                // the Problem page.
                result = checkForUpdatesManager.DownloadFile(downloadUpdateWebsitePage);
            }

            SetMode(true);

            return result;
        }

        /// <summary>
        /// Initializes the Default Download Folder.
        /// </summary>
        /// <returns></returns>
        private Boolean initializeDefaultDownloadFolder()
        {
            Boolean result = false;

            if (checkForUpdatesManager != null)
            {
                // Uses the same defaultDownloadFolderName that isFileDownloaded checks.
                result = checkForUpdatesManager.InitializeDefaultDownloadFolder(defaultDownloadFolderName);
            }

            return result;
        }

        #endregion
    }

    #endregion
}
