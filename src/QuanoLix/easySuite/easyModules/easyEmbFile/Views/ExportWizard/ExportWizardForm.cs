/*
 * Runs a multi-step export wizard: this form owns the shared controls (title, description,
 * progress bar, Back/Next, file name row, file type radios) and lends them to step objects of type
 * IExportWizard. On Load it creates an ExportManager, builds the first step as
 * ExportWizard_SelectFile, hands it state and controls through SetVariables, and then lets the
 * step load. Back and Next clicks are forwarded to whatever step exportWizard.currentExportWizard
 * points at, after that step's HideControls. Next is wrapped in a busy mode that is always undone.
 * Form_Resize and panelDetails_Resize place controls from fixed margins, and then the first step
 * adjusts its own controls; the chosen file type and browsed file name stay in fields on this
 * form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ExportController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard {
    /// <summary>
    /// Form-level, button and radio handlers plus InitializeVariables, SetTitles and
    /// SetFormFieldValues are virtual, so a derived form can replace them; panelDetails_Resize,
    /// SetVariables, SetMode, SetDelimiters and SetLocation are not.
    /// </summary>
    public class ExportWizardForm : Form {
        #region Variables
        public enum ExportWizardFormType { None, SelectFile, SelectFolder, SelectFileType, Problem, Congratulations };
        /// <summary>
        /// Passed as the first argument of every errorLogger.LogError call in this class.
        /// </summary>
        private const string MODULENAME = "ExportWizardForm.cs";
        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;
        /// <summary>
        /// Receives the exceptions caught in Form_Load, Form_Resize and panelDetails_Resize; those
        /// handlers log them and carry on.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Stays null until InitializeVariables runs during Form_Load, which is why
        /// buttonBrowse_Click and SetTitles check it before use.
        /// </summary>
        public ExportManager exportManager;
        public Point currentLocation = new Point(0, 0);
        /// <summary>
        /// Set in Form_Load to the first step; Back and Next reach the active step through this
        /// object's currentExportWizard, not through the field below.
        /// </summary>
        public IExportWizard exportWizard;
        public IExportWizard currentExportWizard;
        public easyModule currentModule;
        /// <summary>
        /// Null when the form is built through the first two constructors; it is passed unchanged
        /// to the first step.
        /// </summary>
        public TreeNodeCollection treeNodes;
        /// <summary>
        /// Set only by the fourth constructor; when present, Form_Load centres the form on it and
        /// SetVariables passes it to each step.
        /// </summary>
        public Form mdiParent;
        /// <summary>
        /// filePath and fileName are copied into a step by SetVariables; because strings are
        /// immutable, later reassignments here do not reach a step that was already set up.
        /// </summary>
        public string filePath = "";
        public string fileName;
        public string fileExtension;
        /// <summary>
        /// Starts as csv to match the radio button checked in the designer.
        /// </summary>
        public ExportManager.FileType fileType = ExportManager.FileType.CSV;
        public string defaultFileName = "easyEmbFileData";
        /// <summary>
        /// Handed to each step as its formType_From by SetVariables.
        /// </summary>
        public IExportWizard.ExportWizardFormType currentFormType;
        public ExportWizard_SelectFile selectFileForm;
        public ExportWizard_Congratulations congratulationsForm;
        public ExportWizard_Problem problemForm;
        public bool isCancelling = false;
        public string message = "";
        public int errorCode = 0;
        public string errorMessage = "";
        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";
        /// <summary>
        /// buttonBack_Click compares this against None to decide whether Back closes the whole
        /// form.
        /// </summary>
        public IExportWizard.ExportWizardFormType formType_From = IExportWizard.ExportWizardFormType.None;
        public IExportWizard.ExportWizardFormType formType_To = IExportWizard.ExportWizardFormType.None;
        public int currentModuleID = 0;
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;
        /// <summary>
        /// Passed to each step as the same array reference, so a step that changes elements changes
        /// them for this form too.
        /// </summary>
        public string[] infoArray;
        /// <summary>
        /// Pixel gaps used by every placement in Form_Resize and panelDetails_Resize.
        /// </summary>
        public int heightMargin = 10;
        public int widthMargin = 10;
        #endregion
        #region Constructors
        /// <summary>
        /// This overload doesn't call SetDelimiters, so the char delimiter arrays stay null.
        /// </summary>
        public ExportWizardForm(easyModule currentmodule) {
            // Every constructor calls InitializeComponent first, because the designer creates the
            // controls that the later assignments, Form_Load and the resize handlers use.
            InitializeComponent();
            currentModule = currentmodule;
        }
        /// <summary>
        /// With no mdiParent, Form_Load skips SetLocation, so the designer's CenterParent start
        /// position stays in effect.
        /// </summary>
        public ExportWizardForm(int moduleid, easyModule currentmodule) {
            InitializeComponent();
            SetDelimiters();
            currentModuleID = moduleid;
            currentModule = currentmodule;
        }
        /// <summary>
        /// StartPosition must become Manual after InitializeComponent, which sets CenterParent;
        /// otherwise the given location would be ignored.
        /// </summary>
        public ExportWizardForm(TreeNodeCollection treenodes, int moduleid,
            System.Drawing.Point location, easyModule currentmodule) {
            InitializeComponent();
            SetDelimiters();
            treeNodes = treenodes;
            currentModuleID = moduleid;
            StartPosition = FormStartPosition.Manual;
            this.Location = location;
            currentModule = currentmodule;
        }
        /// <summary>
        /// mdiParent is kept here, and Form_Load then uses it to compute a centred Location through
        /// SetLocation.
        /// </summary>
        public ExportWizardForm(TreeNodeCollection treenodes, int moduleid,
        Form mdiparent, easyModule currentmodule) {
            InitializeComponent();
            SetDelimiters();
            treeNodes = treenodes;
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion

        /// <summary>
        /// components stays null unless something assigns it, so the guard skips it; child controls
        /// are released by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The file name label, text box, Browse button, both radio buttons and the progress bar
        /// start hidden. Hooking panelDetails.Resize here means any later size change of that panel
        /// re-runs the child layout.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWizardForm));
            this.pictureBoxTop = new System.Windows.Forms.PictureBox();
            this.panelLeftSide = new System.Windows.Forms.Panel();
            this.panelDetails = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelLine1 = new System.Windows.Forms.Panel();
            this.labelCurrentProcess = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.labelFileName = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.panelLine5 = new System.Windows.Forms.Panel();
            this.radioButtonFileType_CSV = new System.Windows.Forms.RadioButton();
            this.radioButtonFileType_TabDelimited = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            this.panelDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxTop
            // 
            this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
            this.pictureBoxTop.Location = new System.Drawing.Point(0, 3);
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
            this.panelDetails.Controls.Add(this.buttonBack);
            this.panelDetails.Controls.Add(this.buttonNext);
            this.panelDetails.Controls.Add(this.labelFileName);
            this.panelDetails.Controls.Add(this.buttonBrowse);
            this.panelDetails.Controls.Add(this.textBoxFileName);
            this.panelDetails.Controls.Add(this.panelLine5);
            this.panelDetails.Controls.Add(this.radioButtonFileType_CSV);
            this.panelDetails.Controls.Add(this.radioButtonFileType_TabDelimited);
            this.panelDetails.Location = new System.Drawing.Point(144, 0);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size(637, 352);
            this.panelDetails.TabIndex = 2;
            this.panelDetails.Resize += new System.EventHandler(this.panelDetails_Resize);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(13, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(601, 35);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Export Wizard";
            this.labelTitle.AutoSize = true;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(13, 47);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(601, 47);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "Click the Next button to proceed.";
            this.labelDescription.AutoSize = true;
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
            this.labelCurrentProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentProcess.Location = new System.Drawing.Point(13, 105);
            this.labelCurrentProcess.Name = "labelCurrentProcess";
            this.labelCurrentProcess.Size = new System.Drawing.Size(601, 164);
            this.labelCurrentProcess.TabIndex = 45;
            this.labelCurrentProcess.Text = "Current Process";
            this.labelCurrentProcess.AutoSize = true;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(13, 164);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(601, 33);
            this.progressBar.TabIndex = 46;
            this.progressBar.Visible = false;
            this.progressBar.AutoSize = true;
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(358, 304);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(120, 34);
            this.buttonBack.TabIndex = 43;
            this.buttonBack.Text = "<< &Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            this.buttonBack.AutoSize = true;
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(486, 304);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(120, 34);
            this.buttonNext.TabIndex = 44;
            this.buttonNext.Text = "&Next >>";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.AutoSize = true;
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(13, 210);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(84, 20);
            this.labelFileName.TabIndex = 53;
            this.labelFileName.Text = "File Name:";
            this.labelFileName.Visible = false;
            this.labelFileName.AutoSize = true;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(494, 205);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(120, 33);
            this.buttonBrowse.TabIndex = 52;
            this.buttonBrowse.Text = "Browse ...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Visible = false;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            this.buttonBrowse.AutoSize = true;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(146, 208);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(364, 26);
            this.textBoxFileName.TabIndex = 51;
            this.textBoxFileName.Visible = false;
            this.textBoxFileName.AutoSize = true;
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
            // radioButtonFileType_CSV
            // 
            this.radioButtonFileType_CSV.Checked = true;
            this.radioButtonFileType_CSV.Location = new System.Drawing.Point(114, 167);
            this.radioButtonFileType_CSV.Name = "radioButtonFileType_CSV";
            this.radioButtonFileType_CSV.Size = new System.Drawing.Size(364, 35);
            this.radioButtonFileType_CSV.TabIndex = 2;
            this.radioButtonFileType_CSV.TabStop = true;
            this.radioButtonFileType_CSV.Text = "Internet Explorer";
            this.radioButtonFileType_CSV.Visible = false;
            this.radioButtonFileType_CSV.CheckedChanged += new System.EventHandler(this.radioButtonFileType_CSV_CheckedChanged);
            this.radioButtonFileType_CSV.AutoSize = true;
            // 
            // radioButtonFileType_TabDelimited
            // 
            this.radioButtonFileType_TabDelimited.Location = new System.Drawing.Point(114, 237);
            this.radioButtonFileType_TabDelimited.Name = "radioButtonFileType_TabDelimited";
            this.radioButtonFileType_TabDelimited.Size = new System.Drawing.Size(364, 35);
            this.radioButtonFileType_TabDelimited.TabIndex = 4;
            this.radioButtonFileType_TabDelimited.TabStop = true;
            this.radioButtonFileType_TabDelimited.Text = "Safari";
            this.radioButtonFileType_TabDelimited.Visible = false;
            this.radioButtonFileType_TabDelimited.CheckedChanged += new System.EventHandler(this.radioButtonFileType_TabDelimited_CheckedChanged);
            this.radioButtonFileType_TabDelimited.AutoSize = true;
            // 
            // ExportWizardForm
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
            this.Name = "ExportWizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Wizard";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Resize += new System.EventHandler(this.Form_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.panelDetails.ResumeLayout(false);
            this.panelDetails.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Null in the shown code; Dispose checks it before use.
        /// </summary>
        public System.ComponentModel.Container components = null;
        public System.Windows.Forms.PictureBox pictureBoxTop;
        public System.Windows.Forms.Panel panelLeftSide;
        public System.Windows.Forms.Panel panelDetails;
        public System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.Panel panelLine1;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.Label labelCurrentProcess;
        public System.Windows.Forms.Panel panelLine5;
        public System.Windows.Forms.Button buttonBack;
        public System.Windows.Forms.Button buttonNext;
        public System.Windows.Forms.Label labelFileName;
        public System.Windows.Forms.TextBox textBoxFileName;
        public System.Windows.Forms.Button buttonBrowse;
        public System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.RadioButton radioButtonFileType_CSV;
        public System.Windows.Forms.RadioButton radioButtonFileType_TabDelimited;

        #region General Methods
        public virtual void Form_Load(object sender, EventArgs e) {
            try {
                this.InitializeVariables();
                // The process label is emptied and hidden on every load, whatever the designer
                // text says.
                labelCurrentProcess.Text = "";
                labelCurrentProcess.Visible = false;
                // Centring happens only with an mdiParent; otherwise the constructor's Location or
                // the designer's CenterParent applies.
                if (mdiParent != null) {
                    SetLocation();
                }
                // Form_Load order: exportManager is created first, then the first step is built,
                // given the shared controls, loaded, and only then laid out. This lets the step's
                // Form_Resize see its own controls.
                exportWizard = new ExportWizard_SelectFile
                        (treeNodes, currentModuleID, mdiParent, this,
                        labelFileName, textBoxFileName, buttonBrowse);
                // SetVariables must run before the step's Form_Load, or the step would load
                // without the shared controls and exportManager.
                SetVariables(exportWizard);
                exportWizard.Form_Load(sender, e);
                this.Visible = true;
                this.BringToFront();
                this.Refresh();
                // The first full layout happens here, after the step has loaded, so the step's own
                // Form_Resize runs on a prepared step.
                Form_Resize(sender, e);
            } catch (Exception ex) {
                // Exceptions are logged and swallowed, so the form can stay open without a loaded
                // step.
                errorLogger.LogError(MODULENAME, "IForm_Load()", ex.Message, ex.StackTrace, ex);
            }
        }
        /// <summary>
        /// With an 800x400 client area and margins of 10, panelLeftSide spans 10..390. panelDetails
        /// starts at Left 0+144+10 = 154 and is 800-10-154 = 636 wide and 400-10-10 = 380 high.
        /// buttonNext's Top is 380-34-10 = 336.
        /// </summary>
        public virtual void Form_Resize(object sender, EventArgs e) {
            try {
                if (panelLeftSide != null) {
                    // panelLeftSide keeps its Left of 0 from the designer, and only its Top and
                    // Height change here.
                    this.panelLeftSide.Top = heightMargin;
                    this.panelLeftSide.Height = this.ClientSize.Height - this.panelLeftSide.Top - heightMargin;
                }
                if (panelDetails != null) {
                    this.panelDetails.Top = heightMargin;
                    // panelDetails is placed from panelLeftSide, so panelLeftSide has to be sized
                    // first.
                    this.panelDetails.Left = this.panelLeftSide.Left + this.panelLeftSide.Width + widthMargin;
                    // Changing panelDetails' size raises its Resize event, so panelDetails_Resize
                    // runs inside this handler; the button Tops set next use the same formula and
                    // give the same values.
                    this.panelDetails.Width = this.ClientSize.Width - widthMargin - this.panelDetails.Left;
                    this.panelDetails.Height = this.ClientSize.Height - heightMargin - this.panelDetails.Top;
                    // The buttons are children of panelDetails, so their Top is measured from the
                    // panel's height, not from the form's client area.
                    if (buttonNext != null)
                        this.buttonNext.Top = this.panelDetails.Height - this.buttonNext.Height - heightMargin;
                    if (buttonBack != null)
                        this.buttonBack.Top = this.panelDetails.Height - this.buttonBack.Height - heightMargin;
                }
                // This runs after buttonNext has moved, so the line sits above the buttons' new
                // position.
                if (panelLine5 != null && buttonNext != null)
                    panelLine5.Top = buttonNext.Top - this.panelLine5.Height - heightMargin;
                // The step's resize runs last, so it sees the final geometry of the shared
                // controls.
                if (exportWizard != null)
                    exportWizard.Form_Resize(sender, e);
                // Every resize ends with a repaint, so moved controls do not leave stale pixels
                // behind.
                this.BringToFront();
                this.Refresh();
            } catch (Exception ex) {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }
        /// <summary>
        /// Hides first, so the owner's repaint no longer shows the wizard.
        /// </summary>
        public virtual void Form_Closing(object sender, CancelEventArgs e) {
            this.Visible = false;
            if (Owner != null) {
                Owner.Refresh();
            }
        }

        /// <summary>
        /// On the first step, where the From type is None, Back closes the wizard. Otherwise the
        /// current step hides its controls and handles Back itself.
        /// </summary>
        public virtual void buttonBack_Click(object sender, EventArgs e) {
            if (formType_From == IExportWizard.ExportWizardFormType.None) {
                Close();
                return;
            }
            if (exportWizard != null) {
                if (exportWizard.currentExportWizard != null) {
                    // Hiding runs before the step's own Back handler, so the step it goes to
                    // starts with the shared controls hidden.
                    exportWizard.currentExportWizard.HideControls();
                    exportWizard.currentExportWizard.buttonBack_Click(sender, e);
                    return;
                }
            }
        }
        /// <summary>
        /// Buttons are disabled under a wait cursor before the step runs, so a second click can't
        /// start another step while this one works. Afterwards the cursor always returns to
        /// default. On the Congratulations step the buttons are left as the step set them rather
        /// than re-enabled.
        /// </summary>
        public virtual void buttonNext_Click(object sender, EventArgs e) {
            // Busy mode first: wait cursor and both buttons disabled, painted at once by SetMode's
            // Refresh.
            bool defaultMode = false;
            bool setButtons = true;
            SetMode(defaultMode, setButtons);
            try {
            if (exportWizard != null) {
                if (exportWizard.currentExportWizard != null) {
                    exportWizard.currentExportWizard.HideControls();
                    exportWizard.currentExportWizard.buttonNext_Click(sender, e);
                    // currentExportWizard is read again after the step's Next handler has run, so
                    // this checks the step it moved to, not the step that was clicked.
                    if (exportWizard.currentExportWizard.currentFormType ==
                                    IExportWizard.ExportWizardFormType.Congratulations) {
                        setButtons = false;
                    } else {
                        setButtons = true;
                    }
                }
            }
            } finally {
                defaultMode = true;
                SetMode(defaultMode, setButtons);
            }
        }
        /// <summary>
        /// Without an exportManager, the text box gets the previous fileName, which is unset on
        /// first use.
        /// </summary>
        public virtual void buttonBrowse_Click(object sender, EventArgs e) {
            string title = "Export As";
            // Filter order sets the dialog's type list: CSV first, then tab delimited, then all
            // files.
            string filter = "Comma Separated Values (*.csv)|*.csv" +
                "|Tab Delimited (*.txt)|*.txt" +
                "|All files (*.*)|*.*";
            // The suggested name is always the .csv form of defaultFileName, even when fileType is
            // TabDelimited.
            string filename = "easyEmbFileData.csv";
            if (exportManager != null) {
                fileName = exportManager.OpenSaveFileDialog(title, filter, filename);
            }
            textBoxFileName.Text = fileName;
        }
        /// <summary>
        /// CheckedChanged fires on both the radio button being unchecked and the one being checked.
        /// Only the checked one writes fileType, so each switch sets it once.
        /// </summary>
        public virtual void radioButtonFileType_CSV_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonFileType_CSV.Checked) {
                fileType = ExportManager.FileType.CSV;
            }
        }
        public virtual void radioButtonFileType_TabDelimited_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonFileType_TabDelimited.Checked) {
                fileType = ExportManager.FileType.TabDelimited;
            }
        }

        /// <summary>
        /// Dependent controls are placed after the ones they follow: buttonBack after buttonNext,
        /// labelDescription after labelTitle, and panelLine1 after labelDescription. With a
        /// 636-wide panel and 120-wide buttons, buttonNext.Left = 636-10-120 = 506 and
        /// buttonBack.Left = 506-10-120 = 376.
        /// </summary>
        public void panelDetails_Resize(object sender, EventArgs e) {
            // Layout order matters: progressBar is placed from buttonNext's Top as it stands when
            // this handler starts, before buttonNext is moved below. With a 380-high panel, a
            // 34-high button at 380-10-34 = 336 puts the 33-high bar at 336-10-33 = 293.
            try {
                if (progressBar != null) {
                    progressBar.Left = widthMargin;
                    if (buttonNext != null)
                        progressBar.Top = buttonNext.Top - heightMargin - progressBar.Height;
                    if (panelDetails != null)
                        progressBar.Width = panelDetails.Width - widthMargin - progressBar.Left;
                }
                if (buttonNext != null && panelDetails != null) {
                    // Uses the same formula as Form_Resize, so running both handlers leaves the
                    // button in one place.
                    buttonNext.Top = panelDetails.Height - heightMargin - buttonNext.Height;
                    buttonNext.Left = panelDetails.Width - widthMargin - buttonNext.Width;
                }
                if (buttonBack != null) {
                    if (buttonNext != null) {
                        buttonBack.Top = buttonNext.Top;
                        buttonBack.Left = buttonNext.Left - widthMargin - buttonBack.Width;
                    }
                }
                // labelTitle is AutoSize, so its Height, and therefore the Tops of
                // labelDescription and panelLine1 below it, depend on the text and font.
                if (labelTitle != null) {
                    labelTitle.Left = widthMargin;
                    labelTitle.Top = heightMargin;
                }
                if (labelDescription != null) {
                    labelDescription.Left = widthMargin;
                    labelDescription.Top = labelTitle.Top + labelTitle.Height + heightMargin;
                }
                if (panelLine1 != null) {
                    panelLine1.Left = widthMargin;
                    if (labelDescription != null)
                        panelLine1.Top = labelDescription.Top + labelDescription.Height + heightMargin;
                    if (panelDetails != null)
                        panelLine1.Width = panelDetails.Width - widthMargin - panelLine1.Left;
                }
                // panelLine5 is set from the new buttonNext.Top, unlike progressBar above, so it
                // ends 10 pixels above the buttons: 336-10-5 = 321 in the 380-high case.
                if (panelLine5 != null) {
                    panelLine5.Left = widthMargin;
                    if (buttonNext != null) {
                        panelLine5.Top = buttonNext.Top - heightMargin - panelLine5.Height;
                    }
                    if (panelDetails != null) {
                        panelLine5.Width = panelDetails.Width - widthMargin - panelLine5.Left;
                    }
                }
                // Keeps the details panel above panelLeftSide and the picture box wherever they
                // overlap.
                if (panelDetails != null) {
                    panelDetails.BringToFront();
                }
                this.BringToFront();
                this.Refresh();
            } catch (Exception ex) {
                errorLogger.LogError(MODULENAME, "panelProgress_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }
        public virtual void InitializeVariables() {
            // A new manager is created on every Load and bound to currentModule; SetVariables then
            // hands this same instance to the step.
            exportManager = new ExportManager(currentModule);
        }
        /// <summary>
        /// With no exportManager the module name is empty, and the caption reads " Export Wizard".
        /// </summary>
        public virtual void SetTitles() {
            //setting title of wizard:
            string moduleName = "";
            if (exportManager != null) {
                // currentModuleID is still 0 when the form was built with the first constructor.
                moduleName = exportManager.GetModuleName(currentModuleID);
            }
            this.labelTitle.Text = "Export Wizard";
            this.labelDescription.Text =
            "The Export Wizard allows you to export the Available Designs.";
            this.Text = moduleName + " Export Wizard";
        }
        /// <summary>
        /// Empty here, so calling it has no effect unless a derived form overrides it.
        /// </summary>
        public virtual void SetFormFieldValues() {
        }
        /// <summary>
        /// String.Split with one of these arrays breaks on any single character in it. With "x;x"
        /// that means on 'x' or ';', not on the three-character sequence.
        /// </summary>
        public void SetDelimiters() {
            // For example, "-" becomes the one-element array {'-'}.
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }
        /// <summary>
        /// Every step gets the same control instances owned by this form, so steps show and hide
        /// shared controls instead of creating their own. exportManager must already exist here, or
        /// the step receives null.
        /// </summary>
        public void SetVariables(IExportWizard currentWizard) {
            // A null step is skipped without error, and nothing is copied.
            if (currentWizard != null) {
                currentWizard.mdiParent = mdiParent;
                // The step records the step it came from; a From of None makes Back close the
                // wizard.
                currentWizard.formType_From = currentFormType;
                // Each step starts with no target; formType_To is left for the step to set.
                currentWizard.formType_To = IExportWizard.ExportWizardFormType.None;
                currentWizard.filePath = filePath;
                currentWizard.fileName = fileName;
                currentWizard.infoArray = infoArray;
                //set controls:
                currentWizard.panelDetails = this.panelDetails;
                currentWizard.buttonBack = this.buttonBack;
                currentWizard.buttonNext = this.buttonNext;
                currentWizard.labelCurrentProcess = this.labelCurrentProcess;
                currentWizard.labelDescription = this.labelDescription;
                currentWizard.progressBar = this.progressBar;
                currentWizard.panelLine1 = panelLine1;
                currentWizard.panelLine5 = panelLine5;
                currentWizard.radioButtonFileType_CSV = this.radioButtonFileType_CSV;
                currentWizard.radioButtonFileType_TabDelimited = this.radioButtonFileType_TabDelimited;
                currentWizard.exportManager = exportManager;
                //set wizard form:
                currentWizard.exportWizardForm = this;
                // The step points at itself, so Back and Next go to this step until the step
                // replaces currentExportWizard.
                currentWizard.currentExportWizard = currentWizard;
            }
        }

        /// <summary>
        /// Shorthand that always changes the buttons along with the cursor.
        /// </summary>
        public void SetMode(bool defaultMode) {
            bool setButtons = true;
            SetMode(defaultMode, setButtons);
        }
        /// <summary>
        /// defaultMode true means idle, with a default cursor and enabled buttons; false means
        /// busy. setButtons false changes only the cursor. Refresh repaints at once, so the new
        /// state shows before a long step runs.
        /// </summary>
        public void SetMode(bool defaultMode, bool setButtons) {
            // The cursor always changes, while the buttons change only when setButtons is true.
            if (defaultMode) {
                this.Cursor = Cursors.Default;
                if (setButtons) {
                    buttonBack.Enabled = true;
                    buttonNext.Enabled = true;
                }
            } else {
                this.Cursor = Cursors.WaitCursor;
                if (setButtons) {
                    buttonBack.Enabled = false;
                    buttonNext.Enabled = false;
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Centres within the parent's client area. Parent 1200x800 with this 800x400 gives (200,
        /// 200). A parent smaller than this form gives negative coordinates.
        /// </summary>
        public void SetLocation() {
            // Form_Load calls this only when mdiParent is set, so the fixed (50, 50) fallback
            // applies only to other callers.
            if (mdiParent == null) {
                this.Location = new Point(50, 50);
                return;
            }
            // Integer division truncates, so a parent 1201 wide gives (1201-800)/2 = 200.
            int xPos = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
            int yPos = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;
            this.Location = new Point(xPos, yPos);
        }
        #endregion
    }
}
