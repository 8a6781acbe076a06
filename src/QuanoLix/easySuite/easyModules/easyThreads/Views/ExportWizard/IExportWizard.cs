/*
 * Base class for the export wizard's pages, holding their shared state and the logic that moves
 * the host form between pages. OpenSelectFile, OpenCongratulations and OpenProblem each build a
 * new page object. SetVariables then copies the host form, common controls, export manager and
 * fileName into it and makes it the form's exportWizard, and its Form_Load is called directly.
 * Pages override the virtual hooks for controls, loading, layout, buttons, variables and
 * validation, and the base versions supply the defaults.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ExportWizard
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ExportController;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

    public class IExportWizard
    {
        private const string MODULENAME = "IExportWizard.cs";

        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;

        /// <summary>
        /// Each page gets its own logger; Form_Load and Form_Resize report caught exceptions
        /// through it instead of rethrowing them.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Every constructor builds one, but SetVariables replaces the new page's manager with the
        /// opening page's manager, so pages opened through the Open methods share a single one.
        /// </summary>
        public ExportManager exportManager;

        public ExportWizardForm exportWizardForm;
        public IExportWizard currentExportWizard;
        public OpenChartsManager openChartsManager;
        public easyModule currentModule;
        public System.Windows.Forms.Form mdiParent;
        /// <summary>
        /// The chosen export path and name. Browse or the file text box sets it, and SetVariables
        /// carries it to each new page.
        /// </summary>
        public string fileName;

        /// <summary>
        /// Identifies which page this object is. It stays None (0) until InitializeVariables runs
        /// in Form_Load.
        /// </summary>
        public ExportWizardFormType currentFormType;

        public ExportWizard_SelectFile selectFileForm;
        public ExportWizard_Congratulations congratulationsForm;
        public ExportWizard_Problem problemForm;

        /// <summary>
        /// Character-array forms of the delimiter strings below, filled by SetDelimiters.
        /// </summary>
        public char[] charCommaDelimiter;
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;

        public string[] infoArray;
        public System.Drawing.Point currentLocation = new System.Drawing.Point(0, 0);
        public string filePath = "";
        public string selectedChartName = "";
        public bool isCancelling = false;
        public string message = "";
        public int errorCode = 0;
        public string errorMessage = "";

        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";

        /// <summary>
        /// This page's own links to its neighbours, read by buttonBack_Click, OpenPreviousForm and
        /// OpenNextForm. SetVariables sets the host form's formType_From and formType_To, not these
        /// fields.
        /// </summary>
        public ExportWizardFormType formType_From = ExportWizardFormType.None;
        public ExportWizardFormType formType_To = ExportWizardFormType.None;

        public int neverActivated = 999999;

        public string commaDelimiter = ",";
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";

        public int currentModuleID = 0;

        /// <summary>
        /// Spacing in pixels that Form_Resize leaves between controls and from the panel edges.
        /// </summary>
        public int heightMargin = 10;
        public int widthMargin = 10;

        /// <summary>
        /// References to controls on the host form. InitializeCommonControls, SetVariables or a
        /// page constructor fills them; until then they are null, which is why every use is
        /// null-checked.
        /// </summary>
        public PictureBox pictureBoxTop;
        public Panel panelLeftSide;
        public Panel panelDetails;
        public Label labelTitle;
        public Panel panelLine1;
        public Label labelDescription;
        public Label labelCurrentProcess;
        public Panel panelLine5;
        public Button buttonBack;
        public Button buttonNext;

        public Label labelFileName;
        public TextBox textBoxFileName;
        public Button buttonBrowse;
        public ProgressBar progressBar;

        public Label labelD7;
        public LinkLabel linkLabelD7;
        public Panel panelD7Line;

        public System.ComponentModel.Container components = null;

        /// <summary>
        /// Field initializers run before any constructor body, so the delimiter strings already
        /// hold their values when SetDelimiters runs at the start of every constructor.
        /// </summary>
        public IExportWizard()
        {
            SetDelimiters();
            exportManager = new ExportManager(progressBar, labelCurrentProcess);
        }

        public IExportWizard(easyModule currentmodule)
        {
            SetDelimiters();
            currentModule = currentmodule;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, currentModule);
        }

        public IExportWizard(int moduleid)
        {
            SetDelimiters();
            currentModuleID = moduleid;
            exportManager = new ExportManager(progressBar, labelCurrentProcess);
        }

        public IExportWizard(int moduleid, easyModule currentmodule)
        {
            SetDelimiters();
            currentModuleID = moduleid;
            currentModule = currentmodule;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, currentModule);
        }

        public IExportWizard(OpenChartsManager openchartsmanager, int moduleid, Point location)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager);
        }

        public IExportWizard(OpenChartsManager openchartsmanager, int moduleid, Point location, easyModule currentmodule)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            currentModule = currentmodule;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager);
        }


        public IExportWizard(OpenChartsManager openchartsmanager, int moduleid, Form mdiparent)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager, currentModule);
        }


        public IExportWizard(OpenChartsManager openchartsmanager, int moduleid, Form mdiparent, easyModule currentmodule)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager, currentModule);
        }


        #region Initialize Functions

        /// <summary>
        /// Takes the shared controls from the host form. A null argument leaves the existing
        /// reference in place rather than clearing it.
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


        /// <summary>
        /// Empty hooks for pages to override. Within this class only the parameterless SetControls
        /// is called, from buttonNext_Click.
        /// </summary>
        public virtual void SetControls() { }

        public virtual void SetControls(ExportWizardForm exportwizardform) { }

        public virtual void SetControls(Label labelfilename, TextBox textboxfilename, Button buttonbrowse) { }

        public virtual void SetControls(RadioButton radioButtonFileType_CSV, RadioButton radioButtonFileType_TabDelimited, Label labelCurrentProcess, ProgressBar progressBar) { }

        public virtual void HideControls() { }

        /// <summary>
        /// Default load: records the page type, then clears and hides the progress label until a
        /// page shows it. Exceptions are logged, not rethrown.
        /// </summary>
        public virtual void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                InitializeVariables();

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "";
                    labelCurrentProcess.Visible = false;
                }
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "IForm_Load()", ex.Message, ex.StackTrace, ex);
            }
        }


        /// <summary>
        /// Default layout for pages without file controls. The progress label starts one margin
        /// below panelLine1 and spans the details panel less one margin on each side, for example
        /// 380 wide in a 400-wide panel with margins of 10.
        /// </summary>
        public virtual void Form_Resize(object sender, System.EventArgs e)
        {
            try
            {
                int widthMaximum;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;

                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        widthMaximum = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(widthMaximum, 0);
                        labelCurrentProcess.Width = widthMaximum;
                    }
                }
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "IForm_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }


        public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }


        /// <summary>
        /// Back does nothing while formType_From is None, which marks the first page.
        /// </summary>
        public virtual void buttonBack_Click(object sender, System.EventArgs e)
        {
            //If this is the first page, there is no back
            if (formType_From == ExportWizardFormType.None)
            {
                //there is no back button
            }
            else
            {
                OpenPreviousForm();
            }
        }


        /// <summary>
        /// Moves on only after ValidateForm succeeds; otherwise SetControls redraws this page.
        /// </summary>
        public virtual void buttonNext_Click(object sender, System.EventArgs e)
        {
            bool validateResult = ValidateForm();

            if (validateResult == true)
            {
                OpenNextForm();
            }
            else
            {
                SetControls();
            }
        }


        /// <summary>
        /// Asks the export manager for a suggested name and opens a save dialog offering CSV,
        /// tab-delimited text or any file. fileName is cleared first, so with no export manager the
        /// text box is emptied; otherwise it shows what OpenSaveFileDialog returned.
        /// </summary>
        public virtual void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            string fileTitle = "Export As";
            string fileFilter = "Comma Separated Values (*.csv)|*.csv|Tab Delimited (*.txt)|*.txt|All files (*.*)|*.*";
            string suggestedFileName = "";

            if (exportManager != null)
            {
                suggestedFileName = exportManager.GetSuggestedFileName();
            }

            fileName = "";

            if (exportManager != null)
            {
                fileName = exportManager.OpenSaveFileDialog(fileTitle, fileFilter, suggestedFileName);
            }

            if (textBoxFileName != null)
            {
                textBoxFileName.Text = fileName;
            }
        }


        public virtual void InitializeVariables() { }


        public virtual void SetFormFieldValues() { }


        /// <summary>
        /// Turns each delimiter string into its characters, for example "x;x" into 'x', ';', 'x'. A
        /// null string leaves its array unchanged.
        /// </summary>
        public void SetDelimiters()
        {
            if (commaDelimiter != null)
            {
                charCommaDelimiter = commaDelimiter.ToCharArray();
            }

            if (dashDelimiter != null)
            {
                charDashDelimiter = dashDelimiter.ToCharArray();
            }

            if (specialDelimiter != null)
            {
                charSpecialDelimiter = specialDelimiter.ToCharArray();
            }

            if (slashDelimiter != null)
            {
                charSlashDelimiter = slashDelimiter.ToCharArray();
            }
        }


        /// <summary>
        /// Hands this page's state to the page being opened: the host form, shared buttons, labels,
        /// text box and progress bar, plus fileName, filePath, infoArray, the export manager and
        /// the module. When a host form is set, it is pointed at the new page, records this page's
        /// type as formType_From, and has formType_To reset to None. Fields not copied keep the new
        /// page's own values, so the message that OpenProblem sets before this call survives.
        /// </summary>
        public void SetVariables(IExportWizard currentWizard)
        {
            if (currentWizard != null)
            {
                currentWizard.mdiParent = mdiParent;
                currentWizard.filePath = filePath;
                currentWizard.fileName = fileName;
                currentWizard.infoArray = infoArray;
                currentWizard.buttonBack = buttonBack;
                currentWizard.buttonNext = buttonNext;
                currentWizard.labelCurrentProcess = labelCurrentProcess;
                currentWizard.labelDescription = labelDescription;
                currentWizard.progressBar = progressBar;
                currentWizard.panelLine5 = panelLine5;
                currentWizard.buttonBrowse = buttonBrowse;
                currentWizard.textBoxFileName = textBoxFileName;

                if (exportWizardForm != null)
                {
                    exportWizardForm.exportWizard = currentWizard;
                    exportWizardForm.formType_From = currentFormType;
                    exportWizardForm.formType_To = ExportWizardFormType.None;
                }

                currentWizard.exportManager = exportManager;
                currentWizard.exportWizardForm = exportWizardForm;
                currentWizard.currentExportWizard = currentWizard;
                currentWizard.currentModule = currentModule;
            }
        }


        /// <summary>
        /// The base page has no fields to check, so message stays empty and the method always
        /// returns true. Overrides fill message to have it shown and then return false.
        /// </summary>
        public virtual bool ValidateForm()
        {
            bool result = true;
            string message = "";

            if (message != "")
            {
                if (exportManager != null)
                {
                    exportManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return result;
        }


        #region Form Functions

        /// <summary>
        /// Replaces any previous SelectFile page with a new one, passes it the shared state, and
        /// makes it current here and on the host form. Its Form_Load is called directly, with a new
        /// object and empty EventArgs, because no form event raises it.
        /// </summary>
        public void OpenSelectFile()
        {
            if (selectFileForm != null)
            {
                selectFileForm = null;
            }

            selectFileForm = new ExportWizard_SelectFile(openChartsManager, currentModuleID);

            SetVariables(selectFileForm);
            currentExportWizard = selectFileForm;
            selectFileForm.Form_Load(new object(), new System.EventArgs());
        }


        /// <summary>
        /// Follows the same steps as OpenSelectFile for the success page; this page's
        /// currentFormType becomes the form's formType_From.
        /// </summary>
        public void OpenCongratulations()
        {

            if (congratulationsForm != null)
            {
                congratulationsForm = null;
            }

            congratulationsForm = new ExportWizard_Congratulations(openChartsManager, currentModuleID);

            SetVariables(congratulationsForm);
            currentExportWizard = congratulationsForm;
            congratulationsForm.Form_Load(new object(), new System.EventArgs());
        }


        /// <summary>
        /// Stores the text on the new page's message field before SetVariables runs, since that
        /// call does not copy this field.
        /// </summary>
        public void OpenProblem(string message, ExportWizardFormType formtype_from, ExportWizardFormType formtype_to)
        {
            if (problemForm != null)
            {
                problemForm = null;
            }

            problemForm = new ExportWizard_Problem(openChartsManager, currentModuleID);
            problemForm.message = message;

            SetVariables(problemForm);
            currentExportWizard = problemForm;
            problemForm.Form_Load(new object(), new System.EventArgs());
        }


        /// <summary>
        /// Chooses the page by formType_From. None and any unlisted value fall through to
        /// SelectFile, and a Problem page opened here gets an empty message.
        /// </summary>
        public void OpenPreviousForm()
        {
            switch (formType_From)
            {
                case ExportWizardFormType.SelectFile:
                    OpenSelectFile();
                    break;
                case ExportWizardFormType.Congratulations:
                    OpenCongratulations();
                    break;
                case ExportWizardFormType.Problem:
                    OpenProblem("", currentFormType, formType_To);
                    break;
                default:
                    OpenSelectFile();
                    break;
            }
        }


        /// <summary>
        /// Makes the same choice as OpenPreviousForm but by formType_To, and also defaults to
        /// SelectFile.
        /// </summary>
        public void OpenNextForm()
        {
            switch (formType_To)
            {
                case ExportWizardFormType.SelectFile:
                    OpenSelectFile();
                    break;
                case ExportWizardFormType.Congratulations:
                    OpenCongratulations();
                    break;
                case ExportWizardFormType.Problem:
                    OpenProblem("", currentFormType, formType_To);
                    break;
                default:
                    OpenSelectFile();
                    break;
            }
        }

        #endregion Form Functions


        #region Support Functions

        /// <summary>
        /// Returns an empty string when there is no export manager, and SetControls puts that into
        /// its sentence as it is.
        /// </summary>
        public string GetProgramName()
        {
            string programName = "";

            if (exportManager != null)
            {
                programName = exportManager.GetProgramName();
            }

            return programName;
        }


        /// <summary>
        /// None is 0, the value an unset field of this type holds.
        /// </summary>
        public enum ExportWizardFormType
        {
            None = 0,
            SelectFile = 1,
            Problem = 2,
            Congratulations = 3
        };

        #endregion Support Functions


        #region UI Support Functions

        /// <summary>
        /// Repaints the whole host form if one is set; nothing happens otherwise.
        /// </summary>
        public void Refresh()
        {
            if (exportWizardForm != null)
            {
                exportWizardForm.Refresh();
            }
        }


        /// <summary>
        /// Repaints only the host form's details panel, and does nothing when the form or the panel
        /// is missing.
        /// </summary>
        public void RefreshPanelDetails()
        {
            if (exportWizardForm != null)
            {
                if (exportWizardForm.panelDetails != null)
                {
                    exportWizardForm.panelDetails.Refresh();
                }
            }
        }

        #endregion UI Support Functions
    }
}
