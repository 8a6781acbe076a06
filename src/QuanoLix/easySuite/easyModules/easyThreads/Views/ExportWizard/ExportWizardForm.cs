/*
 * Runs a multi-step export wizard in a Windows Forms dialog. The form owns the shared controls:
 * title, description, progress bar, Back and Next buttons, and the file name box. It hands these
 * controls to a step object of type IExportWizard. On load it builds an ExportManager, creates the
 * file-selection step, copies its own state and controls into that step with SetVariables, and
 * then calls the step's Form_Load. Back and Next clicks go to whichever step currentExportWizard
 * points at, and two resize handlers lay out the outer frame and the details panel before the step
 * lays out its own controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;

using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ExportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ExportWizard
{
    public class ExportWizardForm : System.Windows.Forms.Form
    {
		#region Variables

		#region Constants

		/// <summary>
		/// Passed as the source name in every errorLogger.LogError call in this form.
		/// </summary>
		private const string MODULENAME = "ExportWizardForm.cs";

		public const int INFO_CHARTNAME                 = 0;
		public const int INFO_CHARTSETNAME              = 1;
		public const int INFO_CHARTDESIGNEDBY           = 2;
		public const int INFO_CHARTCOMPANY              = 3;
		public const int INFO_CHARTCOPYRIGHT            = 4;
		public const int INFO_CHARTNOTES                = 5;

		#endregion


		/// <summary>
		/// Receives the exceptions caught by Form_Load and the two resize handlers, which log them
		/// and do not rethrow them.
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Created in InitializeVariables on load and shared with each step through SetVariables;
		/// until then buttonBrowse_Click and SetTitles skip it.
		/// </summary>
		public ExportManager exportManager = null;
		/// <summary>
		/// The step object that receives Back, Next and resize calls; Form_Load sets it to the
		/// file-selection step.
		/// </summary>
		public IExportWizard exportWizard = null;

		public easyModule currentModule = null;

		public OpenChartsManager openChartsManager = null;

		/// <summary>
		/// Stored as a plain reference rather than as the form's MdiParent property; Form_Load uses
		/// it for centring and passes it on to the steps.
		/// </summary>
		public System.Windows.Forms.Form mdiParent = null;
		public System.Drawing.Point currentLocation = new Point(0, 0);

		public string filePath = "";
		public string fileName;
		public string fileExtension;
		public ExportManager.FileType fileType = ExportManager.FileType.CSV;
		public string defaultFileName = "easythreadsData";

		public IExportWizard.ExportWizardFormType currentFormType = IExportWizard.ExportWizardFormType.None;

		public ExportWizard_SelectFile selectFileForm = null;
		public ExportWizard_Congratulations congratulationsForm = null;
		public ExportWizard_Problem problemForm = null;

		/// <summary>
		/// Nothing in this form reads or sets this flag after its initial value.
		/// </summary>
		public bool isCancelling = false;

		public string message = "";
		public int errorCode = 0;
		public string errorMessage = "";

		public string buttonText_Back = "<< &Back";
		public string buttonText_Next = "&Next >>";
		public string buttonText_Finish = "&Finish";

		/// <summary>
		/// Checked by buttonBack_Click: while it is None, its initial value, Back closes the dialog
		/// instead of going to a step.
		/// </summary>
		public IExportWizard.ExportWizardFormType formType_From = IExportWizard.ExportWizardFormType.None;
		public IExportWizard.ExportWizardFormType formType_To = IExportWizard.ExportWizardFormType.None;

		public string dashDelimiter = "-";
		/// <summary>
		/// Turned into a three-character array by SetDelimiters; if passed to String.Split, each of
		/// its characters would act as a separate separator.
		/// </summary>
		public string specialDelimiter = "x;x";
		public string slashDelimiter = "-";
		/// <summary>
		/// These arrays stay null when the form is built through the parameterless or module-only
		/// constructor, since only the other constructors call SetDelimiters.
		/// </summary>
		public char[] charDashDelimiter;
		public char[] charSpecialDelimiter;
		public char[] charSlashDelimiter;
		public string[] infoArray = null;

		public int currentModuleID = 0;

		/// <summary>
		/// Pixel gaps used by both layout handlers between the frame edge, panels, buttons and
		/// lines.
		/// </summary>
		public int heightMargin = 10;
		public int widthMargin = 10;

        public System.Windows.Forms.PictureBox pictureBoxTop;
        public System.Windows.Forms.Panel panelLeftSide;
        public System.Windows.Forms.Panel panelDetails;
        public System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.Panel panelLine1;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.Label labelCurrentProcess;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		public System.ComponentModel.Container components = null;
        public System.Windows.Forms.Panel panelLine5;
        public System.Windows.Forms.Button buttonBack;
        public System.Windows.Forms.Button buttonNext;
        public System.Windows.Forms.Label labelFileName;
        public System.Windows.Forms.TextBox textBoxFileName;
        public System.Windows.Forms.Button buttonBrowse;
        public System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.Label labelD7;
        public System.Windows.Forms.LinkLabel linkLabelD7;
        public System.Windows.Forms.Panel panelD7Line;
        #endregion


        #region Constructors

		/// <summary>
		/// Leaves openChartsManager, currentModule and the delimiter arrays null, and module id 0.
		/// </summary>
		public ExportWizardForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public ExportWizardForm(easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.currentModule = currentmodule;
		}

		/// <summary>
		/// currentModule stays null and is passed to ExportManager as null in InitializeVariables.
		/// </summary>
		public ExportWizardForm(int moduleid)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    SetDelimiters();
		
			this.currentModuleID = moduleid;
		}

		public ExportWizardForm(int moduleid, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    SetDelimiters();
		
			this.currentModuleID = moduleid;
			this.currentModule = currentmodule;
		}

		/// <summary>
		/// Switching StartPosition to Manual after InitializeComponent, which set CenterParent, is
		/// what makes the given Location take effect when the form is shown.
		/// </summary>
		public ExportWizardForm(OpenChartsManager openchartsmanager, int moduleid, System.Drawing.Point location)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    SetDelimiters();

			this.openChartsManager = openchartsmanager;

			this.currentModuleID = moduleid;

			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Location = location;
		}

		public ExportWizardForm(OpenChartsManager openchartsmanager, int moduleid, System.Drawing.Point location, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    SetDelimiters();

			this.openChartsManager = openchartsmanager;

			this.currentModuleID = moduleid;

			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Location = location;

			this.currentModule = currentmodule;
		}

		/// <summary>
		/// No Location is set here; Form_Load centres the dialog over mdiparent through SetLocation
		/// instead.
		/// </summary>
		public ExportWizardForm(OpenChartsManager openchartsmanager, int moduleid, System.Windows.Forms.Form mdiparent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    SetDelimiters();

			this.openChartsManager = openchartsmanager;

			this.currentModuleID = moduleid;

			this.mdiParent = mdiparent;
		}

		public ExportWizardForm(OpenChartsManager openchartsmanager, int moduleid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    SetDelimiters();

			this.openChartsManager = openchartsmanager;

			this.currentModuleID = moduleid;

			this.mdiParent = mdiparent;

			this.currentModule = currentmodule;
		}

		#endregion


        #region Destructor

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases designer components; during finalisation only
			// the base class runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion


		#region Form Code

		/// <summary>
		/// Designer layout: the positions and sizes set here are starting values that Form_Resize
		/// and panelDetails_Resize replace at run time, and AcceptButton makes Enter trigger Next.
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
            this.labelD7 = new System.Windows.Forms.Label();
            this.linkLabelD7 = new System.Windows.Forms.LinkLabel();
            this.panelD7Line = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            this.panelDetails.SuspendLayout();
            this.SuspendLayout();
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
            this.textBoxFileName.Location = new System.Drawing.Point(114, 208);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(364, 26);
            this.textBoxFileName.TabIndex = 51;
            this.textBoxFileName.Visible = false;
            this.textBoxFileName.AutoSize = true;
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
            // labelD7
            // 
            this.labelD7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelD7.Location = new System.Drawing.Point(74, 355);
            this.labelD7.Name = "labelD7";
            this.labelD7.Size = new System.Drawing.Size(467, 18);
            this.labelD7.TabIndex = 58;
            this.labelD7.Text = "Powered by the Sample Partner Design Conversion Engine ";
            this.labelD7.AutoSize = true;
            // 
            // linkLabelD7
            // 
            this.linkLabelD7.AutoSize = true;
            this.linkLabelD7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelD7.Location = new System.Drawing.Point(501, 355);
            this.linkLabelD7.Name = "linkLabelD7";
            this.linkLabelD7.Size = new System.Drawing.Size(180, 17);
            this.linkLabelD7.TabIndex = 59;
            this.linkLabelD7.TabStop = true;
            this.linkLabelD7.Text = "www.partner.example";
            // 
            // panelD7Line
            // 
            this.panelD7Line.BackColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(192)));
            this.panelD7Line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelD7Line.Enabled = false;
            this.panelD7Line.ForeColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(192)));
            this.panelD7Line.Location = new System.Drawing.Point(3, 354);
            this.panelD7Line.Name = "panelD7Line";
            this.panelD7Line.Size = new System.Drawing.Size(768, 6);
            this.panelD7Line.TabIndex = 60;
            // 
            // ExportWizardForm
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.panelD7Line);
            this.Controls.Add(this.linkLabelD7);
            this.Controls.Add(this.pictureBoxTop);
            this.Controls.Add(this.panelLeftSide);
            this.Controls.Add(this.panelDetails);
            this.Controls.Add(this.labelD7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportWizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Wizard";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.Resize += new System.EventHandler(this.Form_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.panelDetails.ResumeLayout(false);
            this.panelDetails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		public virtual void Form_Load(object sender, System.EventArgs e)
		{
			// Any exception is logged and swallowed, so a failure part way leaves the dialog open
			// with whatever setup had finished.
			try
			{
				// Must run before the step is created, because SetVariables copies exportManager
				// into the step.
				InitializeVariables();

				if(this.labelCurrentProcess != null)
				{
					this.labelCurrentProcess.Text = "";
					// The status label starts empty and hidden; the ExportManager received it in
					// InitializeVariables.
					this.labelCurrentProcess.Visible = false;
				}

				if(this.mdiParent != null)
				{
					SetLocation();
				}

				// The first page is always the file-selection step, which gets the file name
				// label, box and Browse button directly.
				this.exportWizard = new ExportWizard_SelectFile(this.openChartsManager, this.currentModuleID, mdiParent, this, this.labelFileName, this.textBoxFileName, this.buttonBrowse);
				// Copies the shared controls and state into the step before its Form_Load runs, so
				// the step's load already sees them.
				SetVariables(this.exportWizard);
				this.exportWizard.Form_Load(sender, e);

				this.Visible = true;
				this.BringToFront();
				this.Refresh();

				// Runs the layout once after the step has loaded, so the step's controls are
				// placed by the step's own Form_Resize.
				this.Form_Resize(sender, e);
			}
			catch(System.Exception error)
			{
				errorLogger.LogError(MODULENAME, "IForm_Load()", error.Message, error.StackTrace, error);
			}
		}

		public virtual void Form_Resize(object sender, System.EventArgs e)
		{
			try
			{

				// Example with ClientSize 800x400 and an 18-pixel footer label: the label's Top is
				// 400 - 18 - 3 = 379.
				int bottomMargin = 3;

				if(this.labelD7 != null)
				{
					this.labelD7.Top = this.ClientSize.Height - this.labelD7.Height - bottomMargin;
					// Centres the footer label and link as a pair, using their combined width.
					this.labelD7.Left = (this.ClientSize.Width - (this.labelD7.Width + this.linkLabelD7.Width)) / 2;
				}
			
				if(this.linkLabelD7 != null && this.labelD7 != null)
				{
					this.linkLabelD7.Top = this.labelD7.Top;
					this.linkLabelD7.Left = this.labelD7.Left + this.labelD7.Width + this.widthMargin;
				}
			
				if(this.panelD7Line != null)
				{
					// With the 800-pixel client width the line runs from x = 10 and is 800 - 10 -
					// 10 = 780 wide, sitting 3 pixels above the link (Top 376 in the example).
					this.panelD7Line.Left = widthMargin;
					this.panelD7Line.Width = this.ClientSize.Width - this.widthMargin - panelD7Line.Left;

					if(this.linkLabelD7 != null)
					{
						this.panelD7Line.Top = this.linkLabelD7.Top - bottomMargin;
					}
				}

				if(this.panelLeftSide != null)
				{
					this.panelLeftSide.Top = this.heightMargin;
					// Must follow the panelD7Line placement, because the height comes from its
					// Top; in the example 376 - 3 - 10 = 363.
					if(this.panelD7Line != null) this.panelLeftSide.Height = this.panelD7Line.Top - bottomMargin - this.panelLeftSide.Top;
				}
			
				// Makes the line span from its Top down to the link's Top, 3 pixels with the
				// bottomMargin used above.
				if(this.panelD7Line != null && this.linkLabelD7 != null)this.panelD7Line.Height = this.linkLabelD7.Top - this.panelD7Line.Top;

				if(this.panelDetails != null)
				{
					this.panelDetails.Top = this.heightMargin;
					// Depends on panelLeftSide without a null check; in the example Left is 0 +
					// 144 + 10 = 154, Width is 800 - 10 - 154 = 636 and Height is 376 - 10 - 10 =
					// 356.
					this.panelDetails.Left = this.panelLeftSide.Left + this.panelLeftSide.Width + this.widthMargin;
					this.panelDetails.Width = this.ClientSize.Width - this.widthMargin - panelDetails.Left;
					if(this.panelD7Line != null) this.panelDetails.Height = this.panelD7Line.Top - this.heightMargin - panelDetails.Top;
	
					// Button Tops are measured inside panelDetails, so a 34-pixel button lands at
					// 356 - 34 - 10 = 312.
					if(this.buttonNext != null)this.buttonNext.Top = this.panelDetails.Height - this.buttonNext.Height - this.heightMargin;
					if(this.buttonBack != null)this.buttonBack.Top = this.panelDetails.Height - this.buttonBack.Height - this.heightMargin;
				}

				if(this.panelLine5 != null && this.buttonNext != null)this.panelLine5.Top = this.buttonNext.Top - this.panelLine5.Height - this.heightMargin;
			
				if(this.labelD7 != null)this.labelD7.BringToFront();
				if(this.linkLabelD7 != null)this.linkLabelD7.BringToFront();

				// The step's own layout runs last, after the frame and shared controls are in
				// place.
				if(this.exportWizard != null)this.exportWizard.Form_Resize(sender, e);

				this.BringToFront();
				this.Refresh();
			}
			catch(System.Exception error)
			{
				errorLogger.LogError(MODULENAME, "Form_Resize()", error.Message, error.StackTrace, error);
			}
		}

		public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Hides the form before it closes and then repaints the owner.
			this.Visible = false;

			if(this.Owner != null)
			{
				this.Owner.Refresh();
			}
		}

		public virtual void buttonBack_Click(object sender, System.EventArgs e)
		{
			if(this.formType_From == IExportWizard.ExportWizardFormType.None)
			{
				// Back closes the dialog only while formType_From is None; otherwise the current
				// step hides its controls and handles Back itself.
				Close();
			}
			else
			{
				if(this.exportWizard != null)
				{
					if(this.exportWizard.currentExportWizard != null)
					{
						this.exportWizard.currentExportWizard.HideControls();
						this.exportWizard.currentExportWizard.buttonBack_Click(sender, e);
					}
				}
			}
		}

		public virtual void buttonNext_Click(object sender, System.EventArgs e)
		{
			bool defaultMode = false;
			bool setButtons = true;

			// Locks the dialog before the step runs: wait cursor, and both buttons disabled.
			SetMode(defaultMode, setButtons);

			try
			{
			if(this.exportWizard != null)
			{
				if(this.exportWizard.currentExportWizard != null)
				{
					this.exportWizard.currentExportWizard.HideControls();
					this.exportWizard.currentExportWizard.buttonNext_Click(sender, e);

					// When the step has reached the Congratulations page, the finally block leaves
					// the buttons as they are and only restores the cursor.
					if(this.exportWizard.currentExportWizard.currentFormType == IExportWizard.ExportWizardFormType.Congratulations)
					{
						setButtons = false;
					}
					else
					{
						setButtons = true;
					}
				}
			}
			}
			finally
			{
				// Runs even if the step throws; the exception still propagates, and with
				// setButtons true in that case both buttons are enabled again.
				defaultMode = true;
				SetMode(defaultMode, setButtons);
			}
		}

		public virtual void buttonBrowse_Click(object sender, System.EventArgs e)
		{
            string strtitle = "Export As";
            string strfilefilter = "Comma Separated Values (*.csv)|*.csv|Tab Delimited (*.txt)|*.txt|All files (*.*)|*.*";
			if(this.exportManager != null)
			{
                string strfilename = this.exportManager.GetSuggestedFileName();
                this.fileName = this.exportManager.OpenSaveFileDialog(strtitle, strfilefilter, strfilename);
			}
			// Runs whether or not a manager exists, so without one the box shows the current
			// fileName value, which may be null.
			this.textBoxFileName.Text = fileName;
		}

        /// <summary>
        /// Lays out the controls inside panelDetails: Next at bottom right, Back to its left, the
        /// progress bar and lower line above the buttons, and the title, description and upper line
        /// stacked from the top.
        /// </summary>
        public void panelDetails_Resize(object sender, System.EventArgs e)
        {
            try
            {

                if(this.progressBar != null)
                {
                    this.progressBar.Left = this.widthMargin;
                    if(this.buttonNext != null) this.progressBar.Top = this.buttonNext.Top - this.heightMargin - this.progressBar.Height;
                    if(this.panelDetails != null) this.progressBar.Width = this.panelDetails.Width - this.widthMargin - this.progressBar.Left;
                }

                if(this.buttonNext != null && this.panelDetails != null)
                {
                    this.buttonNext.Top = this.panelDetails.Height - this.heightMargin - this.buttonNext.Height;
                    this.buttonNext.Left = this.panelDetails.Width - this.widthMargin - this.buttonNext.Width;
                }

                if(this.buttonBack != null)
                {
                    if(this.buttonNext != null)
                    {
                    this.buttonBack.Top = this.buttonNext.Top;
                    // Places Back one margin to the left of Next on the same row; with a 636-pixel
                    // panel and 120-pixel buttons, Next sits at 506 and Back at 376.
                    this.buttonBack.Left = this.buttonNext.Left - this.widthMargin - this.buttonBack.Width;
                    }
                }

                if(this.labelTitle != null)
                {
                    this.labelTitle.Left = this.widthMargin;
                    this.labelTitle.Top = this.heightMargin;
                }

                if(this.labelDescription != null)
                {
                    this.labelDescription.Left = this.widthMargin;
                    // Uses labelTitle without a null check, so the description is stacked one
                    // margin below the title.
                    this.labelDescription.Top = labelTitle.Top + labelTitle.Height + this.heightMargin;
                }

                if(this.panelLine1 != null)
                {
                    this.panelLine1.Left = this.widthMargin;
                    if(this.labelDescription != null) this.panelLine1.Top = this.labelDescription.Top + this.labelDescription.Height + this.heightMargin;
                    if(this.panelDetails != null) this.panelLine1.Width = this.panelDetails.Width - this.widthMargin - this.panelLine1.Left;
                }

                if(this.panelLine5 != null)
                {
                    this.panelLine5.Left = this.widthMargin;
                    if(this.buttonNext != null) this.panelLine5.Top = this.buttonNext.Top - this.heightMargin - this.panelLine5.Height;
                    if(this.panelDetails != null) this.panelLine5.Width = this.panelDetails.Width - this.widthMargin - panelLine5.Left;
                }

                if(this.panelDetails != null)this.panelDetails.BringToFront();
                this.BringToFront();
                this.Refresh();
            }
            catch(System.Exception error)
            {
                errorLogger.LogError(MODULENAME, "panelProgress_Resize()", error.Message, error.StackTrace, error);
            }
        }

		public virtual void InitializeVariables()
		{
      
			// A fresh ExportManager is created on each call and is tied to the progress bar and
			// status label, which it receives here.
			this.exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager, this.currentModule);

		}

		public virtual void SetTitles()
		{
			string modulename = "";
			
			if(this.exportManager != null)
			{
				// Without an ExportManager the window caption becomes " Export Wizard" with a
				// leading space.
				modulename = this.exportManager.GetModuleName(this.currentModuleID);
			}


			if(this.labelTitle != null)
			{
				this.labelTitle.Text = "Export Wizard";
			}

			if(this.labelDescription != null)
			{
                this.labelDescription.Text = "The Export Wizard allows you to export the data from the program to a file.";
			}

            this.Text = modulename + " Export Wizard";
		}

		public virtual void SetFormFieldValues()
		{

		}

		/// <summary>
		/// Each array holds the string's characters one by one; a null string leaves its array
		/// unchanged.
		/// </summary>
		public void SetDelimiters()
		{
		    if(this.dashDelimiter != null)
		    {
		        this.charDashDelimiter = dashDelimiter.ToCharArray();
		    }

		    if(this.specialDelimiter != null)
		    {
		        this.charSpecialDelimiter = specialDelimiter.ToCharArray();
		    }

		    if(this.slashDelimiter != null)
		    {
		        this.charSlashDelimiter = slashDelimiter.ToCharArray();
		    }
		}

		public void SetVariables(IExportWizard currentWizard)
		{
			if(currentWizard != null)
			{
                currentWizard.mdiParent = this.mdiParent;

                // The step's formType_From takes this form's currentFormType, which starts as
                // None.
                currentWizard.formType_From = this.currentFormType;
				currentWizard.formType_To = IExportWizard.ExportWizardFormType.None;

                currentWizard.filePath = this.filePath;
                currentWizard.fileName = this.fileName;
                currentWizard.infoArray = this.infoArray;

				// The step receives the same control instances this form displays, so anything the
				// step changes on them shows in this dialog.
				currentWizard.panelDetails = this.panelDetails;

				currentWizard.buttonBack = this.buttonBack;
				currentWizard.buttonNext = this.buttonNext;

				currentWizard.labelCurrentProcess = this.labelCurrentProcess;
				currentWizard.labelDescription = this.labelDescription;
				currentWizard.progressBar = this.progressBar;

				currentWizard.panelLine1 = this.panelLine1;
				currentWizard.panelLine5 = this.panelLine5;

				currentWizard.buttonBrowse = this.buttonBrowse;
				currentWizard.textBoxFileName = this.textBoxFileName;

				currentWizard.exportManager = this.exportManager;
				currentWizard.exportWizardForm = this;
				// The step points at itself, which makes it the target of the form's Back, Next
				// and resize forwarding.
				currentWizard.currentExportWizard = currentWizard;
			}
		}

		/// <summary>
		/// Shorthand that always switches the buttons along with the cursor.
		/// </summary>
		public void SetMode(bool defaultMode)
		{
			bool enableButtons = true;
			SetMode(defaultMode, enableButtons);
		}

		/// <summary>
		/// defaultMode true restores the arrow cursor and, with setButtons, enables Back and Next;
		/// false shows the wait cursor and disables them; setButtons false changes only the cursor.
		/// </summary>
		public void SetMode(bool defaultMode, bool setButtons)
		{
			if(defaultMode)
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;

				if(setButtons)
				{
					if(this.buttonBack != null)
					{
						this.buttonBack.Enabled = true;
					}

					if(this.buttonNext != null)
					{
						this.buttonNext.Enabled = true;
					}
				}
			}
			else
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				
				if(setButtons)
				{
					if(this.buttonBack != null)
					{
						this.buttonBack.Enabled = false;
					}

					if(this.buttonNext != null)
					{
						this.buttonNext.Enabled = false;
					}
				}
			}

			// Repaints at once, so the cursor and button state show before any long step work
			// begins.
			this.Refresh();
		}

		/// <summary>
		/// Centres the dialog in the parent's client area. A parent of 1024x768 and a dialog of
		/// 800x400 give an offset of (112, 184) from the parent's client origin. A parent smaller
		/// than the dialog gives negative offsets.
		/// Without a parent the dialog goes to (50, 50).
		/// </summary>
		public void SetLocation()
		{
			if(this.mdiParent == null)
			{
				this.Location = new Point(50, 50);
			}
			else
			{
				// Integer division rounds toward zero, so an odd gap such as 1025 - 800 = 225
				// gives 112.
				int width = (this.mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
				int height = (this.mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;

				// PointToScreen turns the parent's client origin into screen coordinates, and the
				// offsets are then added to that point.
				Point origin = this.mdiParent.PointToScreen(Point.Empty);
				this.Location = new Point(origin.X + width, origin.Y + height);
			}
		}

		#endregion

        #region Enums

		/// <summary>
		/// Numbers the wizard's pages from None (0) to Congratulations (5); None is also what a new
		/// field of this enum type holds by default.
		/// </summary>
		public enum ExportWizardFormType
		{
			None = 0,
			SelectFile = 1,
			SelectFolder = 2,
			SelectFileType = 3,
			Problem = 4,
			Congratulations = 5
		}

        #endregion

    }
}
