/*
 * Shows one sewing pattern for adding or editing: its number, name, manufacturer, categories,
 * keywords, rating, description and last-updated time. On load the form has its controller fetch
 * the record and fill the pick lists. It then chooses Add or Edit by whether the controller holds
 * a current row, and in Edit it copies that row into the controls. Save reads the controls and
 * hands them, with the list controls themselves, to the controller, then shows the stored
 * last-updated value. The TakeIn methods merge values stored elsewhere without touching what the
 * user changed, by comparing each control with the row or link table the form loaded. Print fills
 * header and data row arrays that a print view renders page by page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using System.Resources;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using System.Drawing.Printing;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView
{
    /// <summary>
    /// Builds the sewing-pattern form on IAddEditFormView, overriding its methods and reading or
    /// setting the fields it inherits, such as the current ID, module, mode, dirty flag, layout
    /// margins and the print row arrays.
    /// </summary>
    public class SewingPatternAddEditFormView : IAddEditFormView
    {
        /// <summary>
        /// Passed to the error logger, so a logged failure names this source file.
        /// </summary>
        private const string MODULENAME = "SewingPatternAddEditFormView.cs";

        /// <summary>
        /// SetCategoryItemsData fills this with the link rows for this pattern, including those
        /// marked deleted. TakeInSavedCategoryItems compares the ticks against it to tell the
        /// user's changes from the loaded state, then replaces it with the links stored now.
        /// </summary>
        public DataTable moduleItemCategoryItemsDataTable = null; // To hold and note which ones are checked
        /// <summary>
        /// SetKeywordsData fills this for keywords. TakeInSavedKeywords uses it as its baseline and
        /// then replaces it with the stored links.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable = null; // To hold and note which ones are checked

        /// <summary>
        /// Created on the first page of a print job and reused for the pages that follow, so the
        /// print view keeps its place. Print sets it back to null after the last page, so the next
        /// job starts with a new view.
        /// </summary>
        public AddEditFormPrintView addEditFormPrintView = null;

        public String delimStr = ",";
        /// <summary>
        /// Copied from the controller only when Save fails. When it is true, Save shows the
        /// duplicate-name message instead of the general failure message.
        /// </summary>
        public bool isDuplicate = false;

        /// <summary>
        /// Builds the form for a record the controller loads by ID. No data is read here;
        /// AddEditFormView_Load does that later.
        /// </summary>
        public SewingPatternAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule)
        {
            // Runs first so that every control exists before any field is set or the controller is
            // created.
            InitializeComponent();

            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            // With a null module, currentModuleID keeps its prior value, and SetCategoryItemsData
            // and SetKeywordsData load their links with that value.
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            // The controller gets the same ID, parent and module. The controller, not the view,
            // loads the record and holds the currentDataRow that decides Add or Edit in Load.
            addEditFormController = new SewingPatternAddEditFormController(currentid, mdiparent, currentmodule);
        }
        /// <summary>
        /// Same as the first constructor, but it also keeps a row on the view itself.
        /// </summary>
        public SewingPatternAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {
            InitializeComponent();

            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            // Stored only on the view. Load, SetData and the combo loaders read the controller's
            // currentDataRow instead, and the controller created below is not given this row.
            currentDataRow = currentdatarow;

            addEditFormController = new SewingPatternAddEditFormController(currentid, mdiparent, currentmodule);
        }
        /// <summary>
        /// Creates the controls and gives them their first positions, sizes, tab order and event
        /// handlers. AddEditFormView_Resize moves every visible control afterwards, so these
        /// Location values only matter until the first layout. Several controls start on the same
        /// spot (both list links at 64, manufacturer and rating at 278). The two image labels stay
        /// hidden and only carry the image file name and embedded image from SetData.
        /// </summary>
        public override void InitializeComponent()
        {
            System.Resources.ResourceManager resourceManager = new ResourceManager(typeof(SewingPatternAddEditFormView));
            this.labelNumberRequired = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.labelNameRequired = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelSewingPatternManufacturer = new System.Windows.Forms.Label();
            this.comboBoxSewingPatternManufacturer = new System.Windows.Forms.ComboBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelSewingPatternRating = new System.Windows.Forms.Label();
            this.comboBoxSewingPatternRating = new QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView.ComboBoxExView();
            this.labelSewingPatternCategoryItemsRequired = new System.Windows.Forms.Label();
            this.linkLabelSewingPatternCategoryItems = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxSewingPatternCategoryItems = new System.Windows.Forms.CheckedListBox();
            this.linkLabelSewingPatternKeywords = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxSewingPatternKeywords = new System.Windows.Forms.CheckedListBox();
            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelNumberRequired
            // 
            this.labelNumberRequired.Location = new System.Drawing.Point(2, 38);
            this.labelNumberRequired.Name = "labelNumberRequired";
            this.labelNumberRequired.Size = new System.Drawing.Size(6, 17);
            this.labelNumberRequired.TabIndex = 0;
            this.labelNumberRequired.Text = "*";
            this.labelNumberRequired.ForeColor = System.Drawing.Color.Red;
            this.labelNumberRequired.Visible = true;
            this.labelNumberRequired.AutoSize = true;
            // 
            // labelNumber
            // 
            this.labelNumber.Location = new System.Drawing.Point(8, 38);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(80, 17);
            this.labelNumber.TabIndex = 1;
            this.labelNumber.Text = "Number:";
            this.labelNumber.Visible = true;
            this.labelNumber.AutoSize = true;
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.Location = new System.Drawing.Point(88, 36);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Size = new System.Drawing.Size(240, 20);
            this.textBoxNumber.TabIndex = 2;
            this.textBoxNumber.Text = "";
            this.textBoxNumber.Visible = true;
            this.textBoxNumber.TextChanged += new System.EventHandler(this.textBoxNumber_TextChanged);
            this.textBoxNumber.AutoSize = true;
            // 
            // labelNameRequired
            // 
            this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
            this.labelNameRequired.Name = "labelNameRequired";
            this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
            this.labelNameRequired.TabIndex = 3;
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
            this.labelName.TabIndex = 4;
            this.labelName.Text = "Name:";
            this.labelName.Visible = true;
            this.labelName.AutoSize = true;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(88, 8);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
            this.textBoxName.TabIndex = 5;
            this.textBoxName.Text = "";
            this.textBoxName.Visible = true;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.AutoSize = true;
            // 
            // labelSewingPatternManufacturer
            // 
            this.labelSewingPatternManufacturer.Location = new System.Drawing.Point(8, 278);
            this.labelSewingPatternManufacturer.Name = "labelSewingPatternManufacturer";
            this.labelSewingPatternManufacturer.Size = new System.Drawing.Size(80, 17);
            this.labelSewingPatternManufacturer.TabIndex = 6;
            this.labelSewingPatternManufacturer.Text = "Manufacturer:";
            this.labelSewingPatternManufacturer.Visible = true;
            this.labelSewingPatternManufacturer.AutoSize = true;
            // 
            // comboBoxSewingPatternManufacturer
            // 
            this.comboBoxSewingPatternManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSewingPatternManufacturer.ItemHeight = 13;
            this.comboBoxSewingPatternManufacturer.Location = new System.Drawing.Point(88, 276);
            this.comboBoxSewingPatternManufacturer.Name = "comboBoxSewingPatternManufacturer";
            this.comboBoxSewingPatternManufacturer.Size = new System.Drawing.Size(240, 21);
            this.comboBoxSewingPatternManufacturer.TabIndex = 7;
            this.comboBoxSewingPatternManufacturer.Text = "";
            this.comboBoxSewingPatternManufacturer.Visible = true;
            this.comboBoxSewingPatternManufacturer.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPatternManufacturer_SelectedIndexChanged);
            this.comboBoxSewingPatternManufacturer.AutoSize = true;
            // 
            // labelSewingPatternCategoryItemsRequired
            // 
            this.labelSewingPatternCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
            this.labelSewingPatternCategoryItemsRequired.Name = "labelSewingPatternCategoryItemsRequired";
            this.labelSewingPatternCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
            this.labelSewingPatternCategoryItemsRequired.TabIndex = 8;
            this.labelSewingPatternCategoryItemsRequired.TabStop = false;
            this.labelSewingPatternCategoryItemsRequired.Text = "*";
            this.labelSewingPatternCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
            this.labelSewingPatternCategoryItemsRequired.Visible = true;
            this.labelSewingPatternCategoryItemsRequired.AutoSize = true;
            // 
            // linkLabelSewingPatternCategoryItems
            // 
            this.linkLabelSewingPatternCategoryItems.Location = new System.Drawing.Point(10, 64);
            this.linkLabelSewingPatternCategoryItems.Name = "linkLabelSewingPatternCategoryItems";
            this.linkLabelSewingPatternCategoryItems.Size = new System.Drawing.Size(80, 17);
            this.linkLabelSewingPatternCategoryItems.TabIndex = 9;
            this.linkLabelSewingPatternCategoryItems.TabStop = true;
            this.linkLabelSewingPatternCategoryItems.Text = "Categories:";
            this.linkLabelSewingPatternCategoryItems.Visible = true;
            this.linkLabelSewingPatternCategoryItems.Click += new System.EventHandler(this.linkLabelSewingPatternCategoryItems_Click);
            this.linkLabelSewingPatternCategoryItems.AutoSize = true;
            // 
            // checkedListBoxSewingPatternCategoryItems
            // 
            this.checkedListBoxSewingPatternCategoryItems.Location = new System.Drawing.Point(88, 64);
            this.checkedListBoxSewingPatternCategoryItems.Name = "checkedListBoxSewingPatternCategoryItems";
            this.checkedListBoxSewingPatternCategoryItems.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxSewingPatternCategoryItems.TabIndex = 10;
            this.checkedListBoxSewingPatternCategoryItems.TabStop = true;
            this.checkedListBoxSewingPatternCategoryItems.Text = "";
            this.checkedListBoxSewingPatternCategoryItems.Visible = true;
            this.checkedListBoxSewingPatternCategoryItems.CheckOnClick = true;
            this.checkedListBoxSewingPatternCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxSewingPatternCategoryItems_MouseUp);
            this.checkedListBoxSewingPatternCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSewingPatternCategoryItems_ItemCheck);
            // 
            // linkLabelSewingPatternKeywords
            // 
            this.linkLabelSewingPatternKeywords.Location = new System.Drawing.Point(8, 64);
            this.linkLabelSewingPatternKeywords.Name = "linkLabelSewingPatternKeywords";
            this.linkLabelSewingPatternKeywords.Size = new System.Drawing.Size(80, 17);
            this.linkLabelSewingPatternKeywords.TabIndex = 11;
            this.linkLabelSewingPatternKeywords.TabStop = true;
            this.linkLabelSewingPatternKeywords.Text = "Keywords:";
            this.linkLabelSewingPatternKeywords.Visible = true;
            this.linkLabelSewingPatternKeywords.Click += new System.EventHandler(this.linkLabelSewingPatternKeywords_Click);
            this.linkLabelSewingPatternKeywords.AutoSize = true;
            // 
            // checkedListBoxSewingPatternKeywords
            // 
            this.checkedListBoxSewingPatternKeywords.Location = new System.Drawing.Point(88, 62);
            this.checkedListBoxSewingPatternKeywords.Name = "checkedListBoxSewingPatternKeywords";
            this.checkedListBoxSewingPatternKeywords.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxSewingPatternKeywords.TabIndex = 12;
            this.checkedListBoxSewingPatternKeywords.TabStop = true;
            this.checkedListBoxSewingPatternKeywords.Text = "";
            this.checkedListBoxSewingPatternKeywords.Visible = true;
            this.checkedListBoxSewingPatternKeywords.CheckOnClick = true;
            this.checkedListBoxSewingPatternKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxSewingPatternKeywords_MouseUp);
            this.checkedListBoxSewingPatternKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSewingPatternKeywords_ItemCheck);
            // 
            // labelSewingPatternRating
            // 
            this.labelSewingPatternRating.Location = new System.Drawing.Point(8, 278);
            this.labelSewingPatternRating.Name = "labelSewingPatternRating";
            this.labelSewingPatternRating.Size = new System.Drawing.Size(80, 17);
            this.labelSewingPatternRating.TabIndex = 13;
            this.labelSewingPatternRating.TabStop = false;
            this.labelSewingPatternRating.Text = "Rating:";
            this.labelSewingPatternRating.Visible = true;
            this.labelSewingPatternRating.AutoSize = true;
            // 
            // comboBoxSewingPatternRating
            // 
            this.comboBoxSewingPatternRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSewingPatternRating.ItemHeight = 13;
            this.comboBoxSewingPatternRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxSewingPatternRating.Name = "comboBoxSewingPatternRating";
            this.comboBoxSewingPatternRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxSewingPatternRating.TabIndex = 14;
            this.comboBoxSewingPatternRating.TabStop = true;
            this.comboBoxSewingPatternRating.Text = "";
            this.comboBoxSewingPatternRating.Visible = true;
            this.comboBoxSewingPatternRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPatternRating_SelectedIndexChanged);
            this.comboBoxSewingPatternRating.AutoSize = true;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 311);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
            this.labelDescription.TabIndex = 15;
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
            this.textBoxDescription.TabIndex = 16;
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
            this.labelLastUpdated.TabIndex = 17;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            this.labelLastUpdated.AutoSize = true;
            // 
            // textBoxLastUpdated
            // 
            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 18;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;
            this.textBoxLastUpdated.AutoSize = true;
            // 
            // labelImageFileName
            // 
            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 19;
            this.labelImageFileName.Visible = false;
            // 
            // labelEmbeddedImage
            // 
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 20;
            this.labelEmbeddedImage.Visible = false;
            // 
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 21;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;
            // 
            // SewingPatternAddEditForm
            // 
            this.ClientSize = new System.Drawing.Size(336, 228);
            this.Controls.Add(this.labelNumberRequired);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.textBoxNumber);
            this.Controls.Add(this.labelNameRequired);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelSewingPatternManufacturer);
            this.Controls.Add(this.comboBoxSewingPatternManufacturer);
            this.Controls.Add(this.labelSewingPatternRating);
            this.Controls.Add(this.comboBoxSewingPatternRating);
            this.Controls.Add(this.labelSewingPatternCategoryItemsRequired);
            this.Controls.Add(this.linkLabelSewingPatternCategoryItems);
            this.Controls.Add(this.checkedListBoxSewingPatternCategoryItems);
            this.Controls.Add(this.linkLabelSewingPatternKeywords);
            this.Controls.Add(this.checkedListBoxSewingPatternKeywords);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.textBoxLastUpdated);
            this.Controls.Add(this.labelImageFileName);
            this.Controls.Add(this.labelEmbeddedImage);
            this.Controls.Add(this.labelRequiredText);
            this.Name = "SewingPatternAddEditFormView";
            this.Text = "Add/Edit SewingPattern";
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = true;
            this.AutoScroll = true;
            this.ResumeLayout(false);
        }
        public override void AddEditFormView_Load(object sender, System.EventArgs e)
        {
            // Any exception from the steps below is logged with MODULENAME and not rethrown, so
            // the form can open partly filled.
            try
            {
                bool isLoaded = false;

                // Without a controller, no record is loaded and no mode is set, but the layout,
                // focus and menu steps after this block still run.
                if (addEditFormController != null)
                {
                    // Load the data for the selected record
                    isLoaded = addEditFormController.LoadSewingPatternData(currentID);

                    // Filled after the record load because it reads the controller's
                    // currentDataRow to pick the manufacturer and may write a looked-up
                    // manufacturer ID back into that row.
                    LoadSewingPatternManufacturerComboBox();

                    // Load the Category Items list
                    this.addEditFormController.LoadSewingPatternCategoryItemsListBox(checkedListBoxSewingPatternCategoryItems);

                    // Load the Keywords list
                    this.addEditFormController.LoadSewingPatternKeywordsListBox(checkedListBoxSewingPatternKeywords);

                    // Also runs after the record load, since it takes the stored rating ID from
                    // the controller's row to preselect the rating.
                    LoadSewingPatternRatingComboBox();

                    // Determine the mode we are running in
                    if (addEditFormController.currentDataRow == null) // Add
                    {
                        // A missing current row means the controller found no record for
                        // currentID, so the form adds a new one.
                        this.currentMode = IAddEditFormView.Mode.Add;
                        this.Text = "Add";
                    }
                    else // Edit
                    {
                        // Edit mode. SetData runs only here, after both combos and both checked
                        // lists are filled, because it selects combo items and ticks list entries
                        // by their text. Run earlier, it would find nothing to match.
                        this.currentMode = IAddEditFormView.Mode.Edit;
                        this.Text = "Edit";
                        isLoaded = SetData();
                    }
                }

                // The title ends as this text in both modes, replacing the "Add" or "Edit" set
                // just above.
                this.Text = "Add/Edit SewingPattern";
                this.SetLocation();
                // Must be set before SetFirstFocus below, so the first focus lands on the name
                // box.
                this.firstTextBox = this.textBoxName;
                // Called directly so the controls get their full layout once before the form is
                // first shown, not only on a later resize.
                AddEditFormView_Resize(sender, e);
                this.SetFirstFocus();
                // Cleared after all filling is done, so values the load placed in the controls
                // count as unchanged.
                this.IsDirty = false;

                EnableMenuItems();

                // Menu state is refreshed both by the view and, when one exists, by the
                // controller.
                if (addEditFormController != null)
                {
                    addEditFormController.EnableMenuItems();
                }
            }
            catch (Exception ex)
            {
                // Log this error
                this.errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Stacks the rows from the top, each placed below the previous one plus heightMargin, in
        /// the order number, name, manufacturer, the two lists side by side, rating, description,
        /// then last updated. Editing boxes start at the right edge of the manufacturer label, read
        /// before this method moves that label, so they use its position from the previous layout
        /// or from InitializeComponent. For example, with widthMargin 8, the label at Left 8 and
        /// Width 80, and a client width of 336, textBoxNumber gets Left 96 and Width 336 - 8 - 96 =
        /// 232.
        /// </summary>
        public override void AddEditFormView_Resize(object sender, System.EventArgs e)
        {
            // Number
            labelNumberRequired.Left = widthMargin;
            // The number row sits at the top, although InitializeComponent first placed the name
            // row above it.
            labelNumberRequired.Top = heightMargin;

            labelNumber.Left = labelNumberRequired.Left + labelNumberRequired.Width + widthMargin;
            labelNumber.Top = labelNumberRequired.Top;

            textBoxNumber.Top = heightMargin;
            textBoxNumber.Left = labelSewingPatternManufacturer.Left + labelSewingPatternManufacturer.Width + widthMargin;
            int controlWidth = this.ClientSize.Width - widthMargin - textBoxNumber.Left;
            // The width is assigned only when it differs from the computed one. The same pattern
            // is used for the name box.
            if (textBoxNumber.Width != controlWidth) textBoxNumber.Width = controlWidth;

            // Name
            labelNameRequired.Left = widthMargin;
            // The name row goes directly below the number label, and the name box below the number
            // box, each with heightMargin between.
            labelNameRequired.Top = labelNumber.Top + labelNumber.Height + heightMargin;

            labelName.Left = labelNumber.Left;
            labelName.Top = labelNameRequired.Top;

            textBoxName.Left = textBoxNumber.Left;
            textBoxName.Top = textBoxNumber.Top + textBoxNumber.Height + heightMargin;
            controlWidth = this.ClientSize.Width - widthMargin - textBoxName.Left;
            if (textBoxName.Width != controlWidth) textBoxName.Width = controlWidth;

            // Manufacturer
            labelSewingPatternManufacturer.Left = labelName.Left;
            labelSewingPatternManufacturer.Top = textBoxName.Top + textBoxName.Height + heightMargin;

            comboBoxSewingPatternManufacturer.Left = textBoxNumber.Left;
            comboBoxSewingPatternManufacturer.Top = labelSewingPatternManufacturer.Top;
            // The manufacturer combo stretches from the shared left edge of the editing boxes to
            // one widthMargin short of the right side.
            comboBoxSewingPatternManufacturer.Width = this.ClientSize.Width - widthMargin - comboBoxSewingPatternManufacturer.Left;

            // Keywords
            linkLabelSewingPatternKeywords.Top = comboBoxSewingPatternManufacturer.Top + comboBoxSewingPatternManufacturer.Height + heightMargin;
            // The keyword column starts at half the client width plus widthMargin, so categories
            // take the left half. With a client width of 336 and widthMargin 8, the keywords link
            // sits at Left 176.
            linkLabelSewingPatternKeywords.Left = (this.ClientSize.Width / 2) + widthMargin;

            // AutoSize is turned off so the fixed Height of 200 below is kept.
            checkedListBoxSewingPatternKeywords.AutoSize = false;
            // Both lists use margin rather than heightMargin below the manufacturer combo and
            // share this Top, so they line up side by side.
            checkedListBoxSewingPatternKeywords.Top = comboBoxSewingPatternManufacturer.Top + comboBoxSewingPatternManufacturer.Height + margin;
            checkedListBoxSewingPatternKeywords.Left = linkLabelSewingPatternKeywords.Left + linkLabelSewingPatternKeywords.Width + margin;
            // The keyword list runs from just right of its link to two margins short of the
            // client's right edge.
            checkedListBoxSewingPatternKeywords.Width = this.ClientSize.Width - checkedListBoxSewingPatternKeywords.Left - (margin * 2);
            checkedListBoxSewingPatternKeywords.Height = 200;
            // Raised above any control it overlaps at this position, such as the controls
            // InitializeComponent placed in the same area.
            checkedListBoxSewingPatternKeywords.BringToFront();

            // Category Items
            labelSewingPatternCategoryItemsRequired.Top = linkLabelSewingPatternKeywords.Top;
            // The red required star for categories lines up with the keywords link, so both list
            // headers sit on one line.
            labelSewingPatternCategoryItemsRequired.Left = widthMargin;

            linkLabelSewingPatternCategoryItems.Top = linkLabelSewingPatternKeywords.Top;
            linkLabelSewingPatternCategoryItems.Left = labelName.Left;

            checkedListBoxSewingPatternCategoryItems.AutoSize = false;
            checkedListBoxSewingPatternCategoryItems.Top = comboBoxSewingPatternManufacturer.Top + comboBoxSewingPatternManufacturer.Height + margin;
            checkedListBoxSewingPatternCategoryItems.Left = linkLabelSewingPatternCategoryItems.Left + linkLabelSewingPatternCategoryItems.Width + margin;
            // The category list stops one margin before the keywords link, so the two columns do
            // not overlap. With the link at 176, margin 4 and the list at Left 96, the width is
            // 176 - 4 - 96 = 76.
            checkedListBoxSewingPatternCategoryItems.Width = linkLabelSewingPatternKeywords.Left - margin - checkedListBoxSewingPatternCategoryItems.Left;
            checkedListBoxSewingPatternCategoryItems.Height = 200;
            checkedListBoxSewingPatternCategoryItems.BringToFront();

            // Rating
            labelSewingPatternRating.Top = checkedListBoxSewingPatternCategoryItems.Top + checkedListBoxSewingPatternCategoryItems.Height + heightMargin;
            // The rating row is placed below the 200-pixel category list, not below the keyword
            // list. Both lists have the same top and height.
            labelSewingPatternRating.Left = labelName.Left;

            comboBoxSewingPatternRating.Top = checkedListBoxSewingPatternCategoryItems.Top + checkedListBoxSewingPatternCategoryItems.Height + heightMargin;
            comboBoxSewingPatternRating.Left = textBoxNumber.Left;
            // The rating combo is as wide as the category list, so it stays in the left column.
            comboBoxSewingPatternRating.Width = checkedListBoxSewingPatternCategoryItems.Width;

            // Description
            labelDescription.Top = labelSewingPatternRating.Top + labelSewingPatternRating.Height + heightMargin;
            labelDescription.Left = labelName.Left;

            textBoxDescription.Top = comboBoxSewingPatternRating.Top + comboBoxSewingPatternRating.Height + heightMargin;
            textBoxDescription.Left = textBoxNumber.Left;
            // The description takes the full width of the number box, which was set to reach the
            // right margin.
            textBoxDescription.Width = textBoxNumber.Width;

            // Last Updated
            labelLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + heightMargin;
            // Last updated goes in the right column, below the description, lined up with the
            // keyword link and list.
            labelLastUpdated.Left = linkLabelSewingPatternKeywords.Left;

            textBoxLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + heightMargin;
            // The box uses the keyword list's left edge and width, so it fills the right column.
            textBoxLastUpdated.Left = checkedListBoxSewingPatternKeywords.Left;
            textBoxLastUpdated.Width = checkedListBoxSewingPatternKeywords.Width;

            // Required fields
            labelRequiredText.Top = textBoxLastUpdated.Top + textBoxLastUpdated.Height + heightMargin;
            // The required-field note goes at the bottom left, below the last-updated box.
            labelRequiredText.Left = widthMargin;
        }

        /// <summary>
        /// Opens the category item editor only while the link is both enabled and visible, and
        /// passes it the category list so the editor can work on that list.
        /// </summary>
        public override void linkLabelSewingPatternCategoryItems_Click(object sender, System.EventArgs e)
        {
            DialogResult dialogResult;

            if ((linkLabelSewingPatternCategoryItems.Enabled) && (linkLabelSewingPatternCategoryItems.Visible))
            {
                dialogResult = OpenCategoryItemAddEditItemViewForm(checkedListBoxSewingPatternCategoryItems);
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                {
                }
            }

            // The menu state is refreshed after every click, whether or not the dialog opened.
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        /// <summary>
        /// The same handling for keywords: the keyword editor opens only when the link is enabled
        /// and visible, and it gets the keyword list.
        /// </summary>
        public override void linkLabelSewingPatternKeywords_Click(object sender, System.EventArgs e)
        {
            DialogResult dialogResult;

            if ((linkLabelSewingPatternKeywords.Enabled) && (linkLabelSewingPatternKeywords.Visible))
            {
                dialogResult = OpenKeywordAddEditItemViewForm(checkedListBoxSewingPatternKeywords);
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                {
                }
            }

            // As for categories, the controller refreshes the menu items after each click.
            if (addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        /// <summary>
        /// Set the values of the data fields based on the currentDataRow 
        /// </summary>
        /// <returns>true-success or false-fail</returns>
        public override bool SetData()
        {
            // Nothing below sets this to false, so SetData returns true whenever it returns at
            // all, including when there is no controller or no row.
            bool isSuccess = true;
            // Number, name and description pass through FormatStringForDisplay. TakeInSavedData
            // compares the boxes with values formatted the same way, so both places must keep
            // using this same formatting.
            CommonFormatFunctions cff = new CommonFormatFunctions();
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternsDataAccessObject = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();

            // Load the data that is currently selected
            if (addEditFormController != null)
            {
                // With no current row (Add mode), the controls keep what Load and the combo
                // loaders put in them.
                if (addEditFormController.currentDataRow != null)
                {
                    // A DBNull column turns into an empty string through ToString before it is
                    // formatted.
                    this.textBoxNumber.Text = cff.FormatStringForDisplay(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNNUMBER].ToString());
                    this.textBoxName.Text = cff.FormatStringForDisplay(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNNAME].ToString());
                    string sewingPatternManufacturerName = "";
                    // The manufacturer name is looked up only when the stored ID text is numeric.
                    // Otherwise the name stays empty.
                    if (this.addEditFormController.isNumber(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNMANUFACTURERID].ToString()))
                    {
                        sewingPatternManufacturerName = addEditFormController.GetManufacturerName(Convert.ToInt32(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNMANUFACTURERID].ToString()));
                    }
                    // The rating text likewise stays empty unless the stored rating ID is numeric.
                    string sewingPatternRatingName = "";
                    if (this.IsNumber(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNRATINGID].ToString()))
                    {
                        sewingPatternRatingName = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNRATINGID].ToString()));
                    }

                    // Both combos are matched by the displayed name, which is why Load fills them
                    // before SetData runs.
                    this.comboBoxSewingPatternManufacturer.SelectedItem = sewingPatternManufacturerName;
                    this.comboBoxSewingPatternRating.SelectedItem = sewingPatternRatingName;

                    this.textBoxDescription.Text = cff.FormatStringForDisplay(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNDESCRIPTION].ToString());
                    // The last-updated text is shown as stored, without display formatting. Its
                    // box is disabled, so the user cannot change it.
                    this.textBoxLastUpdated.Text = addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNLASTUPDATED].ToString();
                    // The image file name and embedded image are kept in hidden labels, where Save
                    // reads them back into local values.
                    this.labelImageFileName.Text = addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
                    this.labelEmbeddedImage.Text = addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();

                    // The parent display name is reset to empty each time the row is shown.
                    this.CurrentParentDisplayName = "";

                    // Ticks are set last, and each of these methods clears IsDirty when it
                    // finishes.
                    SetCategoryItemsData();
                    SetKeywordsData();
                }
            }

            // The helper objects are dropped before returning. The values they produced now live
            // in the controls.
            cff = null;
            sewingPatternsDataAccessObject = null;

            return isSuccess;
        }

        /// <summary>
        /// Fills the manufacturer combo through the controller, then selects the pattern's
        /// manufacturer. When the row's manufacturer ID is empty, it first writes 0 and then asks
        /// the controller for the manufacturer by pattern ID. For example, a row with an empty
        /// manufacturer ID and pattern ID 42, for which the controller returns 7, ends with 7 in
        /// the row, that manufacturer's name selected and currentManufacturerID set to 7.
        /// </summary>
        public override void LoadSewingPatternManufacturerComboBox()
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternsDataAccessObject = null;

            // Without a controller, the combo is left exactly as InitializeComponent created it.
            if (addEditFormController != null)
            {
                // The field takes whatever combo the controller returns.
                comboBoxSewingPatternManufacturer = addEditFormController.LoadManufacturersComboBox(comboBoxSewingPatternManufacturer);
                int sewingPatternManufacturerID = 0;
                string sewingPatternManufacturerName = "";

                // Only Edit mode has a row. In Add mode the ID and name stay 0 and "", and nothing
                // is selected.
                if (addEditFormController.currentDataRow != null)
                {
                    sewingPatternsDataAccessObject = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();

                    // A DBNull column gives an empty string through ToString, so a missing
                    // manufacturer counts as empty here.
                    if (String.IsNullOrEmpty(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNMANUFACTURERID].ToString()))
                    {                        
                        // Writing 0 first means the Convert.ToInt32 below always gets a number,
                        // even when the pattern ID is also empty and no lookup happens.
                        addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNMANUFACTURERID] = 0;

                        int sewingPatternID = 0;
                        // The lookup needs a pattern ID. An empty one leaves the 0 just written.
                        if (!String.IsNullOrEmpty(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNID].ToString()))
                        {
                            sewingPatternID = Convert.ToInt32(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNID].ToString());
                            // The looked-up ID is written into the controller's row, so the row
                            // itself holds the manufacturer from here on.
                            sewingPatternManufacturerID = addEditFormController.GetManufacturerIDFromSewingPatternID(sewingPatternID);
                            addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNMANUFACTURERID] = sewingPatternManufacturerID;
                        }
                    }

                    // A stored value that is neither empty nor an integer makes Convert.ToInt32
                    // throw. When this runs from Load, its catch logs the error.
                    sewingPatternManufacturerID = Convert.ToInt32(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNMANUFACTURERID].ToString());

                    // 0 means no manufacturer. Then no name is looked up and currentManufacturerID
                    // keeps its previous value.
                    if(sewingPatternManufacturerID != 0)
                    {
                        sewingPatternManufacturerName = addEditFormController.GetManufacturerName(sewingPatternManufacturerID);
                        currentManufacturerID = sewingPatternManufacturerID;
                    }
                    // The data access object is made only when there is a row, and dropped here.
                    sewingPatternsDataAccessObject = null;
                }

                // SetSelectedItem ignores an empty name, so a new pattern or one without a
                // manufacturer keeps the combo's default selection.
                SetSelectedItem(comboBoxSewingPatternManufacturer, sewingPatternManufacturerName);
            }
        }

        /// <summary>
        /// Selects a combo item by its text. It does nothing for a null combo or for a null or
        /// empty text.
        /// </summary>
        public void SetSelectedItem(ComboBox comboBox, string selectedItem)
        {
            if (comboBox != null)
            {
                if (!String.IsNullOrEmpty(selectedItem))
                {
                    comboBox.SelectedItem = selectedItem;
                }
            }
        }

        /// <summary>
        /// Clears the rating combo, reads the stored rating ID when it is numeric, and passes it to
        /// LoadRatingsComboBox. The ID passed is 0 in Add mode or when the stored value is not a
        /// number.
        /// </summary>
        public override void LoadSewingPatternRatingComboBox()
        {
            int ratingID = 0;
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternsDataAccessObject;

            if (addEditFormController != null)
            {
                // The clearing goes through the controller before the ratings are loaded again.
                addEditFormController.ClearComboBox(comboBoxSewingPatternRating);

                if (addEditFormController.currentDataRow != null)
                {
                    sewingPatternsDataAccessObject = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();

                    // IsNumber guards the conversion, so an empty or non-numeric rating ID leaves
                    // ratingID at 0 instead of throwing.
                    if (IsNumber(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNRATINGID].ToString()))
                    {
                        ratingID = Convert.ToInt32(addEditFormController.currentDataRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNRATINGID].ToString());
                    }

                    sewingPatternsDataAccessObject = null;
                }

                // Runs even with no current row, so an Add form also gets its rating list.
                LoadRatingsComboBox(comboBoxSewingPatternRating, ratingID);
            }
        }

        /// <summary>
        /// Sets all Category Items data
        /// </summary>
        public override void SetCategoryItemsData()
        {
            // Both data access objects are used only for their field names and Find. The category
            // names come from categoryItemsDataTable, which must already be filled.
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDataAccessObject = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItemsDataAccessObject = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemCategoryItems();

            // All link rows for this module and pattern are loaded, including those marked
            // deleted. The same table later serves TakeInSavedCategoryItems as its baseline.
            this.moduleItemCategoryItemsDataTable = moduleItemCategoryItemsDataAccessObject.LoadByModuleItem(currentModuleID, currentID);

            // A null link table leaves every category unticked, but IsDirty is still cleared
            // below.
            if (this.moduleItemCategoryItemsDataTable != null)
            {
                foreach (DataRow currentModuleItemCategoryItemRow in this.moduleItemCategoryItemsDataTable.Rows)
                {
                    // The category ID column is read as text and converted. A value that is not an
                    // integer makes Convert.ToInt32 throw.
                    int currentCategoryItemID = Convert.ToInt32(currentModuleItemCategoryItemRow[moduleItemCategoryItemsDataAccessObject.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    // The list shows names, not IDs, so each link's category ID is turned into its
                    // name through the loaded category table.
                    DataRow currentCategoryItemsRow = categoryItemsDataAccessObject.Find(this.categoryItemsDataTable, currentCategoryItemID);
                    string currentCategoryItemName = currentCategoryItemsRow[categoryItemsDataAccessObject.FIELD_CATEGORYITEMNAME].ToString();
                    
                    // A pattern linked to several categories walks the list once per link, so the
                    // work grows with the number of links times the number of list entries.
                    if (this.checkedListBoxSewingPatternCategoryItems != null)
                    {
                        for (int loop = 0; loop < this.checkedListBoxSewingPatternCategoryItems.Items.Count; loop++)
                        {
                            // Matched by the entry's text. The break means that when two entries
                            // share a name, only the first is touched.
                            if (this.checkedListBoxSewingPatternCategoryItems.Items[loop].ToString() == currentCategoryItemName)
                            {
                                // The item is checked while one of its links is not marked
                                // deleted (a link added again on View SewingPatterns By Category
                                // stands beside the one taken out). A link row whose category is
                                // not in the loaded list is skipped by the name match.
                                this.checkedListBoxSewingPatternCategoryItems.SetItemChecked(loop, IsLinked(this.moduleItemCategoryItemsDataTable, currentCategoryItemID.ToString()));
                                // Several link rows for one category tick the same entry each
                                // time, and IsLinked gives the same answer for all of them.
                                break;
                            }
                        }
                    }
                }
            }

            // Cleared so ticks set from the stored links count as unchanged.
            this.IsDirty = false;

            categoryItemsDataAccessObject = null;
            moduleItemCategoryItemsDataAccessObject = null;
        }

        /// <summary>
        /// Sets all Keywords data
        /// </summary>
        public override void SetKeywordsData()
        {
            // Mirrors SetCategoryItemsData for keywords, but takes the tick from each link row's
            // own deleted flag instead of from IsLinked.
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords keywordsDataAccessObject = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords();
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemKeywords moduleItemKeywordsDataAccessObject = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemKeywords();

            // All keyword link rows for this module and pattern are loaded, deleted ones included,
            // and kept as the baseline for TakeInSavedKeywords.
            this.moduleItemKeywordsDataTable = moduleItemKeywordsDataAccessObject.LoadByModuleItem(this.currentModuleID, this.currentID);

            if (this.moduleItemKeywordsDataTable != null)
            {
                foreach (DataRow currentModuleItemKeywordRow in this.moduleItemKeywordsDataTable.Rows)
                {
                    // The keyword ID is converted from text, so a non-integer value throws here.
                    int currentKeywordItemID = Convert.ToInt32(currentModuleItemKeywordRow[moduleItemKeywordsDataAccessObject.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    // The keyword name comes from keywordsDataTable, because the list holds names.
                    DataRow currentKeywordItemsRow = keywordsDataAccessObject.Find(this.keywordsDataTable, currentKeywordItemID);
                    string currentKeywordItemName = currentKeywordItemsRow[keywordsDataAccessObject.FIELD_KEYWORDNAME].ToString();
                    
                    if (this.checkedListBoxSewingPatternKeywords != null)
                    {
                        for (int loop = 0; loop < this.checkedListBoxSewingPatternKeywords.Items.Count; loop++)
                        {
                            // As with categories, only the first entry with a matching text is
                            // ticked or unticked.
                            if (this.checkedListBoxSewingPatternKeywords.Items[loop].ToString() == currentKeywordItemName)
                            {
                                // A link marked deleted leaves its keyword unchecked, as for
                                // categories.
                                bool isDeleted = Convert.ToBoolean(currentModuleItemKeywordRow[moduleItemKeywordsDataAccessObject.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                                // Each row sets the tick from its own flag. When one keyword has
                                // several link rows, the row processed last decides the tick. For
                                // example, a live row followed by a deleted row leaves the keyword
                                // unticked.
                                this.checkedListBoxSewingPatternKeywords.SetItemChecked(loop, !isDeleted);
                                break;
                            }
                        }
                    }
                }
            }

            // Cleared so ticks set from stored links do not count as user changes.
            this.IsDirty = false;

            keywordsDataAccessObject = null;
            moduleItemKeywordsDataAccessObject = null;
        }

        /// <summary>
        /// Takes in the sewing pattern as another chart stored it: each field the user has not
        /// changed (it shows the row the form loaded) shows the stored value, one the user changed and
        /// has not saved keeps the user's, and the stored row becomes the form's, so its next Save
        /// keeps what the other chart stored. A pattern saved since File > New has no loaded row yet:
        /// its fields show what it stored. The form stays as changed as it was.
        /// </summary>
        public override void TakeInSavedData()
        {
            // Uses the SewingPatterns data access type from the SystemUserDAO namespace imported
            // at the top.
            SewingPatterns sewingPatterns = new SewingPatterns();
            // With currentID 0 nothing has been stored yet, so there is nothing to load and the
            // method leaves the form untouched.
            DataTable savedDataTable = (currentID != 0) ? sewingPatterns.Load(currentID) : null;
            // Find picks this pattern's row from the loaded table. If it finds none, no control or
            // flag changes.
            DataRow savedDataRow = (savedDataTable != null) ? sewingPatterns.Find(savedDataTable, currentID) : null;

            if (savedDataRow != null)
            {
                // The dirty flag is kept here and restored at the end, so the merge leaves it as
                // it was.
                bool isDirty = IsDirty;
                CommonFormatFunctions cff = new CommonFormatFunctions();
                // Without a loaded row, the stored row itself is the baseline. A box showing its
                // stored value stays the same, and a box with other text keeps the user's text.
                DataRow loadedDataRow = (addEditFormController.currentDataRow != null) ? addEditFormController.currentDataRow : savedDataRow;

                // The three text boxes are paired by position with the three field names below, so
                // both arrays must keep the same order.
                TextBox[] textBoxes = new TextBox[] { textBoxNumber, textBoxName, textBoxDescription };
                string[] fieldNames = new string[] { sewingPatterns.FIELD_SEWINGPATTERNNUMBER, sewingPatterns.FIELD_SEWINGPATTERNNAME, sewingPatterns.FIELD_SEWINGPATTERNDESCRIPTION };
                for (int i = 0; i < textBoxes.Length; i++)
                {
                    // A box still showing the loaded value counts as untouched. For example, name
                    // box "Blouse", loaded "Blouse", stored "Blouse A" gives "Blouse A", while a
                    // box the user changed to "Shirt" keeps "Shirt".
                    if (textBoxes[i].Text == cff.FormatStringForDisplay(loadedDataRow[fieldNames[i]].ToString()))
                    {
                        // The stored value is formatted for display in the same way as SetData
                        // formats it.
                        textBoxes[i].Text = cff.FormatStringForDisplay(savedDataRow[fieldNames[i]].ToString());
                    }
                }

                // Both IDs are reused for each combo, and TryParse overwrites them on every pass.
                int loadedID = 0;
                int savedID = 0;
                ComboBox[] comboBoxes = new ComboBox[] { comboBoxSewingPatternManufacturer, comboBoxSewingPatternRating };
                string[] idFieldNames = new string[] { sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID, sewingPatterns.FIELD_SEWINGPATTERNRATINGID };
                // Turns a combo's text back into an ID: GetManufacturerID for the manufacturer
                // combo and GetRatingID for the rating combo, paired by position with comboBoxes
                // and idFieldNames.
                Func<string, int>[] getIDs = new Func<string, int>[] { addEditFormController.GetManufacturerID, addEditFormController.GetRatingID };
                for (int c = 0; c < comboBoxes.Length; c++)
                {
                    // TryParse gives 0 for an empty or non-numeric stored ID instead of throwing,
                    // unlike the Convert calls elsewhere.
                    int.TryParse(loadedDataRow[idFieldNames[c]].ToString(), out loadedID);
                    int.TryParse(savedDataRow[idFieldNames[c]].ToString(), out savedID);
                    // Convert.ToString turns an empty selection into an empty string. The combo is
                    // moved only when its current choice still maps to the loaded ID. A choice the
                    // user changed is kept.
                    if (getIDs[c](Convert.ToString(comboBoxes[c].SelectedItem)) == loadedID)
                    {
                        int index = -1;
                        // Every item is checked, and the last one whose ID equals the stored ID
                        // wins. For example, items mapping to 3, 5 and 9 with a stored ID of 5
                        // give index 1.
                        for (int i = 0; i < comboBoxes[c].Items.Count; i++)
                        {
                            if (getIDs[c](comboBoxes[c].Items[i].ToString()) == savedID)
                            {
                                index = i;
                            }
                        }
                        // When no item matches the stored ID, the index stays -1 and the combo's
                        // selection is cleared.
                        comboBoxes[c].SelectedIndex = index;
                    }
                }

                // Last updated always takes the stored value, because the user cannot edit that
                // box.
                textBoxLastUpdated.Text = savedDataRow[sewingPatterns.FIELD_SEWINGPATTERNLASTUPDATED].ToString();
                // The stored row becomes the baseline, so a later merge compares the controls
                // against it.
                addEditFormController.currentDataRow = savedDataRow;
                // Restores the flag saved at the start.
                IsDirty = isDirty;
                cff = null;
            }

            sewingPatterns = null;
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
            // Keeps the dirty flag to restore at the end, as in TakeInSavedData. Unlike that
            // method, this one also runs when currentID is 0.
            bool isDirty = IsDirty;
            CategoryItems categoryItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // The links stored now, deleted ones included, are compared entry by entry with the
            // baseline in moduleItemCategoryItemsDataTable.
            DataTable savedLinksDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            for (int i = 0; i < checkedListBoxSewingPatternCategoryItems.Items.Count; i++)
            {
                // Each entry's text is looked up in the controller's category table. An entry with
                // no row there is left as it is.
                DataRow categoryItemRow = categoryItems.Find(addEditFormController.categoryItemsDataTable, checkedListBoxSewingPatternCategoryItems.Items[i].ToString());
                if (categoryItemRow != null)
                {
                    string categoryItemID = categoryItemRow[categoryItems.FIELD_CATEGORYITEMID].ToString();
                    // The tick is untouched when it equals the loaded link state. For example,
                    // category 12 was loaded live and is still ticked, but is now stored as
                    // deleted, so it becomes unticked. If the user had ticked a category that had
                    // no link and none is stored, the tick stays.
                    if (checkedListBoxSewingPatternCategoryItems.GetItemChecked(i) == IsLinked(moduleItemCategoryItemsDataTable, categoryItemID))
                    {
                        checkedListBoxSewingPatternCategoryItems.SetItemChecked(i, IsLinked(savedLinksDataTable, categoryItemID));
                    }
                }
            }

            // The stored links become the baseline for the next merge and for
            // SetCategoryItemsData's table.
            moduleItemCategoryItemsDataTable = savedLinksDataTable;
            categoryItems = null;
            moduleItemCategoryItems = null;
            // Restores the flag, so ticks changed here do not mark the form as changed.
            IsDirty = isDirty;
        }

        /// <summary>
        /// The same for the keyword list, after its reload: a keyword File > Import gave the pattern
        /// shows ticked, and the form's Save keeps it.
        /// </summary>
        public override void TakeInSavedKeywords()
        {
            // Keeps the dirty flag to restore after the merge.
            bool isDirty = IsDirty;
            Keywords keywords = new Keywords();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            // The stored keyword links, deleted ones included, are reloaded for this module and
            // pattern.
            DataTable savedLinksDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);
            // The filter converts the ID and deleted columns so they compare as integer and
            // boolean whatever their column types. A null table counts as having no links. For
            // keyword ID 7, the filter asks for rows whose converted ID equals 7 and whose
            // converted deleted flag is false.
            Func<DataTable, string, bool> isLinked = (linksDataTable, keywordID) => (linksDataTable != null) && (linksDataTable.Select("Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID
                + ", 'System.Int32') = " + keywordID + " AND Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false").Length > 0);

            // Every keyword entry is checked against both the baseline and the stored links.
            for (int i = 0; i < checkedListBoxSewingPatternKeywords.Items.Count; i++)
            {
                DataRow keywordRow = keywords.Find(addEditFormController.keywordsDataTable, checkedListBoxSewingPatternKeywords.Items[i].ToString());
                // The && stops at a keyword with no row, so isLinked is not called with a missing
                // ID.
                if ((keywordRow != null) && (checkedListBoxSewingPatternKeywords.GetItemChecked(i) == isLinked(moduleItemKeywordsDataTable, keywordRow[keywords.FIELD_KEYWORDID].ToString())))
                {
                    // An untouched entry takes the stored state, so a keyword linked elsewhere
                    // since loading shows ticked.
                    checkedListBoxSewingPatternKeywords.SetItemChecked(i, isLinked(savedLinksDataTable, keywordRow[keywords.FIELD_KEYWORDID].ToString()));
                }
            }

            // The stored links become the new baseline. The keyword data access objects are not
            // cleared here, unlike the category ones.
            moduleItemKeywordsDataTable = savedLinksDataTable;
            IsDirty = isDirty;
        }

        /// <summary>
        /// True when the links hold a live one to the category item.
        /// </summary>
        private bool IsLinked(DataTable linksDataTable, string categoryItemID)
        {
            // Scans every row. The result is true when any row for the ID is not marked deleted,
            // so a deleted row and a live row for the same category give true.
            bool isLinked = false;
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

            // A null table gives false, so every category reads as unlinked.
            if (linksDataTable != null)
            {
                foreach (DataRow linkRow in linksDataTable.Rows)
                {
                    // IDs are compared as text, so "12" and "012" do not match. An empty deleted
                    // flag makes Convert.ToBoolean throw.
                    if ((linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString() == categoryItemID)
                        && !Convert.ToBoolean(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
                    {
                        // The loop does not stop at a match and goes on to check the remaining
                        // rows.
                        isLinked = true;
                    }
                }
            }

            moduleItemCategoryItems = null;

            return isLinked;
        }

        /// <summary>
        /// validate the form data
        /// </summary>
        /// <returns>true-validate or false-fail</returns>
        public override bool validateForm()
        {
            // Checks the name first, then the number only if the name passed. The user sees one
            // message at a time, and focus goes to the first failing box.
            bool isValidated = true;
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            // Validate data

            String errorMsg = "";

            // Only an exactly empty text fails, so a name of spaces passes.
            if (textBoxName.Text == "")
            {
                isValidated = false;
                errorMsg = "You must enter a Name.";
                textBoxName.Focus();
            }

            // The number is checked only while no error has been found yet.
            if (errorMsg == "")
            {
                if (textBoxNumber.Text == "")
                {
                    isValidated = false;
                    errorMsg = "You must enter a Display Name.";
                    textBoxNumber.Focus();
                }
            }

            // The message box appears only when a check failed.
            if (errorMsg != "")
            {
                commonFormFunctions.MsgBox(this, errorMsg, "", MessageBoxButtons.OK);
            }

            commonFormFunctions = null;

            return isValidated;
        }

        /// <summary>
        /// Reads the controls and asks the controller to save, takes the new ID on success, and on
        /// failure shows either the duplicate-name message or the general one.
        /// </summary>
        public override bool Save()
        {
            bool isSaved = false;
            // The text values are taken as typed, without the display formatting SetData applies.
            String sewingPatternNumber = textBoxNumber.Text;
            String sewingPatternName = textBoxName.Text;
            int sewingPatternManufacturerID = 0;
            String sewingPatternManufacturerName = "";
            // With nothing selected, an empty manufacturer name is sent.
            if (comboBoxSewingPatternManufacturer.SelectedItem != null)
            {
                sewingPatternManufacturerName = comboBoxSewingPatternManufacturer.SelectedItem.ToString();
                sewingPatternManufacturerID = addEditFormController.GetManufacturerID(sewingPatternManufacturerName);
            }
                     
            int sewingPatternRatingID = 0;
            string sewingPatternRatingName = "";
            // The rating is also sent by name, and no selection sends an empty name.
            if (comboBoxSewingPatternRating.SelectedItem != null)
            {
                sewingPatternRatingName = comboBoxSewingPatternRating.SelectedItem.ToString();
                sewingPatternRatingID = addEditFormController.GetRatingID(sewingPatternRatingName);
            }
            
            String imageFileName = labelImageFileName.Text;
            String embeddedImage = labelEmbeddedImage.Text;
            String sewingPatternDescription = textBoxDescription.Text;

            // Without a controller nothing is saved, and the general failure message is shown
            // below.
            if (addEditFormController != null)
            {
                // The controller gets the text values and the list controls themselves, so it
                // reads the category and keyword ticks straight from the lists.
                isSaved = addEditFormController.Save(sewingPatternNumber,
                    sewingPatternName,
                    sewingPatternManufacturerName,
                    sewingPatternRatingName,
                    sewingPatternDescription,
                    this.comboBoxSewingPatternManufacturer,
                    this.checkedListBoxSewingPatternCategoryItems,
                    this.checkedListBoxSewingPatternKeywords,
                    this.comboBoxSewingPatternRating);

                // Both the ID and the dirty flag are updated only after the controller reports
                // success.
                if (isSaved)
                {
                    // After an add, the controller holds the new record's ID. The view takes it,
                    // so later saves, the last-updated lookup and the TakeIn merges use that ID.
                    currentID = addEditFormController.currentID;
                    this.IsDirty = false;
                }
                else
                {
                    // The duplicate flag is refreshed on every failed save, so an earlier
                    // duplicate result does not carry over.
                    isDuplicate = addEditFormController.isDuplicate;
                    // It is a duplicate
                    if (isDuplicate)
                    {
                        String caption = "Duplicate Entry";
                        String messageBoxText = "There is already a sewingPattern named " + sewingPatternName + ".  Please choose a different name.";
                        this.addEditFormController.DisplayMessage(messageBoxText, caption, MessageBoxButtons.OK);
                    }
                }
            }

            // After a save, the stored row is read again so the box shows the last-updated value
            // now stored.
            if (isSaved)
            {
                QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternsDataAccessObject = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();
                // A save that left currentID at 0 skips the lookup.
                if (this.currentID != 0)
                {
                    // This Find takes only the ID, unlike the table-and-ID Find used in
                    // TakeInSavedData. When no row comes back, the box is left unchanged.
                    DataRow currentRow = sewingPatternsDataAccessObject.Find(this.currentID);
                    if (currentRow != null)
                    {
                        this.textBoxLastUpdated.Text = currentRow[sewingPatternsDataAccessObject.FIELD_SEWINGPATTERNLASTUPDATED].ToString();
                    }
                    currentRow = null;
                }
                sewingPatternsDataAccessObject = null;
            }
            else
            {
                // The general failure message appears only when the failure was not a duplicate,
                // so the user sees exactly one message.
                if (!isDuplicate)
                {
                    String messageBoxText = "There was a problem saving the record.";
                    String caption = "Record Not Saved";
                    this.DisplayMessage(messageBoxText, caption);
                    isSaved = false;
                }
            }

            return isSaved;
        }

        /// <summary>
        /// Checks the number, then the name, then at least one ticked category, and stops at the
        /// first failure. That failure's message is shown and its control focused. For example,
        /// number "A1", an empty name and some ticks give "You must enter a Name." with focus on
        /// the name box, and a result of false.
        /// </summary>
        public override bool ValidateRequiredFields()
        {
            bool isCompleted = false;
            String errorMsg = "";
            String caption = "Missing Required Field";
            Control controlWithError = null;

            // Only an exactly empty number fails. Any other text, spaces included, lets the name
            // check run.
            if (textBoxNumber.Text == "")
            {
                errorMsg = "You must enter a Number.";
                controlWithError = textBoxNumber;
            }
            else
            {
                isCompleted = true;
            }

            // The name is checked only if the number passed.
            if (isCompleted)
            {
                if (textBoxName.Text == "")
                {
                    errorMsg = "You must enter a Name.";
                    controlWithError = textBoxName;
                    isCompleted = false;
                }
                else
                {
                    isCompleted = true;
                }
            }

            // Categories are checked only after the number and name both passed.
            if (isCompleted)
            {
                // With no category list, this check is skipped and the result stays true.
                if (this.checkedListBoxSewingPatternCategoryItems != null)
                {
                    // CheckedIndices counts the ticks as they are now, including any the user has
                    // not saved.
                    if (this.checkedListBoxSewingPatternCategoryItems.CheckedIndices.Count <= 0)
                    {
                        errorMsg = "You must check at least one Category.";
                        controlWithError = this.checkedListBoxSewingPatternCategoryItems;
                        isCompleted = false;
                    }
                    else
                    {
                        isCompleted = true;
                    }
                }
            }

            // Every path that leaves the result false has set both the message and the control, so
            // the focus call always has a control.
            if (!isCompleted)
            {
                DisplayMessage(errorMsg, caption);
                controlWithError.Focus();
            }

            return isCompleted;
        }

        /// <summary>
        /// Builds ten header rows of four slots each: slot 0 holds the text, the slot named
        /// fontSizeIndex holds the default font name, the slot named sizeMultiplierIndex holds a
        /// size, and the last slot holds a style name. Row 1 carries the pattern name in bold at
        /// the large size. Rows 2 and 8 carry a line of underscores, and every other row is blank.
        /// </summary>
        public override void setHeaderInfo()
        {
            // An empty string marks a blank row.
            String dataRow0 = "";
            String line1 = "_";
            // Convert.ToChar of the one-character string gives the underscore used to pad the line
            // rows.
            char underline = Convert.ToChar(line1);
            int fontNameIndex = 0;
            int fontSizeIndex = 1;
            int sizeMultiplierIndex = 2;
            int styleMultiplierIndex = 3;
            String defaultFontName = "";
            decimal defaultFontSize = 0;

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    defaultFontName = this.currentModule.systemPreference.DefaultFontName;
                    // Set font size here
                    defaultFontSize = Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Must cover every row written below. The counter runs through indexes 0 to 9, so
            // adding a row also means raising this count.
            this.pageHeaderRowsCount = 10;
            // A new array is created on every call, so header values from an earlier print never
            // carry over.
            this.pageHeaderRows = new String[this.pageHeaderRowsCount, 4];

            // Every row starts with the default font and size and a regular style. The rows below
            // change only what differs.
            for (int loop = 0; loop < this.pageHeaderRowsCount; loop++)
            {
                this.pageHeaderRows[loop, fontNameIndex] = dataRow0;
                // The slot named fontSizeIndex receives the font name. The print view reads the
                // slots by these same positions.
                this.pageHeaderRows[loop, fontSizeIndex] = defaultFontName;
                this.pageHeaderRows[loop, sizeMultiplierIndex] = Convert.ToString(defaultFontSize);
                this.pageHeaderRows[loop, styleMultiplierIndex] = Convert.ToString(System.Drawing.FontStyle.Regular);
            }

            int currentHeaderRowCount = 0;
            // The multiplier passes through double into decimal before scaling the default size.
            // For example, a size of 10 and a multiplier of 1.5 give 15.0, which Convert.ToString
            // formats with the current culture, so it may read "15,0". The medium-large size is
            // worked out here but not used in the header.
            String largeFontSize = Convert.ToString(defaultFontSize * (decimal)(double)largeMultiplier);
            String mediumLargeFontSize = Convert.ToString(defaultFontSize * (decimal)(double)mediumLargeMultiplier);

            // Header - Name
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = dataRow0;
            // Row 0 stays blank and the pattern name goes on row 1.
            currentHeaderRowCount++;
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = this.textBoxName.Text;
            this.pageHeaderRows[currentHeaderRowCount, sizeMultiplierIndex] = largeFontSize;
            this.pageHeaderRows[currentHeaderRowCount, styleMultiplierIndex] = Convert.ToString(System.Drawing.FontStyle.Bold);
            currentHeaderRowCount++;
            // "_".PadRight(150, '_') gives a line of 150 underscores.
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = line1.PadRight(150, underline);
            currentHeaderRowCount++;
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = dataRow0;
            currentHeaderRowCount++;
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = dataRow0;
            currentHeaderRowCount++;
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = dataRow0;
            currentHeaderRowCount++;
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = dataRow0;
            currentHeaderRowCount++;
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = dataRow0;
            currentHeaderRowCount++;
            // The second underline closes the five blank rows before it. The last row, index 9,
            // stays blank.
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = line1.PadRight(150, underline);
            currentHeaderRowCount++;
            this.pageHeaderRows[currentHeaderRowCount, fontNameIndex] = dataRow0;
            currentHeaderRowCount++;
        }

        /// <summary>
        /// Fills matching label and value arrays, one printed row per index. A blank row comes
        /// before each field: number, name, manufacturer, categories, keywords, rating, description
        /// and last updated. Labels are bold, values are regular, and both use the medium-large
        /// size.
        /// </summary>
        public override void setPageDataInfo()
        {
            String dataLabel0 = "";
            String dataRow0 = "";
            String line1 = "_";
            char underline = Convert.ToChar(line1);
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            int fontNameIndex = 0;
            int fontSizeIndex = 1;
            int sizeMultiplierIndex = 2;
            int styleMultiplierIndex = 3;
            String defaultFontName = "";
            decimal defaultFontSize = 0;

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    defaultFontName = this.currentModule.systemPreference.DefaultFontName;
                    // Set font size here
                    defaultFontSize = Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Nineteen rows, indexes 0 to 18, are written below. The rest keep the blank defaults
            // from the loop, and a new row needs an index below this count.
            this.pageDataRowsCount = 23;
            // The label and value arrays share one index, so a label and its value always sit on
            // the same printed row.
            this.pageDataLabelRows = new String[this.pageDataRowsCount, 4];
            this.pageDataValueRows = new String[this.pageDataRowsCount, 4];

            // Every row in both arrays starts blank, at the default font and size and regular
            // style.
            for (int loop = 0; loop < this.pageDataRowsCount; loop++)
            {
                this.pageDataLabelRows[loop, fontNameIndex] = dataLabel0;
                this.pageDataLabelRows[loop, fontSizeIndex] = defaultFontName;
                this.pageDataLabelRows[loop, sizeMultiplierIndex] = Convert.ToString(defaultFontSize);
                this.pageDataLabelRows[loop, styleMultiplierIndex] = Convert.ToString(System.Drawing.FontStyle.Regular);

                this.pageDataValueRows[loop, fontNameIndex] = dataRow0;
                this.pageDataValueRows[loop, fontSizeIndex] = defaultFontName;
                this.pageDataValueRows[loop, sizeMultiplierIndex] = Convert.ToString(defaultFontSize);
                this.pageDataValueRows[loop, styleMultiplierIndex] = Convert.ToString(System.Drawing.FontStyle.Regular);
            }

            // The same counter indexes both arrays and moves on after each printed row.
            int currentRecordRowCount = 0;

            // Detail
            String largeFontSize = Convert.ToString(defaultFontSize * (decimal)(double)largeMultiplier);
            // The large size is also worked out here, but the detail rows use only the
            // medium-large size.
            String mediumLargeFontSize = Convert.ToString(defaultFontSize * (decimal)(double)mediumLargeMultiplier);

            // Number
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = this.labelNumber.Text + "  ";
            this.pageDataLabelRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataLabelRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = this.textBoxNumber.Text;
            this.pageDataValueRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataValueRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            currentRecordRowCount++;

            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            // Name
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = this.labelName.Text + "  ";
            this.pageDataLabelRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataLabelRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = this.textBoxName.Text;
            this.pageDataValueRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataValueRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            currentRecordRowCount++;

            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            // Manufacturer
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = this.labelSewingPatternManufacturer.Text + "  ";
            this.pageDataLabelRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataLabelRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            // With no combo or no selection, the manufacturer prints as an empty value.
            string currentData = "";
            if (this.comboBoxSewingPatternManufacturer != null)
            {
                if (this.comboBoxSewingPatternManufacturer.SelectedItem != null)
                {
                    currentData = this.comboBoxSewingPatternManufacturer.SelectedItem.ToString();
                }
            }
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = currentData;
            this.pageDataValueRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataValueRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            currentRecordRowCount++;

            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            // Category Items
            String currentItem = "";
            // Ticked categories are joined one per line, with a line break after each one, the
            // last included. With "Dresses" and "Skirts" ticked, the value is "Dresses", break,
            // "Skirts", break. With none ticked, it is empty.
            for (int loop = 0; loop < this.checkedListBoxSewingPatternCategoryItems.CheckedItems.Count; loop++)
            {
                currentItem = currentItem + this.checkedListBoxSewingPatternCategoryItems.CheckedItems[loop].ToString() + Environment.NewLine;
            }
            // The category label is the link's own text.
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = this.linkLabelSewingPatternCategoryItems.Text;
            this.pageDataLabelRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataLabelRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = currentItem;
            this.pageDataValueRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataValueRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            currentRecordRowCount++;

            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            // Keywords
            String currentKeyword = "";
            for (int loop = 0; loop < this.checkedListBoxSewingPatternKeywords.CheckedItems.Count; loop++)
            {
                currentKeyword = currentKeyword + this.checkedListBoxSewingPatternKeywords.CheckedItems[loop].ToString() + Environment.NewLine;
            }
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = this.linkLabelSewingPatternKeywords.Text + "  ";
            this.pageDataLabelRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataLabelRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = currentKeyword;
            this.pageDataValueRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataValueRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            currentRecordRowCount++;

            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            // Rating
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = this.labelSewingPatternRating.Text + "  ";
            this.pageDataLabelRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataLabelRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            string currentRating = "";
            // Stays empty unless a rating is selected and its row names an image file.
            string encodedImageFileName = "";
            if (this.comboBoxSewingPatternRating != null)
            {
                if (this.comboBoxSewingPatternRating.SelectedItem != null)
                {
                    currentRating = this.comboBoxSewingPatternRating.SelectedItem.ToString();
                    string currentImageFileName = "";
                    QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings ratings = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings();
                    // The rating row is found by the selected rating's name. When no row comes
                    // back, only the rating text is printed.
                    DataRow currentRatingsRow = ratings.Find(currentRating);
                    if (currentRatingsRow != null)
                    {
                        currentImageFileName = currentRatingsRow[ratings.FIELD_RATINGIMAGEFILENAME].ToString();
                        string programDirectory = "";

                        // With no module or no system config, the directory stays empty and the
                        // image file name is used alone as the path.
                        if (this.currentModule != null)
                        {
                            if (this.currentModule.systemConfig_System != null)
                            {
                                programDirectory = this.currentModule.systemConfig_System.Directory_Program;
                            }
                        }

                        // The rating image path is the program directory joined with the rating's
                        // image file name, and it is encoded as a resource. The value is then sent
                        // as "encoded;rating", so the print view is expected to split on the first
                        // ';'. When no image row is found, or the rating has no image, only the
                        // rating text is sent.
                        if (currentImageFileName != "")
                        {
                            // The path is joined by plain string concatenation, so the directory
                            // value must end in a path separator for the two to form one path.
                            encodedImageFileName = commonFormFunctions.EncodeResource(programDirectory + currentImageFileName, "System.Image");
                        }
                    }
                    ratings = null;
                }
            }

            if (encodedImageFileName == "")
            {
                this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = currentRating;
            }
            else
            {
                this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = encodedImageFileName + ";" + currentRating;
            }

            this.pageDataValueRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataValueRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            currentRecordRowCount++;

            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            // Description
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = this.labelDescription.Text + "  ";
            this.pageDataLabelRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataLabelRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = this.textBoxDescription.Text;
            this.pageDataValueRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataValueRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            currentRecordRowCount++;

            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            // Last Updated
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = this.labelLastUpdated.Text + "  ";
            this.pageDataLabelRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataLabelRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = this.textBoxLastUpdated.Text;
            this.pageDataValueRows[currentRecordRowCount, sizeMultiplierIndex] = mediumLargeFontSize;
            this.pageDataValueRows[currentRecordRowCount, styleMultiplierIndex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            currentRecordRowCount++;
            // The three blank rows at the end bring the counter to 19, which is within the 23-row
            // arrays.
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            this.pageDataLabelRows[currentRecordRowCount, fontNameIndex] = dataLabel0;
            this.pageDataValueRows[currentRecordRowCount, fontNameIndex] = dataRow0;
            currentRecordRowCount++;
            
            // Only the local helper object is dropped. The filled arrays stay on the form for the
            // print view.
            commonFormFunctions = null;
        }

        /// <summary>
        /// Runs once for each page being printed, and rebuilds the header and data arrays from the
        /// controls each time.
        /// </summary>
        public override void Print(Object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings)
        {
            this.setHeaderInfo();
            this.setPageDataInfo();

            // The print view is created only on a job's first page, with the arrays built by that
            // call, and the later pages of the job reuse it.
            if (addEditFormPrintView == null)
            {
                addEditFormPrintView = new AddEditFormPrintView(this, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, this.pageHeaderRows, this.pageDataLabelRows, this.pageDataValueRows, this.currentModule);
            }
            // The print view draws the page and sets HasMorePages on the event arguments.
            addEditFormPrintView.Print(sender, e);

            // After the last page the view is dropped, so the next print job creates a new one
            // from fresh arrays.
            if (!e.HasMorePages)
            {
                addEditFormPrintView = null;
            }
        }
    }
}
