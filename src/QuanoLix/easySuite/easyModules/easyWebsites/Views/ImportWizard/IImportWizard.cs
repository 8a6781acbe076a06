/*
 * Shared base for the pages of a favorites import wizard. Each page is an object, not a window,
 * and drives one set of buttons, labels and a progress bar that belong to a host ImportWizardForm.
 * To open a page, the code builds it and copies the current page's state and shared controls into
 * it with SetVariables. It then records the page in currentImportWizard and calls its Form_Load;
 * the base Form_Load runs InitializeVariables and then SetControls. Back and Next move between
 * pages through formType_From and formType_To. Process runs the actual import through
 * ImportManager and updates the shared controls as it goes.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ImportWizard
{
    /// <summary>
    /// Holds the wizard state that SetVariables hands from page to page. Every field is public, so
    /// one page can fill in another's fields before opening it.
    /// </summary>
    public class IImportWizard
    {
        //constants
        private const string MODULENAME = "IImportWizard.cs";

        //managers
        public ImportManager importManager;
        /// <summary>
        /// Host window whose controls the pages share. Refresh and RefreshPanelDetails repaint
        /// through it and do nothing while it is null.
        /// </summary>
        public ImportWizardForm importWizardForm;
        /// <summary>
        /// Each Open method sets this to the page it has just created, so after navigation it names
        /// the active page.
        /// </summary>
        public IImportWizard currentImportWizard;
        public Form mdiParent;

        public string[] fileNamesList;

        //enums
        public enum ImportWizardFormType { None, SelectFile, SelectBrowserType, Problem, Congrats };
        /// <summary>
        /// The selected source. The CheckedChanged handlers and SetBrowserType write it,
        /// SetVariables copies it into each new page, and Process passes it to ImportManager.
        /// </summary>
        public ImportManager.BrowserType browserType;
        /// <summary>
        /// This page's own step. InitializeVariables overrides set it, and SetVariables copies it
        /// into the next page's formType_From.
        /// </summary>
        public ImportWizardFormType currentFormType = ImportWizardFormType.None;

        //details form pages
        public ImportWizard_SelectBrowserType selectBrowserTypeForm;
        public ImportWizard_SelectFile selectFileForm;
        public ImportWizard_Problem problemForm;

        //loggers
        public ErrorLogger errorLogger = new ErrorLogger();

        //import controls
        public ImportManager.FileType fileType;

        //locations
        public Point currentLocation = new Point(0, 0);

        //variables
        public string filePath = "";
        public string selectedList = "";
        public bool isCancelling = false;
        public string message = "";
        public int errorCode = 0;
        public string errorMessage = "";
        /// <summary>
        /// Button captions. The browser page compares Next's text with buttonText_Finish to decide
        /// whether a click closes the wizard.
        /// </summary>
        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";
        /// <summary>
        /// formType_From is the page this one was opened from; SetVariables sets it from the
        /// opener's currentFormType. formType_To is the page Next should open, and SetVariables
        /// resets it to None.
        /// </summary>
        public ImportWizardFormType formType_From = ImportWizardFormType.None;
        public ImportWizardFormType formType_To = ImportWizardFormType.None;

        //numbers
        public int neverActivated = 999999;
        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;

        //strings
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";

        //delimiters
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;

        //arrays
        public string[] infoArray;

        //ints
        public int currentModuleID = 0;

        //containers
        public System.ComponentModel.Container components = null;

        //controls
        public Panel panelLeftSide;
        public Panel panelDetails;
        public Label labelTitle;
        public Panel panelLine1;
        public Label labelDescription;
        public Label labelCurrentProcess;
        public Panel panelLine5;
        public Button buttonBack;
        public Button buttonNext;
        public RadioButton radioButtonBrowserType_InternetExplorer;
        public RadioButton radioButtonBrowserType_Chrome;
        public RadioButton radioButtonBrowserType_Safari;
        public RadioButton radioButtonBrowserType_Firefox;
        public RadioButton radioButtonBrowserType_FromFile;
        public Label labelFileName;
        public TextBox textBoxFileName;
        public Button buttonBrowse;
        public ProgressBar progressBar;

        #region CONSTRUCTORS

        /// <summary>
        /// Leaves the delimiter arrays null and the module ID at 0, because SetDelimiters is not
        /// called.
        /// </summary>
        public IImportWizard()
        {
        }

        public IImportWizard(int moduleid)
        {
            //set the delimiters
            SetDelimiters();

            currentModuleID = moduleid;
        }

        /// <summary>
        /// Works like the moduleid constructor and also keeps the MDI parent, which SetVariables
        /// passes on to later pages.
        /// </summary>
        public IImportWizard(int moduleid, Form mdiparent)
        {
            //set the delimiters
            SetDelimiters();

            //set the module ID
            currentModuleID = moduleid;

            //set the mdi parent
            mdiParent = mdiparent;
        }

        #endregion

        #region INITIALIZERS

        /// <summary>
        /// Adopts the host's shared controls. A null argument keeps the control already held, so
        /// callers can pass only the controls they have.
        /// </summary>
        public void InitializeCommonControls(Label labeldescription, Button buttonback, Button buttonnext, Label labelcurrentprocess)
        {
            if (labeldescription != null)
            {
                labelDescription = labeldescription;
            }

            if (buttonback != null)
            {
                buttonBack = buttonback;
            }

            if (buttonnext != null)
            {
                buttonNext = buttonnext;
            }

            if (labelcurrentprocess != null)
            {
                labelCurrentProcess = labelcurrentprocess;
            }
        }

        #endregion

        #region SET CONTROLS

        /// <summary>
        /// Base page state: clears and hides the current-process label. Pages that override this
        /// set up their own controls instead.
        /// </summary>
        public virtual void SetControls()
        {
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "";
                labelCurrentProcess.Visible = false;
            }
        }

        #endregion   

        #region FORM ACTIONS

        /// <summary>
        /// InitializeVariables runs before SetControls so the page's type is set before the
        /// controls are arranged. Exceptions are logged and swallowed, so a failure leaves the
        /// controls as they were at the point it happened.
        /// </summary>
        public virtual void Form_Load(object sender, EventArgs e)
        {
            try
            {
                //initialize variables
                InitializeVariables();

                //set controls
                SetControls();
            }
            catch (Exception err)
            {
                errorLogger.LogError(MODULENAME, "IForm_Load()", err.Message, err.StackTrace, err);
   
            }
        }

        public virtual void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                
            }
            catch (Exception err)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", err.Message, err.StackTrace, err);
         
            }
        }

        #endregion

        #region BUTTON ACTIONS

        /// <summary>
        /// With no recorded origin page, Back does nothing.
        /// </summary>
        public virtual void buttonBack_Click(object sender, EventArgs e)
        {
            //if there is no previous screen, just quit
            if (formType_From == ImportWizardFormType.None)
            {
                return;
            }
            else
            {
                //otherwise open the previous screen
                OpenPreviousForm();
            }
        }

        /// <summary>
        /// Next moves on only when ValidateForm passes. The base ValidateForm always returns true,
        /// so a page without an override always advances.
        /// </summary>
        public virtual void buttonNext_Click(object sender, EventArgs e)
        {
            //quit on problem validating
            if (!ValidateForm())
            {
                return;
            }
            else
            {
                //open next screen
                OpenNextForm();
            }
        }

        /// <summary>
        /// Lets the user pick an import file through ImportManager. Whatever the call returns is
        /// written to the text box; if importManager is null the name stays empty and the box is
        /// cleared.
        /// </summary>
        public virtual void buttonBrowse_Click(object sender, EventArgs e)
        {
            //set variables
            string title = "Import File";
            // Filter for the file dialog: each description is followed by its pattern, giving
            // text, CSV and all-files choices.
            string types = "Text File (*.txt)|*.txt|Comma Separated Values (*.csv)|*.csv|All files (*.*)|*.*";
            string filename = "";

            if (importManager != null)
            {
                //open the filename dialog
                filename = importManager.OpenFileDialog(title, types);
            }

            //set the variables from filename
            if (textBoxFileName != null)
            {
                textBoxFileName.Text = filename;
            }
        }

        #endregion

        #region RADIOBUTTON ACTIONS

        /// <summary>
        /// CheckedChanged fires both when a button is checked and when it is cleared. Each handler
        /// here records the browser only in the checked case, so the button being cleared cannot
        /// overwrite the new choice.
        /// </summary>
        public virtual void radioButtonBrowserType_InternetExplorer_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonBrowserType_InternetExplorer != null)
            {
                if (radioButtonBrowserType_InternetExplorer.Checked)
                {
                    browserType = ImportManager.BrowserType.InternetExplorer;
                }
            }
        }

        public virtual void radioButtonBrowserType_Firefox_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonBrowserType_Firefox != null)
            {
                if (radioButtonBrowserType_Firefox.Checked)
                {
                    browserType = ImportManager.BrowserType.Firefox;
                }
            }
        }

        public virtual void radioButtonBrowserType_Safari_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonBrowserType_Safari != null)
            {
                if (radioButtonBrowserType_Safari.Checked)
                {
                    browserType = ImportManager.BrowserType.Safari;
                }
            }
        }

        public virtual void radioButtonBrowserType_Chrome_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonBrowserType_Chrome != null)
            {
                if (radioButtonBrowserType_Chrome.Checked)
                {
                    browserType = ImportManager.BrowserType.Chrome;
                }
            }
        }

        public virtual void radioButtonBrowserType_FromFile_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonBrowserType_FromFile != null)
            {
                if (radioButtonBrowserType_FromFile.Checked)
                {
                    browserType = ImportManager.BrowserType.FromFile;
                }
            }
        }

        #endregion

        #region CONTROL FIELDS

        /// <summary>
        /// Hook that the base Form_Load runs before SetControls; pages override it to set
        /// currentFormType.
        /// </summary>
        public virtual void InitializeVariables()
        {

        }

        /// <summary>
        /// Hook for copying stored state into a page's controls; the base version does nothing.
        /// </summary>
        public virtual void SetFormFieldValues()
        {
    
        }

        /// <summary>
        /// Reads the choice back from the radio buttons, and acts only when all five exist. The
        /// first checked button wins, in the order Internet Explorer, Firefox, Safari, Chrome,
        /// file. If none is checked, browserType keeps its old value.
        /// </summary>
        public virtual void SetBrowserType()
        {
            if (radioButtonBrowserType_InternetExplorer != null && radioButtonBrowserType_Firefox != null
                && radioButtonBrowserType_Safari != null && radioButtonBrowserType_Chrome != null
                && radioButtonBrowserType_FromFile != null)
            {
                if (radioButtonBrowserType_InternetExplorer.Checked)
                {
                    browserType = ImportManager.BrowserType.InternetExplorer;
                }
                else if (radioButtonBrowserType_Firefox.Checked)
                {
                    browserType = ImportManager.BrowserType.Firefox;
                }
                else if (radioButtonBrowserType_Safari.Checked)
                {
                    browserType = ImportManager.BrowserType.Safari;
                }
                else if (radioButtonBrowserType_Chrome.Checked)
                {
                    browserType = ImportManager.BrowserType.Chrome;
                }
                else if (radioButtonBrowserType_FromFile.Checked)
                {
                    browserType = ImportManager.BrowserType.FromFile;
                }
            }
        }

        #endregion

        #region VALIDATORS

        /// <summary>
        /// Turns the delimiter strings into char arrays. The moduleid constructors call it; an
        /// object built with the parameterless constructor keeps null arrays.
        /// </summary>
        public void SetDelimiters()
        {
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }

        /// <summary>
        /// The base check finds nothing to report, so it returns true without showing a message. An
        /// override fills notificationMessage and sets bValidated to false, and the same branch
        /// then shows the message through ImportManager when one is set.
        /// </summary>
        public virtual Boolean ValidateForm()
        {
            Boolean bValidated = true;
            string notificationMessage = "";

            if (notificationMessage != "")
            {
                //display notification
                if (importManager != null)
                {
                    importManager.DisplayMessage(notificationMessage, MessageBoxButtons.OK);
                }
            }

            return bValidated;
        }
        #endregion

        #region DETAILS FORMS

        /// <summary>
        /// Builds a fresh file-selection page, copies shared state into it and loads it. Unlike the
        /// overload below, it passes no file controls, and SetVariables does not copy them either.
        /// </summary>
        public void OpenSelectFile()
        {
            //dispose the form if it exists
            if (selectFileForm != null)
            {
                selectFileForm = null;
            }

            //create a new instance of the form
            selectFileForm = new ImportWizard_SelectFile(currentModuleID);

            //set the variables
            SetVariables(selectFileForm);

            //set the current import wizard form
            currentImportWizard = selectFileForm;

            //open the form
            selectFileForm.Form_Load(new Object(), new EventArgs());
        }

        /// <summary>
        /// Used when the browser choice leads to importing from a file. It hands over this page's
        /// file-name label, text box and Browse button. It sets browserType after SetVariables, so
        /// the argument overrides the copied value.
        /// </summary>
        public void OpenSelectFile(ImportManager.BrowserType browserType)
        {
            //dispose the form if it exists
            if (selectFileForm != null)
            {
                selectFileForm = null;
            }

            //create a new instance of the form
            selectFileForm = new ImportWizard_SelectFile(currentModuleID, mdiParent, importWizardForm, labelFileName, textBoxFileName, buttonBrowse);

            //set the variables
            SetVariables(selectFileForm);

            //set local variables
            selectFileForm.browserType = browserType;

            //set the current import wizard form
            currentImportWizard = selectFileForm;

            //open the form
            selectFileForm.Form_Load(new Object(), new EventArgs());
        }

        /// <summary>
        /// Same open sequence for the browser-selection page, whose own Form_Load then resets
        /// browserType to Internet Explorer.
        /// </summary>
        public void OpenSelectBrowserType()
        {
            //dispose the form if it exists
            if (selectBrowserTypeForm != null)
            {
                selectBrowserTypeForm = null;
            }

            //create a new instance of the form
            selectBrowserTypeForm = new ImportWizard_SelectBrowserType(currentModuleID);

            //set the variables
            SetVariables(selectBrowserTypeForm);

            //set the current import wizard form
            currentImportWizard = selectBrowserTypeForm;

            //open the form
            selectBrowserTypeForm.Form_Load(new Object(), new EventArgs());
        }

        /// <summary>
        /// message and errorMessage are set before SetVariables, which does not touch them.
        /// SetVariables then sets the problem page's formType_From to this page's currentFormType,
        /// and ImportWizard_Problem uses that value to choose its buttons.
        /// </summary>
        public void OpenProblem(string message, ImportWizardFormType formType_From, ImportWizardFormType formType_To)
        {
            //dispose the form if it exists
            if (problemForm != null)
            {
                problemForm = null;
            }

            //create a new instance of the form
            problemForm = new ImportWizard_Problem(currentModuleID);

            //set variables
            problemForm.message = message;
            problemForm.errorMessage = message;
            problemForm.browserType = browserType;

            //set the variables
            SetVariables(problemForm);

            //set the current import wizard form
            currentImportWizard = problemForm;

            //open the form
            problemForm.Form_Load(new Object(), new EventArgs());
        }

        /// <summary>
        /// Reopens the page named by formType_From. Congrats and any other unmatched value open the
        /// browser-selection page.
        /// </summary>
        public void OpenPreviousForm()
        {
            //set the current form to be the previous form
            switch (formType_From)
            {
                case ImportWizardFormType.SelectFile:
                    OpenSelectFile();
                    break;
                case ImportWizardFormType.SelectBrowserType:
                    OpenSelectBrowserType();
                    break;
                case ImportWizardFormType.Problem:
                    OpenProblem("", currentFormType, formType_To);
                    break;
                default:
                    OpenSelectBrowserType();
                    break;
            }
        }

        /// <summary>
        /// Opens the page named by formType_To. SetVariables resets that to None on every new page,
        /// so unless the page changes it, Next falls to the default and opens file selection.
        /// </summary>
        public void OpenNextForm()
        {
            //set the current form to be the next form in the chain
            switch (formType_To)
            {
                case ImportWizardFormType.SelectBrowserType:
                    OpenSelectBrowserType();
                    break;

                case ImportWizardFormType.SelectFile:
                    OpenSelectFile();
                    break;

                case ImportWizardFormType.Problem:
                    OpenProblem("", currentFormType, formType_To);
                    break;

                default:
                    OpenSelectFile();
                    break;
            }
        }

        #endregion

        #region UTILITIES

        /// <summary>
        /// Copies state into the page about to open. Its origin becomes this page's
        /// currentFormType, its target is cleared, and the file, browser and info data are copied.
        /// Controls are shared by reference, so every page drives the same Back and Next buttons,
        /// labels, progress bar, host form and ImportManager. Radio buttons and file controls are
        /// not copied.
        /// </summary>
        public void SetVariables(IImportWizard currentWizard)
        {
            if (currentWizard != null)
            {
                //set variables
                currentWizard.mdiParent = mdiParent;
                currentWizard.formType_From = currentFormType;
                currentWizard.formType_To = ImportWizardFormType.None;
                currentWizard.filePath = filePath;
                currentWizard.fileNamesList = fileNamesList;
                currentWizard.browserType = browserType;
                currentWizard.infoArray = infoArray;

                //set objects
                currentWizard.buttonBack = buttonBack;
                currentWizard.buttonNext = buttonNext;
                currentWizard.labelCurrentProcess = labelCurrentProcess;
                currentWizard.labelDescription = labelDescription;
                currentWizard.progressBar = progressBar;
                currentWizard.importWizardForm = importWizardForm;

                //set objects
                currentWizard.importManager = importManager;
            }
        }

        /// <summary>
        /// Prepares the shared bar for a run from minimum to maximum and shrinks the
        /// current-process label to a 16-pixel strip holding the text. TerminateProgressBar sets it
        /// back to 104 pixels tall.
        /// </summary>
        public void InitializeProgressBar(string text, int minimum, int maximum, int step)
        {
            if (progressBar != null)
            {
                progressBar.Minimum = minimum;
                progressBar.Maximum = maximum;
                progressBar.Step = step;
                progressBar.Value = minimum;

                progressBar.Visible = true;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Size = new Size(376, 16);
                labelCurrentProcess.Text = text;
            }
        }

        public void UpdateProgressBar(string text, int percentDone)
        {
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = text;
            }

            if (progressBar != null)
            {
                // ProgressBar.Value throws for values outside Minimum..Maximum, so out-of-range
                // input is shown as Minimum instead. For example, with a range of 0..100, both 150
                // and -5 show 0.
                if (percentDone >= progressBar.Minimum
                    && percentDone <= progressBar.Maximum)
                {
                    progressBar.Value = percentDone;
                }
                else
                {
                    progressBar.Value = progressBar.Minimum;
                }
            }

            // Lets pending window messages run, so the new text and value paint while the caller
            // keeps the UI thread busy.
            Application.DoEvents();
        }

        /// <summary>
        /// Hides the bar and zeroes its range, step and value.
        /// </summary>
        public void TerminateProgressBar()
        {
            if (progressBar != null)
            {
                progressBar.Minimum = 0;
                progressBar.Maximum = 0;
                progressBar.Step = 0;
                progressBar.Value = 0;

                progressBar.Visible = false;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Size = new Size(376, 104);
            }
        }

        /// <summary>
        /// Imports favorites for browsertype using filePath and fileType, and shows progress on the
        /// shared controls. Back and Next are disabled during the ImportBrowserFavorites call.
        /// Afterwards Back stays disabled and Next becomes Finish, so the browser page's next click
        /// closes the wizard. On failure the manager's errorMessage is copied here for the problem
        /// page; without an importManager the result is false.
        /// </summary>
        public Boolean Process(ImportManager.BrowserType browsertype)
        {
            Boolean success = false;

            if (labelDescription != null)
            {
                labelDescription.Text = "Please wait while the favorites are being imported.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Importing favorites ...";
            }

            // Repaints now, before the import call occupies the UI thread, so the wait text is
            // visible.
            Refresh();

            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = false;
            }

            if (progressBar != null)
            {
                progressBar.Visible = true;
                progressBar.Enabled = true;
                progressBar.BringToFront();
                progressBar.Refresh();
            }

            if (labelDescription != null)
            {
                labelDescription.BringToFront();
                labelDescription.Refresh();
            }

            Refresh();

            //import the favorites
            if (importManager != null)
            {
                success = importManager.ImportBrowserFavorites(browsertype, filePath, fileType);
            }

            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            // Next is re-enabled whether the import succeeded or failed.
            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
                buttonNext.Text = buttonText_Finish;
            }

            if (progressBar != null)
            {
                progressBar.Visible = false;
                progressBar.Enabled = false;
                progressBar.Refresh();
            }

            if (success)
            {
                if (labelDescription != null)
                {
                    labelDescription.Text = "Congratulations!  Your favorites have been imported.";
                }
            }
            else
            {
                if (importManager != null)
                {
                    errorMessage = importManager.errorMessage;
                }

                if (labelDescription != null)
                {
                    labelDescription.Text = "There was a problem importing your favorites.";
                }
            }

            if (labelDescription != null)
            {
                labelDescription.BringToFront();
                labelDescription.Refresh();
            }

            Refresh();

            return success;
        }

        /// <summary>
        /// Maps a browser type to the name shown in the problem text; unmatched values give an
        /// empty string.
        /// </summary>
        public string GetBrowserName(ImportManager.BrowserType browsertype)
        {
            string browserName = "";

            switch (browsertype)
            {
                case ImportManager.BrowserType.InternetExplorer:
                    browserName = "InternetExplorer";
                    break;

                case ImportManager.BrowserType.Chrome:
                    browserName = "Chrome";
                    break;

                case ImportManager.BrowserType.Firefox:
                    browserName = "Firefox";
                    break;

                case ImportManager.BrowserType.Safari:
                    browserName = "Safari";
                    break;

                case ImportManager.BrowserType.FromFile:
                    browserName = "FromFile";
                    break;

            }

            return browserName;
        }

        /// <summary>
        /// Repaints the whole host form; RefreshPanelDetails below repaints only its detail panel.
        /// Both do nothing when there is no host.
        /// </summary>
        public void Refresh()
        {
            if (importWizardForm != null)
            {
                importWizardForm.Refresh();
            }
        }

        public void RefreshPanelDetails()
        {
            if (importWizardForm != null)
            {
                importWizardForm.panelDetails.Refresh();
            }
        }

        #endregion
    }
}
