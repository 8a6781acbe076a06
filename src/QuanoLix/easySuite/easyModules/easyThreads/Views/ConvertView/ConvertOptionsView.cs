/*
 * Collects the options for a thread-chart conversion, or for filtering the matches chart, and
 * keeps a ConvertOptionsController in step with every control. On Load the controller reads its
 * saved settings, fills the combo boxes and checked lists, and sets the field values. After that,
 * each control handler writes its new value into the controller, which is saved on OK, on Save
 * Settings, and in FormClosing whenever DialogResult is not Cancel. The form has a full "More"
 * layout and a reduced "Less" layout. The Text of buttonMoreLess is the only record of which
 * layout is active, and every resize routine branches on it. Two flags, isLoadingComboBoxes and
 * isReloadingComboBoxes, keep the brand handler quiet while the controller is filling the combo
 * boxes.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ConvertView
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ConvertController;
	using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController;
	using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
	using QuanoLix.easySuite.Controllers.Logger;

	/// <summary>
	/// A dialog whose state lives in two places: the public fields here and the fields of
	/// convertOptionsController. The brand and reset handlers write the same values into both.
	/// </summary>
	public class ConvertOptionsView : Form
	{
		#region Class Variables
		/// <summary>
		/// Module tag passed to errorLogger, so a logged failure names this form.
		/// </summary>
		private const string MODULENAME = "ConvertOptionsView.cs";
		/// <summary>
		/// Used only by the catch block in ConvertOptions_Load, which logs the exception and does
		/// not rethrow it.
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// Created by every constructor; each handler still checks it for null before use.
		/// </summary>
		public ConvertOptionsController convertOptionsController;
		/// <summary>
		/// The grid that the controller and MatchManager work on. The parameterless constructor
		/// leaves it null, and buttonOK_Click checks it before reading its mdiParent.
		/// </summary>
		public IDatagridView currentChartsDatagridView;
		public IDatagridView currentDatagridView;
		public DataTable matchingThreadsDataTable;
		/// <summary>
		/// Set only by the constructors that take a Form. SetLocation centres this dialog on it
		/// when it is not null.
		/// </summary>
		public Form mdiParent;

		/// <summary>
		/// Zero stands for the "All" entry or no specific choice. The brand handler stores 0 when
		/// the All text is selected, and the reset button puts 0 back into all four IDs.
		/// </summary>
		public int currentSelectedBrandID = 0;
		public int currentSelectedBrandTypeID = 0;
		public int currentSelectedBrandWeightID = 0;
		public int currentSelectedBrandSpoolSizeID = 0;
		/// <summary>
		/// Comma-style ID lists that this form only ever clears to empty, in
		/// buttonResetToDefaults_Click; the controller keeps its own copies.
		/// </summary>
		public string currentBrandIDList = "";
		public string currentBrandTypeIDList = "";
		public string currentBrandWeightIDList = "";
		public string currentBrandSpoolSizeIDList = "";
		public string comboBoxBrandSelectedItem = "";
		public string comboBoxBrandTypeSelectedItem = "";
		public string comboBoxBrandWeightSelectedItem = "";
		public string comboBoxBrandSpoolSelectedItem = "";
		/// <summary>
		/// At most one of these four flags is true: each combo handler sets its own flag and clears
		/// the other three, and reset clears all four.
		/// </summary>
		public bool comboBoxBrandSelected = false;
		public bool comboBoxBrandTypeSelected = false;
		public bool comboBoxBrandWeightSelected = false;
		public bool comboBoxBrandSpoolSelected = false;
		/// <summary>
		/// Switches the title to "Filter Options", makes OK refresh the owner instead of
		/// converting, disables the Select group in the Less layout, and applies the Limit Matches
		/// enable state during Load.
		/// </summary>
		public bool fromShowMatchesChart = false;

		private System.Windows.Forms.GroupBox groupBoxThreadBrands;
		/// <summary>
		/// Texts of the "All" entries. Handlers compare SelectedItem.ToString() against these by
		/// exact string equality, so an item counts as the All entry only if its text is identical.
		/// </summary>
		private string allSelection_Brands = "-- All Brands --";
		private string allSelection_BrandTypes = "-- All Brand Types --";
		private string allSelection_BrandWeights = "-- All Brand Weights --";
		private string allSelection_BrandSpoolSizes = "-- All Brand Spool Sizes --";
		private string allSelection_Inventory = "-- All Inventory Charts --";
		private string allSelection_Favorites = "-- All Favorites Charts --";
		
		// dirty fixs
		// trackers for previous selection of comboboxs
		private string previousBrandSelectedItem = "";
		/// <summary>
		/// Last item text the type combo accepted. The controller compares it with the new
		/// selection and returns the value to keep.
		/// </summary>
		private string previousBrandTypeSelectedItem = "";
		private string previousBrandWeightSelectedItem = "";
		private string previousBrandSpoolSizeSelectedItem = "";
		/// <summary>
		/// True from the start of Load until the end of its try block. While it is set, the brand
		/// handler records its flags but makes no controller calls.
		/// </summary>
		private bool isLoadingComboBoxes = false;
		/// <summary>
		/// Set only around ReloadComboBoxes inside the brand handler. Refilling comboBoxBrand
		/// raises its SelectedIndexChanged again, and this flag makes that nested call stop early.
		/// </summary>
		private bool isReloadingComboBoxes = false;

		// trackers for interalctive check box unchecking
		private bool setAllInventoryChartsItem = false;
		private bool setAllFavoritesChartsItem = false;

		//globals for resizing
		String buttonText_Less = "&Less<<";
		/// <summary>
		/// buttonMoreLess shows the action it will perform next. "&amp;Less&lt;&lt;" therefore
		/// means the More layout is showing, and "&amp;More&gt;&gt;" means the Less layout is
		/// showing. The ampersand marks the access key.
		/// </summary>
		String buttonText_More = "&More>>";
		/// <summary>
		/// Pixel gap used between controls and at the edges of the form and the group boxes by
		/// every layout routine.
		/// </summary>
		int margin = 10;
		int comboBoxHeight = 21;
		int buttonHeight = 23;
		int checkBoxHeight = 32;
		int checkBoxHeight_2Line = 51;
		/// <summary>
		/// Left edge of the brand and colour combo boxes. groupBoxThreadBrands_Resize only ever
		/// raises it, to clear labelColorFamily's width plus widthMargin.
		/// </summary>
		int comboBoxLeft = 96;
		int radioButtonHeight = 24;
		int radioButtonHeight_2Line = 48;
		/// <summary>
		/// Left edge of both numeric boxes in the Matching group. groupBoxMatching_Resize only ever
		/// raises it, to clear the percentage label.
		/// </summary>
		int numericUpDownLeft = 170;
		int numericUpDownHeight = 20;
		/// <summary>
		/// The Width and Height pairs are the sizes each layout returns to. groupBoxBottom_Resize
		/// overwrites them with the current outer window size, while the Click methods apply them
		/// as ClientSize. The Min pairs are the floors that the resize code clamps the window to.
		/// </summary>
		int lessFormWidth = 350;
		int lessFormMinWidth = 282;
		int lessFormHeight = 283;
		int lessFormMinHeight = 316;
		int moreFormWidth = 752;
		int moreFormMinWidth = 900;
		int moreFormHeight = 344;
		int moreFormMinHeight = 450;
		/// <summary>
		/// Used for the inner checkbox offset in the Less layout, for the gap under Remember My
		/// Settings, and for the bottom padding of the Less form.
		/// </summary>
		public int heightMargin = 8;
		public int widthMargin = 8;

		#region Windows Objects
		private System.Windows.Forms.Label labelBrand;
		private System.Windows.Forms.ComboBox comboBoxBrand;
		private System.Windows.Forms.Label labelBrandType;
		private System.Windows.Forms.ComboBox comboBoxBrandType;
		private System.Windows.Forms.Label labelBrandWeight;
		private System.Windows.Forms.ComboBox comboBoxBrandWeight;
		private System.Windows.Forms.Label labelBrandSpoolSize;
		private System.Windows.Forms.ComboBox comboBoxBrandSpoolSize;
		private System.Windows.Forms.GroupBox groupBoxThreads;
		private System.Windows.Forms.Label labelColorFamily;
		private System.Windows.Forms.ComboBox comboBoxColorFamily;
		private System.Windows.Forms.CheckBox checkBoxMatchEachColorFamily;
		private System.Windows.Forms.CheckBox checkBoxIncludeVariegatedThreads;
		private System.Windows.Forms.GroupBox groupBoxSelect;
		private System.Windows.Forms.RadioButton radioButtonSelectAll;
		private System.Windows.Forms.RadioButton radioButtonSelectedItemsOnly;
		private System.Windows.Forms.GroupBox groupBoxMatching;
		private System.Windows.Forms.Label labelPercentageMatch;
		private System.Windows.Forms.NumericUpDown numericUpDownPercentageMatch;
		private System.Windows.Forms.Label labelMaxMatches;
		private System.Windows.Forms.NumericUpDown numericUpDownMaxMatches;
		private System.Windows.Forms.GroupBox groupBoxInventory;
		private System.Windows.Forms.CheckBox checkBoxInventoryOnly;
		private System.Windows.Forms.CheckBox checkBoxSOURCEforMATCH;
		private System.Windows.Forms.CheckedListBox checkedListBoxInventories;
		private System.Windows.Forms.GroupBox groupBoxFavorites;
		private System.Windows.Forms.CheckBox checkBoxUseMyFavorites;
		private System.Windows.Forms.CheckedListBox checkedListBoxFavorites;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.CheckBox checkBoxRememberMySettings;
		private System.Windows.Forms.Button buttonResetToDefaults;
		private System.Windows.Forms.Button buttonSaveSettings;
		private System.Windows.Forms.CheckBox checkBoxLimitMatches;
		private System.Windows.Forms.Button buttonMoreLess;
		#endregion

		#region Designer Variables

		/// <summary>
		/// Designer component container; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#endregion

		#region Constructors
		/// <summary>
		/// No grid and no MDI parent, so SetLocation falls back to a fixed position, and OK passes
		/// a null grid to MatchManager.
		/// </summary>
		public ConvertOptionsView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// instantiate controllers
			convertOptionsController = new ConvertOptionsController();
		}

		/// <summary>
		/// Gives the grid both to this form and to the controller; without an MDI parent the dialog
		/// opens at (50,50).
		/// </summary>
		public ConvertOptionsView(IDatagridView currentchartsdatagrid)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			currentChartsDatagridView = currentchartsdatagrid;

			// instantiate controllers
			convertOptionsController = new ConvertOptionsController(currentchartsdatagrid);
		}

		/// <summary>
		/// The parent is kept only for centring in SetLocation. The controller receives just the
		/// grid.
		/// </summary>
		public ConvertOptionsView(IDatagridView currentchartsdatagrid, Form mdiparent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			currentChartsDatagridView = currentchartsdatagrid;
			mdiParent = mdiparent;

			// instantiate controllers
			convertOptionsController = new ConvertOptionsController(currentchartsdatagrid);
		}

		/// <summary>
		/// The matches-chart flag goes to the controller as well, so both sides agree on which mode
		/// is active.
		/// </summary>
		public ConvertOptionsView(IDatagridView currentchartsdatagrid, bool fromshowmatcheschart)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			currentChartsDatagridView = currentchartsdatagrid;
			fromShowMatchesChart = fromshowmatcheschart;

			// instantiate controllers
			convertOptionsController = new ConvertOptionsController(currentchartsdatagrid, fromshowmatcheschart);
		}

		/// <summary>
		/// Passes the grid, the matches-chart flag and the parent to the controller; the view also
		/// keeps all three.
		/// </summary>
		public ConvertOptionsView(IDatagridView currentchartsdatagrid, bool fromshowmatcheschart, Form mdiparent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			currentChartsDatagridView = currentchartsdatagrid;
			fromShowMatchesChart = fromshowmatcheschart;
			mdiParent = mdiparent;

			// instantiate controllers
			convertOptionsController = new ConvertOptionsController(currentchartsdatagrid, fromshowmatcheschart, mdiparent);
		}
		#endregion

		#region Dispose Method
		/// <summary>	
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit Dispose and not from the
			// finalizer path, then lets Form release its own handles.
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary> 
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertOptionsView));
			this.groupBoxThreadBrands = new System.Windows.Forms.GroupBox();
			this.buttonResetToDefaults = new System.Windows.Forms.Button();
			this.comboBoxBrandSpoolSize = new System.Windows.Forms.ComboBox();
			this.labelBrandSpoolSize = new System.Windows.Forms.Label();
			this.comboBoxBrandWeight = new System.Windows.Forms.ComboBox();
			this.labelBrandWeight = new System.Windows.Forms.Label();
			this.comboBoxBrandType = new System.Windows.Forms.ComboBox();
			this.labelBrandType = new System.Windows.Forms.Label();
			this.comboBoxBrand = new System.Windows.Forms.ComboBox();
			this.labelBrand = new System.Windows.Forms.Label();
			this.groupBoxThreads = new System.Windows.Forms.GroupBox();
			this.checkBoxMatchEachColorFamily = new System.Windows.Forms.CheckBox();
			this.comboBoxColorFamily = new System.Windows.Forms.ComboBox();
			this.labelColorFamily = new System.Windows.Forms.Label();
			this.checkBoxIncludeVariegatedThreads = new System.Windows.Forms.CheckBox();
			this.groupBoxSelect = new System.Windows.Forms.GroupBox();
			this.radioButtonSelectedItemsOnly = new System.Windows.Forms.RadioButton();
			this.radioButtonSelectAll = new System.Windows.Forms.RadioButton();
			this.groupBoxMatching = new System.Windows.Forms.GroupBox();
			this.numericUpDownMaxMatches = new System.Windows.Forms.NumericUpDown();
			this.labelMaxMatches = new System.Windows.Forms.Label();
			this.numericUpDownPercentageMatch = new System.Windows.Forms.NumericUpDown();
			this.labelPercentageMatch = new System.Windows.Forms.Label();
			this.groupBoxInventory = new System.Windows.Forms.GroupBox();
			this.checkBoxSOURCEforMATCH = new System.Windows.Forms.CheckBox();
			this.checkBoxInventoryOnly = new System.Windows.Forms.CheckBox();
			this.checkedListBoxInventories = new System.Windows.Forms.CheckedListBox();
			this.groupBoxFavorites = new System.Windows.Forms.GroupBox();
			this.checkedListBoxFavorites = new System.Windows.Forms.CheckedListBox();
			this.checkBoxUseMyFavorites = new System.Windows.Forms.CheckBox();
			this.checkBoxRememberMySettings = new System.Windows.Forms.CheckBox();
			this.buttonMoreLess = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSaveSettings = new System.Windows.Forms.Button();
			this.checkBoxLimitMatches = new System.Windows.Forms.CheckBox();
			this.groupBoxThreadBrands.SuspendLayout();
			this.groupBoxThreads.SuspendLayout();
			this.groupBoxSelect.SuspendLayout();
			this.groupBoxMatching.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxMatches)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPercentageMatch)).BeginInit();
			this.groupBoxInventory.SuspendLayout();
			this.groupBoxFavorites.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxThreadBrands
			// 
			this.groupBoxThreadBrands.Controls.Add(this.buttonResetToDefaults);
			this.groupBoxThreadBrands.Controls.Add(this.comboBoxBrandSpoolSize);
			this.groupBoxThreadBrands.Controls.Add(this.labelBrandSpoolSize);
			this.groupBoxThreadBrands.Controls.Add(this.comboBoxBrandWeight);
			this.groupBoxThreadBrands.Controls.Add(this.labelBrandWeight);
			this.groupBoxThreadBrands.Controls.Add(this.comboBoxBrandType);
			this.groupBoxThreadBrands.Controls.Add(this.labelBrandType);
			this.groupBoxThreadBrands.Controls.Add(this.comboBoxBrand);
			this.groupBoxThreadBrands.Controls.Add(this.labelBrand);
			this.groupBoxThreadBrands.Location = new System.Drawing.Point(8, 8);
			this.groupBoxThreadBrands.Name = "groupBoxThreadBrands";
			this.groupBoxThreadBrands.Size = new System.Drawing.Size(280, 184);
			this.groupBoxThreadBrands.TabIndex = 10;
			this.groupBoxThreadBrands.TabStop = false;
			this.groupBoxThreadBrands.Text = "Brands";
			this.groupBoxThreadBrands.Resize += new System.EventHandler(this.groupBoxThreadBrands_Resize);
			// 
			// labelBrand
			// 
			this.labelBrand.Location = new System.Drawing.Point(16, 28);
			this.labelBrand.Name = "labelBrand";
			this.labelBrand.Size = new System.Drawing.Size(80, 16);
			this.labelBrand.TabIndex = 4;
			this.labelBrand.Text = "Brand:";
			this.labelBrand.AutoSize = true;
			// 
			// comboBoxBrand
			// 
			this.comboBoxBrand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBrand.Location = new System.Drawing.Point(96, 26);
			this.comboBoxBrand.Name = "comboBoxBrand";
			this.comboBoxBrand.Size = new System.Drawing.Size(176, 21);
			this.comboBoxBrand.Sorted = true;
			this.comboBoxBrand.TabIndex = 0;
			this.comboBoxBrand.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrand_SelectedIndexChanged);
			this.comboBoxBrand.AutoSize = true;
			// 
			// labelBrandType
			// 
			this.labelBrandType.Location = new System.Drawing.Point(16, 58);
			this.labelBrandType.Name = "labelBrandType";
			this.labelBrandType.Size = new System.Drawing.Size(72, 16);
			this.labelBrandType.TabIndex = 8;
			this.labelBrandType.Text = "Type:";
			this.labelBrandType.AutoSize = true;
			// 
			// comboBoxBrandType
			// 
			this.comboBoxBrandType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBrandType.Location = new System.Drawing.Point(96, 56);
			this.comboBoxBrandType.Name = "comboBoxBrandType";
			this.comboBoxBrandType.Size = new System.Drawing.Size(176, 21);
			this.comboBoxBrandType.Sorted = true;
			this.comboBoxBrandType.TabIndex = 1;
			this.comboBoxBrandType.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrandType_SelectedIndexChanged);
			this.comboBoxBrandType.AutoSize = true;
			// 
			// labelBrandWeight
			// 
			this.labelBrandWeight.Location = new System.Drawing.Point(16, 90);
			this.labelBrandWeight.Name = "labelBrandWeight";
			this.labelBrandWeight.Size = new System.Drawing.Size(72, 16);
			this.labelBrandWeight.TabIndex = 10;
			this.labelBrandWeight.Text = "Weight:";
			this.labelBrandWeight.AutoSize = true;
			// 
			// comboBoxBrandWeight
			// 
			this.comboBoxBrandWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBrandWeight.Location = new System.Drawing.Point(96, 88);
			this.comboBoxBrandWeight.Name = "comboBoxBrandWeight";
			this.comboBoxBrandWeight.Size = new System.Drawing.Size(176, 21);
			this.comboBoxBrandWeight.Sorted = true;
			this.comboBoxBrandWeight.TabIndex = 2;
			this.comboBoxBrandWeight.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrandWeight_SelectedIndexChanged);
			this.comboBoxBrandWeight.AutoSize = true;
			// 
			// labelBrandSpoolSize
			// 
			this.labelBrandSpoolSize.Location = new System.Drawing.Point(16, 122);
			this.labelBrandSpoolSize.Name = "labelBrandSpoolSize";
			this.labelBrandSpoolSize.Size = new System.Drawing.Size(72, 16);
			this.labelBrandSpoolSize.TabIndex = 12;
			this.labelBrandSpoolSize.Text = "Spool Size:";
			this.labelBrandSpoolSize.AutoSize = true;
			// 
			// comboBoxBrandSpoolSize
			// 
			this.comboBoxBrandSpoolSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBrandSpoolSize.Location = new System.Drawing.Point(96, 120);
			this.comboBoxBrandSpoolSize.Name = "comboBoxBrandSpoolSize";
			this.comboBoxBrandSpoolSize.Size = new System.Drawing.Size(176, 21);
			this.comboBoxBrandSpoolSize.Sorted = true;
			this.comboBoxBrandSpoolSize.TabIndex = 3;
			this.comboBoxBrandSpoolSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrandSpoolSize_SelectedIndexChanged);
			this.comboBoxBrandSpoolSize.AutoSize = true;
			// 
			// buttonResetToDefaults
			// 
			this.buttonResetToDefaults.Location = new System.Drawing.Point(8, 152);
			this.buttonResetToDefaults.Name = "buttonResetToDefaults";
			this.buttonResetToDefaults.Size = new System.Drawing.Size(112, 23);
			this.buttonResetToDefaults.TabIndex = 15;
			this.buttonResetToDefaults.Text = "&Reset To Defaults";
			this.buttonResetToDefaults.Click += new System.EventHandler(this.buttonResetToDefaults_Click);
			this.buttonResetToDefaults.AutoSize = true;
			// 
			// groupBoxThreads
			// 
			this.groupBoxThreads.Controls.Add(this.checkBoxMatchEachColorFamily);
			this.groupBoxThreads.Controls.Add(this.comboBoxColorFamily);
			this.groupBoxThreads.Controls.Add(this.labelColorFamily);
			this.groupBoxThreads.Controls.Add(this.checkBoxIncludeVariegatedThreads);
			this.groupBoxThreads.Location = new System.Drawing.Point(8, 200);
			this.groupBoxThreads.Name = "groupBoxThreads";
			this.groupBoxThreads.Size = new System.Drawing.Size(280, 88);
			this.groupBoxThreads.TabIndex = 14;
			this.groupBoxThreads.TabStop = false;
			this.groupBoxThreads.Text = "Threads";
			this.groupBoxThreads.Resize += new System.EventHandler(this.groupBoxThreads_Resize);
			// 
			// labelColorFamily
			// 
			this.labelColorFamily.Location = new System.Drawing.Point(24, 26);
			this.labelColorFamily.Name = "labelColorFamily";
			this.labelColorFamily.Size = new System.Drawing.Size(72, 16);
			this.labelColorFamily.TabIndex = 6;
			this.labelColorFamily.Text = "Color Family:";
			this.labelColorFamily.AutoSize = true;
			// 
			// comboBoxColorFamily
			// 
			this.comboBoxColorFamily.Location = new System.Drawing.Point(96, 24);
			this.comboBoxColorFamily.Name = "comboBoxColorFamily";
			this.comboBoxColorFamily.Size = new System.Drawing.Size(176, 21);
			this.comboBoxColorFamily.Sorted = true;
			this.comboBoxColorFamily.TabIndex = 4;
			this.comboBoxColorFamily.SelectedIndexChanged += new System.EventHandler(this.comboBoxColorFamily_SelectedIndexChanged);
			this.comboBoxColorFamily.AutoSize = true;
			// 
			// checkBoxMatchEachColorFamily
			// 
			this.checkBoxMatchEachColorFamily.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxMatchEachColorFamily.Location = new System.Drawing.Point(16, 51);
			this.checkBoxMatchEachColorFamily.Name = "checkBoxMatchEachColorFamily";
			this.checkBoxMatchEachColorFamily.Size = new System.Drawing.Size(88, 32);
			this.checkBoxMatchEachColorFamily.TabIndex = 7;
			this.checkBoxMatchEachColorFamily.Text = "Match Each Color Family";
			this.checkBoxMatchEachColorFamily.UseVisualStyleBackColor = false;
			this.checkBoxMatchEachColorFamily.CheckedChanged += new System.EventHandler(this.checkBoxMatchEachColorFamily_CheckedChanged);
			this.checkBoxMatchEachColorFamily.AutoSize = true;
			// 
			// checkBoxIncludeVariegatedThreads
			// 
			this.checkBoxIncludeVariegatedThreads.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxIncludeVariegatedThreads.Location = new System.Drawing.Point(152, 51);
			this.checkBoxIncludeVariegatedThreads.Name = "checkBoxIncludeVariegatedThreads";
			this.checkBoxIncludeVariegatedThreads.Size = new System.Drawing.Size(120, 32);
			this.checkBoxIncludeVariegatedThreads.TabIndex = 5;
			this.checkBoxIncludeVariegatedThreads.Text = "Include Variegated Threads";
			this.checkBoxIncludeVariegatedThreads.UseVisualStyleBackColor = false;
			this.checkBoxIncludeVariegatedThreads.CheckedChanged += new System.EventHandler(this.checkBoxIncludeVariegatedThreads_CheckedChanged);
			this.checkBoxIncludeVariegatedThreads.AutoSize = true;
			// 
			// groupBoxSelect
			// 
			this.groupBoxSelect.Controls.Add(this.radioButtonSelectedItemsOnly);
			this.groupBoxSelect.Controls.Add(this.radioButtonSelectAll);
			this.groupBoxSelect.Location = new System.Drawing.Point(296, 8);
			this.groupBoxSelect.Name = "groupBoxSelect";
			this.groupBoxSelect.Size = new System.Drawing.Size(216, 72);
			this.groupBoxSelect.TabIndex = 1;
			this.groupBoxSelect.TabStop = false;
			this.groupBoxSelect.Text = "Select";
			this.groupBoxSelect.Resize += new System.EventHandler(this.groupBoxSelect_Resize);
			// 
			// radioButtonSelectAll
			// 
			this.radioButtonSelectAll.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonSelectAll.Location = new System.Drawing.Point(8, 24);
			this.radioButtonSelectAll.Name = "radioButtonSelectAll";
			this.radioButtonSelectAll.Size = new System.Drawing.Size(104, 24);
			this.radioButtonSelectAll.TabIndex = 0;
			this.radioButtonSelectAll.Text = "All";
			this.radioButtonSelectAll.UseVisualStyleBackColor = false;
			this.radioButtonSelectAll.CheckedChanged += new System.EventHandler(this.radioButtonSelectAll_CheckedChanged);
			this.radioButtonSelectAll.AutoSize = true;
			// 
			// radioButtonSelectedItemsOnly
			// 
			this.radioButtonSelectedItemsOnly.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonSelectedItemsOnly.Location = new System.Drawing.Point(8, 48);
			this.radioButtonSelectedItemsOnly.Name = "radioButtonSelectedItemsOnly";
			this.radioButtonSelectedItemsOnly.Size = new System.Drawing.Size(128, 24);
			this.radioButtonSelectedItemsOnly.TabIndex = 1;
			this.radioButtonSelectedItemsOnly.Text = "Only Selected Items";
			this.radioButtonSelectedItemsOnly.UseVisualStyleBackColor = false;
			this.radioButtonSelectedItemsOnly.CheckedChanged += new System.EventHandler(this.radioButtonSelectedItemsOnly_CheckedChanged);
			this.radioButtonSelectedItemsOnly.AutoSize = true;
			// 
			// groupBoxMatching
			// 
			this.groupBoxMatching.Controls.Add(this.checkBoxLimitMatches);
			this.groupBoxMatching.Controls.Add(this.numericUpDownMaxMatches);
			this.groupBoxMatching.Controls.Add(this.labelMaxMatches);
			this.groupBoxMatching.Controls.Add(this.numericUpDownPercentageMatch);
			this.groupBoxMatching.Controls.Add(this.labelPercentageMatch);
			this.groupBoxMatching.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxMatching.Location = new System.Drawing.Point(520, 8);
			this.groupBoxMatching.Name = "groupBoxMatching";
			this.groupBoxMatching.Size = new System.Drawing.Size(216, 88);
			this.groupBoxMatching.TabIndex = 9;
			this.groupBoxMatching.TabStop = false;
			this.groupBoxMatching.Text = "Matching";
			this.groupBoxMatching.Resize += new System.EventHandler(this.groupBoxMatching_Resize);
			// 
			// labelPercentageMatch
			// 
			this.labelPercentageMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPercentageMatch.Location = new System.Drawing.Point(8, 21);
			this.labelPercentageMatch.Name = "labelPercentageMatch";
			this.labelPercentageMatch.Size = new System.Drawing.Size(120, 16);
			this.labelPercentageMatch.TabIndex = 0;
			this.labelPercentageMatch.Text = "Matching Percentage:";
			this.labelPercentageMatch.AutoSize = true;
			// 
			// numericUpDownPercentageMatch
			// 
			this.numericUpDownPercentageMatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownPercentageMatch.Location = new System.Drawing.Point(160, 19);
			this.numericUpDownPercentageMatch.Name = "numericUpDownPercentageMatch";
			this.numericUpDownPercentageMatch.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownPercentageMatch.TabIndex = 9;
			this.numericUpDownPercentageMatch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownPercentageMatch.Value = new System.Decimal(new int[] {
																																							90,
																																							0,
																																							0,
																																							0});
			this.numericUpDownPercentageMatch.Leave += new System.EventHandler(this.numericUpDownPercentageMatch_Leave);
			this.numericUpDownPercentageMatch.ValueChanged += new System.EventHandler(this.numericUpDownPercentageMatch_ValueChanged);
			this.numericUpDownPercentageMatch.AutoSize = true;
			// 
			// checkBoxLimitMatches
			// 
			this.checkBoxLimitMatches.AutoSize = true;
			this.checkBoxLimitMatches.Location = new System.Drawing.Point(11, 41);
			this.checkBoxLimitMatches.Name = "checkBoxLimitMatches";
			this.checkBoxLimitMatches.Size = new System.Drawing.Size(91, 17);
			this.checkBoxLimitMatches.TabIndex = 11;
			this.checkBoxLimitMatches.Text = "Limit Matches";
			this.checkBoxLimitMatches.UseVisualStyleBackColor = true;
			this.checkBoxLimitMatches.CheckedChanged += new System.EventHandler(this.checkBoxLimitMatches_CheckedChanged);
			this.checkBoxLimitMatches.AutoSize = true;
			// 
			// labelMaxMatches
			// 
			this.labelMaxMatches.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMaxMatches.Location = new System.Drawing.Point(8, 61);
			this.labelMaxMatches.Name = "labelMaxMatches";
			this.labelMaxMatches.Size = new System.Drawing.Size(160, 16);
			this.labelMaxMatches.TabIndex = 2;
			this.labelMaxMatches.Text = "Maximum number \r\nof matches:";
			this.labelMaxMatches.AutoSize = true;
			// 
			// numericUpDownMaxMatches
			// 
			this.numericUpDownMaxMatches.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownMaxMatches.Increment = new System.Decimal(new int[] {
																																							25,
																																							0,
																																							0,
																																							0});
			this.numericUpDownMaxMatches.Location = new System.Drawing.Point(160, 59);
			this.numericUpDownMaxMatches.Maximum = new System.Decimal(new int[] {
																																						1000,
																																						0,
																																						0,
																																						0});
			this.numericUpDownMaxMatches.Name = "numericUpDownMaxMatches";
			this.numericUpDownMaxMatches.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownMaxMatches.TabIndex = 10;
			this.numericUpDownMaxMatches.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownMaxMatches.Value = new System.Decimal(new int[] {
																																					50,
																																					0,
																																					0,
																																					0});
			this.numericUpDownMaxMatches.Leave += new System.EventHandler(this.numericUpDownMaxMatches_Leave);
			this.numericUpDownMaxMatches.ValueChanged += new System.EventHandler(this.numericUpDownMaxMatches_ValueChanged);
			this.numericUpDownMaxMatches.AutoSize = true;
			// 
			// groupBoxInventory
			// 
			this.groupBoxInventory.Controls.Add(this.checkBoxSOURCEforMATCH);
			this.groupBoxInventory.Controls.Add(this.checkBoxInventoryOnly);
			this.groupBoxInventory.Controls.Add(this.checkedListBoxInventories);
			this.groupBoxInventory.Location = new System.Drawing.Point(296, 88);
			this.groupBoxInventory.Name = "groupBoxInventory";
			this.groupBoxInventory.Size = new System.Drawing.Size(216, 200);
			this.groupBoxInventory.TabIndex = 1;
			this.groupBoxInventory.TabStop = false;
			this.groupBoxInventory.Text = "Inventory";
			this.groupBoxInventory.Resize += new System.EventHandler(this.groupBoxInventory_Resize);
			// 
			// checkBoxInventoryOnly
			// 
			this.checkBoxInventoryOnly.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxInventoryOnly.Location = new System.Drawing.Point(8, 14);
			this.checkBoxInventoryOnly.Name = "checkBoxInventoryOnly";
			this.checkBoxInventoryOnly.Size = new System.Drawing.Size(128, 24);
			this.checkBoxInventoryOnly.TabIndex = 6;
			this.checkBoxInventoryOnly.Text = "Show Only Inventory";
			this.checkBoxInventoryOnly.UseVisualStyleBackColor = false;
			this.checkBoxInventoryOnly.Click += new System.EventHandler(this.checkBoxInventoryOnly_Click);
			this.checkBoxInventoryOnly.AutoSize = true;
			// 
			// checkBoxSOURCEforMATCH
			// 
			this.checkBoxSOURCEforMATCH.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxSOURCEforMATCH.Enabled = false;
			this.checkBoxSOURCEforMATCH.Location = new System.Drawing.Point(8, 38);
			this.checkBoxSOURCEforMATCH.Name = "checkBoxSOURCEforMATCH";
			this.checkBoxSOURCEforMATCH.Size = new System.Drawing.Size(205, 24);
			this.checkBoxSOURCEforMATCH.TabIndex = 7;
			this.checkBoxSOURCEforMATCH.Text = "SOURCE for MATCH, if in Inventory";
			this.checkBoxSOURCEforMATCH.UseVisualStyleBackColor = false;
			this.checkBoxSOURCEforMATCH.Click += new System.EventHandler(this.checkBoxSOURCEForMATCH_Click);
			this.checkBoxSOURCEforMATCH.AutoSize = true;
			// 
			// checkedListBoxInventories
			// 
			this.checkedListBoxInventories.Location = new System.Drawing.Point(8, 64);
			this.checkedListBoxInventories.Name = "checkedListBoxInventories";
			this.checkedListBoxInventories.Size = new System.Drawing.Size(200, 124);
			this.checkedListBoxInventories.TabIndex = 8;
			this.checkedListBoxInventories.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxInventories_ItemCheck);
			this.checkedListBoxInventories.AutoSize = true;
			// 
			// groupBoxFavorites
			// 
			this.groupBoxFavorites.Controls.Add(this.checkedListBoxFavorites);
			this.groupBoxFavorites.Controls.Add(this.checkBoxUseMyFavorites);
			this.groupBoxFavorites.Location = new System.Drawing.Point(520, 102);
			this.groupBoxFavorites.Name = "groupBoxFavorites";
			this.groupBoxFavorites.Size = new System.Drawing.Size(216, 186);
			this.groupBoxFavorites.TabIndex = 11;
			this.groupBoxFavorites.TabStop = false;
			this.groupBoxFavorites.Text = "Favorites";
			this.groupBoxFavorites.Resize += new System.EventHandler(this.groupBoxFavorites_Resize);
			// 
			// checkBoxUseMyFavorites
			// 
			this.checkBoxUseMyFavorites.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxUseMyFavorites.Location = new System.Drawing.Point(8, 20);
			this.checkBoxUseMyFavorites.Name = "checkBoxUseMyFavorites";
			this.checkBoxUseMyFavorites.Size = new System.Drawing.Size(136, 24);
			this.checkBoxUseMyFavorites.TabIndex = 11;
			this.checkBoxUseMyFavorites.Text = "Use My Favorites First";
			this.checkBoxUseMyFavorites.UseVisualStyleBackColor = false;
			this.checkBoxUseMyFavorites.Click += new System.EventHandler(this.checkBoxUseMyFavorites_Click);
			this.checkBoxUseMyFavorites.CheckedChanged += new System.EventHandler(this.checkBoxUseMyFavorites_CheckedChanged);
			this.checkBoxUseMyFavorites.AutoSize = true;
			// 
			// checkedListBoxFavorites
			// 
			this.checkedListBoxFavorites.Location = new System.Drawing.Point(8, 50);
			this.checkedListBoxFavorites.Name = "checkedListBoxFavorites";
			this.checkedListBoxFavorites.Size = new System.Drawing.Size(200, 124);
			this.checkedListBoxFavorites.TabIndex = 12;
			this.checkedListBoxFavorites.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFavorites_ItemCheck);
			this.checkedListBoxFavorites.AutoSize = true;
			// 
			// checkBoxRememberMySettings
			// 
			this.checkBoxRememberMySettings.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxRememberMySettings.Location = new System.Drawing.Point(8, 288);
			this.checkBoxRememberMySettings.Name = "checkBoxRememberMySettings";
			this.checkBoxRememberMySettings.Size = new System.Drawing.Size(144, 32);
			this.checkBoxRememberMySettings.TabIndex = 13;
			this.checkBoxRememberMySettings.Text = "Remember My Settings";
			this.checkBoxRememberMySettings.UseVisualStyleBackColor = false;
			this.checkBoxRememberMySettings.Click += new System.EventHandler(this.checkBoxRememberMySettings_Click);
			this.checkBoxRememberMySettings.AutoSize = true;
			// 
			// buttonMoreLess
			// 
			this.buttonMoreLess.Location = new System.Drawing.Point(8, 320);
			this.buttonMoreLess.Name = "buttonMoreLess";
			this.buttonMoreLess.Size = new System.Drawing.Size(75, 23);
			this.buttonMoreLess.TabIndex = 14;
			this.buttonMoreLess.Click += new System.EventHandler(this.buttonMoreLess_Click);
			this.buttonMoreLess.AutoSize = true;
			// 
			// buttonSaveSettings
			// 
			this.buttonSaveSettings.Location = new System.Drawing.Point(104, 320);
			this.buttonSaveSettings.Name = "buttonSaveSettings";
			this.buttonSaveSettings.Size = new System.Drawing.Size(93, 23);
			this.buttonSaveSettings.TabIndex = 17;
			this.buttonSaveSettings.Text = "&Save Settings";
			this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
			this.buttonSaveSettings.AutoSize = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(576, 320);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 15;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.AutoSize = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(662, 320);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 16;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.AutoSize = true;
			// 
			// ConvertOptions
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(744, 352);
			this.Controls.Add(this.buttonSaveSettings);
			this.Controls.Add(this.groupBoxThreadBrands);
			this.Controls.Add(this.groupBoxThreads);
			this.Controls.Add(this.groupBoxSelect);
			this.Controls.Add(this.groupBoxMatching);
			this.Controls.Add(this.groupBoxInventory);
			this.Controls.Add(this.groupBoxFavorites);
			this.Controls.Add(this.checkBoxRememberMySettings);
			this.Controls.Add(this.buttonMoreLess);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConvertOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Convert";
			this.TopMost = false;
			this.Load += new System.EventHandler(this.ConvertOptions_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConvertOptions_FormClosing);
			this.Resize += new System.EventHandler(this.ConvertOptions_Resize);
			this.groupBoxThreadBrands.ResumeLayout(false);
			this.groupBoxThreads.ResumeLayout(false);
			this.groupBoxSelect.ResumeLayout(false);
			this.groupBoxMatching.ResumeLayout(false);
			this.groupBoxMatching.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxMatches)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPercentageMatch)).EndInit();
			this.groupBoxInventory.ResumeLayout(false);
			this.groupBoxFavorites.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Form Loading and Closing Events
		/// <summary>
		/// The order of steps matters here. The form is positioned, the controller loads its
		/// settings, the combos and lists are filled while the brand handler is muted, the field
		/// values are applied, and then buttonMoreLess_Click builds the layout.
		/// </summary>
		private void ConvertOptions_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool success_Load = false;

				// Runs before the controller loads, so the position is computed from the designer
				// ClientSize of 744 by 352 and not from the restored layout size.
				SetLocation();
				if (convertOptionsController != null)
				{
					// load controller from file
					success_Load = convertOptionsController.Load();

					// load combo boxes
					isLoadingComboBoxes = true;
					// The brand handler checks isLoadingComboBoxes and makes no controller calls
					// during this fill. The type, weight and spool handlers do not check it, so
					// they still talk to the controller while their combos are filled.
					convertOptionsController.LoadComboBoxes(comboBoxBrand, comboBoxBrandType, comboBoxBrandWeight, comboBoxBrandSpoolSize, comboBoxColorFamily);
					convertOptionsController.LoadCheckedListBoxes(checkedListBoxInventories, checkedListBoxFavorites);
					// Its return value replaces the result of Load, so only the success of this
					// step would be visible in success_Load.
					success_Load = convertOptionsController.SetFormFieldValues(groupBoxSelect, checkBoxRememberMySettings, buttonMoreLess, comboBoxBrand, comboBoxBrandType, comboBoxBrandWeight, comboBoxBrandSpoolSize, comboBoxColorFamily, checkBoxMatchEachColorFamily, checkBoxIncludeVariegatedThreads, radioButtonSelectAll, radioButtonSelectedItemsOnly, numericUpDownPercentageMatch, checkBoxLimitMatches, numericUpDownMaxMatches, labelMaxMatches, checkBoxInventoryOnly, checkBoxSOURCEforMATCH, checkedListBoxInventories, checkBoxUseMyFavorites, checkedListBoxFavorites);

					// Toggles from whatever Text SetFormFieldValues left on buttonMoreLess. The
					// designer gives the button no text, so an empty Text falls into the Less
					// branch. The new ClientSize then raises Resize, which positions every
					// control.
					buttonMoreLess_Click(new object(), new EventArgs());
					if (fromShowMatchesChart)
					{
						// Applies the enable state of labelMaxMatches and numericUpDownMaxMatches
						// from the loaded checkbox value, and writes LimitMatches into the
						// controller.
						checkBoxLimitMatches_CheckedChanged(new object(), new EventArgs());
					}
				}

				if (fromShowMatchesChart)
				{
					this.Text = "Filter Options";
				}
				else
				{
					this.Text = "Convert";
				}

				// Keeps the dialog above other windows once it has finished loading.
				TopMost = true;
				this.BringToFront();
				this.Visible = true;
				// Reached only when no exception occurs; the catch block below leaves the flag as
				// it was.
				isLoadingComboBoxes = false;
			}
			catch (Exception ex)
			{
				// Logs the error and swallows it, so the dialog stays open with whatever had
				// loaded before the failure.
				errorLogger.LogError(MODULENAME, "ConvertOptions_Load()", ex.Message, ex.StackTrace, ex);
			} //end of try/catch
		}
		
		/// <summary>
		/// Saves unless DialogResult is Cancel. Because of this, OK saves twice: once in
		/// buttonOK_Click and again here when Close raises FormClosing.
		/// </summary>
		private void ConvertOptions_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult != DialogResult.Cancel)
			{
				if (convertOptionsController != null)
				{
					convertOptionsController.Save();
				}
			}
		}

		/// <summary>
		/// Entry point for every form resize. groupBoxBottom_Resize clamps the window to the
		/// minimum size of the current layout. Only when no clamping was needed does it hand off to
		/// the More or Less layout routine. Clamping changes Width or Height, which raises Resize
		/// again with the corrected size.
		/// </summary>
		public void ConvertOptions_Resize(object sender, System.EventArgs e)
		{
			bool success_Sizing = true;
			Point location = new Point(0,0);
			Size size = new Size(0,0);
			// Width of one of three columns with four margins. For a ClientSize width of 744 this
			// is (744 - 40) / 3 = 234.
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			// Space kept under the group boxes for the Remember checkbox and the button row: 10 +
			// 32 + 10 + 23 + 10 = 85.
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;
			int minimumDesignHeight = 38;

			if (buttonMoreLess.Text == buttonText_Less)
			{
				// buttonMoreLess pointed up, so we are in the "More" state
				success_Sizing = groupBoxBottom_Resize(sender, e);
				if (success_Sizing)
				{
					ConvertOptions_Resize_More(sender, e);
				}
			}
			else
			{
				// buttonMoreLess pointed down, so we are in the "Less" state
				success_Sizing = groupBoxBottom_Resize(sender, e);
				if (success_Sizing)
				{
					ConvertOptions_Resize_Less(sender, e);
				}
			}

			// lastControlVerticalBottom stays 0 in this method, so the floor applied here is
			// minimumDesignHeight alone, 38 pixels.
			if (this.Height < lastControlVerticalBottom + minimumDesignHeight)
			{
				this.Height = lastControlVerticalBottom + minimumDesignHeight;
			}
			this.Focus();
			this.BringToFront();
		}

		/// <summary>
		/// Three-column layout. Column 1 holds Brands over Threads, column 2 holds Select over
		/// Inventory, and column 3 holds Matching over Favorites, with Remember My Settings and the
		/// button row below. setControl on a group box can raise that box's own Resize handler,
		/// which may change its height again before the next line reads it.
		/// </summary>
		public void ConvertOptions_Resize_More(object sender, System.EventArgs e)
		{
			bool success_Sizing = true;
			bool success_SetControl = false;
			Point location = new Point(0,0);
			Size size = new Size(0,0);
			// With a width of 744, the columns start at x = 10, 254 and 498, each 234 wide.
			// Integer division leaves 2 pixels spare on the right.
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			// Bottom limit for the tall group boxes. For a client height of 352 this is 352 - 10 -
			// 85 = 257.
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;
			int minimumDesignHeight = 38;
			int xLocation;
			int controlBottom;

			// buttonMoreLess pointed up, so we are in the "More" state
			success_Sizing = groupBoxBottom_Resize(sender, e);

			if (success_Sizing)
			{
				// groupBoxThreadBrands
				location = new Point(margin,margin);
				size = new Size(newColumnWidth,yLocationOfButtonAndCheckBox - groupBoxThreads.Height - (margin*2));
				success_SetControl = setControl(groupBoxThreadBrands, location, size);

				// groupBoxThreads
				location = new Point(margin,groupBoxThreadBrands.Top + groupBoxThreadBrands.Height + margin);
				// Places Threads under the final Brands box. The Threads Resize handler can only
				// make the box taller, up to the height its content needs.
				size = new Size(newColumnWidth,yLocationOfButtonAndCheckBox - groupBoxThreadBrands.Height - (margin*2));
				success_SetControl = setControl(groupBoxThreads, location, size);

				// groupBoxSelect
				xLocation = newColumnWidth+margin*2;

				location = new Point(xLocation,margin);
				// Starts the Select group at 72 pixels; its Resize handler raises this if the two
				// radio buttons need more.
				size = new Size(newColumnWidth,72);
				success_SetControl = setControl(groupBoxSelect, location, size);

				// groupBoxInventory
				location = new Point(xLocation,groupBoxSelect.Top+groupBoxSelect.Height+margin);
				// Inventory stretches from below Select down to the bottom limit, and its Resize
				// handler sizes the list to fill it.
				size = new Size(newColumnWidth, yLocationOfButtonAndCheckBox - location.Y);
				success_SetControl = setControl(groupBoxInventory, location, size);

				// groupBoxMatching
				xLocation = newColumnWidth*2+margin*3;

				location = new Point(xLocation, margin);
				// Keeps the current Matching height, which groupBoxMatching_Resize has already
				// grown to fit its controls.
				size = new Size(newColumnWidth, groupBoxMatching.Height);
				success_SetControl = setControl(groupBoxMatching, location, size);

				// groupBoxFavorites
				location = new Point(xLocation, groupBoxMatching.Top + groupBoxMatching.Height+margin);
				size = new Size(newColumnWidth, yLocationOfButtonAndCheckBox - location.Y);
				success_SetControl = setControl(groupBoxFavorites, location, size);

				// checkBoxRememberMySettings
				location = new Point(margin, ClientSize.Height-margin-buttonHeight-margin-checkBoxHeight);
				size = new Size(newColumnWidth,checkBoxHeight);
				success_SetControl = setControl(checkBoxRememberMySettings, location, size);

				// When the window is too short, the checkbox is pushed below the Brands box
				// instead of overlapping it. The height check at the end then grows the form.
				if (checkBoxRememberMySettings.Top < groupBoxThreadBrands.Top + groupBoxThreadBrands.Height + margin)
				{
					checkBoxRememberMySettings.Top = groupBoxThreadBrands.Top + groupBoxThreadBrands.Height + margin;
				}

				// The button row starts right at the checkbox's bottom edge, with no gap.
				controlBottom = checkBoxRememberMySettings.Top + checkBoxRememberMySettings.Height;

				// buttonMoreLess
				location = new Point(margin, controlBottom);
				size = new Size(buttonMoreLess.Width, buttonHeight);
				success_SetControl = setControl(buttonMoreLess, location, size);

				// buttonSaveSettings
				location = new Point(buttonMoreLess.Left + buttonMoreLess.Width + margin, controlBottom);
				size = new Size(buttonSaveSettings.Width, buttonHeight);
				success_SetControl = setControl(buttonSaveSettings, location, size);

				// buttonOK
				location = new Point(ClientSize.Width - margin - buttonCancel.Width - margin - buttonOK.Width, controlBottom);
				size = new Size(buttonOK.Width, buttonHeight);
				success_SetControl = setControl(buttonOK, location, size);

				// buttonCancel
				location = new Point(ClientSize.Width - margin - buttonCancel.Width, controlBottom);
				size = new Size(buttonCancel.Width, buttonHeight);
				success_SetControl = setControl(buttonCancel, location, size);

				lastControlVerticalBottom = buttonCancel.Top + buttonCancel.Height;

			} // end of if form size is acceptable

			// Grows the outer height to at least the bottom of the button row plus 38 pixels.
			// Setting Height raises Resize again.
			if (this.Height < lastControlVerticalBottom + minimumDesignHeight)
			{
				this.Height = lastControlVerticalBottom + minimumDesignHeight;
			}
			this.Focus();
			this.BringToFront();
		}


		/// <summary>
		/// Two-column compact layout. Select is on the left; Inventory and Favorites, each showing
		/// only its checkbox, are stacked on the right. A full-width Brands box holding just the
		/// Brand combo sits below them, followed by Remember My Settings and the OK, Cancel and
		/// More buttons.
		/// </summary>
		public void ConvertOptions_Resize_Less(object sender, System.EventArgs e)
		{
			bool success_Sizing = true;
			bool success_SetControl = false;
			Point location = new Point(0,0);
			Size size = new Size(0,0);
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;
			int xLocation;
			int newYLocation;
			int controlBottom;

			// buttonMoreLess pointed down, so we are in the "Less" state
			success_Sizing = groupBoxBottom_Resize(sender, e);

			if (success_Sizing)
			{
				// Two columns with three margins. For a client width of 350: (350 - 30) / 2 = 160,
				// so the right column starts at x = 180.
				newColumnWidth = ((this.ClientSize.Width) - (margin * 3)) / 2;
				buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;

				// groupBoxSelect
				location = new Point(margin,margin);
				// 10 + 24 + 10 + 48 + 10 = 102, which is the same height groupBoxSelect_Resize
				// computes in the Less state, so the two agree.
				size = new Size(newColumnWidth,margin+radioButtonHeight+margin+radioButtonHeight_2Line+margin);
				success_SetControl = setControl(groupBoxSelect, location, size);

				// groupBoxInventory
				xLocation = margin+newColumnWidth+margin;
				location = new Point(xLocation,margin);
				size = new Size(newColumnWidth,margin+checkBoxHeight_2Line);
				// Inventory gets 10 + 51 = 61 pixels, enough for the two-line checkbox.
				success_SetControl = setControl(groupBoxInventory, location, size);
				// Moves the checkbox to (8, 24) inside the group box. This overrides the (10, 10)
				// position that groupBoxInventory_Resize set when the box was resized just above.
				success_SetControl = setControl(checkBoxInventoryOnly, new Point(widthMargin, heightMargin*3), checkBoxInventoryOnly.Size);
				// Repaints the group box right away so the moved checkbox shows at its new place.
				this.groupBoxInventory.Refresh();

				// groupBoxFavorites
				newYLocation = groupBoxInventory.Top+groupBoxInventory.Height+margin;
				location = new Point(xLocation, newYLocation);
				size = new Size(newColumnWidth,margin+checkBoxHeight_2Line);
				success_SetControl = setControl(groupBoxFavorites, location, size);
				success_SetControl = setControl(checkBoxUseMyFavorites, new Point(widthMargin, heightMargin*3), checkBoxUseMyFavorites.Size);
				this.groupBoxFavorites.Refresh();

				// now resize groupBoxSelect
				size = new Size(groupBoxSelect.Width, groupBoxFavorites.Top + groupBoxFavorites.Height - groupBoxSelect.Top);
				if (groupBoxSelect.Size != size)
				{
					groupBoxSelect.Size = size;
				}

				// groupBoxThreadBrands
				newColumnWidth = this.ClientSize.Width - margin*2;
				location = new Point(margin,groupBoxSelect.Top+groupBoxSelect.Height+margin);
				// Height up to the Brand combo's bottom plus a margin. With the combo at y 20 and
				// 21 high this is 51, the same height groupBoxThreadBrands_Resize picks in this
				// state.
				size = new Size(newColumnWidth,margin+comboBoxBrand.Top + comboBoxBrand.Height);
				success_SetControl = setControl(groupBoxThreadBrands, location, size);

				// checkBoxRememberMySettings
				location = new Point(margin, ClientSize.Height-margin-buttonHeight-margin-checkBoxHeight);
				size = new Size(newColumnWidth,checkBoxHeight);
				success_SetControl = setControl(checkBoxRememberMySettings, location, size);

				newYLocation = groupBoxThreadBrands.Top+groupBoxThreadBrands.Height+margin;
				if (checkBoxRememberMySettings.Top < newYLocation)
				{
					checkBoxRememberMySettings.Top = newYLocation;
				}

				// In this layout the buttons sit heightMargin (8 pixels) below the checkbox. Save
				// Settings is hidden here and gets no position.
				controlBottom = checkBoxRememberMySettings.Top + checkBoxRememberMySettings.Height + heightMargin;

				// buttonMoreLess
				location = new Point(margin, controlBottom);
				size = new Size(buttonMoreLess.Width, buttonHeight);
				success_SetControl = setControl(buttonMoreLess, location, size);

				// buttonOK
				location = new Point(ClientSize.Width - margin - buttonCancel.Width - margin - buttonOK.Width, controlBottom);
				size = new Size(buttonOK.Width, buttonHeight);
				success_SetControl = setControl(buttonOK, location, size);

				// buttonCancel
				location = new Point(ClientSize.Width - margin - buttonCancel.Width, controlBottom);
				size = new Size(buttonCancel.Width, buttonHeight);
				success_SetControl = setControl(buttonCancel, location, size);

				lastControlVerticalBottom = buttonCancel.Top + buttonCancel.Height + margin;

			} // end of if form size is acceptable

			// Grows the outer height to the bottom of the button row plus margin and heightMargin
			// when the window is too short.
			if (this.Height < lastControlVerticalBottom + heightMargin)
			{
				this.Height = lastControlVerticalBottom + heightMargin;
			}
			this.Focus();
			this.BringToFront();
		}

		/// <summary>
		/// Assigns Location and Size only when they differ. Each assignment raises Move or Resize,
		/// which can re-enter the group box resize handlers, so skipping unchanged values avoids
		/// repeated layout passes. Returns true in every case.
		/// </summary>
		private bool setControl(System.Windows.Forms.Control control, Point newLocation, Size newSize)
		{
			bool success = false;
			if (control.Location != newLocation)
			{
				control.Location = newLocation;
			}

			if (control.Size != newSize)
			{
				control.Size = newSize;
			}

			success = true;
			return success;
		} // end of setControl

		/// <summary>
		/// Records the current outer size as the remembered size for the active layout and clamps
		/// it to that layout's minimum. It returns false when it had to clamp. For example, in Less
		/// with Width 250, Width becomes 282, lessFormWidth is stored as 282, and the method
		/// returns false. The Resize raised by that change then lays out at 282.
		/// </summary>
		private bool groupBoxBottom_Resize(object sender, System.EventArgs e)
		{
			bool success = true;

			// The button text is the only record of the layout state, so it must be updated before
			// any ClientSize change that raises Resize.
			if (buttonMoreLess.Text == buttonText_Less)
			{
				// buttonMoreLess pointed up, so we are in the "More" state
				moreFormWidth = this.Width;
				if (this.Width < moreFormMinWidth)
				{
					moreFormWidth = moreFormMinWidth;
					this.Width = moreFormMinWidth;
					success = false;
				}
				moreFormHeight = this.Height;
				if (this.Height < moreFormMinHeight)
				{
					moreFormHeight = moreFormMinHeight;
					this.Height = moreFormMinHeight;
					success = false;
				}
			}
			else
			{
				// buttonMoreLess pointed down, so we are in the "Less" state
				lessFormWidth = this.Width;
				if (this.Width < lessFormMinWidth)
				{
					lessFormWidth = lessFormMinWidth;
					this.Width = lessFormMinWidth;
					success = false;
				}
				lessFormHeight = this.Height;
				if (this.Height < lessFormMinHeight)
				{
					lessFormHeight = lessFormMinHeight;
					this.Height = lessFormMinHeight;
					success = false;
				}
			}
			this.Focus();
			this.BringToFront();

			return success;
		}
		#endregion

		#region Group Box Resize Events
		/// <summary>
		/// Lays out the rows inside the Brands box and then sets the box height to exactly fit
		/// them. Setting Height raises this handler again, but the second pass computes the same
		/// height, so the != test ends the repeat.
		/// </summary>
		public void groupBoxThreadBrands_Resize(object sender, System.EventArgs e)
		{
			//newColumnWidth
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;

			if (buttonMoreLess.Text == buttonText_Less)
			{
				// buttonMoreLess pointed up, so we are in the "More" state
				// adjust comboLeft, we may need to move this out to the right a bit
				if (comboBoxLeft < labelColorFamily.Width + widthMargin) 
						comboBoxLeft = labelColorFamily.Width + widthMargin;

				labelBrand.Location = new Point(margin, margin*2);
				comboBoxBrand.Location = new Point(comboBoxLeft,margin*2);
				// With a column width of 234 and a left edge of 96, the combo is 234 - 96 - 10 =
				// 128 pixels wide.
				comboBoxBrand.Size = new Size(newColumnWidth - comboBoxBrand.Left - margin, comboBoxHeight);
			
				// Each row starts one combo height plus a margin below the last. The tops run 20,
				// 51, 82 and 113, Reset sits at 144, and the box becomes 144 + 23 + 10 = 177
				// pixels high.
				labelBrandType.Location = new Point(margin, comboBoxBrand.Top + comboBoxBrand.Height + margin);
				comboBoxBrandType.Location = new Point(comboBoxLeft, comboBoxBrand.Top + comboBoxBrand.Height + margin);
				comboBoxBrandType.Size = new Size(newColumnWidth - comboBoxBrandType.Left - margin, comboBoxHeight);
			
				labelBrandWeight.Location = new Point(margin, comboBoxBrandType.Top + comboBoxBrandType.Height + margin);
				comboBoxBrandWeight.Location = new Point(comboBoxLeft, comboBoxBrandType.Top + comboBoxBrandType.Height + margin);
				comboBoxBrandWeight.Size = new Size(newColumnWidth - comboBoxBrandWeight.Left - margin, comboBoxHeight);
			
				labelBrandSpoolSize.Location = new Point(margin, comboBoxBrandWeight.Top + comboBoxBrandWeight.Height + margin);
				comboBoxBrandSpoolSize.Location = new Point(comboBoxLeft, comboBoxBrandWeight.Top + comboBoxBrandWeight.Height + margin);
				comboBoxBrandSpoolSize.Size = new Size(newColumnWidth - comboBoxBrandSpoolSize.Left - margin, comboBoxHeight);
			
				buttonResetToDefaults.Location = new Point(margin, comboBoxBrandSpoolSize.Top + comboBoxBrandSpoolSize.Height + margin);
			
				lastControlVerticalBottom = buttonResetToDefaults.Top + buttonResetToDefaults.Height + margin;
			}
			else
			{
				// buttonMoreLess pointed down, so we are in the "Less" state
				buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
				// In Less the box spans the client width minus two margins, and only the Brand row
				// is laid out; the other rows are hidden by buttonMoreLess_Click_Less.
				newColumnWidth = this.ClientSize.Width - (margin * 2);

				labelBrand.Location = new Point(margin, margin*2);
				comboBoxBrand.Location = new Point(comboBoxLeft, margin*2);
				comboBoxBrand.Size = new Size(newColumnWidth - comboBoxBrand.Left - margin, comboBoxHeight);
				lastControlVerticalBottom = comboBoxBrand.Top + comboBoxBrand.Height + margin;
			}

			if (groupBoxThreadBrands.Height != lastControlVerticalBottom)
			{
				groupBoxThreadBrands.Height = lastControlVerticalBottom;
			}
			this.Focus();
			this.BringToFront();
		} // end of groupBoxThreadBrands_Resize

		/// <summary>
		/// Reacts only to a real user change of brand. It is skipped while the controller is
		/// reloading, while SelectedItem is null, when the text equals the last accepted one, while
		/// the form is loading, or when there is no controller. On a real change it resolves the
		/// brand ID, passes the brand row to the controller, rebuilds the brand lists, refills the
		/// dependent combos, and stores the new ID.
		/// </summary>
		private void comboBoxBrand_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool success_ResetComboBoxes = false;
			// These flags are set before any guard, so even a suppressed event marks Brand as the
			// combo changed most recently.
			comboBoxBrandSelected = true;
			comboBoxBrandTypeSelected = false;
			comboBoxBrandWeightSelected = false;
			comboBoxBrandSpoolSelected = false;
			DataRow brandDataRow;

			if (!isReloadingComboBoxes)
			{
				if (comboBoxBrand.SelectedItem != null)
				{
					// During loading previousBrandSelectedItem is never updated, so the first user
					// change after Load is compared against the empty string.
					if (comboBoxBrand.SelectedItem.ToString() != previousBrandSelectedItem)
					{
						if (!isLoadingComboBoxes)
						{
							if (convertOptionsController != null)
							{
								currentSelectedBrandID = 0;
								if (comboBoxBrand.SelectedItem.ToString() != allSelection_Brands)
								{
									// Zero is kept for the All entry; any other text is turned
									// into an ID by the controller.
									currentSelectedBrandID = convertOptionsController.GetBrandID(comboBoxBrand.SelectedItem.ToString());
								}

								// get the dataRow for the selected brand
								brandDataRow = convertOptionsController.GetBrandDataRow(currentSelectedBrandID);

								// if brand is selected, set class variables for use in the convert
								success_ResetComboBoxes = convertOptionsController.SetBrandVariables(brandDataRow);

								// fill brand lists
								convertOptionsController.FillBrandLists(0);

								// reload controllers
								isReloadingComboBoxes = true;
								// comboBoxBrand is passed in as well, so refilling it raises this
								// handler again. isReloadingComboBoxes makes that nested call
								// return at the first guard.
								success_ResetComboBoxes = convertOptionsController.ReloadComboBoxes(comboBoxBrand, comboBoxBrandType, comboBoxBrandWeight, comboBoxBrandSpoolSize, comboBoxColorFamily);
								isReloadingComboBoxes = false;

								// update class variables in controller
								convertOptionsController.ThreadBrandID = currentSelectedBrandID;
								convertOptionsController.currentSelectedBrandID = currentSelectedBrandID;

								// Read after the reload, so it records the text left selected once
								// the combos were refilled.
								previousBrandSelectedItem = comboBoxBrand.SelectedItem.ToString();
							} // end of if controller is not null
						} // end of if not loading form
					} // end of if brand (the combo box) was changed
				} // end of if selected item is not null
			} // end of if not reloading combo boxes
		} // end of comboBoxBrand_SelectedIndexChanged

		/// <summary>
		/// Unlike the brand handler there is no loading or reloading guard here. The controller
		/// converts the selection into an ID, with 0 for the All text, and then handles the change.
		/// It returns the text to remember as the previous selection.
		/// </summary>
		private void comboBoxBrandType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.comboBoxBrandSelected = false;
			this.comboBoxBrandTypeSelected = true;
			this.comboBoxBrandWeightSelected = false;
			this.comboBoxBrandSpoolSelected = false;

			if (convertOptionsController != null)
			{
				this.currentSelectedBrandTypeID = convertOptionsController.SetSelectedID(this.comboBoxBrandType, this.previousBrandTypeSelectedItem, this.allSelection_BrandTypes, this.currentSelectedBrandTypeID);
				// Pushed into the controller before ComboBox_SelectedIndexChanged runs, so the
				// controller already holds the new type ID during that call.
				convertOptionsController.currentSelectedBrandTypeID = this.currentSelectedBrandTypeID;

				this.previousBrandTypeSelectedItem = convertOptionsController.ComboBox_SelectedIndexChanged(this.comboBoxBrandType, this.comboBoxBrand, this.comboBoxBrandType, this.comboBoxBrandWeight, this.comboBoxBrandSpoolSize, this.comboBoxColorFamily, this.previousBrandTypeSelectedItem, this.allSelection_BrandTypes);
				convertOptionsController.ThreadBrandTypeID = this.currentSelectedBrandTypeID;
			} // end of if controller is not null
		} // end of comboBoxBrandType_SelectedIndexChanged

		/// <summary>
		/// Same flow as the type handler, applied to the weight combo and its ID.
		/// </summary>
		private void comboBoxBrandWeight_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.comboBoxBrandSelected = false;
			this.comboBoxBrandTypeSelected = false;
			this.comboBoxBrandWeightSelected = true;
			this.comboBoxBrandSpoolSelected = false;

			if (convertOptionsController != null)
			{
				this.currentSelectedBrandWeightID = convertOptionsController.SetSelectedID(this.comboBoxBrandWeight, this.previousBrandWeightSelectedItem, this.allSelection_BrandWeights, this.currentSelectedBrandWeightID);
				convertOptionsController.currentSelectedBrandWeightID = this.currentSelectedBrandWeightID;

				this.previousBrandWeightSelectedItem = convertOptionsController.ComboBox_SelectedIndexChanged(this.comboBoxBrandWeight, this.comboBoxBrand, this.comboBoxBrandType, this.comboBoxBrandWeight, this.comboBoxBrandSpoolSize, this.comboBoxColorFamily, this.previousBrandWeightSelectedItem, this.allSelection_BrandWeights);
				convertOptionsController.ThreadBrandWeightID = this.currentSelectedBrandWeightID;
			} // end of if controller is not null
		} // end of comboBoxBrandWeight_SelectedIndexChanged

		/// <summary>
		/// Same flow as the type handler, applied to the spool size combo and its ID.
		/// </summary>
		private void comboBoxBrandSpoolSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.comboBoxBrandSelected = false;
			this.comboBoxBrandTypeSelected = false;
			this.comboBoxBrandWeightSelected = false;
			this.comboBoxBrandSpoolSelected = true;

			if (convertOptionsController != null)
			{
				this.currentSelectedBrandSpoolSizeID = convertOptionsController.SetSelectedID(this.comboBoxBrandSpoolSize, this.previousBrandSpoolSizeSelectedItem, this.allSelection_BrandSpoolSizes, this.currentSelectedBrandSpoolSizeID);
				convertOptionsController.currentSelectedBrandSpoolSizeID = this.currentSelectedBrandSpoolSizeID;

				this.previousBrandSpoolSizeSelectedItem = convertOptionsController.ComboBox_SelectedIndexChanged(this.comboBoxBrandSpoolSize, this.comboBoxBrand, this.comboBoxBrandType, this.comboBoxBrandWeight, this.comboBoxBrandSpoolSize, this.comboBoxColorFamily, this.previousBrandSpoolSizeSelectedItem, this.allSelection_BrandSpoolSizes);
				convertOptionsController.ThreadBrandSpoolID = this.currentSelectedBrandSpoolSizeID;
			} // end of if controller is not null
		} // end of comboBoxBrandSpoolSize_SelectedIndexChanged

		/// <summary>
		/// Clears the brand filters in the view, selects the All entry in each of the four combos,
		/// and then clears the same filters in the controller. Each SelectedItem change can raise
		/// that combo's handler, which writes IDs into the controller. The controller reset runs
		/// last, so the zeros it writes are the values that remain.
		/// </summary>
		private void buttonResetToDefaults_Click(object sender, System.EventArgs e)
		{
			// reset class to defaults
			this.comboBoxBrandSelected = false;
			this.currentSelectedBrandID = 0;
			this.currentBrandIDList = "";

			this.comboBoxBrandTypeSelected = false;
			this.currentSelectedBrandTypeID = 0;
			this.currentBrandTypeIDList = "";

			this.comboBoxBrandWeightSelected = false;
			this.currentSelectedBrandWeightID = 0;
			this.currentBrandWeightIDList = "";

			this.comboBoxBrandSpoolSelected = false;
			this.currentSelectedBrandSpoolSizeID = 0;
			this.currentBrandSpoolSizeIDList = "";

			// reset comboBox defaults
			this.comboBoxBrand.SelectedItem = this.allSelection_Brands;
			this.comboBoxBrandType.SelectedItem = this.allSelection_BrandTypes;
			this.comboBoxBrandWeight.SelectedItem = this.allSelection_BrandWeights;
			this.comboBoxBrandSpoolSize.SelectedItem = this.allSelection_BrandSpoolSizes;

			// set class to defaults
			if (convertOptionsController != null)
			{
				// reset class to defaults
				convertOptionsController.comboBoxBrandSelected = false;
				convertOptionsController.currentSelectedBrandID = 0;
				convertOptionsController.currentBrandIDList = "";
				convertOptionsController.ThreadBrandID = 0;

				convertOptionsController.comboBoxBrandTypeSelected = false;
				convertOptionsController.currentSelectedBrandTypeID = 0;
				convertOptionsController.currentBrandTypeIDList = "";
				convertOptionsController.ThreadBrandTypeID = 0;

				convertOptionsController.comboBoxBrandWeightSelected = false;
				convertOptionsController.currentSelectedBrandWeightID = 0;
				convertOptionsController.currentBrandWeightIDList = "";
				convertOptionsController.ThreadBrandWeightID = 0;

				convertOptionsController.comboBoxBrandSpoolSelected = false;
				convertOptionsController.currentSelectedBrandSpoolSizeID = 0;
				convertOptionsController.currentBrandSpoolSizeIDList = "";
				convertOptionsController.ThreadBrandSpoolID = 0;
			} // end of if controller is not null
		} // end of buttonResetToDefaults_Click

		/// <summary>
		/// Only the More state positions anything here, since the Threads box is hidden in Less.
		/// The height check only ever grows the box. In Less, lastControlVerticalBottom is 0 and
		/// nothing changes.
		/// </summary>
		public void groupBoxThreads_Resize(object sender, System.EventArgs e)
		{
			//newColumnWidth
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;

			if (buttonMoreLess.Text == buttonText_Less)
			{
				// buttonMoreLess pointed up, so we are in the "More" state
				labelColorFamily.Location = new Point(margin, margin*2);
				comboBoxColorFamily.Location = new Point(comboBoxLeft, margin*2);
				// The width is derived from comboBoxBrand.Left, which equals comboBoxLeft in the
				// More layout, so both combos end at the same right edge.
				comboBoxColorFamily.Size = new Size(newColumnWidth - comboBoxBrand.Left - margin, comboBoxHeight);

				checkBoxMatchEachColorFamily.Location = new Point(margin, labelColorFamily.Top + labelColorFamily.Height + margin);
				// Both checkboxes are given the two-line height of 51 and the group width minus
				// one margin, so long captions can wrap.
				checkBoxMatchEachColorFamily.Size = new Size(groupBoxThreads.Width - margin, checkBoxHeight_2Line);
				checkBoxIncludeVariegatedThreads.Location = new Point(margin, checkBoxMatchEachColorFamily.Top + checkBoxMatchEachColorFamily.Height + margin);
				checkBoxIncludeVariegatedThreads.Size = new Size(groupBoxThreads.Width - margin, checkBoxHeight_2Line);

				lastControlVerticalBottom = checkBoxIncludeVariegatedThreads.Top + checkBoxIncludeVariegatedThreads.Height + margin;
			}
			else
			{
				// buttonMoreLess pointed down, so we are in the "Less" state
			}

			if (this.groupBoxThreads.Height < lastControlVerticalBottom)
			{
				this.groupBoxThreads.Height = lastControlVerticalBottom;
			}
			this.Focus();
			this.BringToFront();
		} // end of groupBoxThreads_Resize

		/// <summary>
		/// Turns the chosen colour family text into a category ID through the controller. Match
		/// Each Color Family is enabled only while the first item in the list is selected.
		/// </summary>
		private void comboBoxColorFamily_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string colorSelectedItem;
			int colorSelectedCategoryID;

			if (convertOptionsController != null)
			{
				colorSelectedItem = comboBoxColorFamily.SelectedItem.ToString();
				colorSelectedCategoryID = convertOptionsController.GetCategoryItemID(colorSelectedItem);
				convertOptionsController.ThreadColorFamilyID = colorSelectedCategoryID;
			}

			if (comboBoxColorFamily.SelectedIndex == 0)
			{
				this.checkBoxMatchEachColorFamily.Enabled = true;
			}
			else
			{
				this.checkBoxMatchEachColorFamily.Enabled = false;
			}
		} // end of comboBoxColorFamily_SelectedIndexChanged

		/// <summary>
		/// Checking it disables the colour combo and selects its first item. That raises
		/// comboBoxColorFamily_SelectedIndexChanged, which stores the first item's category ID and
		/// keeps this checkbox enabled.
		/// </summary>
		private void checkBoxMatchEachColorFamily_CheckedChanged(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.MatchEachThreadColorFamily = checkBoxMatchEachColorFamily.Checked;
			}

			if (checkBoxMatchEachColorFamily.Checked)
			{
				comboBoxColorFamily.Enabled = false;
				// this will force the colorfamily cbo changing event to fire as we set it to "All"
				comboBoxColorFamily.SelectedIndex = 0;
			}
			else
			{
				comboBoxColorFamily.Enabled = true;
			}
		} // end of checkBoxMatchEachColorFamily_CheckedChanged

		/// <summary>
		/// Mirrors the checkbox into the controller; no other control depends on it.
		/// </summary>
		private void checkBoxIncludeVariegatedThreads_CheckedChanged(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.IncludeVariegatedThread = checkBoxIncludeVariegatedThreads.Checked;
			}
		} // end of checkBoxIncludeVariegatedThreads_CheckedChanged

		/// <summary>
		/// In More the two radio buttons are stacked with a gap. In Less the second one is two
		/// lines high with no gap above it, so its caption wraps in the narrow column. In Less the
		/// bottom works out to 20 + 24 + 48 + 10 = 102. The group box height is only ever grown.
		/// </summary>
		public void groupBoxSelect_Resize(object sender, System.EventArgs e)
		{
			//newColumnWidth
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;

			if (buttonMoreLess.Text == buttonText_Less)
			{
				// buttonMoreLess pointed up, so we are in the "More" state
				yStartLocationOfFormItems = newColumnWidth+margin*2;
				radioButtonSelectAll.Location = new Point(margin, margin*2);
				radioButtonSelectAll.Size = new Size(newColumnWidth - margin*2, radioButtonHeight);
				radioButtonSelectedItemsOnly.Location = new Point(margin, radioButtonSelectAll.Top + radioButtonSelectAll.Height + margin);
				radioButtonSelectedItemsOnly.Size = new Size(newColumnWidth - margin*2, radioButtonHeight);

				lastControlVerticalBottom = radioButtonSelectedItemsOnly.Top + radioButtonSelectedItemsOnly.Height + margin;
			}
			else
			{
				// buttonMoreLess pointed down, so we are in the "Less" state
				newColumnWidth = (this.ClientSize.Width - (margin * 3)) / 2;
				buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
				radioButtonSelectAll.Location = new Point(margin, margin*2);
				radioButtonSelectAll.Size = new Size(newColumnWidth-radioButtonSelectAll.Left - margin, radioButtonHeight);
				radioButtonSelectedItemsOnly.Location = new Point(margin, radioButtonSelectAll.Top + radioButtonSelectAll.Height);
				radioButtonSelectedItemsOnly.Size = new Size(newColumnWidth-radioButtonSelectedItemsOnly.Left - margin, radioButtonHeight_2Line);

				lastControlVerticalBottom = radioButtonSelectedItemsOnly.Top + radioButtonSelectedItemsOnly.Height + margin;
			}

			if (this.groupBoxSelect.Height < lastControlVerticalBottom)
			{
				this.groupBoxSelect.Height = lastControlVerticalBottom;
			}
			this.Focus();
			this.BringToFront();
		} // end of groupBoxSelect_Resize

		/// <summary>
		/// Writes 0 for All and 1 for selected items only. Neither handler tests Checked, so each
		/// one writes its constant whenever its radio button gains or loses the check.
		/// </summary>
		private void radioButtonSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.Select = 0;
			}
		} // end of radioButtonSelectAll_CheckedChanged
		
		private void radioButtonSelectedItemsOnly_CheckedChanged(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.Select = 1;
			}
		} // end of radioButtonSelectedItemsOnly_CheckedChanged

		/// <summary>
		/// In More the percentage row, the Limit Matches checkbox and the max-matches row are
		/// stacked. The numeric boxes start at numericUpDownLeft and stretch to the group's right
		/// margin. Less does nothing here, because the group is hidden.
		/// </summary>
		public void groupBoxMatching_Resize(object sender, System.EventArgs e)
		{
			//newColumnWidth
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;

			if (buttonMoreLess.Text == buttonText_Less)
			{
				// buttonMoreLess pointed up, so we are in the "More" state
				yStartLocationOfFormItems = newColumnWidth*2+margin*3;
				if (numericUpDownLeft < labelPercentageMatch.Left + labelPercentageMatch.Width + margin) 
					numericUpDownLeft = labelPercentageMatch.Left + labelPercentageMatch.Width + margin;

				labelPercentageMatch.Location = new Point(margin, margin*2);
				numericUpDownPercentageMatch.Location = new Point(numericUpDownLeft, margin*2);
				numericUpDownPercentageMatch.Size = new Size(groupBoxMatching.Width - numericUpDownPercentageMatch.Left - margin, numericUpDownHeight);
				checkBoxLimitMatches.Location = new Point(margin, numericUpDownPercentageMatch.Top + numericUpDownPercentageMatch.Height + margin);
				checkBoxLimitMatches.Size = new Size(groupBoxMatching.Width - (margin * 2), checkBoxHeight);
				labelMaxMatches.Location = new Point(margin, checkBoxLimitMatches.Top + checkBoxLimitMatches.Height + margin);
				numericUpDownMaxMatches.Location = new Point(numericUpDownLeft, checkBoxLimitMatches.Top + checkBoxLimitMatches.Height + margin);
				numericUpDownMaxMatches.Size = new Size(groupBoxMatching.Width - numericUpDownMaxMatches.Left - margin, numericUpDownHeight);
				
				lastControlVerticalBottom = numericUpDownMaxMatches.Top + numericUpDownMaxMatches.Height + margin;
			}
			else
			{
				// buttonMoreLess pointed down, so we are in the "Less" state
			}

			if (groupBoxMatching.Height < lastControlVerticalBottom)
			{
				groupBoxMatching.Height = lastControlVerticalBottom;
			}
			this.Focus();
			this.BringToFront();
		} // end of groupBoxMatching_Resize

		/// <summary>
		/// Stores the flag in the controller and enables the maximum-matches label and box only
		/// while limiting is on. Load also calls it directly in matches-chart mode.
		/// </summary>
		private void checkBoxLimitMatches_CheckedChanged(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.LimitMatches = checkBoxLimitMatches.Checked;
			}

			if (checkBoxLimitMatches.Checked)
			{
				labelMaxMatches.Enabled = true;
				numericUpDownMaxMatches.Enabled = true;
			}
			else
			{
				labelMaxMatches.Enabled = false;
				numericUpDownMaxMatches.Enabled = false;
			}
		} // end of checkBoxLimitMatches_CheckedChanged()

		/// <summary>
		/// Runs when focus leaves the box and sets it to 0 only when the value's string form is
		/// empty.
		/// </summary>
		private void numericUpDownPercentageMatch_Leave(object sender, System.EventArgs e)
		{
			if (numericUpDownPercentageMatch.Value.ToString() == "")
			{
				numericUpDownPercentageMatch.Value = new Decimal(0);
			}
		} // end of numericUpDownPercentageMatch_Leave()

		/// <summary>
		/// The designer default is 90. The controller receives the decimal value as it is.
		/// </summary>
		private void numericUpDownPercentageMatch_ValueChanged(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.MatchingPercentage = numericUpDownPercentageMatch.Value;
			}
		} // end of numericUpDownPercentageMatch_ValueChanged()

		private void numericUpDownMaxMatches_Leave(object sender, System.EventArgs e)
		{
			if (numericUpDownMaxMatches.Value.ToString() == "")
			{
				numericUpDownMaxMatches.Value = new Decimal(0);
			}
		}

		/// <summary>
		/// The designer allows 0 to 1000, stepping by 25, with 50 as the default. No decimal places
		/// are set, so the conversion to int keeps the whole number.
		/// </summary>
		private void numericUpDownMaxMatches_ValueChanged(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.MaxMatches = Convert.ToInt32(numericUpDownMaxMatches.Value);
			}
		} // end of numericUpDownMaxMatches_ValueChanged()

		/// <summary>
		/// In More the two checkboxes are stacked and the list fills the rest of the box. For a
		/// 200-pixel box, the checkbox tops are 20 and 52, the list top is 84, and the list is 200
		/// - 84 - 10 = 106 high. In Less only the two-line checkbox is placed here, and
		/// ConvertOptions_Resize_Less moves it again afterwards.
		/// </summary>
		public void groupBoxInventory_Resize(object sender, System.EventArgs e)
		{
			//newColumnWidth
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;

			if (buttonMoreLess.Text == buttonText_Less)
			{
				// buttonMoreLess pointed up, so we are in the "More" state
				yStartLocationOfFormItems = margin+newColumnWidth+margin;
				checkBoxInventoryOnly.Location = new Point(margin, margin*2);
				checkBoxInventoryOnly.Size = new Size(newColumnWidth - margin*2, checkBoxHeight);
				checkBoxSOURCEforMATCH.Location = new Point(margin, checkBoxInventoryOnly.Top + checkBoxInventoryOnly.Height);
				checkBoxSOURCEforMATCH.Size = new Size(newColumnWidth - margin*2, checkBoxHeight);
				checkedListBoxInventories.Location = new Point(margin, checkBoxSOURCEforMATCH.Top + checkBoxSOURCEforMATCH.Height);
				checkedListBoxInventories.Size = new Size(groupBoxInventory.Width-margin*2, groupBoxInventory.Height - checkedListBoxInventories.Top - margin);

				lastControlVerticalBottom = checkedListBoxInventories.Top + checkedListBoxInventories.Height + margin;
			}
			else
			{
				// buttonMoreLess pointed down, so we are in the "Less" state
				newColumnWidth = (this.ClientSize.Width - (margin * 3)) / 2;
				buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
				yStartLocationOfFormItems = margin+newColumnWidth+margin;
				checkBoxInventoryOnly.Location = new Point(margin, margin);
				checkBoxInventoryOnly.Size = new Size(newColumnWidth - margin*2, checkBoxHeight_2Line);

				lastControlVerticalBottom = checkBoxInventoryOnly.Top + checkBoxInventoryOnly.Height + margin;
			}

			if (groupBoxInventory.Height < lastControlVerticalBottom)
			{
				groupBoxInventory.Height = lastControlVerticalBottom;
			}
			this.Focus();
			this.BringToFront();
		} // end of groupBoxInventory_Resize

		/// <summary>
		/// Bound to Click, so it runs for user clicks but not when code sets Checked. Unchecking
		/// clears SOURCE for MATCH and unchecks every list row, and each row's ItemCheck removes
		/// its chart. Checking ticks the All row, whose ItemCheck ticks every other row.
		/// </summary>
		private void checkBoxInventoryOnly_Click(object sender, System.EventArgs e)
		{
			bool checkBoxChecked = checkBoxInventoryOnly.Checked;
			int selectedIndex;
			int zeroIndex;

			if (convertOptionsController != null)
			{
				convertOptionsController.ShowOnlyInventory = checkBoxInventoryOnly.Checked;
			} // end of if controller is not null

			if (!checkBoxChecked)
			{
				checkBoxSOURCEforMATCH.Checked = checkBoxChecked;
				for (selectedIndex = 0; selectedIndex < checkedListBoxInventories.Items.Count; selectedIndex++)
				{
					checkedListBoxInventories.SetItemCheckState(selectedIndex, CheckState.Unchecked);
				}
			} // end of if inventory only is not checked
			else
			{
				zeroIndex = 0;
				if (convertOptionsController != null)
				{
					// The controller looks up the row index of the All inventory entry. Without a
					// controller, row 0 is used.
					zeroIndex = convertOptionsController.GetCheckedListBoxIndex(checkedListBoxInventories, allSelection_Inventory);
				}
				checkedListBoxInventories.SetItemChecked(zeroIndex, true);
			} // end of if inventory only is checked

			// SOURCE for MATCH and the list can be used only while Show Only Inventory is checked.
			checkBoxSOURCEforMATCH.Enabled = checkBoxChecked;
			checkedListBoxInventories.Enabled = checkBoxChecked;
		} // end of checkBoxInventoryOnly_Click

		private void checkBoxSOURCEForMATCH_Click(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.SourceForMatch = checkBoxSOURCEforMATCH.Checked;
			}
		} // end of checkBoxSOURCEForMATCH_Click

		/// <summary>
		/// ItemCheck is raised before the row's state changes, so GetItemChecked still returns the
		/// old state. unChecked being true therefore means the row is about to become checked, and
		/// its chart is added. For example, ticking All adds All, then ticks every other row, and
		/// each of those rows runs the else branch and adds its own chart.
		/// </summary>
		private void checkedListBoxInventories_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			string itemData = checkedListBoxInventories.Items[e.Index].ToString();
			bool unChecked = !checkedListBoxInventories.GetItemChecked(e.Index);
			int itemIndex;
			string testItemData;

			if (convertOptionsController != null)
			{
				if (itemData == allSelection_Inventory)
				{
					if (unChecked)
					{
						convertOptionsController.AddToInventoryChartIDs(itemData);
					}
					else
					{
						convertOptionsController.RemoveFromInventoryChartIDs(itemData);
					}

					// The "All" entry is skipped wherever sorting placed it. Each
					// SetItemChecked call raises ItemCheck again for that row, and the else branch
					// below adds or removes that row's chart with the controller.
					for (itemIndex = 0; itemIndex < checkedListBoxInventories.Items.Count; itemIndex++)
					{
						testItemData = checkedListBoxInventories.Items[itemIndex].ToString();
						if (testItemData != allSelection_Inventory)
						{
							checkedListBoxInventories.SetItemChecked(itemIndex, unChecked);
						}
					}
				} // end of if item = all selection item
				else
				{
					if (unChecked)
					{
						convertOptionsController.AddToInventoryChartIDs(itemData);
					}
					else
					{
						convertOptionsController.RemoveFromInventoryChartIDs(itemData);
					}
				}
			} // end of if controller is not null
		} // end of checkedListBoxInventories_ItemCheck

		/// <summary>
		/// Same layout rules as the Inventory box: in More the checkbox sits above a list that
		/// fills the box, and in Less only the two-line checkbox is placed, and
		/// ConvertOptions_Resize_Less moves it afterwards.
		/// </summary>
		public void groupBoxFavorites_Resize(object sender, System.EventArgs e)
		{
			//newColumnWidth
			int newColumnWidth = (this.ClientSize.Width - (margin * 4)) / 3;
			int buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
			int yLocationOfButtonAndCheckBox = ClientSize.Height-margin-buttonHeightFromBottom;
			int yStartLocationOfFormItems = margin;
			int lastControlVerticalBottom = 0;

			if (buttonMoreLess.Text == buttonText_Less)
			{
				// buttonMoreLess pointed up, so we are in the "More" state
				yStartLocationOfFormItems = newColumnWidth*2+margin*3;
				checkBoxUseMyFavorites.Location = new Point(margin, margin*2);
				checkBoxUseMyFavorites.Size = new Size(newColumnWidth - margin*2, checkBoxHeight);
				checkedListBoxFavorites.Location = new Point(margin, checkBoxUseMyFavorites.Top + checkBoxUseMyFavorites.Height);
				checkedListBoxFavorites.Size = new Size(groupBoxFavorites.Width - margin * 2, groupBoxFavorites.Height - checkedListBoxFavorites.Top - margin);

				lastControlVerticalBottom = checkedListBoxFavorites.Top + checkedListBoxFavorites.Height + margin;
			}
			else
			{
				// buttonMoreLess pointed down, so we are in the "Less" state
				newColumnWidth = (this.ClientSize.Width - (margin * 3)) / 2;
				buttonHeightFromBottom = margin+checkBoxHeight+margin+buttonHeight+margin;
				yStartLocationOfFormItems = margin+newColumnWidth+margin;
				checkBoxUseMyFavorites.Location = new Point(margin, margin);
				checkBoxUseMyFavorites.Size = new Size(newColumnWidth - margin*2, checkBoxHeight_2Line);

				lastControlVerticalBottom = checkBoxUseMyFavorites.Top + checkBoxUseMyFavorites.Height + margin;
			}

			if (groupBoxFavorites.Height < lastControlVerticalBottom)
			{
				groupBoxFavorites.Height = lastControlVerticalBottom;
			}
			this.Focus();
			this.BringToFront();
		} // end of groupBoxFavorites_Resize

		/// <summary>
		/// Also runs when code sets Checked. On a user click both this handler and the Click
		/// handler below run, and each repeats the same controller write and the same list update.
		/// </summary>
		private void checkBoxUseMyFavorites_CheckedChanged(object sender, System.EventArgs e)
		{
			bool checkBoxChecked = checkBoxUseMyFavorites.Checked;
			int selectedIndex;
			int zeroIndex;

			if (convertOptionsController != null)
			{
				convertOptionsController.UseMyFavoritesFirst = checkBoxUseMyFavorites.Checked;
			} // end of if controller is not null

			// Unchecking clears every favorites row, and each row's ItemCheck removes that chart
			// from the controller.
			if (!checkBoxChecked)
			{
				for (selectedIndex = 0; selectedIndex < checkedListBoxFavorites.Items.Count; selectedIndex++)
				{
					checkedListBoxFavorites.SetItemCheckState(selectedIndex, CheckState.Unchecked);
				}
			} // end of if use my favorites is not checked
			else
			{
				zeroIndex = 0;
				if (convertOptionsController != null)
				{
					zeroIndex = convertOptionsController.GetCheckedListBoxIndex(checkedListBoxFavorites, allSelection_Favorites);
				}
				// Ticking the All favorites row makes its ItemCheck handler tick all other rows.
				checkedListBoxFavorites.SetItemChecked(zeroIndex, true);
			} // end of if use my favorites is checked

			// The favorites list is usable only while Use My Favorites First is checked.
			checkedListBoxFavorites.Enabled = checkBoxChecked;
		} // end of checkBoxUseMyFavorites_CheckedChanged

		/// <summary>
		/// The same steps as the CheckedChanged handler above, bound to Click.
		/// </summary>
		private void checkBoxUseMyFavorites_Click(object sender, System.EventArgs e)
		{
			bool checkBoxChecked = checkBoxUseMyFavorites.Checked;
			int selectedIndex;
			int zeroIndex;

			if (convertOptionsController != null)
			{
				convertOptionsController.UseMyFavoritesFirst = checkBoxUseMyFavorites.Checked;
			} // end of if controller is not null

			if (!checkBoxChecked)
			{
				for (selectedIndex = 0; selectedIndex < checkedListBoxFavorites.Items.Count; selectedIndex++)
				{
					checkedListBoxFavorites.SetItemCheckState(selectedIndex, CheckState.Unchecked);
				}
			} // end of if use my favorites is not checked
			else
			{
				zeroIndex = 0;
				if (convertOptionsController != null)
				{
					zeroIndex = convertOptionsController.GetCheckedListBoxIndex(checkedListBoxFavorites, allSelection_Favorites);
				}
				checkedListBoxFavorites.SetItemChecked(zeroIndex, true);
			} // end of if use my favorites is checked

			checkedListBoxFavorites.Enabled = checkBoxChecked;
		} // end of checkBoxUseMyFavorites_Click

		/// <summary>
		/// Follows the same rule as the inventory list: GetItemChecked returns the state before the
		/// change, so unChecked means the row is being checked and its chart is added.
		/// </summary>
		private void checkedListBoxFavorites_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			string itemData = checkedListBoxFavorites.Items[e.Index].ToString();
			bool unChecked = !checkedListBoxFavorites.GetItemChecked(e.Index);
			int itemIndex;
			string testItemData;

			if (convertOptionsController != null)
			{
				if (itemData == allSelection_Favorites)
				{
					if (unChecked)
					{
						convertOptionsController.AddToFavoriteChartIDs(itemData);
					}
					else
					{
						convertOptionsController.RemoveFromFavoriteChartIDs(itemData);
					}

					// Skips the "All" entry wherever sorting placed it. Each call re-enters this handler
					// for that row, so every favorite chart is added to or removed from the
					// controller one by one.
					for (itemIndex = 0; itemIndex < checkedListBoxFavorites.Items.Count; itemIndex++)
					{
						testItemData = checkedListBoxFavorites.Items[itemIndex].ToString();
						if (testItemData != allSelection_Favorites)
						{
							checkedListBoxFavorites.SetItemChecked(itemIndex, unChecked);
						}
					}
				} // end of if item = all selection item
				else
				{
					if (unChecked)
					{
						convertOptionsController.AddToFavoriteChartIDs(itemData);
					}
					else
					{
						convertOptionsController.RemoveFromFavoriteChartIDs(itemData);
					}
				}
			} // end of if controller is not null
		} // end of checkedListBoxFavorites_ItemCheck

		/// <summary>
		/// Any text other than "&amp;More&gt;&gt;" goes to the Less branch, including the empty
		/// text the designer leaves on the button. Load calls this as well, to build the first
		/// layout.
		/// </summary>
		private void buttonMoreLess_Click(object sender, System.EventArgs e)
		{
			if (buttonMoreLess.Text == buttonText_More)
			{
				// from less (down) to more (up)
				this.buttonMoreLess_Click_More(sender,e);
			}
			else
			{
				// from more (up) to less (down)
				this.buttonMoreLess_Click_Less(sender, e);
			}
			this.Focus();
			this.BringToFront();
		}

		/// <summary>
		/// Shows every control, renumbers the tab order within each container from 0 to 22,
		/// switches the button text to Less, and restores the remembered More size.
		/// </summary>
		private void buttonMoreLess_Click_More(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.Advanced = true;
			}

			// reset visibility
			// groupBoxThreadBrands
			groupBoxThreadBrands.Visible = true;
			labelBrand.Visible = true;
			comboBoxBrand.Visible = true;
			comboBoxBrand.TabIndex = 0;
			labelBrandType.Visible = true;
			comboBoxBrandType.Visible = true;
			comboBoxBrandType.TabIndex = 1;
			labelBrandWeight.Visible = true;
			comboBoxBrandWeight.Visible = true;
			comboBoxBrandWeight.TabIndex = 2;
			labelBrandSpoolSize.Visible = true;
			comboBoxBrandSpoolSize.Visible = true;
			comboBoxBrandSpoolSize.TabIndex = 3;
			buttonResetToDefaults.Visible = true;
			buttonResetToDefaults.TabIndex = 4;

			// groupBoxThreads
			groupBoxThreads.Visible = true;
			labelColorFamily.Visible = true;
			comboBoxColorFamily.Visible = true;
			comboBoxColorFamily.TabIndex = 5;
			checkBoxMatchEachColorFamily.Visible = true;
			checkBoxMatchEachColorFamily.TabIndex = 6;
			checkBoxIncludeVariegatedThreads.Visible = true;
			checkBoxIncludeVariegatedThreads.TabIndex = 7;

			//groupBoxSelect
			groupBoxSelect.Visible = true;
			radioButtonSelectAll.Visible = true;
			radioButtonSelectAll.TabIndex = 8;
			radioButtonSelectedItemsOnly.Visible = true;
			radioButtonSelectedItemsOnly.TabIndex = 9;

			//groupBoxInventory
			groupBoxInventory.Visible = true;
			checkBoxInventoryOnly.Visible = true;
			checkBoxInventoryOnly.TabIndex = 10;
			checkBoxSOURCEforMATCH.Visible = true;
			checkBoxSOURCEforMATCH.TabIndex = 11;
			checkedListBoxInventories.Visible = true;
			checkedListBoxInventories.TabIndex = 12;

			// groupBoxMatching
			groupBoxMatching.Visible = true;
			labelPercentageMatch.Visible = true;
			numericUpDownPercentageMatch.Visible = true;
			numericUpDownPercentageMatch.TabIndex = 13;
			checkBoxLimitMatches.Visible = true;
			numericUpDownMaxMatches.TabIndex = 14;
			labelMaxMatches.Visible = true;
			numericUpDownMaxMatches.Visible = true;
			numericUpDownMaxMatches.TabIndex = 15;

			//groupBoxFavorites
			groupBoxFavorites.Visible = true;
			checkBoxUseMyFavorites.Visible = true;
			checkBoxUseMyFavorites.TabIndex = 16;
			checkedListBoxFavorites.Visible = true;
			checkedListBoxFavorites.TabIndex = 17;

			//groupBoxBottom
			checkBoxRememberMySettings.Visible = true;
			checkBoxRememberMySettings.TabIndex = 18;
			buttonMoreLess.Visible = true;
			buttonMoreLess.TabIndex = 19;
			buttonSaveSettings.Visible = true;
			buttonSaveSettings.TabIndex = 20;
			buttonOK.Visible = true;
			buttonOK.TabIndex = 21;
			buttonCancel.Visible = true;
			buttonCancel.TabIndex = 22;

			// Must come before the ClientSize change below. The Resize it raises reads this text
			// to choose the three-column layout.
			buttonMoreLess.Text = buttonText_Less;

			// Applies the remembered size as ClientSize. This raises Resize, and
			// ConvertOptions_Resize then positions all controls for the More state.
			ClientSize = new Size(moreFormWidth, moreFormHeight);
			this.Focus();
			this.BringToFront();
		}

		/// <summary>
		/// Keeps the Select group, the Show Only Inventory and Use My Favorites First checkboxes,
		/// the Brand combo, Reset, Remember, More, OK and Cancel visible. Everything else is
		/// hidden, with the hidden values left untouched in the controller.
		/// </summary>
		private void buttonMoreLess_Click_Less(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.Advanced = false;
			}

			// set visibility
			//groupBoxThreadBrands
			groupBoxThreadBrands.Visible = true;
			groupBoxThreadBrands.TabIndex = 7;
			labelBrand.Visible = true;
			labelBrand.TabIndex = 8;
			comboBoxBrand.Visible = true;
			comboBoxBrand.TabIndex = 9;

			labelBrandType.Visible = false;
			comboBoxBrandType.Visible = false;
			comboBoxBrandType.TabIndex = 1;
			labelBrandWeight.Visible = false;
			comboBoxBrandWeight.Visible = false;
			comboBoxBrandWeight.TabIndex = 2;
			labelBrandSpoolSize.Visible = false;
			comboBoxBrandSpoolSize.Visible = false;
			comboBoxBrandSpoolSize.TabIndex = 3;

			buttonResetToDefaults.Visible = true;
			buttonResetToDefaults.TabIndex = 4;

			//groupBoxThreads
			groupBoxThreads.Visible = false;
			labelColorFamily.Visible = false;
			comboBoxColorFamily.Visible = false;
			comboBoxColorFamily.TabIndex = 5;
			checkBoxMatchEachColorFamily.Visible = false;
			checkBoxMatchEachColorFamily.TabIndex = 6;
			checkBoxIncludeVariegatedThreads.Visible = false;
			checkBoxIncludeVariegatedThreads.TabIndex = 7;

			//groupBoxSelect
			groupBoxSelect.Visible = true;
			groupBoxSelect.TabIndex = 0;
			radioButtonSelectAll.Visible = true;
			radioButtonSelectAll.TabIndex = 1;
			radioButtonSelectedItemsOnly.Visible = true;
			radioButtonSelectedItemsOnly.TabIndex = 2;

			// Only this method changes groupBoxSelect.Enabled. buttonMoreLess_Click_More leaves it
			// alone, so the Select group stays disabled after switching to More in matches-chart
			// mode.
			if (fromShowMatchesChart)
			{
				this.groupBoxSelect.Enabled = false;
			}
			else
			{
				this.groupBoxSelect.Enabled = true;
			}

			// groupBoxInventory
			groupBoxInventory.Visible = true;
			groupBoxInventory.TabIndex = 3;
			checkBoxInventoryOnly.Visible = true;
			checkBoxInventoryOnly.TabIndex = 4;
			checkBoxSOURCEforMATCH.Visible = false;
			checkBoxSOURCEforMATCH.TabIndex = 11;
			checkedListBoxInventories.Visible = false;
			checkedListBoxInventories.TabIndex = 12;

			//groupBoxMatching
			groupBoxMatching.Visible = false;
			labelPercentageMatch.Visible = false;
			numericUpDownPercentageMatch.Visible = false;
			numericUpDownPercentageMatch.TabIndex = 13;
			checkBoxLimitMatches.Visible = false;
			numericUpDownMaxMatches.TabIndex = 14;
			labelMaxMatches.Visible = false;
			numericUpDownMaxMatches.Visible = false;
			numericUpDownMaxMatches.TabIndex = 15;

			// groupBoxFavorites
			groupBoxFavorites.Visible = true;
			groupBoxFavorites.TabIndex = 5;
			checkBoxUseMyFavorites.Visible = true;
			checkBoxUseMyFavorites.TabIndex = 6;
			checkedListBoxFavorites.Visible = false;
			checkedListBoxFavorites.TabIndex = 17;

			// groupBoxBottom
			checkBoxRememberMySettings.Visible = true;
			checkBoxRememberMySettings.TabIndex = 10;
			buttonMoreLess.Visible = true;
			buttonMoreLess.TabIndex = 11;
			buttonSaveSettings.Visible = false;
			buttonMoreLess.TabIndex = 11;
			buttonOK.Visible = true;
			buttonOK.TabIndex = 12;
			buttonCancel.Visible = true;
			buttonCancel.TabIndex = 13;

			// Set before the ClientSize change so the resulting Resize picks the two-column
			// layout.
			buttonMoreLess.Text = buttonText_More;

			// Applies the remembered Less size as ClientSize. The Resize this raises runs
			// ConvertOptions_Resize_Less.
			ClientSize = new Size(lessFormWidth, lessFormHeight);
			this.Focus();
			this.BringToFront();
		}

		/// <summary>
		/// Disables the form behind a wait cursor, saves the settings, and hides the dialog. It
		/// then either refreshes the owner (matches-chart mode) or runs the conversion on the grid.
		/// Finally it re-enables the form, sets DialogResult to OK, and closes, which triggers
		/// another save in FormClosing.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool success_Convert = false;

			// disable form fields
			enableFormFields(false);

			if (convertOptionsController != null)
			{
				convertOptionsController.Save();
			}

			this.Visible = false;
			if (currentChartsDatagridView != null)
			{
				// Repaints the grid's MDI parent after this dialog is hidden and before the
				// conversion starts.
				if (currentChartsDatagridView.mdiParent != null)
				{
					currentChartsDatagridView.mdiParent.Refresh();
				}
			}
			// Created in both modes, but its Convert method is called only outside matches-chart
			// mode.
			MatchManager match = new MatchManager(currentChartsDatagridView);

			if (fromShowMatchesChart)
			{
				this.Owner.Refresh();
			}
			else
			{
				success_Convert = match.Convert(currentChartsDatagridView);
			}
			match = null;

			// enable form fields
			enableFormFields(true);

			DialogResult = DialogResult.OK;		
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel makes FormClosing skip Save, so changes made in the dialog are not written.
			// The designer also sets DialogResult on the button and makes it the form's
			// CancelButton.
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// An explicit save that leaves the dialog open. The form is disabled during the save, as
		/// it is during OK.
		/// </summary>
		private void buttonSaveSettings_Click(object sender, System.EventArgs e)
		{
			// disable form fields
			enableFormFields(false);

			// save settings
			if (convertOptionsController != null)
			{
				convertOptionsController.Save();
			}

			// enable form fields
			enableFormFields(true);
		}

		/// <summary>
		/// Bound to Click, so only user clicks run it. It also enables Save Settings only while
		/// Remember My Settings is checked.
		/// </summary>
		private void checkBoxRememberMySettings_Click(object sender, System.EventArgs e)
		{
			if (convertOptionsController != null)
			{
				convertOptionsController.RememberSettings = checkBoxRememberMySettings.Checked;
			}

			if (checkBoxRememberMySettings.Checked)
			{
				this.buttonSaveSettings.Enabled = true;
			}
			else
			{
				this.buttonSaveSettings.Enabled = false;
			}
		}
		#endregion

		/// <summary>
		/// Disabling the form blocks input to all its controls during Save and Convert; the wait
		/// cursor shows that work is in progress.
		/// </summary>
		private void enableFormFields(bool enable)
		{
			if (enable)
			{
				this.Cursor = Cursors.Default;
			}
			else
			{
				this.Cursor = Cursors.WaitCursor;
			}
			this.Enabled = enable;
		}
		#region Set Form Location
		/// <summary>
		/// Without a parent the form goes to (50, 50). With one, it is placed at half the
		/// difference of the two client sizes. A 1024 by 768 parent and a 744 by 352 dialog give
		/// (140, 208).
		/// </summary>
		public void SetLocation()
		{
			if (this.mdiParent == null)
			{
				this.Location = new Point(50, 50);
			}
			else
			{
				int left = (this.mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
				int top = (this.mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;

				this.Location = new Point(left, top);
			}
		}
		#endregion
	} // end of class
} // end of namespace
