/*
 * Base class for the pages of a sewing-pattern import wizard. It holds the state the pages share:
 * source type, file type, file path, host form, import manager and references to the host's common
 * controls. It also handles moving between pages. Each Open method builds a new page object,
 * copies this page's state into it with SetVariables, records it as the current page, then runs
 * its Form_Load, which calls the InitializeVariables and SetControls that subclasses override.
 * Back opens the page type held in formType_From, and Next, after ValidateForm, opens the one in
 * formType_To. The progress-bar helpers, Process and Import wrap ImportManager.Import with updates
 * to the shared controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.IO;

using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.easyModules.easySewingPatterns;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImportWizard
{
    /// <summary>
    /// IImportWizard
    /// </summary>
    public class IImportWizard
    {
        #region Declarations

        #region Standard Variables



        /// <summary>
        /// Passed to ErrorLogger.LogError so that logged errors name this source.
        /// </summary>
        private const string MODULENAME = "IImportWizard.cs";

        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;
        #endregion  // Standard Variables

        #region Helper Variables

        /// <summary>
        /// Shared across pages through SetVariables; when it is null, browsing, importing and
        /// message display are skipped.
        /// </summary>
        public ImportManager importManager;

        /// <summary>
        /// Host form of the wizard; SetVariables hands it to each new page and also updates its
        /// importWizard.currentImportWizard.
        /// </summary>
        public ImportWizardForm importWizardForm;
        /// <summary>
        /// The page object most recently opened from this one by an Open method.
        /// </summary>
        public IImportWizard currentImportWizard;

        public easyModule currentModule;
        public Form mdiParent;

        /// <summary>
        /// SetVariables assigns this array reference to each new page, so all pages see the same
        /// array.
        /// </summary>
        public string[] fileNamesList;

        #endregion // Helper Variables

        #region Public Variables

        public ErrorLogger errorLogger = new ErrorLogger();

        public Point currentLocation = new Point(0, 0);
        /// <summary>
        /// Page type of this object, set by each subclass's InitializeVariables; SetVariables
        /// stores it as the next page's formType_From so that page's Back returns here.
        /// </summary>
        public ImportWizardForm.ImportWizardFormType currentFormType;

        /// <summary>
        /// Each of these holds the last page of that kind opened from this object; opening it again
        /// replaces it with a fresh instance.
        /// </summary>
        public ImportWizard_SelectSourceType selectSourceTypeForm;
        public ImportWizard_SelectFile selectFileForm;
        public ImportWizard_Import importForm;
        public ImportWizard_Problem problemForm;
        public ImportWizard_Congratulations congratsForm;

        /// <summary>
        /// Chosen by the source-type radio buttons and carried from page to page by SetVariables
        /// until Process or Import passes it to ImportManager.
        /// </summary>
        public ImportManager.SourceType sourceType;
        public ImportManager.FileType fileType;

        /// <summary>
        /// Char forms of the delimiter strings below, filled by SetDelimiters; the parameterless
        /// constructor does not call it, so there they stay null.
        /// </summary>
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;

        public string[] infoArray;
        public string filePath = "";
        public string selectedList = "";

        /// <summary>
        /// These reference the host form's controls; SetVariables hands the common ones (panels,
        /// labels, Back, Next and the progress bar) to each new page as the same instances, so a
        /// change made by one page shows on all.
        /// </summary>
        public System.Windows.Forms.Panel panelLeftSide;
        public System.Windows.Forms.Panel panelDetails;
        public System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.Panel panelLine1;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.Label labelCurrentProcess;
        public System.Windows.Forms.Panel panelLine5;
        public System.Windows.Forms.Button buttonBack;
        public System.Windows.Forms.Button buttonNext;

        public System.Windows.Forms.RadioButton radioButtonSourceType_MyInventorySewingPatterns;
        public System.Windows.Forms.RadioButton radioButtonSourceType_MyWishlistSewingPatterns;
        public System.Windows.Forms.RadioButton radioButtonSourceType_SewingPatternDataPack;

        public System.Windows.Forms.Label labelFileName;
        public System.Windows.Forms.TextBox textBoxFileName;
        public System.Windows.Forms.Button buttonBrowse;

        public System.Windows.Forms.ProgressBar progressBar;

        public bool isCancelling = false;

        public string message = "";

        /// <summary>
        /// Pixel gaps used by the subclasses' layout code, for example placing a label 10 pixels
        /// below panelLine1.
        /// </summary>
        public int heightMargin = 10;
        public int widthMargin = 10;

        public int errorCode = 0;
        public string errorMessage = "";

        /// <summary>
        /// Captions for the shared Next button, which the Congratulations page switches to Finish
        /// and back; the ampersand marks the access-key letter.
        /// </summary>
        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";

        /// <summary>
        /// Navigation targets: Back opens formType_From and Next opens formType_To; a formType_From
        /// of None makes Back do nothing.
        /// </summary>
        public ImportWizardForm.ImportWizardFormType formType_From = ImportWizardForm.ImportWizardFormType.None;
        public ImportWizardForm.ImportWizardFormType formType_To = ImportWizardForm.ImportWizardFormType.None;

        public int neverActivated = 999999;

        /// <summary>
        /// Turned into char arrays by SetDelimiters; changing these strings after that call does
        /// not change the arrays.
        /// </summary>
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";

        public int currentModuleID = 0;

        public System.ComponentModel.Container components = null;

        #endregion // Public Variables

        #region Enumerators

        /// <summary>
        /// Local copies of ImportManager's enums; convertSourceType and convertFileType map them
        /// across by name.
        /// </summary>
        public enum FileType
        {
            None = 0,
            CSV = 1,
            TXT = 2,
            Encrypted = 3
        }

        public enum ImportWizardFormType
        {
            None = 0,
            SelectSourceType = 1,
            SelectFile = 2,
            Import = 3,
            Congratulations = 4,
            Problem = 5
        }

        public enum SourceType
        {
            MyInventorySewingPatterns = 0,
            MyWishListSewingPatterns = 1,
            SewingPatternDataPack = 2
        }

        #endregion // Enumerators

        #endregion // Declarations

        #region Constructors

        /// <summary>
        /// IImportWizard
        /// </summary>
        public IImportWizard()
        {
        }

        /// <summary>
        /// Both constructors run SetDelimiters so the char arrays exist; the second one also keeps
        /// the parent form, which SetVariables passes on.
        /// </summary>
        public IImportWizard(int moduleid)
        {
            SetDelimiters();

            currentModuleID = moduleid;
        }

        public IImportWizard(int moduleid, Form mdiparent)
        {
            SetDelimiters();

            currentModuleID = moduleid;

            mdiParent = mdiparent;
        }

        #endregion // Constructors

        #region Initializers

        /// <summary>
        /// Takes references to the host form's shared controls; a null argument leaves the current
        /// field unchanged rather than clearing it.
        /// </summary>
        public void InitializeCommonControls(
            Label labeldescription,
            Button buttonback,
            Button buttonnext,
            Label labelcurrentprocess)
        {
            if (labeldescription != null) { labelDescription = labeldescription; }
            if (buttonback != null) { buttonBack = buttonback; }
            if (buttonnext != null) { buttonNext = buttonnext; }
            if (labelcurrentprocess != null) { labelCurrentProcess = labelcurrentprocess; }
        }

        #endregion // Initializers

        #region UI Controls

        #region Set Controls

        /// <summary>
        /// Base layout for a page: clears and hides labelCurrentProcess. Subclasses override it to
        /// set their own texts, buttons and progress bar.
        /// </summary>
        public virtual void SetControls()
        {
            //  labelCurrentProcess
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "";
                labelCurrentProcess.Visible = false;
            }
        }

        public virtual void HideControls()
        {
        }
        #endregion // Set Controls

        #endregion // UI Controls

        #region UI Events
        /// <summary>
        /// Runs InitializeVariables before SetControls so currentFormType is set first; any
        /// exception is logged and not rethrown to the caller.
        /// </summary>
        public virtual void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();

                SetControls();
            }
            catch (Exception error)
            {
                errorLogger.LogError(MODULENAME, "IForm_Load()", error.Message, error.StackTrace, error);
            }
        }

        public virtual void Form_Resize(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", error.Message, error.StackTrace, error);
            }
        }

        /// <summary>
        /// On the first page formType_From is None and Back does nothing; otherwise
        /// OpenPreviousForm chooses the page.
        /// </summary>
        public virtual void buttonBack_Click(object sender, EventArgs e)
        {
            if (formType_From == ImportWizardForm.ImportWizardFormType.None)
            {
            }
            else
            {
                OpenPreviousForm();
            }
        }

        /// <summary>
        /// Moves on only when ValidateForm returns true; a false result leaves the current page in
        /// place.
        /// </summary>
        public virtual void buttonNext_Click(object sender, EventArgs e)
        {
            bool isValid = ValidateForm();

            if (isValid == true)
            {
                OpenNextForm();
            }
        }

        /// <summary>
        /// Asks ImportManager for a file through its dialog and writes the result to
        /// textBoxFileName; if importManager is null, the box is set to empty.
        /// </summary>
        public virtual void buttonBrowse_Click(object sender, EventArgs e)
        {
            string dialogTitle = "Import File";
            string filter = "Text File (*.txt)|*.txt" +
                "|Comma Separated Values (*.csv)|*.csv" +
                "|Zipped (*.zip)|*.zip" +
                "|All files (*.*)|*.*";
            // This local hides the filePath field, so the chosen path reaches only the text box
            // here.
            string filePath = "";

            if(importManager != null)
            {
                filePath = importManager.OpenFileDialog(dialogTitle, filter);
            }

            if (textBoxFileName != null)
            {
                textBoxFileName.Text = filePath;
            }
        }

        /// <summary>
        /// CheckedChanged fires both for the button being cleared and for the one being set;
        /// testing Checked lets only the newly selected button update sourceType.
        /// </summary>
        public virtual void radioButtonSourceType_MyInventorySewingPatterns_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButtonSourceType_MyInventorySewingPatterns != null)
            {
                if(radioButtonSourceType_MyInventorySewingPatterns.Checked == true)
                {
                    this.sourceType = ImportManager.SourceType.MyInventorySewingPatterns;
                }
            }
        }

        public virtual void radioButtonSourceType_MyWishlistSewingPatterns_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButtonSourceType_MyWishlistSewingPatterns != null)
            {
                if(radioButtonSourceType_MyWishlistSewingPatterns.Checked == true)
                {
                    this.sourceType = ImportManager.SourceType.MyWishListSewingPatterns;
                }
            }
        }

        public virtual void radioButtonSourceType_SewingPatternDataPack_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButtonSourceType_SewingPatternDataPack != null)
            {
                if(radioButtonSourceType_SewingPatternDataPack.Checked == true)
                {
                    this.sourceType = ImportManager.SourceType.SewingPatternDataPack;
                }
            }
        }
        #endregion // UI Events

        #region Methods
        /// <summary>
        /// Hooks for subclasses; InitializeVariables is where each page sets its currentFormType.
        /// </summary>
        public virtual void InitializeVariables()
        {
        }

        public virtual void SetFormFieldValues()
        {
        }

        /// <summary>
        /// SetDelimiters
        /// </summary>
        public void SetDelimiters()
        {
            // For example, specialDelimiter "x;x" becomes the three chars 'x', ';', 'x'. A Split
            // on that array breaks on any one of those characters, not on the three-character
            // sequence.
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }

        /// <summary>
        /// Validates the fields on the form to distinguish where
        /// the form is valid and ready to be saved.
        /// </summary>
        public virtual bool ValidateForm()
        {
            // strMessage collects validation text; a non-empty one is shown through importManager
            // with an OK button, and Next acts on the returned IsValid.
            bool IsValid = true;
            string strMessage = "";

            if (strMessage != "")
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(strMessage, MessageBoxButtons.OK);
                }
            }

            return IsValid;
        }

        /// <summary>
        /// The Open methods share one order: construct the page, copy state and shared controls
        /// into it with SetVariables, record it in currentImportWizard, then call its Form_Load.
        /// Form_Load has to come last because the page's SetControls works on the controls
        /// SetVariables supplied.
        /// </summary>
        public void OpenSelectSourceType()
        {
            if (selectSourceTypeForm != null)
            {
                selectSourceTypeForm = null;
            }

            // The source-type page gets the three radio buttons through its constructor, since
            // SetVariables does not pass them.
            selectSourceTypeForm = new ImportWizard_SelectSourceType(
                currentModuleID,
                mdiParent,
                importWizardForm,
                radioButtonSourceType_MyInventorySewingPatterns,
                radioButtonSourceType_MyWishlistSewingPatterns,
                radioButtonSourceType_SewingPatternDataPack);

            SetVariables(selectSourceTypeForm);

            currentImportWizard = selectSourceTypeForm;
            selectSourceTypeForm.Form_Load(new Object(), new System.EventArgs());
        }

        public void OpenSelectFile()
        {
            if (selectFileForm != null)
            {
                selectFileForm = null;
            }

            // The file page likewise gets the file-name label, text box and browse button through
            // its constructor.
            selectFileForm = new ImportWizard_SelectFile(
                currentModuleID,
                mdiParent,
                importWizardForm,
                labelFileName,
                textBoxFileName,
                buttonBrowse);

            SetVariables(selectFileForm);

            currentImportWizard = selectFileForm;

            selectFileForm.Form_Load(new Object(), new System.EventArgs());
        }

        public void OpenImport()
        {
            if (importForm != null)
            {
                importForm = null;
            }

            // The new page builds its own ImportManager, but SetVariables then overwrites it with
            // this page's importManager, which may be null.
            importForm = new ImportWizard_Import(currentModuleID, currentModule);

            SetVariables(importForm);

            currentImportWizard = importForm;

            importForm.Form_Load(new Object(), new System.EventArgs());
        }

        public void OpenProblem(string message, ImportWizardForm.ImportWizardFormType formType_From, ImportWizardForm.ImportWizardFormType formType_To)
        {
            if (problemForm != null)
            {
                problemForm = null;
            }

            problemForm = new ImportWizard_Problem(currentModuleID);

            // Both texts are set before SetVariables, which leaves them alone, so the problem page
            // keeps the message.
            problemForm.message = message;
            problemForm.errorMessage = message;

            SetVariables(problemForm);

            currentImportWizard = problemForm;

            problemForm.Form_Load(new Object(), new System.EventArgs());
        }

        public void OpenCongrats()
        {
            if (congratsForm != null)
            {
                congratsForm = null;
            }

            congratsForm = new ImportWizard_Congratulations(currentModuleID, currentModule);

            // Clears Next's target on the calling page; SetVariables sets the new page's
            // formType_To to None anyway.
            this.formType_To = ImportWizardForm.ImportWizardFormType.None;

            SetVariables(congratsForm);

            currentImportWizard = congratsForm;

            congratsForm.Form_Load(new Object(), new System.EventArgs());
        }

        /// <summary>
        /// Switches on formType_From. A Problem target reopens the problem page with an empty
        /// message; any other unlisted value, None included, falls back to the file page.
        /// </summary>
        public void OpenPreviousForm()
        {
            switch (this.formType_From)
            {
                case ImportWizardForm.ImportWizardFormType.SelectSourceType:
                    OpenSelectSourceType();
                    break;

                case ImportWizardForm.ImportWizardFormType.SelectFile:
                    OpenSelectFile();
                    break;

                case ImportWizardForm.ImportWizardFormType.Import:
                    OpenImport();
                    break;

                case ImportWizardForm.ImportWizardFormType.Problem:
                    OpenProblem("", this.currentFormType, formType_To);
                    break;

                case ImportWizardForm.ImportWizardFormType.Congratulations:
                    OpenCongrats();
                    break;

                default:
                    OpenSelectFile();
                    break;
            }
        }

        /// <summary>
        /// Only SelectFile and Problem are handled. Since SetVariables sets formType_To to None, a
        /// page whose formType_To is never changed also goes to the file page.
        /// </summary>
        public void OpenNextForm()
        {
            switch (formType_To)
            {
                case ImportWizardForm.ImportWizardFormType.SelectFile:
                    OpenSelectFile();
                    break;

                case ImportWizardForm.ImportWizardFormType.Problem:
                    OpenProblem("", this.currentFormType, formType_To);
                    break;

                default:
                    OpenSelectFile();
                    break;
            }
        }

        /// <summary>
        /// Copies navigation and import state plus the shared control references into the new page.
        /// formType_From becomes this page's type, so the new page's Back returns here, and
        /// formType_To is reset to None.
        /// </summary>
        public void SetVariables(IImportWizard currentWizard)
        {
            if (currentWizard != null)
            {
                currentWizard.mdiParent = mdiParent;
                currentWizard.formType_From = this.currentFormType;
                currentWizard.formType_To = ImportWizardForm.ImportWizardFormType.None;
                currentWizard.sourceType = this.sourceType;
                currentWizard.fileType = this.fileType;
                currentWizard.filePath = this.filePath;
                currentWizard.fileNamesList = fileNamesList;
                currentWizard.infoArray = this.infoArray;
                currentWizard.panelDetails = this.panelDetails;
                currentWizard.buttonBack = this.buttonBack;
                currentWizard.buttonNext = this.buttonNext;
                currentWizard.labelCurrentProcess = this.labelCurrentProcess;
                currentWizard.labelDescription = this.labelDescription;
                currentWizard.progressBar = this.progressBar;
                currentWizard.panelLine1 = this.panelLine1;
                currentWizard.panelLine5 = this.panelLine5;

                // Also points the host form's own wizard object at the new page, so
                // importWizardForm.importWizard.currentImportWizard names the new page as well.
                if ((importWizardForm != null) && (importWizardForm.importWizard != null))
                {
                    importWizardForm.importWizard.currentImportWizard = currentWizard;
                }

                currentWizard.importWizardForm = importWizardForm;
                currentWizard.importManager = importManager;
            }
        }

        #region ProgressBar
        /// <summary>
        /// Sets the range before Value so the Value assignment falls inside it; the status label
        /// shrinks to 376 by 16 while the bar is shown.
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

        /// <summary>
        /// ProgressBar throws for a Value outside Minimum to Maximum, so such input is replaced by
        /// Minimum; with a range of 0 to 100, 150 shows as 0.
        /// </summary>
        public void UpdateProgressBar(string text, int percentDone)
        {
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = text;
            }

            if (progressBar != null)
            {
                if ((percentDone >= progressBar.Minimum) && (percentDone <= progressBar.Maximum))
                {
                    progressBar.Value = percentDone;
                }
                else
                {
                    progressBar.Value = progressBar.Minimum;
                }
            }

            // DoEvents handles pending window messages, so the bar and label repaint even while a
            // long synchronous caller holds the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Resets range, step and value to 0, hides the bar and restores the status label to 376 by
        /// 104.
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
        #endregion // ProgressBar
        #endregion // Methods

        #region Actions
        /// <summary>
        /// Runs an import with the UI locked. It shows waiting texts, disables Back and Next and
        /// shows the bar, then calls ImportManager.Import. Afterwards Back stays disabled and Next
        /// becomes Finish. It returns false without importing when importManager is null; on
        /// failure it copies importManager.errorMessage.
        /// </summary>
        public bool Process()
        {
            bool OK = false;

            if (labelDescription != null)
            {
                labelDescription.Text = "Please wait while the favorites are being imported.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Importing favorites ...";
            }

            // Repaints the host form so the new texts appear before the blocking import call.
            this.Refresh();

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

            this.Refresh();

            if (importManager != null)
            {
                OK = importManager.Import(filePath, fileType, sourceType);
            }

            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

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

            if (OK == true)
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
                    this.errorMessage = importManager.errorMessage;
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

            this.Refresh();

            return OK;
        }

        /// <summary>
        /// Repaints the whole host form; does nothing before importWizardForm is set.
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


        /// <summary>
        /// Returns false without calling ImportManager when filePath is null or empty or
        /// importManager is null. Otherwise the progress bar spans 0 to 100 in steps of 1 around
        /// the call. An exception from Import propagates and skips TerminateProgressBar.
        /// </summary>
        public bool Import(
            ImportManager.SourceType sourceType,
            ImportManager.FileType fileType,
            string filePath)
        {
            bool OK = false;

            if (string.IsNullOrEmpty(filePath) == false)
            {
                if (importManager != null)
                {
                    InitializeProgressBar("Importing  ...", 0, 100, 1);

                    OK = importManager.Import(filePath, fileType, sourceType);

                    TerminateProgressBar();
                }
            }

            return OK;
        }

        /// <summary>
        /// Maps the wizard's SourceType to ImportManager's by name; an unlisted value yields
        /// ImportManager.SourceType.None.
        /// </summary>
        private ImportManager.SourceType convertSourceType(IImportWizard.SourceType sourceType)
        {
            var newSourceType = ImportManager.SourceType.None;

            switch (sourceType)
            {
                case SourceType.MyInventorySewingPatterns:
                    newSourceType = ImportManager.SourceType.MyInventorySewingPatterns;
                    break;

                case SourceType.MyWishListSewingPatterns:
                    newSourceType = ImportManager.SourceType.MyWishListSewingPatterns;
                    break;

                case SourceType.SewingPatternDataPack:
                    newSourceType = ImportManager.SourceType.SewingPatternDataPack;
                    break;

                default:
                    break;
            }

            return newSourceType;
        }

        /// <summary>
        /// Maps each FileType to ImportManager's value of the same name; anything else stays None.
        /// </summary>
        private ImportManager.FileType convertFileType(IImportWizard.FileType fileType)
        {
            var newFileType = ImportManager.FileType.None;

            switch (fileType)
            {
                case FileType.None:
                    newFileType = ImportManager.FileType.None;
                    break;

                case FileType.CSV:
                    newFileType = ImportManager.FileType.CSV;
                    break;

                case FileType.TXT:
                    newFileType = ImportManager.FileType.TXT;
                    break;

                case FileType.Encrypted:
                    newFileType = ImportManager.FileType.Encrypted;
                    break;

                default:
                    break;
            }

            return newFileType;
        }

        #endregion // Actions
    }
}
