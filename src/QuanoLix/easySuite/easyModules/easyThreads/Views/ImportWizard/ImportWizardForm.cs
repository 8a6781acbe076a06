/*
 * Runs a multi-step import wizard inside one form. The form owns the shared controls (title,
 * description, progress label and bar, chart-type radio buttons, manufacturer and brand combo
 * boxes, option check boxes, Back and Next) and copies them, with the current selection state,
 * into an IImportWizard step controller through SetVariables. Form_Load creates the first step,
 * ImportWizard_SelectFile, fills it through SetVariables and runs its Form_Load. After that, the
 * handlers for Back, Next, Browse, the radio buttons, the combo boxes and the check boxes pass
 * their events to importWizard.currentImportWizard. Form_Resize and panelDetails_Resize lay out
 * the outer frame and the details panel. The Load* helpers fill combo boxes from data tables and
 * disable choices when nothing is found.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
	/// <summary>
	/// Import wizard form.
	/// </summary>
	public class ImportWizardForm : System.Windows.Forms.Form
	{
		private PictureBox pictureBoxTop;
		public Panel panelLeftSide;
		/// <summary>
		/// These controls are public so SetVariables can hand the same instances to the active
		/// step, which shows, hides and fills them on this form.
		/// </summary>
		public Panel panelDetails;
		public Label labelTitle;
		public Panel panelLine1;
		public Label labelDescription;
		public Label labelCurrentProcess;
		public Panel panelLine5;
		public Button buttonBack;
		public Button buttonNext;

		/// <summary>
		/// Used by the catch blocks of Form_Load, Form_Resize and panelDetails_Resize, which log
		/// and swallow the exception instead of letting it escape the event.
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// Every name added to a combo box in the Load* helpers passes through
		/// FormatStringForDisplay first.
		/// </summary>
		public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

		/// <summary>
		/// Passed as the first argument of each LogError call so logged errors can be traced to
		/// this form.
		/// </summary>
		const string MODULENAME = "ImportWizardForm.cs";

		public const int INFO_CHARTNAME = 0;
		public const int INFO_CHARTSETNAME = 1;
		public const int INFO_CHARTDESIGNEDBY = 2;
		public const int INFO_CHARTCOMPANY = 3;
		public const int INFO_CHARTCOPYRIGHT = 4;
		public const int INFO_CHARTNOTES = 5;

		public Point currentLocation = new Point(0, 0);

		/// <summary>
		/// filePath, fileNamesList and the selected* strings below are copied into each step by
		/// SetVariables; this form only carries them.
		/// </summary>
		public string filePath = "";
		public int manufacturerID = 0;
		public string manufacturerName = "";
		public int brandID = 0;
		public string brandName = "";

		/// <summary>
		/// Set to true by LoadInventoryListComboBox when no inventory list exists, and passed on to
		/// the step by SetVariables.
		/// </summary>
		public bool newChart = false;

		/// <summary>
		/// Created by every constructor except the parameterless one, so SetTitles and
		/// LoadManufacturersComboBox check it for null. It receives progressBar and
		/// labelCurrentProcess so import work can report progress on this form.
		/// </summary>
		public ImportManager importManager;
		/// <summary>
		/// The step controller created in Form_Load. It stays null until the form loads, which is
		/// why each forwarding handler tests it before use.
		/// </summary>
		public IImportWizard importWizard;

		public easyModule currentModule;

		public string selectedList = "";
		public string selectedManufacturer = "";
		public string selectedBrand = "";
		public string selectedChartName = "";
		public string selectedInventoryList = "";
		public string selectedFavoritesList = "";
        public string selectedFromBrand = "";
		public string selectedToBrand = "";

		/// <summary>
		/// Given only by the two constructors that take it; LoadThreadChartComboBox reads its
		/// openedCharts and skips the loop when it is null.
		/// </summary>
		public OpenChartsManager openChartsManager;

		/// <summary>
		/// When set, SetLocation centres the form from this parent's client size, and SetVariables
		/// hands it to the step.
		/// </summary>
		public Form mdiParent;

		public string[] fileNamesList;
		public IChartView.ChartTypes chartType;

		public bool isCancelling = false;

		public string message = "";
		public int errorCode = 0;
		public string errorMessage = "";

		public string buttonText_Back = "<< &Back"; 
		public string buttonText_Next = "&Next >>"; 
		public string buttonText_Finish = "&Finish"; 

		/// <summary>
		/// While this stays None, Back closes the wizard instead of stepping back.
		/// </summary>
		public IImportWizard.ImportWizardFormType formType_From = IImportWizard.ImportWizardFormType.None; 
		public IImportWizard.ImportWizardFormType formType_To = IImportWizard.ImportWizardFormType.None;

		public int neverActivated = 999999;
		/// <summary>
		/// Stays 0 unless a constructor with a moduleid is used; it goes to the first step in
		/// Form_Load and to GetModuleName in SetTitles.
		/// </summary>
		public int currentModuleID = 0;

		public bool threadOrMatchNotFound = false;

		/// <summary>
		/// Pixel gaps used by both resize handlers; panelDetails_Resize also uses heightMargin for
		/// the picture box's left edge and width.
		/// </summary>
		public int heightMargin = 10; 
		public int widthMargin = 10;

		/// <summary>
		/// Becomes formType_From of the step that SetVariables fills.
		/// </summary>
		public IImportWizard.ImportWizardFormType currentFormType; 
		public ImportWizard_SelectFile selectFileForm;
		public ImportWizard_SelectChartType selectChartTypeForm;
		public ImportWizard_SelectChart selectChartForm;
		public ImportWizard_SelectInfo selectInfoForm;
		public ImportWizard_SelectBrand selectBrandForm;
		public ImportWizard_Import importForm;
		public ImportWizard_Congratulations congratulationsForm;
		public ImportWizard_Problem problemForm;
		public Label labelFileName;
		public TextBox textBoxFileName;

		public Button buttonBrowse;
		public RadioButton radioButtonChartType_ChartThread;

		public RadioButton radioButtonChartType_SystemThreadChart;
		public RadioButton radioButtonChartType_Favorites;
		public RadioButton radioButtonChartType_Inventory;
		/// <summary>
		/// Null unless set by other code; SetVariables passes the reference to the step as it is.
		/// </summary>
		public string[] infoArray = null;
		public PictureBox pictureBoxDesignImage;
		public ComboBox comboBoxManufacturer;
		public Label labelBrandFrom;
		public Label labelBrandTo;
		public ComboBox comboBoxBrandFrom;
		public ComboBox comboBoxBrandTo;
		public Button buttonAddBrand;
		public CheckBox checkBoxAutoConvert;
		public CheckBox checkBoxUseColorFile;
		public ProgressBar progressBar;
		public Label labelD7;
		public LinkLabel linkLabelD7;
		public Panel panelD7Line;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		public System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds only the controls; importManager and currentModule stay null, so SetTitles falls
		/// back to an empty module name.
		/// </summary>
		public ImportWizardForm()
		{
			
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="currentmodule">current module</param>
		public ImportWizardForm(easyModule currentmodule)
		{
			
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			// Set after InitializeComponent because the ImportManager below is given progressBar
			// and labelCurrentProcess, which exist only once that method has run.
			this.currentModule = currentmodule;

			//create the ImportManager
			importManager = new ImportManager(this.progressBar, this.labelCurrentProcess, currentModule);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="moduleid">current module id</param>
		/// <param name="currentmodule">current module</param>
		public ImportWizardForm(int moduleid, easyModule currentmodule) 
		{
			
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			// The id is kept both here and in the ImportManager; Form_Load passes this copy to the
			// first step.
			this.currentModuleID = moduleid;
			this.currentModule = currentmodule;

			//create the ImportManager
			importManager = new ImportManager(moduleid, this.progressBar, this.labelCurrentProcess, currentModule);
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="openchartsmanager">open charts manager</param>
		/// <param name="moduleid">current module id</param>
		/// <param name="location">current location</param>
		/// <param name="currentmodule">current module</param>
		public ImportWizardForm(OpenChartsManager openchartsmanager, int moduleid, Point location, easyModule currentmodule) 
		{
			
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			this.openChartsManager = openchartsmanager;
			this.currentModuleID = moduleid;

			//set the start position
			this.StartPosition = FormStartPosition.Manual;
			// StartPosition is switched to Manual first, because the designer's CenterParent would
			// otherwise decide the position when the form is shown.
			this.Location = location;
			this.currentModule = currentmodule;

			//create the ImportManager
			importManager = new ImportManager(openchartsmanager, moduleid, this.progressBar, this.labelCurrentProcess, currentModule);
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="openchartsmanager">open charts manager</param>
		/// <param name="moduleid">current module id</param>
		/// <param name="mdiparent">MDI Parent form</param>
		/// <param name="currentmodule">current module</param>
		public ImportWizardForm(OpenChartsManager openchartsmanager, int moduleid, Form mdiparent, easyModule currentmodule) 
		{
			
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			// mdiParent is stored before the ImportManager is built because that same reference is
			// passed to it.
			this.openChartsManager = openchartsmanager;
			this.currentModuleID = moduleid;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;

			//create the ImportManager
			importManager = new ImportManager(openchartsmanager, moduleid, this.mdiParent, this.progressBar, this.labelCurrentProcess, currentmodule);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed cleanup depends on disposing; base.Dispose runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
            this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.labelFileName = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.radioButtonChartType_ChartThread = new System.Windows.Forms.RadioButton();
            this.radioButtonChartType_Favorites = new System.Windows.Forms.RadioButton();
            this.radioButtonChartType_Inventory = new System.Windows.Forms.RadioButton();
            this.radioButtonChartType_SystemThreadChart = new System.Windows.Forms.RadioButton();
            this.comboBoxManufacturer = new System.Windows.Forms.ComboBox();
            this.labelBrandFrom = new System.Windows.Forms.Label();
            this.labelBrandTo = new System.Windows.Forms.Label();
            this.comboBoxBrandFrom = new System.Windows.Forms.ComboBox();
            this.comboBoxBrandTo = new System.Windows.Forms.ComboBox();
            this.buttonAddBrand = new System.Windows.Forms.Button();
            this.checkBoxAutoConvert = new System.Windows.Forms.CheckBox();
            this.checkBoxUseColorFile = new System.Windows.Forms.CheckBox();
            this.panelLine5 = new System.Windows.Forms.Panel();
            this.labelD7 = new System.Windows.Forms.Label();
            this.linkLabelD7 = new System.Windows.Forms.LinkLabel();
            this.panelD7Line = new System.Windows.Forms.Panel();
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
            this.pictureBoxTop.Size = new System.Drawing.Size(90, 60);
            this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTop.TabIndex = 18;
            this.pictureBoxTop.TabStop = false;
            // 
            // panelLeftSide
            // 
            this.panelLeftSide.BackColor = System.Drawing.Color.White;
            this.panelLeftSide.Location = new System.Drawing.Point(0, 60);
            this.panelLeftSide.Name = "panelLeftSide";
            this.panelLeftSide.Size = new System.Drawing.Size(90, 181);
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
            this.panelDetails.Controls.Add(this.buttonBrowse);
            this.panelDetails.Controls.Add(this.textBoxFileName);
            this.panelDetails.Controls.Add(this.radioButtonChartType_ChartThread);
            this.panelDetails.Controls.Add(this.radioButtonChartType_Favorites);
            this.panelDetails.Controls.Add(this.radioButtonChartType_Inventory);
            this.panelDetails.Controls.Add(this.radioButtonChartType_SystemThreadChart);
            this.panelDetails.Controls.Add(this.comboBoxManufacturer);
            this.panelDetails.Controls.Add(this.labelBrandFrom);
            this.panelDetails.Controls.Add(this.labelBrandTo);
            this.panelDetails.Controls.Add(this.comboBoxBrandFrom);
            this.panelDetails.Controls.Add(this.comboBoxBrandTo);
            this.panelDetails.Controls.Add(this.buttonAddBrand);
            this.panelDetails.Controls.Add(this.checkBoxAutoConvert);
            this.panelDetails.Controls.Add(this.checkBoxUseColorFile);
            this.panelDetails.Controls.Add(this.panelLine5);
            this.panelDetails.Location = new System.Drawing.Point(90, 0);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size(398, 241);
            this.panelDetails.TabIndex = 2;
            this.panelDetails.Resize += new System.EventHandler(this.panelDetails_Resize);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(174, 29);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Import Wizard";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(8, 32);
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
            this.panelLine1.Location = new System.Drawing.Point(8, 64);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(376, 4);
            this.panelLine1.TabIndex = 5;
            // 
            // labelCurrentProcess
            // 
            this.labelCurrentProcess.AutoSize = true;
            this.labelCurrentProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentProcess.Location = new System.Drawing.Point(8, 72);
            this.labelCurrentProcess.Name = "labelCurrentProcess";
            this.labelCurrentProcess.Size = new System.Drawing.Size(140, 26);
            this.labelCurrentProcess.TabIndex = 45;
            this.labelCurrentProcess.Text = "Current Process";
            this.labelCurrentProcess.AutoSize = true;
            this.labelCurrentProcess.MaximumSize = new System.Drawing.Size(200, 0);
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(8, 112);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(376, 23);
            this.progressBar.TabIndex = 46;
            this.progressBar.Visible = false;
            // 
            // pictureBoxDesignImage
            // 
            this.pictureBoxDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxDesignImage.Location = new System.Drawing.Point(8, 8);
            this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
            this.pictureBoxDesignImage.Size = new System.Drawing.Size(176, 144);
            this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxDesignImage.TabIndex = 6;
            this.pictureBoxDesignImage.TabStop = false;
            this.pictureBoxDesignImage.Visible = false;
            // 
            // buttonBack
            // 
            this.buttonBack.AutoSize = true;
            this.buttonBack.Location = new System.Drawing.Point(224, 208);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(77, 30);
            this.buttonBack.TabIndex = 43;
            this.buttonBack.Text = "<< &Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.AutoSize = true;
            this.buttonNext.Location = new System.Drawing.Point(304, 208);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 30);
            this.buttonNext.TabIndex = 44;
            this.buttonNext.Text = "&Next >>";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(8, 114);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(84, 20);
            this.labelFileName.TabIndex = 53;
            this.labelFileName.Text = "File Name:";
            this.labelFileName.Visible = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.AutoSize = true;
            this.buttonBrowse.Location = new System.Drawing.Point(309, 110);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(88, 30);
            this.buttonBrowse.TabIndex = 52;
            this.buttonBrowse.Text = "Browse ...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            this.buttonBrowse.Visible = false;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(71, 112);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(228, 26);
            this.textBoxFileName.TabIndex = 51;
            this.textBoxFileName.Visible = false;
            // 
            // radioButtonChartType_ChartThread
            // 
            this.radioButtonChartType_ChartThread.AutoSize = true;
            this.radioButtonChartType_ChartThread.Checked = true;
            this.radioButtonChartType_ChartThread.Location = new System.Drawing.Point(71, 114);
            this.radioButtonChartType_ChartThread.Name = "radioButtonChartType_ChartThread";
            this.radioButtonChartType_ChartThread.Size = new System.Drawing.Size(127, 24);
            this.radioButtonChartType_ChartThread.TabIndex = 2;
            this.radioButtonChartType_ChartThread.TabStop = true;
            this.radioButtonChartType_ChartThread.Text = "Thread Chart";
            this.radioButtonChartType_ChartThread.Visible = false;
            this.radioButtonChartType_ChartThread.CheckedChanged += new System.EventHandler(this.radioButtonChartType_ChartThread_CheckedChanged);
            // 
            // radioButtonChartType_Favorites
            // 
            this.radioButtonChartType_Favorites.AutoSize = true;
            this.radioButtonChartType_Favorites.Location = new System.Drawing.Point(71, 162);
            this.radioButtonChartType_Favorites.Name = "radioButtonChartType_Favorites";
            this.radioButtonChartType_Favorites.Size = new System.Drawing.Size(99, 24);
            this.radioButtonChartType_Favorites.TabIndex = 4;
            this.radioButtonChartType_Favorites.TabStop = true;
            this.radioButtonChartType_Favorites.Text = "Favorites";
            this.radioButtonChartType_Favorites.Visible = false;
            this.radioButtonChartType_Favorites.CheckedChanged += new System.EventHandler(this.radioButtonChartType_Favorites_CheckedChanged);
            // 
            // radioButtonChartType_Inventory
            // 
            this.radioButtonChartType_Inventory.AutoSize = true;
            this.radioButtonChartType_Inventory.Location = new System.Drawing.Point(71, 90);
            this.radioButtonChartType_Inventory.Name = "radioButtonChartType_Inventory";
            this.radioButtonChartType_Inventory.Size = new System.Drawing.Size(99, 24);
            this.radioButtonChartType_Inventory.TabIndex = 1;
            this.radioButtonChartType_Inventory.TabStop = true;
            this.radioButtonChartType_Inventory.Text = "Inventory";
            this.radioButtonChartType_Inventory.Visible = false;
            this.radioButtonChartType_Inventory.CheckedChanged += new System.EventHandler(this.radioButtonChartType_Inventory_CheckedChanged);
            // 
            // radioButtonChartType_SystemThreadChart
            // 
            this.radioButtonChartType_SystemThreadChart.AutoSize = true;
            this.radioButtonChartType_SystemThreadChart.Location = new System.Drawing.Point(71, 138);
            this.radioButtonChartType_SystemThreadChart.Name = "radioButtonChartType_SystemThreadChart";
            this.radioButtonChartType_SystemThreadChart.Size = new System.Drawing.Size(149, 24);
            this.radioButtonChartType_SystemThreadChart.TabIndex = 3;
            this.radioButtonChartType_SystemThreadChart.TabStop = true;
            this.radioButtonChartType_SystemThreadChart.Text = "System Threads";
            this.radioButtonChartType_SystemThreadChart.Visible = false;
            this.radioButtonChartType_SystemThreadChart.CheckedChanged += new System.EventHandler(this.radioButtonChartType_SystemThreadChart_CheckedChanged);
            // 
            // comboBoxManufacturer
            // 
            this.comboBoxManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxManufacturer.FormattingEnabled = true;
            this.comboBoxManufacturer.Location = new System.Drawing.Point(71, 114);
            this.comboBoxManufacturer.Name = "comboBoxManufacturer";
            this.comboBoxManufacturer.Size = new System.Drawing.Size(228, 28);
            this.comboBoxManufacturer.TabIndex = 54;
            this.comboBoxManufacturer.Visible = false;
            this.comboBoxManufacturer.SelectedIndexChanged += new System.EventHandler(this.comboBoxManufacturer_SelectedIndexChanged);
            // 
            // labelBrandFrom
            // 
            this.labelBrandFrom.AutoSize = true;
            this.labelBrandFrom.Location = new System.Drawing.Point(9, 147);
            this.labelBrandFrom.Name = "labelBrandFrom";
            this.labelBrandFrom.Size = new System.Drawing.Size(93, 20);
            this.labelBrandFrom.TabIndex = 56;
            this.labelBrandFrom.Text = "BrandFrom:";
            this.labelBrandFrom.Visible = false;
            // 
            // labelBrandTo
            // 
            this.labelBrandTo.AutoSize = true;
            this.labelBrandTo.Location = new System.Drawing.Point(9, 147);
            this.labelBrandTo.Name = "labelBrandTo";
            this.labelBrandTo.Size = new System.Drawing.Size(74, 20);
            this.labelBrandTo.TabIndex = 56;
            this.labelBrandTo.Text = "BrandTo:";
            this.labelBrandTo.Visible = false;
            // 
            // comboBoxBrandFrom
            // 
            this.comboBoxBrandFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrandFrom.FormattingEnabled = true;
            this.comboBoxBrandFrom.Location = new System.Drawing.Point(71, 144);
            this.comboBoxBrandFrom.Name = "comboBoxBrandFrom";
            this.comboBoxBrandFrom.Size = new System.Drawing.Size(228, 28);
            this.comboBoxBrandFrom.TabIndex = 57;
            this.comboBoxBrandFrom.Visible = false;
            this.comboBoxBrandFrom.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrandFrom_SelectedIndexChanged);
            // 
            // comboBoxBrandTo
            // 
            this.comboBoxBrandTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrandTo.FormattingEnabled = true;
            this.comboBoxBrandTo.Location = new System.Drawing.Point(71, 144);
            this.comboBoxBrandTo.Name = "comboBoxBrandTo";
            this.comboBoxBrandTo.Size = new System.Drawing.Size(228, 28);
            this.comboBoxBrandTo.TabIndex = 57;
            this.comboBoxBrandTo.Visible = false;
            this.comboBoxBrandTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrandTo_SelectedIndexChanged);
            // 
            // buttonAddBrand
            // 
            this.buttonAddBrand.AutoSize = true;
            this.buttonAddBrand.Location = new System.Drawing.Point(310, 143);
            this.buttonAddBrand.Name = "buttonAddBrand";
            this.buttonAddBrand.Size = new System.Drawing.Size(75, 30);
            this.buttonAddBrand.TabIndex = 55;
            this.buttonAddBrand.Text = "Add ...";
            this.buttonAddBrand.UseVisualStyleBackColor = true;
            this.buttonAddBrand.Click += new System.EventHandler(this.buttonAddBrand_Click);
            this.buttonAddBrand.Visible = false;
            // 
            // checkBoxAutoConvert
            // 
            this.checkBoxAutoConvert.AutoSize = true;
            this.checkBoxAutoConvert.Location = new System.Drawing.Point(71, 144);
            this.checkBoxAutoConvert.Name = "checkBoxAutoConvert";
            this.checkBoxAutoConvert.Size = new System.Drawing.Size(475, 24);
            this.checkBoxAutoConvert.TabIndex = 58;
            this.checkBoxAutoConvert.Text = "Automatically convert using current settings in Convert Options";
            this.checkBoxAutoConvert.Visible = false;
            this.checkBoxAutoConvert.CheckedChanged += new System.EventHandler(this.checkBoxAutoConvert_CheckedChanged);
            // 
            // checkBoxUseColorFile
            // 
            this.checkBoxUseColorFile.AutoSize = true;
            this.checkBoxUseColorFile.Location = new System.Drawing.Point(71, 180);
            this.checkBoxUseColorFile.Name = "checkBoxUseColorFile";
            this.checkBoxUseColorFile.Size = new System.Drawing.Size(215, 24);
            this.checkBoxUseColorFile.TabIndex = 58;
            this.checkBoxUseColorFile.Text = "Use Color File, if available";
            this.checkBoxUseColorFile.Visible = false;
            this.checkBoxUseColorFile.CheckedChanged += new System.EventHandler(this.checkBoxUseColorFile_CheckedChanged);
            // 
            // panelLine5
            // 
            this.panelLine5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine5.Enabled = false;
            this.panelLine5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelLine5.Location = new System.Drawing.Point(8, 192);
            this.panelLine5.Name = "panelLine5";
            this.panelLine5.Size = new System.Drawing.Size(376, 4);
            this.panelLine5.TabIndex = 40;
            // 
            // labelD7
            // 
            this.labelD7.AutoSize = true;
            this.labelD7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelD7.Location = new System.Drawing.Point(46, 243);
            this.labelD7.Name = "labelD7";
            this.labelD7.Size = new System.Drawing.Size(408, 17);
            this.labelD7.TabIndex = 58;
            this.labelD7.Text = "Powered by the Brightline Design Conversion Engine ";
            // 
            // linkLabelD7
            // 
            this.linkLabelD7.AutoSize = true;
            this.linkLabelD7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelD7.Location = new System.Drawing.Point(313, 243);
            this.linkLabelD7.Name = "linkLabelD7";
            this.linkLabelD7.Size = new System.Drawing.Size(180, 17);
            this.linkLabelD7.TabIndex = 59;
            this.linkLabelD7.TabStop = true;
            this.linkLabelD7.Text = "www.brightline.example";
            // 
            // panelD7Line
            // 
            this.panelD7Line.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelD7Line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelD7Line.Enabled = false;
            this.panelD7Line.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.panelD7Line.Location = new System.Drawing.Point(2, 242);
            this.panelD7Line.Name = "panelD7Line";
            this.panelD7Line.Size = new System.Drawing.Size(480, 4);
            this.panelD7Line.TabIndex = 60;
            // 
            // ImportWizardForm
            // 
            this.AcceptButton = this.buttonNext;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.panelD7Line);
            this.Controls.Add(this.linkLabelD7);
            this.Controls.Add(this.pictureBoxTop);
            this.Controls.Add(this.panelLeftSide);
            this.Controls.Add(this.panelDetails);
            this.Controls.Add(this.labelD7);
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
            this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// On Load Event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		public virtual void Form_Load(object sender, System.EventArgs e)
		{
            // The order matters: the virtual InitializeVariables hook runs first, then the
            // progress label is cleared, the form is placed, and the first step is created and
            // filled before its own Form_Load runs. Any exception is logged and the form keeps
            // whatever state it reached.
            try
            {
				//initialize the variables
				InitializeVariables();

				//hide the current process label
				if (this.labelCurrentProcess != null)
				{
					// The progress label is blanked and hidden until import work uses it.
					this.labelCurrentProcess.Text = "";
					this.labelCurrentProcess.Visible = false;
				}

				//set the location
				this.SetLocation();

				// set the current controller
				this.importWizard = new ImportWizard_SelectFile(openChartsManager, currentModuleID, this.mdiParent, this, currentModule);
				// SetVariables must run before the step's Form_Load so the step already holds the
				// shared controls, the import manager and formType_From.
				this.SetVariables(this.importWizard);

				//call the currentcontroller form load
				this.importWizard.Form_Load(sender, e);

                //make the form visible
                this.Visible = true;
                // The form is shown before Form_Resize runs, so the layout, including the step's
                // own Form_Resize, works on the visible form.
                this.BringToFront();
				this.Refresh();

				//call the desktop form resize
				this.Form_Resize(sender, e);
			}
			catch (Exception ex)
			{
				this.errorLogger.LogError(MODULENAME, "IForm_Load()", ex.Message, ex.StackTrace, ex);
			}
			finally
			{
				//do nothing
			}
		}

		/// <summary>
		/// The On Resize Event
		///</summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		public virtual void Form_Resize(object sender, System.EventArgs e)
		{
            // The layout runs from the bottom up. The footer labels sit at the bottom, the blue
            // line sits just above them, and the left and details panels fill the space above that
            // line. Each later step reads positions set by earlier ones, so reordering the blocks
            // changes the result.
            try
            {
				// Gap in pixels between the footer labels and the line above them.
				int labelsTopMargin = 3;

				//resize the d7 labelD7
				if (this.labelD7 != null)
				{
					// With the designer sizes (client 800x500, labelD7 408x17, linkLabelD7 180
					// wide), Top is 500-17-3=480 and Left is (800-(408+180))/2=106, which centres
					// the two labels as a pair.
					this.labelD7.Top = this.ClientSize.Height - this.labelD7.Height - labelsTopMargin;
					this.labelD7.Left = (this.ClientSize.Width - (this.labelD7.Width + this.linkLabelD7.Width)) /2;
				}

				//resize the linkLabelD7
				if ((this.linkLabelD7 != null) && (this.labelD7 != null))
				{
					// The link sits on the same row, right after labelD7: 106+408+10=524.
					this.linkLabelD7.Top = this.labelD7.Top;
					this.linkLabelD7.Left = this.labelD7.Left + this.labelD7.Width + this.widthMargin;
				}

				//resize the panelD7Line
				if (this.panelD7Line != null)
				{
					// The line spans the client width inside the margins, 800-10-10=780 wide, and
					// sits 3 pixels above the link, at 480-3=477.
					this.panelD7Line.Left = widthMargin;
					this.panelD7Line.Width = this.ClientSize.Width - this.widthMargin - this.panelD7Line.Left;
					if (this.linkLabelD7 != null)
					{
						this.panelD7Line.Top = this.linkLabelD7.Top - labelsTopMargin;
					}
				}
				

				//resize the panelLeftSide
				if (this.panelLeftSide != null)
				{
					// The left panel runs from heightMargin down to just above the footer line:
					// 477-3-10=464 high.
					this.panelLeftSide.Top = this.heightMargin;
					if (this.panelD7Line != null)
						this.panelLeftSide.Height = this.panelD7Line.Top - labelsTopMargin - this.panelLeftSide.Top;
				}
				// The footer line copies panelLine5's height, 4, so both blue lines look the same.
				if ((this.panelD7Line != null) && (this.panelLine5 != null))
					this.panelD7Line.Height = this.panelLine5.Height;

				//resize the panelDetails
				if (this.panelDetails != null)
				{
					// Changing panelDetails' size raises its Resize event, so panelDetails_Resize
					// re-lays out the inner controls during this block.
					this.panelDetails.Top = this.heightMargin;
					this.panelDetails.Left = this.panelLeftSide.Left + this.panelLeftSide.Width + this.widthMargin;
					// With the left panel at x 0 and 90 wide, the details panel gets Left
					// 0+90+10=100, Width 800-10-100=690 and Height 477-10-10=457. The buttons then
					// move to Top 457-30-10=417.
					this.panelDetails.Width = this.ClientSize.Width - this.widthMargin - this.panelDetails.Left;
					if (this.panelD7Line != null)
						this.panelDetails.Height = this.panelD7Line.Top - this.heightMargin - this.panelDetails.Top;

					// resize the next button
					if (this.buttonNext != null)
						this.buttonNext.Top = this.panelDetails.Height - this.buttonNext.Height - this.heightMargin;

					// resize the back button
					if (this.buttonBack != null)
						this.buttonBack.Top = this.panelDetails.Height - this.buttonBack.Height - this.heightMargin;
				}

				//resize the panelLine5
				if ((this.panelLine5 != null) && (this.buttonNext != null))
					this.panelLine5.Top = this.buttonNext.Top - this.panelLine5.Height - this.heightMargin;

				//bring the d7 labels to the front
				if (this.labelD7 != null)
					this.labelD7.BringToFront();
				// Both footer labels are raised above their siblings so the panels resized above
				// cannot cover them; the step's own Form_Resize runs after this.
				if (this.linkLabelD7 != null)
					this.linkLabelD7.BringToFront();

				// call the resize form of the current import wizard
				if (this.importWizard != null)
					this.importWizard.Form_Resize(sender, e);

				//bring the desktop to the front and refresh the display
				this.BringToFront();
				this.Refresh();
			}
			catch (Exception ex)
			{
				this.errorLogger.LogError(MODULENAME, "IForm_Resize()", ex.Message, ex.StackTrace, ex);
			}
			finally
			{
				//do nothing
			}
		}

		/// <summary>
		/// Handles the closing event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		public virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//process the close code
			this.Visible = false;
            // The dialog is hidden before the owner repaints, so the area it covered is redrawn; a
            // form without an owner skips the refresh.
            if (this.Owner != null)
            {
                this.Owner.Refresh();
            }
            
        }

		/// <summary>
		/// back button click event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		public virtual void buttonBack_Click(object sender, System.EventArgs e)
		{
			//check if this form is the first form
			if (this.formType_From == IImportWizard.ImportWizardFormType.None)
			{
				// close the desktop
				this.Close();
				// A first page has no previous step, so Back closes the whole wizard.
				return;
			}

			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					// The step hides its controls before handling Back, so the shared panel starts
					// empty for whichever page is shown next.
					this.importWizard.currentImportWizard.HideControls();
					this.importWizard.currentImportWizard.buttonBack_Click(sender, e);
				}
			}
		}

		/// <summary>
		/// next button click event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		public virtual void buttonNext_Click(object sender, System.EventArgs e)
		{
			//set mode
			bool setMode = false;
			// The wait cursor is set and Back and Next are disabled while the step runs its Next
			// work, so repeated clicks cannot start it twice.
			bool setButtons = true;
			this.SetMode(setMode, setButtons);

			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					this.importWizard.currentImportWizard.HideControls();
					// currentFormType is read after the step's buttonNext_Click returns, so it
					// reflects whatever page that call left in place.
					this.importWizard.currentImportWizard.buttonNext_Click(sender, e);

				//set the mode to default if the congratulations form is next
				if (this.importWizard.currentImportWizard.currentFormType.Equals(IImportWizard.ImportWizardFormType.Congratulations))
					setButtons = false;
				else
					setButtons = true;
				// For the Congratulations page, SetMode(true, false) restores the cursor but
				// leaves Back and Next disabled, as set at the top of this method. Any other page
				// gets both buttons re-enabled.
				setMode = true;
				this.SetMode(setMode, setButtons);
				}
			}
		}

		/// <summary>
		/// browse button click event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		public virtual void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					// The click is passed on unchanged; before Form_Load has created a step it
					// does nothing.
					this.importWizard.currentImportWizard.buttonBrowse_Click(sender, e);
				}
			}
		}

		/// <summary>
		/// radioButtonChartType_ChartThread checked event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		public virtual void radioButtonChartType_ChartThread_CheckedChanged(object sender, System.EventArgs e)
		{
			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					// CheckedChanged fires both for the radio button being cleared and for the one
					// being set, and also when code sets Checked, as the Load* helpers do. The
					// step can receive several calls for one change.
					this.importWizard.currentImportWizard.radioButtonChartType_ChartThread_CheckedChanged(sender, e);
				}
			}
		}

		/// <summary>
		/// radioButtonChartType_Inventory checked event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		public virtual void radioButtonChartType_Inventory_CheckedChanged(object sender, System.EventArgs e)
		{
			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					this.importWizard.currentImportWizard.radioButtonChartType_Inventory_CheckedChanged(sender, e);
				}
			}
		}

		/// <summary>
		/// radioButtonChartType_Favorites checked event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		public virtual void radioButtonChartType_Favorites_CheckedChanged(object sender, System.EventArgs e)
		{
			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					this.importWizard.currentImportWizard.radioButtonChartType_Favorites_CheckedChanged(sender, e);
				}
			}
		}

		/// <summary>
		/// radioButtonChartType_SystemThreadChart checked event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		public virtual void radioButtonChartType_SystemThreadChart_CheckedChanged(object sender, System.EventArgs e)
		{
			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					this.importWizard.currentImportWizard.radioButtonChartType_SystemThreadChart_CheckedChanged(sender, e);
				}
			}
		}

        /// <summary>
        /// comboBoxManufacturer selected item changed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        public virtual void comboBoxManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			//set mode
			this.SetMode(false);

			//process the next click
			if (this.importWizard != null)
			{
				// The wait cursor and disabled buttons cover the step's reload of dependent lists.
				// SetMode(true) afterwards re-enables Back and Next whatever state they had
				// before.
				if (this.importWizard.currentImportWizard != null)
				{
					this.importWizard.currentImportWizard.comboBoxManufacturer_SelectedIndexChanged(sender, e);
				}
			}

			//set mode
			this.SetMode(true);
		}

        /// <summary>
        /// comboBoxBrand selected item changed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        public virtual void comboBoxBrandTo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			//set mode
			this.SetMode(false);

			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					// Same wrap as the manufacturer combo box: SetMode(false) first, then
					// SetMode(true) re-enables both buttons.
					this.importWizard.currentImportWizard.comboBoxBrandTo_SelectedIndexChanged(sender, e);
				}
			}

			//set mode
			this.SetMode(true);
		}

        /// <summary>
        /// comboBoxBrandFrom selected item changed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        public virtual void comboBoxBrandFrom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//set mode
			this.SetMode(false);

			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					// The same pattern serves the From brand list.
					this.importWizard.currentImportWizard.comboBoxBrandFrom_SelectedIndexChanged(sender, e);
				}
			}

			//set mode
			this.SetMode(true);
		}

		/// <summary>
		/// add brand button click event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void buttonAddBrand_Click(object sender, System.EventArgs e)
		{
			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					// Unlike most handlers here, this one is private, so subclasses cannot
					// override it; the Add button's work is done in the step.
					this.importWizard.currentImportWizard.buttonAddBrand_Click(sender, e);
				}
			}
		}

		/// <summary>
		/// Private like buttonAddBrand_Click; the check state is only passed on, and this form does
		/// not read it.
		/// </summary>
		private void checkBoxAutoConvert_CheckedChanged(object sender, System.EventArgs e)
		{
			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					this.importWizard.currentImportWizard.checkBoxAutoConvert_CheckedChanged(sender, e);
				}
			}
		}

		private void checkBoxUseColorFile_CheckedChanged(object sender, System.EventArgs e)
		{
			//process the next click
			if (this.importWizard != null)
			{
				if (this.importWizard.currentImportWizard != null)
				{
					// Passes the color file option to the step without storing it here.
					this.importWizard.currentImportWizard.checkBoxUseColorFile_CheckedChanged(sender, e);
				}
			}
		}

		/// <summary>
		/// Recalculates the position and size of the object when the details panel is resized
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		public void panelDetails_Resize(object sender, System.EventArgs e)
		{
			// Lays out the controls inside panelDetails from its current size. The progress bar,
			// image and divider line are placed from buttonNext's Top as it stands when they are
			// computed, before buttonNext is moved further down in this method.
			try
			{
				//resize the progressBar
				if (this.progressBar != null)
				{
					this.progressBar.Left = widthMargin;
					if (this.buttonNext != null)
						this.progressBar.Top = this.buttonNext.Top - this.heightMargin - this.progressBar.Height;
					if (this.panelDetails != null)
						this.progressBar.Width = this.panelDetails.Width - this.widthMargin - this.progressBar.Left;
				}

				//resize the pictureBoxDesignImage
				if (this.pictureBoxDesignImage != null)
				{
					// The image uses heightMargin for its left edge and twice heightMargin for its
					// width, so its side gaps follow heightMargin rather than widthMargin.
					this.pictureBoxDesignImage.Left = heightMargin;
					if (this.labelCurrentProcess != null)
						this.pictureBoxDesignImage.Top = this.labelCurrentProcess.Top + this.labelCurrentProcess.Height + this.heightMargin;
					if (this.progressBar != null)
						this.pictureBoxDesignImage.Height = this.progressBar.Top - this.heightMargin - this.pictureBoxDesignImage.Top;
					if (this.panelDetails != null)
						this.pictureBoxDesignImage.Width = this.panelDetails.Width - this.heightMargin*2;
				}

				//resize the next button
				if ((this.buttonNext != null) && (this.panelDetails != null))
				{
					// With the 690x457 panel from Form_Resize, Next lands at Top 457-10-30=417,
					// Left 690-10-75=605. Back then goes to Left 605-10-77=518 on the same row.
					this.buttonNext.Top = this.panelDetails.Height - this.heightMargin - this.buttonNext.Height;
					this.buttonNext.Left = this.panelDetails.Width - this.widthMargin - this.buttonNext.Width;
				}

				//resize the back button
				if (this.buttonBack != null)
				{
					if (this.buttonNext != null)
					{
						this.buttonBack.Top = this.buttonNext.Top;
						this.buttonBack.Left = this.buttonNext.Left - this.widthMargin - this.buttonBack.Width;
					}
				}

				//resize the labelTitle
				if (this.labelTitle != null)
				{
					this.labelTitle.Left = this.widthMargin;
					// The title is pinned to the top-left margin, and the description and the
					// first divider line stack below it in that order.
					this.labelTitle.Top = this.heightMargin;
				}

				//resize the label description
				if (this.labelDescription != null)
				{
					this.labelDescription.Left = this.widthMargin;
					this.labelDescription.Top = this.labelTitle.Top + this.labelTitle.Height + this.heightMargin;
				}

				//resize the panelLine1
				if (this.panelLine1 != null)
				{
					this.panelLine1.Left = this.widthMargin;
					if (this.labelDescription != null)
						this.panelLine1.Top = this.labelDescription.Top + this.labelDescription.Height + this.heightMargin;
					if (this.panelDetails != null)
						this.panelLine1.Width = this.panelDetails.Width - this.widthMargin - this.panelLine1.Left;
				}

				//resize the panelLine5
				if (this.panelLine5 != null)
				{
					this.panelLine5.Left = this.widthMargin;
					if (this.buttonNext != null)
						this.panelLine5.Top = this.buttonNext.Top - this.heightMargin - this.panelLine5.Height;
               
					//resize the width of the panelLine5
					if (this.panelDetails != null)
						this.panelLine5.Width = this.panelDetails.Width - this.widthMargin - this.panelLine5.Left;
				}

				//bring the panelDetails to the front
				if (this.panelDetails != null)
					this.panelDetails.BringToFront();

				this.BringToFront();
				this.Refresh();
			}
			catch (Exception ex)
			{
				// Logged under the name "panelProgress_Resize()", which is the text to search for
				// in the log.
				this.errorLogger.LogError(MODULENAME, "panelProgress_Resize()", ex.Message, ex.StackTrace, ex);
			}
			finally
			{
                //do nothing
			}
		}

		/// <summary>
		/// Initialize all the variables
		/// </summary>
		public virtual void InitializeVariables()
		{
			//do nothing
		}

        /// <summary>
        /// Set titles
        /// </summary>
        public virtual void SetTitles()
        {
            string ModuleName = "";
            // Without an import manager, ModuleName stays empty and the caption becomes " Import
            // Wizard", with a leading space.
            if (importManager != null)
            {
                ModuleName = importManager.GetModuleName(currentModuleID);
            }

			if (this.labelTitle != null)
				this.labelTitle.Text = "Import Wizard";
			// Both labels go back to the generic wizard text; steps can overwrite them through the
			// shared references.
			if (this.labelDescription != null)
				this.labelDescription.Text = "The Import Wizard allows you to import a file into the program.";
            this.Text = ModuleName + " Import Wizard";
        }

		/// <summary>
		/// Set form field values
		/// </summary>
		public virtual void SetFormFieldValues()
		{
			//do nothing
		}

		/// <summary>
		/// Set the chart type
		/// </summary>
		public virtual void SetChartType()
		{
			//set the chart type
			if ((this.radioButtonChartType_ChartThread != null) &&
				(this.radioButtonChartType_Inventory != null) &&
				(this.radioButtonChartType_Favorites != null) &&
				(this.radioButtonChartType_SystemThreadChart != null))
			{
				// The radio buttons are checked in a fixed order: Thread Chart, Inventory,
				// Favorites, then System Threads. Thread Chart maps to DesignChart and System
				// Threads to Threads. If none is checked, or any of the four is null, chartType
				// keeps its previous value.
				if (this.radioButtonChartType_ChartThread.Checked == true)
					this.chartType = IChartView.ChartTypes.DesignChart;
				else if (this.radioButtonChartType_Inventory.Checked == true)
					this.chartType = IChartView.ChartTypes.Inventory;
				else if (this.radioButtonChartType_Favorites.Checked == true)
					this.chartType = IChartView.ChartTypes.Favorites;
				else if (this.radioButtonChartType_SystemThreadChart.Checked == true)
					this.chartType = IChartView.ChartTypes.Threads;
			}
		}

		/// <summary>
		/// Set the variables in the interface from this form
		/// </summary>
		public void SetVariables(IImportWizard currentWizard)
		{
			// The step receives references, not copies, of the shared controls. Anything the step
			// changes on them appears on this form.
			if (currentWizard != null)
			{
				currentWizard.mdiParent = this.mdiParent;
				// The step records this form's currentFormType as the page it came from, and its
				// formType_To is reset to None.
				currentWizard.formType_From = this.currentFormType;
				currentWizard.formType_To = IImportWizard.ImportWizardFormType.None;
				currentWizard.filePath = this.filePath;
				currentWizard.fileNamesList = this.fileNamesList;
				currentWizard.chartType = this.chartType;
				currentWizard.selectedManufacturer = this.selectedManufacturer;
				currentWizard.selectedBrand = this.selectedBrand;
				currentWizard.selectedFromBrand = this.selectedFromBrand;
				currentWizard.selectedToBrand = this.selectedToBrand;
				currentWizard.selectedChartName = this.selectedChartName;
				currentWizard.selectedFavoritesList = this.selectedFavoritesList;
				currentWizard.selectedInventoryList = this.selectedInventoryList;
				currentWizard.newChart = this.newChart;
				currentWizard.infoArray = this.infoArray;
				// panelLeftSide and labelTitle are not passed, so the step cannot reach them
				// through its own fields.
				currentWizard.panelDetails = this.panelDetails;
				currentWizard.buttonBack = this.buttonBack;
				currentWizard.buttonNext = this.buttonNext;
				currentWizard.labelCurrentProcess = this.labelCurrentProcess;
				currentWizard.labelDescription = this.labelDescription;
				currentWizard.progressBar = this.progressBar;
				currentWizard.pictureBoxDesignImage = this.pictureBoxDesignImage;
				currentWizard.panelLine1 = this.panelLine1;
				currentWizard.panelLine5 = this.panelLine5;
				currentWizard.labelFileName = this.labelFileName;
				currentWizard.buttonBrowse = this.buttonBrowse;
				currentWizard.textBoxFileName = this.textBoxFileName;
				currentWizard.radioButtonChartType_ChartThread = this.radioButtonChartType_ChartThread;
				currentWizard.radioButtonChartType_Favorites = this.radioButtonChartType_Favorites;
				currentWizard.radioButtonChartType_Inventory = this.radioButtonChartType_Inventory;
				currentWizard.radioButtonChartType_SystemThreadChart = this.radioButtonChartType_SystemThreadChart;
				currentWizard.comboBoxManufacturer = this.comboBoxManufacturer;
				currentWizard.labelBrandFrom = this.labelBrandFrom;
				currentWizard.labelBrandTo = this.labelBrandTo;
				currentWizard.comboBoxBrandFrom = this.comboBoxBrandFrom;
				currentWizard.comboBoxBrandTo = this.comboBoxBrandTo;
				currentWizard.buttonAddBrand = this.buttonAddBrand;
				currentWizard.checkBoxAutoConvert = this.checkBoxAutoConvert;
				currentWizard.checkBoxUseColorFile = this.checkBoxUseColorFile;
				// The step shares this form's ImportManager, so its progress reporting goes to the
				// same progressBar and labelCurrentProcess.
				currentWizard.importManager = this.importManager;
				// The step's currentImportWizard points to the step itself; the forwarding
				// handlers reach the active step through this field.
				currentWizard.currentImportWizard = currentWizard;
			}
		}

		/// <summary>
		/// Set the form into default mode
		/// </summary>
		public void SetMode(bool defaultMode)
		{
			// This overload always changes the button state along with the cursor.
			bool setButtons = true;
			this.SetMode(defaultMode, setButtons);
		}

		/// <summary>
		/// Set the form into default mode
		/// </summary>
		public void SetMode(bool defaultMode, bool setButtons)
		{
			// true gives the default cursor and enables Back and Next; false gives the wait cursor
			// and disables them. With setButtons false, only the cursor changes. Refresh repaints
			// at once, so the change shows before the caller's synchronous work continues.
			if (defaultMode == true)
			{
				//set the cursor to default
				this.Cursor = Cursors.Default;

				//set the back and next buttons
				if (setButtons == true)
				{
					if (this.buttonBack != null)
					{
						this.buttonBack.Enabled = true;
					}
					if (this.buttonNext != null)
					{
						this.buttonNext.Enabled = true;
					}
				}
			}
			else
			{
				//set the cursor to wait
				this.Cursor = Cursors.WaitCursor;

				//set the back and next buttons
				if (setButtons == true)
				{
					if (this.buttonBack != null)
					{
						this.buttonBack.Enabled = false;
					}
					if (this.buttonNext != null)
					{
						this.buttonNext.Enabled = false;
					}
				}
			}
			//update the form
			this.Refresh();
		}

		/// <summary>
		/// Loads the thread chart combo box
		/// </summary>
		public bool LoadThreadChartComboBox()
		{
			// Returns true on every path. The two brand combo boxes are appended to, not cleared,
			// so calling this twice lists each chart twice.
			int NumberOfOpenThreadCharts = 0;

			//add manufacturer/brands for each open chart
			if (this.openChartsManager != null)
			{
				foreach (IChartView openchart in this.openChartsManager.openedCharts)
				{
					if (openchart != null)
					{
						//drop the search and info charts
						if ((openchart.currentChartType.Equals(IChartView.ChartTypes.DesignChart)) ||
							(openchart.currentChartType.Equals(IChartView.ChartTypes.Inventory)) ||
							(openchart.currentChartType.Equals(IChartView.ChartTypes.Favorites)))
						{
							if (openchart.currentChartType.Equals(IChartView.ChartTypes.DesignChart))
							{
								// The outer test accepts design, inventory and favorites charts,
								// but only design charts pass this test. Each title goes into both
								// brand lists.
								string chartViewTitle = this.commonFormatFunctions.FormatStringForDisplay(openchart.currentChartViewTitle);
								comboBoxBrandFrom.Items.Add(chartViewTitle);
								comboBoxBrandTo.Items.Add(chartViewTitle);
								NumberOfOpenThreadCharts++;
							}
						}
					}
				}
			}

			//check to make sure there are open thread charts
			if (NumberOfOpenThreadCharts == 0)
			{
				//disable the chart selection
				if (this.radioButtonChartType_ChartThread != null)
				{
					// With no open design chart, Thread Chart is checked, which raises
					// CheckedChanged and reaches the step. System Threads and both brand selectors
					// are then disabled.
					this.radioButtonChartType_ChartThread.Checked = true;
				}
				if (this.radioButtonChartType_SystemThreadChart != null)
				{
					this.radioButtonChartType_SystemThreadChart.Enabled = false;
				}
				if (this.labelBrandFrom != null)
				{
					this.labelBrandFrom.Enabled = false;
				}
				if (this.labelBrandTo != null)
				{
					this.labelBrandTo.Enabled = false;
				}
				if (this.comboBoxBrandFrom != null)
				{
					this.comboBoxBrandFrom.Enabled = false;
				}
				if (this.comboBoxBrandTo != null)
				{
					this.comboBoxBrandTo.Enabled = false;
				}
			}
			return true;
		}

		/// <summary>
		/// Loads the inventory list combo box
		/// </summary>
		public bool LoadInventoryListComboBox()
		{
			int NumberOfInventoryLists = 0;

			// open the inventory list table and populate the to chart combo box
			Inventories currentInventories = new Inventories();
			// Each inventory row's name is appended to comboBoxBrandTo without clearing the list
			// first.
			DataTable currentTable = currentInventories.Load();
			if (currentTable != null)
			{
				foreach (DataRow currentRow in currentTable.Rows)
				{
					string InventoryName = this.commonFormatFunctions.FormatStringForDisplay(currentRow[currentInventories.FIELD_INVENTORYNAME].ToString());
					comboBoxBrandTo.Items.Add (InventoryName);
					NumberOfInventoryLists++;
				}
			}

			if (NumberOfInventoryLists == 0)
			{
				//disable the inventory selection
				this.newChart = true;
				if (this.radioButtonChartType_ChartThread != null)
				{
					this.radioButtonChartType_ChartThread.Checked = true;
				}
				if (this.radioButtonChartType_SystemThreadChart != null)
				{
					this.radioButtonChartType_SystemThreadChart.Enabled = false;
				}
				if (this.labelBrandTo != null)
				{
					this.labelBrandTo.Enabled = false;
				}
				if (this.comboBoxBrandTo != null)
				{
					this.comboBoxBrandTo.Enabled = false;
				}
			}

			//sort the combo box
			this.comboBoxBrandTo.Sorted = true;

			//set the variables to null
			currentInventories = null;
			currentTable = null;

			return true;
		}

		/// <summary>
		/// Loads the favorite list combo box
		/// </summary>
		public bool LoadFavoriteListComboBox()
		{
			int NumberOfFavoriteLists = 0;

			// open the favorites list table and populate the to chart combo box
			Favorites currentFavorites = new Favorites();
			// Works like LoadInventoryListComboBox with the favorites table, except that an empty
			// result leaves newChart unchanged.
			DataTable currentTable = currentFavorites.Load();
			if (currentTable != null)
			{
				foreach (DataRow currentRow in currentTable.Rows)
				{
					string FavoriteName = this.commonFormatFunctions.FormatStringForDisplay(currentRow[currentFavorites.FIELD_FAVORITENAME].ToString());
					comboBoxBrandTo.Items.Add (FavoriteName);
					NumberOfFavoriteLists++;
				}
			}

			if (NumberOfFavoriteLists == 0)
			{
				//disable the favorites selection
				if (this.radioButtonChartType_ChartThread != null)
				{
					// Checking Thread Chart here also raises CheckedChanged, which reaches the
					// active step.
					this.radioButtonChartType_ChartThread.Checked = true;
				}
				if (this.radioButtonChartType_SystemThreadChart != null)
				{
					this.radioButtonChartType_SystemThreadChart.Enabled = false;
				}
				if (this.labelBrandTo != null)
				{
					this.labelBrandTo.Enabled = false;
				}
				if (this.comboBoxBrandTo != null)
				{
					this.comboBoxBrandTo.Enabled = false;
				}
			}

			//sort the combo box
			if (this.comboBoxBrandTo != null)
			{
				this.comboBoxBrandTo.Sorted = true;
			}

			//set the variables to null
			currentFavorites = null;
			currentTable = null;

			return true;
		}

		/// <summary>
		/// Loads the manufacturer brand from combo box
		/// </summary>
		public bool LoadBrandFromComboBox()
		{
			//load the brand table
			Brands currentBrands = new Brands();
			DataTable dT_Brands = currentBrands.Load(true);
			// Keeps rows whose deleted flag converts to False and whose included flag converts to
			// True. bool.ToString gives "False" and "True", which DataTable.Select reads as
			// boolean literals. Despite this method's name, the names go into
			// comboBoxManufacturer.
			string Filter = "Convert(" + currentBrands.FIELD_BRANDISDELETED + ", 'System.Boolean') = " + false.ToString() + " and Convert(" + currentBrands.FIELD_BRANDISINCLUDED + ", 'System.Boolean') = " + true.ToString();

			//initialize the combo boxes
			if (this.comboBoxManufacturer != null)
			{
				// The list is cleared first, so repeated calls do not duplicate entries.
				this.comboBoxManufacturer.Items.Clear();
			}

			//add items to the combo box list
			if (dT_Brands != null)
			{
				DataRow[] dR_Brands = dT_Brands.Select(Filter);
				foreach (DataRow currentRow in dR_Brands)
				{
					//get the display name
					string DisplayName = commonFormatFunctions.FormatStringForDisplay(currentRow[currentBrands.FIELD_BRANDDISPLAYNAME].ToString());

					//add items to the combo box
					if (this.comboBoxManufacturer != null)
					{
						this.comboBoxManufacturer.Items.Add(DisplayName);
					}
				}
			}
			
			//sort the comboboxes
			if (this.comboBoxManufacturer != null)
			{
				this.comboBoxManufacturer.Sorted = true;
			}

			//set the variables to null
			currentBrands = null;
			dT_Brands = null;

			//return true
			return true;
		}

		/// <summary>
		/// Loads the manufacturer brand to combo box
		/// </summary>
		public bool LoadBrandToToComboBox()
		{
			//load the brand table
			Brands currentBrands = new Brands();
			DataTable dT_Brands = currentBrands.Load(true);
			// Same filter as LoadBrandFromComboBox(), but the names go into comboBoxBrandTo.
			string Filter = "Convert(" + currentBrands.FIELD_BRANDISDELETED + ", 'System.Boolean') = " + false.ToString() + " and Convert(" + currentBrands.FIELD_BRANDISINCLUDED + ", 'System.Boolean') = " + true.ToString();

			//initialize the combo boxes
			if (this.comboBoxBrandTo != null)
			{
				this.comboBoxBrandTo.Items.Clear();
			}

			//add items to the combo box list
			if (dT_Brands != null)
			{
				DataRow[] dR_Brands = dT_Brands.Select(Filter);
				// "-- None --" is added only when the table loaded. Once Sorted is set it is
				// sorted together with the brand names, so its place depends on the sort rather
				// than on being added first.
				this.comboBoxBrandTo.Items.Add("-- None --");
				foreach (DataRow currentRow in dR_Brands)
				{
					//get the display name
					string DisplayName = commonFormatFunctions.FormatStringForDisplay(currentRow[currentBrands.FIELD_BRANDDISPLAYNAME].ToString());

					//add items to the combo box
					if (this.comboBoxBrandTo != null)
					{
						this.comboBoxBrandTo.Items.Add(DisplayName);
					}
				}
			}
			
			//sort the comboboxes
			if (this.comboBoxBrandTo != null)
			{
				this.comboBoxBrandTo.Sorted = true;
			}

			//set the variables to null
			currentBrands = null;
			dT_Brands = null;

			//return true
			return true;
		}

		/// <summary>
		/// Loads the manufacturer brand combo box
		/// </summary>
		public bool LoadManufacturersComboBox()
		{
			//create the manufacturer dao
			Manufacturers currentManufacturers = new Manufacturers();
			// A manufacturer is listed only if importManager reports included brands for its id.
			// With no importManager, hasIncludedBrands stays false and nothing is added. The list
			// is not cleared first.
			DataTable dT_Manufacturers = currentManufacturers.Load(false);

			//add the items to the combo box
			if (dT_Manufacturers != null)
			{
				foreach (DataRow currentRow in dT_Manufacturers.Rows)
				{
					int currentManufacturerID = 0;
					bool hasIncludedBrands = false;
					if (this.importManager != null)
					{
						//get the current manufacturer ID
						if (this.importManager.IsNumber(currentRow[currentManufacturers.FIELD_MANUFACTURERID].ToString()) == true)
						{
							// A non-numeric id leaves currentManufacturerID at 0, and 0 is what
							// HasIncludedBrands then receives.
							currentManufacturerID = System.Convert.ToInt32(currentRow[currentManufacturers.FIELD_MANUFACTURERID].ToString());
						}
						hasIncludedBrands = this.importManager.HasIncludedBrands(currentManufacturerID);
					}
					if (hasIncludedBrands == true)
					{
						// add to the manufacturer combobox
						string currentManufacturerName = this.commonFormatFunctions.FormatStringForDisplay(currentRow[currentManufacturers.FIELD_MANUFACTURERNAME].ToString());
						if (this.comboBoxManufacturer != null)
						{
							this.comboBoxManufacturer.Items.Add(currentManufacturerName);
						}
					}
				}
			}

			//sort the combo box
			if (this.comboBoxManufacturer != null)
			{
				this.comboBoxManufacturer.Sorted = true;
			}

			//set the variables to null
			currentManufacturers = null;
			dT_Manufacturers = null;

			//return true
			return true;
		}

		/// <summary>
		/// Loads the brand to combo box
		/// </summary>
		public bool LoadBrandToComboBox(int manufacturerID)
		{
			//load the brand table
			Brands currentBrands = new Brands();
			DataTable dT_Brands = currentBrands.Load(true);
			// The manufacturer id is written straight into the expression. For id 7 the first
			// clause reads "Convert(<manufacturer column>, 'System.Int32') = 7", ANDed with the
			// deleted and included checks.
			string Filter = "Convert(" + currentBrands.FIELD_BRANDMANUFACTURERID + ", 'System.Int32') = " + manufacturerID + " and " +
				"Convert(" + currentBrands.FIELD_BRANDISDELETED + ", 'System.Boolean') = " + false.ToString() + " and " +
				"Convert(" + currentBrands.FIELD_BRANDISINCLUDED + ", 'System.Boolean') = " + true.ToString();

			//initialize the comboBoxBrandTo
			if (this.comboBoxBrandTo != null)
			{
				this.comboBoxBrandTo.Items.Clear();
			}

			//add items to the combo box list
			if (dT_Brands != null)
			{
				DataRow[] dR_Brands = dT_Brands.Select(Filter);
				// As in LoadBrandToToComboBox, "-- None --" appears only when the brands table
				// loaded.
				this.comboBoxBrandTo.Items.Add("-- None --");
				foreach (DataRow currentRow in dR_Brands)
				{
					//get the display name
					string DisplayName = commonFormatFunctions.FormatStringForDisplay(currentRow[currentBrands.FIELD_BRANDDISPLAYNAME].ToString());

					//add items to the combo box
					if (this.comboBoxBrandTo != null)
					{
						this.comboBoxBrandTo.Items.Add(DisplayName);
					}
				}
			}
			
			//sort the combo box
			if (this.comboBoxBrandTo != null)
			{
				this.comboBoxBrandTo.Sorted = true;
			}

			//set the variables to null
			currentBrands = null;
			dT_Brands = null;

			//return true
			return true;
		}

		/// <summary>
		/// Loads the brand from combo box
		/// </summary>
		public bool LoadBrandFromComboBox(int manufacturerID)
		{
			//load the brand table
			Brands currentBrands = new Brands();
			DataTable dT_Brands = currentBrands.Load(true);
			// Same manufacturer filter as LoadBrandToComboBox, but the From list gets no "-- None
			// --" entry.
			string Filter = "Convert(" + currentBrands.FIELD_BRANDMANUFACTURERID + ", 'System.Int32') = " + manufacturerID + " and " +
				"Convert(" + currentBrands.FIELD_BRANDISDELETED + ", 'System.Boolean') = " + false.ToString() + " and " +
				"Convert(" + currentBrands.FIELD_BRANDISINCLUDED + ", 'System.Boolean') = " + true.ToString();

			//initialize the comboBoxBrandFrom
			if (this.comboBoxBrandFrom != null)
			{
				this.comboBoxBrandFrom.Items.Clear();
			}

			//add items to the combo box list
			if (dT_Brands != null)
			{
				DataRow[] dR_Brands = dT_Brands.Select(Filter);
				foreach (DataRow currentRow in dR_Brands)
				{
					//get the display name
					string DisplayName = commonFormatFunctions.FormatStringForDisplay(currentRow[currentBrands.FIELD_BRANDDISPLAYNAME].ToString());

					//add items to the combo box
					if (this.comboBoxBrandFrom != null)
					{
						this.comboBoxBrandFrom.Items.Add(DisplayName);
					}
				}
			}
			
			//sort the combo box
			if (this.comboBoxBrandFrom != null)
			{
				this.comboBoxBrandFrom.Sorted = true;
			}

			//set the variables to null
			currentBrands = null;
			dT_Brands = null;

			//return true
			return true;
		}

		/// <summary>
		/// Sets the location of the UserInterface
		/// </summary>
		public void SetLocation()
		{
			// Without a parent the form goes to (50, 50). Otherwise it is centred on the parent's
			// client size; for a 1200x800 parent and an 800x500 form, that gives (200, 150).
			if (this.mdiParent == null)
			{
				this.Location = new Point(50, 50); 
			}
			else if (this.mdiParent != null)
			{
				int Left = (this.mdiParent.ClientSize.Width - this.ClientSize.Width)/2; 
				int Top = (this.mdiParent.ClientSize.Height - this.ClientSize.Height)/2; 
				this.Location = new Point(Left, Top); 
			}
		}

		/// <summary>
		/// Values are numbered from 0 in declaration order, so None is 0 and Congratulations is 9;
		/// inserting or reordering members shifts these numbers. Both Congrats and Congratulations
		/// are members, while buttonNext_Click tests
		/// IImportWizard.ImportWizardFormType.Congratulations, not this enum.
		/// </summary>
		public enum ImportWizardFormType
		{
			None,
			SelectFile,
			SelectChartType,
			SelectChart,
			Problem,
			Congrats,
			SelectInfo,
			SelectBrand,
			Import,
			Congratulations
		}

	}
}
