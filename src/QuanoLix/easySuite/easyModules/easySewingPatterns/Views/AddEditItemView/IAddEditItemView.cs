/*
 * Provides a base add/edit dialog: it declares a large set of mostly hidden controls, data tables
 * and current-value fields, and many virtual hooks (SetFields, SetData, ValidateForm, Save, the
 * Load* combo box methods) that do little or nothing here. On Load the caption is set from
 * currentMode, then SetLocation and SetFields run, textBoxName becomes the first text box, the
 * resize handler runs once and SetFirstFocus is tried; SetMode must therefore be called before the
 * form is shown. User edits go through control_Changed, which sets IsDirty and asks the controller
 * to update its menus. Most lookups and saves go through addEditItemController and fall back to
 * false, 0 or null when it is null.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Diagnostics;
using Microsoft.Win32;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
	/// <summary>
	/// A concrete Form whose handlers and hooks are almost all virtual and empty or return a fixed
	/// value, so a particular dialog gets its loading, validation and saving from overrides.
	/// </summary>
	public class IAddEditItemView : System.Windows.Forms.Form
	{
		const String MODULENAME = "IAddEditItemView.cs";

		/// <summary>
		/// Read by the Load handler and both SetText overloads to choose the caption; in Edit mode
		/// SetText(string) also calls SetData.
		/// </summary>
		public enum Mode
		{
			Add,
			Edit
		}

		/// <summary>
		/// Used only by SetText() as the caption suffix.
		/// </summary>
		public string itemName = "";

		/// <summary>
		/// Both constructors create this; every method here checks it for null first, so setting it
		/// to null makes those methods return their defaults instead of throwing.
		/// </summary>
		public Controllers.AddEditItemController.IAddEditItemController addEditItemController;
		public ErrorLogger errorLogger = new ErrorLogger();
		public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

	
		/// <summary>
		/// Both sub-dialog fields below are non-null only while the Open...Form methods hold a
		/// dialog, and the methods use that to choose between creating a new dialog and reusing the
		/// held one.
		/// </summary>
		public PictureForm pictureForm;
		public CategoryItemAddEditItemView categoryItemAddEditItemView;
		public KeywordAddEditItemView keywordAddEditItemView;

		public int currentCategoryItemID = 0;
		public int currentKeywordID;
		public int currentRatingID;

		/// <summary>
		/// Used as the centring reference by SetLocation and as the owner of the category, keyword
		/// and picture windows; when null, SetLocation places the form at (50, 50).
		/// </summary>
		public System.Windows.Forms.Form mdiParent;
		/// <summary>
		/// Set by SetMode(string, int): 0 in Add mode, the given ID in Edit mode.
		/// </summary>
		public int currentID = 0;

		/// <summary>
		/// Passed to the keyword dialog's constructor; it defaults to 0.
		/// </summary>
		public int currentModuleID = 0;
		public int parentID = 0;
		public int margin = 8;
		public int widthMargin = 2;
		public int heightMargin = 8;
		public int labelOffset = 4;

		public DataRow currentDataRow;
		public DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;
		public DataTable sewingPatternsDataTable;
		public DataTable keywordsDataTable;
		public DataTable ratingsDataTable;
		public DataTable moduleItemImagesDataTable;

		/// <summary>
		/// Null after the parameterless constructor; the category dialog path checks it before
		/// calling UpdateAvailablePanel, but the picture and sub-dialog constructors receive it as
		/// it is.
		/// </summary>
		public easyModule currentModule;

		/// <summary>
		/// Becomes true once a Focus call in SetFirstFocus succeeds, after which later activations
		/// leave focus alone.
		/// </summary>
		public bool setFocus = false;

		/// <summary>
		/// Defaults to Add, so a form shown without SetMode gets the Add caption and currentID
		/// stays 0.
		/// </summary>
		public Mode currentMode = Mode.Add;

		/// <summary>
		/// The Required labels for number, name, url and display name are not created in
		/// InitializeComponent, so they stay null unless a subclass creates them; most controls
		/// that InitializeComponent does create start hidden.
		/// </summary>
		public System.Windows.Forms.Label labelNumberRequired;
		public System.Windows.Forms.Label labelNumber;
		public System.Windows.Forms.TextBox textBoxNumber;

		public System.Windows.Forms.Label labelNameRequired;
		public System.Windows.Forms.Label labelName;
		public System.Windows.Forms.TextBox textBoxName;
		
		public System.Windows.Forms.Label labelUrlRequired;
		public System.Windows.Forms.Label labelUrl;
		public System.Windows.Forms.TextBox textBoxUrl;

		public System.Windows.Forms.Label labelDisplayNameRequired;
		public System.Windows.Forms.Label labelDisplayName;
		public System.Windows.Forms.TextBox textBoxDisplayName;
		
		private string tableName;
		public string TableName
		{
			set
			{
				this.tableName = value;
			}
			get
			{
				return this.tableName;
			}
		}

		public System.Windows.Forms.Label labelFileNameRequired;
		public System.Windows.Forms.Label labelFileName;
		public System.Windows.Forms.TextBox textBoxFileName;

		public System.Windows.Forms.Label labelSewingPatternManufacturerRequired;
		public System.Windows.Forms.Label labelSewingPatternManufacturer;
		public System.Windows.Forms.ComboBox comboBoxSewingPatternManufacturer;
		public System.Windows.Forms.ListBox listBoxSewingPatternCategoryItems;

		public System.Windows.Forms.Label labelSewingPatternRatingRequired;
		public System.Windows.Forms.Label labelSewingPatternRating;
		/// <summary>
		/// Owner-drawn with no ImageList after InitializeComponent, so its entries show no text
		/// until LoadRatingsComboBox assigns an image list.
		/// </summary>
		public ComboBoxExView comboBoxSewingPatternRating;
		public System.Windows.Forms.ListBox listBoxSewingPatternKeywords;
		public System.Windows.Forms.Label labelDescription;
		public System.Windows.Forms.TextBox textBoxDescription;
		public System.Windows.Forms.Label labelRequiredText;
		public System.Windows.Forms.PictureBox pictureBoxSewingPattern;
		public System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.Button buttonCancel;
		public System.Windows.Forms.GroupBox groupBoxSewingPattern;
		public System.Windows.Forms.GroupBox groupBoxDetails;
		public System.Windows.Forms.Label labelImageFileName;
		public System.Windows.Forms.Label labelEmbeddedImage;
		/// <summary>
		/// Load sets firstTextBox to textBoxName; firstNumericUpDown is left null here, and when
		/// set it takes focus after the text box.
		/// </summary>
		public System.Windows.Forms.TextBox firstTextBox;
		public System.Windows.Forms.NumericUpDown firstNumericUpDown;

		public System.Windows.Forms.ComboBox comboBoxColorFamily;
        public System.Windows.Forms.Label labelColorFamilyRequired;
		public System.Windows.Forms.Label labelColorFamily;

		public System.Windows.Forms.Label labelSwatchRequired;
		public System.Windows.Forms.Label labelSwatch;
		public System.Windows.Forms.Panel panelSwatch;
		public System.Windows.Forms.Label labelRed;
		public System.Windows.Forms.Label labelGreen;
		public System.Windows.Forms.Label labelBlue;
		public System.Windows.Forms.CheckBox checkBoxIsVariegated;

		/// <summary>
		/// InitializeComponent creates one instance, but buttonPickColor_Click replaces it with a
		/// new dialog on every click.
		/// </summary>
		public System.Windows.Forms.ColorDialog colorDialog1;
		/// <summary>
		/// InitializeComponent caps each spinner at 255, and the minimum stays at the default 0, so
		/// each value is a valid channel for Color.FromArgb.
		/// </summary>
		public System.Windows.Forms.NumericUpDown numericUpDownRed;
		public System.Windows.Forms.NumericUpDown numericUpDownGreen;
		public System.Windows.Forms.NumericUpDown numericUpDownBlue;

		public System.Windows.Forms.Button buttonPickColor;
		public System.Windows.Forms.CheckBox checkBoxIsIncluded;

		public System.Windows.Forms.TextBox textBoxInventoryLocation;
		public System.Windows.Forms.Label labelInventoryLocation;

		public System.Windows.Forms.TextBox textBoxAmount;
		public System.Windows.Forms.Label labelAmount;


		public System.Windows.Forms.CheckBox checkBoxIsInInventory;
		
		public System.Windows.Forms.TextBox textBoxNotes;
		public System.Windows.Forms.Label labelNotes;
		public System.Windows.Forms.ComboBox comboBoxParent;
		public System.Windows.Forms.Label labelParent;

		public System.Windows.Forms.TextBox textBoxLastUpdated;
		public System.Windows.Forms.Label labelLastUpdated;
		public System.Windows.Forms.Button buttonPicture;

		/// <summary>
		/// Set by control_Changed, read by EnableMenuItems, and saved and restored directly by
		/// LoadRatingsComboBox.
		/// </summary>
		private bool isDirty = false;
		public bool IsDirty
		{
			set
			{
				this.isDirty = value;
			}
			get
			{
				return this.isDirty;
			}
		}

		private System.ComponentModel.IContainer components = null;

		public string currentRatingName = "";
		public string currentRatingValue = "";
		public string currentLastUpdated = "";
		public string currentImageFileName = "";
		public string currentEmbeddedImage = "";

		public string currentSewingPatternNumber;
		public string currentSewingPatternName;
		public string currentSewingPatternDescription;
		public string currentSewingPatternRating;
		public int[] currentSewingPatternCategoryItems;
		public int currentSewingPatternKeywords;

		public System.Windows.Forms.Label labelSewingPatternRequired;
		public System.Windows.Forms.Label labelSewingPattern;
		public System.Windows.Forms.ListBox listBoxSewingPatterns;
		public System.Windows.Forms.PictureBox pictureBox;
		public System.Windows.Forms.ComboBox comboBoxSewingPattern;

		public System.Windows.Forms.NumericUpDown numericUpDownAmount;
		public System.Windows.Forms.Label labelSewingPatternSize;
		public System.Windows.Forms.ComboBox comboBoxSewingPatternSize;
		public int currentSewingPatternID;
		public int currentSewingPatternSizeID = 0;

		public System.Windows.Forms.Label labelSewingPatternCategoryItemsRequired;
		public System.Windows.Forms.Label linkLabelSewingPatternCategoryItems;
		public System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternCategoryItems;

		public System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternKeywords;
		public System.Windows.Forms.Label linkLabelSewingPatternKeywords;

		public string[ , ] pageHeaderRows;
		public int pageHeaderRowsCount = 0;

		public string[ , ] pageDataLabelRows;
		public string[ , ] pageDataValueRows;
		public int pageDataRowsCount = 0;

		public double largeMultiplier = 1.5;
		public double mediumLargeMultiplier = 1.2;
		public double mediumMultiplier = 1.1;
		public double smallMultiplier = 0.75;

		public int currentParentID = 0;
		string currentParentDisplayName;
		public string CurrentParentDisplayName
		{
			set
			{
				this.currentParentDisplayName = value;
			}
			get
			{
				return this.currentParentDisplayName;
			}
		}

		/// <summary>
		/// Neither constructor calls InitializeComponent, so until it runs the controls are null
		/// and the Load, Activated and Resize handlers are not attached.
		/// </summary>
		public IAddEditItemView()
		{			
			this.addEditItemController = new QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController.IAddEditItemController();			
		}

		/// <summary>
		/// The same module is stored on the form and handed to the controller, so both work against
		/// one module.
		/// </summary>
		public IAddEditItemView(easyModule  currentmodule)
		{
			this.currentModule = currentmodule;
			this.addEditItemController = new QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController.IAddEditItemController(currentModule);
		}

		protected override void Dispose( bool disposing )
		{
			// During finalization (disposing false) only the base class cleanup runs; the
			// container and table references are touched only on an explicit Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// Only the references to the category tables are dropped here; the tables
				// themselves are not disposed.
				this.categoriesDataTable = null;
				this.categoryItemsDataTable = null;

			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Virtual, so a subclass can replace the whole layout; events are attached to the virtual
		/// handlers, so overridden handlers receive them without rewiring.
		/// </summary>
		public  virtual void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IAddEditItemView));
			this.labelNumber = new System.Windows.Forms.Label();
			this.textBoxNumber = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelUrl = new System.Windows.Forms.Label();
			this.textBoxUrl = new System.Windows.Forms.TextBox();
			this.labelDisplayName = new System.Windows.Forms.Label();
			this.textBoxDisplayName = new System.Windows.Forms.TextBox();
			this.labelFileNameRequired = new System.Windows.Forms.Label();
			this.labelFileName = new System.Windows.Forms.Label();
			this.textBoxFileName = new System.Windows.Forms.TextBox();
			this.labelSewingPatternManufacturer = new System.Windows.Forms.Label();
			this.comboBoxSewingPatternManufacturer = new System.Windows.Forms.ComboBox();
			this.labelSewingPatternRating = new System.Windows.Forms.Label();
			this.comboBoxSewingPatternRating = new QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView.ComboBoxExView();
			this.listBoxSewingPatternKeywords = new System.Windows.Forms.ListBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.listBoxSewingPatternCategoryItems = new System.Windows.Forms.ListBox();
			this.checkBoxIsIncluded = new System.Windows.Forms.CheckBox();
			this.comboBoxColorFamily = new System.Windows.Forms.ComboBox();
			this.labelColorFamily = new System.Windows.Forms.Label();
			this.labelSwatch = new System.Windows.Forms.Label();
			this.panelSwatch = new System.Windows.Forms.Panel();
			this.labelRed = new System.Windows.Forms.Label();
			this.labelGreen = new System.Windows.Forms.Label();
			this.labelBlue = new System.Windows.Forms.Label();
			this.checkBoxIsVariegated = new System.Windows.Forms.CheckBox();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.numericUpDownRed = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownGreen = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownBlue = new System.Windows.Forms.NumericUpDown();
			this.buttonPickColor = new System.Windows.Forms.Button();
			this.textBoxInventoryLocation = new System.Windows.Forms.TextBox();
			this.labelInventoryLocation = new System.Windows.Forms.Label();
			this.textBoxAmount = new System.Windows.Forms.TextBox();
			this.labelAmount = new System.Windows.Forms.Label();
			this.checkBoxIsInInventory = new System.Windows.Forms.CheckBox();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.labelNotes = new System.Windows.Forms.Label();
			this.comboBoxParent = new System.Windows.Forms.ComboBox();
			this.labelParent = new System.Windows.Forms.Label();
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.buttonPicture = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGreen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBlue)).BeginInit();
			this.SuspendLayout();
			// labelNumber
			this.labelNumber.Location = new System.Drawing.Point(8, 40);
			this.labelNumber.Name = "labelNumber";
			this.labelNumber.Size = new System.Drawing.Size(80, 17);
			this.labelNumber.TabIndex = 4;
			this.labelNumber.Text = "Number:";
			this.labelNumber.Visible = false;
			// textBoxNumber
			this.textBoxNumber.Location = new System.Drawing.Point(88, 40);
			this.textBoxNumber.Name = "textBoxNumber";
			this.textBoxNumber.Size = new System.Drawing.Size(240, 20);
			this.textBoxNumber.TabIndex = 5;
			this.textBoxNumber.Visible = false;
			// labelName
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 2;
			this.labelName.Text = "Name:";
			this.labelName.Visible = false;
			// textBoxName
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 3;
			this.textBoxName.Visible = false;
			// labelUrl
			this.labelUrl.Location = new System.Drawing.Point(8, 40);
			this.labelUrl.Name = "labelUrl";
			this.labelUrl.Size = new System.Drawing.Size(80, 17);
			this.labelUrl.TabIndex = 4;
			this.labelUrl.Text = "Url:";
			this.labelUrl.Visible = false;
			// textBoxUrl
			this.textBoxUrl.Location = new System.Drawing.Point(88, 40);
			this.textBoxUrl.Name = "textBoxUrl";
			this.textBoxUrl.Size = new System.Drawing.Size(240, 20);
			this.textBoxUrl.TabIndex = 5;
			this.textBoxUrl.Visible = false;
			// labelDisplayName
			this.labelDisplayName.Location = new System.Drawing.Point(8, 40);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
			this.labelDisplayName.TabIndex = 4;
			this.labelDisplayName.Text = "Display Name:";
			this.labelDisplayName.Visible = false;
			// textBoxDisplayName
			this.textBoxDisplayName.Location = new System.Drawing.Point(88, 40);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
			this.textBoxDisplayName.TabIndex = 5;
			this.textBoxDisplayName.Visible = false;
			// labelFileNameRequired
			this.labelFileNameRequired.Location = new System.Drawing.Point(0, 0);
			this.labelFileNameRequired.Name = "labelFileNameRequired";
			this.labelFileNameRequired.Size = new System.Drawing.Size(100, 23);
			this.labelFileNameRequired.TabIndex = 0;
			// labelFileName
			this.labelFileName.Location = new System.Drawing.Point(8, 75);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(80, 17);
			this.labelFileName.TabIndex = 6;
			this.labelFileName.Text = "File Name:";
			this.labelFileName.Visible = false;
			// textBoxFileName
			this.textBoxFileName.Location = new System.Drawing.Point(88, 73);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Size = new System.Drawing.Size(240, 20);
			this.textBoxFileName.TabIndex = 7;
			this.textBoxFileName.Visible = false;
			// labelSewingPatternManufacturer
			this.labelSewingPatternManufacturer.Location = new System.Drawing.Point(8, 104);
			this.labelSewingPatternManufacturer.Name = "labelSewingPatternManufacturer";
			this.labelSewingPatternManufacturer.Size = new System.Drawing.Size(80, 17);
			this.labelSewingPatternManufacturer.TabIndex = 10;
			this.labelSewingPatternManufacturer.Text = "Type:";
			this.labelSewingPatternManufacturer.Visible = false;
			// comboBoxSewingPatternManufacturer
			this.comboBoxSewingPatternManufacturer.Location = new System.Drawing.Point(0, 0);
			this.comboBoxSewingPatternManufacturer.Name = "comboBoxSewingPatternManufacturer";
			this.comboBoxSewingPatternManufacturer.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSewingPatternManufacturer.TabIndex = 0;
			// labelSewingPatternRating
			this.labelSewingPatternRating.Location = new System.Drawing.Point(0, 0);
			this.labelSewingPatternRating.Name = "labelSewingPatternRating";
			this.labelSewingPatternRating.Size = new System.Drawing.Size(100, 23);
			this.labelSewingPatternRating.TabIndex = 0;
			// comboBoxSewingPatternRating
			this.comboBoxSewingPatternRating.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxSewingPatternRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSewingPatternRating.ImageList = null;
			this.comboBoxSewingPatternRating.ItemHeight = 13;
			this.comboBoxSewingPatternRating.Location = new System.Drawing.Point(88, 136);
			this.comboBoxSewingPatternRating.Name = "comboBoxSewingPatternRating";
			this.comboBoxSewingPatternRating.Size = new System.Drawing.Size(240, 19);
			this.comboBoxSewingPatternRating.TabIndex = 14;
			this.comboBoxSewingPatternRating.Visible = false;
			// listBoxSewingPatternKeywords
			this.listBoxSewingPatternKeywords.Location = new System.Drawing.Point(88, 168);
			this.listBoxSewingPatternKeywords.Name = "listBoxSewingPatternKeywords";
			this.listBoxSewingPatternKeywords.Size = new System.Drawing.Size(240, 17);
			this.listBoxSewingPatternKeywords.TabIndex = 15;
			this.listBoxSewingPatternKeywords.Visible = false;
			// labelDescription
			this.labelDescription.Location = new System.Drawing.Point(8, 200);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 8;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = false;
			// textBoxDescription
			this.textBoxDescription.Location = new System.Drawing.Point(88, 200);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 9;
			this.textBoxDescription.Visible = false;
			// labelRequiredText
			this.labelRequiredText.Location = new System.Drawing.Point(0, 0);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 23);
			this.labelRequiredText.TabIndex = 0;
			// buttonOK
			this.buttonOK.Location = new System.Drawing.Point(176, 576);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// buttonCancel
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 576);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// labelImageFileName
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 2;
			this.labelImageFileName.Visible = false;
			// labelEmbeddedImage
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 2;
			this.labelEmbeddedImage.Visible = false;
			// listBoxSewingPatternCategoryItems
			this.listBoxSewingPatternCategoryItems.Location = new System.Drawing.Point(88, 104);
			this.listBoxSewingPatternCategoryItems.Name = "listBoxSewingPatternCategoryItems";
			this.listBoxSewingPatternCategoryItems.Size = new System.Drawing.Size(240, 17);
			this.listBoxSewingPatternCategoryItems.TabIndex = 13;
			this.listBoxSewingPatternCategoryItems.Visible = false;
			// checkBoxIsIncluded
			this.checkBoxIsIncluded.Location = new System.Drawing.Point(8, 336);
			this.checkBoxIsIncluded.Name = "checkBoxIsIncluded";
			this.checkBoxIsIncluded.Size = new System.Drawing.Size(104, 24);
			this.checkBoxIsIncluded.TabIndex = 16;
			this.checkBoxIsIncluded.Text = "Included?";
			this.checkBoxIsIncluded.Visible = false;
			// comboBoxColorFamily
			this.comboBoxColorFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxColorFamily.ItemHeight = 13;
			this.comboBoxColorFamily.Location = new System.Drawing.Point(88, 280);
			this.comboBoxColorFamily.Name = "comboBoxColorFamily";
			this.comboBoxColorFamily.Size = new System.Drawing.Size(240, 21);
			this.comboBoxColorFamily.TabIndex = 18;
			this.comboBoxColorFamily.Visible = false;
			// labelColorFamily
			this.labelColorFamily.Location = new System.Drawing.Point(8, 280);
			this.labelColorFamily.Name = "labelColorFamily";
			this.labelColorFamily.Size = new System.Drawing.Size(80, 17);
			this.labelColorFamily.TabIndex = 17;
			this.labelColorFamily.Text = "Color Family:";
			this.labelColorFamily.Visible = false;
			// labelSwatch
			this.labelSwatch.Location = new System.Drawing.Point(8, 248);
			this.labelSwatch.Name = "labelSwatch";
			this.labelSwatch.Size = new System.Drawing.Size(80, 17);
			this.labelSwatch.TabIndex = 19;
			this.labelSwatch.Text = "Swatch:";
			this.labelSwatch.Visible = false;
			// panelSwatch
			this.panelSwatch.Location = new System.Drawing.Point(88, 248);
			this.panelSwatch.Name = "panelSwatch";
			this.panelSwatch.Size = new System.Drawing.Size(240, 24);
			this.panelSwatch.TabIndex = 20;
			// labelRed
			this.labelRed.Location = new System.Drawing.Point(8, 312);
			this.labelRed.Name = "labelRed";
			this.labelRed.Size = new System.Drawing.Size(40, 17);
			this.labelRed.TabIndex = 21;
			this.labelRed.Text = "Red:";
			this.labelRed.Visible = false;
			// labelGreen
			this.labelGreen.Location = new System.Drawing.Point(120, 312);
			this.labelGreen.Name = "labelGreen";
			this.labelGreen.Size = new System.Drawing.Size(40, 17);
			this.labelGreen.TabIndex = 23;
			this.labelGreen.Text = "Green:";
			this.labelGreen.Visible = false;
			// labelBlue
			this.labelBlue.Location = new System.Drawing.Point(240, 312);
			this.labelBlue.Name = "labelBlue";
			this.labelBlue.Size = new System.Drawing.Size(40, 17);
			this.labelBlue.TabIndex = 25;
			this.labelBlue.Text = "Blue:";
			this.labelBlue.Visible = false;
			// checkBoxIsVariegated
			this.checkBoxIsVariegated.Location = new System.Drawing.Point(8, 368);
			this.checkBoxIsVariegated.Name = "checkBoxIsVariegated";
			this.checkBoxIsVariegated.Size = new System.Drawing.Size(104, 24);
			this.checkBoxIsVariegated.TabIndex = 27;
			this.checkBoxIsVariegated.Text = "Variegated?";
			this.checkBoxIsVariegated.Visible = false;
			// numericUpDownRed
			this.numericUpDownRed.Location = new System.Drawing.Point(56, 312);
			this.numericUpDownRed.Maximum = new decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.numericUpDownRed.Name = "numericUpDownRed";
			this.numericUpDownRed.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownRed.TabIndex = 28;
			this.numericUpDownRed.Visible = false;
			// numericUpDownGreen
			this.numericUpDownGreen.Location = new System.Drawing.Point(168, 312);
			this.numericUpDownGreen.Maximum = new decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.numericUpDownGreen.Name = "numericUpDownGreen";
			this.numericUpDownGreen.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownGreen.TabIndex = 29;
			this.numericUpDownGreen.Visible = false;
			// numericUpDownBlue
			this.numericUpDownBlue.Location = new System.Drawing.Point(280, 312);
			this.numericUpDownBlue.Maximum = new decimal(new int[] {
																	   255,
																	   0,
																	   0,
																	   0});
			this.numericUpDownBlue.Name = "numericUpDownBlue";
			this.numericUpDownBlue.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownBlue.TabIndex = 30;
			this.numericUpDownBlue.Visible = false;
			// buttonPickColor
			this.buttonPickColor.Location = new System.Drawing.Point(256, 344);
			this.buttonPickColor.Name = "buttonPickColor";
			this.buttonPickColor.Size = new System.Drawing.Size(75, 23);
			this.buttonPickColor.TabIndex = 31;
			this.buttonPickColor.Text = "&Pick Color...";
			this.buttonPickColor.Click += new System.EventHandler(this.buttonPickColor_Click);
			// textBoxInventoryLocation
			this.textBoxInventoryLocation.Location = new System.Drawing.Point(88, 432);
			this.textBoxInventoryLocation.Name = "textBoxInventoryLocation";
			this.textBoxInventoryLocation.Size = new System.Drawing.Size(240, 20);
			this.textBoxInventoryLocation.TabIndex = 33;
			this.textBoxInventoryLocation.Visible = false;
			this.textBoxInventoryLocation.TextChanged += new System.EventHandler(this.textBoxInventoryLocation_TextChanged);
			// labelInventoryLocation
			this.labelInventoryLocation.Location = new System.Drawing.Point(8, 432);
			this.labelInventoryLocation.Name = "labelInventoryLocation";
			this.labelInventoryLocation.Size = new System.Drawing.Size(80, 17);
			this.labelInventoryLocation.TabIndex = 32;
			this.labelInventoryLocation.Text = "Location:";
			this.labelInventoryLocation.Visible = false;
			// textBoxAmount
			this.textBoxAmount.Location = new System.Drawing.Point(88, 400);
			this.textBoxAmount.Name = "textBoxAmount";
			this.textBoxAmount.Size = new System.Drawing.Size(240, 20);
			this.textBoxAmount.TabIndex = 35;
			this.textBoxAmount.Visible = false;
			this.textBoxAmount.TextChanged += new System.EventHandler(this.textBoxAmount_TextChanged);
			// labelAmount
			this.labelAmount.Location = new System.Drawing.Point(8, 400);
			this.labelAmount.Name = "labelAmount";
			this.labelAmount.Size = new System.Drawing.Size(80, 17);
			this.labelAmount.TabIndex = 34;
			this.labelAmount.Text = "Amount:";
			this.labelAmount.Visible = false;
			// checkBoxIsInInventory
			this.checkBoxIsInInventory.Location = new System.Drawing.Point(120, 336);
			this.checkBoxIsInInventory.Name = "checkBoxIsInInventory";
			this.checkBoxIsInInventory.Size = new System.Drawing.Size(104, 24);
			this.checkBoxIsInInventory.TabIndex = 36;
			this.checkBoxIsInInventory.Text = "In Inventory?";
			this.checkBoxIsInInventory.Visible = false;
			// textBoxNotes
			this.textBoxNotes.Location = new System.Drawing.Point(88, 464);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
			this.textBoxNotes.TabIndex = 38;
			this.textBoxNotes.Visible = false;
			this.textBoxNotes.TextChanged += new System.EventHandler(this.textBoxNotes_TextChanged);
			// labelNotes
			this.labelNotes.Location = new System.Drawing.Point(8, 464);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Size = new System.Drawing.Size(80, 17);
			this.labelNotes.TabIndex = 37;
			this.labelNotes.Text = "Notes:";
			this.labelNotes.Visible = false;
			// comboBoxParent
			this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParent.ItemHeight = 13;
			this.comboBoxParent.Location = new System.Drawing.Point(88, 512);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
			this.comboBoxParent.TabIndex = 40;
			this.comboBoxParent.Visible = false;
			// labelParent
			this.labelParent.Location = new System.Drawing.Point(8, 512);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.TabIndex = 39;
			this.labelParent.Text = "Parent:";
			this.labelParent.Visible = false;
			// textBoxLastUpdated
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 544);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 42;
			this.textBoxLastUpdated.Visible = false;
			// labelLastUpdated
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 544);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 41;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = false;
			// buttonPicture
			this.buttonPicture.Location = new System.Drawing.Point(8, 576);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.Size = new System.Drawing.Size(75, 23);
			this.buttonPicture.TabIndex = 43;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Visible = false;
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			// IAddEditItemView
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 605);
			this.Controls.Add(this.labelNumber);
			this.Controls.Add(this.textBoxNumber);
			this.Controls.Add(this.labelUrl);
			this.Controls.Add(this.textBoxUrl);
			this.Controls.Add(this.buttonPicture);
			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.textBoxNotes);
			this.Controls.Add(this.textBoxAmount);
			this.Controls.Add(this.textBoxInventoryLocation);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.textBoxFileName);
			this.Controls.Add(this.textBoxDisplayName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelLastUpdated);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.checkBoxIsInInventory);
			this.Controls.Add(this.labelAmount);
			this.Controls.Add(this.labelInventoryLocation);
			this.Controls.Add(this.buttonPickColor);
			this.Controls.Add(this.numericUpDownBlue);
			this.Controls.Add(this.numericUpDownGreen);
			this.Controls.Add(this.numericUpDownRed);
			this.Controls.Add(this.checkBoxIsVariegated);
			this.Controls.Add(this.labelBlue);
			this.Controls.Add(this.labelGreen);
			this.Controls.Add(this.labelRed);
			this.Controls.Add(this.panelSwatch);
			this.Controls.Add(this.labelSwatch);
			this.Controls.Add(this.checkBoxIsIncluded);
			this.Controls.Add(this.listBoxSewingPatternKeywords);
			this.Controls.Add(this.comboBoxSewingPatternRating);
			this.Controls.Add(this.listBoxSewingPatternCategoryItems);
			this.Controls.Add(this.labelSewingPatternManufacturer);
			this.Controls.Add(this.comboBoxSewingPatternManufacturer);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "IAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Information";
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGreen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBlue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public virtual void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(this.currentMode == Mode.Add)
				{
					this.Text = "Add ";
				}
				else
				{
					this.Text = "Edit ";
				}

				// The caption becomes "Add  Item" or "Edit  Item" with two spaces, until
				// subclasses call SetText.
				this.Text += " Item";

				// Placement and fields are set before the first text box is chosen and the resize
				// handler runs, so that layout works on the loaded fields.
				this.SetLocation();
				this.SetFields();
				// This runs after SetFields, so any firstTextBox chosen inside a SetFields
				// override is replaced by textBoxName.
				this.firstTextBox = this.textBoxName;
				this.AddEditItemView_Resize(sender, e);

				// If Focus fails here, for example because the form is not yet visible, setFocus
				// stays false and the Activated handler tries again.
				this.SetFirstFocus();
			}
			catch(Exception ex1)
			{
				// The exception is logged and not rethrown, so the form still opens with whatever
				// setup steps had finished before the failure.
				this.errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex1.Message, ex1.StackTrace, ex1);
			}
		}

		/// <summary>
		/// Runs on every activation, but SetFirstFocus does nothing once a focus attempt has
		/// succeeded.
		/// </summary>
		public virtual void AddEditItemView_Activated(object sender, System.EventArgs e)
		{
			this.SetFirstFocus();
		}

		/// <summary>
		/// Called directly once from Load and then on every Resize event, so an override gets an
		/// initial layout pass as well as later ones.
		/// </summary>
		public virtual void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// The base ValidateForm returns true, so without an override OK always closes the dialog.
		/// </summary>
		public virtual void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool validated = this.ValidateForm();

			if(validated == true)
			{
				// The dialog closes with OK only when validation passes; otherwise it stays open
				// for correction.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// buttonCancel is also the form's CancelButton, so pressing Escape reaches this handler
		/// too.
		/// </summary>
		public virtual void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		public virtual void buttonPickColor_Click(object sender, System.EventArgs e)
		{
			this.colorDialog1 = new ColorDialog();

			this.colorDialog1.AnyColor = true;
			this.colorDialog1.FullOpen = true;
			
			// The controls are public and may be replaced or left unset, so the dialog only opens
			// when all three colour spinners exist.
			if(this.numericUpDownRed != null && this.numericUpDownGreen != null && this.numericUpDownBlue != null)
			{
				// The dialog opens on the colour currently in the three spinners.
				this.colorDialog1.Color = Color.FromArgb(Convert.ToInt32(this.numericUpDownRed.Value), Convert.ToInt32(this.numericUpDownGreen.Value), Convert.ToInt32(this.numericUpDownBlue.Value));

				// The dialog result is not checked, so Cancel writes back the starting colour and
				// leaves the values unchanged.
				this.colorDialog1.ShowDialog();
                
				// R, G and B are bytes, so each conversion gives a value from 0 to 255 that fits
				// the spinners' range.
				this.numericUpDownRed.Value = Convert.ToInt32(this.colorDialog1.Color.R);
				this.numericUpDownGreen.Value = Convert.ToInt32(this.colorDialog1.Color.G);
				this.numericUpDownBlue.Value = Convert.ToInt32(this.colorDialog1.Color.B);
				// The swatch background is rebuilt from the spinner values just written, so it
				// matches them exactly.
				this.panelSwatch.BackColor = Color.FromArgb(Convert.ToInt32(this.numericUpDownRed.Value), Convert.ToInt32(this.numericUpDownGreen.Value), Convert.ToInt32(this.numericUpDownBlue.Value));

				// The swatch Tag stores the colour as "R,G,B" text, for example "255,128,0".
				this.panelSwatch.Tag = this.numericUpDownRed.Value.ToString() + "," + this.numericUpDownGreen.Value.ToString() + "," + this.numericUpDownBlue.Value.ToString();
			}
		}

		/// <summary>
		/// Attached to the Picture button in InitializeComponent; the base does nothing.
		/// </summary>
		public virtual void buttonPicture_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Attached to the amount box in InitializeComponent; the base does nothing, so typing
		/// there, in the location box or in the notes box does not set IsDirty unless an override
		/// calls control_Changed.
		/// </summary>
		public virtual void textBoxAmount_TextChanged(object sender, System.EventArgs e)
		{

		}

		public virtual void textBoxInventoryLocation_TextChanged(object sender, System.EventArgs e)
		{

		}

		public virtual void textBoxNotes_TextChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// InitializeComponent attaches none of the handlers from here through the resize handlers
		/// below; those that call control_Changed only take effect once attached.
		/// </summary>
		public virtual void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		public virtual void linkLabelSewingPatternCategoryItems_Click(object sender, System.EventArgs e)
		{
			
		}

		public virtual void linkLabelSewingPatternKeywords_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Each selection change counts as an edit: it sets IsDirty and refreshes the controller's
		/// menus.
		/// </summary>
		public virtual void comboBoxSewingPatternManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		public virtual void comboBoxSewingPattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		public virtual void numericUpDownAmount_ValueChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		public virtual void comboBoxSewingPatternSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		/// <summary>
		/// Every change handler comes through here so that the dirty flag and the controller's menu
		/// state stay in step.
		/// </summary>
		public virtual void control_Changed(object sender, System.EventArgs e)
		{
			this.IsDirty = true;
			if(this.addEditItemController != null)
			{
				// This calls the controller's parameterless overload, while EnableMenuItems below
				// passes the dirty flag explicitly.
				this.addEditItemController.EnableMenuItems();
			}
		}

		public virtual void checkedListBoxSewingPatternKeywords_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		/// <summary>
		/// ItemCheck fires before the new check state is applied, so only the fact of a change is
		/// recorded here, not the resulting state.
		/// </summary>
		public virtual void checkedListBoxSewingPatternKeywords_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{

			this.control_Changed(sender, e);
		}

		public virtual void checkedListBoxSewingPatternCategoryItems_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		public virtual void checkedListBoxSewingPatternCategoryItems_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			this.control_Changed(sender, e);
		}

		public virtual void comboBoxSewingPatternRating_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		public virtual void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
			this.control_Changed(sender, e);
		}

		public virtual void groupBoxSewingPattern_Resize(object sender, System.EventArgs e)
		{
			
		}

		public virtual void groupBoxDetails_Resize(object sender, System.EventArgs e)
		{
			
		}

		public virtual void SetFirstFocus()
		{
			// Focus is only set once per form, so later activations do not move the caret back to
			// the first field.
			if(this.setFocus == false)
			{
				if(this.firstTextBox != null)
				{
					// setFocus takes the result of Focus, so a failed attempt leaves it false and
					// the next activation tries again.
					this.setFocus = this.firstTextBox.Focus();
					// A zero-length selection at position 0 puts the caret at the start without
					// highlighting any text.
					firstTextBox.Select(0,0);
				}

				// When both a first text box and a first numeric box are set, the numeric box is
				// focused last and keeps the focus.
				if(this.firstNumericUpDown != null)
				{
					this.setFocus = this.firstNumericUpDown.Focus();
					firstNumericUpDown.Select(0,0);
				}
			}
		}

		/// <summary>
		/// The base reports success; in Edit mode SetText(string) returns whatever this returns.
		/// </summary>
		public virtual bool SetData()
		{
			bool OK = true;
			return OK;
		}

		public void SetMode(string modeText)
		{
			// Any text other than "add", in any case, selects Edit mode; a null modeText throws.
			if(modeText.ToLower() == "add")
			{
				this.currentMode = Mode.Add;
			}
			else
			{
				this.currentMode = Mode.Edit;
			}
		}

		/// <summary>
		/// Parses the mode as the one-argument overload does and also sets currentID.
		/// </summary>
		public void SetMode(string modeText, int currentid)
		{
			if(modeText.ToLower() == "add")
			{
				this.currentMode = Mode.Add;
				// In Add mode the given ID is ignored and the current ID is reset to 0.
				this.currentID = 0;
			}
			else
			{
				this.currentMode = Mode.Edit;
				this.currentID = currentid;
			}
		}

		/// <summary>
		/// Called by Load before focus and layout; the base returns true and Load ignores the
		/// result.
		/// </summary>
		public virtual bool SetFields()
		{
			bool OK = true;
			
			return OK;
		}

		public virtual void LoadSewingPatternRatingComboBox()
		{
		}

		public virtual void LoadSewingPatternSizesComboBox()
		{
		}
	
		/// <summary>
		/// The base always passes, so buttonOK_Click closes the dialog unless an override returns
		/// false.
		/// </summary>
		public virtual bool ValidateForm()
		{
			return true;
		}

		/// <summary>
		/// With no controller, every duplicate check reports that the name is not found.
		/// </summary>
		public bool IsDuplicateName(int categoryID, string categoryName)
		{
			bool found = false;

			if(this.addEditItemController != null)
			{
				found = this.addEditItemController.IsDuplicateName(categoryID, categoryName);
			}
			
			return found;
		}

		/// <summary>
		/// Same fallback as the overload above when there is no controller, checking only a name.
		/// </summary>
		public virtual bool IsDuplicateName(string newName)
		{
			bool found = false;

			if(this.addEditItemController != null)
			{
				found = this.addEditItemController.IsDuplicateName(newName);
			}
			
			return found;
		}

		/// <summary>
		/// Empty hook; note that its parameters come in the order embedded image, then file name.
		/// </summary>
		public virtual void UpdatePicture(string embeddedImage, string imageFileName)
		{
		}

		/// <summary>
		/// Each call opens a separate non-modal picture window owned by the parent form.
		/// </summary>
		public void OpenPictureForm(string imageFileName, string embeddedImage)
		{
			PictureForm pictureForm = null;
			// The file name is passed before the embedded image, the reverse of UpdatePicture's
			// parameter order.
			pictureForm = new PictureForm(imageFileName, embeddedImage, this.mdiParent, this.currentModule);

			pictureForm.Show(mdiParent);
			// Dropping the local reference does not close the window, and nothing here keeps a
			// reference to it afterwards.
			pictureForm = null;
		}

		public void SetLocation()
		{
			if(this.mdiParent == null)
			{
				// Without a parent the dialog is placed at a fixed offset from the top-left
				// corner.
				this.Location = new Point(50, 50);
			}
			else
			{
				// The form is centred inside the parent's client area; for example, a parent
				// 1000x800 and this form 336x605 give an offset of (332, 97) from the client area's
				// top-left corner on screen.
				Point tempOrigin = this.mdiParent.PointToScreen(Point.Empty);
				// When the form is wider than the parent's client area the offset goes negative: a
				// client width of 300 and a form of 336 give (300 - 336) / 2 = -18, placing the
				// form 18 pixels left of the client area.
				int tempX = tempOrigin.X + (this.mdiParent.ClientSize.Width - this.ClientSize.Width) / 2;
				int tempY = tempOrigin.Y + (this.mdiParent.ClientSize.Height - this.ClientSize.Height) / 2;

				this.Location = new Point(tempX, tempY);
			}
		}

		/// <summary>
		/// This only parses the name; the form's current mode is left as it is.
		/// </summary>
		public Mode GetMode(string modeName)
		{
			Mode mode = Mode.Add;

			// Same rule as SetMode: a null name throws, and any text other than "add" in any case
			// gives Edit.
			if(modeName.ToLower() == "add")
			{
				mode = Mode.Add;
			}
			else
			{
				mode = Mode.Edit;
			}

			return mode;
		}

		public void SetText()
		{
			// Unlike SetText(string), this neither stamps the last-updated box nor calls SetData.
			if(this.currentMode == Mode.Add)
			{
				this.Text = "Add ";
			}
			else
			{
				this.Text = "Edit ";
			}
			// The caption gets "Add" or "Edit", then a space and the item name; with an empty
			// itemName it ends in spaces.
			this.Text = this.Text + " " + this.itemName;
		}

		/// <summary>
		/// In Add mode this stamps the current local date and time into the last-updated box; in
		/// Edit mode the result comes from SetData.
		/// </summary>
		public bool SetText(string name)
		{
			bool OK = false;

			if(this.currentMode == Mode.Add)
			{
				this.Text = "Add";
				if(this.textBoxLastUpdated != null)
				{
					// The date and time text follows the current culture's short date and short
					// time patterns.
					this.textBoxLastUpdated.Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
				}

				OK = true;
			}
			else
			{
				this.Text = "Edit";
				// In Edit mode the return value is SetData's result, which the base always reports
				// as true.
				OK = this.SetData();
			}
			
			// Here one space joins the mode word and the name, for example "Add Widget", unlike
			// the two-space caption built in Load.
			this.Text += " " + name;

			return OK;
		}

		public virtual void SetCategoryItemsData()
		{
		}

		public virtual void SetKeywordsData()
		{
		}

		public virtual void LoadSewingPatternManufacturerComboBox()
		{

		}

		public virtual void LoadParentComboBox()
		{
		}

		public virtual void LoadSewingPatternComboBox()
		{

		}
	
		public virtual void LoadRatingsComboBox(ComboBoxExView comboBox, int ratingID)
		{
			// Loading the combo box can fire selection-change handlers that mark the form dirty;
			// the flag is saved here and restored at the end so that merely populating ratings
			// never counts as a user edit.
			bool previousIsDirty = this.isDirty;
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			// This instance supplies the table, column names and loading for the ratings view
			// below.
			Ratings dbRatings = new Ratings();
			// The ratings table is loaded once and reused on later calls; set ratingsDataTable to
			// null to force a reload.
			if(this.ratingsDataTable == null)
			{
				this.ratingsDataTable = dbRatings.Load();
			}

			if(this.addEditItemController != null)
			{
				// The controller builds the image list from the same cached table that feeds the
				// combo box items.
				ImageList imageList = this.addEditItemController.LoadRatingsImageList(this.ratingsDataTable);
				if(imageList != null)
				{
					// ImageList is cleared before the new list is assigned so the owner-drawn
					// combo box drops its old images before taking the new ones.
					comboBox.ImageList = null;

					comboBox.ImageList = imageList;
					// With the fixed owner-draw mode set by ComboBoxExView, this one height
					// applies to every row.
					comboBox.ItemHeight = imageList.ImageSize.Height;
					// The width leaves 18 pixels beyond the image for the drop-down arrow; for
					// example, a 100-pixel-wide rating image gives a 118-pixel combo box.
					comboBox.Width = imageList.ImageSize.Width + 18;
					// MaxDropDownItems is only set from a non-empty list, so an empty image list
					// leaves the default drop-down height.
					if(imageList.Images.Count > 0)
					{
						comboBox.MaxDropDownItems = imageList.Images.Count;
					}
				}

				// Items are added without clearing the list, so calling this twice on the same
				// combo box adds every rating again.
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

				string tableName = dbRatings.TABLE_NAME;
				string orderByText = dbRatings.FIELD_RATINGVALUE + " DESC";
				// The deleted flag is converted to Boolean inside the filter expression so rows
				// compare correctly whatever column type holds it; deleted ratings are left out.
				string filterText = "Convert(" + dbRatings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";

				// CurrentRows also leaves out rows whose DataRow state is Deleted, in addition to
				// rows filtered out by the deleted flag.
				DataView ratingsDataView = new DataView(this.ratingsDataTable, filterText, orderByText, DataViewRowState.CurrentRows );

				if(ratingsDataView != null)
				{
					for(int i = 0; i < ratingsDataView.Count; i++)
					{
						DataRow row = ratingsDataView[i].Row;

						// Names are trimmed before display, so padded database text shows without
						// trailing spaces.
						string ratingName = row[dbRatings.FIELD_RATINGNAME].ToString().Trim();

						// The item's image index is its position in the sorted view, not the
						// rating ID, so the image list must be built in the same
						// highest-value-first order.
						comboBox.Items.Add(new ComboBoxExItemView(ratingName, i));
				        
						// An empty ID cell becomes "" here, which makes Convert.ToInt32 throw a
						// FormatException.
						int tempRatingID = Convert.ToInt32(row[dbRatings.FIELD_RATINGID].ToString());
						// For example, with three non-deleted ratings and ratingID matching the
						// second row in the sorted view, that item gets image index 1 and, on an
						// empty combo box, is selected at index 1.
						if(tempRatingID == ratingID)
						{
							// The last added item is selected when its ID matches, so a rating ID
							// that is not present or is deleted leaves the previous selection
							// unchanged.
							comboBox.SelectedIndex = comboBox.Items.Count - 1;
						}
					}
				}
				ratingsDataView = null;
			}

			// Writing to the field instead of IsDirty restores the flag without going through the
			// property setter.
			this.isDirty = previousIsDirty;
			dbRatings = null;
			commonFormFunctions = null;
		}

		/// <summary>
		/// The base reports that nothing was saved, so an override must return true on success.
		/// </summary>
		public virtual bool Save()
		{
			bool saved = false;

			return saved;
		}

		/// <summary>
		/// The base treats every field as filled in.
		/// </summary>
		public virtual bool ValidateRequiredFields()
		{
			return true;
		}

		/// <summary>
		/// Empty hook; the page setup, preview, print dialog and printer settings are passed in for
		/// overrides to use.
		/// </summary>
		public virtual void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e, System.Windows.Forms.PageSetupDialog pageSetupDialog, System.Windows.Forms.PrintPreviewDialog printPreviewDialog, System.Windows.Forms.PrintDialog printDialog, System.Drawing.Printing.PrinterSettings printerSettings)
		{
			
		}

		public virtual void setHeaderInfo()
		{

		}

		public virtual void setPageDataInfo()
		{

		}

		/// <summary>
		/// Passes the current dirty flag, so the controller can enable or disable save-related
		/// menus to match it.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			if(this.addEditItemController != null)
			{
				this.addEditItemController.EnableMenuItems(this.isDirty);
			}
		}

		/// <summary>
		/// Returns 0 when there is no controller, the same value used below as the default category
		/// ID.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int id = 0;

			if(this.addEditItemController != null)
			{
				id = this.addEditItemController.GetCategoryID(categoryName);
			}

			return id;
		}

		/// <summary>
		/// Returns the dialog result; the list receives only the new name, and only when the
		/// controller reports that the save succeeded.
		/// </summary>
		public DialogResult OpenCategoryItemAddEditItemViewForm(System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox)
		{
			DialogResult returnValue;

			// A new category dialog is opened modally only when none is open; the new item name is
			// appended to the given list only when the controller saves it.
			if(this.categoryItemAddEditItemView == null)
			{
				int tempCategoryID = 0;
				// Without a controller the new category dialog is opened with category ID 0.
				if(this.addEditItemController != null)
				{
					// New categories made from this form always belong to the category found under
					// the name "SewingPatterns".
					tempCategoryID = this.addEditItemController.GetCategoryID("SewingPatterns");
				}

				this.categoryItemAddEditItemView = new QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView.CategoryItemAddEditItemView("Add", tempCategoryID, this.mdiParent, this.currentModule);

				// ShowDialog blocks until the user closes the category dialog.
				this.categoryItemAddEditItemView.ShowDialog(mdiParent);
				returnValue = this.categoryItemAddEditItemView.DialogResult;

				if(returnValue == DialogResult.OK)
				{
					string tempParent = "";
					// The parent selection may be empty, so an empty string is passed as the
					// parent in that case.
					if(this.categoryItemAddEditItemView.comboBoxParent.SelectedItem != null)
					{
						tempParent = this.categoryItemAddEditItemView.comboBoxParent.SelectedItem.ToString();
					}
					// The dialog is closed but not yet disposed, so its controls can still be
					// read.
					string tempName = this.categoryItemAddEditItemView.textBoxName.Text;
					string tempDescription = this.categoryItemAddEditItemView.textBoxDescription.Text;
					// The image file name and embedded image are read from the dialog's labels,
					// not from text boxes.
					string tempFileName = this.categoryItemAddEditItemView.labelImageFileName.Text;
					string tempEmbeddedImage = this.categoryItemAddEditItemView.labelEmbeddedImage.Text;

					bool success = false;

					if(this.addEditItemController != null)
					{
						success = this.addEditItemController.SaveCategoryItem(tempParent, tempName, tempDescription, tempFileName, tempEmbeddedImage);
					}

					if(success == true)
					{
						// The name is appended unchecked; the check state of the list is not
						// changed.
						categoryItemsCheckedListBox.Items.Add(tempName);
						if(this.currentModule != null)
						{
							// The module's panel is refreshed so the new category shows up outside
							// this dialog too.
							this.currentModule.UpdateAvailablePanel();
						}
					}
				}

                this.categoryItemAddEditItemView.Dispose();
                // The reference is cleared so the next call opens a fresh dialog.
                this.categoryItemAddEditItemView = null;
			}
			else
			{
				// With a dialog already held, it is only brought forward and its current
				// DialogResult is read; it is not shown again.
				this.categoryItemAddEditItemView.BringToFront();
				returnValue = this.categoryItemAddEditItemView.DialogResult;

				if(returnValue == DialogResult.OK)
				{
					string tempParent = this.categoryItemAddEditItemView.comboBoxParent.SelectedItem.ToString();
					string tempName = this.categoryItemAddEditItemView.textBoxName.Text;
					string tempDescription = this.categoryItemAddEditItemView.textBoxDescription.Text;
					string tempFileName = this.categoryItemAddEditItemView.labelImageFileName.Text;
					string tempEmbeddedImage = this.categoryItemAddEditItemView.labelEmbeddedImage.Text;

					bool success = false;

					if(this.addEditItemController != null)
					{
						success = this.addEditItemController.SaveCategoryItem(tempParent, tempName, tempDescription, tempFileName, tempEmbeddedImage);
					}

					if(success == true)
					{
						categoryItemsCheckedListBox.Items.Add(tempName);
						if(this.currentModule != null)
						{
							this.currentModule.UpdateAvailablePanel();
						}
					}
				}

                this.categoryItemAddEditItemView = null;
			}

			return returnValue;
		}

		public DialogResult OpenKeywordAddEditItemViewForm(System.Windows.Forms.CheckedListBox keywordsCheckedListBox)
		{
			DialogResult returnValue;
			
			// The keyword dialog is built with currentModuleID, which defaults to 0, while the
			// category dialog gets its ID from the controller.
			if(this.keywordAddEditItemView == null)
			{
				// The keyword dialog is disposed when the using block ends; its name is read
				// before that, while the text box still exists.
				using(this.keywordAddEditItemView = new KeywordAddEditItemView("Add", this.currentModuleID, this.mdiParent, this.currentModule))
				{
					// The keyword dialog is modal, so the result below is read after the user
					// closes it.
					this.keywordAddEditItemView.ShowDialog(this.mdiParent);
					returnValue = this.keywordAddEditItemView.DialogResult;

					if(returnValue == DialogResult.OK)
					{
						string tempName = this.keywordAddEditItemView.textBoxName.Text;

						bool success = false;

						if(this.addEditItemController != null)
						{
							// Only the keyword name is saved; the list gets the name only when the
							// controller reports success.
							success = this.addEditItemController.SaveKeyword(tempName);
						}

						if(success == true)
						{
							keywordsCheckedListBox.Items.Add(tempName);
						}
					}
				}

				// The field still refers to the disposed dialog after the using block, so it is
				// cleared here.
				this.keywordAddEditItemView = null;
			}
			else
			{
				// As in the category method, a held dialog is only brought forward and its
				// existing result used.
				this.keywordAddEditItemView.BringToFront();
				returnValue = this.keywordAddEditItemView.DialogResult;

				if(returnValue == DialogResult.OK)
				{
					string tempName = this.keywordAddEditItemView.textBoxName.Text;

					bool success = false;

					if(this.addEditItemController != null)
					{
						success = this.addEditItemController.SaveKeyword(tempName);
					}

					if(success == true)
					{
						keywordsCheckedListBox.Items.Add(tempName);
					}
				}

                this.keywordAddEditItemView = null;
			}

			return returnValue;
		}
	
		/// <summary>
		/// Shows a message with a single OK button, owned by this form, and returns the helper's
		/// result.
		/// </summary>
		public DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			DialogResult returnValue = commonFormFunctions.MsgBox(this, message, caption, System.Windows.Forms.MessageBoxButtons.OK);
			commonFormFunctions = null;
			return returnValue;
		}

		/// <summary>
		/// Returns null when there is no controller; otherwise the controller decodes the embedded
		/// image text.
		/// </summary>
		public virtual System.Drawing.Image GetDecodedImage(string embeddedImage)
		{
			System.Drawing.Image image = null;

			if(this.addEditItemController != null)
			{
				image = this.addEditItemController.GetDecodedImage(embeddedImage);
			}

			return image;
		}

		/// <summary>
		/// Without a controller every string counts as not a number.
		/// </summary>
		public bool isNumber(string strNumber)
		{
			bool is_number = false;

			if(this.addEditItemController != null)
			{
				is_number = this.addEditItemController.isNumber(strNumber);
			}

			return is_number;
		}
	}
}
