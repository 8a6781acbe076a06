/*
 * Provides the add and edit form for one inventory fabric entry, built from labels, combo boxes, a
 * numeric amount, two checked lists, a description box and a read-only last-updated box. On load
 * it asks the controller for the entry's data. It fills the combo boxes and lists, then picks Add
 * or Edit mode by whether the controller holds a current row, and in Edit mode copies that row
 * into the controls. Save reads the controls and hands names, the amount and the controls
 * themselves to the controller. On success it refreshes the module's available panel and open
 * charts. Printing builds parallel string arrays of header and label/value rows that
 * AddEditFormPrintView renders page by page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView
{
    /// <summary>
    /// Summary description for MyInventoryFabricAddEditFormView.
    /// </summary>
    public class MyInventoryFabricAddEditFormView : IAddEditFormView
    {

        /// <summary>
        /// Passed to the error logger as the source name when the load handler catches an
        /// exception.
        /// </summary>
        private const String MODULENAME = "MyInventoryFabricAddEditFormView.cs";

        /// <summary>
        /// Holds this item's assigned category rows as loaded by SetCategoryItemsData; each call to
        /// that method replaces the table.
        /// </summary>
        public DataTable moduleItemCategoryItemsDataTable;
        /// <summary>
        /// Holds this item's assigned keyword rows as loaded by SetKeywordsData; each call to that
        /// method replaces the table.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable;
        /// <summary>
        /// Created by Print on the first page of a print job and set back to null once no pages
        /// remain, so one instance serves every page of a job.
        /// </summary>
        public AddEditFormPrintView addEditFormPrintView;
        public String delimStr = ",";

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MyInventoryFabricAddEditFormView(Int32 currentid, Form mdiparent, easyModule currentmodule)
        {

            // Required for Windows Form Designer support
            InitializeComponent();

            // The id, parent form and module are stored before the controller is built, and the
            // same three values are then passed to the controller.
            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // When no module is given, currentModuleID keeps its default value, which is later
            // used to load this item's category and keyword assignments.
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            // The load handler does nothing data-related unless this controller exists, so it is
            // created in every constructor.
            addEditFormController = new MyInventoryFabricAddEditFormController(currentid, mdiparent, currentmodule);
        }


        /// <summary>
        /// Alternate Constructor - Accepts a datarow of info.
        /// </summary>
        public MyInventoryFabricAddEditFormView(Int32 currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {

            // Required for Windows Form Designer support
            InitializeComponent();

            // set defaults for this instance

            currentID = currentid;
            // The same field setup as the default constructor, plus the caller's data row.
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // When no module is given, currentModuleID keeps its default value.
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
            // The row is kept on the view; the load handler decides Add or Edit from the
            // controller's currentDataRow, not from this field.
            currentDataRow = currentdatarow;

            // The controller is built from the id, parent and module only; the data row given here
            // is not passed to it.
            addEditFormController = new MyInventoryFabricAddEditFormController(currentid, mdiparent, currentmodule);
        }


        /// <summary>
        /// Set up any controls before the form shows
        /// Name the form.
        /// Load any comboBoxes.
        /// Set the form by mode.
        /// </summary>
        public override void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyInventoryFabricAddEditFormView));

            this.SuspendLayout();

            // 
            // labelFabricRequired
            // 
            this.labelFabricRequired = new Label();
            this.labelFabricRequired.Location = new System.Drawing.Point(2, 10);
            this.labelFabricRequired.Name = "labelFabricRequired";
            this.labelFabricRequired.Size = new System.Drawing.Size(6, 17);
            this.labelFabricRequired.TabIndex = 0;
            this.labelFabricRequired.Text = "*";
            this.labelFabricRequired.ForeColor = System.Drawing.Color.Red;
            this.labelFabricRequired.Visible = true;
            this.labelFabricRequired.AutoSize = true;

            //
            // labelFabric
            //
            this.labelFabric = new System.Windows.Forms.Label();
            this.labelFabric.Location = new System.Drawing.Point(8, 10);
            this.labelFabric.Name = "labelFabric";
            this.labelFabric.Size = new System.Drawing.Size(80, 17);
            this.labelFabric.TabIndex = 1;
            this.labelFabric.Text = "Name:";
            this.labelFabric.Visible = true;
            this.labelFabric.AutoSize = true;

            // 
            // comboBoxFabric
            // 
            this.comboBoxFabric = new System.Windows.Forms.ComboBox();
            this.comboBoxFabric.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabric.ItemHeight = 13;
            this.comboBoxFabric.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabric.Name = "comboBoxFabric";
            this.comboBoxFabric.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabric.TabIndex = 7;
            this.comboBoxFabric.Text = "";
            this.comboBoxFabric.Visible = true;
            this.comboBoxFabric.SelectedIndexChanged +=
                new System.EventHandler(comboBoxFabric_SelectedIndexChanged);
            this.comboBoxFabric.AutoSize = true;


            //
            // labelAmount
            //
            this.labelAmount = new System.Windows.Forms.Label();
            this.labelAmount.Location = new System.Drawing.Point(8, 10);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(80, 17);
            this.labelAmount.TabIndex = 1;
            this.labelAmount.Text = "Amount:";
            this.labelAmount.Visible = true;
            this.labelAmount.AutoSize = true;

            // 
            // numericUpDownAmount
            //
            this.numericUpDownAmount = new NumericUpDown();
            this.numericUpDownAmount.Location = new System.Drawing.Point(88, 36);
            this.numericUpDownAmount.Name = "numericUpDownAmount";
            this.numericUpDownAmount.Size = new System.Drawing.Size(240, 20);
            this.numericUpDownAmount.TabIndex = 3;
            this.numericUpDownAmount.Text = "";
            this.numericUpDownAmount.Visible = true;
            this.numericUpDownAmount.ValueChanged +=
                new System.EventHandler(this.numericUpDownAmount_ValueChanged);
            this.numericUpDownAmount.AutoSize = true;

            // 
            // labelMeasurement
            // 
            this.labelMeasurement = new System.Windows.Forms.Label();
            this.labelMeasurement.Location = new System.Drawing.Point(8, 10);
            this.labelMeasurement.Name = "labelMeasurement";
            this.labelMeasurement.Size = new System.Drawing.Size(80, 17);
            this.labelMeasurement.TabIndex = 1;
            this.labelMeasurement.Text = "Measurement:";
            this.labelMeasurement.Visible = true;
            this.labelMeasurement.AutoSize = true;

            // 
            // comboBoxMeasurement
            //
            this.comboBoxMeasurement = new System.Windows.Forms.ComboBox();
            this.comboBoxMeasurement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMeasurement.ItemHeight = 13;
            this.comboBoxMeasurement.Location = new System.Drawing.Point(88, 276);
            this.comboBoxMeasurement.Name = "comboBoxMeasurement";
            this.comboBoxMeasurement.Size = new System.Drawing.Size(240, 21);
            this.comboBoxMeasurement.TabIndex = 7;
            this.comboBoxMeasurement.Text = "";
            this.comboBoxMeasurement.Visible = true;
            this.comboBoxMeasurement.SelectedIndexChanged +=
                new System.EventHandler(comboBoxMeasurement_SelectedIndexChanged);
            this.comboBoxMeasurement.AutoSize = true;

            //
            // labelPreCut
            //
            this.labelPreCut = new System.Windows.Forms.Label();
            this.labelPreCut.Location = new System.Drawing.Point(8, 10);
            this.labelPreCut.Name = "labelPreCut";
            this.labelPreCut.Size = new System.Drawing.Size(80, 17);
            this.labelPreCut.TabIndex = 1;
            this.labelPreCut.Text = "Pre-Cut:";
            this.labelPreCut.Visible = true;
            this.labelPreCut.AutoSize = true;

            // 
            // comboBoxPreCut
            // 
            this.comboBoxPreCut = new System.Windows.Forms.ComboBox();
            this.comboBoxPreCut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPreCut.ItemHeight = 13;
            this.comboBoxPreCut.Location = new System.Drawing.Point(88, 276);
            this.comboBoxPreCut.Name = "comboBoxPreCut";
            this.comboBoxPreCut.Size = new System.Drawing.Size(240, 21);
            this.comboBoxPreCut.TabIndex = 7;
            this.comboBoxPreCut.Text = "";
            this.comboBoxPreCut.Visible = true;
            this.comboBoxPreCut.SelectedIndexChanged +=
                new System.EventHandler(comboBoxPreCut_SelectedIndexChanged);
            this.comboBoxPreCut.AutoSize = true;

            // 
            // labelFabricCategoryItemsRequired
            // 
            this.labelFabricCategoryItemsRequired = new Label();
            this.labelFabricCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
            this.labelFabricCategoryItemsRequired.Name = "labelFabricCategoryItemsRequired";
            this.labelFabricCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
            this.labelFabricCategoryItemsRequired.TabIndex = 7;
            this.labelFabricCategoryItemsRequired.Text = "*";
            this.labelFabricCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
            this.labelFabricCategoryItemsRequired.Visible = true;
            this.labelFabricCategoryItemsRequired.AutoSize = true;

            // 
            // linkLabelFabricCategoryItems
            // 
            this.linkLabelFabricCategoryItems = new System.Windows.Forms.LinkLabel();
            this.linkLabelFabricCategoryItems.Location = new System.Drawing.Point(8, 64);
            this.linkLabelFabricCategoryItems.Name = "linkLabelFabricCategoryItems";
            this.linkLabelFabricCategoryItems.Size = new System.Drawing.Size(80, 17);
            this.linkLabelFabricCategoryItems.TabIndex = 8;
            this.linkLabelFabricCategoryItems.Text = "Categories:";
            this.linkLabelFabricCategoryItems.Visible = true;
            this.linkLabelFabricCategoryItems.Click +=
                new System.EventHandler(linkLabelFabricCategoryItems_Click);
            this.linkLabelFabricCategoryItems.AutoSize = true;


            //
            // checkedListBoxFabricCategoryItems
            //
            this.checkedListBoxFabricCategoryItems = new CheckedListBox();
            this.checkedListBoxFabricCategoryItems.Location = new System.Drawing.Point(88, 64);
            this.checkedListBoxFabricCategoryItems.Name = "checkedListBoxFabricCategoryItems";
            this.checkedListBoxFabricCategoryItems.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxFabricCategoryItems.TabIndex = 9;
            this.checkedListBoxFabricCategoryItems.Text = "";
            this.checkedListBoxFabricCategoryItems.Visible = true;
            this.checkedListBoxFabricCategoryItems.CheckOnClick = true;
            this.checkedListBoxFabricCategoryItems.MouseUp +=
                new MouseEventHandler(this.checkedListBoxFabricCategoryItems_MouseUp);
            this.checkedListBoxFabricCategoryItems.ItemCheck +=
                new ItemCheckEventHandler(this.checkedListBoxFabricCategoryItems_ItemCheck);

            this.checkedListBoxFabricCategoryItems.AutoSize = true;

            // 
            // linkLabelFabricKeywords
            // 
            this.linkLabelFabricKeywords = new System.Windows.Forms.LinkLabel();
            this.linkLabelFabricKeywords.Location = new System.Drawing.Point(8, 64);
            this.linkLabelFabricKeywords.Name = "linkLabelFabricKeywords";
            this.linkLabelFabricKeywords.Size = new System.Drawing.Size(80, 17);
            this.linkLabelFabricKeywords.TabIndex = 10;
            this.linkLabelFabricKeywords.Text = "Keywords:";
            this.linkLabelFabricKeywords.Visible = true;
            this.linkLabelFabricKeywords.Click +=
                new System.EventHandler(linkLabelFabricKeywords_Click);
            this.linkLabelFabricKeywords.AutoSize = true;


            //
            // checkedListBoxFabricKeywords
            //
            this.checkedListBoxFabricKeywords = new CheckedListBox();
            this.checkedListBoxFabricKeywords.Location = new System.Drawing.Point(88, 62);
            this.checkedListBoxFabricKeywords.Name = "checkedListBoxFabricKeywords";
            this.checkedListBoxFabricKeywords.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxFabricKeywords.TabIndex = 11;
            this.checkedListBoxFabricKeywords.Text = "";
            this.checkedListBoxFabricKeywords.Visible = true;
            this.checkedListBoxFabricKeywords.CheckOnClick = true;
            this.checkedListBoxFabricKeywords.MouseUp +=
                new MouseEventHandler(this.checkedListBoxFabricKeywords_MouseUp);
            this.checkedListBoxFabricKeywords.ItemCheck +=
                new ItemCheckEventHandler(this.checkedListBoxFabricKeywords_ItemCheck);

            this.checkedListBoxFabricKeywords.AutoSize = true;


            // 
            // labelFabricRating
            // 
            this.labelFabricRating = new System.Windows.Forms.Label();
            this.labelFabricRating.Location = new System.Drawing.Point(8, 278);
            this.labelFabricRating.Name = "labelFabricRating";
            this.labelFabricRating.Size = new System.Drawing.Size(80, 17);
            this.labelFabricRating.TabIndex = 12;
            this.labelFabricRating.Text = "Rating:";
            this.labelFabricRating.Visible = true;
            this.labelFabricRating.AutoSize = true;

            // 
            // comboBoxFabricRating
            // 
            this.comboBoxFabricRating = new ComboBoxExView();
            this.comboBoxFabricRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFabricRating.ItemHeight = 13;
            this.comboBoxFabricRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricRating.Name = "comboBoxFabricRating";
            this.comboBoxFabricRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricRating.TabIndex = 13;
            this.comboBoxFabricRating.Text = "";
            this.comboBoxFabricRating.Visible = true;
            this.comboBoxFabricRating.SelectedIndexChanged +=
                new System.EventHandler(comboBoxFabricRating_SelectedIndexChanged);
            this.comboBoxFabricRating.AutoSize = true;


            //
            // labelDescription
            //
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelDescription.Location = new System.Drawing.Point(8, 311);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
            this.labelDescription.TabIndex = 14;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;
            this.labelDescription.AutoSize = true;


            // 
            // textBoxDescription
            //
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
            this.textBoxDescription.TabIndex = 15;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.Visible = true;
            this.textBoxDescription.TextChanged +=
                new System.EventHandler(this.textBoxDescription_TextChanged);
            this.textBoxDescription.AutoSize = true;


            // 
            // labelLastUpdated
            // 
            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
            this.labelLastUpdated.TabIndex = 16;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            this.labelLastUpdated.AutoSize = true;


            // 
            // textBoxLastUpdated
            //
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 17;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;
            this.textBoxLastUpdated.AutoSize = true;

            // 
            // labelImageFileName
            // 
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 18;
            this.labelImageFileName.Visible = false;

            // 
            // labelEmbeddedImage	
            // 
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 19;
            this.labelEmbeddedImage.Visible = false;


            // 
            // labelRequiredText
            // 
            this.labelRequiredText = new Label();
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 20;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;

            // 
            // AddEditFormView
            // 
            this.ClientSize = new System.Drawing.Size(336, 228);
            this.Controls.Add(this.labelFabricRequired);
            this.Controls.Add(this.labelFabric);
            this.Controls.Add(this.comboBoxFabric);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.numericUpDownAmount);
            this.Controls.Add(this.labelMeasurement);
            this.Controls.Add(this.comboBoxMeasurement);
            this.Controls.Add(this.labelPreCut);
            this.Controls.Add(this.comboBoxPreCut);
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
            this.Name = "MyInventoryFabricAddEditFormView";
            this.Text = "Add/Edit Fabric";
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Default Form Load Event Handler.
        /// </summary>
        public override void AddEditFormView_Load(Object sender, EventArgs e)
        {
            // Everything in the handler runs inside this try, so any exception is logged and
            // swallowed and the form still shows, possibly only partly filled.
            try
            {

                Boolean isSuccess = false;
                // With no controller, all loading and mode selection is skipped, but the title,
                // location, resize, focus, dirty flag and menu steps below still run.
                if (addEditFormController != null)
                {

                    // Load the current Fabric
                    isSuccess = addEditFormController.LoadFabricData(currentID);

                    // Load the comboBoxes: the fabrics not deleted, by name, to pick the entry's one from
                    Fabrics fabrics = new Fabrics();
                    // The row filter converts the deleted column to Boolean before comparing, so
                    // the flag is tested as a Boolean whatever type it is stored as. CurrentRows
                    // excludes rows removed from the DataTable, the view is sorted by fabric name,
                    // and that same column is used as the display text.
                    addEditFormController.LoadComboBox(comboBoxFabric, new DataView(fabrics.Load(), "Convert(" + fabrics.FIELD_FABRICISDELETED + ", 'System.Boolean') = false", fabrics.FIELD_FABRICNAME, DataViewRowState.CurrentRows), fabrics.FIELD_FABRICNAME);
                    // The combo boxes are filled before SetData runs, because SetData selects
                    // items by their display text and a selection can only land on an item already
                    // in the list.
                    LoadMeasurementComboBox();
                    LoadFabricPreCutComboBox();
                    LoadFabricRatingComboBox();

                    // Load the listboxes
                    addEditFormController.LoadFabricCategoryItemsListBox(this.checkedListBoxFabricCategoryItems);
                    // Both checked lists must be filled before SetData, since SetCategoryItemsData
                    // and SetKeywordsData check items by comparing each item's text with the
                    // stored names.
                    addEditFormController.LoadFabricKeywordsListBox(this.checkedListBoxFabricKeywords);

                    // Change the current mode of the form and set the button for the mode.
                    if (addEditFormController.currentDataRow == null)
                    {
                        // No row in the controller means a new entry, so the form starts empty in
                        // Add mode.
                        this.currentMode = IAddEditFormView.Mode.Add;
                        // This caption is replaced a few steps later by the fixed title.
                        this.Text = "Add";
                    }
                    else
                    {
                        // A row in the controller means an existing entry, so Edit mode is set and
                        // the controls are filled from that row.
                        this.currentMode = IAddEditFormView.Mode.Edit;
                        // This caption is also replaced by the fixed title below.
                        this.Text = "Edit";

                        // Populate the fields for the current Fabric.
                        isSuccess = SetData();
                    }

                }

                // The title is set after the mode branch, so it reads the same in Add and Edit
                // mode.
                this.Text = "Add/Edit Fabric";

                // Set the location of the form relative to the parent.
                SetLocation();

                // Allow derived classes to set their own First TextBox object.
                firstTextBox = textBoxName;

                // Resize the form
                AddEditFormView_Resize(sender, e);

                // Populate first control on the form.
                SetFirstFocus();

                // Set IsDirty flag to false (no changes yet).
                IsDirty = false;

                // Finally...enable any menu options
                EnableMenuItems();
                // The view enables its own menu items first, then the controller enables its
                // items.
                if (addEditFormController != null)
                {
                    addEditFormController.EnableMenuItems();
                }
                
            }
            catch (Exception excep)
            {
                // The message and the stack trace are logged under this module and method name;
                // nothing is rethrown, so callers of the handler never see the failure.
                errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", excep.Message, excep.StackTrace, excep);
            }
        }


        /// <summary>
        /// Set up the form resize event handler.
        /// </summary>
        public override void AddEditFormView_Resize(Object sender, EventArgs e)
        {

            // labelFabric
            // Row 1.
            this.labelFabricRequired.Left = margin;
            // Layout runs top to bottom; each row takes its Top from the row above, so moving or
            // resizing one control shifts every row below it.
            this.labelFabricRequired.Top = margin;

            // Text Path
            this.labelFabric.Left = this.labelFabricRequired.Left + labelFabricRequired.Width + (margin / 2);
            // The name label sits half a margin to the right of the red required marker.
            this.labelFabric.Top = margin;

            // Text Path
            this.comboBoxFabric.Left = this.labelFabric.Left + this.labelFabric.Width + margin;
            // The fabric combo box shares the label's Top, so the two line up on the first row.
            this.comboBoxFabric.Top = this.labelFabric.Top;
            // The combo box stretches to two margins short of the right edge; for example, a
            // 336-wide client area, an 8 margin and a Left of 100 give a width of 336 - 16 - 100 =
            // 220.
            this.comboBoxFabric.Width = this.ClientSize.Width - (margin * 2) - this.comboBoxFabric.Left;


            // labelAmount
            this.labelAmount.Left = this.labelFabric.Left;
            // The amount row starts one margin below the fabric row.
            this.labelAmount.Top = this.labelFabric.Top + this.labelFabric.Height + margin;

            //numericUpDownAmount
            this.numericUpDownAmount.Left = this.labelAmount.Left + this.labelAmount.Width + margin;
            this.numericUpDownAmount.Top = this.labelAmount.Top;
            // The amount box is confined to the left half; with a 336 width, a Left of 100 and an
            // 8 margin the width is 168 - 100 - 8 = 60.
            numericUpDownAmount.Width = this.ClientSize.Width / 2 - this.numericUpDownAmount.Left - margin;


            // The measurement label and combo box take the right half of the layout.
            if (this.labelMeasurement != null)
            {
                // The measurement label starts at the horizontal midpoint of the client area.
                this.labelMeasurement.Left = this.ClientSize.Width / 2;

                // The label's Top changes only when textBoxUrl exists; otherwise the label keeps
                // its earlier Top, which starts at 10 from InitializeComponent.
                if (this.textBoxUrl != null)
                {
                    // The measurement label is placed one margin below textBoxUrl.
                    this.labelMeasurement.Top = this.textBoxUrl.Top + this.textBoxUrl.Height + margin;
                }

                // The combo box is positioned only when it exists, which matters because the
                // measurement loader replaces this field with the controller's returned combo box.
                if (this.comboBoxMeasurement != null)
                {
                    // The measurement combo box sits one margin to the right of its label.
                    this.comboBoxMeasurement.Left = this.labelMeasurement.Left + this.labelMeasurement.Width + margin;
                    // The combo box shares the label's Top so the two line up on one row.
                    this.comboBoxMeasurement.Top = this.labelMeasurement.Top;
                    // The combo box stretches to two margins short of the right edge.
                    this.comboBoxMeasurement.Width = this.ClientSize.Width - (margin * 2) - this.comboBoxMeasurement.Left;
                }
            }

            // The pre-cut row returns to the left column, lined up under the name label.
            if (this.labelPreCut != null)
            {
                // The pre-cut label shares the name label's Left edge.
                this.labelPreCut.Left = this.labelFabric.Left;

                // The pre-cut label's Top is updated only when the measurement combo box exists.
                if (this.comboBoxMeasurement != null)
                {
                    // Placing the pre-cut label below the measurement combo box makes the
                    // measurement row the anchor for everything beneath it.
                    this.labelPreCut.Top = this.comboBoxMeasurement.Top + this.comboBoxMeasurement.Height + margin;
                }

                // The pre-cut combo box is positioned only when it exists, since its loader also
                // replaces the field with the controller's return value.
                if (this.comboBoxPreCut != null)
                {
                    // The pre-cut combo box sits one margin to the right of its label.
                    this.comboBoxPreCut.Left = this.labelPreCut.Left + this.labelPreCut.Width + margin;
                    // The combo box shares the label's Top so the two line up on one row.
                    this.comboBoxPreCut.Top = this.labelPreCut.Top;
                    // The pre-cut combo box stretches to two margins short of the right edge.
                    this.comboBoxPreCut.Width = this.ClientSize.Width - (margin * 2) - this.comboBoxPreCut.Left;
                }
            }

            //linkLabelFabricKeywords
            linkLabelFabricKeywords.Top = this.comboBoxPreCut.Top + this.comboBoxPreCut.Height + this.heightMargin;
            // The keywords link starts widthMargin past the midpoint, so the keyword list occupies
            // the right half while the category list takes the left half.
            linkLabelFabricKeywords.Left = this.ClientSize.Width / 2 + this.widthMargin;

            // checkedListBoxFabricKeywords
            this.checkedListBoxFabricKeywords.AutoSize = false;
            // The keyword list's Top uses margin while its link's Top uses heightMargin, so the
            // list and its link line up only when those two values are equal.
            this.checkedListBoxFabricKeywords.Top = this.comboBoxPreCut.Top + this.comboBoxPreCut.Height + margin;
            this.checkedListBoxFabricKeywords.Left = this.linkLabelFabricKeywords.Left + this.linkLabelFabricKeywords.Width + margin;
            // The keyword list fills from its Left to two margins short of the right edge.
            this.checkedListBoxFabricKeywords.Width = this.ClientSize.Width - this.checkedListBoxFabricKeywords.Left - (margin * 2);
            // AutoSize is switched off just before this, so the fixed 200-pixel height is kept
            // instead of being recomputed from the contents.
            this.checkedListBoxFabricKeywords.Height = 200;
            // Brought to the front so that controls created at overlapping default positions in
            // InitializeComponent do not cover the list.
            this.checkedListBoxFabricKeywords.BringToFront();

            // labelFabricCategoryItemsRequired
            labelFabricCategoryItemsRequired.Top = linkLabelFabricKeywords.Top;
            // The red required marker for categories is placed at widthMargin from the left, on
            // the same row as both links.
            labelFabricCategoryItemsRequired.Left = this.widthMargin;

            //linkLabelFabricCategoryItems
            this.linkLabelFabricCategoryItems.Top = this.linkLabelFabricKeywords.Top;
            // The categories link lines up with labelName's Left edge.
            this.linkLabelFabricCategoryItems.Left = this.labelName.Left;

            // checkedListBoxFabricCategoryItems
            this.checkedListBoxFabricCategoryItems.AutoSize = false;
            // The category list shares the keyword list's Top, so the two lists sit side by side.
            this.checkedListBoxFabricCategoryItems.Top = this.comboBoxPreCut.Top + this.comboBoxPreCut.Height + margin;
            this.checkedListBoxFabricCategoryItems.Left = this.linkLabelFabricCategoryItems.Left + this.linkLabelFabricCategoryItems.Width + margin;
            // The category list ends one margin before the keywords link; for example, a link Left
            // of 176, a list Left of 100 and an 8 margin give a width of 176 - 8 - 100 = 68.
            this.checkedListBoxFabricCategoryItems.Width = this.linkLabelFabricKeywords.Left - margin - this.checkedListBoxFabricCategoryItems.Left;
            // The fixed height matches the keyword list's 200, so the rows below can be measured
            // from either list.
            this.checkedListBoxFabricCategoryItems.Height = 200;
            // Brought to the front for the same reason as the keyword list.
            this.checkedListBoxFabricCategoryItems.BringToFront();

            // FabricStars
            this.labelFabricRating.Left = this.labelFabric.Left;
            // The rating row is placed below the keyword list; because both lists share a Top and
            // a height, it is also clear of the category list.
            this.labelFabricRating.Top = this.checkedListBoxFabricKeywords.Top + this.checkedListBoxFabricKeywords.Height + margin;

            //comboBoxFabricRating
            this.comboBoxFabricRating.Left = this.labelFabricRating.Left + this.labelFabricRating.Width + margin;
            // The rating combo box shares its label's Top.
            this.comboBoxFabricRating.Top = this.labelFabricRating.Top;
            // The rating combo box is limited to the left half, ending one margin before the
            // midpoint.
            this.comboBoxFabricRating.Width = this.ClientSize.Width / 2 - margin - this.comboBoxFabricRating.Left;

            // Description
            this.labelDescription.Left = this.labelFabric.Left;
            // The description label is placed below the rating label, while the text box below
            // takes its Top from the rating combo box, so the two can differ slightly.
            this.labelDescription.Top = this.labelFabricRating.Top + this.labelFabricRating.Height + margin;

            // textBoxDescription
            this.textBoxDescription.Left = this.labelDescription.Left + this.labelDescription.Width + margin;
            // The multiline description box stretches to two margins short of the right edge.
            this.textBoxDescription.Width = this.ClientSize.Width - (margin * 2) - this.textBoxDescription.Left;
            // The description box sits one margin below the rating combo box.
            this.textBoxDescription.Top = this.comboBoxFabricRating.Top + this.comboBoxFabricRating.Height + margin;

            // Last Updated 
            this.labelLastUpdated.Left = this.ClientSize.Width / 2;
            // The last-updated label takes the right half, below the description box.
            this.labelLastUpdated.Top = this.textBoxDescription.Top + this.textBoxDescription.Height + margin;

            // The read-only last-updated box sits one margin to the right of its label.
            this.textBoxLastUpdated.Left = this.labelLastUpdated.Left + this.labelLastUpdated.Width + margin;
            // The box takes the same Top as its label, so the two line up.
            this.textBoxLastUpdated.Top = this.textBoxDescription.Top + this.textBoxDescription.Height + margin;
            // The last-updated box stretches to two margins short of the right edge.
            this.textBoxLastUpdated.Width = this.ClientSize.Width - (margin * 2) - this.textBoxLastUpdated.Left;


            // labelRequiredText
            this.labelRequiredText.Top = this.textBoxLastUpdated.Top + this.textBoxLastUpdated.Height + margin;
        }


        // Categories ********************************************
        /// <summary>
        /// Click Event for the Category Link.
        /// </summary>
        public override void linkLabelFabricCategoryItems_Click(Object sender, EventArgs e)
        {

            // The guard makes a Click on a disabled or hidden link do nothing.
            if ((linkLabelFabricCategoryItems.Enabled == true) && (linkLabelFabricCategoryItems.Visible == true))
            {

                // Open up the AddEditItemView.cs form...for the Category Item the user clicked.
                DialogResult result = OpenCategoryItemAddEditItemViewForm(this.checkedListBoxFabricCategoryItems);

            }
        }


        /// <summary>
        /// Click Event for the Keyword Link.
        /// </summary>
        public override void linkLabelFabricKeywords_Click(Object sender, EventArgs e)
        {

            // As with categories, the keyword dialog opens only while the link is both enabled and
            // visible.
            if ((linkLabelFabricKeywords.Enabled == true) && (linkLabelFabricKeywords.Visible == true))
            {
                // Open up the AddEditItemView.cs form...for the Keyword the user clicked.
                DialogResult result = OpenKeywordAddEditItemViewForm(this.checkedListBoxFabricKeywords);
            }
        }


        /// <summary>
        /// Populate the controls on the form with information from the database.
        /// </summary>
        public override Boolean SetData()
        {

            // Starts as true and is never set to false here, so any failure shows up as an
            // exception rather than as a false result.
            Boolean isSuccess = true;

            CommonFormatFunctions cff = new CommonFormatFunctions();
            // The data access object is used here only for its field-name constants when indexing
            // the current row.
            MyInventoryFabrics dao = new MyInventoryFabrics();

            String fabricName = "";
            Int32 fabricAmount = 0;
            String amountMeasurement = "";
            String cutSize = "";
            String fabricRating = "";
            String fabricDescription = "";
            String lastUpdated = "";

            if (addEditFormController != null)
            {
                if (addEditFormController.currentDataRow != null)
                {
                    // Each id is read as text and parsed; text that is not an integer makes
                    // Convert.ToInt32 throw, and the exception reaches the load handler's catch.
                    fabricName = addEditFormController.GetFabricName(
                        Convert.ToInt32(addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICFABRICID].ToString()));

                    // The stored amount is parsed as a whole number before it is put into the
                    // numeric box.
                    fabricAmount = Convert.ToInt32(addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICAMOUNT].ToString());

                    // The measurement, pre-cut and rating names are all resolved through the same
                    // category-item name lookup.
                    amountMeasurement = addEditFormController.GetCategoryItemName(
                        Convert.ToInt32(addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString()));

                    cutSize = addEditFormController.GetCategoryItemName(
                        Convert.ToInt32(addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICPRECUTID].ToString()));

                    fabricRating = addEditFormController.GetCategoryItemName(
                        Convert.ToInt32(addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICRATINGID].ToString()));

                    // The stored description is passed through the display formatter before it is
                    // shown.
                    fabricDescription = cff.FormatStringForDisplay(
                        addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICDESCRIPTION].ToString());

                    // The last-updated value is shown as the row's raw text.
                    lastUpdated = addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICLASTUPDATED].ToString();

                    // SelectedItem is matched against the combo box's items by value, so this
                    // works only if the fabric name is one of the names loaded from the filtered
                    // fabric view.
                    this.comboBoxFabric.SelectedItem = fabricName;

                    // NumericUpDown throws ArgumentOutOfRangeException when Value is set above
                    // Maximum, so the limit is raised first; for example, with the default Maximum
                    // of 100, a stored amount of 150 first raises the limit to 150.
                    if (fabricAmount > numericUpDownAmount.Maximum)
                    {
                        numericUpDownAmount.Maximum = fabricAmount;
                    }
                    numericUpDownAmount.Value = fabricAmount;

                    // These selections repeat what the measurement, pre-cut and rating loaders
                    // already chose, this time using the names from the category-item lookup.
                    this.comboBoxMeasurement.SelectedItem = amountMeasurement;

                    this.comboBoxPreCut.SelectedItem = cutSize;

                    this.comboBoxFabricRating.SelectedItem = fabricRating;

                    this.textBoxDescription.Text = fabricDescription;

                    // Written into the disabled box, so the user can see the value but cannot edit
                    // it.
                    this.textBoxLastUpdated.Text = lastUpdated;


                    CurrentParentDisplayName = "";

                    // Select the Category Items that were selected during creation.
                    SetCategoryItemsData();

                    // Select the Keywords that were selected during creation.
                    SetKeywordsData();
                }
            }

            cff = null;
            dao = null;

            // Always true when this method returns normally.
            return isSuccess;
        }


        /// <summary>
        /// Load the Fabric Ratings ComboBox
        /// </summary>
        public override void LoadFabricRatingComboBox()
        {

            // Stays 0 in Add mode, which is the id handed to the shared ratings loader for a new
            // entry.
            Int32 fabricRatingID = 0;

            if (addEditFormController != null)
            {

                // The combo box is cleared first so that repeated loads do not stack duplicate
                // ratings.
                addEditFormController.ClearComboBox(this.comboBoxFabricRating);

                fabricRatingID = 0;
                if (addEditFormController.currentDataRow != null)
                {
                    MyInventoryFabrics dao = new MyInventoryFabrics();
                    // In Edit mode the stored rating id is passed on, so that LoadRatingsComboBox
                    // receives the entry's current rating.
                    fabricRatingID = Convert.ToInt32(
                        addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICRATINGID].ToString());
                    dao = null;

                }

                // Called even when there is no data row, which fills the combo box with an id of 0
                // for a new entry.
                LoadRatingsComboBox(this.comboBoxFabricRating, fabricRatingID);
            }
        }


        /// <summary>
        /// Load the Fabric Measurements ComboBox
        /// </summary>
        public override void LoadMeasurementComboBox()
        {

            // Zero and an empty name mean nothing is preselected by this method.
            Int32 measurementID = 0;
            String fabricMeasurement = "";

            if (addEditFormController != null)
            {

                // The field is replaced by the controller's return value, so later code works on
                // whatever combo box the controller hands back.
                this.comboBoxMeasurement = addEditFormController.LoadMeasurementsComboBox(this.comboBoxMeasurement);

                measurementID = 0;
                fabricMeasurement = "";
                if (addEditFormController.currentDataRow != null)
                {
                    MyInventoryFabrics dao = new MyInventoryFabrics();
                    measurementID = Convert.ToInt32(
                        addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString());
                    // An id of 0 is skipped, so no name lookup is made and nothing is preselected.
                    if (measurementID != 0)
                    {
                        // Here the name comes from the measurement lookup, and
                        // currentMeasurementID records the id for use elsewhere in the class.
                        fabricMeasurement = addEditFormController.GetMeasurementName(measurementID);
                        currentMeasurementID = measurementID;
                    }
                    dao = null;
                }

                // For Add mode or an id of 0 the name is empty, so SetSelectedItem leaves the
                // controller's selection untouched.
                SetSelectedItem(this.comboBoxMeasurement, fabricMeasurement);
            }
        }


        /// <summary>
        /// Load the Fabric PreCut comboBox.  This routine also
        /// gets the Fabric PreCut from the current dataRow...if
        /// this call for Add/Edit is for an Edit.  For Adds, the
        /// comboBox is loaded with the default value, but the
        /// current dataRow is empty.
        /// </summary>
        public override void LoadFabricPreCutComboBox()
        {

            Int32 preCutID = 0;
            String fabricPreCut = "";

            if (addEditFormController != null)
            {

                // As with measurements, the field takes the combo box returned by the controller.
                this.comboBoxPreCut = addEditFormController.LoadPreCutsComboBox(this.comboBoxPreCut);

                preCutID = 0;
                fabricPreCut = "";
                if (addEditFormController.currentDataRow != null)
                {
                    MyInventoryFabrics dao = new MyInventoryFabrics();
                    preCutID = Convert.ToInt32(
                        addEditFormController.currentDataRow[dao.FIELD_MYINVENTORYFABRICPRECUTID].ToString());
                    // An id of 0 leaves the name empty, which keeps whatever default the
                    // controller selected.
                    if (preCutID != 0)
                    {
                        // The pre-cut name is resolved through the category-item name lookup.
                        fabricPreCut = addEditFormController.GetCategoryItemName(preCutID);
                    }
                    dao = null;
                }

                // An empty name causes no change, which keeps the default selection for new
                // entries.
                SetSelectedItem(this.comboBoxPreCut, fabricPreCut);
            }
        }


        /// <summary>
        ///  Set the selected item for the ComboBox
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="selectedItem"></param>
        public void SetSelectedItem(ComboBox comboBox, String selectedItem)
        {

            // A null combo box or a null or empty name changes nothing, so any existing selection
            // is kept.
            if (comboBox != null)
            {
                if (!String.IsNullOrEmpty(selectedItem))
                {
                    // The selection is matched by value against the combo box's items.
                    comboBox.SelectedItem = selectedItem;
                }
            }
        }


        // CategoryItems ********************************************
        /// <summary>
        /// Select the Category Items that were selected during Save/Edit.
        /// </summary>
        public override void SetCategoryItemsData()
        {

            // The category DAO is used to look up each assigned id's name in
            // categoryItemsDataTable.
            CategoryItems categoryItemDAO = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItemDAO = new ModuleItemCategoryItems();

            // Load all the assigned Category Items for this ModuleItem (as a DataTable).
            moduleItemCategoryItemsDataTable = moduleItemCategoryItemDAO.LoadByModuleItem(this.currentModuleID, this.currentID);

            // A null result from the assignment load leaves every category unchecked.
            if (moduleItemCategoryItemsDataTable != null)
            {
                // Each assignment row links this module item to one category item by id.
                foreach (DataRow assignedRow in moduleItemCategoryItemsDataTable.Rows)
                {

                    // Get a categoryItemRow.
                    Int32 categoryItemID = Convert.ToInt32(
                            assignedRow[moduleItemCategoryItemDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    // The id is looked up in categoryItemsDataTable, the category table held by
                    // the view, rather than by a fresh database query.
                    DataRow categoryItemRow = categoryItemDAO.Find(categoryItemsDataTable, categoryItemID);

                    // Get the Category name.
                    String categoryItemName = categoryItemRow[categoryItemDAO.FIELD_CATEGORYITEMNAME].ToString();

                    // Go thru each item in the Current list to find a match.
                    if (checkedListBoxFabricCategoryItems != null)
                    {
                        // Items are matched by display text and the loop stops at the first match,
                        // so when two items share a name only the first one is checked.
                        for (Int32 i = 0; i < checkedListBoxFabricCategoryItems.Items.Count; i++)
                        {
                            if (checkedListBoxFabricCategoryItems.Items[i].ToString() == categoryItemName)
                            {

                                // Each assignment carries its own deleted flag. A row whose flag
                                // reads "True" unchecks the item instead of checking it, so
                                // removed links show as unchecked.
                                Boolean isDeleted = Convert.ToBoolean(
                                    assignedRow[moduleItemCategoryItemDAO.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                                checkedListBoxFabricCategoryItems.SetItemChecked(i, !isDeleted);

                                // Don't keep playing..we found the one to check.
                                break;
                            }
                        }
                    }
                }
            }

            // Dirty is reset after all the items are checked, so the form does not start out
            // marked as changed.
            this.IsDirty = false;

            categoryItemDAO = null;
            moduleItemCategoryItemDAO = null;
        }


        // Keywords ********************************************
        /// <summary>
        /// Select the Keywords that were selected during Save/Edit.
        /// </summary>
        public override void SetKeywordsData()
        {
            // Follows the same steps as SetCategoryItemsData, using keyword tables and the keyword
            // list.
            Keywords keywordDAO = new Keywords();
            ModuleItemKeywords moduleItemKeywordDAO = new ModuleItemKeywords();

            // Load all the assigned Keyword Items for this ModuleItem (as a DataTable).
            moduleItemKeywordsDataTable = moduleItemKeywordDAO.LoadByModuleItem(this.currentModuleID, this.currentID);

            // A null result leaves every keyword unchecked.
            if (moduleItemKeywordsDataTable != null)
            {
                foreach (DataRow assignedRow in moduleItemKeywordsDataTable.Rows)
                {

                    // Get a KeywordItemRow.
                    Int32 keywordID = Convert.ToInt32(
                            assignedRow[moduleItemKeywordDAO.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    // The id is looked up in the view's keywordsDataTable.
                    DataRow keywordRow = keywordDAO.Find(keywordsDataTable, keywordID);

                    // Get the Keyword name.
                    String keywordName = keywordRow[keywordDAO.FIELD_KEYWORDNAME].ToString();

                    if (checkedListBoxFabricKeywords != null)
                    {
                        // Matching is by display text, and only the first item with a given name
                        // is checked.
                        for (Int32 i = 0; i < checkedListBoxFabricKeywords.Items.Count; i++)
                        {
                            // Go thru each item in the Current list to find a match.
                            if (checkedListBoxFabricKeywords.Items[i].ToString() == keywordName)
                            {
                                // Unlike categories, this path does not read the assignment's
                                // deleted flag; every matched keyword is checked.
                                checkedListBoxFabricKeywords.SetItemChecked(i, true);

                                // Don't keep playing..we found the one to check.
                                break;
                            }
                        }
                    }
                }
            }

            // Dirty is reset after loading, so the restored checks do not count as user changes.
            this.IsDirty = false;

            keywordDAO = null;
            moduleItemKeywordDAO = null;
        }


        /// <summary>
        /// Validation code for the current Fabric.
        /// </summary>
        public override Boolean validateForm()
        {

            Boolean isValid = true;
            CommonFormFunctions cff = new CommonFormFunctions();
            String validationMessage = "";

            // The only rule here is that a fabric must be chosen; focus moves to the combo box so
            // the user can pick one.
            if (comboBoxFabric.SelectedItem == null)
            {
                isValid = false;
                validationMessage += "You must select a Fabric.";
                comboBoxFabric.Focus();
            }

            // MessageBox for any validation errors.
            if (validationMessage != "")
            {
                // The message box is shown only when at least one rule failed, with an empty
                // caption.
                cff.MsgBox(this, validationMessage, "", MessageBoxButtons.OK);
            }

            cff = null;

            // Returns false exactly when no fabric is selected.
            return isValid;
        }


        /// <summary>
        /// Default method for handling saves on the AddEditForm.
        /// </summary>
        public override Boolean Save()
        {

            Boolean isSuccess = false;
            
            if (addEditFormController != null)
            {

                Boolean isNew = false;
                // An id of 0 marks an unsaved entry; this decides below whether the module's panel
                // gets a new item or an updated one.
                if (this.currentID == 0)
                {
                    isNew = true;
                }

                Int32 selectedMyFabricID = 0;
                if (comboBoxFabric != null)
                {
                    if (comboBoxFabric.SelectedItem != null)
                    {
                        selectedMyFabricID = Convert.ToInt32(addEditFormController.GetFabricID(
                            comboBoxFabric.SelectedItem.ToString()));
                    }
                }

                // The fabric is passed to the controller by its display name, or an empty string
                // when nothing is selected.
                String selectedMyFabricName = "";
                if (comboBoxFabric != null)
                {
                    if (comboBoxFabric.SelectedItem != null)
                    {
                        selectedMyFabricName = comboBoxFabric.SelectedItem.ToString();
                    }
                }

                // NumericUpDown.Value is a Decimal and is passed on unchanged.
                Decimal amountText = numericUpDownAmount.Value;

                Int32 selectedMeasurementID = 0;
                String selectedMeasurement = "";
                if (comboBoxMeasurement != null)
                {
                    if (comboBoxMeasurement.SelectedItem != null)
                    {
                        // Each combo box contributes its selected text, or an empty string when
                        // nothing is selected.
                        selectedMeasurement = comboBoxMeasurement.SelectedItem.ToString();
                        selectedMeasurementID = addEditFormController.GetMeasurementID(selectedMeasurement);
                    }
                }

                Int32 selectedPreCutID = 0;
                String selectedPreCut = "";
                if (comboBoxPreCut != null)
                {
                    if (comboBoxPreCut.SelectedItem != null)
                    {
                        selectedPreCut = comboBoxPreCut.SelectedItem.ToString();
                        selectedPreCutID = addEditFormController.GetPreCutID(selectedPreCut);
                    }
                }

                Int32 selectedFabricRatingID = 0;
                String selectedFabricRating = "";
                if (comboBoxFabricRating != null)
                {
                    if (comboBoxFabricRating.SelectedItem != null)
                    {
                        selectedFabricRating = comboBoxFabricRating.SelectedItem.ToString();
                        selectedFabricRatingID = addEditFormController.GetRatingID(selectedFabricRating);
                    }
                }

                // The description is taken exactly as typed, unlike the formatted text shown on
                // load.
                String textBoxDescriptionText = textBoxDescription.Text;

                //
                // Save the MyInventoryFabric
                //

                if (addEditFormController != null)
                {
                    // The controller receives names rather than ids, plus both checked lists and
                    // all four combo boxes, so it reads the checked state and selections directly
                    // from the controls.
                    isSuccess = addEditFormController.Save(selectedMyFabricName, amountText,
                            selectedMeasurement, selectedPreCut, selectedFabricRating, textBoxDescriptionText,
                            checkedListBoxFabricCategoryItems, checkedListBoxFabricKeywords,
                            comboBoxFabric, comboBoxMeasurement, comboBoxPreCut, comboBoxFabricRating);
                }

                //
                // If the save was successful...add this entity to the parent panel.
                //
                if (isSuccess == true)
                {
                    MyInventoryFabrics dao = new MyInventoryFabrics();
                    // The saved inventory row is looked up by its own id; a new record's id is not
                    // given back by the controller, so currentID stays 0 and no row is found.
                    DataRow myInventoryFabricRow = dao.Find(this.currentID);
                    // When the stored row is found, the id and the last-updated text are refreshed
                    // from it, so the form shows the saved timestamp.
                    if (myInventoryFabricRow != null)
                    {
                        this.currentID = Convert.ToInt32(myInventoryFabricRow[dao.FIELD_MYINVENTORYFABRICID].ToString());
                        this.textBoxLastUpdated.Text = myInventoryFabricRow[dao.FIELD_MYINVENTORYFABRICLASTUPDATED].ToString();
                    }

                    // Parsing a member's own name gives back that same member, so this is the
                    // integer value of ChartTypes.MyInventoryFabric.
                    Int32 chartID = (Int32)Enum.Parse(typeof(ChartTypes), ChartTypes.MyInventoryFabric.ToString());
                    // A new entry is added to the module's available panel, while an existing one
                    // is updated there, both keyed by chart type and currentID.
                    if (isNew == true)
                    {
                        // Add this item to the Available ListView.
                        isSuccess = currentModule.AddToAvailablePanel(chartID, this.currentID);
                    }
                    else
                    {
                        // Update the availableListView.
                        isSuccess = currentModule.UpdateAvailablePanel(chartID, this.currentID);
                    }

                    // The open charts are refreshed only when the panel step succeeded, and each
                    // step's result becomes the method's return value.
                    if (isSuccess == true)
                    {
                        // Update the OpenCharts.
                        isSuccess = currentModule.UpdateOpenCharts();
                    }

                    dao = null;

                }
                else
                {
                    // A failed controller save shows this message, and the method returns false.
                    String saveFailedMessage = "There was a problem saving the record.";
                    String title = "Record Not Saved";
                    DisplayMessage(saveFailedMessage, title);
                    isSuccess = false;
                }
            }

            // Returns false when there is no controller, because nothing is attempted in that
            // case.
            return isSuccess;
        }


        /// <summary>
        /// Validate all required fields on the current form.
        /// If a required test fails, the form will not Save.
        /// </summary>
        public override Boolean ValidateRequiredFields()
        {

            // Starts false, and the first check decides it before anything else reads it.
            Boolean isValid = false;
            String validationMessage = "";
            String title = "Missing Required Field";
            // Remembers which control failed, so that focus can be moved to it after the message
            // is shown.
            Control control = null;

            // Test for Required Name
            if (comboBoxFabric.SelectedItem == null)
            {
                // The fabric check runs first; if it fails, the category check is skipped, so only
                // one message is shown at a time.
                validationMessage = "You must select a fabric.";
                control = comboBoxFabric;
                isValid = false;
            }
            else
            {
                // A selected fabric lets the category check run.
                isValid = true;
            }


            // Test for checked Category Items
            if (isValid == true)
            {
                // When the category list does not exist, this check is skipped and the result
                // stays true from the fabric check.
                if (checkedListBoxFabricCategoryItems != null)
                {

                    // At least one category must be checked.
                    if ((checkedListBoxFabricCategoryItems.CheckedIndices.Count == 0))
                    {
                        // An empty category list fails the check, so focus will move to the list.
                        validationMessage = "You must check at least one Category.";
                        control = checkedListBoxFabricCategoryItems;
                        isValid = false;
                    }
                    else
                    {
                        // One or more checked categories pass the check.
                        isValid = true;
                    }
                }
            }

            // MessageBox and Set the focus on the offending control.
            if (isValid == false)
            {
                // Both paths that set the result to false also set control, so it is never null
                // here.
                DisplayMessage(validationMessage, title);
                control.Focus();
            }

            // True only when a fabric is selected and either at least one category is checked or
            // the category list does not exist.
            return isValid;
        }


        // PrintView ********************************************
        /// <summary>
        /// Populate the pageHeaderRows to be sent to the PrintView routine.
        /// </summary>
        public override void setHeaderInfo()
        {

            String emptyString = "";
            String underscore = "_";
            // The underscore doubles as the padding character for the rule lines below.
            Char delimiter = Convert.ToChar(underscore);

            // These are column indexes into each four-column row: the text, then a column filled
            // with the font family name, then the size, then the style.
            Int32 textElement = 0;
            Int32 fontYPosElement = 1;
            Int32 fontSizeElement = 2;
            Int32 fontStyleElement = 3;

            String defaultFontFamily = "";
            Decimal defaultFontSize = 0;
            Int32 rowIndex;

            // Without a module or system preference, the family stays empty and the size stays 0,
            // so every row carries a size of "0".
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultFontFamily = currentModule.systemPreference.DefaultFontName;
                    defaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Allocate the header rows for this view.
            pageHeaderRowsCount = 10;

            // Allocate the array to contain the header info.
            pageHeaderRows = new String[pageHeaderRowsCount, 4];

            // Initialize the header rows.
            for (rowIndex = 0; rowIndex < pageHeaderRowsCount; rowIndex++)
            {
                // Every row is first filled with defaults, so rows that only get text later still
                // have a font, size and style.
                pageHeaderRows[rowIndex, textElement] = emptyString;
                pageHeaderRows[rowIndex, fontYPosElement] = defaultFontFamily;
                pageHeaderRows[rowIndex, fontSizeElement] = Convert.ToString(defaultFontSize);
                // Styles are stored as enum names such as "Regular" and "Bold".
                pageHeaderRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);
            }

            // From here rows are written in sequence, and rowIndex must end at exactly
            // pageHeaderRowsCount (10); an extra row would overflow the array.
            rowIndex = 0;

            // Font size for the first row.
            String headerFontSize1 = Convert.ToString(defaultFontSize * (Decimal)(Double)largeMultiplier);

            // Font size for the second row.
            String headerFontSize2 = Convert.ToString(defaultFontSize * (Decimal)(Double)mediumLargeMultiplier);

            // First row is empty
            pageHeaderRows[rowIndex, textElement] = emptyString;
            // Row 0 is a blank spacer.
            rowIndex++;

            // Second row is to contain the title.
            String fabricHeaderFabric = "";
            if (comboBoxFabric != null)
            {
                if (comboBoxFabric.SelectedItem != null)
                {
                    // Row 1 holds the title, which is the selected fabric name, or empty when
                    // nothing is selected.
                    fabricHeaderFabric = comboBoxFabric.SelectedItem.ToString();
                }
            }

            pageHeaderRows[rowIndex, textElement] = fabricHeaderFabric;
            // The title uses the large size, the default size times largeMultiplier; if that
            // multiplier were 2, a default of 10 would give "20".
            pageHeaderRows[rowIndex, fontSizeElement] = headerFontSize1;
            // The title is printed in bold.
            pageHeaderRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);
            rowIndex++;

            // Row 2 is a rule line; padding "_" to a total width of 150 gives a string of 150
            // underscores.
            pageHeaderRows[rowIndex, textElement] = (underscore).PadRight(150, delimiter);
            rowIndex++;

            // Rows 3 through 7 are blank spacers between the two rules.
            pageHeaderRows[rowIndex, textElement] = emptyString;
            rowIndex++;

            pageHeaderRows[rowIndex, textElement] = emptyString;
            rowIndex++;

            pageHeaderRows[rowIndex, textElement] = emptyString;
            rowIndex++;

            pageHeaderRows[rowIndex, textElement] = emptyString;
            rowIndex++;

            pageHeaderRows[rowIndex, textElement] = emptyString;
            rowIndex++;

            // Row 8 is the closing rule, the same 150 underscores.
            pageHeaderRows[rowIndex, textElement] = (underscore).PadRight(150, delimiter);
            rowIndex++;

            // Last row is empty
            pageHeaderRows[rowIndex, textElement] = emptyString;
            // Row 9 is blank, which leaves rowIndex at 10, the allocated count.
            rowIndex++;
        }


        /// <summary>
        /// Populate the pageDataRows to be sent to the PrintView routine.
        /// </summary>
        public override void setPageDataInfo()
        {

            String emptyString = "";
            // The form helper is used below to encode image files for the measurement, pre-cut and
            // rating rows.
            CommonFormFunctions cff = new CommonFormFunctions();

            Int32 textElement = 0;
            Int32 fontYPosElement = 1;
            Int32 fontSizeElement = 2;
            Int32 fontStyleElement = 3;

            String defaultFontFamily = "";
            Decimal defaultFontSize = 0;
            Int32 rowIndex;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultFontFamily = currentModule.systemPreference.DefaultFontName;
                    defaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Allocate the page rows for this page.
            pageDataRowsCount = 21;

            // Allocate the array to contain the header info.
            pageDataLabelRows = new String[pageDataRowsCount, 4];
            // The label and value arrays are parallel: the same row index holds a field's caption
            // in one and its value in the other.
            pageDataValueRows = new String[pageDataRowsCount, 4];

            // Initialize the page rows.
            for (rowIndex = 0; rowIndex < pageDataRowsCount; rowIndex++)
            {
                // Both arrays get the default font, size and Regular style, so blank spacer rows
                // need only their text set.
                pageDataLabelRows[rowIndex, textElement] = emptyString;
                pageDataLabelRows[rowIndex, fontYPosElement] = defaultFontFamily;
                pageDataLabelRows[rowIndex, fontSizeElement] = Convert.ToString(defaultFontSize);
                pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

                pageDataValueRows[rowIndex, textElement] = emptyString;
                pageDataValueRows[rowIndex, fontYPosElement] = defaultFontFamily;
                pageDataValueRows[rowIndex, fontSizeElement] = Convert.ToString(defaultFontSize);
                pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);
            }

            // Twenty-one rows are written in sequence: a blank row, then ten pairs of a field row
            // and a blank row. That is nine fields plus the closing blank pair; adding a field
            // means raising pageDataRowsCount by two.
            rowIndex = 0;

            // Font size for the first row.
            String pageDataFontSize1 = Convert.ToString(defaultFontSize * (Decimal)(Double)largeMultiplier);

            // Font size for the second row.
            String pageDataFontSize2 = Convert.ToString(defaultFontSize * (Decimal)(Double)mediumLargeMultiplier);

            // First row is empty
            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            // Row 0 is a blank spacer.
            rowIndex++;


            String labelFabricText = "";
            if (labelFabric != null)
            {
                // The caption is read from the on-screen label, so the printout follows whatever
                // text the label shows.
                labelFabricText = labelFabric.Text;
            }

            String comboBoxFabricText = "";
            if (comboBoxFabric != null)
            {
                if (comboBoxFabric.SelectedItem != null)
                {
                    comboBoxFabricText = comboBoxFabric.SelectedItem.ToString();
                }
            }

            // Two spaces are appended to each caption to separate it from its value.
            pageDataLabelRows[rowIndex, textElement] = labelFabricText + "  ";
            // Field rows use the medium-large size, the default size times mediumLargeMultiplier.
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);

            // The fabric name is printed in regular style, or empty when nothing is selected.
            pageDataValueRows[rowIndex, textElement] = comboBoxFabricText;
            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;
            
            
            // Amount
            pageDataLabelRows[rowIndex, textElement] = labelAmount.Text + "  ";
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);

            // The amount is printed as the Decimal's text, for example "12".
            pageDataValueRows[rowIndex, textElement] = numericUpDownAmount.Value.ToString();
            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;


            // Measurement
            pageDataLabelRows[rowIndex, textElement] = labelMeasurement.Text + "  ";
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);

            // Need to encode a image filename in from of the comboBoxMeasurementText
            String comboBoxMeasurementText = "";
            String encodedMeasurementImageName = "";
            if (comboBoxMeasurement != null)
            {
                if (comboBoxMeasurement.SelectedItem != null)
                {
                    comboBoxMeasurementText = comboBoxMeasurement.SelectedItem.ToString();

                    // Get the mage file name for the comboBoxMeasurementText
                    String imageFileName = "";
                    CategoryItems dao = new CategoryItems();
                    // The selected measurement text is used to look up its category item by name,
                    // in order to find the item's image file.
                    DataRow myFabricRow = dao.Find(comboBoxMeasurementText);
                    if (myFabricRow != null)
                    {
                        // The program directory and the file name are joined with no separator, so
                        // the directory value must already end with one.
                        imageFileName = myFabricRow[dao.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                        String programSubDirectory = "";
                        if (currentModule != null)
                        {
                            if (currentModule.systemConfig_System != null)
                            {
                                programSubDirectory = currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        // The encoded image is placed in front of the text with a semicolon
                        // between them.
                        encodedMeasurementImageName = cff.EncodeResource((programSubDirectory + imageFileName), "System.Image");
                    }
                    dao = null;
                }
            }

            // When no category item matches, or nothing is selected, only the plain text is
            // printed.
            if (encodedMeasurementImageName == "")
            {
                pageDataValueRows[rowIndex, textElement] = comboBoxMeasurementText;
            }
            else
            {
                // The value takes the form "<encoded image>;<measurement text>".
                pageDataValueRows[rowIndex, textElement] = encodedMeasurementImageName + ";" + comboBoxMeasurementText;
            }

            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;


            // PreCut
            pageDataLabelRows[rowIndex, textElement] = labelPreCut.Text + "  ";
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);

            // Need to encode a image filename in from of the comboBoxCategoryText
            String comboBoxPreCutText = "";
            String encodedPreCutImageName = "";
            if (comboBoxPreCut != null)
            {
                if (comboBoxPreCut.SelectedItem != null)
                {
                    comboBoxPreCutText = comboBoxPreCut.SelectedItem.ToString();

                    // Get the mage file name for the comboBoxPreCutText
                    String imageFileName = "";
                    CategoryItems dao = new CategoryItems();
                    // The pre-cut follows the same lookup and encoding steps as the measurement,
                    // also through category items.
                    DataRow myFabricRow = dao.Find(comboBoxPreCutText);
                    if (myFabricRow != null)
                    {
                        imageFileName = myFabricRow[dao.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                        String programSubDirectory = "";
                        if (currentModule != null)
                        {
                            if (currentModule.systemConfig_System != null)
                            {
                                programSubDirectory = currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        // The pre-cut image path is built in the same way, by joining the program
                        // directory and the file name.
                        encodedPreCutImageName = cff.EncodeResource((programSubDirectory + imageFileName), "System.Image");
                    }
                    dao = null;
                }
            }

            if (encodedPreCutImageName == "")
            {
                pageDataValueRows[rowIndex, textElement] = comboBoxPreCutText;
            }
            else
            {
                // The value takes the form "<encoded image>;<pre-cut text>".
                pageDataValueRows[rowIndex, textElement] = encodedPreCutImageName + ";" + comboBoxPreCutText;
            }

            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;



            // Category
            String selectedCategories = "";
            // Each checked category is followed by a newline, so the value ends with a newline,
            // and it is empty when nothing is checked.
            for (Int32 i = 0; i < checkedListBoxFabricCategoryItems.CheckedItems.Count; i++)
            {
                selectedCategories +=
                    checkedListBoxFabricCategoryItems.CheckedItems[i].ToString() + System.Environment.NewLine;
            }

            // This caption is the link's text with no trailing spaces, unlike the other captions.
            pageDataLabelRows[rowIndex, textElement] = linkLabelFabricCategoryItems.Text;
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);

            pageDataValueRows[rowIndex, textElement] = selectedCategories;
            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;

            // Keywords
            String selectedKeyWords = "";
            // Keywords are joined the same way, one per line with a trailing newline.
            for (Int32 i = 0; i < checkedListBoxFabricKeywords.CheckedItems.Count; i++)
            {
                selectedKeyWords +=
                    checkedListBoxFabricKeywords.CheckedItems[i].ToString() + System.Environment.NewLine;
            }

            pageDataLabelRows[rowIndex, textElement] = linkLabelFabricKeywords.Text + "  ";
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);

            pageDataValueRows[rowIndex, textElement] = selectedKeyWords;
            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;


            // Rating
            pageDataLabelRows[rowIndex, textElement] = labelFabricRating.Text + "  ";
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);


            // Need to grab the name and image name from the comboxes.
            String comboxboxRatingText = "";
            String encodedRatingImageName = "";
            if (comboBoxFabricRating != null)
            {
                if (comboBoxFabricRating.SelectedItem != null)
                {
                    comboxboxRatingText = comboBoxFabricRating.SelectedItem.ToString();

                    // Get the mage file name for the comboxboxRatingText
                    String imageFileName = "";
                    Ratings dao = new Ratings();
                    // Ratings are looked up in the rating table rather than among the category
                    // items, and their image file name comes from the rating table's own column.
                    DataRow myFabricRow = dao.Find(comboxboxRatingText);
                    if (myFabricRow != null)
                    {
                        imageFileName = myFabricRow[dao.FIELD_RATINGIMAGEFILENAME].ToString();
                        String programSubDirectory = "";
                        if (currentModule != null)
                        {
                            if (currentModule.systemConfig_System != null)
                            {
                                programSubDirectory = currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        // The rating image path is built in the same way, with no separator added
                        // between the directory and the file name.
                        encodedRatingImageName = cff.EncodeResource((programSubDirectory + imageFileName), "System.Image");
                    }
                    dao = null;
                }
            }

            if (encodedRatingImageName == "")
            {
                pageDataValueRows[rowIndex, textElement] = comboxboxRatingText;
            }
            else
            {
                // The value takes the form "<encoded image>;<rating text>".
                pageDataValueRows[rowIndex, textElement] = encodedRatingImageName + ";" + comboxboxRatingText;
            }
            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;


            // Description
            pageDataLabelRows[rowIndex, textElement] = labelDescription.Text + "  ";
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);

            // The description is printed exactly as it appears in the text box, including any line
            // breaks.
            pageDataValueRows[rowIndex, textElement] = textBoxDescription.Text;
            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;


            // LastUpdated
            pageDataLabelRows[rowIndex, textElement] = labelLastUpdated.Text + "  ";
            pageDataLabelRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataLabelRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Bold);

            // The last-updated text shown on the form, including the value refreshed after a save,
            // is what gets printed.
            pageDataValueRows[rowIndex, textElement] = textBoxLastUpdated.Text;
            pageDataValueRows[rowIndex, fontSizeElement] = pageDataFontSize2;
            pageDataValueRows[rowIndex, fontStyleElement] = Convert.ToString(FontStyle.Regular);

            rowIndex++;

            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;


            // Last row is empty
            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;
            pageDataLabelRows[rowIndex, textElement] = emptyString;
            pageDataValueRows[rowIndex, textElement] = emptyString;
            rowIndex++;

            cff = null;
        }


        /// <summary>
        /// Handles the Printing...by sending the correct information to the PrintView class.
        /// </summary>
        public override void Print(object sender, PrintPageEventArgs e,
            PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
            PrintDialog printDialog, PrinterSettings printerSettings)
        {

            // Populate the header rows.
            setHeaderInfo();

            // Populate the data rows.
            setPageDataInfo();

            // Create an instance of the AddEditFormPrintView class (if it's null).
            if (addEditFormPrintView == null)
            {
                // The print view is built only on the first page, so it keeps the arrays passed
                // here; the arrays rebuilt on later pages are not handed to it.
                addEditFormPrintView = new AddEditFormPrintView(this,
                    pageSetupDialog, printPreviewDialog, printDialog, printerSettings,
                    pageHeaderRows, pageDataLabelRows, pageDataValueRows, currentModule);
            }

            // HasMorePages is read only after this call returns, to decide whether the print job
            // has finished.
            addEditFormPrintView.Print(sender, e);

            // If hasMorePages = false, the printing is done...
            // Clear any reference to the printview object created in this view.
            if (e.HasMorePages == false)
            {
                // Dropping the instance at the end of a job means the next print builds a new one
                // from the form's current data.
                addEditFormPrintView = null;
            }
        }
    }
}
