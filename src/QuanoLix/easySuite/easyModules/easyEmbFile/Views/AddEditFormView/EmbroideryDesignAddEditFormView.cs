/*
 * Edits one embroidery design record in a Windows Forms view that inherits its shared state and
 * helpers from IAddEditFormView and leaves data access to EmbroideryDesignAddEditFormController.
 * On load, the controller fetches the record, the category, keyword and rating controls are
 * filled, and SetData copies an existing row into the controls. SetData converts width and height
 * when the unit stored with the row differs from the module preference. Resize places every
 * control relative to controls already placed. Save gathers the control values, passes them and
 * the list controls to the controller, then refreshes the id and timestamp and updates the
 * module's available panel. Print fills header and name/value string arrays and hands paging to
 * AddEditFormPrintView.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditFormController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView
{
	/// <summary>
	/// Add/Edit form for an Embroidery Design.
	/// </summary>
	public class EmbroideryDesignAddEditFormView : IAddEditFormView
	{
		/// <summary>
		/// Module tag passed to errorLogger.LogError, so exceptions logged from this form can be
		/// traced back to it.
		/// </summary>
		private const string MODULENAME = "EmbroideryDesignAddEditFormView.cs";
		/// <summary>
		/// Link rows between this design and its categories, loaded by SetCategoryItemsData for the
		/// current module and design id; null until that runs, and replaced on each call.
		/// </summary>
		public DataTable moduleItemCategoryItemsDataTable;
		/// <summary>
		/// Keyword link rows for this design, loaded and replaced by SetKeywordsData in the same
		/// way as the category links.
		/// </summary>
		public DataTable moduleItemKeywordsDataTable;
		/// <summary>
		/// Print helper kept across successive Print calls of one print job, so its paging state
		/// carries from page to page; Print sets it back to null once the last page is printed.
		/// </summary>
		public AddEditFormPrintView addEditFormPrintView;
		public string delimStr = ",";

        /// <summary>
        /// Builds the form for the design with the given id; Save treats an id of 0 as a new
        /// record. The module may be null, in which case currentModuleID keeps its inherited value
        /// and the later preference lookups fall back to their defaults.
        /// </summary>
        public EmbroideryDesignAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            // The controller gets the same id, parent and module. AddEditFormView_Load later asks
            // it to load the record and chooses between Add and Edit from the controller's
            // currentDataRow, not the form's own.
            addEditFormController = new EmbroideryDesignAddEditFormController(currentid, mdiparent, currentmodule);
		}

        /// <summary>
        /// Same as the other constructor, but it also receives a data row for the design.
        /// </summary>
        public EmbroideryDesignAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
		{
			InitializeComponent();

			currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            // Stored on the form only; the Add or Edit choice in AddEditFormView_Load reads the
            // controller's currentDataRow, which LoadEmbroideryDesignData fills.
            currentDataRow = currentdatarow;
            addEditFormController = new EmbroideryDesignAddEditFormController(currentid, mdiparent, currentmodule);
		}

        //Windows Form Designer generated code

        //NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
        public override void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EmbroideryDesignAddEditFormView));

            this.labelNameRequired = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelFileLocationRequired = new System.Windows.Forms.Label();
            this.labelFileLocation = new System.Windows.Forms.Label();
            this.textBoxFileLocation = new System.Windows.Forms.TextBox();
            this.buttonOpenFileLocation = new System.Windows.Forms.Button();
            this.buttonOpenInEditor = new System.Windows.Forms.Button();
            this.labelStitchCount = new System.Windows.Forms.Label();
            this.numericUpDownStitchCount = new System.Windows.Forms.NumericUpDown();
            this.labelDesignSize = new System.Windows.Forms.Label();
            this.labelDesignSize_Width = new System.Windows.Forms.Label();
            this.textBoxDesignSize_Width = new System.Windows.Forms.TextBox();
            this.labelDesignSize_Height = new System.Windows.Forms.Label();
            this.textBoxDesignSize_Height = new System.Windows.Forms.TextBox();
            this.labelDesignedBy = new System.Windows.Forms.Label();
            this.textBoxDesignedBy = new System.Windows.Forms.TextBox();
            this.labelCompanyName = new System.Windows.Forms.Label();
            this.textBoxCompanyName = new System.Windows.Forms.TextBox();
            this.labelEmbroideryDesignRating = new System.Windows.Forms.Label();
            this.comboBoxEmbroideryDesignRating = new QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView.ComboBoxExView();
            this.labelEmbroideryDesignCategoryItemsRequired = new System.Windows.Forms.Label();
            this.linkLabelEmbroideryDesignCategoryItems = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxEmbroideryDesignCategoryItems = new System.Windows.Forms.CheckedListBox();
            this.linkLabelEmbroideryDesignKeywords = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxEmbroideryDesignKeywords = new System.Windows.Forms.CheckedListBox();
            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelNameRequired
            // 
            this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
            this.labelNameRequired.Name = "labelNameRequired";
            this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
            this.labelNameRequired.TabIndex = 0;
            this.labelNameRequired.TabStop = false;
            this.labelNameRequired.Text = "*";
            this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
            this.labelNameRequired.Visible = true;
            this.labelNameRequired.AutoSize = true;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 10);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(80, 17);
            this.labelName.TabIndex = 1;
            this.labelName.TabStop = false;
            this.labelName.Text = "Name:";
            this.labelName.Visible = true;
            this.labelName.AutoSize = true;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(88, 8);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.TabStop = true;
            this.textBoxName.Text = "";
            this.textBoxName.Visible = true;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.AutoSize = true;
            // 
            // labelFileLocationRequired
            // 
            this.labelFileLocationRequired.Location = new System.Drawing.Point(2, 38);
            this.labelFileLocationRequired.Name = "labelFileLocationRequired";
            this.labelFileLocationRequired.Size = new System.Drawing.Size(6, 17);
            this.labelFileLocationRequired.TabIndex = 3;
            this.labelFileLocationRequired.TabStop = false;
            this.labelFileLocationRequired.Text = "*";
            this.labelFileLocationRequired.ForeColor = System.Drawing.Color.Red;
            this.labelFileLocationRequired.Visible = true;
            this.labelFileLocationRequired.AutoSize = true;
            // 
            // labelFileLocation
            // 
            this.labelFileLocation.Location = new System.Drawing.Point(8, 38);
            this.labelFileLocation.Name = "labelFileLocation";
            this.labelFileLocation.Size = new System.Drawing.Size(80, 17);
            this.labelFileLocation.TabIndex = 4;
            this.labelFileLocation.TabStop = false;
            this.labelFileLocation.Text = "File Location:";
            this.labelFileLocation.Visible = true;
            this.labelFileLocation.AutoSize = true;
            // 
            // textBoxFileLocation
            // 
            this.textBoxFileLocation.Location = new System.Drawing.Point(88, 36);
            this.textBoxFileLocation.Name = "textBoxFileLocation";
            this.textBoxFileLocation.Size = new System.Drawing.Size(240, 20);
            this.textBoxFileLocation.TabIndex = 5;
            this.textBoxFileLocation.TabStop = true;
            this.textBoxFileLocation.Text = "";
            this.textBoxFileLocation.Visible = true;
            this.textBoxFileLocation.TextChanged += new System.EventHandler(this.textBoxFileLocation_TextChanged);
            this.textBoxFileLocation.AutoSize = true;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(328, 36);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 6;
            this.buttonBrowse.TabStop = true;
            this.buttonBrowse.Text = "&Browse";
            this.buttonBrowse.Visible = true;
            this.buttonBrowse.AutoSize = true;
            this.buttonBrowse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonOpenFileLocation
            // 
            this.buttonOpenFileLocation.Location = new System.Drawing.Point(328, 36);
            this.buttonOpenFileLocation.Name = "buttonOpenFileLocation";
            this.buttonOpenFileLocation.Size = new System.Drawing.Size(115, 23);
            this.buttonOpenFileLocation.TabIndex = 7;
            this.buttonOpenFileLocation.TabStop = true;
            this.buttonOpenFileLocation.Text = "&Open File Location";
            this.buttonOpenFileLocation.Visible = true;
            this.buttonOpenFileLocation.Click += new System.EventHandler(this.buttonOpenFileLocation_Click);
            this.buttonOpenFileLocation.AutoSize = true;
            this.buttonOpenFileLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // buttonOpenInEditor
            // 
            this.buttonOpenInEditor.Location = new System.Drawing.Point(328, 36);
            this.buttonOpenInEditor.Name = "buttonOpenInEditor";
            this.buttonOpenInEditor.Size = new System.Drawing.Size(85, 23);
            this.buttonOpenInEditor.TabIndex = 8;
            this.buttonOpenInEditor.TabStop = true;
            this.buttonOpenInEditor.Text = "Open In &Editor";
            this.buttonOpenInEditor.Visible = true;
            this.buttonOpenInEditor.Click += new System.EventHandler(this.buttonOpenInEditor_Click);
            this.buttonOpenInEditor.AutoSize = true;
            this.buttonOpenInEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // labelStitchCount
            // 
            this.labelStitchCount.Location = new System.Drawing.Point(8, 38);
            this.labelStitchCount.Name = "labelStitchCount";
            this.labelStitchCount.Size = new System.Drawing.Size(80, 17);
            this.labelStitchCount.TabIndex = 9;
            this.labelStitchCount.TabStop = false;
            this.labelStitchCount.Text = "Stitch Count:";
            this.labelStitchCount.Visible = true;
            this.labelStitchCount.AutoSize = true;
            // 
            // numericUpDownStitchCount
            // 
            this.numericUpDownStitchCount.Location = new System.Drawing.Point(88, 36);
            this.numericUpDownStitchCount.Name = "numericUpDownStitchCount";
            this.numericUpDownStitchCount.Size = new System.Drawing.Size(240, 20);
            this.numericUpDownStitchCount.TabIndex = 10;
            this.numericUpDownStitchCount.TabStop = true;
            this.numericUpDownStitchCount.Text = "";
            this.numericUpDownStitchCount.Visible = true;
            this.numericUpDownStitchCount.Minimum = 0;
            this.numericUpDownStitchCount.Maximum = 1000000;
            this.numericUpDownStitchCount.ValueChanged += new System.EventHandler(this.numericUpDownStitchCount_ValueChanged);
            this.numericUpDownStitchCount.AutoSize = true;
            // 
            // labelDesignSize
            // 
            this.labelDesignSize.Location = new System.Drawing.Point(8, 38);
            this.labelDesignSize.Name = "labelDesignSize";
            this.labelDesignSize.Size = new System.Drawing.Size(70, 17);
            this.labelDesignSize.TabIndex = 11;
            this.labelDesignSize.TabStop = false;
            this.labelDesignSize.Text = "Design Size:";
            this.labelDesignSize.Visible = true;
            this.labelDesignSize.AutoSize = true;
            // 
            // labelDesignSize_Width
            // 
            this.labelDesignSize_Width.Location = new System.Drawing.Point(8, 38);
            this.labelDesignSize_Width.Name = "labelDesignSize_Width";
            this.labelDesignSize_Width.Size = new System.Drawing.Size(85, 17);
            this.labelDesignSize_Width.TabIndex = 12;
            this.labelDesignSize_Width.TabStop = false;
            this.labelDesignSize_Width.Text = "Width:";
            this.labelDesignSize_Width.Visible = true;
            this.labelDesignSize_Width.AutoSize = true;
            // 
            // textBoxDesignSize_Width
            // 
            this.textBoxDesignSize_Width.Location = new System.Drawing.Point(88, 36);
            this.textBoxDesignSize_Width.Name = "textBoxDesignSize_Width";
            this.textBoxDesignSize_Width.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignSize_Width.TabIndex = 13;
            this.textBoxDesignSize_Width.TabStop = true;
            this.textBoxDesignSize_Width.Text = "";
            this.textBoxDesignSize_Width.Visible = true;
            this.textBoxDesignSize_Width.TextChanged += new System.EventHandler(this.textBoxDesignSize_Width_TextChanged);
            this.textBoxDesignSize_Width.AutoSize = true;
            // 
            // labelDesignSize_Height
            // 
            this.labelDesignSize_Height.Location = new System.Drawing.Point(8, 38);
            this.labelDesignSize_Height.Name = "labelDesignSize_Height";
            this.labelDesignSize_Height.Size = new System.Drawing.Size(85, 17);
            this.labelDesignSize_Height.TabIndex = 14;
            this.labelDesignSize_Height.TabStop = false;
            this.labelDesignSize_Height.Text = "Height:";
            this.labelDesignSize_Height.Visible = true;
            this.labelDesignSize_Height.AutoSize = true;
            // 
            // textBoxDesignSize_Height
            // 
            this.textBoxDesignSize_Height.Location = new System.Drawing.Point(88, 36);
            this.textBoxDesignSize_Height.Name = "textBoxDesignSize_Height";
            this.textBoxDesignSize_Height.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignSize_Height.TabIndex = 15;
            this.textBoxDesignSize_Height.TabStop = true;
            this.textBoxDesignSize_Height.Text = "";
            this.textBoxDesignSize_Height.Visible = true;
            this.textBoxDesignSize_Height.TextChanged += new System.EventHandler(this.textBoxDesignSize_Height_TextChanged);
            this.textBoxDesignSize_Height.AutoSize = true;
            // 
            // labelDesignedBy
            // 
            this.labelDesignedBy.Location = new System.Drawing.Point(8, 38);
            this.labelDesignedBy.Name = "labelDesignedBy";
            this.labelDesignedBy.Size = new System.Drawing.Size(80, 17);
            this.labelDesignedBy.TabIndex = 16;
            this.labelDesignedBy.TabStop = false;
            this.labelDesignedBy.Text = "Designed By:";
            this.labelDesignedBy.Visible = true;
            this.labelDesignedBy.AutoSize = true;
            // 
            // textBoxDesignedBy
            // 
            this.textBoxDesignedBy.Location = new System.Drawing.Point(88, 36);
            this.textBoxDesignedBy.Name = "textBoxDesignedBy";
            this.textBoxDesignedBy.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignedBy.TabIndex = 17;
            this.textBoxDesignedBy.TabStop = true;
            this.textBoxDesignedBy.Text = "";
            this.textBoxDesignedBy.Visible = true;
            this.textBoxDesignedBy.TextChanged += new System.EventHandler(this.textBoxDesignedBy_TextChanged);
            this.textBoxDesignedBy.AutoSize = true;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.Location = new System.Drawing.Point(8, 38);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(80, 17);
            this.labelCompanyName.TabIndex = 18;
            this.labelCompanyName.TabStop = false;
            this.labelCompanyName.Text = "Company:";
            this.labelCompanyName.Visible = true;
            this.labelCompanyName.AutoSize = true;
            // 
            // textBoxCompanyName
            // 
            this.textBoxCompanyName.Location = new System.Drawing.Point(88, 36);
            this.textBoxCompanyName.Name = "textBoxCompanyName";
            this.textBoxCompanyName.Size = new System.Drawing.Size(240, 20);
            this.textBoxCompanyName.TabIndex = 19;
            this.textBoxCompanyName.TabStop = true;
            this.textBoxCompanyName.Text = "";
            this.textBoxCompanyName.Visible = true;
            this.textBoxCompanyName.TextChanged += new System.EventHandler(this.textBoxCompanyName_TextChanged);
            this.textBoxCompanyName.AutoSize = true;
            // 
            // labelEmbroideryDesignCategoryItemsRequired
            // 
            this.labelEmbroideryDesignCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
            this.labelEmbroideryDesignCategoryItemsRequired.Name = "labelEmbroideryDesignCategoryItemsRequired";
            this.labelEmbroideryDesignCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
            this.labelEmbroideryDesignCategoryItemsRequired.TabIndex = 20;
            this.labelEmbroideryDesignCategoryItemsRequired.TabStop = false;
            this.labelEmbroideryDesignCategoryItemsRequired.Text = "*";
            this.labelEmbroideryDesignCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
            this.labelEmbroideryDesignCategoryItemsRequired.Visible = true;
            this.labelEmbroideryDesignCategoryItemsRequired.AutoSize = true;
            // 
            // linkLabelEmbroideryDesignCategoryItems
            // 
            this.linkLabelEmbroideryDesignCategoryItems.Location = new System.Drawing.Point(10, 64);
            this.linkLabelEmbroideryDesignCategoryItems.Name = "linkLabelEmbroideryDesignCategoryItems";
            this.linkLabelEmbroideryDesignCategoryItems.Size = new System.Drawing.Size(80, 17);
            this.linkLabelEmbroideryDesignCategoryItems.TabIndex = 21;
            this.linkLabelEmbroideryDesignCategoryItems.TabStop = true;
            this.linkLabelEmbroideryDesignCategoryItems.Text = "Categories:";
            this.linkLabelEmbroideryDesignCategoryItems.Visible = true;
            this.linkLabelEmbroideryDesignCategoryItems.Click += new System.EventHandler(this.linkLabelEmbroideryDesignCategoryItems_Click);
            this.linkLabelEmbroideryDesignCategoryItems.AutoSize = true;
            // 
            // checkedListBoxEmbroideryDesignCategoryItems
            // 
            this.checkedListBoxEmbroideryDesignCategoryItems.Location = new System.Drawing.Point(88, 64);
            this.checkedListBoxEmbroideryDesignCategoryItems.Name = "checkedListBoxEmbroideryDesignCategoryItems";
            this.checkedListBoxEmbroideryDesignCategoryItems.Size = new System.Drawing.Size(240, 200);
            this.checkedListBoxEmbroideryDesignCategoryItems.TabIndex = 22;
            this.checkedListBoxEmbroideryDesignCategoryItems.TabStop = true;
            this.checkedListBoxEmbroideryDesignCategoryItems.Text = "";
            this.checkedListBoxEmbroideryDesignCategoryItems.Visible = true;
            this.checkedListBoxEmbroideryDesignCategoryItems.CheckOnClick = true;
            this.checkedListBoxEmbroideryDesignCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxEmbroideryDesignCategoryItems_MouseUp);
            this.checkedListBoxEmbroideryDesignCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxEmbroideryDesignCategoryItems_ItemCheck);
            this.checkedListBoxEmbroideryDesignCategoryItems.AutoSize = false;
            this.checkedListBoxEmbroideryDesignCategoryItems.HorizontalScrollbar = true;
            // 
            // linkLabelEmbroideryDesignKeywords
            // 
            this.linkLabelEmbroideryDesignKeywords.Location = new System.Drawing.Point(8, 64);
            this.linkLabelEmbroideryDesignKeywords.Name = "linkLabelEmbroideryDesignKeywords";
            this.linkLabelEmbroideryDesignKeywords.Size = new System.Drawing.Size(80, 17);
            this.linkLabelEmbroideryDesignKeywords.TabIndex = 23;
            this.linkLabelEmbroideryDesignKeywords.TabStop = true;
            this.linkLabelEmbroideryDesignKeywords.Text = "Keywords:";
            this.linkLabelEmbroideryDesignKeywords.Visible = true;
            this.linkLabelEmbroideryDesignKeywords.Click += new System.EventHandler(this.linkLabelEmbroideryDesignKeywords_Click);
            this.linkLabelEmbroideryDesignKeywords.AutoSize = true;
            // 
            // checkedListBoxEmbroideryDesignKeywords
            // 
            this.checkedListBoxEmbroideryDesignKeywords.Location = new System.Drawing.Point(88, 62);
            this.checkedListBoxEmbroideryDesignKeywords.Name = "checkedListBoxEmbroideryDesignKeywords";
            this.checkedListBoxEmbroideryDesignKeywords.Size = new System.Drawing.Size(240, 200);
            this.checkedListBoxEmbroideryDesignKeywords.TabIndex = 24;
            this.checkedListBoxEmbroideryDesignKeywords.TabStop = true;
            this.checkedListBoxEmbroideryDesignKeywords.Text = "";
            this.checkedListBoxEmbroideryDesignKeywords.Visible = true;
            this.checkedListBoxEmbroideryDesignKeywords.CheckOnClick = true;
            this.checkedListBoxEmbroideryDesignKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxEmbroideryDesignKeywords_MouseUp);
            this.checkedListBoxEmbroideryDesignKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxEmbroideryDesignKeywords_ItemCheck);
            this.checkedListBoxEmbroideryDesignKeywords.AutoSize = false;
            this.checkedListBoxEmbroideryDesignKeywords.ScrollAlwaysVisible = true;
            this.checkedListBoxEmbroideryDesignKeywords.HorizontalScrollbar = true;
            this.checkedListBoxEmbroideryDesignKeywords.BorderStyle = BorderStyle.FixedSingle;
            this.checkedListBoxEmbroideryDesignKeywords.ClientSize = new System.Drawing.Size(240, 200);
            this.checkedListBoxEmbroideryDesignKeywords.IntegralHeight = false;
            // 
            // labelEmbroideryDesignRating
            // 
            this.labelEmbroideryDesignRating.Location = new System.Drawing.Point(8, 278);
            this.labelEmbroideryDesignRating.Name = "labelEmbroideryDesignRating";
            this.labelEmbroideryDesignRating.Size = new System.Drawing.Size(80, 17);
            this.labelEmbroideryDesignRating.TabIndex = 25;
            this.labelEmbroideryDesignRating.TabStop = false;
            this.labelEmbroideryDesignRating.Text = "Rating:";
            this.labelEmbroideryDesignRating.Visible = true;
            this.labelEmbroideryDesignRating.AutoSize = true;
            // 
            // comboBoxEmbroideryDesignRating
            // 
            this.comboBoxEmbroideryDesignRating.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEmbroideryDesignRating.ItemHeight = 13;
            this.comboBoxEmbroideryDesignRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxEmbroideryDesignRating.Name = "comboBoxEmbroideryDesignRating";
            this.comboBoxEmbroideryDesignRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxEmbroideryDesignRating.TabIndex = 26;
            this.comboBoxEmbroideryDesignRating.TabStop = true;
            this.comboBoxEmbroideryDesignRating.Text = "";
            this.comboBoxEmbroideryDesignRating.Visible = true;
            this.comboBoxEmbroideryDesignRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxEmbroideryDesignRating_SelectedIndexChanged);
            this.comboBoxEmbroideryDesignRating.AutoSize = true;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 311);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
            this.labelDescription.TabIndex = 27;
            this.labelDescription.TabStop = false;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;
            this.labelDescription.AutoSize = true;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
            this.textBoxDescription.TabIndex = 28;
            this.textBoxDescription.TabStop = true;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.Visible = true;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            this.textBoxDescription.AutoSize = true;
            // 
            // labelLastUpdated
            // 
            this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
            this.labelLastUpdated.TabIndex = 29;
            this.labelLastUpdated.TabStop = false;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            this.labelLastUpdated.AutoSize = true;
            // 
            // textBoxLastUpdated
            // 
            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 30;
            this.textBoxLastUpdated.TabStop = false;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;
            this.textBoxLastUpdated.AutoSize = true;
            // 
            // labelImageFileName
            // 
            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 31;
            this.labelImageFileName.TabStop = false;
            this.labelImageFileName.Visible = false;
            this.labelImageFileName.AutoSize = true;
            // 
            // labelEmbeddedImage
            // 
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 32;
            this.labelEmbeddedImage.TabStop = false;
            this.labelEmbeddedImage.Visible = false;
            this.labelEmbeddedImage.AutoSize = true;
            // 
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 233;
            this.labelRequiredText.TabStop = false;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;
            // 
            // EmbroideryDesignAddEditFormView
            // 
            this.ClientSize = new System.Drawing.Size(336, 228);
            this.Controls.Add(this.labelNameRequired);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelFileLocationRequired);
            this.Controls.Add(this.labelFileLocation);
            this.Controls.Add(this.textBoxFileLocation);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.buttonOpenFileLocation);
            this.Controls.Add(this.buttonOpenInEditor);
            this.Controls.Add(this.labelStitchCount);
            this.Controls.Add(this.numericUpDownStitchCount);
            this.Controls.Add(this.labelDesignSize);
            this.Controls.Add(this.labelDesignSize_Width);
            this.Controls.Add(this.textBoxDesignSize_Width);
            this.Controls.Add(this.labelDesignSize_Height);
            this.Controls.Add(this.textBoxDesignSize_Height);
            this.Controls.Add(this.labelDesignedBy);
            this.Controls.Add(this.textBoxDesignedBy);
            this.Controls.Add(this.labelCompanyName);
            this.Controls.Add(this.textBoxCompanyName);
            this.Controls.Add(this.labelEmbroideryDesignRating);
            this.Controls.Add(this.comboBoxEmbroideryDesignRating);
            this.Controls.Add(this.labelEmbroideryDesignCategoryItemsRequired);
            this.Controls.Add(this.linkLabelEmbroideryDesignCategoryItems);
            this.Controls.Add(this.checkedListBoxEmbroideryDesignCategoryItems);
            this.Controls.Add(this.linkLabelEmbroideryDesignKeywords);
            this.Controls.Add(this.checkedListBoxEmbroideryDesignKeywords);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.textBoxLastUpdated);
            this.Controls.Add(this.labelImageFileName);
            this.Controls.Add(this.labelEmbeddedImage);
            this.Controls.Add(this.labelRequiredText);
            this.Name = "EmbroideryDesignAddEditFormView";
            this.Text = "Add/Edit EmbroideryDesign";
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = true;
            this.ResumeLayout(false);
        }

        /// <summary>
		/// Loads the Form.
		/// </summary>
		/// <param name="sender">Object that called the method.</param>
		/// <param name="e">Event Arguments.</param>
        public override void AddEditFormView_Load(object sender, EventArgs e)
        {
            // Any exception during loading is caught below and logged with this module's tag;
            // nothing is shown to the user, and the form keeps whatever was filled in before the
            // failure.
            try
            {
                bool success = false;
                BorderStyle = BorderStyle.Fixed3D;

                // Everything that reads the record is skipped when there is no controller, so the
                // form then opens with empty fields.
                if (addEditFormController != null)
                {
                    //Loads the data of the current EmbroideryDesign.
                    success = addEditFormController.LoadEmbroideryDesignData(currentID);

                    //Initalizes the Forms field with information not passed in through the constructor.
                    addEditFormController.LoadEmbroideryDesignCategoryItemsListBox(checkedListBoxEmbroideryDesignCategoryItems);
                    // The rating combo and both checked lists must be filled before SetData,
                    // because SetData selects the rating and checks categories and keywords by
                    // matching their display text against items already in these controls.
                    LoadEmbroideryDesignRatingComboBox();
                    addEditFormController.LoadEmbroideryDesignKeywordsListBox(checkedListBoxEmbroideryDesignKeywords);

                    //If dataRow is Null then its a new record. Otherwise its a record to be edited.
                    if (addEditFormController.currentDataRow == null)
                    {
                        // No row after LoadEmbroideryDesignData means there is no stored design
                        // for currentID, so the form starts empty in Add mode.
                        currentMode = IAddEditFormView.Mode.Add;
                        this.Text = "Add";
                    }
                    else
                    {
                        currentMode = IAddEditFormView.Mode.Edit;
                        this.Text = "Edit";

                        // Copies the row into the controls and converts the sizes to the preferred
                        // unit when the stored unit differs.
                        success = SetData();

                    }
                    // Runs in both modes so the width and height labels name the unit the text
                    // boxes are in, for example 'Width (mm):  ' when the preference is
                    // millimeters.
                    setMeasurement();
                }
                // Overwrites the 'Add' or 'Edit' text set above, so the title ends up the same in
                // both modes.
                this.Text = "Add/Edit EmbroideryDesign";

                SetLocation();

                firstTextBox = textBoxName;
                // Calls the layout directly so the controls are positioned once the data is in
                // place, without waiting for a Resize event.
                AddEditFormView_Resize(sender, e);

                // Initialize Menu Items
                EnableMenuItems();

                if (addEditFormController != null)
                {
                    // The form's own menu items are set first and the controller's afterwards, so
                    // the controller's settings are applied last.
                    addEditFormController.EnableMenuItems();
                }

                // Runs the file-location change handler once with the loaded path, so anything it
                // derives from that text matches the record rather than the empty designer value.
                textBoxFileLocation_TextChanged(sender, e);

                SetFirstFocus();
                // Cleared last, after all the values above were put into controls, so the freshly
                // loaded record counts as unchanged.
                IsDirty = false;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", ex.Message, ex.StackTrace, ex);
            }

        }

        /// <summary>
        /// Performs when form is resized.
        /// </summary>
        /// <param name="sender">Object that called the method.</param>
        /// <param name="e">Event Arguments.</param>
        public override void AddEditFormView_Resize(object sender, EventArgs e)
        {
            //**Do not use  this.Height = X;
            //**It will cause the AddEditFormView_Resize method to trigger
            //**which will in turn reset the this.Height = X to its original value

            //Position the labels first then position the corresponding text box relative to position of the label.
            labelName.Left = labelNameRequired.Left + labelNameRequired.Width + widthMargin;
            // Each label sits just to the right of its red required-field star; for example, a
            // star at Left 2 with Width 6 and a widthMargin of 4 puts the label at 12.
            labelFileLocation.Left = labelFileLocationRequired.Left + labelFileLocationRequired.Width + widthMargin;

            buttonBrowse.Top = textBoxName.Top + textBoxName.Height + margin;
            // Browse goes on the row under the name box, right-aligned with a gap of 2*margin; for
            // example, a client width of 336, margin 4 and a 75-wide button give Left 336 - 8 - 75
            // = 253.
            buttonBrowse.Left = this.ClientSize.Width - (margin * 2) - buttonBrowse.Width;

            textBoxFileLocation.Top = textBoxName.Top + textBoxName.Height + margin;
            textBoxFileLocation.Left = labelFileLocation.Left + labelFileLocation.Width + margin;
            // The file location box stretches to stop one margin short of Browse, so it must be
            // computed after Browse's Left.
            textBoxFileLocation.Width = buttonBrowse.Left - margin - textBoxFileLocation.Left;

            //Position the text boxes
            textBoxName.Left = textBoxFileLocation.Left;

            // The name box runs from the shared left edge to 2*margin from the right. Its Width is
            // assigned only when it changes, and several later rows copy this width.
            int currentWidth = this.ClientSize.Width - (margin * 2) - (textBoxName.Left);

            if (textBoxName.Width != currentWidth)
                textBoxName.Width = currentWidth;

            //Position the buttons.
            buttonOpenInEditor.Top = buttonBrowse.Top + buttonBrowse.Height + margin;
            // Open In Editor is right-aligned with the name box's right edge on the row below
            // Browse, and Open File Location sits one margin to its left, so the pair is placed
            // right to left.
            buttonOpenInEditor.Left = textBoxName.Left + textBoxName.Width - buttonOpenInEditor.Width;
            buttonOpenFileLocation.Top = buttonOpenInEditor.Top;
            buttonOpenFileLocation.Left = buttonOpenInEditor.Left - margin - buttonOpenFileLocation.Width;

            //Position labels.
            labelStitchCount.Top = buttonOpenFileLocation.Top + buttonOpenFileLocation.Height + margin + 2;
            labelStitchCount.Left = labelFileLocation.Left;
            labelStitchCount.Width = labelFileLocation.Width;

            //Position text boxes.
            numericUpDownStitchCount.Top = buttonOpenFileLocation.Top + buttonOpenFileLocation.Height + margin;
            numericUpDownStitchCount.Left = textBoxFileLocation.Left;
            // This width is provisional: the spinner is resized to fill the remaining space once
            // the design size labels are placed.
            numericUpDownStitchCount.Width = 50;

            // The design size row is laid out right to left: the height box flush with the name
            // box's right edge, then the height label, the width box, the width label and the
            // Design Size caption. This line reads labelDesignSize_Width.Top, which is assigned
            // further down, so on each pass it uses the value left by the previous layout.
            textBoxDesignSize_Height.Top = labelDesignSize_Width.Top - 2;
            textBoxDesignSize_Height.Width = 50;
            textBoxDesignSize_Height.Left = textBoxName.Left + textBoxName.Width - (textBoxDesignSize_Height.Width);
            labelDesignSize_Height.Top = labelDesignSize_Width.Top;
            labelDesignSize_Height.Left = textBoxDesignSize_Height.Left - margin - labelDesignSize_Height.Width;

            textBoxDesignSize_Width.Top = buttonOpenFileLocation.Top + buttonOpenFileLocation.Height + margin;
            textBoxDesignSize_Width.Width = 50;
            textBoxDesignSize_Width.Left = labelDesignSize_Height.Left - margin - textBoxDesignSize_Width.Width;
            
            labelDesignSize_Width.Top = buttonOpenFileLocation.Top + buttonOpenFileLocation.Height + margin + 2;
            labelDesignSize_Width.Left = textBoxDesignSize_Width.Left - margin - labelDesignSize_Width.Width;

            labelDesignSize.Top = buttonOpenFileLocation.Top + buttonOpenFileLocation.Height + margin + 2;
            labelDesignSize.Left = labelDesignSize_Width.Left - margin - labelDesignSize.Width;

            // The stitch count spinner takes whatever is left between its left edge and the Design
            // Size caption; for example, a caption at 200, a spinner at 90 and margin 4 give a
            // width of 106.
            numericUpDownStitchCount.Width = labelDesignSize.Left - numericUpDownStitchCount.Left - margin;

            labelDesignedBy.Top = labelStitchCount.Top + labelStitchCount.Height + margin;
            labelDesignedBy.Left = labelFileLocation.Left;
            labelDesignedBy.Width = labelFileLocation.Width;

            textBoxDesignedBy.Top = numericUpDownStitchCount.Top + numericUpDownStitchCount.Height + margin;
            textBoxDesignedBy.Left = textBoxFileLocation.Left;
            // The Designed By and Company rows reuse the name box width, so their right edges line
            // up with it.
            textBoxDesignedBy.Width = textBoxName.Width;

            labelCompanyName.Top = labelDesignedBy.Top + labelDesignedBy.Height + margin;
            labelCompanyName.Left = labelFileLocation.Left;
            labelCompanyName.Width = labelFileLocation.Width;

            textBoxCompanyName.Top = textBoxDesignedBy.Top + textBoxDesignedBy.Height + margin;
            textBoxCompanyName.Left = textBoxFileLocation.Left;
            textBoxCompanyName.Width = textBoxName.Width;

            //Position the Keyword labels and checkedlists
            linkLabelEmbroideryDesignKeywords.Top = textBoxCompanyName.Top + textBoxCompanyName.Height + margin;
            // The keyword block occupies the right half of the form, starting one margin past the
            // midpoint; the category block fills the left half up to the keyword label.
            linkLabelEmbroideryDesignKeywords.Left = (this.ClientSize.Width / 2) + margin;

            checkedListBoxEmbroideryDesignKeywords.AutoSize = false;
            checkedListBoxEmbroideryDesignKeywords.Top = textBoxCompanyName.Top + textBoxCompanyName.Height + margin;
            checkedListBoxEmbroideryDesignKeywords.Left = linkLabelEmbroideryDesignKeywords.Left + linkLabelEmbroideryDesignKeywords.Width + margin;
            // The keyword list runs to 2*margin from the right edge at a fixed height of 200, and
            // BringToFront keeps it above any control it overlaps.
            checkedListBoxEmbroideryDesignKeywords.Width = this.ClientSize.Width - checkedListBoxEmbroideryDesignKeywords.Left - (margin) * 2;
            checkedListBoxEmbroideryDesignKeywords.Height = 200;
            checkedListBoxEmbroideryDesignKeywords.BringToFront();

            //Position the Category Items labels and checkedlists
            labelEmbroideryDesignCategoryItemsRequired.Top = linkLabelEmbroideryDesignKeywords.Top;
            labelEmbroideryDesignCategoryItemsRequired.Left = margin;

            linkLabelEmbroideryDesignCategoryItems.Top = linkLabelEmbroideryDesignKeywords.Top;
            linkLabelEmbroideryDesignCategoryItems.Left = labelName.Left;

            checkedListBoxEmbroideryDesignCategoryItems.AutoSize = false;
            checkedListBoxEmbroideryDesignCategoryItems.Top = checkedListBoxEmbroideryDesignKeywords.Top;
            checkedListBoxEmbroideryDesignCategoryItems.Left = textBoxFileLocation.Left;
            // Depends on the keyword label's Left set above, so the keyword block must be placed
            // before the category block.
            checkedListBoxEmbroideryDesignCategoryItems.Width = linkLabelEmbroideryDesignKeywords.Left - margin - checkedListBoxEmbroideryDesignCategoryItems.Left;
            checkedListBoxEmbroideryDesignCategoryItems.Height = 200;
            checkedListBoxEmbroideryDesignCategoryItems.BringToFront();
            
            //Position the EmbroideryDesignRating Labels and text boxes
            labelEmbroideryDesignRating.Top = checkedListBoxEmbroideryDesignCategoryItems.Top + checkedListBoxEmbroideryDesignCategoryItems.Height + margin;
            labelEmbroideryDesignRating.Left = margin;
            comboBoxEmbroideryDesignRating.Top = checkedListBoxEmbroideryDesignCategoryItems.Top + checkedListBoxEmbroideryDesignCategoryItems.Height + margin;
            comboBoxEmbroideryDesignRating.Left = textBoxFileLocation.Left;
            comboBoxEmbroideryDesignRating.Width = checkedListBoxEmbroideryDesignCategoryItems.Width;

            labelDescription.Top = labelEmbroideryDesignRating.Top + labelEmbroideryDesignRating.Height + margin;
            labelDescription.Left = margin;
            textBoxDescription.Top = comboBoxEmbroideryDesignRating.Top + comboBoxEmbroideryDesignRating.Height + margin;
            textBoxDescription.Left = textBoxFileLocation.Left;
            textBoxDescription.Width = textBoxName.Width;

			//Position the Audit Labels and respective text boxes
            labelLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + margin;
			// Last Updated is placed in the right half under the description box, and its
			// read-only box stretches to one margin from the right edge.
			labelLastUpdated.Left = (this.ClientSize.Width / 2);
			textBoxLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + margin;
			textBoxLastUpdated.Left = labelLastUpdated.Left + labelLastUpdated.Width + margin;
			textBoxLastUpdated.Width = this.ClientSize.Width - margin - textBoxLastUpdated.Left;

            //Postion the Required Text
            labelRequiredText.Top = textBoxLastUpdated.Top + textBoxLastUpdated.Height + margin;
        }

        /// <summary>
        /// Opens the EmbroideryDesign Category Item AddEditForm
        /// </summary>
        /// <param name="sender">Object that called the method.</param>
        /// <param name="e">Event Arguments.</param>
        public override void linkLabelEmbroideryDesignCategoryItems_Click(object sender, EventArgs e)
        {
            DialogResult result;

            // Acts only while the link is enabled and visible, so calling this handler directly
            // while the link is hidden does nothing.
            if (linkLabelEmbroideryDesignCategoryItems.Enabled && linkLabelEmbroideryDesignCategoryItems.Visible)
            {
                // Passes the category list to the inherited dialog opener and receives the
                // dialog's result.
                result = OpenCategoryItemAddEditItemViewForm(checkedListBoxEmbroideryDesignCategoryItems);

                if (result == DialogResult.OK)
                {
                }
            }
        }

        /// <summary>
        /// Opens the EmbroideryDesign Keyword AddEditForm
        /// </summary>
        /// <param name="sender">Object that called the method.</param>
        /// <param name="e">Event Arguments.</param>
        public override void linkLabelEmbroideryDesignKeywords_Click(object sender, EventArgs e)
        {
            DialogResult result;

            // Same guard as the category link, here for the keyword list.
            if (linkLabelEmbroideryDesignKeywords.Enabled && linkLabelEmbroideryDesignKeywords.Visible)
            {
                result = OpenKeywordAddEditItemViewForm(checkedListBoxEmbroideryDesignKeywords);

                if (result == DialogResult.OK)
                {

                }
            }

        }
        
        /// <summary>
        /// Lets the user pick the file location.
        /// </summary>
        /// <param name="sender">Object that called the method.</param>
        /// <param name="e">Event Arguments.</param>
        public override void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The path comes from the controller, and whatever it returns, including an empty
            // string, replaces the current text; this raises TextChanged when the value differs.
            if (addEditFormController != null)
            {
                string filePath = addEditFormController.GetFilePath();

                textBoxFileLocation.Text = filePath;
            }
        }

        /// <summary>
        /// Open File Location in an explorer.
        /// </summary>
        /// <param name="sender">Object that called the method.</param>
        /// <param name="e">Event Arguments.</param>
        public override void buttonOpenFileLocation_Click(object sender, EventArgs e)
        {
            string url = textBoxFileLocation.Text;
            string errorTitle;
            string errorMessage;

            System.Diagnostics.Process link;

            try
            {
                // An empty box shows a message instead of starting Explorer.
                if (!String.IsNullOrEmpty(url))
                {
                    string explorerName = "explorer.exe";
                    // GetDirectoryName can throw on a path with invalid characters. That exception
                    // goes to the catch below, which logs it and reports an invalid URL.
                    string workingDirectory = System.IO.Path.GetDirectoryName(url);
                    string argument = "/select, ";

                    link = new System.Diagnostics.Process();
                    link.StartInfo.FileName = explorerName;
                    link.StartInfo.WorkingDirectory = workingDirectory;
                    // Quotes are stripped from the path and the path is wrapped in one pair, so
                    // C:\Designs\rose.pes becomes the argument /select, "C:\Designs\rose.pes",
                    // which opens Explorer with that file selected.
                    link.StartInfo.Arguments = String.Format("{0}\"{1}\"", argument, url.Replace("\"", ""));
                    link.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;

                    link.Start();

                }
                else
                {
                    errorTitle = "Empty File Location";
                    errorMessage = "The File Location cannot be empty.  Please enter a File Location.";
                    DisplayMessage(errorMessage, errorTitle);
                }
            }
            catch (Exception x)
            {
                errorLogger.LogError(MODULENAME, "buttonOpenFileLocation_Click(object sender, System.EventArgs e)",
                    x.Message, x.StackTrace, x);

                errorMessage = "This is not a valid URL.";

                // Any failure while starting Explorer is logged with this handler's name and
                // reported to the user as an invalid URL.
                DisplayMessage(errorMessage, "Invalid URL");
            }
        }
        
        /// <summary>
        /// Opens the EmbroideryDesign's File Location in the Editor
        /// </summary>
        /// <param name="sender">Object that called the method.</param>
        /// <param name="e">Event Arguments.</param>
        public override void buttonOpenInEditor_Click(object sender, EventArgs e)
        {
            string url = textBoxFileLocation.Text;
            string errorTitle;
            string errorMessage;

            System.Diagnostics.Process editor;

            try
            {
                if (!String.IsNullOrEmpty(url))
                {
                    string editorName = getEditorName();
                    // The editor's executable path comes from the module preference. It is empty
                    // when there is no module, no preference or no value set, and that leads to
                    // the Editor Missing message.
                    string editorFileLocation = getEditorFileLocation();

                    if (!string.IsNullOrEmpty(editorFileLocation))
                    {
                        // The editor is started with the design file's folder as its working
                        // directory.
                        string workingDirectory = System.IO.Path.GetDirectoryName(url);

                        editor = new System.Diagnostics.Process();
                        editor.StartInfo.FileName = editorFileLocation;
                        editor.StartInfo.WorkingDirectory = workingDirectory;
                        // The design file is passed as a single quoted argument, with any quotes
                        // inside the path removed first.
                        editor.StartInfo.Arguments = String.Format("\"{0}\"", url.Replace("\"", ""));
                        editor.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;

                        editor.Start();
                    }
                    else
                    {
                        errorTitle = "Editor Missing";
                        errorMessage = "The Editor must be set.  Please set the Editor in Preferences.";
                        DisplayMessage(errorMessage, errorTitle);
                    }
                }
                else
                {
                    errorTitle = "Empty File Location";
                    errorMessage = "The File Location cannot be empty.  Please enter a File Location.";
                    DisplayMessage(errorMessage, errorTitle);
                }
            }
            catch (Exception x)
            {
                errorLogger.LogError(MODULENAME, "buttonOpenInEditor_Click(object sender, System.EventArgs e)",
                    x.Message, x.StackTrace, x);

                errorMessage = "This is not a valid file location.";

                // Any failure while resolving the folder or starting the editor is logged and
                // reported as an invalid file location.
                DisplayMessage(errorMessage, "Invalid File Location");
            }
        }

        /// <summary>
        /// Takes the EmbroideryDesignDataRow that is there and assigns the fields to the Form.
        /// If there is no EmbroideryDesignDataRow then the Form is empty.
        /// </summary>
        public override bool SetData()
        {
            // Reports success as true. The rating id and both sizes are converted with Convert, so
            // the row must hold numeric text in those fields.
            bool success = true;
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            SystemUserDAO.Designs designs = new SystemUserDAO.Designs();

            if (addEditFormController != null)
            {
                if (addEditFormController.currentDataRow != null)
                {
                    // Each text field passes through FormatStringForDisplay, while the
                    // measurement, last-updated and embedded-image fields are taken as stored.
                    string ourName = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[designs.FIELD_DESIGNNAME].ToString());
                    string ourFileLocation = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[designs.FIELD_DESIGNFILELOCATION].ToString());
                    string ourStitchCount = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[designs.FIELD_DESIGNSTITCHCOUNT].ToString());
                    string ourDesignSize_Width = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[designs.FIELD_DESIGNDESIGNSIZE_WIDTH].ToString());
                    string ourDesignSize_Height = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[designs.FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString());
                    string ourDesignSize_Measurement = addEditFormController.currentDataRow[designs.FIELD_DESIGNDESIGNSIZE_MEASUREMENT].ToString();
                    string ourDesignedBy = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[designs.FIELD_DESIGNDESIGNEDBY].ToString());
                    string ourCompanyName = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[designs.FIELD_DESIGNCOMPANYNAME].ToString());
                    // The rating name is looked up from the stored rating id through the
                    // controller's GetCategoryItemName and is later matched against the combo
                    // items.
                    string ourRating = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[designs.FIELD_DESIGNRATINGID].ToString()));
                    string ourDescription = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[designs.FIELD_DESIGNDESCRIPTION].ToString());
                    string ourLastUpdated = addEditFormController.currentDataRow[designs.FIELD_DESIGNLASTUPDATED].ToString();
                    string ourEmbeddedImage = addEditFormController.currentDataRow[designs.FIELD_DESIGNEMBEDDEDIMAGE].ToString();

                    if (currentModule != null)
                    {
                        if (currentModule.modulePreference != null)
                        {
                            // Sizes are converted only when the unit stored with the row differs,
                            // ignoring case, from the current preference; for example, a row saved
                            // as 'millimeters' shown while the preference is inches goes through
                            // ConvertToInch. Non-numeric sizes are left as they are.
                            if (ourDesignSize_Measurement.ToLower() != currentModule.modulePreference.Measurement.ToString().ToLower())
                            {
                                if (currentModule.modulePreference.Measurement == easyModulesConfigDAO_Handler.MeasurementType.inches)
                                {
                                    if (addEditFormController.isNumber(ourDesignSize_Width))
                                    {
                                        decimal width_value = Convert.ToDecimal(ourDesignSize_Width);
                                        ourDesignSize_Width = formatFunctions.ConvertToInch(width_value).ToString();
                                    }
                                    if (addEditFormController.isNumber(ourDesignSize_Height))
                                    {
                                        decimal length_value = Convert.ToDecimal(ourDesignSize_Height);
                                        ourDesignSize_Height = formatFunctions.ConvertToInch(length_value).ToString();
                                    }
                                }
                                else if (currentModule.modulePreference.Measurement == easyModulesConfigDAO_Handler.MeasurementType.millimeters)
                                {
                                    if (addEditFormController.isNumber(ourDesignSize_Width))
                                    {
                                        decimal width_value = Convert.ToDecimal(ourDesignSize_Width);
                                        ourDesignSize_Width = formatFunctions.ConvertToMM(width_value).ToString();
                                    }
                                    if (addEditFormController.isNumber(ourDesignSize_Height))
                                    {
                                        decimal length_value = Convert.ToDecimal(ourDesignSize_Height);
                                        ourDesignSize_Height = formatFunctions.ConvertToMM(length_value).ToString();
                                    }
                                }
                            }
                        }
                        formatFunctions = null;
                    }

                    textBoxName.Text = ourName;
                    textBoxFileLocation.Text = ourFileLocation;
                    numericUpDownStitchCount.Text = ourStitchCount;
                    // Both sizes are rounded to two decimals for display, so 3.14159 shows as
                    // 3.14. Save later reads back this rounded text.
                    textBoxDesignSize_Width.Text = (Math.Round(Convert.ToDecimal(ourDesignSize_Width), 2)).ToString();
                    textBoxDesignSize_Height.Text = (Math.Round(Convert.ToDecimal(ourDesignSize_Height), 2)).ToString();
                    textBoxDesignedBy.Text = ourDesignedBy;
                    textBoxCompanyName.Text = ourCompanyName;
                    // The rating is selected by its name, so it only takes effect if
                    // LoadEmbroideryDesignRatingComboBox already added that exact text; any other
                    // name leaves the rating selected there.
                    if (comboBoxEmbroideryDesignRating.Items.Contains(ourRating))
                    {
                        comboBoxEmbroideryDesignRating.SelectedItem = ourRating;
                    }
                    textBoxDescription.Text = ourDescription;
                    textBoxLastUpdated.Text = ourLastUpdated;
                    // The embedded image is kept in a hidden label so that Save can send it back
                    // unchanged.
                    labelEmbeddedImage.Text = ourEmbeddedImage;
                    CurrentParentDisplayName = "";

                    // Category and keyword checks are applied after the text fields, and both
                    // calls also reset IsDirty.
                    SetCategoryItemsData();
                    SetKeywordsData();
                }
            }

            formatFunctions = null;
            designs = null;
            return success;
        }

        /// <summary>
        /// Puts the preferred unit into the width and height labels: 'mm' for millimeters, and
        /// 'inches' for inches, for any other value, or when there is no module or preference. Only
        /// the label text changes here; the values themselves are converted in SetData.
        /// </summary>
        private void setMeasurement()
        {
            string measurement = "inches";

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    switch (currentModule.modulePreference.Measurement)
                    {
                        case easyModulesConfigDAO_Handler.MeasurementType.inches:
                            measurement = "inches";
                            break;
                        case easyModulesConfigDAO_Handler.MeasurementType.millimeters:
                            measurement = "mm";
                            break;
                        default:
                            measurement = "inches";
                            break;
                    }
                }
            }
            labelDesignSize_Width.Text = "Width (" + measurement + "):  ";
            labelDesignSize_Height.Text = "Height (" + measurement + "):  ";
        }
        
        
        /// <summary>
        /// Loads the comboBoxEmbroideryDesignRating
        /// </summary>
        public override void LoadEmbroideryDesignRatingComboBox()
        {

            //Initialize the ComboBox
            if (addEditFormController != null)
            {
                // Empties the combo through the controller before it is refilled.
                addEditFormController.ClearComboBox(comboBoxEmbroideryDesignRating);

                // A new record has no row, so the rating id stays 0 when it is passed to
                // LoadRatingsComboBox.
                int ratingID = 0;

                if (addEditFormController.currentDataRow != null)
                {
                    SystemUserDAO.Designs designs = new SystemUserDAO.Designs();
                    // For an existing design the stored rating id is passed on; its text must be
                    // an integer or Convert.ToInt32 throws.
                    ratingID = Convert.ToInt32(addEditFormController.currentDataRow[designs.FIELD_DESIGNRATINGID].ToString());
                    designs = null;
                }

                LoadRatingsComboBox(comboBoxEmbroideryDesignRating, ratingID);
            }
        }

        /// <summary>
        /// Checks the Category Items of the current EmbroideryDesign
        /// </summary>
        public override void SetCategoryItemsData()
        {
            SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
            SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new SystemUserDAO.ModuleItemCategoryItems();

            // Loads the link rows for this module and design id. Rows can carry a deleted flag,
            // which is handled below.
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemCategoryItemsDataTable != null)
            {
                foreach (DataRow moduleItemCategoryItemDataRow in moduleItemCategoryItemsDataTable.Rows)
                {
                    int id = Convert.ToInt32(moduleItemCategoryItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());

                    // Each link's category id is resolved to a name through the inherited
                    // categoryItemsDataTable, because the checked list holds names rather than
                    // ids.
                    DataRow categoryItemDataRow = categoryItems.Find(categoryItemsDataTable, id);

                    string itemName = categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();

                    if (checkedListBoxEmbroideryDesignCategoryItems != null)
                    {
                        for (int i = 0; i < checkedListBoxEmbroideryDesignCategoryItems.Items.Count; i++)
                        {
                            // Matching is by exact display text. Only the first item with that
                            // name is changed, and a name not present in the list is skipped.
                            if (checkedListBoxEmbroideryDesignCategoryItems.Items[i].ToString() == itemName)
                            {
                                bool isDeleted = Convert.ToBoolean(moduleItemCategoryItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                                // A link flagged deleted unchecks the item and any other link
                                // checks it; for example, a link to 'Flowers' with the flag false
                                // checks Flowers.
                                checkedListBoxEmbroideryDesignCategoryItems.SetItemChecked(i, !isDeleted);
                                break;
                            }
                        }
                    }
                }
            }

            // SetItemChecked raises ItemCheck, so the dirty flag is cleared again after the loop;
            // otherwise the loaded checks would count as edits.
            IsDirty = false;
            categoryItems = null;
            moduleItemCategoryItems = null;
        }

        /// <summary>
        /// Checks the Keywords of the current EmbroideryDesign
        /// </summary>
        public override void SetKeywordsData()
        {
            SystemUserDAO.Keywords keywords = new SystemUserDAO.Keywords();
            SystemUserDAO.ModuleItemKeywords moduleItemKeywords = new SystemUserDAO.ModuleItemKeywords();

            // Follows the same steps as SetCategoryItemsData, using keyword link rows and the
            // inherited keywordsDataTable to turn ids into the names shown in the keyword list.
            moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemKeywordsDataTable != null)
            {
                foreach (DataRow moduleItemKeywordDataRow in moduleItemKeywordsDataTable.Rows)
                {
                    int id = Convert.ToInt32(moduleItemKeywordDataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());

                    DataRow keywordDataRow = keywords.Find(keywordsDataTable, id);

                    string itemName = keywordDataRow[keywords.FIELD_KEYWORDNAME].ToString();

                    if (checkedListBoxEmbroideryDesignKeywords != null)
                    {
                        for (int i = 0; i < checkedListBoxEmbroideryDesignKeywords.Items.Count; i++)
                        {
                            if (checkedListBoxEmbroideryDesignKeywords.Items[i].ToString() == itemName)
                            {
                                // A link marked deleted leaves its keyword unchecked, as for
                                // categories.
                                bool isDeleted = Convert.ToBoolean(moduleItemKeywordDataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                                checkedListBoxEmbroideryDesignKeywords.SetItemChecked(i, !isDeleted);
                                break;
                            }
                        }
                    }
                }
            }

            // As for categories, the checks applied above do not leave the form marked as changed.
            IsDirty = false;
            keywords = null;
            moduleItemKeywords = null;
        }

        /// <summary>
        /// Ensures that all the required fields have been entered.
        /// </summary>
        /// <returns>True if all required fields are field otherwise false.</returns>
        public override bool validateForm()
        {
            // Checks for a name, a file location and at least one checked category. Each failed
            // check overwrites the message and moves focus, so when several fail the user sees
            // only the last; for example, an empty name plus no category shows only the category
            // message, with focus on the category list.
            bool success = true;

            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            string title = "";
            if (textBoxName.Text == "")
            {
                success = false;
                title = "You must enter a Name.";
                textBoxName.Focus();
            }

            if (textBoxFileLocation.Text == "")
            {
                success = false;
                title = "You must enter a file location.";
                textBoxFileLocation.Focus();
            }

            if (checkedListBoxEmbroideryDesignCategoryItems.CheckedItems.Count == 0)
            {
                success = false;
                title = "You must enter select a Category.";
                checkedListBoxEmbroideryDesignCategoryItems.Focus();
            }

            // This further file-location check runs only when no earlier check set a message.
            if (title == "")
            {
                if (textBoxFileLocation.Text == "")
                {
                    success = false;
                    title = "You must enter a Display Name.";
                    textBoxFileLocation.Focus();
                }
            }

            if (title != "")
            {
                // At most one message box appears per call, and only when some check failed.
                commonFormFunctions.MsgBox(this, title, "", MessageBoxButtons.OK);
            }

            commonFormFunctions = null;
            return success;
        }

        /// <summary>
        /// Saves an EmbroideryDesign
        /// </summary>
        /// <returns>True if the Save executes perfectly otherwise false.</returns>
        public override bool Save()
        {
            bool wasSaved = false;
            bool isNew = false;

            // A currentID of 0 marks a record that is not yet stored. After a successful save,
            // currentID is replaced below, so saving the same form again updates the record
            // instead of adding a new one.
            if (currentID == 0) //new
            {
                isNew = true;
            }

            string name = textBoxName.Text;
            string fileLocation = textBoxFileLocation.Text;
            int stitchCount = 0;
            if (addEditFormController != null)
            {
                // Non-numeric or empty text leaves the stitch count at 0, and the same rule
                // applies to width and height below.
                if (addEditFormController.isNumber(numericUpDownStitchCount.Text))
                {
                    stitchCount = Convert.ToInt32(numericUpDownStitchCount.Text);
                }
            }
            decimal designSize_Width = 0;
            if (addEditFormController != null)
            {
                if (addEditFormController.isNumber(textBoxDesignSize_Width.Text))
                {
                    designSize_Width = Convert.ToDecimal(textBoxDesignSize_Width.Text);
                }
            }
            decimal designSize_Height = 0;
            if (addEditFormController != null)
            {
                if (addEditFormController.isNumber(textBoxDesignSize_Height.Text))
                {
                    designSize_Height = Convert.ToDecimal(textBoxDesignSize_Height.Text);
                }
            }
            // The unit saved with the sizes is the preference enum name in lower case, so
            // MeasurementType.millimeters is saved as 'millimeters', the string SetData later
            // compares against. 'inch' is used when there is no module or preference.
            string designSize_Measurement = "inch";
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    designSize_Measurement = (currentModule.modulePreference.Measurement).ToString().ToLower();
                }
            }
            string designedBy = textBoxDesignedBy.Text;
            string companyName = textBoxCompanyName.Text;
            int ratingID = 0;
            string rating = "";
            // With no rating selected, the rating name stays empty and the id stays 0.
            if (comboBoxEmbroideryDesignRating.SelectedItem != null)
            {
                rating = comboBoxEmbroideryDesignRating.SelectedItem.ToString();
                ratingID = addEditFormController.GetRatingID(rating);
            }

            string imageFileName = labelImageFileName.Text;
            string embeddedImage = labelEmbeddedImage.Text;
            string description = textBoxDescription.Text;
            // Records saved from this form are sent with the deleted flag false.
            bool isDeleted = false;

            if (addEditFormController != null)
            {
                // The list boxes and the rating combo are passed as controls, so the controller
                // reads the checked categories and keywords from them itself.
                wasSaved = addEditFormController.Save(name, fileLocation, stitchCount, designSize_Width, designSize_Height, designSize_Measurement, 
                    designedBy, companyName, rating, embeddedImage, description, isDeleted, checkedListBoxEmbroideryDesignCategoryItems, 
                    checkedListBoxEmbroideryDesignKeywords, comboBoxEmbroideryDesignRating);
            }

            if (wasSaved)
            {
                SystemUserDAO.Designs designs = new SystemUserDAO.Designs();
                // The saved row is found again by the id the controller saved it under, to get its
                // ID and timestamp.
                DataRow dataRow = designs.Find(addEditFormController.currentID);

                if (dataRow != null)
                {
                    // Takes the id and last-updated value from the stored row, so a new design's
                    // id and its timestamp appear on the form after saving.
                    currentID = Convert.ToInt32(dataRow[designs.FIELD_DESIGNID].ToString());
                    textBoxLastUpdated.Text = dataRow[designs.FIELD_DESIGNLASTUPDATED].ToString();
                }

                // Parsing the name of an enum member back into the same enum and casting the
                // result gives its underlying integer, the same as casting the member directly.
                int chartType = (Int32)(Enum.Parse(typeof(IAddEditFormView.ChartTypes), IAddEditFormView.ChartTypes.EmbroideryDesignChart.ToString()));
                if (isNew)
                {
                    // New designs are added to the module's available panel, and existing ones are
                    // updated there under the 'DESIGN' tag; the panel call's result becomes the
                    // return value.
                    wasSaved = currentModule.AddToAvailablePanel(chartType, currentID);
                }
                else
                {
                    wasSaved = currentModule.UpdateAvailablePanel(chartType, "DESIGN", currentID);
                }
                designs = null;
            }
            else
            {
                // When the controller reports failure, the user is told and false is returned.
                string errorMessage = "There was a problem saving the record.";
                string errorTitle = "Record Not Saved";
                DisplayMessage(errorMessage, errorTitle);
                wasSaved = false;
            }


            // Cleared after either outcome, so after this call the form is marked unchanged
            // whether or not the save succeeded.
            IsDirty = false;
            return wasSaved;
        }

        /// <summary>
        /// Ensures that all the required fields have been entered.
        /// </summary>
        /// <returns>True if all required fields are field otherwise false.</returns>
        public override bool ValidateRequiredFields()
        {
            // Checks the name, then the file location, then the categories, stopping at the first
            // one missing, so only that field's message and focus apply. If the category list
            // itself is null, the earlier result stands.
            bool hasRequiredFields = false;
            string message = "";
            string errorTitle = "Missing Required Field";
            Control controlToFocus = null;


            //-------------
            //Name
            //-------------
            if (textBoxName.Text == "")
            {
                message = "You must enter a Name.";
                controlToFocus = textBoxName;
            }
            else
            {
                hasRequiredFields = true;
            }

            //-------------------------------------
            //File Location
            //-------------------------------------
            if (hasRequiredFields == true)
            {
                if (textBoxFileLocation.Text == "")
                {
                    message = "You must enter a Url.";
                    controlToFocus = textBoxFileLocation;
                    hasRequiredFields = false;
                }
                else
                {
                    hasRequiredFields = true;
                }

            }

            //-------------------------------------
            //Category
            //-------------------------------------
            if (hasRequiredFields == true)
            {
                if (checkedListBoxEmbroideryDesignCategoryItems != null)
                {
                    // Counts the checked indices, so at least one category must be checked to
                    // pass.
                    if (checkedListBoxEmbroideryDesignCategoryItems.CheckedIndices.Count == 0)
                    {
                        message = "You must check at least one Category.";
                        controlToFocus = checkedListBoxEmbroideryDesignCategoryItems;
                        hasRequiredFields = false;
                    }
                    else
                    {
                        hasRequiredFields = true;
                    }
                }
            }


            if (!hasRequiredFields)
            {
                DisplayMessage(message, errorTitle);
                // controlToFocus is set by whichever check failed, so it is never null when this
                // branch runs.
                controlToFocus.Focus();
            }

            return hasRequiredFields;
        }


        /// <summary>
        /// Sets the information for the top rows in the Page Header that contains information about the Form
        /// </summary>
        public override void setHeaderInfo()
        {
            string blank = "";
            string blanksChar = "_";
            char underscoreChar = Convert.ToChar(blanksChar);

            int nameIndex = 0;
            int fontIndex = 1;
            int sizeIndex = 2;
            int fontStyleIndex = 3;

            string defaultFontName = "";
            decimal defaultFontSize = 0;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultFontName = currentModule.systemPreference.DefaultFontName;
                    defaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Ten rows of four columns: text, font name, font size and font style. Every row
            // starts blank in the default font and size with regular style, and then selected rows
            // are overwritten.
            pageHeaderRowsCount = 10;

            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            //Initalize all of the header rows
            for (int indx = 0; indx < pageHeaderRowsCount; indx++)
            {
                pageHeaderRows[indx, nameIndex] = blank;
                pageHeaderRows[indx, fontIndex] = defaultFontName;
                pageHeaderRows[indx, sizeIndex] = Convert.ToString(defaultFontSize);
                pageHeaderRows[indx, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            }


            int indxCount = 0;
            // The name row uses the default size scaled by largeMultiplier; for example, a default
            // size of 10 and a multiplier of 1.5 give '15'.
            string mainLabelSize = Convert.ToString(defaultFontSize * (decimal)largeMultiplier);
            string subLabelSize = Convert.ToString(defaultFontSize * (decimal)mediumLargeMultiplier);

            //spacing
            pageHeaderRows[indxCount, nameIndex] = blank;
            indxCount++;

            // Row 1 holds the design name in bold at the large size.
            pageHeaderRows[indxCount, nameIndex] = textBoxName.Text;
            pageHeaderRows[indxCount, sizeIndex] = mainLabelSize;
            pageHeaderRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            indxCount++;

            // PadRight pads the one-character '_' out to 150 characters to draw a rule across the
            // header; row 8 repeats the rule below five blank rows.
            pageHeaderRows[indxCount, nameIndex] = blanksChar.PadRight(150, underscoreChar);
            indxCount++;

            //spacing
            pageHeaderRows[indxCount, nameIndex] = blank;
            indxCount++;
            pageHeaderRows[indxCount, nameIndex] = blank;
            indxCount++;
            pageHeaderRows[indxCount, nameIndex] = blank;
            indxCount++;
            pageHeaderRows[indxCount, nameIndex] = blank;
            indxCount++;
            pageHeaderRows[indxCount, nameIndex] = blank;
            indxCount++;

            pageHeaderRows[indxCount, nameIndex] = blanksChar.PadRight(150, underscoreChar);
            indxCount++;

            //spacing
            pageHeaderRows[indxCount, nameIndex] = blank;
            // indxCount ends at 10, equal to pageHeaderRowsCount. Adding a header row here needs
            // that count raised, or the array index goes out of range.
            indxCount++;
        }

        /// <summary>
        /// Sets the information for the Page Data, which are the Name/Value pairs
        /// </summary>
        public override void setPageDataInfo()
        {
            string blank = "";
            string blanksChar = "_";
            char underscoreChar = Convert.ToChar(blanksChar);

            CommonFormFunctions formFunctions = new CommonFormFunctions();

            int nameIndex = 0;
            int fontIndex = 1;
            int sizeIndex = 2;
            int fontStyleIndex = 3;

            string defaultFontName = "";
            decimal defaultFontSize = 0;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultFontName = currentModule.systemPreference.DefaultFontName;
                    defaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }


            //Initalized the size of the Array
            pageDataRowsCount = 26;

            // The label and value arrays share row indices, so row n of the labels prints beside
            // row n of the values. The 26 rows are used exactly, indices 0 to 25, so any new row
            // needs pageDataRowsCount raised to match.
            pageDataLabelRows = new string[pageDataRowsCount, 4];
            pageDataValueRows = new string[pageDataRowsCount, 4];

            //Initalize the colum sizes for all of the rows
            for (int indx = 0; indx < pageDataRowsCount; indx++)
            {
                pageDataLabelRows[indx, nameIndex] = blank;
                pageDataLabelRows[indx, fontIndex] = defaultFontName;
                pageDataLabelRows[indx, sizeIndex] = Convert.ToString(defaultFontSize);
                pageDataLabelRows[indx, fontStyleIndex] = Convert.ToString(FontStyle.Regular);

                pageDataValueRows[indx, nameIndex] = blank;
                pageDataValueRows[indx, fontIndex] = defaultFontName;
                pageDataValueRows[indx, sizeIndex] = Convert.ToString(defaultFontSize);
                pageDataValueRows[indx, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            }

            int indxCount = 0;
            string mainLabelSize = Convert.ToString(defaultFontSize * (decimal)largeMultiplier);
            // Data rows use the default size times mediumLargeMultiplier; for example, 10 times
            // 1.2 gives '12'.
            string subLabelSize = Convert.ToString(defaultFontSize * (decimal)mediumLargeMultiplier);

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //TextBoxName
            pageDataLabelRows[indxCount, nameIndex] = labelName.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = textBoxName.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //FileLocation
            pageDataLabelRows[indxCount, nameIndex] = labelFileLocation.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = textBoxFileLocation.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //StitchCount
            pageDataLabelRows[indxCount, nameIndex] = labelStitchCount.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = numericUpDownStitchCount.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //DesignSize_Width
            pageDataLabelRows[indxCount, nameIndex] = labelDesignSize.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            indxCount++;

            pageDataLabelRows[indxCount, nameIndex] = labelDesignSize_Width.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = textBoxDesignSize_Width.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //DesignSize_Height
            pageDataLabelRows[indxCount, nameIndex] = labelDesignSize_Height.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = textBoxDesignSize_Height.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //Designed By
            pageDataLabelRows[indxCount, nameIndex] = labelDesignedBy.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = textBoxDesignedBy.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //CompanyName
            pageDataLabelRows[indxCount, nameIndex] = labelCompanyName.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = textBoxCompanyName.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //Get categories
            string categories = "";
            // Checked category names are joined with a newline after each one, so 'Animals' and
            // 'Flowers' give Animals, newline, Flowers, newline in a single value cell. With
            // nothing checked, the value is empty.
            for (int indx = 0; indx < checkedListBoxEmbroideryDesignCategoryItems.CheckedItems.Count; indx++)
            {
                categories = categories + checkedListBoxEmbroideryDesignCategoryItems.CheckedItems[indx].ToString() + Environment.NewLine;
            }
            pageDataLabelRows[indxCount, nameIndex] = linkLabelEmbroideryDesignCategoryItems.Text;
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = categories;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //Get keywords
            string keywordNames = "";
            // Checked keywords are gathered into one cell the same way as the categories.
            for (int indx = 0; indx < checkedListBoxEmbroideryDesignKeywords.CheckedItems.Count; indx++)
            {
                keywordNames = keywordNames + checkedListBoxEmbroideryDesignKeywords.CheckedItems[indx].ToString() + Environment.NewLine;
            }
            pageDataLabelRows[indxCount, nameIndex] = linkLabelEmbroideryDesignKeywords.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = keywordNames;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //Rating
            pageDataLabelRows[indxCount, nameIndex] = labelEmbroideryDesignRating.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);

            string ourRating = "";
            string embeddedRatingImage = "";

            if (comboBoxEmbroideryDesignRating != null)
            {
                if (comboBoxEmbroideryDesignRating.SelectedItem != null)
                {
                    ourRating = comboBoxEmbroideryDesignRating.SelectedItem.ToString();

                    string ratingImageFileName = "";
                    SystemUserDAO.Ratings ratings = new SystemUserDAO.Ratings();
                    // The selected rating is looked up by its display name to find its image file.
                    DataRow dataRow = ratings.Find(ourRating);
                    if (dataRow != null)
                    {
                        ratingImageFileName = dataRow[ratings.FIELD_RATINGIMAGEFILENAME].ToString();

                        string programDirectory = "";
                        if (currentModule != null)
                        {
                            if (currentModule.systemConfig_System != null)
                            {
                                // Stays empty when there is no module or system config, and then
                                // the stored file name is used on its own.
                                programDirectory = currentModule.systemConfig_System.Directory_Program;
                            }
                        }

                        // The rating image is embedded from the program directory joined directly
                        // to the stored file name, with no separator added. A rating with no image
                        // prints its name.
                        if (ratingImageFileName != "")
                        {
                            embeddedRatingImage = formFunctions.EncodeResource(programDirectory + ratingImageFileName, "System.Image");
                        }
                    }
                    ratings = null;
                }
            }

            if (embeddedRatingImage == "")
            {
                pageDataValueRows[indxCount, nameIndex] = ourRating;
            }
            else
            {
                // With an image, the cell holds the encoded image, a semicolon and the rating
                // name. Without one it holds only the name, which is empty when no rating is
                // selected.
                pageDataValueRows[indxCount, nameIndex] = embeddedRatingImage + ";" + ourRating;
            }

            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //Description
            pageDataLabelRows[indxCount, nameIndex] = labelDescription.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = textBoxDescription.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //LastUpdated
            pageDataLabelRows[indxCount, nameIndex] = labelLastUpdated.Text + "  ";
            pageDataLabelRows[indxCount, sizeIndex] = subLabelSize;
            pageDataLabelRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[indxCount, nameIndex] = textBoxLastUpdated.Text;
            pageDataValueRows[indxCount, sizeIndex] = subLabelSize;
            pageDataValueRows[indxCount, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            //spacing
            pageDataLabelRows[indxCount, nameIndex] = blank;
            pageDataValueRows[indxCount, nameIndex] = blank;
            indxCount++;

            formFunctions = null;
        }



        /// <summary>
        /// Sets up the Print
        /// </summary>
        /// <param name="e">PrintPageEventArgs</param>
        override public void Print(Object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings)
        {
            // Header and data arrays are rebuilt from the current control values on each call,
            // once per page.
            setHeaderInfo();
            setPageDataInfo();

            // The print view is created on the first page of a job and receives the arrays from
            // that call; later pages reuse it.
            if (addEditFormPrintView == null)
            {
                addEditFormPrintView = new AddEditFormPrintView(this, pageSetupDialog, printPreviewDialog, printDialog, printerSettings,
                                                                        pageHeaderRows, pageDataLabelRows, pageDataValueRows, currentModule);
            }

            addEditFormPrintView.Print(sender, e);

            // After the last page the view is released, so the next print job builds a fresh one
            // from current data.
            if (!e.HasMorePages)
            {
                addEditFormPrintView = null;
            }
        }

        /// <summary>
        /// Returns the editor name from the module preference, or an empty string when the module
        /// or its preference is absent.
        /// </summary>
        private string getEditorName()
        {
            string editorName = "";

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    editorName = currentModule.modulePreference.EditorName;
                }
            }
            return editorName;
        }
        /// <summary>
        /// Same lookup for the editor's executable path; buttonOpenInEditor_Click treats an empty
        /// result as no editor set and shows the Editor Missing message.
        /// </summary>
        private string getEditorFileLocation()
        {
            string editorFileLocation = "";

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    editorFileLocation = currentModule.modulePreference.EditorFileLocation;
                }
            }
            return editorFileLocation;
        }
    }
}
