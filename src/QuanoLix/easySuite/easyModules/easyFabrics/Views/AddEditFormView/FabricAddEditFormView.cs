/*
 * A Windows Forms add/edit form for one fabric record, which hands data access to a
 * FabricAddEditFormController built in each constructor. On load, the controller fetches the row
 * for currentID. The manufacturer, line, color family and rating combo boxes and the category and
 * keyword check lists are then filled, and only then, if a row exists, does SetData copy it into
 * the controls for Edit mode. The manufacturer combo must be loaded before the line combo, because
 * it sets currentManufacturerID, which limits the lines offered. Save turns the on-screen
 * selections back into names and IDs for the controller. The TakeInSaved methods merge a stored
 * copy without overwriting the user's unsaved edits, and Print fills header and data row arrays
 * that AddEditFormPrintView reads page by page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;

using System.Drawing.Printing;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView
{
    /// <summary>
    /// Overrides members of IAddEditFormView and relies on the state it provides, such as
    /// currentID, currentModuleID, addEditFormController, IsDirty, the layout margins and the page
    /// row arrays that the print code fills.
    /// </summary>
    public class FabricAddEditFormView : IAddEditFormView
    {
        /// <summary>
        /// Passed to errorLogger as the source name, so logged errors can be traced to this form.
        /// </summary>
        const String MODULENAME = "FabricAddEditFormView.cs";

        #region Public Class Members

        /// <summary>
        /// Holds every link row for this item, including rows flagged as deleted, as
        /// SetCategoryItemsData last loaded them. TakeInSavedCategoryItems compares the current
        /// ticks against it to tell which ticks the user changed, then replaces it with the stored
        /// links.
        /// </summary>
        public DataTable moduleItemCategoryItemsDataTable = null; //stores the list of selected category items
        /// <summary>
        /// Keyword counterpart of the category table above: SetKeywordsData fills it, and
        /// TakeInSavedKeywords compares against it and then replaces it.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable = null; //stores the list of selected keywords
        /// <summary>
        /// Created on the first page of a print job and reused for later pages; Print clears it
        /// once no pages remain, so the next job starts fresh.
        /// </summary>
        public AddEditFormPrintView addEditFormPrintView = null;

        public string delimStr = ",";
        /// <summary>
        /// Copied from the controller after a failed save, and decides whether the user sees the
        /// duplicate-name message or the general failure message.
        /// </summary>
        public bool isDuplicate = false;

        #endregion

        #region Constructors

        //constructor
        public FabricAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule)
        {
            // Builds the controls before any field is set, so the controls exist before Load or
            // Resize touches them.
            InitializeComponent();
            this.currentID = currentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            // With no module given, currentModuleID keeps its prior value; the link-table loads
            // later read it together with currentID.
            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }
            // The controller gets the same id, parent and module; Load later asks it for the
            // record and the list contents.
            addEditFormController = new FabricAddEditFormController(currentid, mdiparent, currentmodule);
        }

        //constructor with given data row
        public FabricAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {
            // Same setup as the first constructor, with the row the caller supplies stored as
            // well.
            InitializeComponent();

            this.currentID = currentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }

            // Load decides Add or Edit mode from the controller's currentDataRow, not from this
            // stored row.
            this.currentDataRow = currentdatarow;
            addEditFormController = new FabricAddEditFormController(currentid, mdiparent, currentmodule);
        }

        #endregion

        #region Public Events

        //DESCRIPTION: This method creates the controls of the form and sets their initial layout.
        public override void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FabricAddEditFormView));

            this.labelNameRequired = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();

            this.labelUrlRequired = new System.Windows.Forms.Label();
            this.labelUrl = new System.Windows.Forms.Label();
            this.textBoxUrl = new System.Windows.Forms.TextBox();
            this.buttonVisit = new System.Windows.Forms.Button();

            this.labelFabricManufacturer = new System.Windows.Forms.Label();
            this.comboBoxFabricManufacturer = new System.Windows.Forms.ComboBox();

            this.labelFabricLine = new System.Windows.Forms.Label();
            this.comboBoxFabricLine = new System.Windows.Forms.ComboBox();

            this.labelFabricColorFamily = new System.Windows.Forms.Label();
            this.comboBoxFabricColorFamily = new System.Windows.Forms.ComboBox();

            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();

            this.labelFabricRating = new System.Windows.Forms.Label();
            this.comboBoxFabricRating = new ComboBoxExView();

            this.labelFabricCategoryItemsRequired = new System.Windows.Forms.Label();
            this.linkLabelFabricCategoryItems = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxFabricCategoryItems = new System.Windows.Forms.CheckedListBox();

            this.linkLabelFabricKeywords = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxFabricKeywords = new System.Windows.Forms.CheckedListBox();

            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();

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
            this.labelNameRequired.Text = "*";
            this.labelNameRequired.ForeColor = Color.Red;
            this.labelNameRequired.Visible = true;
            this.labelNameRequired.AutoSize = true;

            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 10);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(80, 17);
            this.labelName.TabIndex = 1;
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
            this.textBoxName.Text = "";
            this.textBoxName.Visible = true;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.AutoSize = true;

            // 
            // labelUrlRequired
            // 
            this.labelUrlRequired.Location = new System.Drawing.Point(2, 38);
            this.labelUrlRequired.Name = "labelUrlRequired";
            this.labelUrlRequired.Size = new System.Drawing.Size(6, 17);
            this.labelUrlRequired.TabIndex = 3;
            this.labelUrlRequired.Text = "*";
            this.labelUrlRequired.ForeColor = Color.Red;
            this.labelUrlRequired.Visible = true;
            this.labelUrlRequired.AutoSize = true;

            // 
            // labelUrl
            // 
            this.labelUrl.Location = new System.Drawing.Point(8, 38);
            this.labelUrl.Name = "labelUrl";
            this.labelUrl.Size = new System.Drawing.Size(80, 17);
            this.labelUrl.TabIndex = 4;
            this.labelUrl.Text = "Url:";
            this.labelUrl.Visible = true;
            this.labelUrl.AutoSize = true;

            // 
            // textBoxUrl
            // 
            this.textBoxUrl.Location = new System.Drawing.Point(88, 36);
            this.textBoxUrl.Name = "textBoxUrl";
            this.textBoxUrl.Size = new System.Drawing.Size(240, 20);
            this.textBoxUrl.TabIndex = 5;
            this.textBoxUrl.Text = "";
            this.textBoxUrl.Visible = true;
            this.textBoxUrl.TextChanged += new System.EventHandler(this.textBoxUrl_TextChanged);
            this.textBoxUrl.AutoSize = true;

            //
            // buttonVisit
            //
            this.buttonVisit.Location = new System.Drawing.Point(328, 36);
            this.buttonVisit.Name = "buttonVisit";
            this.buttonVisit.Size = new System.Drawing.Size(75, 23);
            this.buttonVisit.TabIndex = 6;
            this.buttonVisit.Text = "&Visit";
            this.buttonVisit.Visible = true;
            this.buttonVisit.Click += new System.EventHandler(this.buttonVisit_Click);
            this.buttonVisit.AutoSize = true;
            this.buttonVisit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            //
            // labelFabricManufacturer
            //
            this.labelFabricManufacturer.Location = new System.Drawing.Point(8, 278);
            this.labelFabricManufacturer.Name = "labelFabricManufacturer";
            this.labelFabricManufacturer.Size = new System.Drawing.Size(80, 17);
            this.labelFabricManufacturer.TabIndex = 7;
            this.labelFabricManufacturer.Text = "Manufacturer:";
            this.labelFabricManufacturer.Visible = true;
            this.labelFabricManufacturer.AutoSize = true;

            //
            // comboBoxFabricManufacturer
            //
            this.comboBoxFabricManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabricManufacturer.ItemHeight = 13;
            this.comboBoxFabricManufacturer.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricManufacturer.Name = "comboBoxFabricManufacturer";
            this.comboBoxFabricManufacturer.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricManufacturer.TabIndex = 8;
            this.comboBoxFabricManufacturer.Text = "";
            this.comboBoxFabricManufacturer.Visible = true;
            this.comboBoxFabricManufacturer.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricManufacturer_SelectedIndexChanged);
            this.comboBoxFabricManufacturer.AutoSize = true;

            //
            // labelFabricLine
            //
            this.labelFabricLine.Location = new System.Drawing.Point(8, 278);
            this.labelFabricLine.Name = "labelFabricLine";
            this.labelFabricLine.Size = new System.Drawing.Size(80, 17);
            this.labelFabricLine.TabIndex = 9;
            this.labelFabricLine.Text = "Line:";
            this.labelFabricLine.Visible = true;
            this.labelFabricLine.AutoSize = true;

            //
            // comboBoxFabricLine
            //
            this.comboBoxFabricLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabricLine.ItemHeight = 13;
            this.comboBoxFabricLine.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricLine.Name = "comboBoxFabricLine";
            this.comboBoxFabricLine.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricLine.TabIndex = 10;
            this.comboBoxFabricLine.Text = "";
            this.comboBoxFabricLine.Visible = true;
            this.comboBoxFabricLine.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricLine_SelectedIndexChanged);
            this.comboBoxFabricLine.AutoSize = true;

            //
            // labelFabricColorFamily
            //
            this.labelFabricColorFamily.Location = new System.Drawing.Point(8, 278);
            this.labelFabricColorFamily.Name = "labelFabricColorFamily";
            this.labelFabricColorFamily.Size = new System.Drawing.Size(80, 17);
            this.labelFabricColorFamily.TabIndex = 11;
            this.labelFabricColorFamily.Text = "ColorFamily:";
            this.labelFabricColorFamily.Visible = true;
            this.labelFabricColorFamily.AutoSize = true;

            //
            // comboBoxFabricColorFamily
            //
            this.comboBoxFabricColorFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabricColorFamily.ItemHeight = 13;
            this.comboBoxFabricColorFamily.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricColorFamily.Name = "comboBoxFabricColorFamily";
            this.comboBoxFabricColorFamily.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricColorFamily.TabIndex = 12;
            this.comboBoxFabricColorFamily.Text = "";
            this.comboBoxFabricColorFamily.Visible = true;
            this.comboBoxFabricColorFamily.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricColorFamily_SelectedIndexChanged);
            this.comboBoxFabricColorFamily.AutoSize = true;

            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 311);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
            this.labelDescription.TabIndex = 20;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;
            this.labelDescription.AutoSize = true;

            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
            this.textBoxDescription.TabIndex = 21;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.Visible = true;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            this.textBoxDescription.AutoSize = true;

            // 
            // labelFabricCategoryItemsRequired
            // 
            this.labelFabricCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
            this.labelFabricCategoryItemsRequired.Name = "labelFabricCategoryItemsRequired";
            this.labelFabricCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
            this.labelFabricCategoryItemsRequired.TabIndex = 13;
            this.labelFabricCategoryItemsRequired.TabStop = false;
            this.labelFabricCategoryItemsRequired.Text = "*";
            this.labelFabricCategoryItemsRequired.ForeColor = Color.Red;
            this.labelFabricCategoryItemsRequired.Visible = true;
            this.labelFabricCategoryItemsRequired.AutoSize = true;

            // 
            // linkLabelFabricCategoryItems
            // 
            this.linkLabelFabricCategoryItems.Location = new System.Drawing.Point(10, 64);
            this.linkLabelFabricCategoryItems.Name = "linkLabelFabricCategoryItems";
            this.linkLabelFabricCategoryItems.Size = new System.Drawing.Size(80, 17);
            this.linkLabelFabricCategoryItems.TabIndex = 14;
            this.linkLabelFabricCategoryItems.TabStop = true;
            this.linkLabelFabricCategoryItems.Text = "Categories:";
            this.linkLabelFabricCategoryItems.Visible = true;
            this.linkLabelFabricCategoryItems.Click += new System.EventHandler(this.linkLabelFabricCategoryItems_Click);
            this.linkLabelFabricCategoryItems.AutoSize = true;

            // 
            // checkedListBoxFabricCategoryItems
            // 
            this.checkedListBoxFabricCategoryItems.Location = new System.Drawing.Point(88, 64);
            this.checkedListBoxFabricCategoryItems.Name = "checkedListBoxFabricCategoryItems";
            this.checkedListBoxFabricCategoryItems.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxFabricCategoryItems.TabIndex = 15;
            this.checkedListBoxFabricCategoryItems.TabStop = true;
            this.checkedListBoxFabricCategoryItems.Text = "";
            this.checkedListBoxFabricCategoryItems.Visible = true;
            this.checkedListBoxFabricCategoryItems.CheckOnClick = true;
            this.checkedListBoxFabricCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxFabricCategoryItems_MouseUp);
            this.checkedListBoxFabricCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFabricCategoryItems_ItemCheck);
            this.checkedListBoxFabricCategoryItems.ScrollAlwaysVisible = true;

            // linkLabelFabricKeywords
            // 
            this.linkLabelFabricKeywords.Location = new System.Drawing.Point(8, 64);
            this.linkLabelFabricKeywords.Name = "linkLabelFabricKeywords";
            this.linkLabelFabricKeywords.Size = new System.Drawing.Size(80, 17);
            this.linkLabelFabricKeywords.TabIndex = 16;
            this.linkLabelFabricKeywords.TabStop = true;
            this.linkLabelFabricKeywords.Text = "Keywords:";
            this.linkLabelFabricKeywords.Visible = true;
            this.linkLabelFabricKeywords.Click += new System.EventHandler(this.linkLabelFabricKeywords_Click);
            this.linkLabelFabricKeywords.AutoSize = true;

            // 
            // checkedListBoxFabricKeywords
            // 
            this.checkedListBoxFabricKeywords.Location = new System.Drawing.Point(88, 62);
            this.checkedListBoxFabricKeywords.Name = "checkedListBoxFabricKeywords";
            this.checkedListBoxFabricKeywords.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxFabricKeywords.TabIndex = 17;
            this.checkedListBoxFabricKeywords.TabStop = true;
            this.checkedListBoxFabricKeywords.Text = "";
            this.checkedListBoxFabricKeywords.Visible = true;
            this.checkedListBoxFabricKeywords.CheckOnClick = true;
            this.checkedListBoxFabricKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxFabricKeywords_MouseUp);
            this.checkedListBoxFabricKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFabricKeywords_ItemCheck);
            this.checkedListBoxFabricKeywords.ScrollAlwaysVisible = true;
            // 
            // labelRating
            // 
            this.labelFabricRating.Location = new System.Drawing.Point(8, 278);
            this.labelFabricRating.Name = "labelFabricRating";
            this.labelFabricRating.Size = new System.Drawing.Size(80, 17);
            this.labelFabricRating.TabIndex = 18;
            this.labelFabricRating.TabStop = false;
            this.labelFabricRating.Text = "Rating:";
            this.labelFabricRating.Visible = true;
            this.labelFabricRating.AutoSize = true;

            // 
            // comboBoxFabricRating
            // 
            this.comboBoxFabricRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabricRating.ItemHeight = 13;
            this.comboBoxFabricRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricRating.Name = "comboBoxFabricRating";
            this.comboBoxFabricRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricRating.TabIndex = 19;
            this.comboBoxFabricRating.TabStop = true;
            this.comboBoxFabricRating.Text = "";
            this.comboBoxFabricRating.Visible = true;
            this.comboBoxFabricRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricRating_SelectedIndexChanged);
            this.comboBoxFabricRating.AutoSize = true;

            // 
            // labelLastUpdated
            // 
            this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
            this.labelLastUpdated.TabIndex = 22;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            this.labelLastUpdated.AutoSize = true;

            // 
            // textBoxLastUpdated
            // 
            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 23;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;
            this.textBoxLastUpdated.AutoSize = true;

            // 
            // labelImageFileName
            // 
            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 24;
            this.labelImageFileName.Visible = false;

            // 
            // labelEmbeddedImage
            // 
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 25;
            this.labelEmbeddedImage.Visible = false;

            // 
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 26;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;
            // 
            // AddEditFormView
            // 
            this.ClientSize = new System.Drawing.Size(336, 228);
            
            this.Controls.Add(this.labelNameRequired);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);

            this.Controls.Add(this.labelUrlRequired);
            this.Controls.Add(this.labelUrl);
            this.Controls.Add(this.textBoxUrl);
            this.Controls.Add(this.buttonVisit);

            this.Controls.Add(this.labelFabricManufacturer);
            this.Controls.Add(this.comboBoxFabricManufacturer);

            this.Controls.Add(this.labelFabricLine);
            this.Controls.Add(this.comboBoxFabricLine);

            this.Controls.Add(this.labelFabricColorFamily);
            this.Controls.Add(this.comboBoxFabricColorFamily);

            this.Controls.Add(this.labelFabricRating);
            this.Controls.Add(this.comboBoxFabricRating);

            this.Controls.Add(this.labelFabricCategoryItemsRequired);
            this.Controls.Add(this.linkLabelFabricCategoryItems);
            this.Controls.Add(this.checkedListBoxFabricCategoryItems);

            this.Controls.Add(this.linkLabelFabricKeywords);
            this.Controls.Add(this.checkedListBoxFabricKeywords);

            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);

            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.textBoxLastUpdated);

            this.Controls.Add(this.labelImageFileName);
            this.Controls.Add(this.labelEmbeddedImage);

            this.Controls.Add(this.labelRequiredText);

            this.Name = "FabricAddEditFormView";
            this.Text = "Add/Edit Fabric";
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = true;
            this.AutoScroll = true;
            this.ResumeLayout(false);

        }

        //DESCRIPTION: Before we show this form, we need to make sure the component sizes are set properly for the AddEdit Form mode.
        //We also need to set the field values appropriately if we are in edit mode.
        public override void AddEditFormView_Load(object sender, System.EventArgs e)
        {
            // Any exception during loading is logged under MODULENAME and not rethrown, so the
            // form can open with only some controls filled.
            try
            {
                bool bSuccessful = false;

                if (addEditFormController != null)  //we need to set the controller local variables correctly
                {
                    // Loads the record for currentID into the controller. The mode below is
                    // decided by whether currentDataRow is null, not by this flag, which SetData
                    // overwrites in Edit mode.
                    bSuccessful = addEditFormController.LoadFabricData(currentID); //load the passed in data

                    // The manufacturer must be loaded before the line:
                    // LoadFabricManufacturerComboBox sets currentManufacturerID, which
                    // LoadFabricLineComboBox passes on to restrict the lines to that maker.
                    LoadFabricManufacturerComboBox();
                    LoadFabricLineComboBox();
                    LoadFabricColorFamilyComboBox();

                    // The lists must be filled before SetData, because SetCategoryItemsData and
                    // SetKeywordsData tick items by matching text already present in each list.
                    addEditFormController.LoadFabricCategoryItemsListBox(checkedListBoxFabricCategoryItems);
                    addEditFormController.LoadFabricKeywordsListBox(checkedListBoxFabricKeywords);
                    // The rating items must exist before SetData, which selects a rating only when
                    // its name is already among the items.
                    LoadFabricRatingComboBox();

                    // With no stored row the form is for a new fabric, so it stays empty in Add
                    // mode.
                    if (addEditFormController.currentDataRow == null)
                    {
                        currentMode = IAddEditFormView.Mode.Add;
                        this.Text = "Add";
                    }
                    else
                    {
                        currentMode = IAddEditFormView.Mode.Edit;
                        this.Text = "Edit";
                        bSuccessful = SetData();
                    }
                }

                // Whichever branch ran, the title always ends up as this fixed text.
                this.Text = "Add/Edit Fabric";
                SetLocation();
                // Set before SetFirstFocus below, which uses it to decide where the cursor starts.
                firstTextBox = textBoxName;

                // Calls the resize handler directly so that the flowing layout is applied once
                // before the form is shown.
                AddEditFormView_Resize(sender, e);
                SetFirstFocus();
                // Cleared after all the filling steps, so a freshly loaded form starts out
                // unchanged whatever those steps set.
                IsDirty = false;
                
                EnableMenuItems();

                if (addEditFormController != null)  //now enable the menu items on the mdi form
                {
                    addEditFormController.EnableMenuItems();
                }
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        //DESCRIPTION: This method is called when the AddEditForm is resized. We make sure the controls stay in their place.
        public override void AddEditFormView_Resize(object sender, System.EventArgs e)
        {
            //LocationAddEditForm - draws textbox for Name
            labelNameRequired.Left = widthMargin;
            // The rows flow from top to bottom: each row's Top is the row above's bottom plus
            // heightMargin, so a change in one control's height moves every row below it.
            labelNameRequired.Top = heightMargin;
            labelName.Left = labelNameRequired.Left + labelNameRequired.Width + widthMargin;
            labelName.Top = labelNameRequired.Top;
            // Every value control shares this left edge. labelFabricManufacturer.Left is only
            // assigned further down, so this line uses the value left by the previous layout pass,
            // or by InitializeComponent on the first pass.
            textBoxName.Left = labelFabricManufacturer.Left + labelFabricManufacturer.Width + widthMargin;
            // The name box stretches to the right edge less the margin. For example, a 336-wide
            // client area, Left 100 and margin 8 give 228. The width is assigned only when it
            // differs.
            int nTextBoxNameWidth = this.ClientSize.Width - widthMargin - textBoxName.Left;
            if (textBoxName.Width != nTextBoxNameWidth)
                textBoxName.Width = nTextBoxNameWidth;

            //LocationAddEditForm - draws textbox for Url
            buttonVisit.Top = textBoxName.Top + textBoxName.Height + heightMargin;
            // The Visit button is pinned to the right edge; the Url box then fills the gap between
            // the value column and the button.
            buttonVisit.Left = this.ClientSize.Width - widthMargin - buttonVisit.Width;

            labelUrlRequired.Left = widthMargin;
            labelUrlRequired.Top = labelName.Top + labelName.Height + heightMargin;
            labelUrl.Left = labelUrlRequired.Left + labelUrlRequired.Width + widthMargin;
            labelUrl.Top = labelUrlRequired.Top;
            textBoxUrl.Top = buttonVisit.Top;
            textBoxUrl.Left = textBoxName.Left;
            // For example, with the button at Left 253, margin 8 and box Left 100, the Url box is
            // 145 wide.
            int nTextBoxUrlWidth = buttonVisit.Left - widthMargin - textBoxUrl.Left;
            if (textBoxUrl.Width != nTextBoxUrlWidth)
                textBoxUrl.Width = nTextBoxUrlWidth;

            //LocationAddEditForm - draws a combo box for manufacturer
            labelFabricManufacturer.Left = labelName.Left;
            labelFabricManufacturer.Top = textBoxUrl.Top + textBoxUrl.Height + heightMargin;
            comboBoxFabricManufacturer.Left = textBoxName.Left;
            comboBoxFabricManufacturer.Top = labelFabricManufacturer.Top;
            // The manufacturer and line combos span the full value column, like the name box.
            comboBoxFabricManufacturer.Width = this.ClientSize.Width - widthMargin - comboBoxFabricManufacturer.Left;

            //LocationAddEditForm - draws a combo box for line
            labelFabricLine.Left = labelName.Left;
            labelFabricLine.Top = comboBoxFabricManufacturer.Top + comboBoxFabricManufacturer.Height + heightMargin;
            comboBoxFabricLine.Left = textBoxName.Left;
            comboBoxFabricLine.Top = labelFabricLine.Top;
            comboBoxFabricLine.Width = this.ClientSize.Width - widthMargin - comboBoxFabricLine.Left;

            //LocationAddEditForm - draws a combo box for color family
            labelFabricColorFamily.Left = labelName.Left;
            labelFabricColorFamily.Top = comboBoxFabricLine.Top + comboBoxFabricLine.Height + heightMargin;
            comboBoxFabricColorFamily.Left = textBoxName.Left;
            comboBoxFabricColorFamily.Top = labelFabricColorFamily.Top;
            // The color family combo ends at half the client width. With width 336, margin 8 and
            // Left 100 it is 168 - 8 - 100 = 60 wide, which leaves the right half for the keyword
            // list.
            comboBoxFabricColorFamily.Width = (this.ClientSize.Width / 2) - widthMargin - comboBoxFabricColorFamily.Left;

            //LocationAddEditForm - draws a list box for Keywords
            linkLabelFabricKeywords.Top = comboBoxFabricColorFamily.Top + comboBoxFabricColorFamily.Height + heightMargin;
            // The keywords take the right half of the form, starting just past its midpoint. Their
            // list sits under the color family row, using margin rather than heightMargin, with a
            // fixed height of 200.
            linkLabelFabricKeywords.Left = (this.ClientSize.Width / 2) + widthMargin;
            checkedListBoxFabricKeywords.AutoSize = false;
            checkedListBoxFabricKeywords.Top = comboBoxFabricColorFamily.Top + comboBoxFabricColorFamily.Height + margin;
            checkedListBoxFabricKeywords.Left = linkLabelFabricKeywords.Left + linkLabelFabricKeywords.Width + margin;
            // The keyword list stops 2 × margin short of the right edge.
            checkedListBoxFabricKeywords.Width = this.ClientSize.Width - checkedListBoxFabricKeywords.Left - (margin * 2);
            checkedListBoxFabricKeywords.Height = 200;
            // Moves the list to the top of the z-order, so it is drawn above any control that
            // overlaps it.
            checkedListBoxFabricKeywords.BringToFront();

            //LocationAddEditForm - draws a list box for Category Items
            labelFabricCategoryItemsRequired.Top = linkLabelFabricKeywords.Top; ;
            labelFabricCategoryItemsRequired.Left = widthMargin;
            linkLabelFabricCategoryItems.Top = linkLabelFabricKeywords.Top;
            linkLabelFabricCategoryItems.Left = labelName.Left;
            checkedListBoxFabricCategoryItems.AutoSize = false;
            checkedListBoxFabricCategoryItems.Top = comboBoxFabricColorFamily.Top + comboBoxFabricColorFamily.Height + margin;
            checkedListBoxFabricCategoryItems.Left = linkLabelFabricCategoryItems.Left + linkLabelFabricCategoryItems.Width + margin;
            // The category list ends one margin before the keyword label, so the two lists do not
            // overlap.
            checkedListBoxFabricCategoryItems.Width = linkLabelFabricKeywords.Left - margin - checkedListBoxFabricCategoryItems.Left;
            checkedListBoxFabricCategoryItems.Height = 200;
            checkedListBoxFabricCategoryItems.BringToFront();

            //LocationAddEditForm - draws a combo box for rating
            labelFabricRating.Top = checkedListBoxFabricCategoryItems.Top + checkedListBoxFabricCategoryItems.Height + heightMargin;
            labelFabricRating.Left = labelName.Left;
            comboBoxFabricRating.Top = checkedListBoxFabricCategoryItems.Top + checkedListBoxFabricCategoryItems.Height + heightMargin;
            comboBoxFabricRating.Left = textBoxName.Left;
            // Matches the category list width, so the left column keeps one width.
            comboBoxFabricRating.Width = checkedListBoxFabricCategoryItems.Width;

            //LocationAddEditForm - draws multi-line, scrolling text input for Description
            labelDescription.Top = labelFabricRating.Top + labelFabricRating.Height + heightMargin;
            labelDescription.Left = labelName.Left;
            textBoxDescription.Top = comboBoxFabricRating.Top + comboBoxFabricRating.Height + heightMargin;
            textBoxDescription.Left = textBoxName.Left;
            // Copies the name box width computed at the top of this method, so that assignment
            // must stay earlier than this one.
            textBoxDescription.Width = textBoxName.Width;

            //LocationAddEditForm - draws textbox for LastUpdated
            labelLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + heightMargin;
            // The Last Updated row lines up with the right-hand keyword column.
            labelLastUpdated.Left = linkLabelFabricKeywords.Left;
            textBoxLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + heightMargin;
            textBoxLastUpdated.Left = checkedListBoxFabricKeywords.Left;
            textBoxLastUpdated.Width = checkedListBoxFabricKeywords.Width;

            // The required-field note goes under the last row, at the left margin.
            labelRequiredText.Top = textBoxLastUpdated.Top + textBoxLastUpdated.Height + heightMargin;
            labelRequiredText.Left = widthMargin;
        }

        //DESCRIPTION: When this button is clicked, we need to call the system browser and point it to the URL
        public override void buttonVisit_Click(object sender, System.EventArgs e)
        {
            // The box text is passed to Process.Start unchanged.
            String Url = textBoxUrl.Text;

            try
            {
                // Any exception this call throws is logged, and the user is told the URL is not
                // valid.
                System.Diagnostics.Process.Start(Url);
            }
            catch (Exception ex)  //invalid URL so put up a message
            {
                errorLogger.LogError(MODULENAME, "buttonVisit_Click", ex.Message, ex.StackTrace, ex);
                String sDisplayMessage = "This is not a valid URL.";
                DisplayMessage(sDisplayMessage, "Invalid URL");
            }
        }

        //DESCRIPTION: When this label (like a button) is clicked, we need to open a selection/edit form for Category Items
        public override void linkLabelFabricCategoryItems_Click(object sender, System.EventArgs e)
        {
            DialogResult dialogResult;

            // The selection form opens only when the link is both enabled and visible.
            if (linkLabelFabricCategoryItems.Enabled && linkLabelFabricCategoryItems.Visible)
            {
                dialogResult = OpenCategoryItemAddEditItemViewForm(checkedListBoxFabricCategoryItems);
            }

            // The menu items are refreshed even when the dialog was not opened.
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        //DESCRIPTION: When this label (like a button) is clicked, we need to open a selection/edit form for Keywords
        public override void linkLabelFabricKeywords_Click(object sender, System.EventArgs e)
        {
            DialogResult dialogResult;

            if (linkLabelFabricKeywords.Enabled && linkLabelFabricKeywords.Visible)
            {
                dialogResult = OpenKeywordAddEditItemViewForm(checkedListBoxFabricKeywords);
            }

            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        //DESCRIPTION:This method will set the data for display on the edit/add form
        public override bool SetData()
        {
            // The result is never set to false here, so any failure in this method surfaces as an
            // exception to the catch in AddEditFormView_Load.
            bool bSuccess = true;
            // Fresh helper objects are made on each call; Fabrics supplies the column names used
            // to read the row.
            CommonFormatFunctions localCommonFormatFunctions = new CommonFormatFunctions();
            Fabrics localFabrics = new Fabrics();

            if (addEditFormController != null)
            {
                if (addEditFormController.currentDataRow != null)
                {
                    string Name = localCommonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICNAME].ToString());
                    string Url = localCommonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICURL].ToString());

                    string ManufacturerName = "";
                    // ID columns can be empty or non-numeric, and the guard leaves the name empty
                    // then. LoadFabricManufacturerComboBox may already have written a derived
                    // manufacturer id into this field, which is why it is often numeric by now.
                    if (addEditFormController.isNumber(addEditFormController.currentDataRow[localFabrics.FIELD_LINEMANUFACTURERID].ToString()))
                    {
                        ManufacturerName = addEditFormController.GetManufacturerName(Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_LINEMANUFACTURERID].ToString()));
                    }

                    string LineName = "";
                    if (addEditFormController.isNumber(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICLINEID].ToString()))
                    {
                        LineName = addEditFormController.GetLineName(Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICLINEID].ToString()));
                    }

                    string ColorFamilyName = "";
                    if (addEditFormController.isNumber(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICCOLORFAMILYID].ToString()))
                    {
                        ColorFamilyName = addEditFormController.GetColorFamilyName(Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICCOLORFAMILYID].ToString()));
                    }

                    String RatingName = "";
                    // Unlike the lookups above, this one checks the value with the base IsNumber
                    // rather than the controller's isNumber.
                    if (IsNumber(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICRATINGID].ToString()))
                    {
                        RatingName = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICRATINGID].ToString()));
                    }

                    string Description = localCommonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICDESCRIPTION].ToString());
                    string LastUpdated = addEditFormController.currentDataRow[localFabrics.FIELD_FABRICLASTUPDATED].ToString();
                    string ImageFileName = addEditFormController.currentDataRow[localFabrics.FIELD_FABRICIMAGEFILENAME].ToString();
                    string EmbeddedImage = addEditFormController.currentDataRow[localFabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString();

                    textBoxName.Text = Name;
                    textBoxUrl.Text = Url;

                    // These selections match on exact item text, so each name must equal what the
                    // Load methods put in the combo.
                    comboBoxFabricManufacturer.SelectedItem = ManufacturerName;
                    comboBoxFabricLine.SelectedItem = LineName;
                    comboBoxFabricColorFamily.SelectedItem = ColorFamilyName;

                    // The rating is selected by its name, so it only takes effect if
                    // LoadFabricRatingComboBox already added that exact text; any other name
                    // leaves the rating selected there.
                    if (comboBoxFabricRating.Items.Contains(RatingName))
                    {
                        comboBoxFabricRating.SelectedItem = RatingName;
                    }
                    textBoxDescription.Text = Description;
                    textBoxLastUpdated.Text = LastUpdated;
                    labelImageFileName.Text = ImageFileName;
                    labelEmbeddedImage.Text = EmbeddedImage;

                    CurrentParentDisplayName = "";
                    // Categories and then keywords are ticked from their stored link tables; each
                    // call resets IsDirty when it finishes.
                    SetCategoryItemsData();
                    SetKeywordsData();
                    
                }
            }

            localCommonFormatFunctions = null;
            localFabrics = null;

            return bSuccess;
        }

        //DESCRIPTION: This methos will load the manufacturer combobox.
        public override void LoadFabricManufacturerComboBox()
        {
            int nManufacturerID;
            string manufacturerName;
            Fabrics localFabrics;
            int lineID;

            if (addEditFormController != null)
            {
                // The controller fills the combo and returns it, and the returned instance
                // replaces the field.
                comboBoxFabricManufacturer = addEditFormController.LoadManufacturersComboBox(comboBoxFabricManufacturer);
                nManufacturerID = 0;
                manufacturerName = "";

                if (addEditFormController.currentDataRow != null)
                {
                    localFabrics = new Fabrics();
                    // When the row has no manufacturer id, it is derived from the line, and the
                    // row itself is changed. Writing 0 first keeps the Convert below from failing
                    // when the line is missing too. For example, manufacturer "" and line "12"
                    // store GetManufacturerIDFromLineID(12) in the row.
                    if(string.IsNullOrEmpty(addEditFormController.currentDataRow[localFabrics.FIELD_LINEMANUFACTURERID].ToString()))
                    {
                        addEditFormController.currentDataRow[localFabrics.FIELD_LINEMANUFACTURERID] = 0;

                        lineID = 0;
                        if(!string.IsNullOrEmpty(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICLINEID].ToString()))
                        {
                            lineID = Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICLINEID].ToString());
                            nManufacturerID = addEditFormController.GetManufacturerIDFromLineID(lineID);

                            addEditFormController.currentDataRow[localFabrics.FIELD_LINEMANUFACTURERID] = nManufacturerID;
                        }
                    }
                    // By this point the field holds either its original value or a number written
                    // just above.
                    nManufacturerID = Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_LINEMANUFACTURERID].ToString());
                    if (nManufacturerID != 0)
                    {
                        manufacturerName = addEditFormController.GetManufacturerName(nManufacturerID);
                        // Updated only for a non-zero id, so with no manufacturer the previous
                        // value stays. LoadFabricLineComboBox reads it to choose which lines to
                        // list.
                        currentManufacturerID = nManufacturerID;
                    }

                    localFabrics = null;
                }

                // With an empty name, as in Add mode, the combo keeps whatever selection the
                // controller gave it.
                SetSelectedItem(comboBoxFabricManufacturer, manufacturerName);
            }
        }

        //DESCRIPTION: This methos will load the line combobox.
        public override void LoadFabricLineComboBox()
        {
            int nLineID;
            string lineName;
            Fabrics localFabrics;


            if (addEditFormController != null)
            {
                // Lists only the lines of currentManufacturerID, so this call depends on
                // LoadFabricManufacturerComboBox having run first.
                comboBoxFabricLine = addEditFormController.LoadLinesComboBox(comboBoxFabricLine, currentManufacturerID);
                nLineID = 0;
                lineName = "";

                if (addEditFormController.currentDataRow != null)
                {
                    localFabrics = new Fabrics();
                    // A line id of 0 means no line, and the name then stays empty.
                    nLineID = Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICLINEID].ToString());
                    if (nLineID != 0)
                    {
                        lineName = addEditFormController.GetLineName(nLineID);
                    }

                    localFabrics = null;
                }

                SetSelectedItem(comboBoxFabricLine, lineName);
            }
        }

        //DESCRIPTION: This method will load the color family combobox.
        public override void LoadFabricColorFamilyComboBox()
        {
            int colorFamilyID;
            string colorFamilyName;
            Fabrics localFabrics;

            if (addEditFormController != null)
            {
                // Same pattern as the other combos: fill from the controller, then select the
                // stored color family by its name.
                comboBoxFabricColorFamily = addEditFormController.LoadColorFamiliesComboBox(comboBoxFabricColorFamily);
                colorFamilyID = 0;
                colorFamilyName = "";

                if (addEditFormController.currentDataRow != null)
                {
                    localFabrics = new Fabrics();
                    colorFamilyID = Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICCOLORFAMILYID].ToString());
                    if (colorFamilyID != 0)
                    {
                        // The name comes from the controller's GetCategoryItemName for the stored
                        // id.
                        colorFamilyName = addEditFormController.GetCategoryItemName(colorFamilyID);
                    }
                    localFabrics = null;
                }
                SetSelectedItem(comboBoxFabricColorFamily, colorFamilyName);
            }
        }

        /// <summary>
        /// Selects by item text. A null combo or an empty name leaves the current selection as it
        /// is.
        /// </summary>
        public void SetSelectedItem(ComboBox comboBox, string selectedItem)
        {
            if (comboBox != null)
            {
                if (!string.IsNullOrEmpty(selectedItem))
                {
                    comboBox.SelectedItem = selectedItem;
                }
            }
        }

        //DESCRIPTION: This method will load the Rating combobox.
        public override void LoadFabricRatingComboBox()
        {
            int nRatingID;
            Fabrics localFabrics;

            if (addEditFormController != null)
            {
                // The items are cleared first, so repeated loads do not pile up duplicate ratings.
                addEditFormController.ClearComboBox(comboBoxFabricRating);
                nRatingID = 0;
                if (addEditFormController.currentDataRow != null)
                {
                    localFabrics = new Fabrics();
                    // An empty or non-numeric rating id stays 0 before being handed on.
                    if (IsNumber(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICRATINGID].ToString()))
                    {
                        nRatingID = Convert.ToInt32(addEditFormController.currentDataRow[localFabrics.FIELD_FABRICRATINGID].ToString());
                    }
                    localFabrics = null;
                }
                // The base LoadRatingsComboBox refills the combo using the stored rating id found
                // above.
                LoadRatingsComboBox(comboBoxFabricRating, nRatingID);
            }
        }

        //DESCRIPTION: This methos sets the Category Items data on the Fabric AddEdit Form.
        //It uses the ModuleItemCategoryItems data of the current module item to find all the
        //CategoryItems.
        public override void SetCategoryItemsData()
        {
            CategoryItems localCategoryItems = new CategoryItems();
            ModuleItemCategoryItems localModuleItemCategoryItems = new ModuleItemCategoryItems();
            // Reloads this item's link rows on every call, replacing the field that
            // TakeInSavedCategoryItems later compares against.
            moduleItemCategoryItemsDataTable = localModuleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemCategoryItemsDataTable != null)
            {
                // Each link row is mapped from its id to a name through categoryItemsDataTable,
                // and then to the list entry with the same text.
                foreach (DataRow dataRow in moduleItemCategoryItemsDataTable.Rows)
                {
                    //get the category item id fro the moduleitemcategoryitem row
                    int categoryItemID = Convert.ToInt32(dataRow[localModuleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());

                    //find the name for the category item row from the id found just above
                    DataRow categoryItemsDataRow = localCategoryItems.Find(categoryItemsDataTable, categoryItemID);
                    // Find returns the row for the id, and its name column is used directly as the
                    // text to match.
                    string nodeName = categoryItemsDataRow[localCategoryItems.FIELD_CATEGORYITEMNAME].ToString();

                    //set the selected value on the list box
                    if (checkedListBoxFabricCategoryItems != null)
                    {
                        for (int i = 0; i < checkedListBoxFabricCategoryItems.Items.Count; i++)
                        {
                            // Matching is by display text and stops at the first match. Items
                            // without a link row keep whatever tick they already had.
                            if (checkedListBoxFabricCategoryItems.Items[i].ToString() == nodeName)
                            {
                                // For example, a link row whose deleted flag reads "True" unticks
                                // its item, and "False" ticks it.
                                bool isDeleted = Convert.ToBoolean(dataRow[localModuleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                                this.checkedListBoxFabricCategoryItems.SetItemChecked(i, !isDeleted);

                                break;
                            }
                        }
                    }

                }
            }

            // Ticking items fires their ItemCheck handlers, so the change flag is cleared
            // afterwards so that loading does not count as an edit.
            IsDirty = false;

            localCategoryItems = null;
            localModuleItemCategoryItems = null;
        }

        //DESCRIPTION: This methos sets the Keywords data on the Fabric AddEdit Form.
        //It uses the ModuleItemKeywords data of the current module item to find all the
        //Keywords.
        public override void SetKeywordsData()
        {
            Keywords localKeywords = new Keywords();
            ModuleItemKeywords localModuleItemKeywords = new ModuleItemKeywords();
            // The keyword lookup matches the category version step for step, using
            // keywordsDataTable and the keyword link columns.
            moduleItemKeywordsDataTable = localModuleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemKeywordsDataTable != null)
            {
                foreach (DataRow dataRow in moduleItemKeywordsDataTable.Rows)
                {
                    //get the keyword id fro the moduleitemkeyword row
                    int KeywordID = Convert.ToInt32(dataRow[localModuleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());

                    //find the name for the keyword row from the id found just above
                    DataRow KeywordsDataRow = localKeywords.Find(keywordsDataTable, KeywordID);
                    // Keyword names, like category names, are matched against the list text
                    // exactly.
                    string nodeName = KeywordsDataRow[localKeywords.FIELD_KEYWORDNAME].ToString();

                    //set the selected value on the list box
                    if (checkedListBoxFabricKeywords != null)
                    {
                        for (int i = 0; i < checkedListBoxFabricKeywords.Items.Count; i++)
                        {
                            if (checkedListBoxFabricKeywords.Items[i].ToString() == nodeName)
                            {
                                // A link marked as deleted clears its box, as for category items.
                                bool isDeleted = Convert.ToBoolean(dataRow[localModuleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                                this.checkedListBoxFabricKeywords.SetItemChecked(i, !isDeleted);

                                break;
                            }
                        }
                    }
                }
            }

            // Cleared for the same reason as in SetCategoryItemsData.
            IsDirty = false;

            localKeywords = null;
            localModuleItemKeywords = null;
        }

        /// <summary>
        /// Takes in the fabric as another chart stored it: each field the user has not changed (it
        /// shows the row the form loaded) shows the stored value, one the user changed and has not
        /// saved keeps the user's, and the stored row becomes the form's, so its next Save keeps
        /// what the other chart stored. A fabric saved since File > New has no loaded row yet: its
        /// fields show what it stored. The form stays as changed as it was.
        /// </summary>
        public override void TakeInSavedData()
        {
            Fabrics fabrics = new Fabrics();
            // An id of 0 means the fabric has never been stored, so nothing is loaded and the
            // method does nothing.
            DataTable savedDataTable = (currentID != 0) ? fabrics.Load(currentID) : null;
            // Only the first row returned is used.
            DataRow savedDataRow = (savedDataTable != null && savedDataTable.Rows.Count > 0) ? savedDataTable.Rows[0] : null;

            if (savedDataRow != null)
            {
                // Kept so it can be restored at the end, because the Text and selection changes
                // below may raise the change flag.
                bool isDirty = IsDirty;
                CommonFormatFunctions cff = new CommonFormatFunctions();
                // With no loaded row, the stored row serves as the comparison base.
                DataRow loadedDataRow = (addEditFormController.currentDataRow != null) ? addEditFormController.currentDataRow : savedDataRow;

                // The text boxes show the fields formatted for display, the picture's labels as stored
                // (as SetData does).
                Control[] controls = new Control[] { textBoxName, textBoxUrl, textBoxDescription, labelImageFileName, labelEmbeddedImage };
                string[] fieldNames = new string[] { fabrics.FIELD_FABRICNAME, fabrics.FIELD_FABRICURL, fabrics.FIELD_FABRICDESCRIPTION, fabrics.FIELD_FABRICIMAGEFILENAME, fabrics.FIELD_FABRICEMBEDDEDIMAGE };
                // The name is set past its TextChanged, which titles the chart in front (UpdateTitles), another chart here.
                textBoxName.TextChanged -= new System.EventHandler(textBoxName_TextChanged);
                for (int i = 0; i < controls.Length; i++)
                {
                    string loadedText = loadedDataRow[fieldNames[i]].ToString();
                    string savedText = savedDataRow[fieldNames[i]].ToString();
                    // TextBoxes are compared in display format on both sides, and the labels in
                    // raw form. For example, if the name box still shows the loaded "Red Toile", a
                    // stored "Red Toile II" replaces it; if the user typed "Blue", that text
                    // stays.
                    if (controls[i] is TextBox)
                    {
                        loadedText = cff.FormatStringForDisplay(loadedText);
                        savedText = cff.FormatStringForDisplay(savedText);
                    }
                    if (controls[i].Text == loadedText)
                    {
                        controls[i].Text = savedText;
                    }
                }
                // Reattaches the handler removed above; the removal and the reattachment must stay
                // paired.
                textBoxName.TextChanged += new System.EventHandler(textBoxName_TextChanged);

                int loadedID = 0;
                int savedID = 0;
                // The rating and color family combos are compared by id: the selected text is
                // mapped through the matching controller lookup, and only an unchanged selection
                // is moved.
                ComboBox[] comboBoxes = new ComboBox[] { comboBoxFabricRating, comboBoxFabricColorFamily };
                string[] idFieldNames = new string[] { fabrics.FIELD_FABRICRATINGID, fabrics.FIELD_FABRICCOLORFAMILYID };
                Func<string, int>[] getIDs = new Func<string, int>[] { addEditFormController.GetRatingID, addEditFormController.GetColorFamilyID };
                for (int c = 0; c < comboBoxes.Length; c++)
                {
                    // TryParse leaves 0 for an empty or non-numeric field, so a missing id
                    // compares as 0.
                    int.TryParse(loadedDataRow[idFieldNames[c]].ToString(), out loadedID);
                    int.TryParse(savedDataRow[idFieldNames[c]].ToString(), out savedID);
                    // For example, if the loaded rating is 3 and the selected text maps to 3, a
                    // stored rating of 5 selects the item whose text maps to 5.
                    if (getIDs[c](Convert.ToString(comboBoxes[c].SelectedItem)) == loadedID)
                    {
                        int index = -1;
                        for (int i = 0; i < comboBoxes[c].Items.Count; i++)
                        {
                            if (getIDs[c](comboBoxes[c].Items[i].ToString()) == savedID)
                            {
                                index = i;
                            }
                        }
                        // When several items match, the last one wins. An index of -1, meaning no
                        // item maps to the stored id, clears the selection.
                        comboBoxes[c].SelectedIndex = index;
                    }
                }

                // The line is listed among its maker's: a stored line the user has not changed comes with its maker,
                // both selected from the stored row as the form's Load does.
                int.TryParse(loadedDataRow[fabrics.FIELD_FABRICLINEID].ToString(), out loadedID);
                int.TryParse(savedDataRow[fabrics.FIELD_FABRICLINEID].ToString(), out savedID);
                // The line is taken only when the stored line differs and the on-screen
                // manufacturer and line still resolve to the loaded line id. Line ids are looked
                // up by manufacturer, so the selected manufacturer is resolved first.
                bool takeLine = (savedID != loadedID) && (addEditFormController.GetLineID(addEditFormController.GetManufacturerID(Convert.ToString(comboBoxFabricManufacturer.SelectedItem)),
                    Convert.ToString(comboBoxFabricLine.SelectedItem)) == loadedID);

                textBoxLastUpdated.Text = savedDataRow[fabrics.FIELD_FABRICLASTUPDATED].ToString();
                // The stored row must replace the controller's row before the combos are reloaded,
                // because both Load methods read currentDataRow. It also becomes the base that the
                // next Save and merge work from.
                addEditFormController.currentDataRow = savedDataRow;
                if (takeLine)
                {
                    // Manufacturer before line, as in Load, so the line list matches the new
                    // maker.
                    LoadFabricManufacturerComboBox();
                    LoadFabricLineComboBox();
                }
                // Restores the flag captured above, so the merge itself does not mark the form as
                // changed.
                IsDirty = isDirty;
                cff = null;
            }

            fabrics = null;
        }

        /// <summary>
        /// After a reload of the category list: each category the user has not ticked or unticked
        /// (ticked as the links the form had loaded have it) takes the link as stored, so one another
        /// chart stored or took away shows and the form's Save keeps it; a tick the user changed and
        /// has not saved stays. The stored links become the form's. The form stays as changed as it
        /// was.
        /// </summary>
        public override void TakeInSavedCategoryItems()
        {
            CategoryItems categoryItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // The delegate turns a list item's text into its category id, or null when no category
            // of that name exists; the stored link table it returns becomes the new base.
            moduleItemCategoryItemsDataTable = TakeInSavedLinks(checkedListBoxFabricCategoryItems, moduleItemCategoryItemsDataTable, moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID),
                moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED,
                delegate(string name) { DataRow row = categoryItems.Find(categoryItemsDataTable, name); return (row != null) ? row[categoryItems.FIELD_CATEGORYITEMID].ToString() : null; });
        }

        /// <summary>
        /// The same for the keyword list, after its reload: a keyword View Fabrics By Keyword gave the
        /// fabric or took away shows, and the form's Save keeps it.
        /// </summary>
        public override void TakeInSavedKeywords()
        {
            Keywords keywords = new Keywords();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            // The keyword version of the same merge, with the delegate looking names up in
            // keywordsDataTable.
            moduleItemKeywordsDataTable = TakeInSavedLinks(checkedListBoxFabricKeywords, moduleItemKeywordsDataTable, moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID),
                moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID, moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED,
                delegate(string name) { DataRow row = keywords.Find(keywordsDataTable, name); return (row != null) ? row[keywords.FIELD_KEYWORDID].ToString() : null; });
        }

        /// <summary>
        /// Each item of the list ticked as the loaded links have it is ticked as the saved links have
        /// it; the saved links are given back. The form stays as changed as it was.
        /// </summary>
        private DataTable TakeInSavedLinks(CheckedListBox listBox, DataTable loadedLinksDataTable, DataTable savedLinksDataTable, string idFieldName, string isDeletedFieldName, Func<string, string> getID)
        {
            // Kept and restored because SetItemChecked fires ItemCheck, which may mark the form
            // changed.
            bool isDirty = IsDirty;
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                // Items whose name maps to no id are left untouched.
                string id = getID(listBox.Items[i].ToString());
                // An item whose tick matches the loaded links is one the user has not changed. For
                // example, a ticked item that was live in the loaded links takes its stored state,
                // while an item the user unticked since loading keeps its tick as the user left
                // it.
                if ((id != null) && (listBox.GetItemChecked(i) == IsLinked(loadedLinksDataTable, idFieldName, isDeletedFieldName, id)))
                {
                    listBox.SetItemChecked(i, IsLinked(savedLinksDataTable, idFieldName, isDeletedFieldName, id));
                }
            }
            IsDirty = isDirty;

            // Handed back so the caller can replace its loaded table, which makes the stored links
            // the base for the next comparison.
            return savedLinksDataTable;
        }

        /// <summary>
        /// True when the links hold a live one to the item.
        /// </summary>
        private bool IsLinked(DataTable linksDataTable, string idFieldName, string isDeletedFieldName, string id)
        {
            // A null table, an absent id, or rows that are all flagged as deleted all give false.
            // Ids are compared as strings.
            bool isLinked = false;

            if (linksDataTable != null)
            {
                foreach (DataRow linkRow in linksDataTable.Rows)
                {
                    // Every row is scanned, and any single live row for the id is enough.
                    if ((linkRow[idFieldName].ToString() == id) && !Convert.ToBoolean(linkRow[isDeletedFieldName].ToString()))
                    {
                        isLinked = true;
                    }
                }
            }

            return isLinked;
        }

        /// <summary>
        /// This method will make sure the form is validated with the minimum needed to save: a name and a url.
        /// </summary>
        /// <returns>whether it is valid or not</returns>
        public override bool validateForm()
        {
            // Only the first missing field is reported: the Url is checked only when a name is
            // present. Only the empty string counts as missing, so whitespace passes.
            bool bIsValid = true;
            CommonFormFunctions localCommonFormFunctions = new CommonFormFunctions();

            //check requiered fields first.
            string DisplayMessage = "";

            if (textBoxName.Text == "")
            {
                bIsValid = false;
                DisplayMessage = "You must enter a Name.";
                // Focus moves to the field that needs input before the message box appears.
                textBoxName.Focus();
            }

            if (DisplayMessage == "")
            {
                if (textBoxUrl.Text == "")
                {
                    bIsValid = false;
                    DisplayMessage = "You must enter a Display Name.";
                    textBoxUrl.Focus();
                }
            }


            if (DisplayMessage != "")
            {
                localCommonFormFunctions.MsgBox(this, DisplayMessage, "", MessageBoxButtons.OK);
            }

            localCommonFormFunctions = null;

            return bIsValid;
        }

        //DESCRIPTION: This method will save the fabric's information.  If a fabric with the same name already exists,
        //the user is told so; on any other failure a general message is shown.
        public override bool Save()
        {
            bool bSuccess = false;
            string Name = textBoxName.Text;
            string Url = textBoxUrl.Text;

            int manufacturerID = 0;
            string manufacturerName = "";
            // Each selected name is resolved to an id through the controller. An empty selection
            // leaves the id at 0 and the name at "".
            if (comboBoxFabricManufacturer.SelectedItem != null)
            {
                manufacturerName = comboBoxFabricManufacturer.SelectedItem.ToString();
                manufacturerID = addEditFormController.GetManufacturerID(manufacturerName);
            }

            int LineID = 0;
            string LineName = "";
            if (comboBoxFabricLine.SelectedItem != null)
            {
                LineName = comboBoxFabricLine.SelectedItem.ToString();
                // Line names are looked up within a manufacturer, so the manufacturer id resolved
                // above is passed along with the line name.
                LineID = addEditFormController.GetLineID(manufacturerID, LineName);
            }

            int ColorFamilyID = 0;
            string ColorFamilyName = "";
            if (comboBoxFabricColorFamily.SelectedItem != null)
            {
                ColorFamilyName = comboBoxFabricColorFamily.SelectedItem.ToString();
                ColorFamilyID = addEditFormController.GetColorFamilyID(ColorFamilyName);
            }
            
            int RatingID = 0;
            String RatingName = "";
            if (comboBoxFabricRating.SelectedItem != null)
            {
                RatingName = comboBoxFabricRating.SelectedItem.ToString();
                RatingID = addEditFormController.GetRatingID(RatingName);
            }

            String ImageFileName = labelImageFileName.Text;
            String EmbeddedImage = labelEmbeddedImage.Text;
            string Description = textBoxDescription.Text;

            if (addEditFormController != null)
            {
                // The controller receives the names plus the combo and list controls themselves,
                // and reads the ticked categories and keywords from those lists.
                bSuccess = addEditFormController.Save(Name, Url, manufacturerName, LineName, ColorFamilyName, ImageFileName, EmbeddedImage, RatingName, Description, comboBoxFabricManufacturer, comboBoxFabricLine, comboBoxFabricColorFamily, checkedListBoxFabricCategoryItems, checkedListBoxFabricKeywords, comboBoxFabricRating);
                if (bSuccess)
                {
                    // Adopts the id the controller holds after saving, so that a new record is
                    // reloaded, and its links fetched, under its stored id from then on.
                    currentID = addEditFormController.currentID;
                }
                else
                {
                    isDuplicate = addEditFormController.isDuplicate;

                    // A duplicate name gets its own message here, and the general message below is
                    // skipped for it.
                    if (isDuplicate)
                    {
                        string sCaption = "Duplicate Entry";
                        string sMessage = "There is already a fabric named " + Name + ".  Please choose a different name.";

                        addEditFormController.DisplayMessage(sMessage, sCaption, MessageBoxButtons.OK);
                    }
                    
                }
            }

            //make sure we pull the proper data from the table
            if (bSuccess)
            {
                Fabrics localFabric = new Fabrics();
                if (currentID != 0)
                {
                    // Re-reads the stored row so Last Updated shows the value written by this
                    // save.
                    DataRow dataRow = localFabric.Find(currentID);
                    if (dataRow != null)
                    {
                        textBoxLastUpdated.Text = dataRow[localFabric.FIELD_FABRICLASTUPDATED].ToString();
                    }

                    dataRow = null;
                }

                localFabric = null;
            }
            else
            {
                // Any other failure shows the general message. isDuplicate keeps its last value
                // when there is no controller.
                if (!isDuplicate)
                {
                    string sMessage = "There was a problem saving the record.";
                    string sCaption = "Record Not Saved";
                    DisplayMessage(sMessage, sCaption);

                    bSuccess = false;
                }
            }

            return bSuccess;
        }

        //DESCRIPTION: This method will make sure all required fields on the form have data.
        //It should also set the first control needing data to focus.
        //true = valid, false = invalid
        public override bool ValidateRequiredFields()
        {
            // The checks run in order (name, then Url, then at least one ticked category), and
            // each runs only when the previous one passed. If the category list is null, that
            // check is skipped and the form passes.
            bool bIsValid = false;
            string sMessage = "";
            string sCaption = "Missing Required Field";


            //NAME
            Control focusControl = null;
            if (textBoxName.Text == "")
            {
                sMessage = "You must enter a Name.";
                focusControl = textBoxName;
            }
            else
            {
                bIsValid = true;
            }


            //URL
            if (bIsValid)
            {
                // For example, name "A" with an empty Url gives the Url message and focuses the
                // Url box.
                if (textBoxUrl.Text == "")
                {
                    sMessage = "You must enter a Url.";
                    focusControl = textBoxUrl;
                    bIsValid = false;
                }
                else
                {
                    bIsValid = true;
                }
            }

            //CATEGORIES
            if (bIsValid)
            {
                if (checkedListBoxFabricCategoryItems != null)
                {
                    if (checkedListBoxFabricCategoryItems.CheckedIndices.Count == 0)
                    {
                        sMessage = "You must check at least one Category.";
                        focusControl = checkedListBoxFabricCategoryItems;
                        bIsValid = false;
                    }
                    else
                    {
                        bIsValid = true;
                    }
                }
            }

            if (!bIsValid)
            {
                DisplayMessage(sMessage, sCaption);
                // Every path that leaves the result false also sets focusControl, so it is not
                // null here.
                focusControl.Focus();
            }

            return bIsValid;
        }

        //DESCRIPTION: This method sets the headder information that will appear on a printed doc.
        public override void setHeaderInfo()
        {
            string EMPTY = "";
            string delimiter = "_";
            char delimiterChar = Convert.ToChar(delimiter);
            const int TEXT = 0;
            const int FONTNAME = 1;
            const int FONTSIZE = 2;
            const int FONTSTYLE = 3;

            string sDefaultFont = "";
            decimal dDefaultFontSize = 0;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    sDefaultFont = currentModule.systemPreference.DefaultFontName;
                    // Without a module or preferences, the font name stays "" and the size stays
                    // 0.
                    dDefaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            //9 rows only needed for now - 1 extra is here for future needs.
            pageHeaderRowsCount = 10;
            // Each of the 10 rows holds four strings: text, font name, font size and font style.
            // Every row starts blank, in the default font and Regular style.
            pageHeaderRows = new string[pageHeaderRowsCount, 4];  //4 each for text, fontname, fontsize, fontstyle

            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, TEXT] = EMPTY;
                pageHeaderRows[i, FONTNAME] = sDefaultFont;
                pageHeaderRows[i, FONTSIZE] = Convert.ToString(dDefaultFontSize);
                pageHeaderRows[i, FONTSTYLE] = Convert.ToString(FontStyle.Regular);
            }

            int j = 0;
            // For example, a default size of 10 and a multiplier of 2 give "20" for the name row.
            string sLargeFont = Convert.ToString(dDefaultFontSize * (decimal)largeMultiplier);
            String sMediumLargeFont = Convert.ToString(dDefaultFontSize * (decimal)mediumLargeMultiplier);
            pageHeaderRows[j, TEXT] = EMPTY;
            j++;    //1
            // Row 1 shows the fabric name in large bold type.
            pageHeaderRows[j, TEXT] = textBoxName.Text;
            pageHeaderRows[j, FONTSIZE] = sLargeFont;
            pageHeaderRows[j, FONTSTYLE] = Convert.ToString(FontStyle.Bold);
            j++;    //2
            // PadRight(150, '_') pads the single "_" to a total length of 150, which gives a rule
            // of 150 underscores; row 8 repeats it.
            pageHeaderRows[j, TEXT] = delimiter.PadRight(150, delimiterChar);
            j++;    //3
            pageHeaderRows[j, TEXT] = EMPTY;
            j++;    //4
            pageHeaderRows[j, TEXT] = EMPTY;
            j++;    //5
            pageHeaderRows[j, TEXT] = EMPTY;
            j++;    //6
            pageHeaderRows[j, TEXT] = EMPTY;
            j++;    //7
            pageHeaderRows[j, TEXT] = EMPTY;
            j++;    //8
            pageHeaderRows[j, TEXT] = delimiter.PadRight(150, delimiterChar);
            j++;    //9
            pageHeaderRows[j, TEXT] = EMPTY;
            // j ends at 10, equal to the row count. Adding a row means raising
            // pageHeaderRowsCount, or the write throws IndexOutOfRangeException.
            j++;    //10
        }

        //DESCRIPTION: This method sets the data information for rows on a printed doc.
        public override void setPageDataInfo()
        {
            string EMPTY = "";
            string delimiter = "_";
            char delimiterChar = Convert.ToChar(delimiter);
            CommonFormFunctions localCommonFormFunctions = new CommonFormFunctions();
            const int LABELTEXT = 0;
            const int VALUEFONTNAME = 1;
            const int VALUEFONTSIZE = 2;
            const int VALUEFONTSTYLE = 3;

            string sDefaultFont = "";
            decimal dDefaultFontSize = 0;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    sDefaultFont = currentModule.systemPreference.DefaultFontName;
                    dDefaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Despite its name, this constant is the row count: indices 0 to 22, each one used
            // below.
            const int COLUMNCOUNT = 23;    //total number of rows
            pageDataRowsCount = COLUMNCOUNT;
            // The label and value arrays run in parallel: row i of each holds text, font name,
            // font size and font style for the same printed line.
            pageDataLabelRows = new string[pageDataRowsCount, 4];  //4 each for rowtext, fontname, fontsize, fontstyle
            pageDataValueRows = new string[pageDataRowsCount, 4];  //4 each for rowtext, fontname, fontsize, fontstyle


            for (int i = 0; i < pageDataRowsCount; i++)
            {
                pageDataLabelRows[i, LABELTEXT] = EMPTY;
                pageDataLabelRows[i, VALUEFONTNAME] = sDefaultFont;
                pageDataLabelRows[i, VALUEFONTSIZE] = Convert.ToString(dDefaultFontSize);
                pageDataLabelRows[i, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);

                pageDataValueRows[i, LABELTEXT] = EMPTY;
                pageDataValueRows[i, VALUEFONTNAME] = sDefaultFont;
                pageDataValueRows[i, VALUEFONTSIZE] = Convert.ToString(dDefaultFontSize);
                pageDataValueRows[i, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            }

            int j = 0;    //used as counter for next loop

            string sLargeFont = Convert.ToString(dDefaultFontSize * (decimal)largeMultiplier);
            String sMediumLargeFont = Convert.ToString(dDefaultFontSize * (decimal)mediumLargeMultiplier);

            // Even rows are blank spacers. Each field row pairs a bold label, followed by two
            // spaces, with a regular-style value, both in the medium-large size.
            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //1

            pageDataLabelRows[j, LABELTEXT] = labelName.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[j, LABELTEXT] = textBoxName.Text;
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //2

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //3

            pageDataLabelRows[j, LABELTEXT] = labelUrl.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[j, LABELTEXT] = textBoxUrl.Text;
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //4

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //5

            pageDataLabelRows[j, LABELTEXT] = labelFabricManufacturer.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            String ManufacturerText = "";
            if (comboBoxFabricManufacturer != null)
            {
                if (comboBoxFabricManufacturer.SelectedItem != null)
                {
                    ManufacturerText = comboBoxFabricManufacturer.SelectedItem.ToString();
                }
            }
            pageDataValueRows[j, LABELTEXT] = ManufacturerText;
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //6

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //7

            pageDataLabelRows[j, LABELTEXT] = labelFabricLine.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            String LineText = "";
            if (comboBoxFabricLine != null)
            {
                if (comboBoxFabricLine.SelectedItem != null)
                {
                    LineText = comboBoxFabricLine.SelectedItem.ToString();
                }
            }
            pageDataValueRows[j, LABELTEXT] = LineText;
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //8

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //9

            pageDataLabelRows[j, LABELTEXT] = labelFabricColorFamily.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            String ColorFamilyText = "";
            String ColorFamilyImageText = "";
            if (comboBoxFabricColorFamily != null)
            {
                if (comboBoxFabricColorFamily.SelectedItem != null)
                {
                    ColorFamilyText = comboBoxFabricColorFamily.SelectedItem.ToString();

                    String ColorFamilyFileName = "";
                    CategoryItems localCategoryItems = new CategoryItems();
                    // The color family is looked up by its displayed name. When a row is found,
                    // its image file name is appended directly to the program directory and
                    // encoded through EncodeResource.
                    DataRow colorFamilyDataRow = localCategoryItems.Find(ColorFamilyText);
                    if (colorFamilyDataRow != null)
                    {
                        ColorFamilyFileName = colorFamilyDataRow[localCategoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                        String imagePath = "";
                        if (currentModule != null)
                        {
                            if (currentModule.systemConfig_System != null)
                            {
                                imagePath = currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        ColorFamilyImageText = localCommonFormFunctions.EncodeResource(imagePath + ColorFamilyFileName, "System.Image");
                    }
                    localCategoryItems = null;
                }
            }

            if (ColorFamilyImageText == "")
            {
                pageDataValueRows[j, LABELTEXT] = ColorFamilyText;
            }
            else
            {
                // With an image, the value becomes the encoded image, a semicolon and the name;
                // without one, it is just the name.
                pageDataValueRows[j, LABELTEXT] = ColorFamilyImageText + ";" + ColorFamilyText;
            }
            
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //10

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //11

            String CategoryItemListText = "";
            // Each checked item is followed by a newline. For example, the ticks "Cotton" and
            // "Floral" give "Cotton", newline, "Floral", newline, and no ticks give "".
            for (int i = 0; i < checkedListBoxFabricCategoryItems.CheckedItems.Count; i++)
            {
                CategoryItemListText = CategoryItemListText + checkedListBoxFabricCategoryItems.CheckedItems[i].ToString() + System.Environment.NewLine;
            }

            // Unlike the other labels, the category label gets no two-space suffix.
            pageDataLabelRows[j, LABELTEXT] = linkLabelFabricCategoryItems.Text;
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[j, LABELTEXT] = CategoryItemListText;
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //12

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //13

            String KeywordListText = "";
            for (int i = 0; i < checkedListBoxFabricKeywords.CheckedItems.Count; i++)
            {
                KeywordListText = KeywordListText + checkedListBoxFabricKeywords.CheckedItems[i].ToString() + System.Environment.NewLine;
            }

            pageDataLabelRows[j, LABELTEXT] = linkLabelFabricKeywords.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[j, LABELTEXT] = KeywordListText;
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //14

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //15

            pageDataLabelRows[j, LABELTEXT] = labelFabricRating.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            String RatingText = "";
            String RatingImageText = "";
            if (comboBoxFabricRating != null)
            {
                if (comboBoxFabricRating.SelectedItem != null)
                {
                    RatingText = comboBoxFabricRating.SelectedItem.ToString();

                    String RatingImageFileName = "";
                    Ratings ratings = new Ratings();
                    DataRow ratingsDataRow = ratings.Find(RatingText);
                    if (ratingsDataRow != null)
                    {
                        RatingImageFileName = ratingsDataRow[ratings.FIELD_RATINGIMAGEFILENAME].ToString();
                        String imagePath = "";
                        if (currentModule != null)
                        {
                            if (currentModule.systemConfig_System != null)
                            {
                                imagePath = currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        // Unlike the color family, an empty image file name skips the encoding, so
                        // the value stays the plain rating name.
                        if (RatingImageFileName != "")
                        {
                            RatingImageText = localCommonFormFunctions.EncodeResource(imagePath + RatingImageFileName, "System.Image");
                        }
                    }
                    ratings = null;
                }
            }

            if(RatingImageText == "")
	        {
                pageDataValueRows[j, LABELTEXT] = RatingText;
	        }
            else
	        {
                pageDataValueRows[j, LABELTEXT] = RatingImageText + ";" + RatingText;
	        }
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //16

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //17

            pageDataLabelRows[j, LABELTEXT] = labelDescription.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[j, LABELTEXT] = textBoxDescription.Text;
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);
            j++;    //18

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //19

            pageDataLabelRows[j, LABELTEXT] = labelLastUpdated.Text + "  ";
            pageDataLabelRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataLabelRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[j, LABELTEXT] = textBoxLastUpdated.Text;
            pageDataValueRows[j, VALUEFONTSIZE] = sMediumLargeFont;
            pageDataValueRows[j, VALUEFONTSTYLE] = Convert.ToString(FontStyle.Regular);

            j++;    //20
            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //21

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            j++;    //22

            pageDataLabelRows[j, LABELTEXT] = EMPTY;
            pageDataValueRows[j, LABELTEXT] = EMPTY;
            // j ends at 23, equal to COLUMNCOUNT; a new row needs that constant raised first.
            j++;    //23

            localCommonFormFunctions = null;
        }

        public override void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings)
        {
            // Both row sets are rebuilt on each page call, but the print view keeps the arrays it
            // received when it was created on the first page.
            setHeaderInfo();
            setPageDataInfo();

            if (addEditFormPrintView == null)
            {
                addEditFormPrintView = new AddEditFormPrintView(this, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, pageHeaderRows, pageDataLabelRows, pageDataValueRows, currentModule);
            }
            // The print view decides whether more pages follow by setting e.HasMorePages.
            addEditFormPrintView.Print(sender, e);

            if (!e.HasMorePages) //if done printing, then clean up
            {
                // Dropping the view after the last page makes the next print job build a new one
                // from freshly set rows.
                addEditFormPrintView = null;
            }
        }

        #endregion
    }
}
