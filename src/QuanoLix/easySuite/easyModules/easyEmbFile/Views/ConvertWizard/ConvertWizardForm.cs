/*
 * Runs a multi-step conversion wizard in which one form builds every shared control once and the
 * active step object drives them. Form_Load checks the administrator role, creates the
 * ConvertManager, then creates the first step and passes it the controls and the manager through
 * SetVariables before calling the step's own Form_Load. Back, Next and Browse clicks go to the
 * step held in convertWizard.currentConvertWizard, while format check box events go to
 * convertWizard itself. Next and Browse are bracketed by SetMode calls that switch to the wait
 * cursor and disable Back and Next, then restore them. Layout has two levels: Form_Resize places
 * the two panels, and panelDetails_Resize places the controls inside the details panel.
 */
namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Security.Principal;

    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;

    /// <summary>
    /// Wizard host. It owns the shared controls and hands them to the current IConvertWizard step,
    /// forwarding button, radio and check box events to it.
    /// </summary>
    public class ConvertWizardForm : System.Windows.Forms.Form {
        /// <summary>
        /// Passed as the first argument of every errorLogger.LogError call in this form, so logged
        /// errors name their source.
        /// </summary>
        private const string MODULENAME = "ConvertWizardForm.cs";

        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;

        /// <summary>
        /// Created with the form rather than in Form_Load, so every handler can log even if
        /// Form_Load fails before the manager or a step exists.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Stays null until Form_Load runs with administrator rights. SetTitles checks for null
        /// because it can run before that.
        /// </summary>
        public ConvertManager convertManager;

        /// <summary>
        /// Holds the first step, created in Form_Load. Check box events call this object directly,
        /// but Back, Next and Browse go through its currentConvertWizard field.
        /// </summary>
        public IConvertWizard convertWizard;
        public easyModule currentModule;
        public System.Drawing.Point currentLocation = new System.Drawing.Point(0, 0);

        /// <summary>
        /// Set only by the overload that takes a parent form. It is a plain field: the form's own
        /// MdiParent property is never assigned here. A non-null value makes Form_Load call
        /// SetLocation, and the value is passed on to the first step.
        /// </summary>
        public System.Windows.Forms.Form mdiParent;

        /// <summary>
        /// These start empty and are copied into a step by SetVariables, so each step holds its own
        /// copy of the string.
        /// </summary>
        public string folderPath = "";
        public string filePath = "";
        public string[] fileNamesList;
        /// <summary>
        /// Written by both radio handlers and by SetSourceType. buttonNext_Click saves it before
        /// its first SetMode call and restores it afterwards.
        /// </summary>
        public ConvertManager.SourceType sourceType;
        public ConvertWizardFormType currentFormType;
        /// <summary>
        /// buttonBack_Click closes the wizard while formType_From still has this starting value of
        /// None.
        /// </summary>
        public ConvertWizardFormType formType_From = ConvertWizardFormType.None;
        public ConvertWizardFormType formType_To = ConvertWizardFormType.None;
        public ConvertWizard_SelectSourceType selectSourceTypeForm;
        public ConvertWizard_SelectFile selectFileForm;
        public ConvertWizard_Problem problemForm;
        public ConvertManager.FileType fileType;

        /// <summary>
        /// Names the wizard steps. buttonNext_Click compares the current step against
        /// Congratulations, Problem and SelectSourceType to decide whether Back and Next are
        /// re-enabled.
        /// </summary>
        public enum ConvertWizardFormType {
            None,
            SelectSourceType,
            SelectFolder,
            SelectFile,
            SelectEmbroideryFormats_FROM,
            SelectEmbroideryFormats_TO,
            Convert,
            Problem,
            Congratulations
        }

        public string selectedList = "";
        public bool isCancelling = false;
        public string message = "";
        public int errorCode = 0;
        public string errorMessage = "";
        /// <summary>
        /// The same strings the designer puts on buttonBack and buttonNext.
        /// </summary>
        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";
        public int neverActivated = 999999;

        /// <summary>
        /// SetDelimiters turns these strings into the char arrays below. slashDelimiter holds the
        /// same "-" as dashDelimiter, so both produce the same array. "x;x" becomes the three
        /// characters 'x', ';' and 'x'.
        /// </summary>
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";

        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;
        public string[] infoArray;

        /// <summary>
        /// Stays 0 unless a constructor that takes moduleid sets it. The value goes to
        /// ConvertManager, to the first step and to GetModuleName.
        /// </summary>
        public int currentModuleID = 0;

        /// <summary>
        /// Used by both resize handlers. panelDetails_Resize also uses heightMargin for the
        /// preview's horizontal offset and width, so with unequal margins the preview no longer
        /// lines up with the other controls.
        /// </summary>
        public int heightMargin = 10;
        public int widthMargin = 10;

        /// <summary>
        /// The only control kept private. It is never handed to a step, and neither resize handler
        /// moves it.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxTop;
        public System.Windows.Forms.Panel panelLeftSide;
        public System.Windows.Forms.Panel panelDetails;
        public System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.Panel panelLine1;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.Label labelCurrentProcess;
        public System.Windows.Forms.Panel panelLine5;
        public System.Windows.Forms.Button buttonBack;
        public System.Windows.Forms.Button buttonNext;
        public System.Windows.Forms.RadioButton radioButtonSourceType_FromFolder;
        public System.Windows.Forms.RadioButton radioButtonSourceType_FromFile;
        public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_JEF;
        public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_PCS;
        public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_PES;
        public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_SEW;
        public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_XXX;
        public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_DST;
        public System.Windows.Forms.Label labelFileName;
        public System.Windows.Forms.TextBox textBoxFileName;
        public System.Windows.Forms.Label labelFolderName;
        public System.Windows.Forms.TextBox textBoxFolderName;
        public System.Windows.Forms.Button buttonBrowse;
        public System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.PictureBox pictureBoxDesignImage;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.Container components = null;

        /// <summary>
        /// ConvertWizardForm
        /// </summary>
        public ConvertWizardForm(easyModule currentmodule) {
            // This overload skips SetDelimiters and leaves currentModuleID at 0, so the char
            // delimiter arrays stay null.
            InitializeComponent();

            currentModule = currentmodule;
        }

        /// <summary>
        /// ConvertWizardForm
        /// </summary>
        public ConvertWizardForm(int moduleid, easyModule currentmodule) {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            SetDelimiters();

            currentModuleID = moduleid;

            currentModule = currentmodule;
        }

        /// <summary>
        /// ConvertWizardForm
        /// </summary>
        public ConvertWizardForm(int moduleid, Point location, easyModule currentmodule) {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            SetDelimiters();

            currentModuleID = moduleid;

            // Set after InitializeComponent so it overrides the designer's CenterParent. Without
            // Manual, the given location is ignored.
            StartPosition = FormStartPosition.Manual;
            Location = location;

            currentModule = currentmodule;
        }

        /// <summary>
        /// ConvertWizardForm
        /// </summary>
        public ConvertWizardForm(int moduleid, Form mdiparent, easyModule currentmodule) {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            SetDelimiters();

            currentModuleID = moduleid;

            // Stored only here. Form_Load later reads it to center the form and passes it to the
            // first step.
            mdiParent = mdiparent;

            currentModule = currentmodule;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // InitializeComponent never assigns components, so the null check decides whether
            // anything is disposed here.
            if (disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertWizardForm));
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
            this.labelTitle.Size = new System.Drawing.Size(190, 29);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Convert Wizard";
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
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine1.Enabled = false;
            this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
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
            // panelLine5
            // 
            this.panelLine5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine5.Enabled = false;
            this.panelLine5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine5.Location = new System.Drawing.Point(13, 281);
            this.panelLine5.Name = "panelLine5";
            this.panelLine5.Size = new System.Drawing.Size(601, 5);
            this.panelLine5.TabIndex = 40;
            // 
            // ConvertWizardForm
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.pictureBoxTop);
            this.Controls.Add(this.panelLeftSide);
            this.Controls.Add(this.panelDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertWizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert Wizard";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Resize += new System.EventHandler(this.Form_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.panelDetails.ResumeLayout(false);
            this.panelDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDesignImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Handles the Load event wired in InitializeComponent. The order is: role check,
        /// variables, status label, position, manager, first step, show, default radio, then
        /// layout. Each step depends on the ones before it.
        /// </summary>
        public virtual void Form_Load(object sender, EventArgs e) {
            try {
                // This may show a Yes/No dialog before the wizard is visible.
                bool haveAdministratorPrivileges = CheckAdministratorPrivileges();
                if (haveAdministratorPrivileges == true) {
                    // This is an empty virtual hook in this class. It runs before the manager or
                    // any step exists, so an override cannot rely on them.
                    InitializeVariables();

                    // The label is cleared and hidden here. The same label and the same
                    // progressBar are then passed to the ConvertManager constructor below.
                    if (labelCurrentProcess != null) {
                        labelCurrentProcess.Text = "";
                        labelCurrentProcess.Visible = false;
                    }

                    // Centering is done only for the overload that takes a parent form. Otherwise
                    // StartPosition and any location passed in decide.
                    if (mdiParent != null) {
                        SetLocation();
                    }

                    // The manager must exist before SetVariables, because SetVariables hands its
                    // reference to the step. Created later, the step would keep a null manager.
                    convertManager = new ConvertManager(progressBar, labelCurrentProcess, currentModuleID, currentModule);

                    // The first step receives both radio buttons and this form directly.
                    // SetVariables then gives it the rest of the shared state, including the
                    // manager created above.
                    convertWizard = new ConvertWizard_SelectSourceType(currentModuleID, mdiParent, this, radioButtonSourceType_FromFolder, radioButtonSourceType_FromFile);
                    SetVariables(convertWizard);
                    if (convertWizard != null) {
                        // The step's Form_Load runs after SetVariables, so the shared controls and
                        // the manager are already assigned when it starts.
                        convertWizard.Form_Load(sender, e);
                    }

                    // The form is shown and painted before the default radio is checked and before
                    // layout runs.
                    this.Visible = true;
                    this.BringToFront();
                    this.Refresh();

                    if (radioButtonSourceType_FromFolder != null) {
                        // Setting Checked fires the CheckedChanged handler, which writes Folder
                        // into both this form and convertWizard. This makes From Folder the
                        // default source, and it only happens once the step exists.
                        radioButtonSourceType_FromFolder.Checked = true;
                    }

                    // Lays out once all controls have been set up and the form is visible.
                    Form_Resize(sender, e);
                } else {
                    // Without administrator rights the wizard closes from inside Load, before the
                    // manager or any step is created.
                    Close();
                }
            } catch (Exception exception) {
                // Errors are logged and not rethrown, so the form may stay open half initialized.
                errorLogger.LogError(MODULENAME, "Form_Load()", exception.Message, exception.StackTrace, exception);
            }
        }

        /// <summary>
        /// Handles the form's Resize event and is also called once at the end of Form_Load. Errors
        /// are logged and not rethrown, so a failure stops the layout partway through.
        /// </summary>
        public virtual void Form_Resize(object sender, EventArgs e) {
            try {
                if (panelLeftSide != null) {
                    panelLeftSide.Top = heightMargin;
                    panelLeftSide.Left = widthMargin;
                    // Example with the 800x400 client area and margins of 10: Top 10 and Height
                    // 400-10-10 = 380.
                    panelLeftSide.Height = ClientRectangle.Height - heightMargin - panelLeftSide.Top;
                }

                // Assigning Width or Height raises panelDetails' Resize event, so
                // panelDetails_Resize runs inside these assignments. The button Top values set
                // just below then repeat the same formula that handler uses.
                if (panelDetails != null) {
                    panelDetails.Top = heightMargin;
                    // Depends on the left panel placed above. Example: 10+144+10 = 164 for Left
                    // and 800-10-164 = 626 for Width.
                    panelDetails.Left = panelLeftSide.Left + panelLeftSide.Width + widthMargin;
                    panelDetails.Width = ClientRectangle.Width - widthMargin - panelDetails.Left;
                    panelDetails.Height = ClientRectangle.Height - heightMargin - panelDetails.Top;

                    // The buttons are pinned to the bottom only after panelDetails has its final
                    // height.
                    if (buttonNext != null) buttonNext.Top = panelDetails.Height - buttonNext.Height - heightMargin;
                    if (buttonBack != null) buttonBack.Top = panelDetails.Height - buttonBack.Height - heightMargin;
                }

                // Must follow the button placement, since the line sits a margin above Next.
                if (panelLine5 != null && buttonNext != null) panelLine5.Top = buttonNext.Top - panelLine5.Height - heightMargin;

                // The step lays out its own controls after the shared ones are placed, so it can
                // build on their positions.
                if (convertWizard != null) convertWizard.Form_Resize(sender, e);

                // The form is raised and repainted at once after every relayout.
                this.BringToFront();
                this.Refresh();
            } catch (Exception exception) {
                errorLogger.LogError(MODULENAME, "Form_Resize()", exception.Message, exception.StackTrace, exception);
            }
        }

        /// <summary>
        /// Handles the Closing event and never sets e.Cancel, so closing always goes ahead.
        /// </summary>
        public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Hides before closing and repaints the owner, so no image of the wizard is left on
            // it.
            this.Visible = false;
            // Owner is whatever the caller set when showing the form. The mdiParent field is not
            // assigned to it here.
            if (this.Owner != null) {
                this.Owner.Refresh();
            }
        }

        public virtual void buttonBack_Click(object sender, EventArgs e) {
            // While formType_From is None, Back closes the wizard rather than going to a previous
            // step.
            if (formType_From == ConvertWizardFormType.None) {
                Close();
            } else {
                // With no step, or a step whose currentConvertWizard is null, Back does nothing
                // once formType_From has left None.
                if (convertWizard != null) {
                    if (convertWizard.currentConvertWizard != null) {
                        convertWizard.currentConvertWizard.buttonBack_Click(sender, e);
                    }
                }
            }
        }

        public virtual void buttonNext_Click(object sender, EventArgs e) {
            // The source type is read before SetMode and written back after it, so the step's own
            // buttonNext_Click sees the value chosen before Next was clicked.
            ConvertManager.SourceType lSourceType = sourceType;

            // SetMode(false, true) switches to the wait cursor and disables Back and Next while
            // the step's Next handler runs.
            bool defaultMode = false;
            bool setButtons = true;
            SetMode(defaultMode, setButtons);

            sourceType = lSourceType;
            // If either object is null, the wait cursor and the disabled buttons stay as they are,
            // because the restoring SetMode call is inside these checks.
            if (convertWizard != null) {
                if (convertWizard.currentConvertWizard != null) {
                    // The current step hides its controls before its Next handler runs, so the
                    // step it moves to starts from a cleared panel.
                    convertWizard.currentConvertWizard.HideControls();

                    convertWizard.currentConvertWizard.buttonNext_Click(sender, e);

                    // SetMode(false, true) above has already disabled Back and Next. On the
                    // Congratulations, Problem and SelectSourceType steps the buttons are left as
                    // the step's handler set them. On every other step both are re-enabled.
                    if (convertWizard.currentConvertWizard.currentFormType == ConvertWizardFormType.Congratulations || convertWizard.currentConvertWizard.currentFormType == ConvertWizardFormType.Problem || convertWizard.currentConvertWizard.currentFormType == ConvertWizardFormType.SelectSourceType) {
                        setButtons = false;
                    } else {
                        setButtons = true;
                    }

                    // Example: when the step moves to Problem, setButtons is false, so only the
                    // cursor returns to Default and Back and Next stay as the step left them.
                    defaultMode = true;
                    SetMode(defaultMode, setButtons);
                }
            }
        }

        public virtual void buttonBrowse_Click(object sender, EventArgs e) {
            // Back and Next stay disabled while the step's browse dialog runs. They are enabled
            // again afterwards whatever the step did.
            SetMode(false);

            // With no step, the two SetMode calls still run, which only switches the cursor and
            // the buttons off and back on.
            if (convertWizard != null) {
                if (convertWizard.currentConvertWizard != null) {
                    convertWizard.currentConvertWizard.buttonBrowse_Click(sender, e);
                }
            }

            SetMode(true);
        }

        public virtual void radioButtonSourceType_FromFolder_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonSourceType_FromFolder.Checked == true) {
                sourceType = ConvertManager.SourceType.FromFolder;
                if (convertWizard != null) {
                    // The step's sourceType is a separate field that SetVariables copied, so both
                    // fields must be written to stay in agreement.
                    convertWizard.sourceType = ConvertManager.SourceType.FromFolder;
                }
            }
        }

        /// <summary>
        /// Both radio buttons share a container, so checking one unchecks the other and both
        /// handlers fire. Only the handler of the checked one writes sourceType.
        /// </summary>
        public virtual void radioButtonSourceType_FromFile_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonSourceType_FromFile != null) {
                if (radioButtonSourceType_FromFile.Checked == true) {
                    sourceType = ConvertManager.SourceType.FromFile;
                    if (convertWizard != null) {
                        convertWizard.sourceType = ConvertManager.SourceType.FromFile;
                    }
                }
            }
        }

        /// <summary>
        /// Handles panelDetails' Resize event, raised when Form_Resize sizes the panel. Each
        /// control is placed from values set earlier in this method, so the order of the blocks
        /// matters. Example with a 626x380 panel and the designer button sizes: Next gets Top
        /// 380-10-44 = 326 and Left 626-10-120 = 496, and Back gets Left 496-10-124 = 362.
        /// </summary>
        public void panelDetails_Resize(object sender, EventArgs e) {
            try {
                if (progressBar != null) {
                    progressBar.Left = widthMargin;
                    // Uses Next's Top as it stands on entry. Next itself is moved further down
                    // this method.
                    if (buttonNext != null) progressBar.Top = buttonNext.Top - heightMargin - progressBar.Height;
                    if (panelDetails != null) progressBar.Width = panelDetails.Width - widthMargin - progressBar.Left;
                }

                if (pictureBoxDesignImage != null) {
                    pictureBoxDesignImage.Left = heightMargin;
                    // The preview fills the gap between labelCurrentProcess and the progress bar,
                    // so the bar must be placed first. Example: label Top 105 and Height 22 give a
                    // preview Top of 137.
                    if (labelCurrentProcess != null) pictureBoxDesignImage.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    if (progressBar != null) pictureBoxDesignImage.Height = progressBar.Top - heightMargin - pictureBoxDesignImage.Top;
                    if (panelDetails != null) pictureBoxDesignImage.Width = panelDetails.Width - heightMargin * 2;
                }

                if (buttonNext != null && panelDetails != null) {
                    // Next is pinned to the bottom right corner of the panel, using its current
                    // size as set by AutoSize.
                    buttonNext.Top = panelDetails.Height - heightMargin - buttonNext.Height;
                    buttonNext.Left = panelDetails.Width - widthMargin - buttonNext.Width;
                }

                if (buttonBack != null) {
                    if (buttonNext != null) {
                        buttonBack.Top = buttonNext.Top;
                        // Back sits a margin to the left of Next, so it is placed after Next.
                        buttonBack.Left = buttonNext.Left - widthMargin - buttonBack.Width;
                    }
                }

                if (labelTitle != null) {
                    labelTitle.Left = widthMargin;
                    labelTitle.Top = heightMargin;
                }

                if (labelDescription != null) {
                    labelDescription.Left = widthMargin;
                    // Stacked under the title, so the title is placed first.
                    labelDescription.Top = labelTitle.Top + labelTitle.Height + heightMargin;
                }

                if (panelLine1 != null) {
                    panelLine1.Left = widthMargin;
                    // The top line sits one margin below the description. Example: description Top
                    // 47 and Height 20 give Top 77.
                    if (labelDescription != null) panelLine1.Top = labelDescription.Top + labelDescription.Height + heightMargin;
                    if (panelDetails != null) panelLine1.Width = panelDetails.Width - widthMargin - panelLine1.Left;
                }

                if (panelLine5 != null) {
                    panelLine5.Left = widthMargin;
                    if (buttonNext != null) panelLine5.Top = buttonNext.Top - heightMargin - panelLine5.Height;
                    if (panelDetails != null) panelLine5.Width = panelDetails.Width - widthMargin - panelLine5.Left;
                }

                // The details panel is raised so the left panel cannot cover it.
                if (panelDetails != null) panelDetails.BringToFront();

                this.BringToFront();
                this.Refresh();
            } catch (Exception exception) {
                // Errors are logged and not rethrown, so the remaining controls keep their earlier
                // positions.
                errorLogger.LogError(MODULENAME, "panelProgress_Resize()", exception.Message, exception.StackTrace, exception);
            }
        }

        /// <summary>
        /// The six format check box handlers forward to convertWizard itself rather than to
        /// currentConvertWizard. They also fire when Checked is set in code, and they do nothing
        /// before Form_Load creates the step.
        /// </summary>
        public virtual void checkBoxEmbroideryDesignFormat_JEF_CheckedChanged(object sender, EventArgs e) {
            if (convertWizard != null) {
                convertWizard.checkBoxEmbroideryDesignFormat_JEF_CheckedChanged(sender, e);
            }
        }

        public virtual void checkBoxEmbroideryDesignFormat_PCS_CheckedChanged(object sender, EventArgs e) {
            if (convertWizard != null) {
                convertWizard.checkBoxEmbroideryDesignFormat_PCS_CheckedChanged(sender, e);
            }
        }

        public virtual void checkBoxEmbroideryDesignFormat_PES_CheckedChanged(object sender, EventArgs e) {
            if (convertWizard != null) {
                convertWizard.checkBoxEmbroideryDesignFormat_PES_CheckedChanged(sender, e);
            }
        }

        public virtual void checkBoxEmbroideryDesignFormat_SEW_CheckedChanged(object sender, EventArgs e) {
            if (convertWizard != null) {
                convertWizard.checkBoxEmbroideryDesignFormat_SEW_CheckedChanged(sender, e);
            }
        }

        public virtual void checkBoxEmbroideryDesignFormat_XXX_CheckedChanged(object sender, EventArgs e) {
            if (convertWizard != null) {
                convertWizard.checkBoxEmbroideryDesignFormat_XXX_CheckedChanged(sender, e);
            }
        }

        public virtual void checkBoxEmbroideryDesignFormat_DST_CheckedChanged(object sender, EventArgs e) {
            if (convertWizard != null) {
                convertWizard.checkBoxEmbroideryDesignFormat_DST_CheckedChanged(sender, e);
            }
        }

        /// <summary>
        /// An empty virtual hook that Form_Load calls before the manager or any step exists.
        /// </summary>
        public virtual void InitializeVariables() {
        }

        public virtual void SetTitles() {
            string moduleName = "";
            if (convertManager != null) {
                // The module name is looked up by currentModuleID, which is 0 when the first
                // constructor was used.
                moduleName = convertManager.GetModuleName(currentModuleID);
            }

            if (labelTitle != null) {
                // The title and description texts are fixed here and do not depend on the module.
                labelTitle.Text = "Convert Wizard";
            }

            if (labelDescription != null) {
                labelDescription.Text = "The Convert Wizard allows you to convert a file into the program.";
            }

            // When convertManager is null the module name is empty, and the caption starts with a
            // space.
            this.Text = moduleName + " Convert Wizard";
        }

        public virtual void SetFormFieldValues() {
        }

        /// <summary>
        /// When neither radio button is checked, sourceType keeps its previous value.
        /// </summary>
        public virtual void SetSourceType() {
            // Both radio buttons must exist for any change to happen. From Folder is tested first,
            // so it wins if both report Checked.
            if (radioButtonSourceType_FromFolder != null && radioButtonSourceType_FromFile != null) {				
                if (radioButtonSourceType_FromFolder.Checked == true) {
                    sourceType = ConvertManager.SourceType.FromFolder;
                } else if (radioButtonSourceType_FromFile.Checked == true) {
                    sourceType = ConvertManager.SourceType.FromFile;
                }
            }
        }

        /// <summary>
        /// ToCharArray creates new arrays, so SetDelimiters must run again after any delimiter
        /// string changes.
        /// </summary>
        public void SetDelimiters() {
            charDashDelimiter = this.dashDelimiter.ToCharArray();
            charSpecialDelimiter = this.specialDelimiter.ToCharArray();
            charSlashDelimiter = this.slashDelimiter.ToCharArray();
        }

        /// <summary>
        /// Controls, arrays and the manager are passed by reference, so the step drives the same
        /// controls as this form. The strings are taken as they are now, so later reassignment of
        /// folderPath or filePath on this form is not seen by the step.
        /// </summary>
        public void SetVariables(IConvertWizard currentWizard) {
            if (currentWizard != null) {
                currentWizard.currentModule = this.currentModule;

                currentWizard.mdiParent = this.mdiParent;

                // The strings are copied here. fileNamesList and infoArray are array references
                // shared with the step, and they may be null because this form never assigns them.
                currentWizard.folderPath = this.folderPath;
                currentWizard.filePath = this.filePath;
                currentWizard.fileNamesList = this.fileNamesList;

                currentWizard.sourceType = this.sourceType;

                currentWizard.infoArray = this.infoArray;

                // labelTitle and the six format check boxes are not handed over here. Only the
                // controls listed below are.
                currentWizard.panelDetails = this.panelDetails;

                currentWizard.buttonBack = this.buttonBack;
                currentWizard.buttonNext = this.buttonNext;

                currentWizard.labelCurrentProcess = this.labelCurrentProcess;
                currentWizard.labelDescription = this.labelDescription;

                currentWizard.progressBar = this.progressBar;
                currentWizard.pictureBoxDesignImage = this.pictureBoxDesignImage;

                currentWizard.panelLine1 = this.panelLine1;
                currentWizard.panelLine5 = this.panelLine5;

                currentWizard.radioButtonSourceType_FromFolder = this.radioButtonSourceType_FromFolder;
                currentWizard.radioButtonSourceType_FromFile = this.radioButtonSourceType_FromFile;

                currentWizard.labelFileName = this.labelFileName;
                currentWizard.textBoxFileName = this.textBoxFileName;

                currentWizard.labelFolderName = this.labelFolderName;
                currentWizard.textBoxFolderName = this.textBoxFolderName;

                currentWizard.buttonBrowse = this.buttonBrowse;

                // A new step starts as its own current step. The form's Back, Next and Browse
                // handlers always dispatch through currentConvertWizard.
                currentWizard.currentConvertWizard = currentWizard;
                currentWizard.convertManager = this.convertManager;
            }
        }

        /// <summary>
        /// A shorthand that always passes setButtons as true, so Back and Next are switched along
        /// with the cursor.
        /// </summary>
        public void SetMode(bool defaultMode) {
            bool setButtons = true;
            SetMode(defaultMode, setButtons);
        }

        /// <summary>
        /// defaultMode false shows the wait cursor and disables Back and Next. true restores the
        /// normal cursor and enables them. setButtons false changes the cursor only.
        /// </summary>
        public void SetMode(bool defaultMode, bool setButtons) {
            if (defaultMode == true) {
                this.Cursor = Cursors.Default;

                if (setButtons == true) {
                    if (buttonBack != null) {
                        buttonBack.Enabled = true;
                    }

                    if (buttonNext != null) {
                        buttonNext.Enabled = true;
                    }
                }
            } else {
                this.Cursor = Cursors.WaitCursor;

                if (setButtons == true) {
                    if (buttonBack != null) {
                        buttonBack.Enabled = false;
                    }

                    if (buttonNext != null) {
                        buttonNext.Enabled = false;
                    }
                }
            }

            // Repaints at once, since the caller keeps the UI thread busy until it returns.
            this.Refresh();
        }

        /// <summary>
        /// Form_Load calls this only when mdiParent is set, so the fixed (50, 50) branch runs only
        /// through other callers.
        /// </summary>
        public void SetLocation() {
            if (mdiParent == null) {
                Location = new System.Drawing.Point(50, 50);
            } else {
                // Centers this form's client area within the parent's client area. Example: parent
                // 1000x700 and this form 800x400 give (100, 150). A parent smaller than this form
                // gives negative coordinates.
                int x = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                int y = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;

                // x and y are computed from the two sizes alone. The parent's own position is not
                // added to them.
                this.Location = new System.Drawing.Point(x, y);
            }
        }

        /// <summary>
        /// CheckAdministratorPrivileges
        /// </summary>
        public bool CheckAdministratorPrivileges() {
            // The result starts as false, so every path except the one where the role check
            // succeeds returns false.
            bool haveAdministratorPrivileges = false;

            // The principal is built from the identity of the running process, so the check
            // reflects that process and not the logged-on account in general.
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());

            // Under UAC, a process run by an administrator account without elevation is not in
            // this role, so the prompt appears there too.
            bool isAdministratorRole = principal.IsInRole(WindowsBuiltInRole.Administrator);

            // The result stays false even when the user answers Yes. The wizard closes either way,
            // and a reopened program would start a new instance. With a null currentModule, Yes
            // does nothing.
            if (isAdministratorRole == false) {
                string confirmDialogMessage = "To use the Convert Wizard, the program needs administrator privileges.  Would you like to reopen the program with administrator privileges?";
                // The question is asked with Yes and No buttons. Any answer other than Yes leaves
                // the program as it is, and Form_Load then closes the wizard.
                DialogResult dialogResult = DisplayMessage(confirmDialogMessage, MessageBoxButtons.YesNo);

                if (dialogResult == DialogResult.Yes) {
                    if (currentModule != null) {
                        currentModule.ReopenWithAdministratorPrivileges();
                    }
                }
            } else {
                haveAdministratorPrivileges = true;
            }

            return haveAdministratorPrivileges;
        }

        /// <summary>
        /// DisplayMessage
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons) {
            // Cancel is the default result. It is returned unchanged when no dialog is shown.
            DialogResult dialogResult = DialogResult.Cancel;

            // A null or empty message shows nothing and returns Cancel, which callers treat like
            // No.
            if (string.IsNullOrEmpty(message) == false) {
                QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions cff = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
                // The message box gets a null first argument, and the call returns the button the
                // user chose.
                dialogResult = cff.MsgBox(null, message, "", messageBoxButtons);
                cff = null;
            }

            return dialogResult;
        }

        /// <summary>
        /// The array is a fixed set of slots where None marks a free one. It is changed in place
        /// and also returned, and nothing changes while convertWizard is null. Example: [JEF, None,
        /// PES] with DST added becomes [JEF, DST, PES]. With JEF removed it becomes [None, DST,
        /// PES].
        /// </summary>
        public ConvertManager.EmbroideryDesignFormat[] SetEmbroideryDesignFormat(ConvertManager.EmbroideryDesignFormat[] embroideryDesignFormats, ConvertManager.EmbroideryDesignFormat currentEmbroideryDesignFormat, bool shouldAdd) {
            // When convertWizard is not null, embroideryDesignFormats must not be null, because
            // its Length is read in both loops.
            bool isFormatFound = false;

            if (convertWizard != null) {
                // remove
                for (int i = 0; i < embroideryDesignFormats.Length; i++) {
                    if (embroideryDesignFormats[i] == currentEmbroideryDesignFormat) {
                        if (shouldAdd == true) {
                            // When adding, a match only sets the flag, so a format that is already
                            // present is not added a second time.
                            isFormatFound = true;
                        } else {
                            // Only the first matching slot is cleared, so a duplicate entry
                            // survives one removal.
                            embroideryDesignFormats[i] = ConvertManager.EmbroideryDesignFormat.NONE;
                            break;
                        }
                    }
                }

                // add
                if (shouldAdd == true && isFormatFound == false) {
                    // The format goes into the first NONE slot. If there is none, the add is
                    // silently dropped. Example: [JEF, PES, DST] with SEW added stays [JEF, PES,
                    // DST].
                    for (int i = 0; i < embroideryDesignFormats.Length; i++) {
                        if (embroideryDesignFormats[i] == ConvertManager.EmbroideryDesignFormat.NONE) {
                            embroideryDesignFormats[i] = currentEmbroideryDesignFormat;
                            break;
                        }
                    }
                }
            }

            // The same array instance is returned, so callers that ignore the return value still
            // see the change.
            return embroideryDesignFormats;
        }
    }
}
