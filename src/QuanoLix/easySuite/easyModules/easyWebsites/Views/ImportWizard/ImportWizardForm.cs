/*
 * The form is a fixed dialog that builds every wizard control itself and lays them out on one
 * details panel. On Load it creates an ImportManager, which drives the progress bar and status
 * label. It then creates a browser-type step, copies its own fields and control references into
 * that step, and runs the step's own Load. After that, Back, Next and resize events pass from the
 * form to the step. The radio-button handlers keep browserType the same on the form and on the
 * step. The order InitializeComponent, then Load, then SetVariables, then the step's Form_Load
 * matters, because each stage uses what the one before it created.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using QuanoLix;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.Logger;


using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ImportWizard
{
	/// <summary>
	/// This is the host dialog for the import wizard. It owns the shared controls and passes them
	/// to the current step object through IImportWizard.
	/// </summary>
	public class ImportWizardForm: System.Windows.Forms.Form
	{
		/// <summary>
		/// Every errorLogger.LogError call in this class passes this as the source name, together
		/// with the failing method's name.
		/// </summary>
		private const string MODULENAME = @"ImportWizardForm.cs";

		public const int INFO_CHARTNAME= 0;
		public const int INFO_CHARTSETNAME= 1;
		public const int INFO_CHARTDESIGNEDBY= 2;
		public const int INFO_CHARTCOMPANY= 3;
		public const int INFO_CHARTCOPYRIGHT= 4;
		public const int INFO_CHARTNOTES= 5;

		/// <summary>
		/// Of the three fields typed with this enum, only formType_From is read in this class, by
		/// buttonBack_Click.
		/// </summary>
		public enum ImportWizardFormType
		{
			None,
			SelectFile,
			SelectBrowserType,
			Problem,
			Congrats
		}

		/// <summary>
		/// Form_Load creates the manager, so it is null until then. buttonBrowse_Click and
		/// SetTitles check it before use.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController.ImportManager importManager;

		/// <summary>
		/// The step object, null until Form_Load assigns it. Form_Resize and the radio handlers
		/// test it first, because resize and CheckedChanged can fire before Load.
		/// </summary>
		public IImportWizard importWizard;
		
		public QuanoLix.easySuite.Controllers.Logger.ErrorLogger errorLogger= new QuanoLix.easySuite.Controllers.Logger.ErrorLogger();
		
		public Point currentLocation= new Point(0, 0);
		
		public easyModule currentModule;
		/// <summary>
		/// Only the fourth constructor assigns this. Form_Load re-centres the dialog only when it
		/// is set, and SetVariables passes it, possibly null, to the step.
		/// </summary>
		public System.Windows.Forms.Form mdiParent;

		public string filePath= @"";
		public string[] fileNamesList;

		public string selectedList= "";
		public bool isCancelling= false;
		public string message= "";
		public int errorCode= 0;
		public string errorMessage= "";

		/// <summary>
		/// Until a radio handler or SetBrowserType assigns it, this holds the enum's zero value, as
		/// any unassigned enum field does.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController.ImportManager.BrowserType browserType;

		public string buttonText_Back= "<< &Back";
		public string buttonText_Next= "&Next >>";
		public string buttonText_Finish= "&Finish";

		public ImportWizardFormType currentFormType= ImportWizardFormType.None;
		public ImportWizardFormType formType_From= ImportWizardFormType.None;
		public ImportWizardFormType formType_To= ImportWizardFormType.None;

		public int neverActivated= 999999;

		public ImportWizard_SelectBrowserType selectBrowserTypeForm;
		public ImportWizard_SelectFile selectFileForm;
		public ImportWizard_Problem problemForm;
		public QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController.ImportManager.FileType fileType;

		public string dashDelimiter= "-";
		public string specialDelimiter= "x;x";
		/// <summary>
		/// ToCharArray turns "x;x" into {'x', ';', 'x'}. A char-array Split therefore treats 'x'
		/// and ';' each as a separator on its own, not the three-character sequence.
		/// </summary>
		public string slashDelimiter= "-";

		public char[] charDashDelimiter;
		public char[] charSpecialDelimiter;
		public char[] charSlashDelimiter;

		/// <summary>
		/// The first constructor leaves this at 0. That id still goes to ImportManager and to
		/// GetModuleName.
		/// </summary>
		public int currentModuleID= 0;
		
		public string[] infoArray;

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

		public System.Windows.Forms.RadioButton radioButtonBrowserType_InternetExplorer;
		public System.Windows.Forms.RadioButton radioButtonBrowserType_Chrome;
		public System.Windows.Forms.RadioButton radioButtonBrowserType_Safari;
		public System.Windows.Forms.RadioButton radioButtonBrowserType_Firefox;
		public System.Windows.Forms.RadioButton radioButtonBrowserType_FromFile;

		public System.Windows.Forms.Label labelFileName;
		public System.Windows.Forms.TextBox textBoxFileName;
		public System.Windows.Forms.Button buttonBrowse;

		public System.Windows.Forms.ProgressBar progressBar;

		/// <summary>
		/// Nothing in this class assigns components, so the null check in Dispose skips it and only
		/// base.Dispose runs.
		/// </summary>
		public System.ComponentModel.Container components= null;

		/// <summary>
		/// Unlike the other constructors, this one does not call SetDelimiters, so the char
		/// delimiter arrays stay null.
		/// </summary>
		public ImportWizardForm(easyModule currentmodule)
		{
			InitializeComponent();
			// currentModuleID is not set here and stays 0.
			currentModule= currentmodule;
		}

		public ImportWizardForm(int moduleid, easyModule currentmodule)
		{
			InitializeComponent();
			SetDelimiters();
			currentModuleID= moduleid;
			currentModule= currentmodule;
		}

		public ImportWizardForm(int moduleid, Point location, easyModule currentmodule)
		{
			InitializeComponent();
			SetDelimiters();
			currentModuleID= moduleid;
			// Manual is needed because InitializeComponent sets CenterParent, which would replace
			// the given Location when the form is shown.
			StartPosition= FormStartPosition.Manual;
			Location= location;
			currentModule= currentmodule;
		}

		public ImportWizardForm(int moduleid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			SetDelimiters();
			currentModuleID= moduleid;
			// Only the field is set, not the form's MdiParent property, so the dialog does not
			// become an MDI child. The field is used for centring and is handed to the step.
			mdiParent= mdiparent;
			currentModule= currentmodule;
		}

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
		/// Every step control is created here in one panel, with the file-name and browser controls
		/// hidden. The IE and From File buttons share location (71, 114) and TabIndex 2, so they
		/// overlap if both are shown. Images and the icon come from the form's resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources= new System.ComponentModel.ComponentResourceManager(typeof(ImportWizardForm));
			this.pictureBoxTop= new System.Windows.Forms.PictureBox();
			this.panelLeftSide= new System.Windows.Forms.Panel();
			this.panelDetails= new System.Windows.Forms.Panel();
			this.labelTitle= new System.Windows.Forms.Label();
			this.labelDescription= new System.Windows.Forms.Label();
			this.panelLine1= new System.Windows.Forms.Panel();
			this.labelCurrentProcess= new System.Windows.Forms.Label();
			this.progressBar= new System.Windows.Forms.ProgressBar();
			this.buttonBack= new System.Windows.Forms.Button();
			this.buttonNext= new System.Windows.Forms.Button();

			this.labelFileName= new System.Windows.Forms.Label();
			this.buttonBrowse= new System.Windows.Forms.Button();
			this.textBoxFileName= new System.Windows.Forms.TextBox();

			this.radioButtonBrowserType_InternetExplorer= new System.Windows.Forms.RadioButton();
			this.radioButtonBrowserType_Safari= new System.Windows.Forms.RadioButton();
			this.radioButtonBrowserType_Firefox= new System.Windows.Forms.RadioButton();
			this.radioButtonBrowserType_Chrome= new System.Windows.Forms.RadioButton();
			this.radioButtonBrowserType_FromFile= new System.Windows.Forms.RadioButton();

			this.panelLine5 = new System.Windows.Forms.Panel();

			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
			this.panelDetails.SuspendLayout();
			this.SuspendLayout();

			this.pictureBoxTop.BackColor= System.Drawing.SystemColors.Control;
			this.pictureBoxTop.Image= ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
			this.pictureBoxTop.Location= new System.Drawing.Point(0, 0);
			this.pictureBoxTop.Name= "pictureBoxTop";
			this.pictureBoxTop.Size= new System.Drawing.Size(90, 60);
			this.pictureBoxTop.SizeMode= System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxTop.TabIndex= 18;
			this.pictureBoxTop.TabStop= false;

			this.panelLeftSide.BackColor= System.Drawing.Color.White;
			this.panelLeftSide.Location= new System.Drawing.Point(0, 60);
			this.panelLeftSide.Name= "panelLeftSide";
			this.panelLeftSide.Size= new System.Drawing.Size(90, 181);
			this.panelLeftSide.TabIndex= 1;

			this.panelDetails.BackColor= System.Drawing.SystemColors.Control;
			this.panelDetails.BorderStyle= System.Windows.Forms.BorderStyle.Fixed3D;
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

			this.panelDetails.Controls.Add(this.radioButtonBrowserType_InternetExplorer);
			this.panelDetails.Controls.Add(this.radioButtonBrowserType_Safari);
			this.panelDetails.Controls.Add(this.radioButtonBrowserType_Firefox);
			this.panelDetails.Controls.Add(this.radioButtonBrowserType_Chrome);
			this.panelDetails.Controls.Add(this.radioButtonBrowserType_FromFile);
			this.panelDetails.Controls.Add(this.panelLine5);
			
			this.panelDetails.Location= new System.Drawing.Point(90, 0);
			this.panelDetails.Name= "panelDetails";
			this.panelDetails.Size= new System.Drawing.Size(398, 241);
			this.panelDetails.TabIndex= 2;

			this.labelTitle.Font= new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTitle.Location= new System.Drawing.Point(8, 8);
			this.labelTitle.Name= "labelTitle";
			this.labelTitle.Size= new System.Drawing.Size(376, 24);
			this.labelTitle.TabIndex= 3;
			this.labelTitle.Text= "Import Wizard";

			this.labelDescription.Location= new System.Drawing.Point(8, 32);
			this.labelDescription.Name= "labelDescription";
			this.labelDescription.Size= new System.Drawing.Size(376, 32);
			this.labelDescription.TabIndex= 4;
			this.labelDescription.Text= "Click the Next button to proceed.";

			this.panelLine1.BackColor= System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine1.BorderStyle= System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLine1.Enabled= false;
			this.panelLine1.ForeColor= System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine1.Location= new System.Drawing.Point(8, 64);
			this.panelLine1.Name= "panelLine1";
			this.panelLine1.Size= new System.Drawing.Size(376, 4);
			this.panelLine1.TabIndex= 5;

			this.labelCurrentProcess.Font= new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelCurrentProcess.Location= new System.Drawing.Point(8, 72);
			this.labelCurrentProcess.Name= "labelCurrentProcess";
			this.labelCurrentProcess.Size= new System.Drawing.Size(376, 112);
			this.labelCurrentProcess.TabIndex= 45;
			this.labelCurrentProcess.Text= "Current Process";

			this.progressBar.Location= new System.Drawing.Point(8, 112);
			this.progressBar.Name= "progressBar";
			this.progressBar.Size= new System.Drawing.Size(376, 23);
			this.progressBar.TabIndex= 46;
			this.progressBar.Visible= false;

			this.buttonBack.Location= new System.Drawing.Point(224, 208);
			this.buttonBack.Name= "buttonBack";
			this.buttonBack.Size= new System.Drawing.Size(75, 23);
			this.buttonBack.TabIndex= 43;
			this.buttonBack.Text= "<< &Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);

			this.buttonNext.Location= new System.Drawing.Point(304, 208);
			this.buttonNext.Name= "buttonNext";
			this.buttonNext.Size= new System.Drawing.Size(75, 23);
			this.buttonNext.TabIndex= 44;
			this.buttonNext.Text= "&Next >>";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);

			this.labelFileName.AutoSize= true;
			this.labelFileName.Location= new System.Drawing.Point(8, 114);
			this.labelFileName.Name= "labelFileName";
			this.labelFileName.Size= new System.Drawing.Size(57, 13);
			this.labelFileName.TabIndex= 53;
			this.labelFileName.Text= "File Name:";
			this.labelFileName.Visible= false;

			this.buttonBrowse.Location= new System.Drawing.Point(309, 110);
			this.buttonBrowse.Name= "buttonBrowse";
			this.buttonBrowse.Size= new System.Drawing.Size(75, 23);
			this.buttonBrowse.TabIndex= 52;
			this.buttonBrowse.Text= "Browse ...";
			this.buttonBrowse.UseVisualStyleBackColor= true;
			this.buttonBrowse.Visible= false;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);

			this.textBoxFileName.Location= new System.Drawing.Point(71, 112);
			this.textBoxFileName.Name= "textBoxFileName";
			this.textBoxFileName.Size= new System.Drawing.Size(228, 20);
			this.textBoxFileName.TabIndex= 51;
			this.textBoxFileName.Visible= false;

			this.radioButtonBrowserType_InternetExplorer.Checked= true;
			this.radioButtonBrowserType_InternetExplorer.Location= new System.Drawing.Point(71, 114);
			this.radioButtonBrowserType_InternetExplorer.Name= "radioButtonBrowserType_InternetExplorer";
			this.radioButtonBrowserType_InternetExplorer.Size= new System.Drawing.Size(228, 24);
			this.radioButtonBrowserType_InternetExplorer.TabIndex= 2;
			this.radioButtonBrowserType_InternetExplorer.TabStop= true;
			this.radioButtonBrowserType_InternetExplorer.Text= "Internet Explorer";
			this.radioButtonBrowserType_InternetExplorer.Visible= false;
			this.radioButtonBrowserType_InternetExplorer.CheckedChanged += new System.EventHandler(this.radioButtonBrowserType_InternetExplorer_CheckedChanged);

			this.radioButtonBrowserType_Safari.Location= new System.Drawing.Point(71, 162);
			this.radioButtonBrowserType_Safari.Name= "radioButtonBrowserType_Safari";
			this.radioButtonBrowserType_Safari.Size= new System.Drawing.Size(228, 24);
			this.radioButtonBrowserType_Safari.TabIndex= 4;
			this.radioButtonBrowserType_Safari.TabStop= true;
			this.radioButtonBrowserType_Safari.Text= "Safari";
			this.radioButtonBrowserType_Safari.Visible= false;
			this.radioButtonBrowserType_Safari.CheckedChanged += new System.EventHandler(this.radioButtonBrowserType_Safari_CheckedChanged);

			this.radioButtonBrowserType_Firefox.Location= new System.Drawing.Point(71, 90);
			this.radioButtonBrowserType_Firefox.Name= "radioButtonBrowserType_Firefox";
			this.radioButtonBrowserType_Firefox.Size= new System.Drawing.Size(228, 24);
			this.radioButtonBrowserType_Firefox.TabIndex= 1;
			this.radioButtonBrowserType_Firefox.TabStop= true;
			this.radioButtonBrowserType_Firefox.Text= "Firefox";
			this.radioButtonBrowserType_Firefox.Visible= false;
			this.radioButtonBrowserType_Firefox.CheckedChanged += new System.EventHandler(this.radioButtonBrowserType_Firefox_CheckedChanged);

			this.radioButtonBrowserType_Chrome.Location= new System.Drawing.Point(71, 138);
			this.radioButtonBrowserType_Chrome.Name= "radioButtonBrowserType_Chrome";
			this.radioButtonBrowserType_Chrome.Size= new System.Drawing.Size(228, 24);
			this.radioButtonBrowserType_Chrome.TabIndex= 3;
			this.radioButtonBrowserType_Chrome.TabStop= true;
			this.radioButtonBrowserType_Chrome.Text= "Chrome";
			this.radioButtonBrowserType_Chrome.Visible= false;
			this.radioButtonBrowserType_Chrome.CheckedChanged += new System.EventHandler(this.radioButtonBrowserType_Chrome_CheckedChanged);

			this.radioButtonBrowserType_FromFile.Location= new System.Drawing.Point(71, 114);
			this.radioButtonBrowserType_FromFile.Name= "radioButtonBrowserType_FromFile";
			this.radioButtonBrowserType_FromFile.Size= new System.Drawing.Size(228, 24);
			this.radioButtonBrowserType_FromFile.TabIndex= 2;
			this.radioButtonBrowserType_FromFile.TabStop= true;
			this.radioButtonBrowserType_FromFile.Text= "From File";
			this.radioButtonBrowserType_FromFile.Visible= false;
			this.radioButtonBrowserType_FromFile.CheckedChanged += new System.EventHandler(this.radioButtonBrowserType_FromFile_CheckedChanged);

			this.panelLine5.BackColor= System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine5.BorderStyle= System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLine5.Enabled= false;
			this.panelLine5.ForeColor= System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine5.Location= new System.Drawing.Point(8, 192);
			this.panelLine5.Name= "panelLine5";
			this.panelLine5.Size= new System.Drawing.Size(376, 4);
			this.panelLine5.TabIndex= 40;

			this.AcceptButton= this.buttonNext;
			this.AutoScaleBaseSize= new System.Drawing.Size(5, 13);

			this.BackColor= System.Drawing.Color.White;
			this.ClientSize= new System.Drawing.Size(482, 240);

			this.Controls.Add(this.pictureBoxTop);
			this.Controls.Add(this.panelLeftSide);
			this.Controls.Add(this.panelDetails);
			this.FormBorderStyle= System.Windows.Forms.FormBorderStyle.FixedDialog;
			
			this.Icon= (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
			this.MaximizeBox= false;
			this.MinimizeBox= false;
			this.Name= "ImportWizardForm";
			this.ShowInTaskbar= false;
			this.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text= "Import Wizard";

			this.Load += new System.EventHandler(this.Form_Load);
			this.Resize += new System.EventHandler(this.Form_Resize);

			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
			this.panelDetails.ResumeLayout(false);
			this.panelDetails.PerformLayout();

			this.ResumeLayout(false);
		}

		#region Form Events
		/// <summary>
		/// Exceptions are logged and swallowed, so a failure part way through leaves the dialog
		/// open with whatever was created up to that point.
		/// </summary>
		public virtual void Form_Load(object sender, System.EventArgs e)
		{
			try
			{
				// This is an empty virtual hook that runs before the manager and step exist.
				InitializeVariables();

				// The label is cleared and hidden before it is given to ImportManager, so it stays
				// blank until something writes to it.
				labelCurrentProcess.Text= "";
				labelCurrentProcess.Visible= false;

				// The dialog is only re-centred when it has a parent. Otherwise the position set
				// by the constructor or CenterParent stays.
				if (mdiParent != null)
				{
					SetLocation();
				}
				
				// The manager must exist before SetVariables runs, because SetVariables hands
				// importManager to the step. SetVariables must run before the step's Form_Load, so
				// the step already holds this form's controls when it loads.
				importManager= new ImportManager(progressBar, labelCurrentProcess, currentModuleID, currentModule);

				// The step receives this form and the five radio buttons. mdiParent may be null
				// here.
				importWizard= new ImportWizard_SelectBrowserType(currentModuleID, mdiParent, this, radioButtonBrowserType_Chrome, radioButtonBrowserType_Firefox, radioButtonBrowserType_FromFile, radioButtonBrowserType_InternetExplorer, radioButtonBrowserType_Safari);

				SetVariables(importWizard);
				importWizard.Form_Load(sender, e);

				this.Visible= true;
				this.BringToFront();
				this.Refresh();

				radioButtonBrowserType_InternetExplorer.Checked= true;

				// This second call now reaches the step, because importWizard is set.
				Form_Resize(sender, e);
			}
			catch (System.Exception ex)
			{
				errorLogger.LogError(MODULENAME, @"Form_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// The buttons' bottom edge sits 2 * extraLength = 6 px above the panel's bottom, and the
		/// line sits 3 px above the buttons. Example: panel height 240 and button height 23 give a
		/// button Top of 211, and a 4 px line gives a line Top of 204.
		/// </summary>
		public virtual void Form_Resize(object sender, System.EventArgs e)
		{
			try
			{
				int extraLength= 3;

				// The details panel fills the client area to the right of the side panel. For
				// example, a client width of 482 minus a side width of 90 gives 392.
				panelDetails.Height= ClientSize.Height;
				panelDetails.Width= ClientSize.Width- panelLeftSide.Width;

				buttonNext.Top= panelDetails.Height- buttonNext.Height- extraLength* 2;
				buttonBack.Top= panelDetails.Height- buttonBack.Height- extraLength* 2;

				panelLine5.Top= buttonNext.Top- panelLine5.Height- extraLength;

				this.BringToFront();
				this.Refresh();

				// importWizard is still null for resize events raised before Form_Load, so those
				// only lay out this form. Form_Load calls this method again once the step exists.
				if (importWizard != null)
				{
					importWizard.Form_Resize(sender, e);
				}
			}
			catch (System.Exception ex)
			{
				errorLogger.LogError(MODULENAME, @"Form_Resize()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// The dialog is hidden before the owner repaints, so the owner redraws without the dialog
		/// over it. Owner is null when the form was shown without one.
		/// </summary>
		public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Visible= false;

			if (Owner != null)
			{
				Owner.Refresh();
			}
		}
		#endregion

		#region Form Buttons Events
		/// <summary>
		/// While formType_From is None, Back closes the dialog instead of going to a previous step.
		/// This class itself never sets formType_From past None.
		/// </summary>
		public virtual void buttonBack_Click(object sender, System.EventArgs e)
		{
			if (formType_From == ImportWizardFormType.None)
			{
				Close();
				return;
			}

			// The click goes to currentImportWizard, not to importWizard, so a step that replaces
			// that reference takes over Back.
			if (importWizard != null)
			{
				if (importWizard.currentImportWizard != null)
				{
					importWizard.currentImportWizard.buttonBack_Click(sender, e);
				}
			}
		}
		
		/// <summary>
		/// The browser choice is captured before the buttons are disabled and written back
		/// afterwards, so the step handler sees the value picked before the click. The same copy
		/// goes to importWizard.browserType. Nothing here catches exceptions, so if the step
		/// throws, SetMode(true) is never reached and both buttons stay disabled.
		/// </summary>
		public virtual void buttonNext_Click(object sender, System.EventArgs e)
		{
			QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController.ImportManager.BrowserType currentBrowserType= browserType;
			
			SetMode(false);
			browserType= currentBrowserType;

			if (importWizard != null)
			{
				if (importWizard.currentImportWizard != null)
				{
					importWizard.browserType= currentBrowserType;
					importWizard.currentImportWizard.buttonNext_Click(sender, e);
				}
			}

			SetMode(true);
		}

		/// <summary>
		/// The chosen path goes only to the text box. The local filePath hides the field of the
		/// same name, so the field is not updated.
		/// </summary>
		public virtual void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			string title= "Import File";
			// The filter string is label|pattern pairs, giving three choices: text files, CSV
			// files, and all files.
			string filter= @"Text File (*.txt)|*.txt|Comma Separated Values (*.csv)|*.csv|All files (*.*)|*.*";
			string filePath= @"";

			if (importManager != null)
			{
				filePath= importManager.OpenFileDialog(title, filter);
			}

			// If importManager is null, filePath is still the empty string, so the text box is
			// cleared and any typed path is lost.
			textBoxFileName.Text= filePath;
		}
		#endregion

		#region Radio Button Events
		/// <summary>
		/// CheckedChanged fires on both the button losing the check and the one gaining it. The
		/// Checked test keeps only the new choice.
		/// </summary>
		public virtual void radioButtonBrowserType_InternetExplorer_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonBrowserType_InternetExplorer.Checked == true)
			{
				browserType= ImportManager.BrowserType.InternetExplorer;

				// Before Form_Load the step does not exist, so only the form's field changes.
				// SetVariables later copies that value into the step.
				if (importWizard != null)
				{
					importWizard.browserType= ImportManager.BrowserType.InternetExplorer;
				}
			}
		}

		/// <summary>
		/// This follows the same pattern as the IE handler: only the button gaining the check
		/// writes, to both the form and the step.
		/// </summary>
		public virtual void radioButtonBrowserType_Firefox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonBrowserType_Firefox.Checked == true)
			{
				browserType= ImportManager.BrowserType.Firefox;

				if (importWizard != null)
				{
					importWizard.browserType= ImportManager.BrowserType.Firefox;
				}
			}
		}

		public virtual void radioButtonBrowserType_Safari_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonBrowserType_Safari.Checked == true)
			{
				browserType= ImportManager.BrowserType.Safari;
				
				if (importWizard != null)
				{
					importWizard.browserType= ImportManager.BrowserType.Safari;
				}
			}
		}

		public virtual void radioButtonBrowserType_Chrome_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonBrowserType_Chrome.Checked == true)
			{
				browserType= ImportManager.BrowserType.Chrome;

				if (importWizard != null)
				{
					importWizard.browserType= ImportManager.BrowserType.Chrome;
				}
			}
		}

		public virtual void radioButtonBrowserType_FromFile_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonBrowserType_FromFile.Checked == true)
			{
				browserType= ImportManager.BrowserType.FromFile;

				if (importWizard != null)
				{
					importWizard.browserType= ImportManager.BrowserType.FromFile;
				}
			}
		}
		#endregion

		#region Form Fields / Labels Change Events
		/// <summary>
		/// Form_Load calls this first. Its body is empty, so it changes nothing unless overridden.
		/// </summary>
		public virtual void InitializeVariables()
		{
		}
		#endregion

		#region Set Stats / Get Stats / Form Display Settups Events
		/// <summary>
		/// The caption is the module name, a space, then "Import Wizard". If there is no manager,
		/// parentname stays empty and the caption becomes " Import Wizard" with a leading space.
		/// </summary>
		public virtual void SetTitles()
		{
			string parentname= @"";
			if (importManager != null)
			{
				parentname= importManager.GetModuleName(currentModuleID);
			}

			labelTitle.Text= @"Import Wizard";
			labelDescription.Text= @"The Import Wizard allows you to import a file into the program.";

			this.Text= parentname+ @" "+ @"Import Wizard";
		}

		/// <summary>
		/// This is an empty virtual hook that this class never calls.
		/// </summary>
		public virtual void SetFormFieldValues()
		{
		}

		/// <summary>
		/// Only the first checked button in the order IE, Firefox, Safari, Chrome, From File
		/// counts. If none is checked, browserType keeps its previous value.
		/// </summary>
		public virtual void SetBrowserType()
		{
			if (radioButtonBrowserType_InternetExplorer.Checked == true)
			{
				browserType= ImportManager.BrowserType.InternetExplorer;
				return;
			}
			
			if (radioButtonBrowserType_Firefox.Checked == true)
			{
				browserType= ImportManager.BrowserType.Firefox;
				return;
			}
			
			if (radioButtonBrowserType_Safari.Checked == true)
			{
				browserType= ImportManager.BrowserType.Safari;
				return;
			}
			
			if (radioButtonBrowserType_Chrome.Checked == true)
			{
				browserType= ImportManager.BrowserType.Chrome;
				return;
			}
			
			// From File is tested last, so it counts only when none of the four browser buttons is
			// checked.
			if (radioButtonBrowserType_FromFile.Checked == true)
			{
				browserType= ImportManager.BrowserType.FromFile;
				return;
			}
		}
		#endregion

		#region Common Utilities
		public void SetDelimiters()
		{
			charDashDelimiter= dashDelimiter.ToCharArray();
			// This must run before the char arrays are read. The first constructor skips it.
			charSpecialDelimiter= specialDelimiter.ToCharArray();
			charSlashDelimiter= slashDelimiter.ToCharArray();
		}

		/// <summary>
		/// The step is given this form's own control instances, so the step drives the buttons,
		/// labels, progress bar and radio buttons shown here. currentImportWizard is pointed at the
		/// step itself, so Back and Next route to its handlers until the step swaps in another
		/// page.
		/// </summary>
		public void SetVariables(IImportWizard currentWizard)
		{
			// A null step is ignored and nothing is copied.
			if (currentWizard != null)
			{
				currentWizard.mdiParent= mdiParent;
				currentWizard.filePath= filePath;
				currentWizard.fileNamesList= fileNamesList;
				// browserType is an enum, so the step gets a copy of the value. Later radio
				// changes reach the step only because each handler also writes
				// importWizard.browserType. filePath, fileNamesList and infoArray are references
				// taken at this moment.
				currentWizard.browserType= browserType;
				currentWizard.infoArray= infoArray;

				currentWizard.buttonBack= buttonBack;
				currentWizard.buttonNext= buttonNext;

				currentWizard.labelCurrentProcess= labelCurrentProcess;

				currentWizard.labelDescription= labelDescription;
				
				currentWizard.progressBar= progressBar;

				// These are the same instances the step constructor already received in Form_Load,
				// assigned again through the interface.
				currentWizard.radioButtonBrowserType_InternetExplorer= radioButtonBrowserType_InternetExplorer;
				currentWizard.radioButtonBrowserType_Firefox= radioButtonBrowserType_Firefox;
				currentWizard.radioButtonBrowserType_Safari= radioButtonBrowserType_Safari;
				currentWizard.radioButtonBrowserType_Chrome= radioButtonBrowserType_Chrome;
				currentWizard.radioButtonBrowserType_FromFile= radioButtonBrowserType_FromFile;

				currentWizard.labelFileName= labelFileName;
				currentWizard.textBoxFileName= textBoxFileName;
				currentWizard.buttonBrowse= buttonBrowse;

				currentWizard.currentImportWizard= currentWizard;
				currentWizard.importManager= importManager;
			}
		}

		/// <summary>
		/// Refresh repaints at once, so the wait cursor and disabled buttons show before a step
		/// runs its work on the UI thread.
		/// </summary>
		public void SetMode(bool defaultMode)
		{
			// Back and Next are always enabled or disabled together, and the cursor changes with
			// them.
			if (defaultMode)
			{
				this.Cursor= Cursors.Default;

				buttonBack.Enabled= true;
				buttonNext.Enabled= true;
			}
			else
			{
				this.Cursor= Cursors.WaitCursor;

				buttonBack.Enabled= false;
				buttonNext.Enabled= false;
			}

			this.Refresh();
		}

		/// <summary>
		/// This centres the dialog in the parent's client area. Example: a parent of 1024 x 768 and
		/// a client size of 482 x 240 give (271, 264). If the dialog is larger than the parent, the
		/// coordinates go negative.
		/// </summary>
		public void SetLocation()
		{
			// Form_Load calls this only when mdiParent is set, so the fixed (50, 50) applies only
			// to other callers.
			if (mdiParent == null)
			{
				Location= new Point(50, 50);
			}
			else
			{
				// Integer division truncates. For example, a parent width of 1023 gives (1023 -
				// 482) / 2 = 270.
				int locationX= (int)((mdiParent.ClientSize.Width- ClientSize.Width)/ 2);
				int locationY= (int)((mdiParent.ClientSize.Height- ClientSize.Height)/ 2);

				Location= new Point(locationX, locationY);
			}
		}
		#endregion
	}
}
