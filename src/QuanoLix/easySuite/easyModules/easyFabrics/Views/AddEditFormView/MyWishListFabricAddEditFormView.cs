/*
 * Shows one wish-list fabric entry for adding or editing: a fabric picked by name, an amount,
 * measurement, pre-cut and rating picks, category and keyword check lists, a description and a
 * read-only last-updated stamp. The constructors build the controls and a controller. On load the
 * controller fetches the record and fills the pick lists, and if the controller then holds a
 * current row the form switches to Edit and copies that row into the controls through SetData.
 * Save reads the selections back and has the controller store them. It then recovers the record's
 * ID and refreshes the module's available panel and open charts. Printing turns the control values
 * into header and data row arrays and passes them to a print view that is kept from page to page
 * until the last one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView
{
    public class MyWishListFabricAddEditFormView : IAddEditFormView
    {
        /// <summary>
        /// Passed to errorLogger as the module name when the load handler catches an exception.
        /// </summary>
        private const string MODULENAME = "MyWishListFabricAddEditFormView.cs";

        /* Data Structures for Category Items, Keyword Items */
        public DataTable moduleItemCategoryItemsDataTable;
        /// <summary>
        /// Filled by SetKeywordsData with the keyword link rows for this module and record; unlike
        /// the category table, each row found checks its keyword and none unchecks one.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable;

        /// <summary>
        /// Created on the first page of a print job and reused for the pages after it; Print drops
        /// it once a page reports no more pages, so the next job starts with a new one.
        /// </summary>
        public AddEditFormPrintView addEditFormPrintView;

        public string delimStr = ",";

        /********************************* Constuctors ******************************************************************/
        public MyWishListFabricAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule) 
        {
            // The controls are built first, so the load, resize and data methods can use them.
            InitializeComponent();

            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // With a null module, currentModuleID keeps its earlier value. SetCategoryItemsData
            // and SetKeywordsData use it to query link rows.
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }

            // creates new addEditFormController to perform all data processing routines 
            this.addEditFormController = new MyWishListFabricAddEditFormController(currentid, mdiparent, currentmodule);
        }

        /// <summary>
        /// Takes the row that was dropped on the form or picked. Note that the load handler chooses
        /// Add or Edit from the controller's currentDataRow, not from the field set here.
        /// </summary>
        public MyWishListFabricAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
        {
            InitializeComponent();

            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
            // Kept on the view only; the controller below is built without this row.
            currentDataRow = currentdatarow;

            // creates new addEditFormController to perform all data processing routines 
            this.addEditFormController = new MyWishListFabricAddEditFormController(currentid, mdiparent, currentmodule);
        }

        /************************************************************************************************************/
        /********************************* Start of Auto Generated Code *********************************************/
        /************************************************************************************************************/
        public override void InitializeComponent()
        {
            this.labelFabricRequired = new System.Windows.Forms.Label();
            this.labelFabric = new System.Windows.Forms.Label();
            this.comboBoxFabric = new System.Windows.Forms.ComboBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.numericUpDownAmount = new System.Windows.Forms.NumericUpDown();
            this.labelMeasurement = new System.Windows.Forms.Label();
            this.comboBoxMeasurement = new System.Windows.Forms.ComboBox();
            this.labelPreCut = new System.Windows.Forms.Label();
            this.comboBoxPreCut = new System.Windows.Forms.ComboBox();
            this.labelFabricRating = new System.Windows.Forms.Label();
            this.comboBoxFabricRating = new ComboBoxExView();
            this.labelFabricCategoryItemsRequired = new System.Windows.Forms.Label();
            this.linkLabelFabricCategoryItems = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxFabricCategoryItems = new System.Windows.Forms.CheckedListBox();
            this.linkLabelFabricKeywords = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxFabricKeywords = new System.Windows.Forms.CheckedListBox();
            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();

            this.SuspendLayout();

            // 
            // labelFabricRequired
            // 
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
            this.comboBoxFabric.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFabric.ItemHeight = 13;
            this.comboBoxFabric.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabric.Name = "comboBoxFabric";
            this.comboBoxFabric.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabric.TabIndex = 7;
            this.comboBoxFabric.Text = "";
            this.comboBoxFabric.Visible = true;
            this.comboBoxFabric.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabric_SelectedIndexChanged);
            this.comboBoxFabric.AutoSize = true;

            // 
            // labelAmount
            // 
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
            this.numericUpDownAmount.Location = new System.Drawing.Point(88, 36);
            this.numericUpDownAmount.Name = "numericUpDownAmount";
            this.numericUpDownAmount.Size = new System.Drawing.Size(240, 20);
            this.numericUpDownAmount.TabIndex = 3;
            this.numericUpDownAmount.Text = "";
            this.numericUpDownAmount.Visible = true;
            this.numericUpDownAmount.ValueChanged += new System.EventHandler(this.numericUpDownAmount_ValueChanged);
            this.numericUpDownAmount.AutoSize = true;

            // 
            // labelMeasurement
            // 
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
            this.comboBoxMeasurement.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMeasurement.ItemHeight = 13;
            this.comboBoxMeasurement.Location = new System.Drawing.Point(88, 276);
            this.comboBoxMeasurement.Name = "comboBoxMeasurement";
            this.comboBoxMeasurement.Size = new System.Drawing.Size(240, 21);
            this.comboBoxMeasurement.TabIndex = 7;
            this.comboBoxMeasurement.Text = "";
            this.comboBoxMeasurement.Visible = true;
            this.comboBoxMeasurement.SelectedIndexChanged += new System.EventHandler(this.comboBoxMeasurement_SelectedIndexChanged);
            this.comboBoxMeasurement.AutoSize = true;

            // 
            // labelPreCut
            // 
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
            this.comboBoxPreCut.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPreCut.ItemHeight = 13;
            this.comboBoxPreCut.Location = new System.Drawing.Point(88, 276);
            this.comboBoxPreCut.Name = "comboBoxPreCut";
            this.comboBoxPreCut.Size = new System.Drawing.Size(240, 21);
            this.comboBoxPreCut.TabIndex = 7;
            this.comboBoxPreCut.Text = "";
            this.comboBoxPreCut.Visible = true;
            this.comboBoxPreCut.SelectedIndexChanged += new System.EventHandler(this.comboBoxPreCut_SelectedIndexChanged);
            this.comboBoxPreCut.AutoSize = true;
            // 
            // labelFabricCategoryItemsRequired
            // 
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
            this.linkLabelFabricCategoryItems.Location = new System.Drawing.Point(8, 64);
            this.linkLabelFabricCategoryItems.Name = "linkLabelFabricCategoryItems";
            this.linkLabelFabricCategoryItems.Size = new System.Drawing.Size(80, 17);
            this.linkLabelFabricCategoryItems.TabIndex = 8;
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
            this.checkedListBoxFabricCategoryItems.TabIndex = 9;
            this.checkedListBoxFabricCategoryItems.Text = "";
            this.checkedListBoxFabricCategoryItems.Visible = true;
            this.checkedListBoxFabricCategoryItems.CheckOnClick = true;
            this.checkedListBoxFabricCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxFabricCategoryItems_MouseUp);
            this.checkedListBoxFabricCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFabricCategoryItems_ItemCheck);
            this.checkedListBoxFabricCategoryItems.AutoSize = true;

            // 
            // linkLabelFabricKeywords
            // 
            this.linkLabelFabricKeywords.Location = new System.Drawing.Point(8, 64);
            this.linkLabelFabricKeywords.Name = "linkLabelFabricKeywords";
            this.linkLabelFabricKeywords.Size = new System.Drawing.Size(80, 17);
            this.linkLabelFabricKeywords.TabIndex = 10;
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
            this.checkedListBoxFabricKeywords.TabIndex = 11;
            this.checkedListBoxFabricKeywords.Text = "";
            this.checkedListBoxFabricKeywords.Visible = true;
            this.checkedListBoxFabricKeywords.CheckOnClick = true;
            this.checkedListBoxFabricKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxFabricKeywords_MouseUp);
            this.checkedListBoxFabricKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFabricKeywords_ItemCheck);
            this.checkedListBoxFabricKeywords.AutoSize = true;

            // 
            // labelFabricRating
            // 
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
            this.comboBoxFabricRating.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFabricRating.ItemHeight = 13;
            this.comboBoxFabricRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxFabricRating.Name = "comboBoxFabricRating";
            this.comboBoxFabricRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFabricRating.TabIndex = 13;
            this.comboBoxFabricRating.Text = "";
            this.comboBoxFabricRating.Visible = true;
            this.comboBoxFabricRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxFabricRating_SelectedIndexChanged);
            this.comboBoxFabricRating.AutoSize = true;

            // 
            // labelDescription
            // 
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
            this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
            this.textBoxDescription.TabIndex = 15;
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
            this.labelLastUpdated.TabIndex = 16;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            this.labelLastUpdated.AutoSize = true;
            // 
            // textBoxLastUpdated
            // 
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
            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 18;
            this.labelImageFileName.Visible = false;
            // 
            // labelEmbeddedImage
            // 
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 19;
            this.labelEmbeddedImage.Visible = false;

            // 
            // labelRequiredText
            // 
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 20;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;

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
            this.Name = "MyWishListFabricAddEditFormView";


            this.Text = "Add/Edit Fabric";
            this.ResumeLayout(false);
        }

        /************************************************************************************************************/
        /********************************* End of Auto Generated Code ***********************************************/
        /************************************************************************************************************/

        public override void AddEditFormView_Load(object sender, EventArgs e)
        {
            // Any exception from loading, filling or laying out is logged below and not rethrown,
            // so the form can open with only part of its data loaded.
            try
            {
                bool blnDataSet = false;

                // Without a controller, no data is fetched and no list is filled, but the title,
                // layout, focus and dirty-flag steps below still run.
                if (addEditFormController != null)
                {
                    // call the data access class (Controller) to retrieve the data
                    blnDataSet = addEditFormController.LoadFabricData(currentID);
                         
                    // Load Comboboxes: the fabrics not deleted, by name, to pick the entry's one from
                    Fabrics fabrics = new Fabrics();
                    // Convert in the row filter turns the stored deleted flag into a Boolean
                    // before it is compared, so the filter works whatever type the column stores.
                    // CurrentRows keeps rows in their current state, including added and changed
                    // ones.
                    addEditFormController.LoadComboBox(comboBoxFabric, new DataView(fabrics.Load(), "Convert(" + fabrics.FIELD_FABRICISDELETED + ", 'System.Boolean') = false", fabrics.FIELD_FABRICNAME, DataViewRowState.CurrentRows), fabrics.FIELD_FABRICNAME);
                    // These three loaders read the controller's currentDataRow to preselect the
                    // stored value, so they must run after LoadFabricData. On Add there is no row
                    // and nothing is preselected.
                    LoadMeasurementComboBox();
                    LoadFabricPreCutComboBox();
                    LoadFabricRatingComboBox();           
      
                    // Load Checklistbox          
                    addEditFormController.LoadFabricCategoryItemsListBox(checkedListBoxFabricCategoryItems);

                    // Load Checklistbox          
                    addEditFormController.LoadFabricKeywordsListBox(checkedListBoxFabricKeywords);



                    // Check to see if the datarow was dropped on the form or want to set it to a current row 
                    if (addEditFormController.currentDataRow == null)
                    {
                        // Setup the design to be an Add
                        this.currentMode = Mode.Add;
                        this.Text = "Add";
                    }
                    else
                    {
                        // Setup the design to be an Edit
                        this.currentMode = Mode.Edit;
                        this.Text = "Edit";

                        // SetData runs only after every list is filled, because it selects combo
                        // items by name and checks list entries by matching their text; an
                        // unfilled list would have nothing to match.
                        blnDataSet = SetData();
                    }
                }

                // Set window title
                this.Text = "Add/Edit Fabric";

                // Set the window location
                SetLocation();

                // Set to the first textbox on the page
                this.firstTextBox = textBoxName;

                // The handler is called directly once so the controls are laid out before the form
                // is first shown; the resize code replaces the positions set in
                // InitializeComponent.
                AddEditFormView_Resize(sender, e);

                // Runs after firstTextBox is assigned, so focus goes to the control chosen just
                // above.
                SetFirstFocus();

                // Set the IsDirty property in the EasyAbstractForm to false.  This way we can keep track if the data has been changed
                this.IsDirty = false;

                // After the form has been loaded enable the Toolbar and File menu items if this is not a view
                EnableMenuItems();

                // The controller gets its own chance to enable menu items, but only if it exists.
                if (addEditFormController != null)
                {
                    addEditFormController.EnableMenuItems();
                }
            }
            catch (System.Exception exp)
            {
                // Logs the message and stack trace under this module and method name; the
                // exception is swallowed, so the caller sees a normal load.
                errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", exp.Message, exp.StackTrace, exp);
            }
        }

        #region AddEditFormView_Resize(object sender, EventArgs e)
        /// <summary>
        /// Lays the form out in rows. Name spans the width. Amount sits in the left half with
        /// measurement in the right. Pre-cut follows, then the category and keyword lists side by
        /// side, each 200 high. Rating, description, last updated and the required-field note come
        /// after. Each row's Top comes from the bottom of the control above it plus a margin, so
        /// moving one control shifts every row below it.
        /// </summary>
        public override void AddEditFormView_Resize(object sender, EventArgs e)
        {
            labelFabricRequired.Left = this.margin;
            labelFabricRequired.Top = this.margin;

            // The name label starts just after the red asterisk, with half a margin between them.
            labelFabric.Left = this.labelFabricRequired.Left + this.labelFabricRequired.Width + this.margin / 2;
            labelFabric.Top = this.margin;

            comboBoxFabric.Left = this.labelFabric.Left + this.labelFabric.Width + this.margin;
            comboBoxFabric.Top = this.labelFabric.Top;
            // The combo fills the rest of the width. For example, with a client width of 336, a
            // margin of 8 and a Left of 100, the width is 336 - 16 - 100 = 220.
            comboBoxFabric.Width = this.ClientSize.Width - this.margin * 2 - comboBoxFabric.Left;

            labelAmount.Left = labelFabric.Left;
            labelAmount.Top = labelFabric.Top + this.labelFabric.Height + this.margin;

            numericUpDownAmount.Left = this.labelAmount.Left + this.labelAmount.Width + this.margin;
            numericUpDownAmount.Top = this.labelAmount.Top;
            // The amount box ends a margin short of the middle, which leaves the right half for
            // measurement. With a width of 336, a Left of 100 and a margin of 8, the width is 168
            // - 100 - 8 = 60.
            numericUpDownAmount.Width = this.ClientSize.Width / 2 - numericUpDownAmount.Left - this.margin;

            // The null checks let the layout run even when a measurement or pre-cut control is
            // absent. labelMeasurement's Top is only moved when textBoxUrl exists; otherwise it
            // keeps its earlier Top.
            if (labelMeasurement != null)
            {
                labelMeasurement.Left = this.ClientSize.Width / 2;
                if (textBoxUrl != null)
                {
                    labelMeasurement.Top = textBoxUrl.Top + textBoxUrl.Height + this.margin;
                }
                if (comboBoxMeasurement != null)
                {
                    comboBoxMeasurement.Left = this.labelMeasurement.Left + this.labelMeasurement.Width + this.margin;
                    comboBoxMeasurement.Top = this.labelMeasurement.Top;
                    comboBoxMeasurement.Width = this.ClientSize.Width - this.margin * 2 - comboBoxMeasurement.Left;
                }
            }

           
            
            // Pre-cut starts a new row at the left edge, below the measurement combo when there is
            // one.
            if (labelPreCut != null)
            {
                labelPreCut.Left = this.labelFabric.Left;
                if (comboBoxMeasurement != null)
                {
                    labelPreCut.Top = comboBoxMeasurement.Top + comboBoxMeasurement.Height + this.margin;
                }
                if (comboBoxPreCut != null)
                {
                    comboBoxPreCut.Left = this.labelPreCut.Left + this.labelPreCut.Width + this.margin;
                    comboBoxPreCut.Top = this.labelPreCut.Top;
                    comboBoxPreCut.Width = this.ClientSize.Width - this.margin * 2 - comboBoxPreCut.Left;
                }
            }


           
            // Both lists hang from the bottom of the pre-cut combo. The keyword column starts a
            // widthMargin past the middle of the form.
            linkLabelFabricKeywords.Top = comboBoxPreCut.Top + comboBoxPreCut.Height + this.heightMargin;
            linkLabelFabricKeywords.Left = this.ClientSize.Width / 2 + this.widthMargin;

            // AutoSize, which InitializeComponent set to true, is turned off before the fixed
            // Height of 200 is given.
            checkedListBoxFabricKeywords.AutoSize = false;
            checkedListBoxFabricKeywords.Top = comboBoxPreCut.Top + comboBoxPreCut.Height + this.margin;
            checkedListBoxFabricKeywords.Left = linkLabelFabricKeywords.Left + linkLabelFabricKeywords.Width + this.margin;
            checkedListBoxFabricKeywords.Width = this.ClientSize.Width - checkedListBoxFabricKeywords.Left - this.margin * 2;
            checkedListBoxFabricKeywords.Height = 200;
            // Brought to the front so the list draws over any control it overlaps.
            checkedListBoxFabricKeywords.BringToFront();

            labelFabricCategoryItemsRequired.Top = linkLabelFabricKeywords.Top;
            // The category asterisk sits at widthMargin from the left, on the same line as the
            // link labels.
            labelFabricCategoryItemsRequired.Left = widthMargin;

            linkLabelFabricCategoryItems.Top = linkLabelFabricKeywords.Top;
            linkLabelFabricCategoryItems.Left = labelName.Left;

            checkedListBoxFabricCategoryItems.AutoSize = false;
            checkedListBoxFabricCategoryItems.Top = comboBoxPreCut.Top + comboBoxPreCut.Height + this.margin;
            checkedListBoxFabricCategoryItems.Left = linkLabelFabricCategoryItems.Left + linkLabelFabricCategoryItems.Width + this.margin;
            // The category list fills the gap up to the keyword link. With a keyword link at 176,
            // a margin of 8 and a list Left of 90, the width is 176 - 8 - 90 = 78.
            checkedListBoxFabricCategoryItems.Width = linkLabelFabricKeywords.Left - this.margin - checkedListBoxFabricCategoryItems.Left;
            checkedListBoxFabricCategoryItems.Height = 200;
            checkedListBoxFabricCategoryItems.BringToFront();

            labelFabricRating.Left = labelFabric.Left;
            // Both lists share a top and a height of 200, so placing rating under the keyword list
            // clears the category list as well.
            labelFabricRating.Top = checkedListBoxFabricKeywords.Top + checkedListBoxFabricKeywords.Height + this.margin;
            comboBoxFabricRating.Left = labelFabricRating.Left + labelFabricRating.Width + this.margin;
            comboBoxFabricRating.Top = labelFabricRating.Top;
            // The rating combo ends a margin short of the middle of the form, like the amount box.
            comboBoxFabricRating.Width = this.ClientSize.Width / 2 - this.margin - comboBoxFabricRating.Left;

            labelDescription.Left = labelFabric.Left;
            labelDescription.Top = labelFabricRating.Top + labelFabricRating.Height + this.margin;
            textBoxDescription.Left = labelDescription.Left + labelDescription.Width + this.margin;
            textBoxDescription.Width = this.ClientSize.Width - this.margin * 2 - textBoxDescription.Left;
            // The text box Top comes from the rating combo's bottom, while its label's Top comes
            // from the rating label's bottom, so the two may sit a few pixels apart.
            textBoxDescription.Top = comboBoxFabricRating.Top + comboBoxFabricRating.Height + this.margin;

            // Last updated sits in the right half, below the description.
            labelLastUpdated.Left = this.ClientSize.Width / 2;
            labelLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + this.margin;
            textBoxLastUpdated.Left = labelLastUpdated.Left + labelLastUpdated.Width + this.margin;
            textBoxLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + this.margin;
            textBoxLastUpdated.Width = this.ClientSize.Width - this.margin * 2 - textBoxLastUpdated.Left;

            // Only the Top moves; the note keeps the Left of 2 set in InitializeComponent.
            labelRequiredText.Top = textBoxLastUpdated.Top + textBoxLastUpdated.Height + this.margin;
        }
        #endregion AddEditFormView_Resize(object sender, EventArgs e)

        #region Keyword, CategoryItem and Subject Events
        /********************************* Category Item Events *********************************************************/
        public override void linkLabelFabricCategoryItems_Click(object sender, System.EventArgs e)
        {
            DialogResult result;

            // Clicks on a disabled or hidden link do nothing. The dialog gets the category check
            // list so it can work on its entries directly, and an OK result needs no further step
            // here.
            if (linkLabelFabricCategoryItems.Enabled == true &&
                linkLabelFabricCategoryItems.Visible == true)
            {
                // Open Dialog Box
                result = this.OpenCategoryItemAddEditItemViewForm(checkedListBoxFabricCategoryItems);
                if (result == DialogResult.OK)
                {
                }
            }
        }

        

        /********************************* Keyword Events ***************************************************************/
        public override void linkLabelFabricKeywords_Click(object sender, System.EventArgs e)
        {
            DialogResult result;

            // Same guard as the category link. The keyword dialog gets the keyword check list, and
            // an OK result needs no further step here.
            if (linkLabelFabricKeywords.Enabled == true &&
                linkLabelFabricKeywords.Visible == true)
            {
                // Open Dialog Box
                result = this.OpenKeywordAddEditItemViewForm(checkedListBoxFabricKeywords);
                if (result == DialogResult.OK)
                {
                }
            }
        }

        
        /************************************************************************************************************/
        #endregion Keyword, CategoryItem and Subject Events

        #region SetData
        public override bool SetData()
        {
            // Starts true and is never changed, so callers always get true.
            bool blnDataSet = true;

            
            CommonFormatFunctions cff = new CommonFormatFunctions();
            
            // Used only for its field-name properties, which index the controller's current row.
            SystemUserDAO.MyWishListFabrics myFabrics = new SystemUserDAO.MyWishListFabrics();
            
            string strFabricName = "";
            int intAmount = 0;
            string strMeasurementName = "";
            string strPreCutName = "";
            string strFabricRating = "";
            string strDescription = "";
            string strLastUpdated = "";

            if (addEditFormController != null)
            {

                // With no current row (Add mode), every control keeps the value it had after the
                // lists were loaded.
                if (addEditFormController.currentDataRow != null)
                {
                    // Each stored ID is read through ToString and Convert.ToInt32. An empty value
                    // such as DBNull becomes "", and converting "" throws FormatException.
                    strFabricName = addEditFormController.GetFabricName(Convert.ToInt32(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICFABRICID].ToString()));
                    intAmount = Convert.ToInt32(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICAMOUNT].ToString());
                    // The measurement, pre-cut and rating names all come from GetCategoryItemName,
                    // looked up by the row's stored IDs.
                    strMeasurementName = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString()));
                    strPreCutName = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICPRECUTID].ToString()));
                    strFabricRating = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICRATINGID].ToString()));
                    // The stored description goes through FormatStringForDisplay before it reaches
                    // the text box.
                    strDescription = cff.FormatStringForDisplay(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICDESCRIPTION].ToString());
                    strLastUpdated = addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICLASTUPDATED].ToString();
                                       
                    comboBoxFabric.SelectedItem = strFabricName;
                    // The Maximum is raised to a stored amount above the default 100, so the
                    // value fits the control's range.
                    if (intAmount > numericUpDownAmount.Maximum)
                    {
                        numericUpDownAmount.Maximum = intAmount;
                    }
                    // NumericUpDown throws ArgumentOutOfRangeException for a value outside
                    // Minimum..Maximum. A stored 250 therefore first raises Maximum to 250 and is
                    // then set safely, while an amount below the control's Minimum would still
                    // throw.
                    numericUpDownAmount.Value = (decimal)intAmount;
                    comboBoxMeasurement.SelectedItem = strMeasurementName;
                    comboBoxPreCut.SelectedItem = strPreCutName;
                    comboBoxFabricRating.SelectedItem = strFabricRating;
                    textBoxDescription.Text = strDescription;
                    textBoxLastUpdated.Text = strLastUpdated;

                    this.CurrentParentDisplayName = "";

                    // The checks are set last; each one matches the stored names against list text
                    // loaded earlier.
                    SetCategoryItemsData();
                    SetKeywordsData();
                }
            }


            cff = null;            
            myFabrics = null;
            

            return blnDataSet;
        }

        #endregion SetData

        #region Load Comboboxes

        /// <summary>
        /// Clears the rating combo, then passes it with the stored rating ID to
        /// LoadRatingsComboBox. On Add the ID stays 0.
        /// </summary>
        public override void LoadFabricRatingComboBox()
        {
            int intFabricRatingID = 0;
            SystemUserDAO.MyWishListFabrics myFabrics;

            if (addEditFormController != null)
            {
                addEditFormController.ClearComboBox(comboBoxFabricRating);

                if (addEditFormController.currentDataRow != null)
                {
                    myFabrics = new MyWishListFabrics();
                    intFabricRatingID = Convert.ToInt32(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICRATINGID].ToString());
                    myFabrics = null;
                }

                LoadRatingsComboBox(comboBoxFabricRating, intFabricRatingID);
            }
        }


        /// <summary>
        /// The controller fills the combo and returns it; the returned reference replaces the
        /// field, so later code works on whatever combo comes back.
        /// </summary>
        public override void LoadMeasurementComboBox()
        {
            
             int intMeasurementID = 0;
             string strMeasurementName = "";
             SystemUserDAO.MyWishListFabrics myFabrics;

            if (addEditFormController != null)
            {
                comboBoxMeasurement = addEditFormController.LoadMeasurementsComboBox(comboBoxMeasurement);

                if (addEditFormController.currentDataRow != null)
                {
                    myFabrics = new MyWishListFabrics();
                    intMeasurementID = Convert.ToInt32(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString());

                    // An ID of 0 means no measurement was stored. The name stays empty and
                    // currentMeasurementID is not touched, so SetSelectedItem below leaves the
                    // list unselected.
                    if (intMeasurementID != 0)
                    {
                        strMeasurementName = addEditFormController.GetMeasurementName(intMeasurementID);
                        this.currentMeasurementID = intMeasurementID;
                    }

                    myFabrics = null;
                }

                this.SetSelectedItem(comboBoxMeasurement, strMeasurementName);
            }
            
        }

        /// <summary>
        /// Works like LoadMeasurementComboBox for the pre-cut list, without recording a current ID,
        /// and gets the name through GetCategoryItemName.
        /// </summary>
        public override void LoadFabricPreCutComboBox()
        {
           
            int intPreCutID = 0;
            string strPreCutName = "";
            SystemUserDAO.MyWishListFabrics myFabrics;

            if (addEditFormController != null)
            {
                comboBoxPreCut = addEditFormController.LoadPreCutsComboBox(comboBoxPreCut);

                if (addEditFormController.currentDataRow != null)
                {
                    myFabrics = new MyWishListFabrics();
                    intPreCutID = Convert.ToInt32(addEditFormController.currentDataRow[myFabrics.FIELD_MYWISHLISTFABRICPRECUTID].ToString());
                    // A stored pre-cut ID of 0 leaves the name empty, so no item is preselected.
                    if (intPreCutID != 0)
                    {
                        strPreCutName = addEditFormController.GetCategoryItemName(intPreCutID);
                    }
                    myFabrics = null;
                }

                this.SetSelectedItem(comboBoxPreCut, strPreCutName);
            }
        }

        /// <summary>
        /// Selects the item equal to the given name. A null combo or a null or empty name leaves
        /// the current selection as it is, which is how Add mode and zero IDs end up with no
        /// selection.
        /// </summary>
        public void SetSelectedItem(ComboBox comboBox, string selectedItem)
        {
            if (comboBox != null)
            {
                if (string.IsNullOrEmpty(selectedItem) == false)
                {
                    comboBox.SelectedItem = selectedItem;
                }
            }
        }
        #endregion Load Comboboxes

        #region SetCategoryItemsData and SetKeywordsData
        /// <summary>
        /// Each link row for this module and record gives a category item ID. The ID is looked up
        /// in categoryItemsDataTable to get the name, and the first list entry with that exact text
        /// is checked unless the link row is flagged deleted. For example, a row for "Cotton"
        /// flagged false checks "Cotton", and one flagged true unchecks it. Names not in the list
        /// are skipped, and with duplicate names only the first entry changes.
        /// </summary>
        public override void SetCategoryItemsData()
        {
            CategoryItems categoryItems = new CategoryItems();
            
                        
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
           
            // The query uses currentModuleID and currentID, so both must be set before this runs.
            // A null table skips the whole loop.
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            
            if (moduleItemCategoryItemsDataTable != null)
            {

                foreach (DataRow dr in moduleItemCategoryItemsDataTable.Rows)
                {

                    int intCategoryItemID = Convert.ToInt32(dr[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    DataRow categoryItemDataRow = categoryItems.Find(categoryItemsDataTable, intCategoryItemID);

                    string strCategoryItemName = categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();


                    if (checkedListBoxFabricCategoryItems != null)
                    {
                        for (int i = 0; i < checkedListBoxFabricCategoryItems.Items.Count; i++)
                        {
                            if (checkedListBoxFabricCategoryItems.Items[i].ToString() == strCategoryItemName)
                            {
                                bool blnIsDeleted = Convert.ToBoolean(dr[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());

                                checkedListBoxFabricCategoryItems.SetItemChecked(i, !(blnIsDeleted));
                                // The search stops at the first match, so each link row changes at
                                // most one entry.
                                break;
                            }
                        }

                    }
                }


            }

            // SetItemChecked fires the ItemCheck handlers wired in InitializeComponent. Clearing
            // IsDirty afterwards keeps the loaded checks from counting as a user change.
            this.IsDirty = false;

            categoryItems = null;            
            moduleItemCategoryItems = null;
        }

        /// <summary>
        /// Works like SetCategoryItemsData for keywords, but it ignores any deleted flag. Every
        /// link row that matches a list entry checks it, and no entry is ever unchecked here.
        /// </summary>
        public override void SetKeywordsData()
        {
            Keywords keywords = new Keywords();
                        
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
           
            moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);
            if (moduleItemKeywordsDataTable != null)
            {

                foreach (DataRow dr in moduleItemKeywordsDataTable.Rows)
                {

                    int intKeywordID = Convert.ToInt32(dr[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    DataRow keywordDataRow = keywords.Find(keywordsDataTable, intKeywordID);

                    string strKeywordName = keywordDataRow[keywords.FIELD_KEYWORDNAME].ToString();


                    if (checkedListBoxFabricKeywords != null)
                    {
                        for (int i = 0; i < checkedListBoxFabricKeywords.Items.Count; i++)
                        {
                            if (checkedListBoxFabricKeywords.Items[i].ToString() == strKeywordName)
                            {
                                checkedListBoxFabricKeywords.SetItemChecked(i, true);
                                break;
                            }
                        }

                    }
                }


            }

            // Cleared for the same reason as in SetCategoryItemsData: the checks above fire the
            // ItemCheck handlers.
            this.IsDirty = false;

            keywords = null;           
            moduleItemKeywords = null;
        }

        #endregion SetCategoryItemsData and SetKeywordsData

        /// <summary>
        /// Only the fabric pick is required here. When it is missing, the combo takes focus and one
        /// message box is shown.
        /// </summary>
        public override bool validateForm()
        {
            bool isValid = true;
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            string strMessage = "";

            if (comboBoxFabric.SelectedItem == null)
            {
                isValid = false;

                strMessage = "You must select a Fabric.";  
                comboBoxFabric.Focus();
            }

            if (strMessage != "")
            {
                commonFormFunctions.MsgBox(this, strMessage, "", MessageBoxButtons.OK);
            }


            commonFormFunctions = null;

            return isValid;
        }

        #region Save()
        /// <summary>
        /// Builds the record from the controls and has the controller save it. It then finds the
        /// record's ID, adds it to or updates the module's available panel, and refreshes open
        /// charts. The return value is true only if every one of those steps succeeded.
        /// </summary>
        public override bool Save()
        {
            bool blnSaved = false;

            bool blnIsNewFabric = false;


            // A currentID of 0 marks a new record. This decides further down whether the panel
            // entry is added or updated.
            if (currentID == 0)
            {
                // This is a new Fabric so set the flag so we know to add it to the available panel
                blnIsNewFabric = true;
            }


            int intFabricID = 0;
            if (comboBoxFabric != null &&
                comboBoxFabric.SelectedItem != null)
            {
                // The fabric ID is taken before the save and is used afterwards to find a new
                // record's wish-list row.
                intFabricID = System.Convert.ToInt32(this.addEditFormController.GetFabricID(this.comboBoxFabric.SelectedItem.ToString()));
            }

            string strFabricName = "";
            if (comboBoxFabric.SelectedItem != null)
            {
                strFabricName = this.comboBoxFabric.SelectedItem.ToString();
            }

            // The amount is passed to the controller as the control's decimal Value.
            decimal nudAmount = this.numericUpDownAmount.Value;

            int intMeasurementID = 0;
            string strMeasurementName = "";
            // Each unselected pick list leaves its name empty and its ID at 0.
            if (comboBoxMeasurement.SelectedItem != null)
            {
                strMeasurementName = this.comboBoxMeasurement.SelectedItem.ToString();
                intMeasurementID = this.addEditFormController.GetMeasurementID(strMeasurementName);
            }

            int intPreCutID = 0;
            string strPreCutName = "";
            if (comboBoxPreCut.SelectedItem != null)
            {
                strPreCutName = this.comboBoxPreCut.SelectedItem.ToString();
                intPreCutID = this.addEditFormController.GetPreCutID(strPreCutName);
            }

            int intFabricRatingID = 0;
            string strFabricRating = "";
            if (comboBoxFabricRating.SelectedItem != null)
            {
                strFabricRating = this.comboBoxFabricRating.SelectedItem.ToString();
                intFabricRatingID = this.addEditFormController.GetRatingID(strFabricRating);
            }


            string strDescription = textBoxDescription.Text;

               
            
            if (this.addEditFormController != null)
            {
                // The controller gets the names, description, both check lists and four combos, so
                // the checked categories and keywords are saved from the lists themselves. Without
                // a controller, blnSaved stays false and the failure message is shown.
                blnSaved = this.addEditFormController.Save(strFabricName, nudAmount, strMeasurementName, strPreCutName, strFabricRating, strDescription, checkedListBoxFabricCategoryItems, checkedListBoxFabricKeywords, comboBoxFabric, comboBoxMeasurement, comboBoxPreCut, comboBoxFabricRating );
            }


            if (blnSaved == true)
            {
                MyWishListFabrics myWishListFabrics = new MyWishListFabrics();
                DataRow myWishListFabricsRow = null;

                // An existing record is looked up by its ID, so its last-updated stamp can be
                // refreshed after the save.
                if (currentID != 0)
                {
                    myWishListFabricsRow = myWishListFabrics.Find(currentID);
                }
                else if (intFabricID != 0)
                {
                    // A new record has no ID yet: the newest wish-list row of its fabric is the
                    // one just saved, so it gets its ID here before AddToAvailablePanel.
                    DataRow[] savedRows = myWishListFabrics.Load().Select(myWishListFabrics.FIELD_MYWISHLISTFABRICFABRICID + " = " + intFabricID, myWishListFabrics.FIELD_MYWISHLISTFABRICID + " DESC");
                    // Rows are sorted by wish-list ID, newest first. For example, if fabric 7 has
                    // wish-list rows 3 and 12, row 12 comes first and becomes currentID.
                    if (savedRows.Length > 0)
                    {
                        myWishListFabricsRow = savedRows[0];
                    }
                }

                // If no row is found, currentID and the last-updated text keep their earlier
                // values.
                if (myWishListFabricsRow != null)
                {
                    currentID = Convert.ToInt32(myWishListFabricsRow[myWishListFabrics.FIELD_MYWISHLISTFABRICID].ToString());
                    this.textBoxLastUpdated.Text = myWishListFabricsRow[myWishListFabrics.FIELD_MYWISHLISTFABRICLASTUPDATED].ToString();
                }

                // Parsing the enum member's own name gives back its underlying value, so the
                // result equals (int)ChartTypes.MyWishListFabric.
                int intChartTypeID = (int)System.Enum.Parse(typeof(ChartTypes),
                    ((ChartTypes)ChartTypes.MyWishListFabric).ToString());

                if (blnIsNewFabric == true)
                {
                    // blnSaved is replaced by the panel result, so a failure here makes Save
                    // return false even though the record was stored.
                    blnSaved = this.currentModule.AddToAvailablePanel(intChartTypeID, currentID);
                }
                else
                {
                    blnSaved = this.currentModule.UpdateAvailablePanel(intChartTypeID, currentID);
                }

                if (blnSaved == true)
                {
                    // Open charts are refreshed only when the panel step succeeded.
                    blnSaved = this.currentModule.UpdateOpenCharts();
                }


                myWishListFabrics = null;

            }
            else
            {
                string strMessage = "There was a problem saving the record.";
                string strTitle = "Record Not Saved";
                DisplayMessage(strMessage, strTitle);
                // A failed controller save shows one message and returns false; the panel and
                // charts are not touched.
                blnSaved = false;
            }

            return blnSaved;
        }
        #endregion Save()

        #region ValidateRequiredFields()
        /// <summary>
        /// Checks the fabric pick first. The category check runs only if the fabric is set, and
        /// then only if the category list exists. The first failure shows its message under the
        /// "Missing Required Field" title and moves focus to the control concerned.
        /// </summary>
        public override bool ValidateRequiredFields()
        {
            bool blnValid = false;
            string message = "";

            string strTitle = "Missing Required Field";

            Control controlToFocusOn = null;


            // Check if all required Data Controls have values
            if (comboBoxFabric.SelectedItem == null)
            {
                message = "You must select a fabric.";
                controlToFocusOn = this.comboBoxFabric;
                blnValid = false;
            }
            else
            {
                blnValid = true;
            }


            if (blnValid == true)
            {
                if (checkedListBoxFabricCategoryItems != null)
                {
                    // At least one checked category is required, counted by checked indices.
                    if (checkedListBoxFabricCategoryItems.CheckedIndices.Count == 0)
                    {
                        message = "You must check at least one Category.";
                        controlToFocusOn = this.checkedListBoxFabricCategoryItems;
                        blnValid = false;
                    }
                    else
                    {
                        blnValid = true;
                    }
                }
            }

            if (blnValid == false)
            {
                // Display the message and set the focus.
                DisplayMessage(message, strTitle);
                // Every branch that sets blnValid to false also sets controlToFocusOn, so it is
                // not null here.
                controlToFocusOn.Focus();
            }

            return blnValid;
        }
        #endregion ValidateRequiredFields()

        /************************************************************************************************************/
        #region Print and Print Routines
        /************************************************************************************************************/

        #region setHeaderInfo
        public override void setHeaderInfo()
        {
            
            // Fills pageHeaderRows with 10 rows of four columns: text, font name, font size and
            // font style. Rows, from first to last: a blank row, the fabric name in large bold, a
            // rule, five blanks, a rule, and a blank. The writes end exactly at index 9, so adding
            // a row means raising pageHeaderRowsCount, or the array index throws
            // IndexOutOfRangeException.
            string strEmptyString = "";
            string strUnderscore = "_";

            char charUnderscore = System.Convert.ToChar(strUnderscore);

            // Column indexes into each row: a is the text, b the font name, c the font size as a
            // string, and d the font style name.
            int a = 0;
            int b = 1;
            int c = 2;
            int d = 3;

            string strFontName = "";
            decimal intFontSize = new decimal(0);


            /* Set the default font if the currentModule and systemPreference are not null */
            if (this.currentModule != null)
            {
                // With no module or no system preference, every row gets an empty font name and
                // size "0".
                if (this.currentModule.systemPreference != null)
                {
                    strFontName = this.currentModule.systemPreference.DefaultFontName;
                    intFontSize = Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
                }
            }

            pageHeaderRowsCount = 10;

            pageHeaderRows = new string[pageHeaderRowsCount, 4];


            for (int j = 0; j < pageHeaderRowsCount; j++)
            {
                pageHeaderRows[j, a] = strEmptyString;
                pageHeaderRows[j, b] = strFontName;
                pageHeaderRows[j, c] = Convert.ToString(intFontSize);
                pageHeaderRows[j, d] = Convert.ToString(FontStyle.Regular);
            }

            int i = 0;

            // The large size is the default size times largeMultiplier, stored as text. For
            // example, a size of 10 with a multiplier of 1.5 gives "15.0". The medium-large size
            // is computed the same way but not used in the header.
            string strLargeFontSize = Convert.ToString(intFontSize * (decimal)largeMultiplier);
            string strMediumLargeFontSize = Convert.ToString(intFontSize * (decimal)mediumLargeMultiplier);
            
            pageHeaderRows[i, a] = strEmptyString;
            i++;
            string strTempString = "";
            // An unselected or null fabric combo prints an empty title line.
            if (this.comboBoxFabric != null)
            {
                if (comboBoxFabric.SelectedItem != null)
                {
                    strTempString = comboBoxFabric.SelectedItem.ToString();
                }
            }
            pageHeaderRows[i, a] = strTempString;
            pageHeaderRows[i, c] = strLargeFontSize;
            pageHeaderRows[i, d] = Convert.ToString(FontStyle.Bold);
            i++;
            // Padding the one-character "_" to a width of 150 with underscores gives a
            // 150-character rule.
            pageHeaderRows[i, a] = strUnderscore.PadRight(150, charUnderscore);
            i++;

            pageHeaderRows[i, a] = strEmptyString;
            i++;
            
            pageHeaderRows[i, a] = strEmptyString;
            i++;
            pageHeaderRows[i, a] = strEmptyString;
            i++;
            pageHeaderRows[i, a] = strEmptyString;
            i++;
            pageHeaderRows[i, a] = strEmptyString;
            i++;
            pageHeaderRows[i, a] = strUnderscore.PadRight(150, charUnderscore);
            i++;

            
            pageHeaderRows[i, a] = strEmptyString;
            i++;
        }

        #endregion setHeaderInfo

        #region setPageDataInfo
        /// <summary>
        /// Fills parallel label and value arrays of 21 rows each, with the same four columns as the
        /// header. A blank row separates each field. Fields in order: fabric, amount, measurement,
        /// pre-cut, categories, keywords, rating, description and last updated, followed by three
        /// trailing blank rows. The writes end exactly at index 20, so an added field must raise
        /// pageDataRowsCount.
        /// </summary>
        public override void setPageDataInfo()
        {
            
            string strEmptyString = "";
            string strUnderscore = "_";

            char charUnderscore = System.Convert.ToChar(strUnderscore);

            // Used only to encode the measurement, pre-cut and rating images.
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            int a = 0;
            int b = 1;
            int c = 2;
            int d = 3;

            string strFontName = "";
            decimal intFontSize = new decimal(0);


            /* Set the default font if the currentModule and systemPreference are not null */
            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    strFontName = this.currentModule.systemPreference.DefaultFontName;
                    intFontSize = Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
                }
            }

            pageDataRowsCount = 21;
            pageDataLabelRows = new string[pageDataRowsCount, 4];
            pageDataValueRows = new string[pageDataRowsCount, 4];


            for (int j = 0; j < pageDataRowsCount; j++)
            {
                pageDataLabelRows[j, a] = strEmptyString;
                pageDataLabelRows[j, b] = strFontName;
                pageDataLabelRows[j, c] = Convert.ToString(intFontSize);
                pageDataLabelRows[j, d] = Convert.ToString(FontStyle.Regular);

                pageDataValueRows[j, a] = strEmptyString;
                pageDataValueRows[j, b] = strFontName;
                pageDataValueRows[j, c] = Convert.ToString(intFontSize);
                pageDataValueRows[j, d] = Convert.ToString(FontStyle.Regular);
            }

            int i = 0;

            string strLargeFontSize = Convert.ToString(intFontSize * (decimal)largeMultiplier);
            string strMediumLargeFontSize = Convert.ToString(intFontSize * (decimal)mediumLargeMultiplier);

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;

            // Each field label is the on-screen label text plus two spaces, printed medium-large
            // and bold; its value is medium-large and regular.
            pageDataLabelRows[i, a] = labelFabric.Text + "  ";
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);
            string strTempString = "";
            if (this.comboBoxFabric != null)
            {
                if (comboBoxFabric.SelectedItem != null)
                {
                    strTempString = comboBoxFabric.SelectedItem.ToString();
                }
            }
            pageDataValueRows[i, a] = strTempString;
            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);
            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;

            pageDataLabelRows[i, a] = labelAmount.Text + "  ";
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);
            // The amount prints as the control's decimal Value text.
            pageDataValueRows[i, a] = this.numericUpDownAmount.Value.ToString();
            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);
            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;

            pageDataLabelRows[i, a] = labelMeasurement.Text + "  ";
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);

            // If the selected measurement is found as a category item by name, its image file is
            // encoded and printed before the name with a ";" between them. Otherwise, or if the
            // encoding comes back empty, only the name is printed. No selection prints an empty
            // value.
            string strMeasurement = "";
            string strImageAndMeasurement = "";
            if (this.comboBoxMeasurement != null)
            {
                if (this.comboBoxMeasurement.SelectedItem != null)
                {
                    strMeasurement = this.comboBoxMeasurement.SelectedItem.ToString();

                    string strImagePath = "";

                    CategoryItems categoryItems = new CategoryItems();
                    DataRow categoryItemsRow;
                    categoryItemsRow = categoryItems.Find(strMeasurement);

                    if (categoryItemsRow != null)
                    {
                        strImagePath = categoryItemsRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();

                        string strImageDir = "";
                        if (this.currentModule != null)
                        {
                            if (this.currentModule.systemConfig_System != null)
                            {
                                strImageDir = this.currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        // The path is a plain join of the program directory and the stored file
                        // name with no separator added, so the two must already fit together.
                        strImageAndMeasurement = commonFormFunctions.EncodeResource(strImageDir + strImagePath, "System.Image");

                    }
                    categoryItems = null;
                    
                }
            }

            if (strImageAndMeasurement == "")
            {
                pageDataValueRows[i, a] = strMeasurement;
            }
            else
            {
                pageDataValueRows[i, a] = strImageAndMeasurement + ";" + strMeasurement;
            }

            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);
            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;


            pageDataLabelRows[i, a] = labelPreCut.Text + "  ";
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);

            string strPreCut = "";
            string strImageAndPreCut = "";
            if (this.comboBoxPreCut != null)
            {
                if (this.comboBoxPreCut.SelectedItem != null)
                {
                    // Handled like measurement: a pre-cut found as a category item gets its
                    // encoded image, a ";" and then the name.
                    strPreCut = this.comboBoxPreCut.SelectedItem.ToString();

                    string strImagePath = "";

                    CategoryItems categoryItems = new CategoryItems();
                    DataRow categoryItemsRow;
                    categoryItemsRow = categoryItems.Find(strPreCut);

                    if (categoryItemsRow != null)
                    {
                        strImagePath = categoryItemsRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();

                        string strImageDir = "";
                        if (this.currentModule != null)
                        {
                            if (this.currentModule.systemConfig_System != null)
                            {
                                strImageDir = this.currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        strImageAndPreCut = commonFormFunctions.EncodeResource(strImageDir + strImagePath, "System.Image");

                    }
                    categoryItems = null;

                }
            }

            if (strImageAndPreCut == "")
            {
                pageDataValueRows[i, a] = strPreCut;
            }
            else
            {
                pageDataValueRows[i, a] = strImageAndPreCut + ";" + strPreCut;
            }

            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);
            i++;



            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;
            
            string strCategoryItemNames = "";
            // Each checked category is followed by a line break, so the value ends with a trailing
            // line break and is empty when nothing is checked.
            for(int j = 0; j < this.checkedListBoxFabricCategoryItems.CheckedItems.Count; j++)
            {
                strCategoryItemNames = strCategoryItemNames + this.checkedListBoxFabricCategoryItems.CheckedItems[j].ToString() + System.Environment.NewLine;
            }
            
            pageDataLabelRows[i, a] = this.linkLabelFabricCategoryItems.Text;
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[i, a] = strCategoryItemNames;
            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);
            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;
            
            string strKeywordNames = "";
            // Keywords are joined the same way as categories, one per line, with a trailing line
            // break.
            for (int j = 0; j < this.checkedListBoxFabricKeywords.CheckedItems.Count; j++)
            {
                strKeywordNames = strKeywordNames + this.checkedListBoxFabricKeywords.CheckedItems[j].ToString() + System.Environment.NewLine;
            }

            pageDataLabelRows[i, a] = this.linkLabelFabricKeywords.Text + "  ";
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);
            pageDataValueRows[i, a] = strKeywordNames;
            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);
            i++;
            
            
            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;

            pageDataLabelRows[i, a] = labelFabricRating.Text + "  ";
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);

            string strRating = "";
            string strImageAndRating = "";
            if (this.comboBoxFabricRating != null)
            {
                if (this.comboBoxFabricRating.SelectedItem != null)
                {
                    // The rating is looked up in Ratings rather than category items, and its image
                    // comes from the rating's image file name column, with the same "image;name"
                    // form.
                    strRating = this.comboBoxFabricRating.SelectedItem.ToString();

                    string strImagePath = "";

                    Ratings ratings = new Ratings();
                    DataRow ratingRow;
                    ratingRow = ratings.Find(strRating);

                    if (ratingRow != null)
                    {
                        strImagePath = ratingRow[ratings.FIELD_RATINGIMAGEFILENAME].ToString();

                        string strImageDir = "";
                        if (this.currentModule != null)
                        {
                            if (this.currentModule.systemConfig_System != null)
                            {
                                strImageDir = this.currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        strImageAndRating = commonFormFunctions.EncodeResource(strImageDir + strImagePath, "System.Image");

                    }
                    ratings = null;

                }
            }

            if (strImageAndRating == "")
            {
                pageDataValueRows[i, a] = strRating;
            }
            else
            {
                pageDataValueRows[i, a] = strImageAndRating + ";" + strRating;
            }

            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);

            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;

            pageDataLabelRows[i, a] = labelDescription.Text + "  ";
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);
            // The description prints exactly as typed, line breaks included.
            pageDataValueRows[i, a] = this.textBoxDescription.Text;
            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);
            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;

            pageDataLabelRows[i, a] = labelLastUpdated.Text + "  " ;
            pageDataLabelRows[i, c] = strMediumLargeFontSize;
            pageDataLabelRows[i, d] = Convert.ToString(FontStyle.Bold);
            // Shows the last-updated text as it is in the box, which Save refreshes after a
            // successful store.
            pageDataValueRows[i, a] = this.textBoxLastUpdated.Text;
            pageDataValueRows[i, c] = strMediumLargeFontSize;
            pageDataValueRows[i, d] = Convert.ToString(FontStyle.Regular);
            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;

            pageDataLabelRows[i, a] = strEmptyString;
            pageDataValueRows[i, a] = strEmptyString;
            i++;
            
            commonFormFunctions = null;
            
        }
        #endregion setPageDataInfo
            
       
        #region Print
        /// <summary>
        /// Runs once per printed page. The header and data arrays are rebuilt from the controls on
        /// every call, but the print view is made only on the first page of a job. It is reused
        /// until a page sets HasMorePages to false, and is then dropped so the next job starts
        /// fresh.
        /// </summary>
        public override void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e, PageSetupDialog pageSetupDialog,
                                   PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, System.Drawing.Printing.PrinterSettings printerSettings)
        {
            this.setHeaderInfo();
            this.setPageDataInfo();

            if (addEditFormPrintView == null)
            {
                addEditFormPrintView = new AddEditFormPrintView(this, pageSetupDialog, printPreviewDialog, printDialog,
                                                                printerSettings, pageHeaderRows, pageDataLabelRows,
                                                                pageDataValueRows, currentModule);
            }
            addEditFormPrintView.Print(sender, e);
            if (e.HasMorePages == false)
            {
                addEditFormPrintView = null;
            }
            
        }
        #endregion Print

        
        #endregion Print and Print Routines
        /************************************************************************************************************/


    }
}
