/*
 * Hosts a multi-step import wizard whose steps share this form's controls. The constructors record
 * the module, its id and an optional parent form. Form_Load then creates an ImportManager bound to
 * the progress bar and status label, builds the source-type step and hands it references to the
 * shared controls through SetVariables. After that, Back, Next, source-type changes and resizing
 * are passed to the current step through importWizard or importWizard.currentImportWizard, while
 * this form lays out the outer panels and switches the wait cursor. Layout runs in two levels:
 * Form_Resize sizes the side and detail panels, which raises panelDetails_Resize to place the
 * buttons, lines and header labels inside.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImportWizard
{
	/// <summary>
	/// This is the host window of the import wizard. It owns the shared controls and the
	/// ImportManager, and passes layout and button clicks to the current step.
	/// </summary>
	public class ImportWizardForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each catch block in this form passes this name to the error logger as the source of the
		/// error.
		/// </summary>
		private const string MODULENAME = "ImportWizardForm.cs";

        public const int INFO_CHARTNAME = 0;
        public const int INFO_CHARTSETNAME = 1;
        public const int INFO_CHARTDESIGNEDBY = 2;
        public const int INFO_CHARTCOMPANY = 3;
        public const int INFO_CHARTCOPYRIGHT = 4;
        public const int INFO_CHARTNOTES = 5;

        /// <summary>
        /// Every catch block in this form sends its exception here and does not rethrow it.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// This is null until Form_Load creates it. SetTitles and buttonBrowse_Click check for
        /// null, and SetVariables copies whatever reference it holds at the moment it runs.
        /// </summary>
        public ImportManager importManager = null;
        /// <summary>
        /// This is the current wizard step. Form_Resize, the Next handler and the source-type
        /// handlers all forward to it, and each skips that work while it is null.
        /// </summary>
        public IImportWizard importWizard = null;
        public easyModule currentModule = null;

        /// <summary>
        /// This is set only by the constructor that takes a parent form. When it is null, Form_Load
        /// neither centres the wizard nor shrinks it to fit.
        /// </summary>
        public System.Windows.Forms.Form mdiParent = null;

        public System.Drawing.Point currentLocation = new System.Drawing.Point(0, 0);

        public string filePath = "";
		public string selectedList = "";
        public bool isCancelling = false;
        public string message = "";

        /// <summary>
        /// These are the gaps in pixels that both resize handlers keep between controls and the
        /// panel edges.
        /// </summary>
        public int heightMargin = 10;
		public int widthMargin = 10;

		public int errorCode = 0;
		public string errorMessage = "";

        /// <summary>
        /// The first two equal the texts InitializeComponent gives buttonBack and buttonNext.
        /// </summary>
        public string buttonText_Back = "<< &Back";
        public string buttonText_Next = "&Next >>";
        public string buttonText_Finish = "&Finish";
        
		public string[] fileNamesList = null;

		/// <summary>
		/// The wizard steps, in order, plus the Problem step for failures.
		/// </summary>
		public enum ImportWizardFormType
		{
			None = 0,
			SelectSourceType = 1,
			SelectFile = 2,
			Import = 3,
			Congratulations = 4,
			Problem = 5,
		}

        /// <summary>
        /// buttonBack_Click treats a formType_From of None as the first step and closes the wizard.
        /// SetVariables hands currentFormType, not formType_From, to the step as its "from" type.
        /// </summary>
        public ImportWizardFormType formType_From = ImportWizardFormType.None;
        public ImportWizardFormType formType_To = ImportWizardFormType.None;
        public ImportWizardFormType currentFormType = ImportWizardFormType.None;

        public int neverActivated = 999999;

		public ImportWizard_SelectSourceType selectSourceTypeForm = null;
		public ImportWizard_SelectFile selectFileForm = null;
		public ImportWizard_Problem problemForm = null;

        /// <summary>
        /// SetVariables copies these into each step. The source-type radio handlers then write the
        /// step's copy, not these fields.
        /// </summary>
        public ImportManager.SourceType sourceType = ImportManager.SourceType.None;
        public ImportManager.FileType fileType = ImportManager.FileType.None;

        /// <summary>
        /// SetDelimiters turns these strings into the char arrays below, so a change here takes
        /// effect only if it is made before that call.
        /// </summary>
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "-";
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;

        /// <summary>
        /// This stays 0 unless a constructor that takes a module id sets it. It is passed to the
        /// ImportManager, to the first step and to GetModuleName.
        /// </summary>
        public int currentModuleID = 0;

        public string[] infoArray = null;


        #region Component Designer variables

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
        public System.Windows.Forms.RadioButton radioButtonSourceType_MyInventorySewingPatterns;
        public System.Windows.Forms.RadioButton radioButtonSourceType_MyWishlistSewingPatterns;
        public System.Windows.Forms.RadioButton radioButtonSourceType_SewingPatternDataPack;
		public System.Windows.Forms.Label labelFileName;
		public System.Windows.Forms.TextBox textBoxFileName;
		public System.Windows.Forms.Button buttonBrowse;
		public System.Windows.Forms.ProgressBar progressBar;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.Container components = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Only currentModule is set here. currentModuleID stays 0, and SetDelimiters is not
        /// called, so the three char delimiter arrays stay null.
        /// </summary>
        public ImportWizardForm(easyModule currentmodule)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Add any constructor code after InitializeComponent call
            currentModule = currentmodule;
		}

        public ImportWizardForm(int moduleid, easyModule currentmodule)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

            // Field initialisers have already run by this point, so SetDelimiters reads the
            // default delimiter strings.
            SetDelimiters();

			// Add any constructor code after InitializeComponent call
            currentModuleID = moduleid;

            currentModule = currentmodule;
		}

        public ImportWizardForm(int moduleid, System.Drawing.Point location, easyModule currentmodule)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            SetDelimiters();

            // Add any constructor code after InitializeComponent call
            currentModuleID = moduleid;

            // Manual lets the given location hold. Otherwise the designer's CenterParent start
            // position would place the form when it is shown.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = location;

            currentModule = currentmodule;
        }

        public ImportWizardForm(int moduleid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            SetDelimiters();

            // Add any constructor code after InitializeComponent call
            currentModuleID = moduleid;

            // A non-null parent turns on SetLocation's centring and the fit check in Form_Load.
            mdiParent = mdiparent;

            currentModule = currentmodule;
        }

        #endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing )
			{
                if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.labelFileName = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.radioButtonSourceType_MyInventorySewingPatterns = new System.Windows.Forms.RadioButton();
            this.radioButtonSourceType_MyWishlistSewingPatterns = new System.Windows.Forms.RadioButton();
            this.radioButtonSourceType_SewingPatternDataPack = new System.Windows.Forms.RadioButton();
            this.panelLine5 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            this.panelDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxTop
            // 
            this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
            this.pictureBoxTop.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxTop.Name = "pictureBoxTop";
            this.pictureBoxTop.Size = new System.Drawing.Size(144, 352);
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
            this.panelDetails.Controls.Add(this.radioButtonSourceType_MyInventorySewingPatterns);
            this.panelDetails.Controls.Add(this.radioButtonSourceType_MyWishlistSewingPatterns);
            this.panelDetails.Controls.Add(this.radioButtonSourceType_SewingPatternDataPack);
            this.panelDetails.Controls.Add(this.panelLine5);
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
            this.labelTitle.Text = "Import Wizard";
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
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(192)));
            this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine1.Enabled = false;
            this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(192)));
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
            this.labelFileName.Location = new System.Drawing.Point(13, 167);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(84, 20);
            this.labelFileName.TabIndex = 53;
            this.labelFileName.Text = "File Name:";
            this.labelFileName.Visible = false;
			this.labelFileName.AutoSize = true;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(494, 161);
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
			this.textBoxFileName.Location = new System.Drawing.Point(114, 164);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Size = new System.Drawing.Size(364, 26);
			this.textBoxFileName.TabIndex = 51;
			this.textBoxFileName.Visible = false;
			this.textBoxFileName.AutoSize = true;
			// 
			// radioButtonSourceType_MyInventorySewingPatterns
			// 
            this.radioButtonSourceType_MyInventorySewingPatterns.Checked = true;
			this.radioButtonSourceType_MyInventorySewingPatterns.Location = new System.Drawing.Point(114, 167);
            this.radioButtonSourceType_MyInventorySewingPatterns.Name = "radioButtonSourceType_MyInventorySewingPatterns";
			this.radioButtonSourceType_MyInventorySewingPatterns.Size = new System.Drawing.Size(364, 35);
            this.radioButtonSourceType_MyInventorySewingPatterns.TabIndex = 2;
            this.radioButtonSourceType_MyInventorySewingPatterns.TabStop = true;
            this.radioButtonSourceType_MyInventorySewingPatterns.Text = "My Inventory SewingPatterns";
			this.radioButtonSourceType_MyInventorySewingPatterns.Visible = false;
            this.radioButtonSourceType_MyInventorySewingPatterns.CheckedChanged += new System.EventHandler(this.radioButtonSourceType_MyInventorySewingPatterns_CheckedChanged);
            this.radioButtonSourceType_MyInventorySewingPatterns.AutoSize = true;
            // 
            // radioButtonSourceType_MyWishlistSewingPatterns
            // 
            this.radioButtonSourceType_MyWishlistSewingPatterns.Checked = true;
            this.radioButtonSourceType_MyWishlistSewingPatterns.Location = new System.Drawing.Point(114, 167);
            this.radioButtonSourceType_MyWishlistSewingPatterns.Name = "radioButtonSourceType_MyWishlistSewingPatterns";
            this.radioButtonSourceType_MyWishlistSewingPatterns.Size = new System.Drawing.Size(364, 35);
            this.radioButtonSourceType_MyWishlistSewingPatterns.TabIndex = 2;
            this.radioButtonSourceType_MyWishlistSewingPatterns.TabStop = true;
            this.radioButtonSourceType_MyWishlistSewingPatterns.Text = "My Wishlist SewingPatterns";
            this.radioButtonSourceType_MyWishlistSewingPatterns.Visible = false;
            this.radioButtonSourceType_MyWishlistSewingPatterns.CheckedChanged += new System.EventHandler(this.radioButtonSourceType_MyWishlistSewingPatterns_CheckedChanged);
            this.radioButtonSourceType_MyWishlistSewingPatterns.AutoSize = true;
            // 
            // radioButtonSourceType_SewingPatternDataPack
            // 
            this.radioButtonSourceType_SewingPatternDataPack.Location = new System.Drawing.Point(114, 167);
            this.radioButtonSourceType_SewingPatternDataPack.Name = "radioButtonSourceType_SewingPatternDataPack";
            this.radioButtonSourceType_SewingPatternDataPack.Size = new System.Drawing.Size(364, 35);
            this.radioButtonSourceType_SewingPatternDataPack.TabIndex = 2;
            this.radioButtonSourceType_SewingPatternDataPack.TabStop = true;
            this.radioButtonSourceType_SewingPatternDataPack.Text = "SewingPattern Data Pack";
            this.radioButtonSourceType_SewingPatternDataPack.Visible = false;
            this.radioButtonSourceType_SewingPatternDataPack.CheckedChanged += new System.EventHandler(this.radioButtonSourceType_SewingPatternDataPack_CheckedChanged);
            this.radioButtonSourceType_SewingPatternDataPack.AutoSize = true;
            // 
            // panelLine5
            // 
            this.panelLine5.BackColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(192)));
			this.panelLine5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLine5.Enabled = false;
            this.panelLine5.ForeColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(192)));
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
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// All setup exceptions are logged rather than thrown, so the form can still show if setup
        /// stops partway.
        /// </summary>
        public virtual void Form_Load(object sender, System.EventArgs e)
		{
			try
			{
                // This virtual hook has an empty body here. It runs before importManager exists,
                // so an override cannot rely on that field.
                InitializeVariables();

                // The status label is emptied and hidden before it is handed to the ImportManager
                // and to the step.
                labelCurrentProcess.Text = "";
                labelCurrentProcess.Visible = false;

                if (mdiParent != null)
                {
                    // Without a parent, the start position set by the designer or the constructor
                    // decides where the form appears. SetLocation's fixed (50, 50) branch is not
                    // reached from here.
                    SetLocation();
                }
				
				// Must be created before SetVariables runs, because SetVariables copies the
				// importManager reference into the step. Reversing the order leaves the step
				// holding null.
				importManager = new ImportManager(progressBar, labelCurrentProcess, currentModuleID, currentModule);

				// The step receives this form and the three radio buttons directly. SetVariables
				// then gives it the rest of the shared controls.
				importWizard = new ImportWizard_SelectSourceType(currentModuleID, mdiParent, this, radioButtonSourceType_MyInventorySewingPatterns, radioButtonSourceType_MyWishlistSewingPatterns, radioButtonSourceType_SewingPatternDataPack);
                SetVariables(importWizard);

                // ImportWizard_SelectSourceType.cs
                importWizard.Form_Load(sender, e);

				// The form is shown from inside Load, so the first step's layout is already
				// visible when the checked state changes and the final resize runs.
				this.Visible = true;
				this.BringToFront();
				this.Refresh();

				// This runs after importWizard exists because the CheckedChanged handlers ignore
				// changes while importWizard is null. The event fires only if the checked state
				// actually changes.
				radioButtonSourceType_MyInventorySewingPatterns.Checked = true;

                if (mdiParent != null)
                {
                    // When the wizard is larger than the parent's client area, it is set to half
                    // the parent's client size and offset by a quarter, which centres it. Example:
                    // a 1200x800 client gives a 600x400 form at (300, 200).
                    if (this.ClientSize.Height > mdiParent.ClientSize.Height || this.ClientSize.Width > mdiParent.ClientSize.Width)
                    {
                        this.Height = mdiParent.ClientSize.Height / 2;
                        this.Width = mdiParent.ClientSize.Width / 2;

                        this.Top = mdiParent.ClientSize.Height / 4;
                        this.Left = mdiParent.ClientSize.Width / 4;
                    }
                }

                // This lays everything out at the final size, including any shrink above, and
                // forwards the resize to the step.
                Form_Resize(sender, e);
			}
			catch (System.Exception e1)
			{
                errorLogger.LogError(MODULENAME, "Form_Load()", e1.Message, e1.StackTrace, e1);
			}
		}

        /// <summary>
        /// The left panel is placed first because panelDetails.Left depends on it. Example: margins
        /// of 10 and a left width of 144 give panelDetails.Left = 164, and a client width of 1000
        /// gives a width of 826. Resizing panelDetails also raises panelDetails_Resize.
        /// </summary>
        public virtual void Form_Resize(object sender, System.EventArgs e)
		{
			try
			{
                if (panelLeftSide != null)
                {
                    // The height fills the client area minus one margin at the top and one at the
                    // bottom. For the designer's 650-high client, that is 650 - 10 - 10 = 630.
                    panelLeftSide.Top = heightMargin;
                    panelLeftSide.Left = widthMargin;

                    panelLeftSide.Height = ClientSize.Height - heightMargin - panelLeftSide.Top;
                }

                if (panelDetails != null)
                {
                    panelDetails.Top = heightMargin;
                    panelDetails.Left = panelLeftSide.Left + panelLeftSide.Width + widthMargin;
                    panelDetails.Width = ClientSize.Width - widthMargin - panelDetails.Left;
                    panelDetails.Height = ClientSize.Height - heightMargin - panelDetails.Top;

                    // Next and Back sit one margin above the panel's bottom edge, so a 630-high
                    // panel and a 34-high Next give 586. panelDetails_Resize places them again
                    // with the same formulas.
                    if (buttonNext != null)
                        buttonNext.Top = panelDetails.Height - buttonNext.Height - heightMargin;

                    if (buttonBack != null)
                        buttonBack.Top = panelDetails.Height - buttonBack.Height - heightMargin;
                }

                if (panelLine5 != null && buttonNext != null)
                    panelLine5.Top = buttonNext.Top - panelLine5.Height - heightMargin;

                // The step lays out its own controls after this form's layout, so it sees the
                // final panel sizes.
                if (importWizard != null)
                    importWizard.Form_Resize(sender, e);

				this.BringToFront();
				this.Refresh();
			}
			catch (System.Exception e1)
			{
                errorLogger.LogError(MODULENAME, "Form_Resize()", e1.Message, e1.StackTrace, e1);
			}
		}

        /// <summary>
        /// The form is hidden first, then the owner repaints the area it covered.
        /// </summary>
        public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            this.Visible = false;

            if (this.Owner != null)
			{
                this.Owner.Refresh();
			}
		}

        public virtual void buttonBack_Click(object sender, System.EventArgs e)
		{
            // On the first step there is nothing to go back to, so Back closes the wizard.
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
                        // Later steps handle Back themselves. This form changes none of its
                        // formType fields here.
                        importWizard.currentImportWizard.buttonBack_Click(sender, e);
                    }
                }
            }
		}

        /// <summary>
        /// Both buttons are disabled while the current step handles Next. The step may leave Back
        /// disabled, so that state is read here and put back after SetMode(true) re-enables both.
        /// Without this, every step would get its Back button re-enabled.
        /// </summary>
        public virtual void buttonNext_Click(object sender, System.EventArgs e)
		{
            SetMode(false);

            // This defaults to false, so Back ends up disabled when there is no step to ask.
            bool isActive = false;

            if (importWizard != null && importWizard.currentImportWizard != null)
            {
                // There is no try block here. If the step throws, SetMode(true) below is skipped
                // and both buttons stay disabled under the wait cursor.
                importWizard.currentImportWizard.buttonNext_Click(sender, e);

                isActive = importWizard.currentImportWizard.buttonBack.Enabled;
            }

			SetMode(true);

            if (importWizard != null && importWizard.currentImportWizard != null)
            {
                // currentImportWizard.buttonBack is this form's buttonBack, shared through
                // SetVariables, so this overrides the Enabled = true just set by SetMode.
                importWizard.currentImportWizard.buttonBack.Enabled = isActive;
            }
		}

        public virtual void buttonBrowse_Click(object sender, System.EventArgs e)
		{
            string title = "Import File";
            // The filter holds four label|pattern pairs, and the dialog lists them in this order.
            string filter = "Text File (*.txt)|*.txt|Comma Separated Values (*.csv)|*.csv|Zipped (*.zip)|*.zip|All files (*.*)|*.*";
			// This local shadows the field filePath, so the field is not updated here. The text
			// box gets an empty string when importManager is null.
			string filePath = ""; 

			if (importManager != null)
			{
				// Whatever the ImportManager returns, an empty string included, replaces the
				// contents of the text box.
				filePath = importManager.OpenFileDialog(title, filter);
			}
			
			textBoxFileName.Text = filePath;
		}

        /// <summary>
        /// Each source-type handler acts only when its button becomes checked, so unchecking a
        /// button never overwrites the source type.
        /// </summary>
        public virtual void radioButtonSourceType_MyInventorySewingPatterns_CheckedChanged(object sender, System.EventArgs e)
		{
            if (radioButtonSourceType_MyInventorySewingPatterns.Checked == true)
			{
				if (importWizard != null)
				{
                    // Only the step's copy of sourceType changes. The form's own sourceType field
                    // keeps its value.
                    importWizard.sourceType = ImportManager.SourceType.MyInventorySewingPatterns;
				}
			}
		}

        public virtual void radioButtonSourceType_MyWishlistSewingPatterns_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonSourceType_MyWishlistSewingPatterns.Checked == true)
            {
                if (importWizard != null)
                {
                    // This follows the inventory handler's pattern and writes the wishlist source
                    // to the step.
                    importWizard.sourceType = ImportManager.SourceType.MyWishListSewingPatterns;
                }
            }
        }

        public virtual void radioButtonSourceType_SewingPatternDataPack_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonSourceType_SewingPatternDataPack.Checked == true)
			{
				if (importWizard != null)
				{
                    importWizard.sourceType = ImportManager.SourceType.SewingPatternDataPack;
				}
			}
		}

        /// <summary>
        /// Order matters here. Back is placed from Next's final position, and each header element
        /// stacks under the one above it. The labels are AutoSize, so their heights follow their
        /// text. Example: a panel height of 352 and Next height of 34 give Next.Top = 352 - 10 - 34
        /// = 308.
        /// </summary>
        public void panelDetails_Resize(object sender, System.EventArgs e)
		{
			try
			{
				if (progressBar != null)
				{
					progressBar.Left = widthMargin;

					if (buttonNext != null)
						progressBar.Top = buttonNext.Top - heightMargin - progressBar.Height;

                    if (panelDetails != null)
                        progressBar.Width = panelDetails.Width - widthMargin - progressBar.Left;
				}

                if (buttonNext != null && panelDetails != null)
				{
                    buttonNext.Top = panelDetails.Height - heightMargin - buttonNext.Height;
                    // Next is right-aligned. For an 826-wide panel and a 120-wide button, its left
                    // edge is 826 - 10 - 120 = 696.
                    buttonNext.Left = panelDetails.Width - widthMargin - buttonNext.Width;
				}

				if (buttonBack != null)
				{
					if (buttonNext != null)
					{
						buttonBack.Top = buttonNext.Top;
						// Back sits one margin to the left of Next. For the same sizes, its left
						// edge is 696 - 10 - 120 = 566.
						buttonBack.Left = buttonNext.Left - widthMargin - buttonBack.Width;
					}
				}

				if (labelTitle != null)
				{
					// The title anchors the header stack at the panel's top-left margin.
					labelTitle.Left = widthMargin;
					labelTitle.Top = heightMargin;
				}

				if (labelDescription != null)
				{
                    labelDescription.Left = widthMargin;
					// This uses labelTitle's height and top, so labelTitle must be positioned
					// first.
					labelDescription.Top = labelTitle.Top + labelTitle.Height + heightMargin;
				}

				if (panelLine1 != null)
				{
					panelLine1.Left = widthMargin;
					if (labelDescription != null)
						panelLine1.Top = labelDescription.Top + labelDescription.Height + heightMargin;
                    if (panelDetails != null)
					    panelLine1.Width = panelDetails.Width - widthMargin - panelLine1.Left;
				}

				if (panelLine5 != null)
				{
					panelLine5.Left = widthMargin;
					if (buttonNext != null)
						panelLine5.Top = buttonNext.Top - heightMargin - panelLine5.Height;
                    if (panelDetails != null)
					    panelLine5.Width = panelDetails.Width - widthMargin - panelLine5.Left;
				}

                if (panelDetails != null)
                    panelDetails.BringToFront();

				this.BringToFront();
				this.Refresh();
			}
			catch (System.Exception e1)
			{
                errorLogger.LogError(MODULENAME, "panelDetails_Resize()", e1.Message, e1.StackTrace, e1);
			}
		}

		#region Utility functions
        // To be implemented inside the methods being overwritten
		public virtual void InitializeVariables()
		{
		}

        public virtual void SetTitles()
        {
            string moduleName = "";
            if (importManager != null)
            {
                // The module name is looked up by id. After the constructor that takes no id, that
                // id is 0.
                moduleName = importManager.GetModuleName(currentModuleID);
            }

            // These fixed texts replace the description text set in the designer.
            this.labelTitle.Text = "Import Wizard";
            this.labelDescription.Text = "The Import Wizard allows you to import a file into the program.";
            // moduleName stays empty when importManager is null, which leaves the caption as "
            // Import Wizard".
            this.Text = moduleName + " Import Wizard";
        }

		public virtual void SetFormFieldValues()
		{
		}

        /// <summary>
        /// As a char array, "x;x" holds the separate characters x, ; and x, not the three-character
        /// sequence.
        /// </summary>
        public void SetDelimiters()
        {
            // Each string becomes an array of its characters, so "-" gives a one-element array.
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }

        /// <summary>
        /// The step gets references to this form's own controls, not copies, so the step moves and
        /// fills them directly. It is also made its own currentImportWizard, which the Back and
        /// Next handlers delegate to.
        /// </summary>
        public void SetVariables(IImportWizard currentWizard)
        {
            if (currentWizard != null)
            {
                // Each value is assigned once, so the step sees the form's values as they are now.
                // Later reassignments of the form's own fields do not reach it.
                currentWizard.mdiParent = mdiParent;

                // The step's "from" is this form's current type, not formType_From.
                currentWizard.formType_From = currentFormType;
                currentWizard.formType_To = formType_To;

                currentWizard.fileNamesList = fileNamesList;
                currentWizard.sourceType = sourceType;
                currentWizard.infoArray = infoArray;

                currentWizard.currentModule = currentModule;
                currentWizard.currentModuleID = currentModuleID;
                
                currentWizard.panelDetails = panelDetails;

                currentWizard.buttonBack = buttonBack;
                currentWizard.buttonNext = buttonNext;

                currentWizard.labelCurrentProcess = labelCurrentProcess;
                currentWizard.labelDescription = labelDescription;
                
                currentWizard.progressBar = progressBar;
                
                currentWizard.panelLine1 = panelLine1;
                currentWizard.panelLine5 = panelLine5;
                
                currentWizard.radioButtonSourceType_MyInventorySewingPatterns = radioButtonSourceType_MyInventorySewingPatterns;
                currentWizard.radioButtonSourceType_MyWishlistSewingPatterns = radioButtonSourceType_MyWishlistSewingPatterns;
                currentWizard.radioButtonSourceType_SewingPatternDataPack = radioButtonSourceType_SewingPatternDataPack;

                currentWizard.labelFileName = labelFileName;
                currentWizard.textBoxFileName = textBoxFileName;
                currentWizard.buttonBrowse = buttonBrowse;

                currentWizard.currentImportWizard = currentWizard;
                currentWizard.importManager = importManager;
            }
        }

		/// <summary>
		/// Refresh paints the wait cursor and the disabled buttons before a long step runs on the
		/// UI thread.
		/// </summary>
		public void SetMode(bool defaultMode)
		{
			// True restores the normal cursor and enables both buttons. False shows the wait
			// cursor and disables them.
			if (defaultMode == true)
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;

				buttonBack.Enabled = true;
				buttonNext.Enabled = true;
			}
			else
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				buttonBack.Enabled = false;
				buttonNext.Enabled = false;
			}

			this.Refresh();
		}

        /// <summary>
        /// Centres the form in the parent's client area. Example: a 1400x900 parent and a 1000x650
        /// form give (200, 125). The result is negative when the form is larger than the parent,
        /// and Form_Load then shrinks the form.
        /// </summary>
        public void SetLocation()
        {
            if (mdiParent == null )
            {
                this.Location = new Point(50,50);
            }else{

                int x = (mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
                int y = (mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;

                this.Location = new Point(x, y);
            }
        }
		#endregion
	}
}
