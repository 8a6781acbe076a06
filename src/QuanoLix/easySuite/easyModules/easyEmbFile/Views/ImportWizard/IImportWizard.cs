/*
 * Runs a step-by-step import of embroidery designs, either from a folder tree or from picked
 * files, and acts as the base type for every wizard page. The Open methods create a page object
 * and copy the shared state into it with SetVariables: paths, source type, selected formats, IDs,
 * the importManager and the WinForms controls. They then make it currentImportWizard and call its
 * Form_Load, which runs InitializeVariables and then SetControls. Back and Next choose the page to
 * open from formType_From and formType_To. An import first hands freshly loaded data tables to
 * importManager, then walks folders or files, adds category items and designs, and reports through
 * the shared progress bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.EmbroideryDesignView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;
namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
	/// <summary>
	/// Base class of the wizard pages: the Open methods store page objects in fields of this type
	/// and pass them to SetVariables, so each page inherits these virtual hooks and the shared
	/// import routines.
	/// </summary>
	public class IImportWizard
	{
		#region Global Variable Declarations

		// Named Constants used for accessing info passed in the infoArray.
		public const int INFO_CHARTNAME					= 0;
		/// <summary>
		/// The INFO_ constants are indices 0 to 5 into infoArray; nothing in this class reads
		/// infoArray through them, because SetVariables only hands the array reference on to the
		/// next page.
		/// </summary>
		public const int INFO_CHARTSETNAME				= 1;
		public const int INFO_CHARTDESIGNEDBY			= 2;
		public const int INFO_CHARTCOMPANY				= 3;
		public const int INFO_CHARTCOPYRIGHT			= 4;
		public const int INFO_CHARTNOTES				= 5;

		// Miscellaneous
		private const String MODULENAME					= "IImportWizard.cs";
		/// <summary>
		/// Written to only by the catch blocks of Form_Load and Form_Resize, so other methods in
		/// this class let their exceptions reach the caller.
		/// </summary>
		public QuanoLix.easySuite.Controllers.Logger.ErrorLogger errorLogger				= new QuanoLix.easySuite.Controllers.Logger.ErrorLogger();
		public QuanoLix.easySuite.Views.EmbroideryDesignView.EmbroideryDesignForm embroideryDesignForm;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController.ImportManager importManager;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.ImportWizardForm importWizardForm;
		/// <summary>
		/// Holds the page most recently opened by an Open method; SetVariables also points the new
		/// page's own field at itself.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.IImportWizard currentImportWizard;
		/// <summary>
		/// Set to a comma only when a text export is read, and then used to split its lines.
		/// </summary>
		private String delimiter;
		private char[] charDelimiter;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController.OpenChartsManager openChartsManager;

		/// <summary>
		/// Counts designs newly added by LoadEmbroideryDesign(FileInfo, ...) and appears in its
		/// progress text; nothing in this class resets it, so it keeps growing while the same
		/// object imports several folders.
		/// </summary>
		public int embroideryDesignCount	= 0;
		public System.Drawing.Point currentLocation		= new System.Drawing.Point(0, 0);
		public System.Windows.Forms.Form mdiParent;
		public String filePath				= "";
		public String folderPath			= "";
		public String selectedList			= "";
		public bool isCancelling			= false;
		public String[] fileNamesList;
		/// <summary>
		/// Chosen by the source-type radio buttons or SetSourceType, and copied into every new page
		/// by SetVariables; ImportEmbroideryDesigns dispatches on the value passed to it, which is
		/// usually this one.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController.ImportManager.SourceType sourceType;
		/// <summary>
		/// Formats the user has ticked; SetEmbroideryDesignFormat marks an unticked entry as NONE
		/// instead of shrinking the array. Pages share this one array through SetVariables, so a
		/// change made on one page shows on all of them.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController.ImportManager.EmbroideryDesignFormat[] embroideryDesignFormats;
		/// <summary>
		/// Copied by SetVariables into the next page's formType_From and into
		/// importWizardForm.formType_From, so it decides where Back leads from that page.
		/// </summary>
		public ImportWizardForm.ImportWizardFormType currentFormType;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.ImportWizard_SelectSourceType selectSourceTypeForm;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.ImportWizard_SelectFolder selectFolderForm;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.ImportWizard_SelectFile selectFileForm;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.ImportWizard_SelectEmbroideryDesignFormat selectEmbroideryDesignFormatsForm;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.ImportWizard_Import importForm;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.ImportWizard_Problem problemForm;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard.ImportWizard_Congratulations congratsForm;
		public QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController.ImportManager.FileType fileType;
		/// <summary>
		/// The three char arrays are built by SetDelimiters from the string fields of the same
		/// names; the parameterless constructor does not call it, so they stay null there.
		/// </summary>
		public char[] charDashDelimiter;
		public char[] charSpecialDelimiter;
		public char[] charSlashDelimiter;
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
		public System.Windows.Forms.RadioButton radioButtonSourceType_FromFolder;
		public System.Windows.Forms.RadioButton radioButtonSourceType_FromFile;
		public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_JEF;
		public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_PCS;
		public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_PES;
		public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_SEW;
		public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_XXX;
		public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_DST;
		public System.Windows.Forms.CheckBox checkBoxEmbroideryDesignFormat_SelectAll;
		public System.Windows.Forms.Label labelFileName;
		public System.Windows.Forms.TextBox textBoxFileName;
		public System.Windows.Forms.Label labelFolderName;
		public System.Windows.Forms.TextBox textBoxFolderName;
		public System.Windows.Forms.Button buttonBrowse;
		public System.Windows.Forms.ProgressBar progressBar;
		public System.Windows.Forms.PictureBox pictureBoxDesignImage;
		/// <summary>
		/// Module that supplies the design converter used by GetEmbroideryDesign, the tree
		/// selection used by SelectTreeNode and the restart used by CheckAdministratorPrivileges;
		/// when it is null those steps are skipped.
		/// </summary>
		public easyModule currentModule;
		public String[] infoArray;
		/// <summary>
		/// The designs category ID, refreshed from importManager by setDataTables, ProcessFolder
		/// and the text import, and used for every category-item lookup.
		/// </summary>
		public int currentCategoryID;
		/// <summary>
		/// Records the source type of the last ImportEmbroideryDesigns call.
		/// </summary>
		private ImportManager.SourceType currentSourceType;
		// Data 
		System.Data.DataTable categoryItemsDataTable;
		System.Data.DataTable moduleItemCategoryItemsDataTable;
		System.Data.DataTable designsDataTable;
		// Attributes
		public int currentModuleItemID;
		public int currentCategoryItemID;
		public int currentModuleID = 0;
		public String message				= "";
        public int errorCode				= 0;
        public String errorMessage			= "";
		/// <summary>
		/// Back and Next read these two fields: buttonBack_Click does nothing while formType_From
		/// is None, and OpenNextForm opens the page named by formType_To.
		/// </summary>
		public ImportWizardForm.ImportWizardFormType formType_From = ImportWizardForm.ImportWizardFormType.None;
		public ImportWizardForm.ImportWizardFormType formType_To = ImportWizardForm.ImportWizardFormType.None;
		/****************************************************/		
		/* Variables that represent the texts of the button */
        /* controls used for the selected screen            */
		public String buttonText_Back	= "<< &Back";
		public String buttonText_Next	= "&Next >>";
		public String buttonText_Finish	= "&Finish";
		/****************************************************/
        // Integers
        public int neverActivated			= 999999;

		// UI Constants
		public int heightMargin = 10;
		public int widthMargin = 10;
		
		/// <summary>
		/// The container stays null in this class; no component is added to it here.
		/// </summary>
		public System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves the delimiter arrays null and the module ID at 0; the Open methods that call this
		/// constructor on a page fill the rest through SetVariables.
		/// </summary>
		public IImportWizard() 
		{
		}
		/// <summary>
		/// Builds the delimiter arrays before storing the module ID that the Open methods pass on
		/// to every page they create.
		/// </summary>
		public IImportWizard(int moduleid) 
		{
			SetDelimiters();
			currentModuleID = moduleid;
		}
		/// <summary>
		/// Also keeps the MDI parent, which SetVariables then copies into each page opened from
		/// this one.
		/// </summary>
		public IImportWizard(int moduleid, Form mdiparent) 
		{
			SetDelimiters();
			currentModuleID = moduleid;
			mdiParent = mdiparent;
		}

		#endregion

		#region Common Form Handling Functions

		/// <summary>
		/// Field initializers run before any constructor body, so SetDelimiters always sees these
		/// strings; dash and slash both hold a single "-".
		/// </summary>
		public String dashDelimiter			= "-";
		public String specialDelimiter		= "x;x";
		public String slashDelimiter		= "-";
		/* 
		*  This function can be used to initialize the Common 
		*  Controls.
		*/
		public void InitializeCommonControls(Label labeldescription, Button buttonback, Button buttonnext, Label labelcurrentprocess)
		{
			if(!(labelDescription == null))
            {
                labelDescription = labeldescription;
            }
			if(!(buttonBack == null))
            {
                buttonBack = buttonback;
            }
			if(!(buttonNext == null))
            {
                buttonNext = buttonnext;
            }
			if(!(labelCurrentProcess == null))
            {
                labelCurrentProcess = labelcurrentprocess;
            }
		}

		/*
		*  This function is used to set the controls from within
		*  a form.
		*/
		public virtual void SetControls()
		{
			// The banner image comes from the resources of ImportWizardForm, not of this class, so
			// it must stay in that form's resource file under the name pictureBoxTop.Image.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportWizardForm));
			this.pictureBoxTop			= new System.Windows.Forms.PictureBox();
			this.panelLeftSide			= new System.Windows.Forms.Panel();
			this.panelDetails			= new System.Windows.Forms.Panel();
			this.labelTitle				= new System.Windows.Forms.Label();
			this.labelDescription		= new System.Windows.Forms.Label();
			this.panelLine1				= new System.Windows.Forms.Panel();
			this.labelCurrentProcess	= new System.Windows.Forms.Label();
			this.progressBar			= new System.Windows.Forms.ProgressBar();
			this.buttonBack				= new System.Windows.Forms.Button();
			this.buttonNext				= new System.Windows.Forms.Button();
			this.labelFileName						= new System.Windows.Forms.Label();
			this.textBoxFileName					= new System.Windows.Forms.TextBox();	
			this.labelFolderName					= new System.Windows.Forms.Label();
			this.textBoxFolderName					= new System.Windows.Forms.TextBox();
			this.buttonBrowse						= new System.Windows.Forms.Button();
			this.radioButtonSourceType_FromFolder	= new System.Windows.Forms.RadioButton();
			this.radioButtonSourceType_FromFile		= new System.Windows.Forms.RadioButton();
			this.checkBoxEmbroideryDesignFormat_JEF				= new System.Windows.Forms.CheckBox();
			this.checkBoxEmbroideryDesignFormat_PCS				= new System.Windows.Forms.CheckBox();
			this.checkBoxEmbroideryDesignFormat_PES				= new System.Windows.Forms.CheckBox();
			this.checkBoxEmbroideryDesignFormat_SEW				= new System.Windows.Forms.CheckBox();
			this.checkBoxEmbroideryDesignFormat_XXX				= new System.Windows.Forms.CheckBox();
			this.checkBoxEmbroideryDesignFormat_DST				= new System.Windows.Forms.CheckBox();
			this.checkBoxEmbroideryDesignFormat_SelectAll		= new System.Windows.Forms.CheckBox();
			this.panelLine5				= new System.Windows.Forms.Panel();
			// pictureBoxTop
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
			this.panelDetails.SuspendLayout();

			this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
			this.pictureBoxTop.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxTop.Name = "pictureBoxTop";
			this.pictureBoxTop.Size = new System.Drawing.Size(90, 60);
			this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxTop.TabIndex = 18;
			this.pictureBoxTop.TabStop = false;
			// panelLeftSide
			this.panelLeftSide.BackColor = System.Drawing.Color.White;
			this.panelLeftSide.Location = new System.Drawing.Point(0, 60);
			this.panelLeftSide.Name = "panelLeftSide";
			this.panelLeftSide.Size = new System.Drawing.Size(90, 181);
			this.panelLeftSide.TabIndex = 1;
			// panelDetails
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
			// panelDetails sits to the right of the 90-pixel-wide banner and left panel, which
			// together fill the left column of the wizard.
			this.panelDetails.Location = new System.Drawing.Point(90, 0);
			this.panelDetails.Name = "panelDetails";
			this.panelDetails.Size = new System.Drawing.Size(398, 241);
			this.panelDetails.TabIndex = 2;
			// labelTitle
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTitle.Location = new System.Drawing.Point(8, 8);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(376, 24);
			this.labelTitle.TabIndex = 3;
			this.labelTitle.Text = "Import Wizard";
			// labelDescription
			this.labelDescription.Location = new System.Drawing.Point(8, 32);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(376, 32);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = "Click the Next button to proceed.";
			// panelLine1
			this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLine1.Enabled = false;
			this.panelLine1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine1.Location = new System.Drawing.Point(8, 64);
			this.panelLine1.Name = "panelLine1";
			this.panelLine1.Size = new System.Drawing.Size(376, 4);
			this.panelLine1.TabIndex = 5;
			// labelCurrentProcess
			this.labelCurrentProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelCurrentProcess.Location = new System.Drawing.Point(8, 72);
			this.labelCurrentProcess.Name = "labelCurrentProcess";
			this.labelCurrentProcess.Size = new System.Drawing.Size(376, 112);
			this.labelCurrentProcess.TabIndex = 45;
			this.labelCurrentProcess.Text = "Current Process";
			// progressBar
			this.progressBar.Location = new System.Drawing.Point(8, 112);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(376, 23);
			this.progressBar.TabIndex = 46;
			this.progressBar.Visible = false;
			// buttonBack
			this.buttonBack.Location = new System.Drawing.Point(224, 208);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(75, 23);
			this.buttonBack.TabIndex = 43;
			this.buttonBack.Text = "<< &Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// buttonNext
			this.buttonNext.Location = new System.Drawing.Point(304, 208);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 23);
			this.buttonNext.TabIndex = 44;
			this.buttonNext.Text = "&Next >>";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// labelFileName
			this.labelFileName.AutoSize = true;
			// The file-name pair and the folder-name pair below share the same positions, (8,114)
			// and (71,112), so a page must show only one of the two pairs at a time.
			this.labelFileName.Location = new System.Drawing.Point(8, 114);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(57, 13);
			this.labelFileName.TabIndex = 53;
			this.labelFileName.Text = "File Name:";
			this.labelFileName.Visible = false;
			// textBoxFileName
			this.textBoxFileName.Location = new System.Drawing.Point(71, 112);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Size = new System.Drawing.Size(228, 20);
			this.textBoxFileName.TabIndex = 51;
			this.textBoxFileName.Visible = false;
			// labelFolderName
			this.labelFolderName.AutoSize = true;
			this.labelFolderName.Location = new System.Drawing.Point(8, 114);
			this.labelFolderName.Name = "labelFolderName";
			this.labelFolderName.Size = new System.Drawing.Size(70, 13);
			this.labelFolderName.TabIndex = 53;
			this.labelFolderName.Text = "Folder Name:";
			this.labelFolderName.Visible = false;
			// textBoxFolderName
			this.textBoxFolderName.Location = new System.Drawing.Point(71, 112);
			this.textBoxFolderName.Name = "textBoxFolderName";
			this.textBoxFolderName.Size = new System.Drawing.Size(228, 20);
			this.textBoxFolderName.TabIndex = 51;
			this.textBoxFolderName.Visible = false;
			// buttonBrowse
			this.buttonBrowse.Location = new System.Drawing.Point(309, 110);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowse.TabIndex = 52;
			this.buttonBrowse.Text = "Browse ...";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Visible = false;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// radioButtonSourceType_FromFolder
			this.radioButtonSourceType_FromFolder.Location = new System.Drawing.Point(71, 138);
			this.radioButtonSourceType_FromFolder.Name = "radioButtonSourceType_FromFolder";
			this.radioButtonSourceType_FromFolder.Size = new System.Drawing.Size(228, 24);
			this.radioButtonSourceType_FromFolder.TabIndex = 3;
			this.radioButtonSourceType_FromFolder.TabStop = true;
			this.radioButtonSourceType_FromFolder.Text = "From Folder";
			this.radioButtonSourceType_FromFolder.Visible = false;
			this.radioButtonSourceType_FromFolder.CheckedChanged += new System.EventHandler(this. radioButtonSourceType_FromFolder_CheckedChanged );
			// radioButtonSourceType_FromFile
			this.radioButtonSourceType_FromFile.Location = new System.Drawing.Point(71, 90);
			this.radioButtonSourceType_FromFile.Name = "radioButtonSourceType_FromFile";
			this.radioButtonSourceType_FromFile.Size = new System.Drawing.Size(228, 24);
			this.radioButtonSourceType_FromFile.TabIndex = 1;
			this.radioButtonSourceType_FromFile.TabStop = true;
			this.radioButtonSourceType_FromFile.Text = "From File";
			this.radioButtonSourceType_FromFile.Visible = false;
			this.radioButtonSourceType_FromFile.CheckedChanged += new System.EventHandler(this.radioButtonSourceType_FromFile_CheckedChanged);
			// checkBoxEmbroideryDesignFormat_JEF
			this.checkBoxEmbroideryDesignFormat_JEF.Location = new System.Drawing.Point(71, 90);
			this.checkBoxEmbroideryDesignFormat_JEF.Name = "checkBoxEmbroideryDesignFormat_JEF";
			this.checkBoxEmbroideryDesignFormat_JEF.Size = new System.Drawing.Size(228, 24);
			this.checkBoxEmbroideryDesignFormat_JEF.TabIndex = 1;
			this.checkBoxEmbroideryDesignFormat_JEF.Text = "JEF";
			this.checkBoxEmbroideryDesignFormat_JEF.Visible = false;
			this.checkBoxEmbroideryDesignFormat_JEF.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_JEF_CheckedChanged);
			// checkBoxEmbroideryDesignFormat_PCS
			this.checkBoxEmbroideryDesignFormat_PCS.Location = new System.Drawing.Point(71, 140);
			this.checkBoxEmbroideryDesignFormat_PCS.Name = "checkBoxEmbroideryDesignFormat_PCS";
			this.checkBoxEmbroideryDesignFormat_PCS.Size = new System.Drawing.Size(228, 24);
			this.checkBoxEmbroideryDesignFormat_PCS.TabIndex = 1;
			this.checkBoxEmbroideryDesignFormat_PCS.Text = "PCS";
			this.checkBoxEmbroideryDesignFormat_PCS.Visible = false;
			this.checkBoxEmbroideryDesignFormat_PCS.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_PCS_CheckedChanged);
			// checkBoxEmbroideryDesignFormat_PES
			this.checkBoxEmbroideryDesignFormat_PES.Location = new System.Drawing.Point(71, 190);
			this.checkBoxEmbroideryDesignFormat_PES.Name = "checkBoxEmbroideryDesignFormat_PES";
			this.checkBoxEmbroideryDesignFormat_PES.Size = new System.Drawing.Size(228, 24);
			this.checkBoxEmbroideryDesignFormat_PES.TabIndex = 1;
			this.checkBoxEmbroideryDesignFormat_PES.Text = "PES";
			this.checkBoxEmbroideryDesignFormat_PES.Visible = false;
			this.checkBoxEmbroideryDesignFormat_PES.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_PES_CheckedChanged);
			// checkBoxEmbroideryDesignFormat_SEW
			this.checkBoxEmbroideryDesignFormat_SEW.Location = new System.Drawing.Point(71, 240);
			this.checkBoxEmbroideryDesignFormat_SEW.Name = "checkBoxEmbroideryDesignFormat_SEW";
			this.checkBoxEmbroideryDesignFormat_SEW.Size = new System.Drawing.Size(228, 24);
			this.checkBoxEmbroideryDesignFormat_SEW.TabIndex = 1;
			this.checkBoxEmbroideryDesignFormat_SEW.Text = "SEW";
			this.checkBoxEmbroideryDesignFormat_SEW.Visible = false;
			this.checkBoxEmbroideryDesignFormat_SEW.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_SEW_CheckedChanged);
			// checkBoxEmbroideryDesignFormat_XXX
			this.checkBoxEmbroideryDesignFormat_XXX.Location = new System.Drawing.Point(71, 290);
			this.checkBoxEmbroideryDesignFormat_XXX.Name = "checkBoxEmbroideryDesignFormat_XXX";
			this.checkBoxEmbroideryDesignFormat_XXX.Size = new System.Drawing.Size(228, 24);
			this.checkBoxEmbroideryDesignFormat_XXX.TabIndex = 1;
			this.checkBoxEmbroideryDesignFormat_XXX.Text = "XXX";
			this.checkBoxEmbroideryDesignFormat_XXX.Visible = false;
			this.checkBoxEmbroideryDesignFormat_XXX.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_XXX_CheckedChanged);
			// checkBoxEmbroideryDesignFormat_DST
			this.checkBoxEmbroideryDesignFormat_DST.Location = new System.Drawing.Point(71, 340);
			this.checkBoxEmbroideryDesignFormat_DST.Name = "checkBoxEmbroideryDesignFormat_DST";
			this.checkBoxEmbroideryDesignFormat_DST.Size = new System.Drawing.Size(228, 24);
			this.checkBoxEmbroideryDesignFormat_DST.TabIndex = 1;
			this.checkBoxEmbroideryDesignFormat_DST.Text = "DST";
			this.checkBoxEmbroideryDesignFormat_DST.Visible = false;
			this.checkBoxEmbroideryDesignFormat_DST.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_DST_CheckedChanged);
			// checkBoxEmbroideryDesignFormat_SelectAll
			this.checkBoxEmbroideryDesignFormat_SelectAll.Location = new System.Drawing.Point(71, 340);
			this.checkBoxEmbroideryDesignFormat_SelectAll.Name = "checkBoxEmbroideryDesignFormat_SelectAll";
			this.checkBoxEmbroideryDesignFormat_SelectAll.Size = new System.Drawing.Size(228, 24);
			this.checkBoxEmbroideryDesignFormat_SelectAll.TabIndex = 1;
			this.checkBoxEmbroideryDesignFormat_SelectAll.Text = "SelectAll";
			this.checkBoxEmbroideryDesignFormat_SelectAll.Visible = false;
			this.checkBoxEmbroideryDesignFormat_SelectAll.CheckedChanged += new System.EventHandler(this.checkBoxEmbroideryDesignFormat_SelectAll_CheckedChanged);
			// panelLine5
			this.panelLine5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLine5.Enabled = false;
			this.panelLine5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.panelLine5.Location = new System.Drawing.Point(8, 192);
			this.panelLine5.Name = "panelLine5";
			this.panelLine5.Size = new System.Drawing.Size(376, 4);
			this.panelLine5.TabIndex = 40;
		}

		/// <summary>
		/// Empty hook that buttonBack_Click calls before the previous page opens, so an override
		/// can hide the controls its page showed.
		/// </summary>
		public virtual void HideControls()
		{
		}

		#region Event Handlers

		/// <summary>
		/// Runs InitializeVariables before SetControls, so an override can prepare state that its
		/// SetControls needs; any exception is logged under IForm_Load() and is not rethrown, so
		/// the page stays open half set up.
		/// </summary>
		public virtual void Form_Load(System.Object sender, System.EventArgs e)
		{
			try
			{
				InitializeVariables();
				SetControls();
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "IForm_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// The try block is empty, so this handler has no effect until a page overrides it.
		/// </summary>
		public virtual void Form_Resize(System.Object sender, System.EventArgs e)
		{
			try
			{
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		/// <summary>
		/// A page whose formType_From is None, such as the first one, has no Back target, so the
		/// click is ignored.
		/// </summary>
		public virtual void buttonBack_Click(System.Object sender, System.EventArgs e)
		{
			if(formType_From == ImportWizardForm.ImportWizardFormType.None)
				return;

			// Always do this before opening any form.
			HideControls();
			OpenPreviousForm();
		}
		/// <summary>
		/// A page opens the next one only when its ValidateForm override returns true; the base
		/// version always passes.
		/// </summary>
		public virtual void buttonNext_Click(System.Object sender, System.EventArgs e)
		{
			bool passed = ValidateForm();
			if(passed)
				OpenNextForm();
		}

		/// <summary>
		/// Builds an OpenFileDialog filter from the extension list; for a list "*.jef;*.pes" the
		/// first entry reads "Embroidery Design File (*.jef;*.pes)|*.jef;*.pes", followed by text,
		/// CSV and all-file entries. Without an importManager the list and the chosen name both
		/// stay empty, and the text box is then cleared.
		/// </summary>
		public virtual void buttonBrowse_Click(System.Object sender, System.EventArgs e)
		{
			String title						= "Import File";
			String extensions					= "";
			String filter						= "";
            String arrFileNames					= "";

			if(!(importManager == null))
				extensions = importManager.GetEmbroideryExtensionList();
			
			filter								= "Embroidery Design File (" + extensions + ")|" + extensions + "|Text File (*.txt)|*.txt|Comma Separated Values (*.csv)|*.csv|All files (*.*)|*.*";
			arrFileNames						= "";
			if(!(importManager == null))
				arrFileNames					= importManager.OpenFileDialog(title, filter);
			if(!(textBoxFileName == null))
				textBoxFileName.Text			= arrFileNames;
		}

		/// <summary>
		/// Only a check sets sourceType; unchecking leaves it alone, because the other radio
		/// button's handler records the new choice.
		/// </summary>
		public virtual void radioButtonSourceType_FromFolder_CheckedChanged(object sender, EventArgs e)
		{
			if(!(radioButtonSourceType_FromFolder == null))
			{
				if(radioButtonSourceType_FromFolder.Checked)
                {
                    sourceType = QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController.ImportManager.SourceType.FromFolder;
                }
			}
		}
		/// <summary>
		/// Mirrors the folder handler: when FromFile is checked, sourceType becomes FromFile.
		/// </summary>
		public virtual void radioButtonSourceType_FromFile_CheckedChanged(object sender, EventArgs e)
		{
			if(!(radioButtonSourceType_FromFile == null))
			{
				if(radioButtonSourceType_FromFile.Checked)
                {
                    sourceType = QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController.ImportManager.SourceType.FromFile;
                }
			} // End if(!(radioButtonSourceType_FromFile == null))
		}

		/// <summary>
		/// A tick adds JEF to embroideryDesignFormats and a cleared box marks it NONE, both through
		/// SetEmbroideryDesignFormat, which changes nothing while importManager is null.
		/// </summary>
		public virtual void checkBoxEmbroideryDesignFormat_JEF_CheckedChanged(object sender, EventArgs e)
		{
			if(!(checkBoxEmbroideryDesignFormat_JEF == null))
			{
				if(checkBoxEmbroideryDesignFormat_JEF.Checked)
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.JEF, true);
				} // End if(checkBoxEmbroideryDesignFormat_JEF.Checked)
				else
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.JEF, false);
				} // End else
			} // End if(!(checkBoxEmbroideryDesignFormat_JEF == null))
		}
		/// <summary>
		/// Same add or remove as the JEF handler, for PCS.
		/// </summary>
		public virtual void checkBoxEmbroideryDesignFormat_PCS_CheckedChanged(object sender, EventArgs e)
		{
			if(!(checkBoxEmbroideryDesignFormat_PCS == null))
			{
				if(checkBoxEmbroideryDesignFormat_PCS.Checked)
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.PCS, true);
				} // End if(checkBoxEmbroideryDesignFormat_PCS.Checked)
				else
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.PCS, false);
				} // End else
			} // End if(!(checkBoxEmbroideryDesignFormat_PCS == null))
		}
		/// <summary>
		/// Same add or remove as the JEF handler, for PES.
		/// </summary>
		public virtual void checkBoxEmbroideryDesignFormat_PES_CheckedChanged(object sender, EventArgs e)
		{
			if(!(checkBoxEmbroideryDesignFormat_PES == null))
			{
				if(checkBoxEmbroideryDesignFormat_PES.Checked)
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.PES, true);
				} // End if(checkBoxEmbroideryDesignFormat_PES.Checked)
				else
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.PES, false);
				} // End else
			} // End if(!(checkBoxEmbroideryDesignFormat_PES == null))
		}
		/// <summary>
		/// Same add or remove as the JEF handler, for SEW.
		/// </summary>
		public virtual void checkBoxEmbroideryDesignFormat_SEW_CheckedChanged(object sender, EventArgs e)
		{
			if(!(checkBoxEmbroideryDesignFormat_SEW == null))
			{
				if(checkBoxEmbroideryDesignFormat_SEW.Checked)
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.SEW, true);
				} // End if(checkBoxEmbroideryDesignFormat_SEW.Checked)
				else
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.SEW, false);
				} // End else
			} // End if(!(checkBoxEmbroideryDesignFormat_SEW == null))
		}
		/// <summary>
		/// Same add or remove as the JEF handler, for XXX.
		/// </summary>
		public virtual void checkBoxEmbroideryDesignFormat_XXX_CheckedChanged(object sender, EventArgs e)
		{
			if(!(checkBoxEmbroideryDesignFormat_XXX == null))
			{
				if(checkBoxEmbroideryDesignFormat_XXX.Checked)
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.XXX, true);
				} // End if(checkBoxEmbroideryDesignFormat_XXX.Checked)
				else
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.XXX, false);
				} // End else
			} // End if(!(checkBoxEmbroideryDesignFormat_XXX == null))
		}
		/// <summary>
		/// Same add or remove as the JEF handler, for DST.
		/// </summary>
		public virtual void checkBoxEmbroideryDesignFormat_DST_CheckedChanged(object sender, EventArgs e)
		{
			if(!(checkBoxEmbroideryDesignFormat_DST == null))
			{
				if(checkBoxEmbroideryDesignFormat_DST.Checked)
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.DST, true);
				} // End if(checkBoxEmbroideryDesignFormat_DST.Checked)
				else
				{
					SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat.DST, false);
				} // End else
			} // End if(!(checkBoxEmbroideryDesignFormat_DST == null))
		}

		/// <summary>
		/// Setting Checked raises CheckedChanged on each box whose state really changes, so this
		/// updates embroideryDesignFormats through the six handlers above; boxes already in the
		/// target state fire nothing. The six boxes must all exist whenever SelectAll does.
		/// </summary>
		public virtual void checkBoxEmbroideryDesignFormat_SelectAll_CheckedChanged(object sender, EventArgs e)
		{
			if(!(checkBoxEmbroideryDesignFormat_SelectAll == null))
			{
				if(checkBoxEmbroideryDesignFormat_SelectAll.Checked)
				{
					checkBoxEmbroideryDesignFormat_DST.Checked = true;
					checkBoxEmbroideryDesignFormat_JEF.Checked = true;
					checkBoxEmbroideryDesignFormat_PCS.Checked = true;
					checkBoxEmbroideryDesignFormat_PES.Checked = true;
					checkBoxEmbroideryDesignFormat_SEW.Checked = true;
					checkBoxEmbroideryDesignFormat_XXX.Checked = true;
				} // End if(checkBoxEmbroideryDesignFormat_SelectAll.Checked)
				else
				{
					checkBoxEmbroideryDesignFormat_DST.Checked = false;
					checkBoxEmbroideryDesignFormat_JEF.Checked = false;
					checkBoxEmbroideryDesignFormat_PCS.Checked = false;
					checkBoxEmbroideryDesignFormat_PES.Checked = false;
					checkBoxEmbroideryDesignFormat_SEW.Checked = false;
					checkBoxEmbroideryDesignFormat_XXX.Checked = false;
				} // End else
			} // End if(!(checkBoxEmbroideryDesignFormat_SelectAll == null))
		}
		#endregion // End Events Handlers

		/// <summary>
		/// Empty hook that Form_Load runs before SetControls.
		/// </summary>
		public virtual void InitializeVariables()
		{
		}
		
		/// <summary>
		/// Empty hook for pages that copy the shared values into their own controls.
		/// </summary>
		public virtual void SetFormFieldValues()
		{
		}
		
		/// <summary>
		/// Folder wins when both buttons read checked; when neither is checked, or either control
		/// is missing, sourceType keeps its previous value.
		/// </summary>
		public virtual void SetSourceType()
		{
			if(!(radioButtonSourceType_FromFolder == null || radioButtonSourceType_FromFile == null))
			{
				if(radioButtonSourceType_FromFolder.Checked)
					sourceType = ImportManager.SourceType.FromFolder;
				else if(radioButtonSourceType_FromFile.Checked)
					sourceType = ImportManager.SourceType.FromFile;
			}

		}

		/// <summary>
		/// Must run after the delimiter strings are set; changing one of those strings later has no
		/// effect until this is called again.
		/// </summary>
		public void SetDelimiters()
		{
			charDashDelimiter = dashDelimiter.ToCharArray();
			charSpecialDelimiter = specialDelimiter.ToCharArray();
			charSlashDelimiter = slashDelimiter.ToCharArray();
		}
		
		/*
		 * This function has to be overridden if you want to peform any validation
		 * in the inheriting classes.
		 */
		public virtual bool ValidateForm()
		{
			bool passed					= true;
			String message				= "";
			// Open next form
			if(message != "")
			{
				if(!(importManager == null))
					importManager.DisplayMessage(message, MessageBoxButtons.OK);
			} // End if(message != "")
			return passed;
		}
		#endregion // End Common Form Handling

		#region Open Form Functions
		
		
		// Open Functions for the Wizard
		// Select Folder
		public void OpenSelectFolder()
		{
			if(selectFolderForm != null)
				selectFolderForm = null;
			
			selectFolderForm = new ImportWizard_SelectFolder(currentModuleID);

			SetVariables(selectFolderForm);
			currentImportWizard		= selectFolderForm;
			selectFolderForm.Form_Load(new Object(), new System.EventArgs());		
		}
		/// <summary>
		/// The parameter hides the field of the same name, so the page's sourceType is taken from
		/// the argument and written after SetVariables, replacing the value copied from this
		/// object.
		/// </summary>
		public void OpenSelectFolder(ImportManager.SourceType sourceType)
		{
			if(selectFolderForm != null)
				selectFolderForm = null;

			selectFolderForm = new ImportWizard_SelectFolder(currentModuleID, mdiParent, importWizardForm, labelFolderName, textBoxFolderName, buttonBrowse);
			SetVariables(selectFolderForm);
			selectFolderForm.sourceType	= sourceType;
			currentImportWizard			= selectFolderForm;
			selectFolderForm.Form_Load(new Object(), new System.EventArgs());		
		}
		// Select File
		public void OpenSelectFile()
		{
			if(selectFileForm != null)
				selectFileForm = null;
			
			selectFileForm				= new ImportWizard_SelectFile(currentModuleID);

			SetVariables(selectFileForm);
			currentImportWizard			= selectFileForm;
			selectFileForm.Form_Load(new Object(), new System.EventArgs());		
		}
		/// <summary>
		/// Unlike the folder overload, this one stores the argument in this object's own sourceType
		/// before SetVariables, so both this object and the new page take it on.
		/// </summary>
		public void OpenSelectFile(ImportManager.SourceType sourcetype)
		{
			if(selectFileForm != null)
				selectFileForm = null;
			
			selectFileForm				= new ImportWizard_SelectFile(currentModuleID, mdiParent, importWizardForm, labelFileName, textBoxFileName, buttonBrowse);
			sourceType					= sourcetype;

			SetVariables(selectFileForm);
			currentImportWizard			= selectFileForm;
			selectFileForm.Form_Load(new Object(), new System.EventArgs());		
		}
		/// <summary>
		/// Passes the current sourceType field on to the overload below.
		/// </summary>
		public void OpenSelectEmbroideryDesignFormats()
		{
			OpenSelectEmbroideryDesignFormats(sourceType);
		}
		/// <summary>
		/// Here the page is only created when importWizardForm exists, because its constructor
		/// takes that form's own check boxes. formType_To is set to Import before SetVariables, so
		/// the new page inherits Import as its Next target.
		/// </summary>
		public void OpenSelectEmbroideryDesignFormats(ImportManager.SourceType sourceType)
		{
			if(selectEmbroideryDesignFormatsForm != null)
				selectEmbroideryDesignFormatsForm = null;
			
			if(importWizardForm != null)
			{
				selectEmbroideryDesignFormatsForm = new ImportWizard_SelectEmbroideryDesignFormat(currentModuleID, mdiParent, importWizardForm, importWizardForm.checkBoxEmbroideryDesignFormat_JEF, importWizardForm.checkBoxEmbroideryDesignFormat_PCS, importWizardForm.checkBoxEmbroideryDesignFormat_PES, importWizardForm.checkBoxEmbroideryDesignFormat_SEW, importWizardForm.checkBoxEmbroideryDesignFormat_XXX, importWizardForm.checkBoxEmbroideryDesignFormat_DST, importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll);
			}
			formType_To						= ImportWizardForm.ImportWizardFormType.Import;

			SetVariables(selectEmbroideryDesignFormatsForm);
			selectEmbroideryDesignFormatsForm.sourceType = sourceType;
			currentImportWizard				= selectEmbroideryDesignFormatsForm;
			selectEmbroideryDesignFormatsForm.Form_Load(new Object(), new System.EventArgs());		
		}
		/// <summary>
		/// Sets Congratulations as the next step before SetVariables, so the import page inherits
		/// it; this overload builds the page from currentModule alone.
		/// </summary>
		public void OpenImport()
		{
			if(importForm != null)
				importForm = null;
			
			importForm						= new ImportWizard_Import(currentModule);
			formType_To						= ImportWizardForm.ImportWizardFormType.Congratulations;

			SetVariables(importForm);
			currentImportWizard				= importForm;
			importForm.Form_Load(new Object(), new System.EventArgs());		
		}
		/// <summary>
		/// This object's formType_From takes the first argument, but SetVariables gives the page
		/// currentFormType as its formType_From and only formtype_To as its formType_To.
		/// </summary>
		public void OpenImport(ImportWizardForm.ImportWizardFormType formtype_From, ImportWizardForm.ImportWizardFormType formtype_To)
		{
			if(importForm != null)
				importForm = null;
			
			importForm						= new ImportWizard_Import(currentModuleID, currentModule);
			formType_From					= formtype_From;
			formType_To						= formtype_To;

			SetVariables(importForm);
			importForm.sourceType			= sourceType;
			currentImportWizard				= importForm;
			importForm.Form_Load(new Object(), new System.EventArgs());		
		}
		/// <summary>
		/// The source-type page inherits SelectFolder as its Next target.
		/// </summary>
		public void OpenSelectSourceType()
		{
			if(selectSourceTypeForm != null)
				selectSourceTypeForm = null;
			
			selectSourceTypeForm			= new ImportWizard_SelectSourceType(currentModuleID);
			formType_To						= ImportWizardForm.ImportWizardFormType.SelectFolder;

			SetVariables(selectSourceTypeForm);
			currentImportWizard				= selectSourceTypeForm;
			selectSourceTypeForm.Form_Load(new Object(), new System.EventArgs());		
		}
		/// <summary>
		/// The text goes into both message and errorMessage of the problem page; its sourceType is
		/// set here and set again by SetVariables from the same field.
		/// </summary>
		public void OpenProblem(String message, ImportWizardForm.ImportWizardFormType formtype_From, ImportWizardForm.ImportWizardFormType formtype_To)
		{
			if(problemForm != null)
                problemForm = null;
			
			problemForm						= new ImportWizard_Problem(currentModuleID);

			problemForm.message				= message;
            problemForm.errorMessage		= message;
			problemForm.sourceType			= sourceType;

			formType_From					= formtype_From;
			formType_To						= formtype_To;

			SetVariables(problemForm);
			currentImportWizard				= problemForm;
			problemForm.Form_Load(new Object(), new System.EventArgs());		
		}
		/// <summary>
		/// formType_To becomes None before SetVariables, so the congratulations page inherits None,
		/// and OpenNextForm sends None to the source-type page through its default branch.
		/// </summary>
		public void OpenCongrats(ImportWizardForm.ImportWizardFormType formType_From, ImportWizardForm.ImportWizardFormType formType_To)
		{
			if(congratsForm != null)
                congratsForm = null;
			
			congratsForm					= new ImportWizard_Congratulations(currentModuleID, currentModule);
			this.formType_To				= ImportWizardForm.ImportWizardFormType.None;

			SetVariables(congratsForm);
			currentImportWizard				= congratsForm;
			congratsForm.Form_Load(new Object(), new System.EventArgs());		
		}
		
		/// <summary>
		/// Maps formType_From to a page; Problem reopens with an empty message, and None,
		/// Congratulations and any other value fall to the source-type page.
		/// </summary>
		public void OpenPreviousForm()
		{
			switch(formType_From)
			{
				case ImportWizardForm.ImportWizardFormType.SelectSourceType:
					OpenSelectSourceType();
					break;
				case ImportWizardForm.ImportWizardFormType.SelectFolder:
					OpenSelectFolder();
					break;
				case ImportWizardForm.ImportWizardFormType.SelectFile:
					OpenSelectFile();
					break;
				case ImportWizardForm.ImportWizardFormType.SelectEmbroideryFormats:
					OpenSelectEmbroideryDesignFormats();
					break;
				case ImportWizardForm.ImportWizardFormType.Import:
					OpenImport();
					break;
				case ImportWizardForm.ImportWizardFormType.Problem:
					OpenProblem("", currentFormType, formType_To);
					break;
				default:
					OpenSelectSourceType();
					break;
			}
		}
		/// <summary>
		/// Same mapping as OpenPreviousForm but keyed on formType_To; buttonNext_Click reaches it
		/// only after ValidateForm passes.
		/// </summary>
		public void OpenNextForm()
		{
			switch(formType_To)
			{
				case ImportWizardForm.ImportWizardFormType.SelectSourceType:
					OpenSelectSourceType();
					break;
				case ImportWizardForm.ImportWizardFormType.SelectFolder:
					OpenSelectFolder();
					break;
				case ImportWizardForm.ImportWizardFormType.SelectFile:
					OpenSelectFile();
					break;
				case ImportWizardForm.ImportWizardFormType.SelectEmbroideryFormats:
					OpenSelectEmbroideryDesignFormats();
					break;
				case ImportWizardForm.ImportWizardFormType.Import:
					OpenImport();
					break;
				case ImportWizardForm.ImportWizardFormType.Problem:
					OpenProblem("", currentFormType, formType_To);
					break;
				default:
					OpenSelectSourceType();
					break;
			}
		}
		
		/// <summary>
		/// Copies state and the shared controls into the new page; controls and arrays are passed
		/// as references, so every page works on the same controls and the same formats array. When
		/// importWizardForm is set, its importWizard field is pointed at the new page so the form
		/// talks to it, and the form's formType_To is reset to None. A null page is ignored.
		/// </summary>
		public void SetVariables(IImportWizard currentWizard)
		{
			if(!(currentWizard == null))
			{
				currentWizard.mdiParent					= mdiParent;
				currentWizard.formType_From				= currentFormType;
				currentWizard.formType_To				= formType_To;
				currentWizard.folderPath				= folderPath;
				currentWizard.fileNamesList				= fileNamesList;
				currentWizard.sourceType				= sourceType;
				currentWizard.infoArray					= infoArray;
				currentWizard.embroideryDesignFormats	= embroideryDesignFormats;

				currentWizard.currentModule				= currentModule;
				currentWizard.currentModuleID			= currentModuleID;
				currentWizard.currentModuleItemID		= currentModuleItemID;
				currentWizard.currentCategoryItemID		= currentCategoryItemID;

				currentWizard.panelDetails				= panelDetails;
				currentWizard.buttonBack				= buttonBack;
				currentWizard.buttonNext				= buttonNext;
				currentWizard.labelCurrentProcess		= labelCurrentProcess;
				currentWizard.labelDescription			= labelDescription;
				currentWizard.progressBar				= progressBar;
				currentWizard.pictureBoxDesignImage		= pictureBoxDesignImage;
				currentWizard.panelLine1				= panelLine1;
				currentWizard.panelLine5				= panelLine5;
				currentWizard.radioButtonSourceType_FromFolder	= radioButtonSourceType_FromFolder;
				currentWizard.radioButtonSourceType_FromFile	= radioButtonSourceType_FromFile;
				currentWizard.labelFileName						= labelFileName;
				currentWizard.textBoxFileName					= textBoxFileName;
				currentWizard.labelFolderName					= labelFolderName;
				currentWizard.textBoxFolderName					= textBoxFolderName;
				currentWizard.buttonBrowse						= buttonBrowse;
							
				if(!(importWizardForm == null))
				{
					importWizardForm.importWizard		= currentWizard;
					currentWizard.importWizardForm		= importWizardForm;
					importWizardForm.formType_From		= currentFormType;
					importWizardForm.formType_To		= ImportWizardForm.ImportWizardFormType.None;
				}
				
				currentWizard.currentImportWizard		= currentWizard;
				currentWizard.importManager				= importManager;
			}
		}
		
		#endregion // End Open Form Functions

		#region Other Program Specific Functions
		/// <summary>
		/// Resets the bar to its minimum and shows it; for example (text, 0, 100, 1) gives an empty
		/// bar with 100 steps. The text is shown even when the bar is missing.
		/// </summary>
		public void InitializeProgressBar(String text, int minimum, int maximum, int step)
		{
			if(!(progressBar == null))
			{
				progressBar.Minimum	= minimum;
				progressBar.Maximum	= maximum;
				progressBar.Step	= step;
				progressBar.Value	= minimum;
				progressBar.Visible	= true;
			} // End if(!(progressBar == null))
			if(!(labelCurrentProcess == null))
				labelCurrentProcess.Text		= text;
		}

		/// <summary>
		/// A value outside Minimum..Maximum sets the bar back to Minimum instead of throwing; with
		/// a range of 0..100, 150 shows as 0. Application.DoEvents lets the form repaint while the
		/// import keeps the UI thread busy.
		/// </summary>
		public void UpdateProgressBar(String text, int percentDone)
		{
			if(!(labelCurrentProcess == null))
				labelCurrentProcess.Text		= text;
			if(!(progressBar == null))
			{
				if(percentDone >= progressBar.Minimum && percentDone <= progressBar.Maximum)
					progressBar.Value	= percentDone;
				else
					progressBar.Value	= progressBar.Minimum;
			} // End if(!(progressBar == null))
			Application.DoEvents();
		}
		
		/// <summary>
		/// Sets every bound and the value to 0 and hides the bar, so the next InitializeProgressBar
		/// starts from a known state.
		/// </summary>
		public void TerminateProgressBar()
		{
			if(!(progressBar == null))
			{
				progressBar.Minimum	= 0;
				progressBar.Maximum	= 0;
				progressBar.Step	= 0;
				progressBar.Value	= 0;
				progressBar.Visible	= false;
			} // End if(!(progressBar == null))
		}

		/// <summary>
		/// Returns the text name of FromFolder or FromFile; any other source type yields an empty
		/// string.
		/// </summary>
		public String GetSourceName(ImportManager.SourceType sourcetype)
		{
			String source					= "";
			
			switch(sourcetype)
			{
				case ImportManager.SourceType.FromFolder:
					source					= "FromFolder";
					break;
				case ImportManager.SourceType.FromFile:
					source					= "FromFile";
					break;
			}
			
			return source;
		}

		/// <summary>
		/// Repaints the whole wizard form, if one is attached.
		/// </summary>
		public void Refresh()
		{
			if(!(importWizardForm == null))
			{
				importWizardForm.Refresh();
			} // End if(!(importWizardForm == null))
		}
		
		/// <summary>
		/// Repaints only the details panel of the attached wizard form.
		/// </summary>
		public void RefreshPanelDetails()
		{
			if(!(importWizardForm == null))
			{
				importWizardForm.panelDetails.Refresh();
			} // End if(!(importWizardForm == null))
		}

		/// <summary>
		/// Turns the manager's extension list into the selected formats, then ticks SelectAll. For
		/// "*.jef;*.pes": "*." is removed, giving "jef;pes", then "JEF;PES", then ["JEF","PES"],
		/// then two enum values. Every entry must name a member of EmbroideryDesignFormat; an
		/// unknown or empty one makes Enum.Parse throw.
		/// </summary>
		public void SetDefaultEmbroideryDesignFormats()
		{
			String extensions				= "";
			if(!(importManager == null))
			{
				extensions					= importManager.GetEmbroideryExtensionList();
			}
			if(!String.IsNullOrEmpty(extensions))
			{
				String delimiter				= ";";
				char[] charDelimiter			= delimiter.ToCharArray();
				extensions						= extensions.Replace("*.","");
				extensions						= extensions.ToUpper();
				String[] arrExtensions			= extensions.Split(charDelimiter);
				// The array has exactly one slot per listed extension, so a later
				// SetEmbroideryDesignFormat can add a format only by reusing a slot that has
				// become NONE.
				embroideryDesignFormats			= new ImportManager.EmbroideryDesignFormat[arrExtensions.Length];
				for(int i = 0; i < arrExtensions.Length; i++)
				{
					ImportManager.EmbroideryDesignFormat embroideryDesignFormat	= (ImportManager.EmbroideryDesignFormat) Enum.Parse(typeof(ImportManager.EmbroideryDesignFormat), arrExtensions[i].ToUpper());
					embroideryDesignFormats[i]									= embroideryDesignFormat;
				} // End for(int i = 0; i < arrExtensions.Length; i++)
				if(!(importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll == null))
				{
					// Ticking SelectAll ticks the six format boxes, and each handler that fires
					// finds its format already in the array and leaves it there; a format the list
					// lacks finds no NONE slot and is not added.
					importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll.Checked		= true;
				} // End if(!(importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll == null))
			} // if(!String.IsNullOrEmpty(extensions))
		}
		/// <summary>
		/// Shows a 0..100 progress bar, dispatches on the source type and hides the bar again on
		/// the way out. Any other source type returns false. The folder and file paths set up their
		/// own bar ranges while they run.
		/// </summary>
		public bool ImportEmbroideryDesigns(ImportManager.SourceType sourceType, String folderPath, String[] fileNamesList, ImportManager.EmbroideryDesignFormat[] embroideryDesignFormats)
		{
			bool passed						= false;
			
			InitializeProgressBar("Importing Embroidery Designs ...", 0, 100, 1);

			currentSourceType				= sourceType;
			switch(currentSourceType)
			{
				case ImportManager.SourceType.FromFolder:
					passed					= ImportEmbroideryDesign_FromFolder(folderPath, embroideryDesignFormats);
					break;
				case ImportManager.SourceType.FromFile:
					passed					= ImportEmbroideryDesign_FromFile(fileNamesList);
					break;
			}
			TerminateProgressBar();

			return passed;
		}

		// Import Embroidery Design from Selected Folder
		public bool ImportEmbroideryDesign_FromFolder(String folderPath, ImportManager.EmbroideryDesignFormat[] embroideryDesignFormats)
		{
			bool passed						= false;
			if(!String.IsNullOrEmpty(folderPath))
			{
				System.IO.DirectoryInfo rootDirectory	= new System.IO.DirectoryInfo(folderPath);
				passed							= setDataTables();
				passed							= ProcessFolder(rootDirectory);
			} // End if(!String.IsNullOrEmpty(folderPath))

			return passed;
		}
		
		// Process Folder
		public bool ProcessFolder(System.IO.DirectoryInfo directoryInfo)
		{
			bool passed						= false;
			if(!(importManager == null))
			{
				currentCategoryID				= importManager.GetCategoryID("Designs");
				importManager.currentCategoryID	= currentCategoryID;
			} // End if(!(importManager == null))
			System.IO.DirectoryInfo dInfo	= directoryInfo;
			if(!(dInfo == null))
			{
				String directoryName			= dInfo.Name;
				String directoryPath			= dInfo.FullName;
				if(!String.IsNullOrEmpty(directoryPath))
				{
					// GetCategoryItemParentID takes the parent from the family IDs of the full
					// path, so a nested folder hangs under the item of the folder that holds it.
					int parentID				= GetCategoryItemParentID(currentCategoryID, directoryPath);
					int categoryItemID			= AddCategoryItem(parentID, directoryName);
					passed						= LoadEmbroideryDesignsFromFolderPath(directoryPath, categoryItemID, directoryName);
					if(dInfo.GetDirectories().Length > 0)
					{
						LoadEmbroideryDesignsFromFolder(dInfo);
						LoadEmbroideryDesignsFromFolderPath(directoryPath, categoryItemID, directoryName);
					}
					passed						= true;
				} // End if(!String.IsNullOrEmpty(directoryPath))
			} // End if(dInfo != null)
			
			return passed;
		}

		// Import Embroidery Design from Selected File
		public bool ImportEmbroideryDesign_FromFile(String[] arrFileNames)
		{
			bool passed						= false;
			if(!(fileNamesList == null))
			{
				passed							= setDataTables();
				foreach(String filePath in arrFileNames)
				{
					passed						= ImportEmbroideryDesign_FromFile(filePath);
				} // End foreach(String filePath in arrFileNames)
			} // End if(!(fileNamesList == null))
			
			return passed;
		}
		/// <summary>
		/// A file whose extension importManager counts as an embroidery design is loaded with
		/// category 0, which files it under Imported Embroidery Designs; any other existing file is
		/// read as a text export. importManager.Save runs whenever the manager exists, even when
		/// the file was not found.
		/// </summary>
		public bool ImportEmbroideryDesign_FromFile(String filePath)
		{
			bool passed						= false;
			if(!String.IsNullOrEmpty(filePath))
			{
				if(!(importManager == null))
				{
					if(importManager.IsExistingFile(filePath))
					{
						String fileName		= System.IO.Path.GetFileName(filePath);
						String extension	= importManager.GetExtension(filePath);
						if(importManager.IsEmbroideryDesign(extension))
						{
							int categoryItemID		= 0;
							String categoryItemName	= "";
							passed				= LoadEmbroideryDesign(fileName, filePath, categoryItemID, categoryItemName);
						} // if(importManager.IsEmbroideryDesign(extension))
						else
						{
							passed				= ImportEmbroideryDesign_FromFile_TXT(filePath);
						} // End else
					}
					importManager.Save();
				} // End if(!(importManager == null))
			} // End if(!String.IsNullOrEmpty(filePath))
			
			return passed;
		}
		// Import Embroidery Design from Selected File
		public bool ImportEmbroideryDesign_FromFile_TXT(String filePath)
		{
			bool passed						= false;
			int moduleItemID				= 0;
			delimiter						= ",";
			charDelimiter					= delimiter.ToCharArray();
			
			// If the filepath is not empty, start reading the file
			if(!String.IsNullOrEmpty(filePath))
			{
				if(!(importManager == null))
				{
					if(importManager.IsExistingFile(filePath))
					{
						// The lines are looked up among all designs and in the designs' category, as
						// ImportManager.setDataTables has them for its own import.
						currentCategoryID				= importManager.GetCategoryID("Designs");
						importManager.currentCategoryID	= currentCategoryID;
						importManager.designsDataTable	= new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs().LoadWithoutPics();
						System.IO.FileInfo fileInfo		= new System.IO.FileInfo(filePath);
						System.IO.StreamReader streamReader	= fileInfo.OpenText();
						try
						{
						while(!streamReader.EndOfStream)
						{
							String theLine				= streamReader.ReadLine();
							if(theLine != "")
							{
								// The two-backslash form is replaced before the one-backslash
								// form; the other order would turn a\\tb into a\,b instead of a,b.
								theLine						= theLine.Replace("\\\\t", delimiter);
								theLine						= theLine.Replace("\\t", delimiter);
								String[] arrData			= theLine.Split(charDelimiter);
								// The header is compared after the tab replacement; when it
								// matches, the next line is read at once and handled in the same
								// loop pass, so the header itself is never imported.
								if(theLine == "NAME,FILELOCATION,STITCHCOUNT,DESIGNSIZE_WIDTH,DESIGNSIZE_HEIGHT,DESIGNEDBY,COMPANYNAME,DESCRIPTION,RATING,EMBEDDEDIMAGE,LASTUPDATED,ISDELETED")
								{
									// Skip the column names
									theLine					= streamReader.ReadLine();
								}
								if(!String.IsNullOrEmpty(theLine))
								{
									theLine						= theLine.Replace("\\\\t", delimiter);
									theLine						= theLine.Replace("\\t", delimiter);
									arrData						= theLine.Split(charDelimiter);
									// The manager cleans the split fields using the whole line
									// before the field count is checked, so that count is what
									// decides between design and category.
									arrData						= importManager.replaceSpecialCharacters(arrData, theLine);
									if(arrData.Length == 11) // We are looking at the file location
									{
										SetEmbroideryDesignPicture(arrData[9]);
										passed					= importManager.SetEmbroideryDesignData(moduleItemID, arrData);
									}
									else
									{
										passed					= importManager.SetCategoryItemData(arrData);
										moduleItemID			= importManager.GetCategoryItem(currentCategoryID, arrData[0]); // Last added category item will have whatever we last had as the category id
									}
								} // End if(theLine != "")
							} // End if(theLine != "")
						} // End while(!streamReader.EndOfStream)
						}
						finally
						{
							// The finally block closes the reader even when a line throws, and the
							// exception then goes on to the caller.
							streamReader.Close();
						}
						streamReader			= null;
					} // if(importManager.IsExistingFile(filePath))
				} // End if(!(importManager == null))
			} // End if(!String.IsNullOrEmpty(filePath))
			
			return passed;
		}

		/// <summary>
		/// Loads the designs, the category items of the designs category and the module's
		/// item-to-category links. These tables are handed to importManager so its lookups and adds
		/// share them.
		/// </summary>
		private bool setDataTables()
		{
			bool passed						= false;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems categoryItems					= new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems moduleItemCategories		= new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs embroideryDesigns				= new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			// The table loads below depend on this ID and on currentModuleID, so both must be
			// current before setDataTables runs.
			currentCategoryID					= importManager.GetCategoryID("DESIGNS");
			categoryItemsDataTable			= categoryItems.LoadByCategory(currentCategoryID);
			moduleItemCategoryItemsDataTable	= moduleItemCategories.LoadByModule(currentModuleID);
			designsDataTable					= embroideryDesigns.Load();
			if(!(importManager == null))
			{
				importManager.categoryItemsDataTable	= categoryItemsDataTable;
				importManager.moduleItemCategoryItemsDataTable	= moduleItemCategoryItemsDataTable;
				// The module-item and user-module-item fields of importManager get the same table
				// instance, so a row added through one shows up through the other.
				importManager.userModuleItemCategoryItemsDataTable	= moduleItemCategoryItemsDataTable;
				importManager.designsDataTable					= designsDataTable;
			} // End if(!(importManager == null))
			categoryItems						= null;
			moduleItemCategories				= null;
			embroideryDesigns					= null;
			passed								= true;

			return passed;
		}

		// Using Parent Names
		public int AddCategoryItem(String grandParentName, String parentName, String categoryItemName)
		{
			int categoryItemID					= 0;
			int grandparentID					= 0;
			int parentID						= 0;
			if(!(importManager == null))
			{
				grandparentID						= importManager.GetCategoryItem(currentCategoryID, grandParentName);
				parentID							= importManager.GetCategoryItem(currentCategoryID, grandparentID, parentName);
				categoryItemID						= importManager.GetCategoryItem(currentCategoryID, parentID, categoryItemName);
				if(categoryItemID == 0)
				{
					categoryItemID						= AddCategoryItem(parentID, categoryItemName);
				} // End if(categoryItemID == 0)
			} // End if(!(importManager == null))
			
			return categoryItemID;
		}
		/// <summary>
		/// Two-level form of the lookup above: a new item is added only when none with this name
		/// exists under the parent found.
		/// </summary>
		public int AddCategoryItem(String parentName, String categoryItemName)
		{
			int categoryItemID						= 0;
			int parentID							= 0;
			if(!(importManager == null))
			{
				parentID							= importManager.GetCategoryItem(currentCategoryID, parentName);
				categoryItemID						= importManager.GetCategoryItem(currentCategoryID, parentID, categoryItemName);
				if(categoryItemID == 0)
				{
					categoryItemID						= AddCategoryItem(parentID, categoryItemName);
				} // End if(categoryItemID == 0)
			} // End if(!(importManager == null))
			
			return categoryItemID;
		}

		// Using Parent ID
		public int AddCategoryItem(int categoryItemParentID, String categoryItemName)
		{
			int categoryItemID				= 0;
			bool passed						= false;
			if(!(importManager == null))
			{
				importManager.UpdateProgressBar("Adding the " + categoryItemName + " category ... ");
				String categoryItemDescription	= "";
				String categoryItemFileLocation	= "";
				String categoryItemEmbeddedImage= "";
				passed							= importManager.AddCategoryItem(categoryItemName, categoryItemDescription, categoryItemFileLocation, categoryItemEmbeddedImage, categoryItemParentID);
				categoryItemID					= importManager.GetCategoryItem(currentCategoryID, categoryItemParentID, categoryItemName);
				if(categoryItemID != 0)
				{
					int chartTypeID					= importManager.GetChartTypeID("CATEGORYITEMS");
					passed							= importManager.AddToAvailablePanel(importManager.categoryItemsDataTable.Rows[importManager.categoryItemsDataTable.Rows.Count - 1], chartTypeID, categoryItemID);
				} // End if(categoryItemID != 0)
			} // End if(!(importManager == null))

			return categoryItemID;
		}

		/// <summary>
		/// Calls ProcessFolder for each direct subfolder, which goes on to their subfolders; the
		/// result is that of the last subfolder, or false when there is none.
		/// </summary>
		public bool LoadEmbroideryDesignsFromFolder(System.IO.DirectoryInfo directoryInfo)
		{
			bool passed						= false;

			System.IO.DirectoryInfo[] directoryParentInfoArray = directoryInfo.GetDirectories();
            for (int parent = 0; parent < directoryParentInfoArray.Length; parent++)
            {
				System.IO.DirectoryInfo dInfo	= directoryParentInfoArray[parent];
				passed							= ProcessFolder(dInfo);
			} // End for(int parent = 0; parent < directoryParentInfoArray.Length; parent++)
			return passed;
		}
		/// <summary>
		/// Adds a category item for the folder only when none exists under its parent. It then
		/// resets the progress bar to the file count and loads every file, with *.* matching all
		/// names. The result is that of the last file, so an empty folder returns false.
		/// </summary>
		public bool LoadEmbroideryDesignsFromFolderPath(String folderPath, int categoryItemID, String categoryItemName)
		{
			bool passed						= false;
			int moduleItemID				= 0;
			if(!(importManager == null))
			{
				if(importManager.IsExistingFolder(folderPath))
				{
					int parentID					= GetCategoryItemParentID(currentCategoryID, folderPath);
					if(!importManager.CategoryItemExists(parentID, categoryItemName))
					{
						moduleItemID					= AddCategoryItem(parentID, categoryItemName);
					} // End if(!importManager.CategoryItemExists(parentID, categoryItemName))
					// Importing embroidery design images here.
					System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(folderPath);
					int fileCount				= directoryInfo.GetFiles("*.*").Length;
					InitializeProgressBar("Importing Embroidery Designs from " + folderPath + "...", 0, fileCount, 1);
					System.IO.FileInfo[] fileInfoArray		= directoryInfo.GetFiles("*.*");
					foreach(System.IO.FileInfo fileInfo in fileInfoArray)
					{
						passed					= LoadEmbroideryDesign(fileInfo, categoryItemID, categoryItemName);
					} // End foreach(System.IO.FileInfo fileInfo in fileInfoArray)
				} // End if(importManager.IsExistingFolder(folderPath))
			} // End if(!(importManager == null))
			
			return passed;
		}

		/// <summary>
		/// A file is handled only when it exists and its extension is one of the selected formats.
		/// A new design is parsed, shown, added, linked to the category, put on the available panel
		/// and saved at once. A design already known has its row completed from the file when its
		/// embedded image is empty; otherwise its stored image is shown.
		/// </summary>
		public bool LoadEmbroideryDesign(System.IO.FileInfo objFile, int categoryItemID, String categoryItemName)
		{
			bool passed						= false;
			String embeddedImage				= "";
			currentCategoryItemID				= categoryItemID;
			QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel embroideryDesign = null;

			if(!(importManager == null))
			{
				if(!(objFile == null))
				{
					importManager.UpdateProgressBar("Checking the " + objFile.FullName + " embroidery design ... ");
					if(importManager.IsExistingFile(objFile.FullName))
					{
						String extension	= System.IO.Path.GetExtension(objFile.Name);
						bool selectedExtension = IsSelectedExtension(extension);
						if(selectedExtension)
						{
							if(!importManager.EmbroideryDesignExists(objFile.FullName))
							{
								// Removes the extension text from the file name, so rose.pes
								// becomes rose for the progress message.
								String imageName				= objFile.Name.Replace(extension, "");
								embroideryDesignCount++;
								embroideryDesign = GetEmbroideryDesign(objFile.FullName);
								SetEmbroideryDesignPicture(embroideryDesign.EmbroideryDesignEmbeddedImage);
								importManager.UpdateProgressBar("Adding the " + imageName + " embroidery design from the " + System.Environment.NewLine + objFile.FullName + " directory ... " + System.Environment.NewLine + "Embroidery Designs imported: " + embroideryDesignCount);
				
								passed			= importManager.AddEmbroideryDesign(embroideryDesign);
								int moduleItemID	= 0;
								if(passed)
								{
									moduleItemID		= importManager.FindEmbroideryDesign(objFile.FullName);
									if(moduleItemID != 0)
									{
										passed				= importManager.AddModuleItemCategoryItem(moduleItemID, categoryItemID);
										currentModuleItemID	= moduleItemID;
									} // End if(moduleItemID != 0)
								} // End if(passed)
								if(passed)
								{
									int chartTypeID		= importManager.GetChartTypeID("EMBROIDERYFILES");
									// Uses the last row of designsDataTable as the new design, so
									// AddEmbroideryDesign must have appended its row to that
									// shared table.
									passed				= importManager.AddToAvailablePanel(importManager.designsDataTable.Rows[importManager.designsDataTable.Rows.Count - 1], chartTypeID, moduleItemID);
								} // End if(passed)
								// Saves after every new design, so designs added before a later
								// failure remain stored.
								passed				= importManager.Save();
							} // End if(!importManager.EmbroideryDesignExists(objFile.FullName))
							else
							{
								// Applies to the illogical state when VG has a downloaded image of a embroidery design
								// but the imported file is not associates with any
								QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs embroideryDesigns = null;
								embroideryDesigns			= new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
                                embroideryDesigns.moduleItemCategoryItemDataTable = importManager.moduleItemCategoryItemsDataTable;
                                System.Data.DataRow dataRow = importManager.GetEmbroideryDesign(categoryItemID, objFile.FullName);
                                if (dataRow != null)
                                {
                                    currentModuleItemID = Convert.ToInt32(dataRow[embroideryDesigns.FIELD_DESIGNID].ToString());
                                    if (String.IsNullOrEmpty(dataRow[embroideryDesigns.FIELD_DESIGNEMBEDDEDIMAGE].ToString()))
									{
										// A row that had no embedded image is marked as no longer
										// needing import and gets its image, stitch count and size
										// from the parsed file before the designs table is saved.
										dataRow[embroideryDesigns.FIELD_DESIGNNEEDSTOBEIMPORTED]	= 0;
										embroideryDesign			= GetEmbroideryDesign(objFile.FullName);
										embeddedImage				= embroideryDesign.EmbroideryDesignEmbeddedImage;
										dataRow[embroideryDesigns.FIELD_DESIGNEMBEDDEDIMAGE]		= embroideryDesign.EmbroideryDesignEmbeddedImage;
										
                                        dataRow[embroideryDesigns.FIELD_DESIGNSTITCHCOUNT] = embroideryDesign.EmbroideryDesignStitchCount;
                                        dataRow[embroideryDesigns.FIELD_DESIGNDESIGNSIZE_WIDTH] = embroideryDesign.EmbroideryDesignDesignSize_Width;
                                        dataRow[embroideryDesigns.FIELD_DESIGNDESIGNSIZE_HEIGHT] = embroideryDesign.EmbroideryDesignDesignSize_Height;
                                        dataRow[embroideryDesigns.FIELD_DESIGNDESIGNSIZE_MEASUREMENT] = embroideryDesign.EmbroideryDesignDesignSize_Measurement;

										// Remember you need to save the Data row back into the datatable
										embroideryDesigns.Save(importManager.designsDataTable);
									} // End if(String.IsNullOrEmpty(embeddedImage))
                                    else
                                    {
										embeddedImage				= dataRow[embroideryDesigns.FIELD_DESIGNEMBEDDEDIMAGE].ToString();
									} // End else
									SetEmbroideryDesignPicture(embeddedImage);
								} // End if(dataRow != null)
								embroideryDesigns					= null;
							} // End else
						} // End if(selectedExtension)
					} // End if(importManager.IsExistingFile(objFile.FullName))
				} // End if(objFile != null)
			} // End if(!(importManager == null))

			return passed;
		}
		
		/// <summary>
		/// Single-file form of the loader: a new design given category 0 goes into Imported
		/// Embroidery Designs, and that item is created with a fixed description if it is missing.
		/// An existing design only has its stored image shown and counts as passed. This method
		/// saves nothing itself; ImportEmbroideryDesign_FromFile saves after it returns.
		/// </summary>
		public bool LoadEmbroideryDesign(String fileName, String filePath, int categoryItemID, String categoryItemName)
		{
			bool passed						= false;
			currentCategoryItemID				= categoryItemID;
			
			if(!(importManager == null))
			{
				if(importManager.IsExistingFile(filePath))
				{
					String extension		= System.IO.Path.GetExtension(fileName);
					bool selectedExtension	= IsSelectedExtension(extension);
					QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel embroideryDesign	= null;
					if(selectedExtension)
					{
						if(!importManager.EmbroideryDesignExists(filePath))
						{
							embroideryDesign	= GetEmbroideryDesign(filePath);
							SetEmbroideryDesignPicture(embroideryDesign.EmbroideryDesignEmbeddedImage);
							importManager.UpdateProgressBar("Adding the " + embroideryDesign.EmbroideryDesignName + " embroidery design ... ");

							passed				= importManager.AddEmbroideryDesign(embroideryDesign);
							if(passed)
							{
								int moduleItemID	= importManager.FindEmbroideryDesign(embroideryDesign.EmbroideryDesignFileLocation);
								currentModuleItemID = moduleItemID;
								if(moduleItemID != 0)
								{
									if(categoryItemID == 0)
									{
										int fileCategoryItemID	= 0;
										String parentName		= "Imported Embroidery Designs";
										String description		= "These are embroidery designs that have been imported.";
										String fileLocation		= "";
										String embeddedImage	= "";
										String categoryID		= "Designs";
										fileCategoryItemID		= importManager.FindCategoryItem(parentName);
										if(fileCategoryItemID == 0)
										{
											importManager.AddCategoryItem(parentName, description, fileLocation, embeddedImage, categoryID);
											fileCategoryItemID		= importManager.FindCategoryItem(parentName);
										} // End if(fileCategoryItemID == 0)
										
										categoryItemID			= fileCategoryItemID;
									} // End if(categoryItemID == 0)
									currentCategoryItemID				= categoryItemID;
									passed				= importManager.AddModuleItemCategoryItem(moduleItemID, categoryItemID);
								} // End if(moduleItemID != 0)
							} // End if(passed)
						} // End if(!importManager.EmbroideryDesignExists(filePath))
						else
						{
							// Applies to the illogical state when VG has a downloaded image of a embroidery design
							// but the imported file is not associates with any
							int moduleItemID	= importManager.FindEmbroideryDesign(filePath);
							currentModuleItemID = moduleItemID;
							String embeddedImage		= importManager.GetEmbeddedImage(moduleItemID);
							SetEmbroideryDesignPicture(embeddedImage);
							passed				= true;
						} // End else
					} // if(selectedExtension)
				} // End if(importManager.IsExistingFile(filePath))
			} // End if(!(importManager == null))
			
			return passed;
		}

		/// <summary>
		/// Strips the dot and upper-cases the extension, so ".pes" matches PES, and skips entries
		/// marked NONE. An extension that names no member, or is empty, makes Enum.Parse throw; the
		/// catch ends the loop with false. A null formats array also gives false.
		/// </summary>
		public bool IsSelectedExtension(String extension)
		{
			bool passed						= false;
			if(!(embroideryDesignFormats == null))
			{
				foreach(ImportManager.EmbroideryDesignFormat embroideryDesignFormat in embroideryDesignFormats)
				{
					if(!(embroideryDesignFormat == ImportManager.EmbroideryDesignFormat.NONE))
					{
						try
						{
							ImportManager.EmbroideryDesignFormat currentEmbroideryDesignFormat = (ImportManager.EmbroideryDesignFormat) Enum.Parse(typeof(ImportManager.EmbroideryDesignFormat), extension.Replace(".","").ToUpper());
							if(embroideryDesignFormat == currentEmbroideryDesignFormat)
							{
								passed				= true;
								break;
							}
						}
						catch(Exception e)
						{
							String message		= e.Message;
							String stacktrace	= e.StackTrace;
							break;
						}
					} // End if(!(embroideryDesignFormat == ImportManager.EmbroideryDesignFormat.NONE))
				} // End foreach(ImportManager.EmbroideryDesignFormat embroideryDesignFormat in embroideryDesignFormats)
			} // End if(!(embroideryDesignFormats == null))

			return passed;
		}

		/// <summary>
		/// Reads the design through the path overload below.
		/// </summary>
		public QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel GetEmbroideryDesign(System.IO.FileInfo objFile)
		{
			return GetEmbroideryDesign(objFile.FullName);
		}

		/// <summary>
		/// Creates one EmbroideryDesignForm on first use and keeps it for later files. The result
		/// is null when the path is empty or no module is set.
		/// </summary>
		public QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel GetEmbroideryDesign(String filePath)
		{
			QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel embroideryDesign		= null;
			
			if(!String.IsNullOrEmpty(filePath))
			{
				if(!(currentModule == null))
				{
					if((embroideryDesignForm == null))
                    {
                        embroideryDesignForm = new QuanoLix.easySuite.Views.EmbroideryDesignView.EmbroideryDesignForm(currentModule, currentModule.embroideryDesignConverter);
                    }
					embroideryDesign						= embroideryDesignForm.GetEmbroideryDesignFromFile(filePath);
				} // End if(!(currentModule == null))
			} // End if(!String.IsNullOrEmpty(filePath))

			return embroideryDesign;
		}

		/// <summary>
		/// Returns true only when the current Windows user is in the Administrators role. Otherwise
		/// it asks whether to restart with those rights, asks the module to do so on Yes, and
		/// returns false in both cases.
		/// </summary>
		public bool CheckAdministratorPrivileges()
		{
			bool passed						= false;
			// Validate that the user has administrator privileges
			WindowsIdentity windowsIdentity	= WindowsIdentity.GetCurrent();
			WindowsPrincipal windowsPrincipal = new WindowsPrincipal(windowsIdentity);
			bool isAdministrator			= windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
			if(!isAdministrator)
			{
				String message				= "To use the Import Wizard, the program needs administrator privileges.  Would you like to reopen the program with administrator privileges?";
				DialogResult response		= DisplayMessage(message, MessageBoxButtons.YesNo);
				if(response == DialogResult.Yes)
				{
					if(!(currentModule == null))
					{
						currentModule.ReopenWithAdministratorPrivileges();
					} // End if(!(currentModule == null))
				} // End if(response == DialogResult.Yes)
			} // End if(!isAdministrator)
			else
				passed						= true;

			return passed;
		}

		/// <summary>
		/// An empty or null message shows nothing and returns Cancel, which a caller that asked
		/// Yes/No reads as a No.
		/// </summary>
		public DialogResult DisplayMessage(String message, MessageBoxButtons messageBoxButtons)
		{
			DialogResult response		= DialogResult.Cancel;
			if(!String.IsNullOrEmpty(message))
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				response		= commonFormFunctions.MsgBox(null, message, "", messageBoxButtons);
				commonFormFunctions	= null;
			} // End if(!String.IsNullOrEmpty(message))

			return response;
		}

		/// <summary>
		/// Adding a format that is already present changes nothing; otherwise it takes the first
		/// NONE slot, so [JEF, NONE, DST] plus PES becomes [JEF, PES, DST]. Removing marks only the
		/// first match as NONE. With no free slot an add is dropped. Nothing happens while
		/// importManager is null, and the formats array must be set.
		/// </summary>
		public void SetEmbroideryDesignFormat(ImportManager.EmbroideryDesignFormat currentEmbroideryDesignFormat, bool shouldAdd)
		{
			bool found							= false;
			if(!(importManager == null))
			{
				for(int i = 0; i < embroideryDesignFormats.Length; i++)
				{
					if(embroideryDesignFormats[i] == currentEmbroideryDesignFormat)
					{
						if(shouldAdd)
						{
							found						= true;
						} // End if(shouldAdd)
						else
						{
							embroideryDesignFormats[i]	= ImportManager.EmbroideryDesignFormat.NONE;
							break;
						} // End else
					} // End if(embroideryDesignFormats[i] == currentEmbroideryDesignFormat)
				} // End for(int i = 0; i < embroideryDesignFormats.Length; i++)
				if(shouldAdd && !found)
				{
					for(int i = 0; i < embroideryDesignFormats.Length; i++)
					{
						if(embroideryDesignFormats[i] == ImportManager.EmbroideryDesignFormat.NONE)
						{
							embroideryDesignFormats[i]	= currentEmbroideryDesignFormat;
							break;
						} // End if(embroideryDesignFormats[i] == ImportManager.EmbroideryDesignFormat.NONE)
					} // End for(int i = 0; i < embroideryDesignFormats.Length; i++)
				} // End if(shouldAdd)
			} // End if(!(importManager == null))
		}
		
		/// <summary>
		/// An empty image string leaves the picture as it was. Otherwise the decoded image is
		/// shown, and the box is hidden when decoding gives null or importManager is missing.
		/// </summary>
		public void SetEmbroideryDesignPicture(String embeddedImage)
		{
			if(!String.IsNullOrEmpty(embeddedImage))
			{
				System.Drawing.Image embroideryDesignImage			= null;
				if(!(importManager == null))
				{
					embroideryDesignImage							= importManager.GetImageFromEmbeddedImage(embeddedImage);
				} // End if(!(importManager == null))
				if(!(pictureBoxDesignImage == null))
				{
					pictureBoxDesignImage.Image					= embroideryDesignImage;
					if(embroideryDesignImage == null)
						pictureBoxDesignImage.Visible				= false;
					else
						pictureBoxDesignImage.Visible				= true;
					pictureBoxDesignImage.Refresh();
				} // End if(!(pictureBoxDesignImage == null))
			} // End if(!String.IsNullOrEmpty(embeddedImage))
		}

		/// <summary>
		/// Takes column 1 of the second-to-last row of the family IDs, so with rows r0, r1 and r2
		/// the value in r1 is the parent ID. With fewer than two rows the parent is 0.
		/// </summary>
		public int GetCategoryItemParentID(int categoryID, String fullPath)
		{
			int parentID					= 0;
			String[,] categoryItemFamilyIDs	= importManager.GetCategoryItemFamilyIDs(categoryID, fullPath);
			if(categoryItemFamilyIDs.GetLength(0) >= 2)
			{
				parentID					= Convert.ToInt32(categoryItemFamilyIDs[categoryItemFamilyIDs.GetLength(0) - 2, 1]);
			} // End if(categoryItemFamilyIDs.GetLength(0) >= 2)

			return parentID;
		}
		
		/// <summary>
		/// Selects the design under the Imported Embroidery Designs item, the category that files
		/// picked one by one are filed under.
		/// </summary>
		public bool SelectTreeNode(int moduleItemID)
		{
			bool passed						= false;

			String parentName				= "Imported Embroidery Designs";
			int categoryItemID				= importManager.FindCategoryItem(parentName);

			passed							= SelectTreeNode(moduleItemID, categoryItemID);

			return passed;
		}

		/// <summary>
		/// Expands the tree down to the item's family key without expanding everything, then
		/// selects the design node under category DESIGN. The result is false only when no module
		/// is set.
		/// </summary>
		public bool SelectTreeNode(int moduleItemID, int categoryItemID)
		{
			bool passed						= false;
			
			String categoryName				= "DESIGN";
			if(!(currentModule == null))
			{
				String categoryItemFamilyKey	= "";
				if(!(importManager==null))
				{
					categoryItemFamilyKey		= importManager.FindCategoryItem(categoryItemID);
				} // End if(!(importManager==null))
				bool expandAll					= false;
				currentModule.ExpandTreeNodes(categoryItemFamilyKey, expandAll);
				
				currentModule.SelectAvailablePanelNode(categoryName, moduleItemID, categoryItemID);
				passed							= true;
			}
			
			return passed;
		}
		#endregion // End Other Program Specific Functions
	}
}
