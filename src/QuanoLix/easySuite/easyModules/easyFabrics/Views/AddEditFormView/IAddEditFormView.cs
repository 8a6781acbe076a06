namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Data;
	
	using QuanoLix.easySuite.Controllers.Logger;//ErrorLogger
	using QuanoLix.easySuite.Controllers.CommonFunctions;//CommonFormFunctions
	using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditFormController;//IAddEditFormController
	using QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView;//PictureForm
	using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;//KeywordAddEditItemView
	using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;//CategoryItemAddEditItemView
	using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;//Ratings
	using QuanoLix.easySuite.easyModules;//QuanoLix.easySuite.easyModules.easyModule

	/// <summary>
	/// VSPUserComment
	/// <Summary>
	/// Summary description for IAddEditFormView.
	/// </Summary>
	public class IAddEditFormView : System.Windows.Forms.Panel
	{
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Used to determine current chart type.
		/// </Summary>
		/// </summary>
		public enum ChartTypes
		{
			/// <summary>
			/// Fabric
			/// </summary>
			Fabric = 22,

			/// <summary>
			/// Fabrics
			/// </summary>
			Fabrics = 23,

			/// <summary>
			/// CategoryItems
			/// </summary>
			CategoryItems = 9,

			/// <summary>
			/// Columns
			/// </summary>
			Columns = 10,

			/// <summary>
			/// AvailableFabrics
			/// </summary>
			AvailableFabrics = 24,

			/// <summary>
			/// Ratings
			/// </summary>
			Ratings = 17,

			/// <summary>
			/// Keywords
			/// </summary>
			Keywords = 18,

			/// <summary>
			/// CategoryItemFabricsChart
			/// </summary>
			CategoryItemFabricsChart = 25,

			/// <summary>
			/// KeywordFabricsChart
			/// </summary>
			KeywordFabricsChart = 26,

			/// <summary>
			/// Manufacturers
			/// </summary>
			Manufacturers = 3,

			/// <summary>
			/// Lines
			/// </summary>
			Lines = 27,

			/// <summary>
			/// MyInventoryFabric
			/// </summary>
			MyInventoryFabric = 28,

			/// <summary>
			/// MyWishListFabric
			/// </summary>
			MyWishListFabric = 29,
		}
		//VSPUserComment
		//<Form fields>
		/// <summary>
		/// VSPUserComment
		/// <summary>
		/// modulename variable for far.
		/// </summary>
		/// </summary>
		private const string MODULENAME = "IAddEditFormView.cs";//FAR

		public IAddEditFormController addEditFormController;

		/// <summary>
		/// tableName holds the current table name.
		/// </summary>
		private string tableName;

		public string TableName//VSPUserComment
		{
			get
			{
				return this.tableName;
			}
			set
			{
				this.tableName = value;
			}
		}//VSPUserComment

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Used to determine if this view adds or edits an item.
		/// </Summary>
		/// </summary>
		public enum Mode:int
		{
			/// <summary>
			/// Add
			/// </summary>
			Add = 0,

			/// <summary>
			/// Edit
			/// </summary>
			Edit = 1,
		}

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Used to track if any control on this form has been altered.
		/// </Summary>
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				this.isDirty = value;
			}
		}

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Used to determine current chart type.
		/// </Summary>
		/// </summary>
		public int CurrentChartTypeID
		{
			get
			{
				return this.currentChartTypeID;
			}
			set
			{
				this.currentChartTypeID = value;
			}
		}

		/// <summary>
		/// currentParentDisplayName holds the display name of the current parent.
		/// </summary>
		private string currentParentDisplayName;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// string for updating user interface to indicate any underlying display items are 
		/// related.
		/// </Summary>
		/// </summary>
		public string CurrentParentDisplayName
		{
			get
			{
				return this.currentParentDisplayName;
			}
			set
			{
				this.currentParentDisplayName = value;
			}
		}

		/// <summary>
		/// VSPUserComment
		/// <summary>
		/// ErrorLogger for logging errors.
		/// </Summary>
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// currentID for use when editing and another screen is shown.
		/// </Summary>
		/// </summary>
		public int currentID = 0;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// currentModuleID for use when editing and another screen is shown.
		/// </Summary>
		/// </summary>
		public int currentModuleID = 0;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// currentManufacturerID for use when editing and another screen is shown.
		/// </Summary>
		/// </summary>
		public int currentManufacturerID = 0;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// currentMeasurementID for use when editing and another screen is shown.
		/// </Summary>
		/// </summary>
		public int currentMeasurementID = 0;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Horizontal space between controls on an instantaitor.
		/// </Summary>
		/// </summary>
		public int margin = 8;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// space width between controls on an instantaitor.
		/// </Summary>
		/// </summary>
		public int widthMargin = 2;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Vertical space between controls on an instantaitor.
		/// </Summary>
		/// </summary>
		public int heightMargin = 8;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Vertical space between controls on an instantaitor.
		/// </Summary>
		/// </summary>
		public int labelOffset = 2;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Used for build reports / lines differently.
		/// </Summary>
		/// </summary>
		public int mode_Pro = 2;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Current chart type id
		/// </Summary>
		/// </summary>
		private int currentChartTypeID = 0;

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Tracks if any control on this form has been altered.
		/// </Summary>
		/// </summary>
		private bool isDirty = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// pageHeaderRowsCount is the number of page header rows when printing.
		/// </summary>
		public int pageHeaderRowsCount = 0;

		/// <summary>
		/// pageDataRowsCount is the number of page data rows when printing.
		/// </summary>
		public int pageDataRowsCount = 0;

		/// <summary>
		/// largeMultiplier for print sizing.
		/// </summary>
		public double largeMultiplier = 1.5;

		/// <summary>
		/// mediumLargeMultiplier for print sizing.
		/// </summary>
		public double mediumLargeMultiplier = 1.2;

		/// <summary>
		/// mediumMultiplier for print sizing.
		/// </summary>
		public double mediumMultiplier = 1.1;

		/// <summary>
		/// smallMultiplier for print sizing.
		/// </summary>
		public double smallMultiplier = 0.75;

		/// <summary>
		/// pageHeaderRows holds the page header rows when printing.
		/// </summary>
		public string[,] pageHeaderRows;

		/// <summary>
		/// pageDataLabelRows holds the page data labels when printing.
		/// </summary>
		public string[,] pageDataLabelRows;

		/// <summary>
		/// pageDataValueRows holds the page data values when printing.
		/// </summary>
		public string[,] pageDataValueRows;
		//VSPUserComment
		//<add control variables here>
		public Label labelNameRequired;
		public Label labelName;
		public TextBox textBoxName;
		public Label labelUrlRequired;
		public Label labelUrl;
		public TextBox textBoxUrl;
		public Button buttonVisit;
		public Label labelFileNameRequired;
		public Label labelFileName;
		public TextBox textBoxFileName;
		public Label labelFabricRequired;
		public Label labelFabric;
		public ComboBox comboBoxFabric;
		public Label labelAmount;
		public NumericUpDown numericUpDownAmount;
		public Label labelMeasurement;
		public ComboBox comboBoxMeasurement;
		public Label labelPreCut;
		public ComboBox comboBoxPreCut;
		public Label labelFabricRatingRequired;
		public Label labelFabricRating;
		public Label labelFabricManufacturer;
		public Label labelFabricLine;
		public Label labelFabricColorFamily;
		public Label labelFabricPreCut;
		public CheckedListBox checkedListBoxFabricCategoryItems;
		public Label labelFabricCategoryItemsRequired;
		public Label linkLabelFabricCategoryItems;
		public CheckedListBox checkedListBoxFabricKeywords;
		public Label linkLabelFabricKeywords;
		public ComboBoxExView comboBoxFabricRating;
		public ComboBox comboBoxFabricManufacturer;
		public ComboBox comboBoxFabricLine;
		public ComboBox comboBoxFabricColorFamily;
		public ComboBox comboBoxFabricPreCut;
		public Label labelDescription;
		public TextBox textBoxDescription;
		public Label labelRequiredText;
		public Label labelImageFileName;
		public Label labelEmbeddedImage;
		public TextBox firstTextBox;
		public TextBox textBoxLastUpdated;
		public Label labelLastUpdated;
		public Button buttonPicture;
		public CheckedListBox checkedListBoxLines;
		public CheckedListBox checkedListBoxFabrics;
		//</add control variables here>
		//</Form fields>
		//VSPUserComment
		//<System variables>
		/// <summary>
		/// currentMode will be the current form view mode add/edit on AddEditForm.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView.IAddEditFormView.Mode currentMode;
		/// <summary>
		/// setFocus ensures focus is set on the first control only once.
		/// </summary>
		public bool setFocus;
		//</System variables>
		//VSPUserComment
		//<SystemUserDAO variables>
		//InstantiatorSqlInstantiators.LoadDataTable methods instantiated variables:
		/// <summary>
		/// categoriesDataTable is a DataTable for holding Categories data does not need to be refreshed.
		/// </summary>
		public DataTable categoriesDataTable;
		/// <summary>
		/// categoryItemsDataTable is a DataTable for holding CategoryItems data does not need to be refreshed.
		/// </summary>
		public DataTable categoryItemsDataTable;
		//LoadSelectCommandHandlerSqlInstantiators.LoadDataTable methods instantiated variables:
		/// <summary>
		/// ratingsDataTable is a DataTable for holding Ratings data does not need to be refreshed.
		/// </summary>
		public DataTable ratingsDataTable;
		/// <summary>
		/// keywordsDataTable is a DataTable for holding Keywords data does not need to be refreshed.
		/// </summary>
		public DataTable keywordsDataTable;
		/// <summary>
		/// linesDataTable is a DataTable for holding Lines data does not need to be refreshed.
		/// </summary>
		public DataTable linesDataTable;
		/// <summary>
		/// fabricsDataTable is a DataTable for holding Fabrics data does not need to be refreshed.
		/// </summary>
		public DataTable fabricsDataTable;
		//</SystemUserDAO variables>
		//VSPUserComment
		//<IAddEditFormController variables>
		/// <summary>
		/// currentDataRow will determine current SystemUser DataRow.
		/// </summary>
		public DataRow currentDataRow;
		/// <summary>
		/// currentCategoryItemsDataRow will determine current current Fabrics CategoryItems DataRows.
		/// </summary>
		public DataRow[] currentCategoryItemsDataRows;
		/// <summary>
		/// currentKeywordsDataRow will determine current current Fabrics Keywords DataRows.
		/// </summary>
		public DataRow[] currentKeywordsDataRows;
		//</IAddEditFormController variables>
		//VSPUserComment
		//<Settings variables>
		//VSPUserComment
		//<Save variables>
		/// <summary>
		/// currentName will be a fabric's name.
		/// </summary>
		public string currentFabricName;
		/// <summary>
		/// currentURL will be a fabric's URL.
		/// </summary>
		public string currentFabricUrl;
		/// <summary>
		/// currentDescription will be a fabric's description.
		/// </summary>
		public string currentFabricDescription;
		/// <summary>
		/// currentRating will be a fabric's rating.
		/// </summary>
		public string currentFabricRating;
		/// <summary>
		/// currentCategoryItems will be the categoryitems a fabric has been assigned to.
		/// </summary>
		public int[] currentFabricCategoryItems;
		/// <summary>
		/// currentKeywords will be the keywords a fabric has been assigned to.
		/// </summary>
		public int currentFabricKeywords;
		//</Save variables>
		//VSPUserComment
		//<Creation variables>
		/// <summary>
		/// currentCategoryItemID for use when creating categoryitem from fabric.
		/// </summary>
		public int currentCategoryItemID;
		/// <summary>
		/// mdiParent is the parent which will determine where this view will be added.
		/// </summary>
		public Form mdiParent;
		/// <summary>
		/// currentModule will be the module to process data interaction.
		/// </summary>
		public easyModule currentModule;
		/// <summary>
		/// pictureForm will be the PictureForm view.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView.PictureForm pictureForm;
		/// <summary>
		/// keywordAddEditItemView will be the keyword view.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView.KeywordAddEditItemView keywordAddEditItemView;
		/// <summary>
		/// categoryItemAddEditItemView will be the categoryitem view.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView.CategoryItemAddEditItemView categoryItemAddEditItemView;
		//</Creation variables>
		//</Settings variables>

		/// <summary>
		/// VSPUserComment
		/// <summary>
		/// Constructor.
		/// </summary>
		/// </summary>
		public IAddEditFormView()
		{
			//VSPUserComment
			//<Init IAddEditFormController controller>
			this.addEditFormController = new IAddEditFormController();
			//</Init IAddEditFormController controller>
		}//public IAddEditFormView() end

		//VSPUserComment
		//overloaded constructor
		/// <summary>
		/// VSPUserComment
		/// <summary>
		/// Constructor.
		/// </summary>
		/// </summary>
		public IAddEditFormView(QuanoLix.easySuite.easyModules.easyModule currentmodule)
		{
			//VSPUserComment
			//<Init IAddEditFormController controller>
			this.addEditFormController = new IAddEditFormController(currentmodule);
			//</Init IAddEditFormController controller>
			this.currentModule = currentmodule;
			// A null module is accepted, and currentModuleID then stays 0.
			if(currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
		}//public IAddEditFormView() end

		//<Clean up any resources being used>
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Clean up any resources being used.
		/// </Summary>
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
				// Only the shared lookup tables are dropped when the panel is disposed. The other
				// cached tables are left as they are.
				this.categoriesDataTable = null;
				this.categoryItemsDataTable = null;
			}
			// The base Panel must always be disposed, whether or not disposing is true, so its
			// window handle is released.
			base.Dispose( disposing );
		}
		//</Clean up any resources being used>

		//<Windows Form Designer generated code>
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </Summary>
		/// </summary>
		public virtual void InitializeComponent()
		{
			//VSPUserComment
			//<Object Instantiate>
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView.IAddEditFormView));
			//</Object Instantiate>
			this.SuspendLayout();
			//VSPUserComment
			//<Lay Out UI Elements>
			//labelNameRequired
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;
			//labelName
			this.labelName = new System.Windows.Forms.Label();
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			//textBoxName
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;
			//register event
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			//labelUrlRequired
			this.labelUrlRequired = new System.Windows.Forms.Label();
			this.labelUrlRequired.Location = new System.Drawing.Point(2, 38);
			this.labelUrlRequired.Name = "labelUrlRequired";
			this.labelUrlRequired.Size = new System.Drawing.Size(6, 17);
			this.labelUrlRequired.TabIndex = 0;
			this.labelUrlRequired.Text = "*";
			this.labelUrlRequired.ForeColor = System.Drawing.Color.Red;
			this.labelUrlRequired.Visible = true;
			//labelUrl
			this.labelUrl = new System.Windows.Forms.Label();
			this.labelUrl.Location = new System.Drawing.Point(8, 38);
			this.labelUrl.Name = "labelUrl";
			this.labelUrl.Size = new System.Drawing.Size(80, 17);
			this.labelUrl.TabIndex = 2;
			this.labelUrl.Text = "Url:";
			this.labelUrl.Visible = true;
			//textBoxUrl
			this.textBoxUrl = new System.Windows.Forms.TextBox();
			this.textBoxUrl.Location = new System.Drawing.Point(88, 36);
			this.textBoxUrl.Name = "textBoxUrl";
			this.textBoxUrl.Size = new System.Drawing.Size(240, 20);
			this.textBoxUrl.TabIndex = 3;
			this.textBoxUrl.Text = "";
			this.textBoxUrl.Visible = true;
			//register event
			this.textBoxUrl.TextChanged += new System.EventHandler(this.textBoxUrl_TextChanged);
			//buttonVisit
			this.buttonVisit = new System.Windows.Forms.Button();
			this.buttonVisit.Location = new System.Drawing.Point(328, 36);
			this.buttonVisit.Name = "buttonVisit";
			this.buttonVisit.Size = new System.Drawing.Size(75, 23);
			this.buttonVisit.TabIndex = 43;
			this.buttonVisit.Text = "&Visit";
			this.buttonVisit.Visible = true;
			//register event
			this.buttonVisit.Click += new System.EventHandler(this.buttonVisit_Click);
			//labelFabricCategoryItemsRequired
			this.labelFabricCategoryItemsRequired = new System.Windows.Forms.Label();
			this.labelFabricCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
			this.labelFabricCategoryItemsRequired.Name = "labelFabricCategoryItemsRequired";
			this.labelFabricCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
			this.labelFabricCategoryItemsRequired.TabIndex = 0;
			this.labelFabricCategoryItemsRequired.Text = "*";
			this.labelFabricCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
			this.labelFabricCategoryItemsRequired.Visible = true;
			//linkLabelFabricCategoryItems
			this.linkLabelFabricCategoryItems = new System.Windows.Forms.LinkLabel();
			this.linkLabelFabricCategoryItems.Location = new System.Drawing.Point(8, 64);
			this.linkLabelFabricCategoryItems.Name = "linkLabelFabricCategoryItems";
			this.linkLabelFabricCategoryItems.Size = new System.Drawing.Size(80, 17);
			this.linkLabelFabricCategoryItems.TabIndex = 8;
			this.linkLabelFabricCategoryItems.Text = "Categories:";
			this.linkLabelFabricCategoryItems.Visible = true;
			//register event
			this.linkLabelFabricCategoryItems.Click += new System.EventHandler(this.linkLabelFabricCategoryItems_Click);
			//checkedListBoxFabricCategoryItems
			this.checkedListBoxFabricCategoryItems = new System.Windows.Forms.CheckedListBox();
			this.checkedListBoxFabricCategoryItems.Location = new System.Drawing.Point(88, 64);
			this.checkedListBoxFabricCategoryItems.Name = "checkedListBoxFabricCategoryItems";
			this.checkedListBoxFabricCategoryItems.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxFabricCategoryItems.TabIndex = 9;
			this.checkedListBoxFabricCategoryItems.Text = "";
			this.checkedListBoxFabricCategoryItems.CheckOnClick = true;
			this.checkedListBoxFabricCategoryItems.Visible = true;
			//register event
			this.checkedListBoxFabricCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxFabricCategoryItems_MouseUp);
			this.checkedListBoxFabricCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFabricCategoryItems_ItemCheck);
			//linkLabelFabricKeywords
			this.linkLabelFabricKeywords = new System.Windows.Forms.LinkLabel();
			this.linkLabelFabricKeywords.Location = new System.Drawing.Point(8, 64);
			this.linkLabelFabricKeywords.Name = "linkLabelFabricKeywords";
			this.linkLabelFabricKeywords.Size = new System.Drawing.Size(80, 17);
			this.linkLabelFabricKeywords.TabIndex = 8;
			this.linkLabelFabricKeywords.Text = "Keywords:";
			this.linkLabelFabricKeywords.Visible = true;
			//register event
			this.linkLabelFabricKeywords.Click += new System.EventHandler(this.linkLabelFabricKeywords_Click);
			//checkedListBoxFabricKeywords
			this.checkedListBoxFabricKeywords = new System.Windows.Forms.CheckedListBox();
			this.checkedListBoxFabricKeywords.Location = new System.Drawing.Point(88, 62);
			this.checkedListBoxFabricKeywords.Name = "checkedListBoxFabricKeywords";
			this.checkedListBoxFabricKeywords.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxFabricKeywords.TabIndex = 9;
			this.checkedListBoxFabricKeywords.Text = "";
			this.checkedListBoxFabricKeywords.CheckOnClick = true;
			this.checkedListBoxFabricKeywords.Visible = true;
			//register event
			this.checkedListBoxFabricKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxFabricKeywords_MouseUp);
			this.checkedListBoxFabricKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFabricKeywords_ItemCheck);
			//labelFabricRating
			this.labelFabricRating = new System.Windows.Forms.Label();
			this.labelFabricRating.Location = new System.Drawing.Point(8, 278);
			this.labelFabricRating.Name = "labelFabricRating";
			this.labelFabricRating.Size = new System.Drawing.Size(80, 17);
			this.labelFabricRating.TabIndex = 6;
			this.labelFabricRating.Text = "Rating:";
			this.labelFabricRating.Visible = true;
			//labelFabricManufacturer
			this.labelFabricManufacturer = new System.Windows.Forms.Label();
			this.labelFabricManufacturer.Location = new System.Drawing.Point(8, 278);
			this.labelFabricManufacturer.Name = "labelFabricManufacturer";
			this.labelFabricManufacturer.Size = new System.Drawing.Size(80, 17);
			this.labelFabricManufacturer.TabIndex = 6;
			this.labelFabricManufacturer.Text = "Manufacturer:";
			this.labelFabricManufacturer.Visible = true;
			//labelFabricLine
			this.labelFabricLine = new System.Windows.Forms.Label();
			this.labelFabricLine.Location = new System.Drawing.Point(8, 278);
			this.labelFabricLine.Name = "labelFabricLine";
			this.labelFabricLine.Size = new System.Drawing.Size(80, 17);
			this.labelFabricLine.TabIndex = 6;
			this.labelFabricLine.Text = "Line:";
			this.labelFabricLine.Visible = true;
			//labelFabricColorFamily
			this.labelFabricColorFamily = new System.Windows.Forms.Label();
			this.labelFabricColorFamily.Location = new System.Drawing.Point(8, 278);
			this.labelFabricColorFamily.Name = "labelFabricColorFamily";
			this.labelFabricColorFamily.Size = new System.Drawing.Size(80, 17);
			this.labelFabricColorFamily.TabIndex = 6;
			this.labelFabricColorFamily.Text = "ColorFamily:";
			this.labelFabricColorFamily.Visible = true;
			//labelFabricPreCut
			this.labelFabricPreCut = new System.Windows.Forms.Label();
			this.labelFabricPreCut.Location = new System.Drawing.Point(8, 278);
			this.labelFabricPreCut.Name = "labelFabricPreCut";
			this.labelFabricPreCut.Size = new System.Drawing.Size(80, 17);
			this.labelFabricPreCut.TabIndex = 6;
			this.labelFabricPreCut.Text = "PreCut:";
			this.labelFabricPreCut.Visible = true;
			//comboBoxFabricRating
			this.comboBoxFabricRating = new ComboBoxExView();
			this.comboBoxFabricRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFabricRating.ItemHeight = 13;
			this.comboBoxFabricRating.Location = new System.Drawing.Point(88, 276);
			this.comboBoxFabricRating.Name = "comboBoxFabricRating";
			this.comboBoxFabricRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxFabricRating.TabIndex = 7;
			this.comboBoxFabricRating.Text = "";
			this.comboBoxFabricRating.Visible = true;
			//register event
			this.comboBoxFabricRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricRating_SelectedIndexChanged);
			//comboBoxFabricManufacturer
			this.comboBoxFabricManufacturer = new System.Windows.Forms.ComboBox();
			this.comboBoxFabricManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFabricManufacturer.ItemHeight = 13;
			this.comboBoxFabricManufacturer.Location = new System.Drawing.Point(88, 276);
			this.comboBoxFabricManufacturer.Name = "comboBoxFabricManufacturer";
			this.comboBoxFabricManufacturer.Size = new System.Drawing.Size(240, 21);
			this.comboBoxFabricManufacturer.TabIndex = 7;
			this.comboBoxFabricManufacturer.Text = "";
			this.comboBoxFabricManufacturer.Visible = true;
			//register event
			this.comboBoxFabricManufacturer.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricManufacturer_SelectedIndexChanged);
			//comboBoxFabricLine
			this.comboBoxFabricLine = new System.Windows.Forms.ComboBox();
			this.comboBoxFabricLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFabricLine.ItemHeight = 13;
			this.comboBoxFabricLine.Location = new System.Drawing.Point(88, 276);
			this.comboBoxFabricLine.Name = "comboBoxFabricLine";
			this.comboBoxFabricLine.Size = new System.Drawing.Size(240, 21);
			this.comboBoxFabricLine.TabIndex = 7;
			this.comboBoxFabricLine.Text = "";
			this.comboBoxFabricLine.Visible = true;
			//register event
			this.comboBoxFabricLine.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricLine_SelectedIndexChanged);
			//comboBoxFabricColorFamily
			this.comboBoxFabricColorFamily = new System.Windows.Forms.ComboBox();
			this.comboBoxFabricColorFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFabricColorFamily.ItemHeight = 13;
			this.comboBoxFabricColorFamily.Location = new System.Drawing.Point(88, 276);
			this.comboBoxFabricColorFamily.Name = "comboBoxFabricColorFamily";
			this.comboBoxFabricColorFamily.Size = new System.Drawing.Size(240, 21);
			this.comboBoxFabricColorFamily.TabIndex = 7;
			this.comboBoxFabricColorFamily.Text = "";
			this.comboBoxFabricColorFamily.Visible = true;
			//register event
			this.comboBoxFabricColorFamily.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricColorFamily_SelectedIndexChanged);
			//comboBoxFabricPreCut
			this.comboBoxFabricPreCut = new System.Windows.Forms.ComboBox();
			this.comboBoxFabricPreCut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFabricPreCut.ItemHeight = 13;
			this.comboBoxFabricPreCut.Location = new System.Drawing.Point(88, 276);
			this.comboBoxFabricPreCut.Name = "comboBoxFabricPreCut";
			this.comboBoxFabricPreCut.Size = new System.Drawing.Size(240, 21);
			this.comboBoxFabricPreCut.TabIndex = 7;
			this.comboBoxFabricPreCut.Text = "";
			this.comboBoxFabricPreCut.Visible = true;
			//register event
			this.comboBoxFabricPreCut.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricPreCut_SelectedIndexChanged);
			//labelDescription
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelDescription.Location = new System.Drawing.Point(8, 311);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 12;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			//textBoxDescription
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
			this.textBoxDescription.TabIndex = 13;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			//register event
			this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
			//labelLastUpdated
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 41;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = true;
			//textBoxLastUpdated
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 42;
			this.textBoxLastUpdated.Visible = true;
			this.textBoxLastUpdated.Enabled = false;
			//labelImageFileName
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 2;
			this.labelImageFileName.Visible = false;
			//labelEmbeddedImage
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 2;
			this.labelEmbeddedImage.Visible = false;
			//labelRequiredText
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			//buttonPicture
			this.buttonPicture = new System.Windows.Forms.Button();
			this.buttonPicture.Location = new System.Drawing.Point(8, 576);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.Size = new System.Drawing.Size(75, 23);
			this.buttonPicture.TabIndex = 43;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Visible = false;
			//register event
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			//</Lay Out UI Elements>
			//VSPUserComment
			//<Add Controls to form>
			//form IAddEditFormView.AddEditFormView: add controls to form.
			//first control specified for TabIndex set.
			this.ClientSize = new System.Drawing.Size(336, 605);
			this.Controls.Add(this.buttonPicture);
			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.textBoxDescription);
			//VSPUserComment
			//add Name TextBox early for tab sequence setting.
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.textBoxUrl);
			this.Controls.Add(this.buttonVisit);
			//add remaining controls to form.
			this.Controls.Add(this.linkLabelFabricKeywords);
			this.Controls.Add(this.labelLastUpdated);
			this.Controls.Add(this.checkedListBoxFabricKeywords);
			this.Controls.Add(this.comboBoxFabricRating);
			this.Controls.Add(this.comboBoxFabricManufacturer);
			this.Controls.Add(this.comboBoxFabricLine);
			this.Controls.Add(this.comboBoxFabricColorFamily);
			this.Controls.Add(this.comboBoxFabricPreCut);
			this.Controls.Add(this.checkedListBoxFabricCategoryItems);
			this.Controls.Add(this.linkLabelFabricCategoryItems);
			this.Controls.Add(this.labelFabricRating);
			this.Controls.Add(this.labelFabricManufacturer);
			this.Controls.Add(this.labelFabricLine);
			this.Controls.Add(this.labelFabricColorFamily);
			this.Controls.Add(this.labelFabricPreCut);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelUrl);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelUrlRequired);
			this.Controls.Add(this.labelFabricCategoryItemsRequired);
			this.Controls.Add(this.labelRequiredText);
			//</Add Controls to form>
			//VSPUserComment
			//<AddEditForm Settings>
			//frmAddEditForm.IAddEditFormView.AddEditFormView:
			this.Name = "IAddEditFormView";
			this.Text = "Add/Edit Information";
			//Events
			this.Resize += new System.EventHandler(this.AddEditFormView_Resize);
			//</AddEditForm Settings>
			//VSPUserComment
			//<AddEditForm Settings>
			//childForm.IAddEditFormView.AddEditFormView:
			//VSPUserComment
			//Turn on Auto sizing.
			this.AutoScroll = true;
			this.VerticalScroll.Enabled = true;
			this.VerticalScroll.Visible = true;
			//VSPUserComment
			//allow form to automatically adjust to its controls.
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			//</AddEditForm Settings>
			this.ResumeLayout(false);
			this.PerformLayout();
		}//private void InitializeComponent() end
		//</Windows Form Designer generated code>

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// function to add view when it becomes active.
		/// </Summary>
		/// </summary>
		public virtual void AddEditFormView_Load(object sender, System.EventArgs e)
		{
			//VSPUserComment
			//function code.
			try
			{
				// Text is set to "Add " or "Edit " here but is overwritten a few lines later.
				if(this.currentMode == IAddEditFormView.Mode.Add)
				{
					Text = "Add ";
				}
				else
				{
					Text = "Edit ";
				}
				//VSPUserComment
				//Set form's title bar text.
				this.Text = "Add/Edit Item";
				//VSPUserComment
				//place view in upper left hand corner of parent view.
				SetLocation();
				// firstTextBox has to be assigned before SetFirstFocus is called, or no focus is
				// given.
				firstTextBox = this.textBoxName;
				//VSPUserComment
				//resize according to parent.
				AddEditFormView_Resize(sender,e);
				//VSPUserComment
				//set focus to first control.
				SetFirstFocus();
				//VSPUserComment
				//set to not changed.
				IsDirty = false;
				//VSPUserComment
				//Enable menu items.
				EnableMenuItems();
				if(addEditFormController != null)
				{
					addEditFormController.EnableMenuItems();
				}
			}
			catch(System.Exception se)
			{
				errorLogger.LogError(MODULENAME,"AddEditFormView_Load()",se.Message,se.StackTrace,se);
			}
		}//public virtual void AddEditFormView_Load() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// function to fire when this window is given focus.
		/// </Summary>
		/// </summary>
		public virtual void AddEditFormView_Activated(object sender, System.EventArgs e)
		{
			//VSPUserComment
			//Enable menu items.
			EnableMenuItems();
			if(addEditFormController != null)
			{
				addEditFormController.EnableMenuItems();
			}
		}//public virtual void AddEditFormView_Activated() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// function to work on resize view.
		/// </Summary>
		/// </summary>
		public virtual void AddEditFormView_Resize(object sender, System.EventArgs e)
		{
		}//public virtual void AddEditFormView_Resize() end

		//VSPUserComment
		//<AddEditForm controls events>
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// function to save and move to next item .
		/// </Summary>
		/// </summary>
		public virtual void buttonOK_Click(object sender, System.EventArgs e)
		{
			//VSPUserComment
			//function code.
			bool saveSuccessful = validateForm();
		}//public virtual void buttonOK_Click() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// function to save and close add view for SystemUser .
		/// </Summary>
		/// </summary>
		public virtual void buttonCancel_Click(object sender, System.EventArgs e)
		{
		}//public virtual void buttonCancel_Click() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// open picture form for image file view.
		/// </Summary>
		/// </summary>
		public virtual void buttonPicture_Click(object sender, System.EventArgs e)
		{
		}//public virtual void buttonPicture_Click() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// visit the address in textBoxUrl.
		/// </Summary>
		/// </summary>
		public virtual void buttonVisit_Click(object sender, System.EventArgs e)
		{
		}//public virtual void buttonVisit_Click() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// textBoxAmount has changed.
		/// </Summary>
		/// </summary>
		public virtual void textBoxAmount_TextChanged(object sender, System.EventArgs e)
		{
		}//public virtual void textBoxAmount_TextChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// textBoxInventoryLocation has changed.
		/// </Summary>
		/// </summary>
		public virtual void textBoxInventoryLocation_TextChanged(object sender, System.EventArgs e)
		{
		}//public virtual void textBoxInventoryLocation_TextChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// textBoxNotes has changed.
		/// </Summary>
		/// </summary>
		public virtual void textBoxNotes_TextChanged(object sender, System.EventArgs e)
		{
		}//public virtual void textBoxNotes_TextChanged() end
		//</AddEditForm controls events>
		//
		//VSPUserComment
		//function to allow manual loading of this view outside of Main.
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Load form view.
		/// </Summary>
		/// </summary>
		public virtual void Load()
		{
			// A plain object and empty EventArgs are passed because the load handler does not read
			// either argument.
			AddEditFormView_Load(new object(), new System.EventArgs());
		}//public virtual void Load() end

		//VSPUserComment
		//<AddEditForm child controls events>
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// textBoxName has changed.
		/// </Summary>
		/// </summary>
		public virtual void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
			// currentModule is null when the panel is built with the parameterless constructor, so
			// window titles follow the name only when a module is present.
			if(currentModule != null)
			{
				// Window titles follow the name as it is typed, keystroke by keystroke.
				currentModule.UpdateTitles(textBoxName.Text);
			}
		}//public virtual void textBoxName_TextChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// textBoxUrl has changed.
		/// </Summary>
		/// </summary>
		public virtual void textBoxUrl_TextChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void textBoxUrl_TextChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// mouse up check for use on checkedListBoxFabricKeywords only.
		/// </Summary>
		/// </summary>
		public virtual void checkedListBoxFabricKeywords_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}//public virtual void checkedListBoxFabricKeywords_MouseUp() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// check for use on checkedListBoxFabricKeywords only.
		/// </Summary>
		/// </summary>
		public virtual void checkedListBoxFabricKeywords_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void checkedListBoxFabricKeywords_ItemCheck() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// mouse up check for use on checkedListBoxFabricCategoryItems only.
		/// </Summary>
		/// </summary>
		public virtual void checkedListBoxFabricCategoryItems_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}//public virtual void checkedListBoxFabricCategoryItems_MouseUp() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// check for use on checkedListBoxFabricCategoryItems only.
		/// </Summary>
		/// </summary>
		public virtual void checkedListBoxFabricCategoryItems_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void checkedListBoxFabricCategoryItems_ItemCheck() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// linkLabelFabricCategoryItems has been clicked.
		/// </Summary>
		/// </summary>
		public virtual void linkLabelFabricCategoryItems_Click(object sender, System.EventArgs e)
		{
		}//public virtual void linkLabelFabricCategoryItems_Click() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// linkLabelFabricKeywords has been clicked.
		/// </Summary>
		/// </summary>
		public virtual void linkLabelFabricKeywords_Click(object sender, System.EventArgs e)
		{
		}//public virtual void linkLabelFabricKeywords_Click() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// comboBoxFabricRating has changed.
		/// </Summary>
		/// </summary>
		public virtual void comboBoxFabricRating_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void comboBoxFabricRating_SelectedIndexChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// comboBoxFabricManufacturer has changed.
		/// </Summary>
		/// </summary>
		public virtual void comboBoxFabricManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
			// When nothing is selected an empty name is passed, so the manufacturer ID comes from
			// whatever the controller returns for "".
			string selectedText = "";
			if(comboBoxFabricManufacturer.SelectedItem != null)
			{
				selectedText = comboBoxFabricManufacturer.SelectedItem.ToString();
			}
			this.currentManufacturerID = GetManufacturerID(selectedText);
			// The line list depends on currentManufacturerID, so the ID has to be set before the
			// lines are reloaded.
			LoadFabricLineComboBox();
		}//public virtual void comboBoxFabricManufacturer_SelectedIndexChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// comboBoxFabricLine has changed.
		/// </Summary>
		/// </summary>
		public virtual void comboBoxFabricLine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void comboBoxFabricLine_SelectedIndexChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// comboBoxFabricColorFamily has changed.
		/// </Summary>
		/// </summary>
		public virtual void comboBoxFabricColorFamily_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void comboBoxFabricColorFamily_SelectedIndexChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// comboBoxFabricPreCut has changed.
		/// </Summary>
		/// </summary>
		public virtual void comboBoxFabricPreCut_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void comboBoxFabricPreCut_SelectedIndexChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// textBoxDescription has changed.
		/// </Summary>
		/// </summary>
		public virtual void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void textBoxDescription_TextChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// comboBoxFabric has changed.
		/// </Summary>
		/// </summary>
		public virtual void comboBoxFabric_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void comboBoxFabric_SelectedIndexChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// numericUpDownAmount has changed.
		/// </Summary>
		/// </summary>
		public virtual void numericUpDownAmount_ValueChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void numericUpDownAmount_ValueChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// comboBoxMeasurement has changed.
		/// </Summary>
		/// </summary>
		public virtual void comboBoxMeasurement_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void comboBoxMeasurement_SelectedIndexChanged() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// comboBoxPreCut has changed.
		/// </Summary>
		/// </summary>
		public virtual void comboBoxPreCut_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			control_Changed(sender,e);
		}//public virtual void comboBoxPreCut_SelectedIndexChanged() end
		//</AddEditForm child controls events>
		//
		//VSPUserComment
		//<AddEditForm methods>
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// method to be called when a field is changed.
		/// </Summary>
		/// </summary>
		public virtual void control_Changed(object sender, System.EventArgs e)
		{
			// Every field handler routes here, so any edit marks the record unsaved and refreshes
			// the menu state through the controller.
			IsDirty = true;
			if(this.addEditFormController != null)
			{
				addEditFormController.EnableMenuItems();
			}
		}//public virtual void control_Changed() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// method to set focus on first control.
		/// </Summary>
		/// </summary>
		public virtual void SetFirstFocus()
		{
			//VSPUserComment
			//ensure focus is set once.
			if(!setFocus)
			{
				// setFocus stays false until a first text box exists, so an early call does
				// nothing and a later call can still set focus.
				if(firstTextBox != null)
				{
					firstTextBox.Focus();
					//VSPUserComment
					//Place Record textbox cursor at first. Highlight no text.
					firstTextBox.Select(0, 0);
					//VSPUserComment
					//ensure focus is set once.
					setFocus = true;
				}//if(firstTextBox != null) end
			}//if(!setFocus) end
		}//public virtual void SetFirstFocus() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Set view data.
		/// </Summary>
		/// </summary>
		public virtual bool SetData()
		{
			//VSPUserComment
			//return value: defaulted to true.
			bool returnValue = true;
			return returnValue;
		}//public virtual bool SetData() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// resize panel according to chartType.
		/// </Summary>
		/// </summary>
		public virtual void ResizePanel(int chartWidth, int chartHeight, int top)
		{
			// Top, Size and the resize pass are only touched when a value actually differs, which
			// avoids extra layout passes.
			if(this.Top != top)
			{
				this.Top = top;
			}
			if(this.Width != chartWidth || this.Height != chartHeight)
			{
				// BringToFront runs only after a size change, so calling again with the same size
				// leaves the z-order as it is.
				this.Size = new Size(chartWidth, chartHeight);
				AddEditFormView_Resize(new object(),new EventArgs());
				this.BringToFront();
			}
		}//public virtual void ResizePanel() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// clear a comboBox.
		/// </Summary>
		/// </summary>
		public virtual void ClearComboBox(System.Windows.Forms.ComboBox comboBox)
		{
			if(this.addEditFormController != null)
			{
				addEditFormController.ClearComboBox(comboBox);
			}
		}//public virtual void ClearComboBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// LoadRatingsComboBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadRatingsComboBox(ComboBoxExView comboBox, int ratingID)
		{
			//VSPUserComment
			//<[DataTableName]DataView View>
			bool fabricDirtyCheck = this.isDirty;
			// The rating list is rebuilt from scratch, and filling it fires SelectedIndexChanged,
			// which sets IsDirty; the flag is captured before and restored after so loading the
			// record never marks it changed.
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			Ratings ratings = new Ratings();
			// Ratings are read once and then cached for the life of the panel; a later call reuses
			// the cached table even if the stored ratings have since changed.
			if(this.ratingsDataTable == null)
			{
				this.ratingsDataTable = ratings.Load();
			}
			if(this.addEditFormController != null)
			{
				ImageList imageList = this.addEditFormController.LoadRatingsImageList(this.ratingsDataTable);
				if(imageList != null)
				{
					// ImageList is cleared before it is assigned so the combo box lets go of any
					// earlier list and repaints with the new images.
					comboBox.ImageList = null;
					comboBox.ImageList = imageList;
					// Each item is sized to one rating image. For example, images of 80 by 16 give
					// an item height of 16 and a width of 80 + 18 = 98, leaving room for the
					// drop-down arrow.
					comboBox.ItemHeight = imageList.ImageSize.Height;
					comboBox.Width = imageList.ImageSize.Width + 18;
					// MaxDropDownItems must be at least 1, so an empty image list leaves the
					// existing value alone.
					if(imageList.Images.Count > 0)
					{
						comboBox.MaxDropDownItems = imageList.Images.Count;
					}
				}
				comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				// Only ratings that are not deleted are listed, highest RATINGVALUE first. The
				// deleted flag is converted to Boolean, so the filter works whatever type the
				// column holds.
				string tableName = ratings.TABLE_NAME;
				string sortExpression = ratings.FIELD_RATINGVALUE + " DESC";
				//VSPUserComment
				//<Filter Expression>
				string filterExpression = "Convert("
					+ ratings.FIELD_RATINGISDELETED//FIELD_RATINGISDELETED
					+ ", 'System.Boolean') = false";
				//</Filter Expression>
				DataView dataView = new DataView(this.ratingsDataTable
					,filterExpression,sortExpression
					,DataViewRowState.CurrentRows);
				if(dataView != null)
				{
					// The ComboBoxExItemView index is the position in the sorted view, not the
					// rating ID. The combo box is not cleared here, so a caller that reloads it
					// must clear it first or items will be added twice.
					for(int element = 0; element < dataView.Count; element++)
					{
						DataRow dataRow = dataView[element].Row;
						string itemText = dataRow[ratings.FIELD_RATINGNAME].ToString().Trim();
						comboBox.Items.Add(new ComboBoxExItemView(itemText,element));
						//VSPUserComment
						//default to ratingID passed in if it exists.
						int ratID = Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
						if(ratID == ratingID)
						{
							comboBox.SelectedIndex = comboBox.Items.Count - 1;
						}
					}//for(int element = 0; element < dataView.Count; element++) end
				}//if(dataView != null) end
				dataView = null;
			}//if(this.addEditFormController != null) end
			//VSPUserComment
			//</[DataTableName]DataView View>
			this.isDirty = fabricDirtyCheck;
			ratings = null;
			commonFormFunctions = null;
		}//LoadRatingsComboBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// loadFabricRatingComboBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadFabricRatingComboBox()
		{
		}//LoadFabricRatingComboBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// loadFabricManufactuerComboBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadFabricManufacturerComboBox()
		{
		}//LoadFabricManufacturerComboBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// loadFabricLineComboBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadFabricLineComboBox()
		{
		}//LoadFabricLineComboBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// loadFabricColorFamilyComboBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadFabricColorFamilyComboBox()
		{
		}//LoadFabricColorFamilyComboBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// loadFabricPreCutComboBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadFabricPreCutComboBox()
		{
		}//LoadFabricPreCutComboBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// LoadMeasurementComboBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadMeasurementComboBox()
		{
		}//LoadMeasurementComboBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// SetCategoryItemsData.
		/// </Summary>
		/// </summary>
		public virtual void SetCategoryItemsData()
		{
		}//SetCategoryItemsData() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// SetKeywordsData.
		/// </Summary>
		/// </summary>
		public virtual void SetKeywordsData()
		{
		}//SetKeywordsData() end

		public virtual void TakeInSavedData()
		{
		}//TakeInSavedData() end

		public virtual void TakeInSavedCategoryItems()
		{
		}//TakeInSavedCategoryItems() end

		public virtual void TakeInSavedKeywords()
		{
		}//TakeInSavedKeywords() end

		public virtual void ClearListBox(System.Windows.Forms.ListBox listBox)
		{
			if(this.addEditFormController != null)
			{
				this.addEditFormController.ClearListBox(listBox);
			}
		}
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// LoadCategoryItemListBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadCategoryItemListBox(System.Windows.Forms.ListBox listBox, int categoryID)
		{
			if(this.addEditFormController != null)
			{
				// The controller's category item table is set from this panel's table on every
				// call, so both always use the same data.
				addEditFormController.categoryItemsDataTable = this.categoryItemsDataTable;//reset datatable used in controller
				addEditFormController.LoadCategoryItemListBox(listBox, categoryID);
			}
		}//LoadCategoryItemListBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// LoadKeywordListBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadKeywordListBox(System.Windows.Forms.ListBox listBox)
		{
			if(this.addEditFormController != null)
			{
				addEditFormController.LoadKeywordListBox(listBox);
			}
		}//LoadKeywordListBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// LoadKeywordListBox.
		/// </Summary>
		/// </summary>
		public virtual void LoadKeywordListBox(System.Windows.Forms.ListBox listBox, System.Data.DataTable keywordsDataTable)
		{
			if(this.addEditFormController != null)
			{
				// The table passed in replaces the controller's keyword table before the list is
				// loaded, and it remains in place for later calls.
				addEditFormController.keywordsDataTable = keywordsDataTable;//reset datatable used in controller
				addEditFormController.LoadKeywordListBox(listBox);
			}
		}//LoadKeywordListBox() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// validate form data values.
		/// </Summary>
		/// </summary>
		public virtual bool validateForm()
		{
			// The base form always passes validation.
			return true;
		}//validateForm() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// UpdatePicture
		/// </Summary>
		/// </summary>
		public virtual void UpdatePicture(string embeddedImage, string imageFileName)
		{
		}//UpdatePicture() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// OpenPictureForm.
		/// </Summary>
		/// </summary>
		public void OpenPictureForm(string imageFileName, string embeddedImage)
		{
			// The form is shown modeless and owned by mdiParent. Setting the local to null does
			// not close it.
			PictureForm pictureForm = new PictureForm(imageFileName, embeddedImage, this.mdiParent, this.currentModule);
			pictureForm.Show(this.mdiParent);
			pictureForm = null;
		}//OpenPictureForm() end

		//VSPUserComment
		//<AddEditForm methods>
		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Save view data.
		/// </Summary>
		/// </summary>
		public virtual bool Save()
		{
			// The base save reports failure until a derived view overrides it.
			bool returnValue = false;
			return returnValue;
		}//Save() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// method to place view in upper left corner of parent view.
		/// </Summary>
		/// </summary>
		public void SetLocation()
		{
			this.Location = new Point(0, 0);
		}//SetLocation() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Display messageLiteral within view.
		/// </Summary>
		/// </summary>
		public DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			DialogResult dialogResultMessage = commonFormFunctions.MsgBox(this, message, caption
				, MessageBoxButtons.OK);
			commonFormFunctions = null;
			return dialogResultMessage;
		}//DisplayMessage() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// validate required fields.
		/// </Summary>
		/// </summary>
		public virtual bool ValidateRequiredFields()
		{
			bool returnValue = true;
			return returnValue;
		}//ValidateRequiredFields() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// PrintDocument row values.
		/// </Summary>
		/// </summary>
		public virtual void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e, System.Windows.Forms.PageSetupDialog pageSetupDialog, System.Windows.Forms.PrintPreviewDialog printPreviewDialog, System.Windows.Forms.PrintDialog printDialog, System.Drawing.Printing.PrinterSettings printerSettings)
		{
		}//Print() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// setHeaderInfo().
		/// </Summary>
		/// </summary>
		public virtual void setHeaderInfo()
		{
		}//setHeaderInfo() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// setPageDataInfo().
		/// </Summary>
		/// </summary>
		public virtual void setPageDataInfo()
		{
		}//setPageDataInfo() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// GetDeleteMessage.
		/// </Summary>
		/// </summary>
		public virtual string GetDeleteMessage()
		{
			string returnValue = "Are you sure you want to delete this item?";
			// The default text stays in place when there is no controller or the name box has not
			// been created yet.
			if(this.addEditFormController != null 
				&& this.textBoxName != null)
			{
				returnValue = addEditFormController.GetDeleteMessage(this.textBoxName.Text);
			}
			return returnValue;
		}//GetDeleteMessage() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Get Menu items Enabled / Disabled.
		/// </Summary>
		/// </summary>
		public virtual void EnableMenuItems()
		{
			//VSPUserComment
			//call controller methods.
			if(this.addEditFormController != null)
			{
				// The controller receives the current isDirty flag, so menu state follows whether
				// there are unsaved changes.
				this.addEditFormController.EnableMenuItems(this.isDirty);
			}
		}//EnableMenuItems() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// GetCategoryID.
		/// </Summary>
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int returnValue = 0;
			if(this.addEditFormController != null)
			{
				returnValue = this.addEditFormController.GetCategoryID(categoryName);
			}
			return returnValue;
		}//GetCategoryID() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// OpenCategoryItemAddEditItemViewForm.
		/// </Summary>
		/// </summary>
		public DialogResult OpenCategoryItemAddEditItemViewForm(System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox)
		{
			DialogResult dialogResult;
			int currentCategoryItemTypeID = 0;
			if(this.addEditFormController != null)
			{
				// New category items are created under the "Fabrics" category. If the controller
				// is null, 0 is used.
				currentCategoryItemTypeID = this.addEditFormController.GetCategoryID("Fabrics");
			}
			if(this.categoryItemAddEditItemView != null)
			{
				this.categoryItemAddEditItemView = null;
			}
			// The dialog is disposed when the using block ends, but its field values are still
			// read inside the block, after ShowDialog returns and before disposal.
			using(this.categoryItemAddEditItemView = new CategoryItemAddEditItemView("Add", currentCategoryItemTypeID, this.mdiParent, this.currentModule))
			{
				this.categoryItemAddEditItemView.ShowDialog(this.mdiParent);
				dialogResult = this.categoryItemAddEditItemView.DialogResult;
				if(dialogResult == DialogResult.OK)
				{
					string parentText = "";
					// If no parent is chosen, an empty parent name is passed to the controller.
					if(this.categoryItemAddEditItemView.comboBoxParent.SelectedItem != null)
					{
						parentText = this.categoryItemAddEditItemView.comboBoxParent.SelectedItem.ToString();
					}
					string nameText = this.categoryItemAddEditItemView.textBoxName.Text;
					string descriptionText = this.categoryItemAddEditItemView.textBoxDescription.Text;
					string imageFileNameText = this.categoryItemAddEditItemView.labelImageFileName.Text;
					string embeddedImageText = this.categoryItemAddEditItemView.labelEmbeddedImage.Text;
					bool success = false;
					if(this.addEditFormController != null)
					{
						success = this.addEditFormController.SaveCategoryItem(parentText, nameText, descriptionText, imageFileNameText, embeddedImageText);
					}
					// The item is added to the checked list only after the controller reports a
					// successful save, so the list never shows an item that was not saved.
					if(success)
					{
						categoryItemsCheckedListBox.Items.Add(nameText);
						if(this.currentModule != null)
						{
							// The available panel is refreshed so the new category item also
							// appears outside this form.
							this.currentModule.UpdateAvailablePanel();
						}
					}//if(success) end
				}//if(dialogResult == DialogResult.OK) end
				this.categoryItemAddEditItemView = null;
			}// using(this.categoryItemAddEditItemView = new CategoryItemAddEditItemView(...)) end
			this.categoryItemAddEditItemView = null;
			return dialogResult;
		}// OpenCategoryItemAddEditItemViewForm() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// OpenKeywordAddEditItemViewForm.
		/// </Summary>
		/// </summary>
		public DialogResult OpenKeywordAddEditItemViewForm(System.Windows.Forms.CheckedListBox keywordsCheckedListBox)
		{
			DialogResult dialogResult;
			if(this.keywordAddEditItemView != null)
			{
				this.keywordAddEditItemView = null;
			}
			// The keyword dialog is given the module ID, not a category ID.
			using(this.keywordAddEditItemView = new KeywordAddEditItemView("Add", this.currentModuleID, this.mdiParent, this.currentModule))
			{
				this.keywordAddEditItemView.ShowDialog(this.mdiParent);
				dialogResult = this.keywordAddEditItemView.DialogResult;
				if(dialogResult == DialogResult.OK)
				{
					string nameText = this.keywordAddEditItemView.textBoxName.Text;
					//VSPUserComment
					//<Call controller to save keyword info>
					bool success = false;
					if(this.addEditFormController != null)
					{
						success = this.addEditFormController.SaveKeyword(nameText);
					}
					//</Call controller to save keyword info>
					if(success)
					{
						// The new keyword is added unchecked. Adding it does not raise ItemCheck,
						// so the record is not marked dirty.
						keywordsCheckedListBox.Items.Add(nameText);
					}//if(success) end
				}//if(dialogResult == DialogResult.OK) end
			}//using(this.keywordAddEditItemView = new KeywordAddEditItemView()) end
			this.keywordAddEditItemView = null;
			return dialogResult;
		}// OpenKeywordAddEditItemViewForm() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// GetCurrentManufacturerID.
		/// </Summary>
		/// </summary>
		public int GetCurrentManufacturerID()
		{
			int returnValue = 0;
			if(this.addEditFormController != null)
			{
				// Returns 0 when there is no current row, as on a new record, or no manufacturer
				// is stored.
				if(this.addEditFormController.currentDataRow != null)
				{
					Fabrics fabrics = new Fabrics();
					if(!this.addEditFormController.currentDataRow.IsNull(fabrics.FIELD_FABRICMANUFACTURERID))
						returnValue = Convert.ToInt32(this.addEditFormController.currentDataRow[fabrics.FIELD_FABRICMANUFACTURERID].ToString());
					fabrics = null;
				}//if(currentDataRow != null) end
			}
			return returnValue;
		}//GetCurrentManufacturerID() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// GetManufacturerID.
		/// </Summary>
		/// </summary>
		public int GetManufacturerID(string manufacturerName)
		{
			int returnValue = 0;
			if(this.addEditFormController != null)
			{
				returnValue = this.addEditFormController.GetManufacturerID(manufacturerName);
			}
			return returnValue;
		}//GetManufacturerID() end

		/// <summary>
		/// VSPUserComment
		/// <Summary>
		/// Determines if text is of type: any number.
		/// </Summary>
		/// </summary>
		public bool IsNumber(string numberText)
		{
			//Any integer, decimal - returns false for non-number text.
			try
			{
				// Whole numbers are tried first. Anything that fails is then tried as a decimal,
				// so "3.5" is accepted. Conversion uses the current culture, and a null value
				// converts to 0, which counts as a number.
				int number = Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				try
				{
					decimal decimalValue = Convert.ToDecimal(numberText);
					return true;
				}
				catch
				{
					// Text that converts as neither an integer nor a decimal is reported as not a
					// number rather than throwing.
					return false;
				}//try-catch end
			}//try-catch end
		}//IsNumber() end

	}//public class IAddEditFormView : System.Windows.Forms.Panel ends
}//namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView ends
