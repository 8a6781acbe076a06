/*
 * Runs a multi-step import wizard in a window that has a fixed banner on the left and a details
 * panel whose controls every step shares. Form_Load first checks administrator rights. It then
 * builds an ImportManager around the progress bar and status label, creates the source-type step,
 * hands it the shared controls through SetVariables and only then calls the step's own Form_Load.
 * After that, Back, Next, Browse and the format checkboxes are forwarded to importWizard or to its
 * currentImportWizard, and SetMode switches the wait cursor and button states around each step
 * change. Form_Resize and panelDetails_Resize lay out the shared controls from the margin fields,
 * and SetEmbroideryDesignFormat keeps the step's array of chosen formats.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

#endregion

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
    /// <summary>
    /// Wizard window whose steps run through an IImportWizard. The form owns the shared controls
    /// and forwards button, radio and checkbox events to the active step
    /// (importWizard.currentImportWizard). Every step control starts hidden, and each step shows
    /// the ones it needs.
    /// </summary>
    public class ImportWizardForm : Form
    {
        #region Constants
        /// <summary>
        /// Passed to errorLogger as the source name by every catch block in this form, so logged
        /// errors can be traced back here.
        /// </summary>
        private const String MODULENAME = "ImportWizardForm.cs";

        /// <summary>
        /// Index constants for entries of infoArray. This form reads no entry itself and only hands
        /// infoArray to the step in SetVariables.
        /// </summary>
        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;
        #endregion

        #region Enumerators
        /// <summary>
        /// Identifies a wizard step. buttonBack_Click compares formType_From with None, and
        /// buttonNext_Click tests the active step's currentFormType for Congratulations and
        /// Problem.
        /// </summary>
        public enum ImportWizardFormType
        {
            None,
            SelectSourceType,
            SelectFolder,
            SelectFile,
            SelectEmbroideryFormats,
            Import,
            Problem,
            Congratulations,
        }
        #endregion

        #region Variables
        /// <summary>
        /// Used by every try/catch in this form. Exceptions are logged and not rethrown, so a
        /// handler that fails returns normally with layout or setup only partly done.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Created in Form_Load only after the privilege check passes and stays null otherwise.
        /// SetVariables hands this same instance to the step it configures.
        /// </summary>
        public ImportManager importManager;
        /// <summary>
        /// Handlers test this for null because checkbox, radio and resize events can fire before
        /// Form_Load assigns it, or after a failed privilege check leaves it unset.
        /// </summary>
        public IImportWizard importWizard = null;
        public Point currentLocation = new Point(0, 0);
        public easyModule currentModule = null;
        public Form mdiParent = null;
        /// <summary>
        /// These values are copied into a step by SetVariables. Within this form, filePath,
        /// fileNamesList and infoArray are never written after their initial values.
        /// </summary>
        public string filePath = "";
        public string[] fileNamesList = null;
        /// <summary>
        /// Written by the two source radio handlers and by SetSourceType. buttonNext_Click saves it
        /// and restores it around its first SetMode call.
        /// </summary>
        public ImportManager.SourceType sourceType;
        public string selectedList = "";
        public bool isCancelling = false;

        public string message = "";
        public int errorCode = 0;
        public string errorMessage = "";

        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";

        public ImportWizardFormType currentFormType;
        public ImportWizardFormType formType_From = ImportWizardFormType.None;
        public ImportWizardFormType formType_To = ImportWizardFormType.None;
        public ImportWizard_SelectSourceType selectSourceTypeForm = null;
        public ImportWizard_SelectFile selectFileForm = null;
        public ImportWizard_Problem problemForm = null;

        public ImportManager.FileType fileType;
        /// <summary>
        /// Built by SetDelimiters from the matching string fields declared below, one character per
        /// array element.
        /// </summary>
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;

        public string[] infoArray;

        public int neverActivated = 999999;

        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";

        public int currentModuleID = 0;

        /// <summary>
        /// Pixel gaps that Form_Resize and panelDetails_Resize apply around the panels, buttons,
        /// lines and progress bar.
        /// </summary>
        public int heightMargin = 10;
        public int widthMargin = 10;

        //Controls
        public DataTable designsDataTable = null;
        /// <summary>
        /// Both tables are only passed to the ImportManager built in Form_Load. They stay null
        /// unless the five-argument constructor supplied them.
        /// </summary>
        public DataTable moduleItemCategoryItemDataTable = null;
        /// <summary>
        /// Banner image fixed in the top-left corner. Neither resize handler moves or resizes it.
        /// </summary>
        private PictureBox pictureBoxTop;
        public Panel panelLeftSide = null;
        public Panel panelDetails = null;
        public Label labelTitle = null;
        public Panel panelLine1 = null;
        public Label labelDescription = null;
        /// <summary>
        /// Serves as the ImportManager's status label. Form_Load clears and hides it, and
        /// panelDetails_Resize places the design image one margin below it.
        /// </summary>
        public Label labelCurrentProcess;
        public Panel panelLine5 = null;

        /// <summary>
        /// Both resize handlers pin these to the bottom of panelDetails, and SetMode enables or
        /// disables them together.
        /// </summary>
        public Button buttonBack = null;
        public Button buttonNext = null;

        /// <summary>
        /// Dispose releases this only when it is non-null. InitializeComponent in this class never
        /// assigns it.
        /// </summary>
        public System.ComponentModel.Container components = null;

        /// <summary>
        /// Both radios sit in panelDetails, so WinForms keeps at most one of them checked. Their
        /// CheckedChanged handlers keep sourceType matching the checked one.
        /// </summary>
        public RadioButton radioButtonSourceType_FromFolder = null;
        public RadioButton radioButtonSourceType_FromFile = null;

        /// <summary>
        /// Each checkbox's CheckedChanged is forwarded to the handler of the same name on
        /// importWizard. SetVariables does not hand these controls to the step.
        /// </summary>
        public CheckBox checkBoxEmbroideryDesignFormat_JEF = null;
        public CheckBox checkBoxEmbroideryDesignFormat_PCS = null;
        public CheckBox checkBoxEmbroideryDesignFormat_PES = null;
        public CheckBox checkBoxEmbroideryDesignFormat_SEW = null;
        public CheckBox checkBoxEmbroideryDesignFormat_XXX = null;
        public CheckBox checkBoxEmbroideryDesignFormat_DST = null;
        public CheckBox checkBoxEmbroideryDesignFormat_SelectAll = null;

        /// <summary>
        /// The file pair and the folder pair are placed at the same coordinates and both start
        /// hidden. SetVariables hands both pairs and the Browse button to the step.
        /// </summary>
        public Label labelFileName = null;
        public TextBox textBoxFileName = null;

        public Label labelFolderName = null;
        public TextBox textBoxFolderName = null;
        public Button buttonBrowse = null;

        /// <summary>
        /// Given to the ImportManager for progress reporting and to the step through SetVariables.
        /// panelDetails_Resize keeps it one margin above the Next button.
        /// </summary>
        public ProgressBar progressBar = null;
        public PictureBox pictureBoxDesignImage = null;
        #endregion

        #region Default Constructor
        /// <summary>
        /// This constructor skips SetDelimiters, so charDashDelimiter, charSpecialDelimiter and
        /// charSlashDelimiter stay null when the form is built this way.
        /// </summary>
        public ImportWizardForm(easyModule currentmodule)
        {
            InitializeComponent();
            currentModule = currentmodule;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Controls are created before the delimiters are built. moduleid is later passed both to
        /// the ImportManager and to the first step in Form_Load.
        /// </summary>
        public ImportWizardForm(int moduleid, easyModule currentmodule)
        {
            InitializeComponent();

            SetDelimiters();

            currentModuleID = moduleid;
            currentModule = currentmodule;
        }
        /// <summary>
        /// mdiParent stays null with this constructor, so Form_Load neither calls SetLocation nor
        /// shrinks the form, and the given location is kept.
        /// </summary>
        public ImportWizardForm(int moduleid, Point location, easyModule currentmodule)
        {
            InitializeComponent();

            SetDelimiters();

            currentModuleID = moduleid;

            // Manual is required for the given Location to be honoured; otherwise the CenterParent
            // start position set in InitializeComponent wins.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = location;

            currentModule = currentmodule;
        }
        /// <summary>
        /// With a parent set, Form_Load centres the form in the parent's client area and halves it
        /// when it does not fit.
        /// </summary>
        public ImportWizardForm(int moduleid, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            SetDelimiters();

            currentModuleID = moduleid;

            mdiParent = mdiparent;

            currentModule = currentmodule;
        }
        /// <summary>
        /// The only constructor that supplies the two DataTables Form_Load passes to the
        /// ImportManager; the others leave them null.
        /// </summary>
        public ImportWizardForm(int moduleid, Form mdiparent, easyModule currentmodule, DataTable designsdatatable, DataTable moduleitemcategoryitemdatatable)
        {
            InitializeComponent();

            SetDelimiters();

            currentModuleID = moduleid;

            mdiParent = mdiparent;

            currentModule = currentmodule;

            designsDataTable = designsdatatable;
            moduleItemCategoryItemDataTable = moduleitemcategoryitemdatatable;
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Standard disposal pattern: the components container is released only on explicit
        /// disposal, and then the base form disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Every step-specific control is created hidden and added to panelDetails, so each step
        /// only toggles visibility. The coordinates set here are overwritten by the resize handlers
        /// once the form is laid out.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportWizardForm));
            this.pictureBoxTop = new System.Windows.Forms.PictureBox();
            this.panelLeftSide = new System.Windows.Forms.Panel();
            this.panelDetails = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelLine1 = new System.Windows.Forms.Panel();
            this.labelCurrentProcess = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelFolderName = new System.Windows.Forms.Label();
            this.textBoxFolderName = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.radioButtonSourceType_FromFolder = new System.Windows.Forms.RadioButton();
            this.radioButtonSourceType_FromFile = new System.Windows.Forms.RadioButton();
            this.checkBoxEmbroideryDesignFormat_JEF = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_PCS = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_PES = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_SEW = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_XXX = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_DST = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbroideryDesignFormat_SelectAll = new System.Windows.Forms.CheckBox();
            this.panelLine5 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            this.panelDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxTop
            // 
            this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
            this.pictureBoxTop.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxTop.Name = "pictureBoxTop";
            this.pictureBoxTop.Size = new System.Drawing.Size(144, 88);
            this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTop.TabIndex = 18;
            this.pictureBoxTop.TabStop = false;
            // 
            // panelLeftSide
            // 
            this.panelLeftSide.BackColor = System.Drawing.Color.White;
            this.panelLeftSide.Location = new System.Drawing.Point(0, 88);
            this.panelLeftSide.Name = "panelLeftSide";
            this.panelLeftSide.Size = new System.Drawing.Size(144, 264);
            this.panelLeftSide.TabIndex = 1;
            // 
            // panelDetails
            // 
            this.panelDetails.BackColor = System.Drawing.SystemColors.Control;
            this.panelDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDetails.Controls.Add(this.labelTitle);
            this.panelDetails.Controls.Add(this.labelDescription);
            this.panelDetails.Controls.Add(this.panelLine1);
            this.panelDetails.Controls.Add(this.labelCurrentProcess);
            this.panelDetails.Controls.Add(this.progressBar);
            this.panelDetails.Controls.Add(this.pictureBoxDesignImage);
            this.panelDetails.Controls.Add(this.buttonBack);
            this.panelDetails.Controls.Add(this.buttonNext);
            this.panelDetails.Controls.Add(this.labelFileName);
            this.panelDetails.Controls.Add(this.textBoxFileName);
            this.panelDetails.Controls.Add(this.labelFolderName);
            this.panelDetails.Controls.Add(this.textBoxFolderName);
            this.panelDetails.Controls.Add(this.buttonBrowse);
            this.panelDetails.Controls.Add(this.radioButtonSourceType_FromFolder);
            this.panelDetails.Controls.Add(this.radioButtonSourceType_FromFile);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_JEF);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_PCS);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_PES);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_SEW);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_XXX);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_DST);
            this.panelDetails.Controls.Add(this.checkBoxEmbroideryDesignFormat_SelectAll);
            this.panelDetails.Controls.Add(this.panelLine5);
            this.panelDetails.Location = new System.Drawing.Point(144, 0);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size(637, 352);
            this.panelDetails.TabIndex = 2;
            this.panelDetails.Resize += new System.EventHandler(this.panelDetails_Resize);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(13, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(174, 29);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Import Wizard";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(13, 47);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(239, 20);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "Click the Next button to proceed.";
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine1.Enabled = false;
            this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine1.Location = new System.Drawing.Point(13, 94);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(601, 5);
            this.panelLine1.TabIndex = 5;
            // 
            // labelCurrentProcess
            // 
            this.labelCurrentProcess.AutoSize = true;
            this.labelCurrentProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentProcess.Location = new System.Drawing.Point(13, 105);
            this.labelCurrentProcess.Name = "labelCurrentProcess";
            this.labelCurrentProcess.Size = new System.Drawing.Size(140, 22);
            this.labelCurrentProcess.TabIndex = 45;
            this.labelCurrentProcess.Text = "Current Process";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(13, 164);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(601, 33);
            this.progressBar.TabIndex = 46;
            this.progressBar.Visible = false;
            // 
            // pictureBoxDesignImage
            // 
            this.pictureBoxDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxDesignImage.Location = new System.Drawing.Point(13, 12);
            this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
            this.pictureBoxDesignImage.Size = new System.Drawing.Size(281, 210);
            this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxDesignImage.TabIndex = 6;
            this.pictureBoxDesignImage.TabStop = false;
            this.pictureBoxDesignImage.Visible = false;
            // 
            // buttonBack
            // 
            this.buttonBack.AutoSize = true;
            this.buttonBack.Location = new System.Drawing.Point(358, 304);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(124, 44);
            this.buttonBack.TabIndex = 43;
            this.buttonBack.Text = "<< &Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.AutoSize = true;
            this.buttonNext.Location = new System.Drawing.Point(486, 304);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(120, 44);
            this.buttonNext.TabIndex = 44;
            this.buttonNext.Text = "&Next >>";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(13, 167);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(84, 20);
            this.labelFileName.TabIndex = 53;
            this.labelFileName.Text = "File Name:";
            this.labelFileName.Visible = false;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(114, 164);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(364, 26);
            this.textBoxFileName.TabIndex = 51;
            this.textBoxFileName.Visible = false;
            // 
            // labelFolderName
            // 
            this.labelFolderName.AutoSize = true;
            this.labelFolderName.Location = new System.Drawing.Point(13, 167);
            this.labelFolderName.Name = "labelFolderName";
            this.labelFolderName.Size = new System.Drawing.Size(104, 20);
            this.labelFolderName.TabIndex = 53;
            this.labelFolderName.Text = "Folder Name:";
            this.labelFolderName.Visible = false;
            // 
            // textBoxFolderName
            // 
            this.textBoxFolderName.Location = new System.Drawing.Point(114, 164);
            this.textBoxFolderName.Name = "textBoxFolderName";
            this.textBoxFolderName.Size = new System.Drawing.Size(364, 26);
            this.textBoxFolderName.TabIndex = 51;
            this.textBoxFolderName.Visible = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.AutoSize = true;
            this.buttonBrowse.Location = new System.Drawing.Point(494, 161);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(141, 44);
            this.buttonBrowse.TabIndex = 52;
            this.buttonBrowse.Text = "Browse ...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Visible = false;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // radioButtonSourceType_FromFolder
            // 
            this.radioButtonSourceType_FromFolder.AutoSize = true;
            this.radioButtonSourceType_FromFolder.Location = new System.Drawing.Point(114, 202);
            this.radioButtonSourceType_FromFolder.Name = "radioButtonSourceType_FromFolder";
            this.radioButtonSourceType_FromFolder.Size = new System.Drawing.Size(120, 24);
            this.radioButtonSourceType_FromFolder.TabIndex = 3;
            this.radioButtonSourceType_FromFolder.TabStop = true;
            this.radioButtonSourceType_FromFolder.Text = "From Folder";
            this.radioButtonSourceType_FromFolder.Visible = false;
            this.radioButtonSourceType_FromFolder.CheckedChanged += new System.EventHandler(this.radioButtonSourceType_FromFolder_CheckedChanged);
            // 
            // radioButtonSourceType_FromFile
            // 
            this.radioButtonSourceType_FromFile.AutoSize = true;
            this.radioButtonSourceType_FromFile.Location = new System.Drawing.Point(114, 132);
            this.radioButtonSourceType_FromFile.Name = "radioButtonSourceType_FromFile";
            this.radioButtonSourceType_FromFile.Size = new System.Drawing.Size(100, 24);
            this.radioButtonSourceType_FromFile.TabIndex = 1;
            this.radioButtonSourceType_FromFile.TabStop = true;
            this.radioButtonSourceType_FromFile.Text = "From File";
            this.radioButtonSourceType_FromFile.Visible = false;
            this.radioButtonSourceType_FromFile.CheckedChanged += new System.EventHandler(this.radioButtonSourceType_FromFile_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_JEF
            // 
            this.checkBoxEmbroideryDesignFormat_JEF.AutoSize = true;
            this.checkBoxEmbroideryDesignFormat_JEF.Location = new System.Drawing.Point(114, 132);
            this.checkBoxEmbroideryDesignFormat_JEF.Name = "checkBoxEmbroideryDesignFormat_JEF";
            this.checkBoxEmbroideryDesignFormat_JEF.Size = new System.Drawing.Size(64, 24);
            this.checkBoxEmbroideryDesignFormat_JEF.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_JEF.Text = "JEF";
            this.checkBoxEmbroideryDesignFormat_JEF.Visible = false;
            this.checkBoxEmbroideryDesignFormat_JEF.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_JEF_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_PCS
            // 
            this.checkBoxEmbroideryDesignFormat_PCS.AutoSize = true;
            this.checkBoxEmbroideryDesignFormat_PCS.Location = new System.Drawing.Point(114, 205);
            this.checkBoxEmbroideryDesignFormat_PCS.Name = "checkBoxEmbroideryDesignFormat_PCS";
            this.checkBoxEmbroideryDesignFormat_PCS.Size = new System.Drawing.Size(67, 24);
            this.checkBoxEmbroideryDesignFormat_PCS.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_PCS.Text = "PCS";
            this.checkBoxEmbroideryDesignFormat_PCS.Visible = false;
            this.checkBoxEmbroideryDesignFormat_PCS.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_PCS_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_PES
            // 
            this.checkBoxEmbroideryDesignFormat_PES.AutoSize = true;
            this.checkBoxEmbroideryDesignFormat_PES.Location = new System.Drawing.Point(114, 278);
            this.checkBoxEmbroideryDesignFormat_PES.Name = "checkBoxEmbroideryDesignFormat_PES";
            this.checkBoxEmbroideryDesignFormat_PES.Size = new System.Drawing.Size(67, 24);
            this.checkBoxEmbroideryDesignFormat_PES.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_PES.Text = "PES";
            this.checkBoxEmbroideryDesignFormat_PES.Visible = false;
            this.checkBoxEmbroideryDesignFormat_PES.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_PES_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_SEW
            // 
            this.checkBoxEmbroideryDesignFormat_SEW.AutoSize = true;
            this.checkBoxEmbroideryDesignFormat_SEW.Location = new System.Drawing.Point(114, 351);
            this.checkBoxEmbroideryDesignFormat_SEW.Name = "checkBoxEmbroideryDesignFormat_SEW";
            this.checkBoxEmbroideryDesignFormat_SEW.Size = new System.Drawing.Size(72, 24);
            this.checkBoxEmbroideryDesignFormat_SEW.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_SEW.Text = "SEW";
            this.checkBoxEmbroideryDesignFormat_SEW.Visible = false;
            this.checkBoxEmbroideryDesignFormat_SEW.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_SEW_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_XXX
            // 
            this.checkBoxEmbroideryDesignFormat_XXX.AutoSize = true;
            this.checkBoxEmbroideryDesignFormat_XXX.Location = new System.Drawing.Point(114, 424);
            this.checkBoxEmbroideryDesignFormat_XXX.Name = "checkBoxEmbroideryDesignFormat_XXX";
            this.checkBoxEmbroideryDesignFormat_XXX.Size = new System.Drawing.Size(68, 24);
            this.checkBoxEmbroideryDesignFormat_XXX.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_XXX.Text = "XXX";
            this.checkBoxEmbroideryDesignFormat_XXX.Visible = false;
            this.checkBoxEmbroideryDesignFormat_XXX.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_XXX_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_DST
            // 
            this.checkBoxEmbroideryDesignFormat_DST.AutoSize = true;
            this.checkBoxEmbroideryDesignFormat_DST.Location = new System.Drawing.Point(114, 497);
            this.checkBoxEmbroideryDesignFormat_DST.Name = "checkBoxEmbroideryDesignFormat_DST";
            this.checkBoxEmbroideryDesignFormat_DST.Size = new System.Drawing.Size(67, 24);
            this.checkBoxEmbroideryDesignFormat_DST.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_DST.Text = "DST";
            this.checkBoxEmbroideryDesignFormat_DST.Visible = false;
            this.checkBoxEmbroideryDesignFormat_DST.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_DST_CheckedChanged);
            // 
            // checkBoxEmbroideryDesignFormat_SelectAll
            // 
            this.checkBoxEmbroideryDesignFormat_SelectAll.AutoSize = true;
            this.checkBoxEmbroideryDesignFormat_SelectAll.Location = new System.Drawing.Point(114, 497);
            this.checkBoxEmbroideryDesignFormat_SelectAll.Name = "checkBoxEmbroideryDesignFormat_SelectAll";
            this.checkBoxEmbroideryDesignFormat_SelectAll.Size = new System.Drawing.Size(101, 24);
            this.checkBoxEmbroideryDesignFormat_SelectAll.TabIndex = 1;
            this.checkBoxEmbroideryDesignFormat_SelectAll.Text = "Select All";
            this.checkBoxEmbroideryDesignFormat_SelectAll.Visible = false;
            this.checkBoxEmbroideryDesignFormat_SelectAll.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_SelectAll_CheckedChanged);
            // 
            // panelLine5
            // 
            this.panelLine5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine5.Enabled = false;
            this.panelLine5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelLine5.Location = new System.Drawing.Point(13, 281);
            this.panelLine5.Name = "panelLine5";
            this.panelLine5.Size = new System.Drawing.Size(601, 5);
            this.panelLine5.TabIndex = 40;
            // 
            // ImportWizardForm
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.pictureBoxTop);
            this.Controls.Add(this.panelLeftSide);
            this.Controls.Add(this.panelDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportWizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Wizard";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Resize += new System.EventHandler(this.Form_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.panelDetails.ResumeLayout(false);
            this.panelDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Methods
        public virtual void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // The privilege check comes first. When it fails, nothing else is created and the
                // form closes from inside Load, even if the user chose to reopen with
                // administrator rights.
                bool havePrivileges = CheckAdministratorPrivileges();
                if (havePrivileges)
                {

                    // Empty in this class. Because it is virtual, a derived form can prepare
                    // fields here before the manager and the first step are created.
                    InitializeVariables();

                    // Clears the designer text so no placeholder status shows before the manager
                    // reports anything.
                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "";
                        labelCurrentProcess.Visible = false;
                    }

                    if (mdiParent != null)
                    {
                        SetLocation();
                    }

                    // importManager must exist before SetVariables, which hands it to the step.
                    // The manager gets the shared progress bar and status label to report on.
                    importManager = new ImportManager(progressBar, labelCurrentProcess, currentModuleID, currentModule, designsDataTable, moduleItemCategoryItemDataTable);

                    // The first step is always the source-type step. It receives the module ID,
                    // the parent, this form and both source radio buttons directly.
                    importWizard = new ImportWizard_SelectSourceType(currentModuleID, mdiParent, this, radioButtonSourceType_FromFolder, radioButtonSourceType_FromFile);

                    // Shared controls are attached before the step's Form_Load, so the step sees
                    // them when it sets itself up.
                    SetVariables(importWizard);

                    importWizard.Form_Load(sender, e);

                    this.Visible = true;
                    this.BringToFront();
                    this.Refresh();

                    // Checking the folder radio only after importWizard exists lets its
                    // CheckedChanged handler also push Folder into importWizard.sourceType.
                    if (radioButtonSourceType_FromFolder != null)
                    {
                        radioButtonSourceType_FromFolder.Checked = true;
                    }

                    if (mdiParent != null)
                    {
                        // The test compares client sizes, but the outer Height and Width are set.
                        // For example, a 900x600 parent client gives a 450x300 form placed at left
                        // 225, top 150.
                        if (ClientSize.Height > mdiParent.ClientSize.Height || ClientSize.Width > mdiParent.ClientSize.Width)
                        {
                            this.Height = mdiParent.ClientSize.Height / 2;
                            this.Width = mdiParent.ClientSize.Width / 2;
                            this.Top = mdiParent.ClientSize.Height / 4;
                            this.Left = mdiParent.ClientSize.Width / 4;
                        }
                    }

                    // Run once now that importWizard is set, so the step's own Form_Resize also
                    // lays out its controls.
                    Form_Resize(sender, e);
                }
                else
                {
                    // Only the privilege check has run at this point, so importManager and
                    // importWizard remain null while the form closes.
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception during setup is logged and swallowed, leaving the form open in
                // whatever state it had reached.
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }
        /// <summary>
        /// Lays out the two top-level panels and then lets the active step adjust its own controls.
        /// Changing panelDetails' size here also raises panelDetails_Resize, which repositions the
        /// shared controls inside it.
        /// </summary>
        public virtual void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                if (panelLeftSide != null)
                {
                    panelLeftSide.Top = heightMargin;
                    panelLeftSide.Left = widthMargin;
                    // With a 650-high client and a margin of 10, the panel starts at 10 and is 630
                    // high, leaving a 10-pixel margin top and bottom.
                    panelLeftSide.Height = this.ClientSize.Height - heightMargin - panelLeftSide.Top;
                }

                if (panelDetails != null)
                {
                    panelDetails.Top = heightMargin;
                    // Depends on panelLeftSide being positioned first. Left 10 plus width 144 plus
                    // margin 10 puts this panel at 164, and a 1000-wide client makes it 826 wide.
                    panelDetails.Left = panelLeftSide.Left + panelLeftSide.Width + widthMargin;
                    panelDetails.Width = this.ClientSize.Width - widthMargin - panelDetails.Left;
                    panelDetails.Height = this.ClientSize.Height - heightMargin - panelDetails.Top;
                    // With a 630-high panel and 44-high buttons, both buttons land at 630 - 44 -
                    // 10 = 576.
                    if (buttonNext != null) buttonNext.Top = panelDetails.Height - buttonNext.Height - heightMargin;
                    if (buttonBack != null) buttonBack.Top = panelDetails.Height - buttonBack.Height - heightMargin;
                }

                // One margin above Next: with Next at 576 and a 5-high line, panelLine5 lands at
                // 561.
                if (panelLine5 != null && buttonNext!=null) panelLine5.Top = buttonNext.Top - panelLine5.Height - heightMargin;

                // Forwarded to importWizard, which is not necessarily the same object as its
                // currentImportWizard.
                if (importWizard != null) importWizard.Form_Resize(sender, e);

                this.BringToFront();
                this.Refresh();
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }
        /// <summary>
        /// Hides the form and repaints its owner, if it has one. It does not cancel the close.
        /// </summary>
        public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Visible = false;

            if (this.Owner != null)
            {
                this.Owner.Refresh();
            }
        }

        public virtual void buttonBack_Click(object sender, EventArgs e)
        {
            // While formType_From is None, Back closes the wizard instead of going to a previous
            // step.
            if (formType_From == ImportWizardFormType.None)
            {
                Close();
            }
            else
            {
                if (importWizard != null)
                {
                    if (importWizard.currentImportWizard != null)
                    {
                        // The click does nothing unless both importWizard and its
                        // currentImportWizard are set.
                        importWizard.currentImportWizard.buttonBack_Click(sender, e);
                    }
                }
            }
        }
        public virtual void buttonNext_Click(object sender, EventArgs e)
        {
            // sourceType is captured before the buttons are disabled and written back afterwards,
            // so the choice made on this step is what the next step sees.
            ImportManager.SourceType currentSourceType = sourceType;

            // The first call, SetMode(false, true), shows the wait cursor and disables both
            // buttons while the step builds the next one.
            bool defaultMode = false;
            bool setButtons = true;
            SetMode(defaultMode, setButtons);
            sourceType = currentSourceType;

            if (importWizard != null)
            {
                if (importWizard.currentImportWizard != null)
                {
                    // The current step's controls are hidden before its Next handler builds the
                    // following step.
                    importWizard.currentImportWizard.HideControls();

                    // currentImportWizard is read again after this call, so the check below sees
                    // whichever step is active once the handler returns.
                    importWizard.currentImportWizard.buttonNext_Click(sender, e);

                    // On Congratulations or Problem, Back and Next stay disabled from the first
                    // SetMode call; only the cursor returns to default.
                    if (importWizard.currentImportWizard.currentFormType == ImportWizardFormType.Congratulations||
                            importWizard.currentImportWizard.currentFormType == ImportWizardFormType.Problem)
                    {
                        setButtons = false;
                    }
                    else
                    {
                        setButtons = true;
                    }

                    defaultMode = true;
                    // For example, reaching Import re-enables both buttons, while reaching
                    // Congratulations only restores the cursor and leaves them disabled.
                    SetMode(defaultMode, setButtons);
                }
            }
        }
        public virtual void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The wait cursor and disabled buttons cover the browse dialog. SetMode(true)
            // re-enables both buttons afterwards, whatever the step.
            SetMode(false);

            if (importWizard != null)
            {
                if (importWizard.currentImportWizard != null)
                {
                    // The step decides what the Browse button opens; this form only wraps the call
                    // with SetMode.
                    importWizard.currentImportWizard.buttonBrowse_Click(sender, e);
                }
            }

            SetMode(true);
        }

        public virtual void radioButtonSourceType_FromFolder_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the radio losing and the one gaining the check, so
            // only the checked one updates sourceType.
            if (radioButtonSourceType_FromFolder.Checked)
            {
                sourceType = ImportManager.SourceType.FromFolder;

                if (importWizard != null)
                {
                    importWizard.sourceType = ImportManager.SourceType.FromFolder;
                }
            }
        }
        /// <summary>
        /// Same pattern as the folder handler, with a null check on the radio first.
        /// </summary>
        public virtual void radioButtonSourceType_FromFile_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSourceType_FromFile != null)
            {
                if (radioButtonSourceType_FromFile.Checked)
                {
                    sourceType = ImportManager.SourceType.FromFile;

                    if (importWizard != null)
                    {
                        importWizard.sourceType = ImportManager.SourceType.FromFile;
                    }
                }
            }
        }              
        /// <summary>
        /// Raised whenever panelDetails changes size, including from Form_Resize. The steps run top
        /// to bottom because several controls are placed relative to ones positioned earlier in
        /// this method.
        /// </summary>
        public void panelDetails_Resize(object sender, EventArgs e)
        {
            try
            {
                if (progressBar != null)
                {
                    // With an 826-wide panel, the bar starts at 10 and is 826 - 10 - 10 = 806
                    // wide.
                    progressBar.Left = widthMargin;
                    // Anchors the progress bar just above the Next button, using whatever Top the
                    // button has when this runs.
                    if (buttonNext != null) progressBar.Top = buttonNext.Top - heightMargin - progressBar.Height;
                    if (panelDetails != null) progressBar.Width = panelDetails.Width - widthMargin - progressBar.Left;
                }
                if (pictureBoxDesignImage != null)
                {
                    // heightMargin also serves as the horizontal margin here. With both margins at
                    // 10 this matches widthMargin, and an 826-wide panel gives an image 806 wide.
                    pictureBoxDesignImage.Left = heightMargin;
                    if (labelCurrentProcess != null) pictureBoxDesignImage.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    // The image fills the space between the status label and the progress bar. It
                    // can come out zero or negative when the panel is short.
                    if (progressBar != null) pictureBoxDesignImage.Height = progressBar.Top - heightMargin - pictureBoxDesignImage.Top;
                    if (panelDetails != null) pictureBoxDesignImage.Width = panelDetails.Width - heightMargin*2;
                }

                if (buttonNext != null && panelDetails!=null)
                {
                    // With a 630-high, 826-wide panel and the 120x44 designer size, Next lands at
                    // top 576 and left 826 - 10 - 120 = 696.
                    buttonNext.Top = panelDetails.Height - heightMargin - buttonNext.Height;
                    buttonNext.Left = panelDetails.Width - widthMargin - buttonNext.Width;
                }

                if (buttonBack != null)
                {
                    if(buttonNext!=null)
                    {
                        // Back shares Next's top. With Next at left 696 and a 124-wide Back, Back
                        // starts at 696 - 10 - 124 = 562.
                        buttonBack.Top = buttonNext.Top;
                        // Back sits one margin to the left of Next, so Next must be positioned
                        // first.
                        buttonBack.Left = buttonNext.Left - widthMargin - buttonBack.Width;
                    }
                }

                if (labelTitle != null)
                {
                    // The title goes in the top-left corner, and the description and panelLine1
                    // stack below it one margin apart.
                    labelTitle.Left = widthMargin;
                    labelTitle.Top = heightMargin;
                }

                if (labelDescription != null)
                {
                    labelDescription.Left = widthMargin;
                    labelDescription.Top = labelTitle.Top+labelTitle.Height+heightMargin;
                }

                if (panelLine1 != null)
                {
                    panelLine1.Left = widthMargin;
                    // With the designer label heights of 29 and 20, the description lands at 10 +
                    // 29 + 10 = 49 and panelLine1 at 49 + 20 + 10 = 79.
                    if (labelDescription != null) panelLine1.Top = labelDescription.Top + labelDescription.Height + heightMargin;
                    if (panelDetails != null) panelLine1.Width = panelDetails.Width - widthMargin - panelLine1.Left;
                }

                if (panelLine5 != null)
                {
                    panelLine5.Left = widthMargin;
                    // The same placement Form_Resize gives this line, one margin above Next, now
                    // with its width stretched to the panel.
                    if (buttonNext != null) panelLine5.Top = buttonNext.Top - heightMargin - panelLine5.Height;
                    if (panelDetails != null) panelLine5.Width = panelDetails.Width - widthMargin - panelLine5.Left;
                }

                if (panelDetails != null) panelDetails.BringToFront();

                this.BringToFront();
                this.Refresh();
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "panelDetails_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Checkbox changes are forwarded to the wizard. Any that fire before Form_Load creates
        /// importWizard are ignored.
        /// </summary>
        public virtual void checkBoxEmbroideryDesignFormat_JEF_CheckedChanged(object sender, EventArgs e)
        {
            if (importWizard != null)
            {
                importWizard.checkBoxEmbroideryDesignFormat_JEF_CheckedChanged(sender, e);
            }
        }
        public virtual void checkBoxEmbroideryDesignFormat_PCS_CheckedChanged(object sender, EventArgs e)
        {
            if (importWizard != null)
            {
                importWizard.checkBoxEmbroideryDesignFormat_PCS_CheckedChanged(sender, e);
            }
        }
        public virtual void checkBoxEmbroideryDesignFormat_PES_CheckedChanged(object sender, EventArgs e)
        {
            if (importWizard != null)
            {
                importWizard.checkBoxEmbroideryDesignFormat_PES_CheckedChanged(sender, e);
            }
        }
        public virtual void checkBoxEmbroideryDesignFormat_SEW_CheckedChanged(object sender, EventArgs e)
        {
            if (importWizard != null)
            {
                importWizard.checkBoxEmbroideryDesignFormat_SEW_CheckedChanged(sender, e);
            }
        }
        public virtual void checkBoxEmbroideryDesignFormat_XXX_CheckedChanged(object sender, EventArgs e)
        {
            if (importWizard != null)
            {
                importWizard.checkBoxEmbroideryDesignFormat_XXX_CheckedChanged(sender, e);
            }
        }
        public virtual void checkBoxEmbroideryDesignFormat_DST_CheckedChanged(object sender, EventArgs e)
        {
            if (importWizard != null)
            {
                importWizard.checkBoxEmbroideryDesignFormat_DST_CheckedChanged(sender, e);
            }
        }
        public virtual void checkBoxEmbroideryDesignFormat_SelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (importWizard != null)
            {
                importWizard.checkBoxEmbroideryDesignFormat_SelectAll_CheckedChanged(sender, e);
            }
        }
        #endregion

        #region Set Methods
        /// <summary>
        /// Empty hook that Form_Load calls after the privilege check and before the manager, step
        /// or layout is set up.
        /// </summary>
        public virtual void InitializeVariables()
        {

        }
        /// <summary>
        /// Builds the window caption from the module name the manager reports for currentModuleID.
        /// It gives the full caption only once Form_Load has created importManager.
        /// </summary>
        public virtual void SetTitles()
        {
            string moduleName = "";
            // Without an importManager the module name is empty and the caption begins with a
            // space.
            if (importManager != null)
            {
                moduleName = importManager.GetModuleName(currentModuleID);
            }

            if (labelTitle != null)
            {
                labelTitle.Text = "Import Wizard";
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "The Import Wizard allows you to import a file into the program.";
            }
            this.Text = moduleName + " Import Wizard";
        }
        /// <summary>
        /// Empty hook for derived forms to fill their own fields.
        /// </summary>
        public virtual void SetFormFieldValues()
        {

        }
        /// <summary>
        /// If neither radio is checked, sourceType keeps its previous value.
        /// </summary>
        public virtual void SetSourceType()
        {
            // Both radios must exist. Folder is tested first, so it takes precedence if both
            // report checked.
            if (radioButtonSourceType_FromFolder != null && radioButtonSourceType_FromFile != null)
            {
                if (radioButtonSourceType_FromFolder.Checked)
                {
                    sourceType = ImportManager.SourceType.FromFolder;
                }
                else if (radioButtonSourceType_FromFile.Checked)
                {
                    sourceType = ImportManager.SourceType.FromFile;
                }
            }
        }
        public void SetDelimiters()
        {
            // ToCharArray turns each string into single characters. The three-character
            // specialDelimiter therefore becomes three separate separators, not one token.
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }
        /// <summary>
        /// The step receives the form's own control instances, so showing, hiding and moving them
        /// in a step acts on this window. Scalar values such as filePath and sourceType are copied
        /// as they are at this call.
        /// </summary>
        public void SetVariables(IImportWizard currentWizard)
        {
            // A null step is ignored. labelTitle and the format checkboxes are not handed over
            // here; checkbox changes reach importWizard through this form's forwarding handlers.
            if (currentWizard != null)
            {
                currentWizard.currentModule = currentModule;
                currentWizard.mdiParent = mdiParent;
                currentWizard.filePath = filePath;
                currentWizard.fileNamesList = fileNamesList;
                currentWizard.sourceType = sourceType;
                currentWizard.infoArray = infoArray;

                currentWizard.panelDetails = panelDetails;
                currentWizard.buttonBack = buttonBack;
                currentWizard.buttonNext = buttonNext;

                currentWizard.labelCurrentProcess = labelCurrentProcess;
                currentWizard.labelDescription = labelDescription;
                currentWizard.progressBar = progressBar;
                currentWizard.pictureBoxDesignImage = pictureBoxDesignImage;
                currentWizard.panelLine1 = panelLine1;
                currentWizard.panelLine5 = panelLine5;

                currentWizard.radioButtonSourceType_FromFolder = radioButtonSourceType_FromFolder;
                currentWizard.radioButtonSourceType_FromFile = radioButtonSourceType_FromFile;
                currentWizard.labelFileName = labelFileName;
                currentWizard.textBoxFileName = textBoxFileName;
                currentWizard.labelFolderName = labelFolderName;
                currentWizard.textBoxFolderName = textBoxFolderName;
                currentWizard.buttonBrowse = buttonBrowse;

                // The step registers itself as the active step that this form's event handlers
                // delegate to.
                currentWizard.currentImportWizard = currentWizard;
                // importManager is still null if this runs before Form_Load creates it.
                currentWizard.importManager = importManager;
            }
        }

        /// <summary>
        /// Shorthand that always changes the button states along with the cursor.
        /// </summary>
        public void SetMode(bool defaultMode)
        {
            bool setButtons = true;
            SetMode(defaultMode, setButtons);
        }
        /// <summary>
        /// The cursor always changes. Back and Next are enabled or disabled only when setButtons is
        /// true; otherwise they keep their current state.
        /// </summary>
        public void SetMode(bool defaultMode, bool setButtons)
        {
            if (defaultMode)
            {
                this.Cursor = Cursors.Default;

                if (setButtons)
                {
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }
                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = true;
                    }
                }
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;

                if (setButtons)
                {
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = false;
                    }
                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = false;
                    }
                }
            }
            // Repaints at once so the cursor and button changes show before the calling code goes
            // on with its work.
            this.Refresh();
        }
        public void SetLocation()
        {
            if (mdiParent == null)
            {
                // Fallback position for a form without a parent; Form_Load only calls this when
                // mdiParent is set.
                Location = new Point(50, 50);
            }
            else
            {
                // Centres within the parent's client area. A 1200x800 parent with this form's
                // 1000x650 client gives (100, 75). The result is negative when the form is larger
                // than the parent.
                int left = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                int top = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;

                Location = new Point(left, top);
            }
        }

        #endregion

        #region Do Methods
        /// <summary>
        /// Asks Windows whether the current identity is in the built-in Administrators role. Under
        /// User Account Control, an unelevated process of an administrator account reports false.
        /// </summary>
        public bool CheckAdministratorPrivileges()
        {
            bool havePrivileges = false;

            System.Security.Principal.WindowsPrincipal pricipal = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
            bool hasAdministrativeRight = pricipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        
            // Returns false whenever the user is not an administrator, including after asking to
            // reopen. If currentModule is null, answering Yes does nothing.
            if (!hasAdministrativeRight)
            {
                string message = "To use the Import Wizard, the program needs administrator privileges.  Would you like to reopen the program with administrator privileges?";
                // Any answer other than Yes, including the Cancel that DisplayMessage returns for
                // an empty message, simply leads to a false result.
                DialogResult result = DisplayMessage(message, System.Windows.Forms.MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    if (currentModule != null)
                    {
                        currentModule.ReopenWithAdministratorPrivileges();
                    }
                }
            }
            else
            {
                havePrivileges = true;
            }

            return havePrivileges;
        }
        /// <summary>
        /// Wraps CommonFormFunctions.MsgBox with no owner and an empty caption, so the caller
        /// chooses only the text and the buttons.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            // An empty or null message shows nothing and returns Cancel, which callers treat as
            // not Yes.
            DialogResult result = System.Windows.Forms.DialogResult.Cancel;

            if (!string.IsNullOrEmpty(message))
            {
                CommonFormFunctions commonFunctions = new CommonFormFunctions();
                result = commonFunctions.MsgBox(null, message, "", messageBoxButtons);
                commonFunctions = null;
            }

            return result;
        }

        /// <summary>
        /// embroideryDesignFormats is a fixed-length set of slots where None marks a free slot.
        /// Adding never duplicates an entry, and removing clears only the first match. For example,
        /// [PES, None, DST] plus JEF becomes [PES, JEF, DST], and removing PES then gives [None,
        /// JEF, DST].
        /// </summary>
        public void SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat currentEmbroideryDesignFormat, bool shouldAdd)
        {
            // Records whether the format is already in a slot, so an add does not fill a second
            // slot with it.
            bool exists = false;

            if (importWizard != null)
            {
                // Both passes scan from slot 0, so an addition fills the lowest free slot, and a
                // removal clears the lowest slot that matches.
                for (int i = 0; i < importWizard.embroideryDesignFormats.Length; i++)
                {
                    if (importWizard.embroideryDesignFormats[i] == currentEmbroideryDesignFormat)
                    {
                        if (shouldAdd)
                        {
                            exists = true;
                        }
                        else
                        {
                            importWizard.embroideryDesignFormats[i] = ImportManager.EmbroideryDesignFormat.NONE;
                            break;
                        }
                    }
                }

                if (shouldAdd && exists == false)
                {
                    // If no slot holds None, the format is not added and no error is raised.
                    for (int i = 0; i < importWizard.embroideryDesignFormats.Length; i++)
                    {
                        if (importWizard.embroideryDesignFormats[i] == ImportManager.EmbroideryDesignFormat.NONE)
                        {
                            importWizard.embroideryDesignFormats[i] = currentEmbroideryDesignFormat;
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
