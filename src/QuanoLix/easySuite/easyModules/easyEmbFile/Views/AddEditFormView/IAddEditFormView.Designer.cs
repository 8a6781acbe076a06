using System;

using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView
{
    public class IAddEditFormView : Panel
    {
        private const string MODULENAME = "IAddEditFormView.cs";

        public Controllers.AddEditFormController.IAddEditFormController addEditFormController;
        public easyModule currentModule;

        private System.ComponentModel.IContainer components = null;

        public PictureForm pictureForm;
        public KeywordAddEditItemView keywordAddEditItemView;
        public CategoryItemAddEditItemView categoryItemAddEditItemView;
        
        public DataRow currentDataRow;
        public DataRow[] currentCategoryItemsDataRows;
        public DataRow[] currentKeywordsDataRows;

        public DataTable categoriesDataTable;
        public DataTable categoryItemsDataTable;
        public DataTable ratingsDataTable;
        public DataTable keywordsDataTable;

        public bool setFocus;

        public ErrorLogger errorLogger = new ErrorLogger();

        public Mode currentMode;
        public int currentID = 0;
        public int currentModuleID = 0;
        public int margin = 8;
        public int widthMargin = 2;

        public int mode_Pro = 2;

        private string tableName;
        private int currentChartTypeID = 0;
        private bool isDirty = false;

        public int currentCategoryItemID;
        public string currentEmbroideryDesignName;
        public string currentEmbroideryDesignFileLocation;
        public string currentEmbroideryDesignDescription;
        public string currentEmbroideryDesignRating;
        public int[] currentEmbroideryDesignCategoryItems;
        public int currentEmbroideryDesignKeywords;

        public enum ChartTypes
        {
            CategoryItems = 9,
            Columns = 10,
            EmbroideryDesignChart = 14,
            DesignsChart = 15,
            AvailableDesigns = 16,
            Ratings = 17,
            Keywords = 18,
            CategoryItemDesignsChart = 19
        }

        public Form mdiParent;

        #region Components

        public Label labelNameRequired;
        public Label labelName;
        public TextBox textBoxName;
        public Label labelFileLocationRequired;
        public Label labelFileLocation;
        public TextBox textBoxFileLocation;
        public Button buttonBrowse;
        public Button buttonOpenInEditor;
        public Button buttonOpenFileLocation;
        public Label labelFileNameRequired;
        public Label labelFileName;
        public TextBox textBoxFileName;
        public Label labelStitchCount;
        public NumericUpDown numericUpDownStitchCount;

        public Label labelDesignSize;
        public Label labelDesignSize_Width;
        public TextBox textBoxDesignSize_Width;
        public Label labelDesignSize_Height;
        public TextBox textBoxDesignSize_Height;

        public Label labelDesignedBy;
        public TextBox textBoxDesignedBy;
        public Label labelCompanyName;
        public TextBox textBoxCompanyName;
        public Label labelEmbroideryDesignRatingRequired;
        public Label labelEmbroideryDesignRating;
        public CheckedListBox checkedListBoxEmbroideryDesignCategoryItems;
        public Label labelEmbroideryDesignCategoryItemsRequired;
        public Label linkLabelEmbroideryDesignCategoryItems;
        public CheckedListBox checkedListBoxEmbroideryDesignKeywords;
        public Label linkLabelEmbroideryDesignKeywords;
        public ComboBoxExView comboBoxEmbroideryDesignRating;

        public Label labelDescription;
        public TextBox textBoxDescription;
        public Label labelRequiredText;
        public Label labelImageFileName;
        public Label labelEmbeddedImage;
        public TextBox firstTextBox;

        public TextBox textBoxLastUpdated;
        public Label labelLastUpdated;
        public Button buttonPicture;

        public string[,] pageHeaderRows;
        public int pageHeaderRowsCount = 0;
        public string[,] pageDataLabelRows;
        public string[,] pageDataValueRows;
        public int pageDataRowsCount = 0;

        public double largeMultiplier = 1.5;
        public double mediumLargeMultiplier = 1.2;
        public double mediumMultiplier = 1.1;
        public double smallMultiplier = 0.75;

        #endregion

        #region Public Properties

        public string TableName
        {
            get { return this.tableName; }
            set { this.tableName = value; }
        }
        public bool IsDirty
        {
            get { return this.isDirty; }
            set { this.isDirty = value; }
        }
        public int CurrentChartTypeID
        {
            get { return this.currentChartTypeID; }
            set { this.currentChartTypeID = value; }
        }
        public String CurrentParentDisplayName
        {
            get { return this.currentParentDisplayName; }
            set { this.currentParentDisplayName = value; }
        }

        public enum Mode
        {
            Add,
            Edit
        }
        #endregion

        private String currentParentDisplayName;

        public IAddEditFormView()
        {
            addEditFormController = new IAddEditFormController();
        }

        public IAddEditFormView(easyModule currentmodule)
        {
            addEditFormController = new IAddEditFormController(currentmodule);
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                
                categoriesDataTable = null;
                categoryItemsDataTable = null;
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public virtual void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IAddEditFormView));
            
            this.labelNameRequired = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();

            this.labelFileLocationRequired = new System.Windows.Forms.Label();
            this.labelFileLocation = new System.Windows.Forms.Label();
            this.textBoxFileLocation = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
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
            this.comboBoxEmbroideryDesignRating = new ComboBoxExView();
            this.linkLabelEmbroideryDesignKeywords = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxEmbroideryDesignKeywords = new System.Windows.Forms.CheckedListBox();
            this.labelEmbroideryDesignCategoryItemsRequired = new System.Windows.Forms.Label();
            this.linkLabelEmbroideryDesignCategoryItems = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxEmbroideryDesignCategoryItems = new System.Windows.Forms.CheckedListBox();
            
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelRequiredText = new System.Windows.Forms.Label();
            
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.labelLastUpdated = new System.Windows.Forms.Label();
            
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.buttonPicture = new System.Windows.Forms.Button();

            #region SuspendLayout

            this.SuspendLayout();

            #endregion

            #region labelNameRequired

            this.labelNameRequired.Location = new System.Drawing.Point(margin - 6, margin + 2);
            this.labelNameRequired.Name = "labelNameRequired";
            this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
            this.labelNameRequired.TabIndex = 0;
            this.labelNameRequired.Text = "*";
            this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
            this.labelNameRequired.Visible = true;

            #endregion

            #region labelName

            this.labelName.Location = new System.Drawing.Point(margin, margin + 2);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(80, 17);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            this.labelName.Visible = true;

            #endregion

            #region textBoxName

            this.textBoxName.Location = new System.Drawing.Point(margin + 80, 8);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Text = "";
            this.textBoxName.Visible = true;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);

            #endregion

            #region labelFileLocationRequired

            this.labelFileLocationRequired.Location = new System.Drawing.Point(margin - 6, 38);
            this.labelFileLocationRequired.Name = "labelFileLocationRequired";
            this.labelFileLocationRequired.Size = new System.Drawing.Size(6, 17);
            this.labelFileLocationRequired.TabIndex = 0;
            this.labelFileLocationRequired.Text = "*";
            this.labelFileLocationRequired.ForeColor = System.Drawing.Color.Red;
            this.labelFileLocationRequired.Visible = true;

            #endregion

            #region labelFileLocation

            this.labelFileLocation.Location = new System.Drawing.Point(margin, 38);
            this.labelFileLocation.Name = "labelFileLocation";
            this.labelFileLocation.Size = new System.Drawing.Size(80, 17);
            this.labelFileLocation.TabIndex = 2;
            this.labelFileLocation.Text = "File Location:";
            this.labelFileLocation.Visible = true;

            #endregion

            #region textBoxFileLocation

            this.textBoxFileLocation.Location = new System.Drawing.Point(margin + 80, 36);
            this.textBoxFileLocation.Name = "textBoFileLocation";
            this.textBoxFileLocation.Size = new System.Drawing.Size(240, 20);
            this.textBoxFileLocation.TabIndex = 3;
            this.textBoxFileLocation.Text = "";
            this.textBoxFileLocation.Visible = true;
            this.textBoxFileLocation.TextChanged += new System.EventHandler(this.textBoxFileLocation_TextChanged);

            #endregion

            #region labelStitchCount

            this.labelStitchCount.Location = new System.Drawing.Point(margin, 38);
            this.labelStitchCount.Name = "labelStitchCount";
            this.labelStitchCount.Size = new System.Drawing.Size(80, 17);
            this.labelStitchCount.TabIndex = 2;
            this.labelStitchCount.Text = "Stitch Count:";
            this.labelStitchCount.Visible = true;

            #endregion

            #region numericUpDownStitchCount

            this.numericUpDownStitchCount.Location = new System.Drawing.Point(margin + 80, 36);
            this.numericUpDownStitchCount.Name = "numericUpDownStitchCount";
            this.numericUpDownStitchCount.Size = new System.Drawing.Size(240, 20);
            this.numericUpDownStitchCount.TabIndex = 3;
            this.numericUpDownStitchCount.Text = "";
            this.numericUpDownStitchCount.Visible = true;

            #endregion

            #region labelDesignSize

            this.labelDesignSize.Location = new System.Drawing.Point(margin, 38);
            this.labelDesignSize.Name = "labelDesignSize";
            this.labelDesignSize.Size = new System.Drawing.Size(80, 17);
            this.labelDesignSize.TabIndex = 2;
            this.labelDesignSize.Text = "Design Size:";
            this.labelDesignSize.Visible = true;

            #endregion

            #region labelDesignSize_Width
            
            this.labelDesignSize_Width.Location = new System.Drawing.Point(margin, 38);
            this.labelDesignSize_Width.Name = "labelDesignSize_Width";
            this.labelDesignSize_Width.Size = new System.Drawing.Size(80, 17);
            this.labelDesignSize_Width.TabIndex = 2;
            this.labelDesignSize_Width.Text = "Width:";
            this.labelDesignSize_Width.Visible = true;

            #endregion

            #region textBoxDesignSize_Width

            this.textBoxDesignSize_Width.Location = new System.Drawing.Point(margin + 80, 36);
            this.textBoxDesignSize_Width.Name = "textBoxDesignSize_Width";
            this.textBoxDesignSize_Width.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignSize_Width.TabIndex = 3;
            this.textBoxDesignSize_Width.Text = "";
            this.textBoxDesignSize_Width.Visible = true;

            #endregion

            #region labelDesignSize_Height

            this.labelDesignSize_Height.Location = new System.Drawing.Point(margin, 38);
            this.labelDesignSize_Height.Name = "labelDesignSize_Height";
            this.labelDesignSize_Height.Size = new System.Drawing.Size(80, 17);
            this.labelDesignSize_Height.TabIndex = 2;
            this.labelDesignSize_Height.Text = "Height:";
            this.labelDesignSize_Height.Visible = true;

            #endregion

            #region textBoxDesignSize_Height

            this.textBoxDesignSize_Height.Location = new System.Drawing.Point(margin + 80, 36);
            this.textBoxDesignSize_Height.Name = "textBoxDesignSize_Height";
            this.textBoxDesignSize_Height.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignSize_Height.TabIndex = 3;
            this.textBoxDesignSize_Height.Text = "";
            this.textBoxDesignSize_Height.Visible = true;

            #endregion

            #region labelDesignedBy

            this.labelDesignedBy.Location = new System.Drawing.Point(margin, 38);
            this.labelDesignedBy.Name = "labelDesignedBy";
            this.labelDesignedBy.Size = new System.Drawing.Size(80, 17);
            this.labelDesignedBy.TabIndex = 2;
            this.labelDesignedBy.Text = "Designed By:";
            this.labelDesignedBy.Visible = true;

            #endregion

            #region textBoxDesignedBy

            this.textBoxDesignedBy.Location = new System.Drawing.Point(margin + 80, 36);
            this.textBoxDesignedBy.Name = "textBoxDesignedBy";
            this.textBoxDesignedBy.Size = new System.Drawing.Size(240, 20);
            this.textBoxDesignedBy.TabIndex = 3;
            this.textBoxDesignedBy.Text = "";
            this.textBoxDesignedBy.Visible = true;

            #endregion

            #region labelCompanyName

            this.labelCompanyName.Location = new System.Drawing.Point(margin, 38);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(80, 17);
            this.labelCompanyName.TabIndex = 2;
            this.labelCompanyName.Text = "Company:";
            this.labelCompanyName.Visible = true;

            #endregion

            #region textBoxCompanyName

            this.textBoxCompanyName.Location = new System.Drawing.Point(margin + 80, 36);
            this.textBoxCompanyName.Name = "textBoxCompanyName";
            this.textBoxCompanyName.Size = new System.Drawing.Size(240, 20);
            this.textBoxCompanyName.TabIndex = 3;
            this.textBoxCompanyName.Text = "";
            this.textBoxCompanyName.Visible = true;

            #endregion

            #region buttonBrowse

            this.buttonBrowse.Location = new System.Drawing.Point(margin + 320, 36);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 43;
            this.buttonBrowse.Text = "&Browse";
            this.buttonBrowse.Visible = true;
            this.buttonBrowse.AutoSize = true;
            this.buttonBrowse.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);

            #endregion

            #region buttonOpenFileLocation

            this.buttonOpenFileLocation.Location = new System.Drawing.Point(margin + 320, 36);
            this.buttonOpenFileLocation.Name = "buttonOpenFileLocation";
            this.buttonOpenFileLocation.Size = new System.Drawing.Size(75, 23);
            this.buttonOpenFileLocation.TabIndex = 43;
            this.buttonOpenFileLocation.Text = "&Open File Location";
            this.buttonOpenFileLocation.Visible = true;
            
            this.buttonOpenFileLocation.Click += new System.EventHandler(this.buttonOpenFileLocation_Click);

            #endregion

            #region buttonOpenInEditor

            this.buttonOpenInEditor.Location = new System.Drawing.Point(margin + 320, 36);
            this.buttonOpenInEditor.Name = "buttonOpenInEditor";
            this.buttonOpenInEditor.Size = new System.Drawing.Size(75, 23);
            this.buttonOpenInEditor.TabIndex = 43;
            this.buttonOpenInEditor.Text = "Open In &Editor";
            this.buttonOpenInEditor.Visible = true;
            
            this.buttonOpenInEditor.Click += new System.EventHandler(this.buttonOpenInEditor_Click);

            #endregion

            #region labelEmbroideryDesignCategoryItemsRequired

            this.labelEmbroideryDesignCategoryItemsRequired.Location = new System.Drawing.Point(margin - 6, 64);
            this.labelEmbroideryDesignCategoryItemsRequired.Name = "labelEmbroideryDesignCategoryItemsRequired";
            this.labelEmbroideryDesignCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
            this.labelEmbroideryDesignCategoryItemsRequired.TabIndex = 0;
            this.labelEmbroideryDesignCategoryItemsRequired.Text = "*";
            this.labelEmbroideryDesignCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
            this.labelEmbroideryDesignCategoryItemsRequired.Visible = true;

            #endregion

            #region linkLabelEmbroideryDesignCategoryItems

            this.linkLabelEmbroideryDesignCategoryItems.Location = new System.Drawing.Point(margin, 64);
            this.linkLabelEmbroideryDesignCategoryItems.Name = "linkLabelEmbroideryDesignCategoryItems";
            this.linkLabelEmbroideryDesignCategoryItems.Size = new System.Drawing.Size(80, 17);
            this.linkLabelEmbroideryDesignCategoryItems.TabIndex = 8;
            this.linkLabelEmbroideryDesignCategoryItems.Text = "Categories:";
            this.linkLabelEmbroideryDesignCategoryItems.Visible = true;

            this.linkLabelEmbroideryDesignCategoryItems.Click += new System.EventHandler(this.linkLabelEmbroideryDesignCategoryItems_Click);

            #endregion

            #region checkedListBoxEmbroideryDesignCategoryItems

            this.checkedListBoxEmbroideryDesignCategoryItems.Location = new System.Drawing.Point(margin + 80, 64);
            this.checkedListBoxEmbroideryDesignCategoryItems.Name = "checkedListBoxEmbroideryDesignCategoryItems";
            this.checkedListBoxEmbroideryDesignCategoryItems.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxEmbroideryDesignCategoryItems.TabIndex = 9;
            this.checkedListBoxEmbroideryDesignCategoryItems.Text = "";
            this.checkedListBoxEmbroideryDesignCategoryItems.CheckOnClick = true;
            this.checkedListBoxEmbroideryDesignCategoryItems.Visible = true;
            
            this.checkedListBoxEmbroideryDesignCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxEmbroideryDesignCategoryItems_MouseUp);
            this.checkedListBoxEmbroideryDesignCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxEmbroideryDesignCategoryItems_ItemCheck);
            #endregion

            #region linkLabelEmbroideryDesignKeywords

            this.linkLabelEmbroideryDesignKeywords.Location = new System.Drawing.Point(margin, 64);
            this.linkLabelEmbroideryDesignKeywords.Name = "linkLabelEmbroideryDesignKeywords";
            this.linkLabelEmbroideryDesignKeywords.Size = new System.Drawing.Size(80, 17);
            this.linkLabelEmbroideryDesignKeywords.TabIndex = 8;
            this.linkLabelEmbroideryDesignKeywords.Text = "Keywords:";
            this.linkLabelEmbroideryDesignKeywords.Visible = true;

            this.linkLabelEmbroideryDesignKeywords.Click += new System.EventHandler(this.linkLabelEmbroideryDesignKeywords_Click);

            #endregion

            #region checkedListBoxEmbroideryDesignKeywords

            this.checkedListBoxEmbroideryDesignKeywords.Location = new System.Drawing.Point(margin + 80, 62);
            this.checkedListBoxEmbroideryDesignKeywords.Name = "checkedListBoxEmbroideryDesignKeywords";
            this.checkedListBoxEmbroideryDesignKeywords.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxEmbroideryDesignKeywords.TabIndex = 9;
            this.checkedListBoxEmbroideryDesignKeywords.Text = "";
            this.checkedListBoxEmbroideryDesignKeywords.CheckOnClick = true;
            this.checkedListBoxEmbroideryDesignKeywords.Visible = true;
            
            this.checkedListBoxEmbroideryDesignKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxEmbroideryDesignKeywords_MouseUp);
            this.checkedListBoxEmbroideryDesignKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxEmbroideryDesignKeywords_ItemCheck);

            #endregion

            #region labelEmbroideryDesignRating

            this.labelEmbroideryDesignRating.Location = new System.Drawing.Point(margin, 278);
            this.labelEmbroideryDesignRating.Name = "labelEmbroideryDesignRating";
            this.labelEmbroideryDesignRating.Size = new System.Drawing.Size(80, 17);
            this.labelEmbroideryDesignRating.TabIndex = 6;
            this.labelEmbroideryDesignRating.Text = "Rating:";
            this.labelEmbroideryDesignRating.Visible = true;

            #endregion

            #region comboBoxEmbroideryDesignRating

            this.comboBoxEmbroideryDesignRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmbroideryDesignRating.ItemHeight = 13;
            this.comboBoxEmbroideryDesignRating.Location = new System.Drawing.Point(margin + 80, 276);
            this.comboBoxEmbroideryDesignRating.Name = "comboBoxEmbroideryDesignRating";
            this.comboBoxEmbroideryDesignRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxEmbroideryDesignRating.TabIndex = 7;
            this.comboBoxEmbroideryDesignRating.Text = "";
            this.comboBoxEmbroideryDesignRating.Visible = true;
            
            this.comboBoxEmbroideryDesignRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxEmbroideryDesignRating_SelectedIndexChanged);
            
            #endregion

            #region labelDescription

            this.labelDescription.Location = new System.Drawing.Point(margin, 311);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
            this.labelDescription.TabIndex = 12;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;

            #endregion

            #region textBoxDescription

            this.textBoxDescription.Location = new System.Drawing.Point(margin + 80, 309);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
            this.textBoxDescription.TabIndex = 13;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.Visible = true;
            
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);

            #endregion

            #region labelLastUpdated

            this.labelLastUpdated.Location = new System.Drawing.Point(margin, 379);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
            this.labelLastUpdated.TabIndex = 41;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;

            #endregion

            #region textBoxLastUpdated
            
            this.textBoxLastUpdated.Location = new System.Drawing.Point(margin + 80, 379);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 42;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;

            #endregion
            
            #region labelImageFileName

            this.labelImageFileName.Location = new System.Drawing.Point(margin, margin + 2);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 2;
            this.labelImageFileName.Visible = false;

            #endregion

            #region labelEmbeddedImage

            this.labelEmbeddedImage.Location = new System.Drawing.Point(margin, margin + 2);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 2;
            this.labelEmbeddedImage.Visible = false;

            #endregion

            #region labelRequiredText

            this.labelRequiredText.Location = new System.Drawing.Point(margin - 6, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 6;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;

            #endregion

            #region buttonPicture
            
            this.buttonPicture.Location = new System.Drawing.Point(margin, 576);
            this.buttonPicture.Name = "buttonPicture";
            this.buttonPicture.Size = new System.Drawing.Size(75, 23);
            this.buttonPicture.TabIndex = 43;
            this.buttonPicture.Text = "&Picture...";
            this.buttonPicture.Visible = false;
            
            this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);

            #endregion

            this.ClientSize = new System.Drawing.Size(336, 605);
            this.Controls.Add(this.buttonPicture);
            this.Controls.Add(this.textBoxLastUpdated);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.textBoxFileLocation);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.checkedListBoxEmbroideryDesignKeywords);
            this.Controls.Add(this.comboBoxEmbroideryDesignRating);
            this.Controls.Add(this.checkedListBoxEmbroideryDesignCategoryItems);
            this.Controls.Add(this.linkLabelEmbroideryDesignCategoryItems);
            this.Controls.Add(this.labelEmbroideryDesignRating);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.labelFileLocationRequired);
            this.Controls.Add(this.labelFileLocation);
            this.Controls.Add(this.labelName);
            this.Name = "IAddEditFormView";
            this.Text = "Add/Edit Information";
            this.Resize += new System.EventHandler(this.AddEditFormView_Resize);
            this.AutoScroll = true;
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = true;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public virtual void AddEditFormView_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (currentMode == Mode.Add)
                {
                    this.Text = "Add ";
                }
                else
                {
                    this.Text = "Edit ";
                }

                this.Text = "Add/Edit Item";

                SetLocation();

                firstTextBox = textBoxName;
                AddEditFormView_Resize(sender, e);
                SetFirstFocus();

                IsDirty = false;
                EnableMenuItems();

                if (addEditFormController != null)
                {
                    addEditFormController.EnableMenuItems();
                }

            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", ex.Message, ex.StackTrace, ex);
            }

        }

        public virtual void AddEditFormView_Activated(object sender, System.EventArgs e)
        {
            EnableMenuItems();
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void AddEditFormView_Resize(object sender, System.EventArgs e)
        {
        }

        public virtual void buttonOK_Click(Object sender, System.EventArgs e)
        {
            bool bValidationOK = validateForm();
            if (bValidationOK)
            {

            }

            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }

        }

        public virtual void buttonCancel_Click(Object sender, System.EventArgs e)
        {
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void buttonPicture_Click(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void buttonBrowse_Click(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void buttonOpenFileLocation_Click(Object sender, System.EventArgs e)
        {
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void buttonOpenInEditor_Click(Object sender, System.EventArgs e)
        {
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void textBoxAmount_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void textBoxInventoryLocation_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void textBoxNotes_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void Load()
        {
            AddEditFormView_Load(new Object(), new System.EventArgs());
        }

        public virtual void textBoxName_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (currentModule != null)
            {
                currentModule.UpdateTitles(this.textBoxName.Text);
            }

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void textBoxFileLocation_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (textBoxFileLocation != null)
            {
                if (String.IsNullOrEmpty(textBoxFileLocation.Text))
                {
                    this.buttonOpenFileLocation.Enabled = false;
                    this.buttonOpenInEditor.Enabled = false;
                }
                else
                {
                    this.buttonOpenFileLocation.Enabled = true;
                    this.buttonOpenInEditor.Enabled = true;
                }
            }

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void numericUpDownStitchCount_ValueChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void textBoxDesignSize_Width_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void textBoxDesignSize_Height_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void textBoxDesignedBy_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void textBoxCompanyName_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }
        public virtual void checkedListBoxEmbroideryDesignKeywords_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void checkedListBoxEmbroideryDesignKeywords_ItemCheck(System.Object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void checkedListBoxEmbroideryDesignCategoryItems_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void checkedListBoxEmbroideryDesignCategoryItems_ItemCheck(System.Object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void linkLabelEmbroideryDesignCategoryItems_Click(System.Object sender, System.EventArgs e)
        {
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void linkLabelEmbroideryDesignKeywords_Click(System.Object sender, System.EventArgs e)
        {
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        public virtual void comboBoxEmbroideryDesignRating_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }


        public virtual void textBoxDescription_TextChanged(Object sender, System.EventArgs e)
        {
            IsDirty = true;

            if (addEditFormController != null)
            {
                addEditFormController.IsDirty = true;
                addEditFormController.EnableMenuItems();
            }
        }
        
        public virtual void SetFirstFocus()
        {
            if (!setFocus)
            {
                if (firstTextBox != null)
                {
                    firstTextBox.Focus();
                    firstTextBox.Select(0, 0);
                    setFocus = true;
                }
            }
        }
        public virtual bool SetData()
        {
            Boolean bSuccess = true;
            return bSuccess;
        }

        public virtual void ResizePanel(int chartWidth, int chartHeight, int top)
        {
            if (this.Top != top) this.Top = top;
            if (this.Left != widthMargin) this.Left = widthMargin;
            if (this.Width != chartWidth || this.Height != chartHeight)
            {
                this.Size = new Size(chartWidth, chartHeight);
                AddEditFormView_Resize(new Object(), new EventArgs());
                this.BringToFront();
            }
        }

        public virtual void ClearComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            if (addEditFormController != null)
            {
                addEditFormController.ClearComboBox(comboBox);
            }
        }

        public virtual void LoadRatingsComboBox(ComboBoxExView comboBox, int ratingID)
        {
            Boolean dirty = isDirty;
            
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            Ratings ratings = new Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }

            if (addEditFormController != null) 
            {
                var imageList = addEditFormController.LoadRatingsImageList(ratingsDataTable);
                if (imageList != null)
                {
                    comboBox.ImageList = null;
                    comboBox.ImageList = imageList;
                    comboBox.ItemHeight = imageList.ImageSize.Height;
                    comboBox.Width = imageList.ImageSize.Width + 18;

                    if (imageList.Images.Count > 0)
                    {
                        comboBox.MaxDropDownItems = imageList.Images.Count;
                    }
                }
                
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                string table = ratings.TABLE_NAME;

                string sort = ratings.FIELD_RATINGVALUE + " DESC";
                string filter = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";

                DataView dataView = new DataView(ratingsDataTable, filter, sort, DataViewRowState.CurrentRows);
                if (dataView != null)
                {
                    for (int i = 0; i < dataView.Count; i++)
                    {
                        DataRow dataRow = dataView[i].Row;

                        string name = dataRow[ratings.FIELD_RATINGNAME].ToString().Trim();
                        comboBox.Items.Add(new ComboBoxExItemView(name, i));

                        int id = Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
                        if (id == ratingID)
                        {
                            comboBox.SelectedIndex = comboBox.Items.Count - 1;
                        }
                    }

                }
                dataView = null;

            }

            this.isDirty = dirty;

            ratings = null;
            commonFormFunctions = null;
        }

        public virtual void LoadEmbroideryDesignRatingComboBox()
        {
        }

        public virtual void SetCategoryItemsData()
        {
        }

        public virtual void SetKeywordsData()
        {
        }

        public virtual void ClearListBox(ListBox listBox)
        {
            if (addEditFormController != null)
            {
                addEditFormController.ClearListBox(listBox);
            }
        }

        public virtual void LoadCategoryItemListBox(ListBox listBox, int categoryID)
        {
            if (addEditFormController != null)
            {
                addEditFormController.categoryItemsDataTable = this.categoryItemsDataTable;
                addEditFormController.LoadCategoryItemListBox(listBox, categoryID);
            }
        }

        public virtual void LoadKeywordListBox(ListBox listBox)
        {
            if (addEditFormController != null)
            {
                addEditFormController.LoadKeywordListBox(listBox);
            }
        }

        public virtual void LoadKeywordListBox(ListBox listBox, DataTable keywordsDataTable)
        {
            if (addEditFormController != null)
            {
                addEditFormController.keywordsDataTable = keywordsDataTable;
                addEditFormController.LoadKeywordListBox(listBox);
            }
        }

        public virtual bool validateForm()
        {
            return true;
        }

        public virtual void UpdatePicture(string embeddedImage, string imageFileName)
        {
        }

        public void OpenPictureForm(string imageFileName, string embeddedImage)
        {
            PictureForm pictureForm = new PictureForm(imageFileName, embeddedImage, mdiParent, currentModule);
            pictureForm.Show(mdiParent);
            pictureForm = null;
        }

        public virtual bool Save()
        {
            Boolean bSuccess = false;
            return bSuccess;
        }

        public virtual bool Save(String name,
                                 string filelocation,
                                 int stitchCount,
                                 int designSize_Width,
                                 int designSize_Height,
                                 string designedBy,
                                 string companyName,
                                 string ratingName,
                                 string embeddedImage,
                                 string description,
                                 CheckedListBox categoryItemsCheckedListBox,
                                 CheckedListBox keywordCheckedListBox,
                                 ComboBox comboBoxEmbroideryDesignRating)
        {
            return false;
        }

        public void SetLocation()
        {
            this.Location = new System.Drawing.Point(0, 0);
        }

        public DialogResult DisplayMessage(String message, String caption)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            DialogResult dialogResult = commonFormFunctions.MsgBox(this, message, caption, MessageBoxButtons.OK);
            commonFormFunctions = null;
            return dialogResult;
        }

        public virtual bool ValidateRequiredFields()
        {
            return true;
        }

        public virtual void Print(Object sender, 
                                  PrintPageEventArgs e, 
                                  PageSetupDialog pageSetupDialog, 
                                  PrintPreviewDialog printPreviewDialog, 
                                  PrintDialog printDialog, 
                                  PrinterSettings printerSettings)
        {
        }
        
        public virtual void setHeaderInfo()
        {
        }

        public virtual void setPageDataInfo()
        {
        }

        public virtual String GetDeleteMessage()
        {
            String deleteMessage = "Are you sure you want to delete this item?";    
            if (addEditFormController != null)
            {
                if (this.textBoxName != null)
                {
                    deleteMessage = addEditFormController.GetDeleteMessage(this.textBoxName.Text);
                }
            }
            return deleteMessage;
        }

        public virtual void EnableMenuItems()
        {
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems(isDirty);
            }
        }

        public int GetCategoryID(String categoryName)
        {
            int categoryID = 0;

            if (addEditFormController != null)
            {
                categoryID = addEditFormController.GetCategoryID(categoryName);
            }

            return categoryID;
        }

        public DialogResult OpenCategoryItemAddEditItemViewForm(CheckedListBox categoryItemsCheckedListBox)
        {
            DialogResult dialogResult;

            if (categoryItemAddEditItemView != null)
            {
                categoryItemAddEditItemView = null;
            }

            int categoryID = 0;
            if (addEditFormController != null)
            {
                categoryID = addEditFormController.GetCategoryID("Designs");
            }
            
            using (this.categoryItemAddEditItemView = new CategoryItemAddEditItemView("Add", categoryID, this.mdiParent, this.currentModule))
            {
                this.categoryItemAddEditItemView.ShowDialog(this.mdiParent);
                dialogResult = this.categoryItemAddEditItemView.DialogResult;
                if (dialogResult == DialogResult.OK)
                {
                    String parentName = "";
                    if (this.categoryItemAddEditItemView.comboBoxParent.SelectedItem != null)
                    {
                        parentName = this.categoryItemAddEditItemView.comboBoxParent.SelectedItem.ToString();
                    }
                    String name = this.categoryItemAddEditItemView.textBoxName.Text;
                    String description = this.categoryItemAddEditItemView.textBoxDescription.Text;
                    String imageFileName = this.categoryItemAddEditItemView.labelImageFileName.Text;
                    String embeddedImage = this.categoryItemAddEditItemView.labelEmbeddedImage.Text;

                    bool bSave = false;
                    if (addEditFormController != null)
                    {
                        bSave = addEditFormController.SaveCategoryItem(parentName, name, description, imageFileName, embeddedImage);
                    }
                    if (bSave)
                    {
                        categoryItemsCheckedListBox.Items.Add(name);

                        if (currentModule != null)
                        {
                            currentModule.UpdateAvailablePanel();
                        }

                    }
                }
            }

            categoryItemAddEditItemView = null;
            return dialogResult;
        }

        public DialogResult OpenKeywordAddEditItemViewForm(CheckedListBox keywordsCheckedListBox)
        {
            DialogResult dialogResult;

            if (keywordAddEditItemView != null)
            {
                keywordAddEditItemView = null;
            }

            using (this.keywordAddEditItemView = new KeywordAddEditItemView("Add", this.currentModuleID, this.mdiParent, this.currentModule))
            {
                this.keywordAddEditItemView.ShowDialog(this.mdiParent);
                dialogResult = this.keywordAddEditItemView.DialogResult;
                if (dialogResult == DialogResult.OK)
                {
                    String name = this.keywordAddEditItemView.textBoxName.Text;

                    bool bSave = false;
                    if (addEditFormController != null)
                    {
                        bSave = addEditFormController.SaveKeyword(name);
                    }
                    if (bSave)
                    {
                        keywordsCheckedListBox.Items.Add(name);
                    }

                }
            }

            keywordAddEditItemView = null;

            return dialogResult;
        }
    }
}
