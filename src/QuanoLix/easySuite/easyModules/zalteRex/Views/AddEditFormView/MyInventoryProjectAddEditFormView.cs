/*
 * Shows a Windows Forms dialog for adding or editing one inventory project: a project picked from
 * a list, an amount, a size, a rating, checked categories and keywords, and a description. The
 * constructors store the id, parent form and module, and create a controller that does the data
 * access. On load the controller loads the data and fills the lists; when it holds a data row,
 * SetData copies that row into the controls and checks the linked categories and keywords. Save
 * reads the controls, passes names and controls to the controller, then reloads the saved row and
 * refreshes the module's panel and charts. Printing fills header and page string tables, which an
 * AddEditFormPrintView then draws page by page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using System.Drawing.Printing;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController;
namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView
{
    /// <summary>
    /// The AddEditForm allows the user to add or edit a MyInventoryProject item.
    /// </summary>
    public class MyInventoryProjectAddEditFormView : IAddEditFormView
    {
        #region Constructor/Destructor

        //global variables:
        private const string MODULENAME = "MyInventoryProjectAddEditFormView.cs";
        /// <summary>
        /// Link rows between this module item and its category items, loaded by
        /// SetCategoryItemsData; each call replaces the table.
        /// </summary>
        public DataTable moduleItemCategoryItemsDataTable;
        /// <summary>
        /// Link rows between this module item and its keywords, loaded by SetKeywordsData; each
        /// call replaces the table.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable;
        /// <summary>
        /// Created by Print when it is null, reused on later pages of the same job, and reset to
        /// null once a page reports no more pages, so the next job builds a new one.
        /// </summary>
        public AddEditFormPrintView addEditFormPrintView;
        public string delimStr = ",";

		/// <summary>
		/// This constructor creates form with "Add" mode.
		/// </summary>
		public MyInventoryProjectAddEditFormView(int currentid, 
                                                    System.Windows.Forms.Form mdiparent,
                                                    easyModule currentmodule)
		{
			// Every control is built and added before the id, parent and module fields are set;
			// those fields are read later by the load, save and print methods.
			InitializeComponent();

            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // With a null module, currentModuleID keeps whatever value it already had, and
            // SetCategoryItemsData and SetKeywordsData load their link rows with that value.
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
            // No data row is given here; the load handler picks Add or Edit mode from whether the
            // controller's currentDataRow is null, not from which constructor ran.
            addEditFormController = new MyInventoryProjectAddEditFormController(currentid, mdiparent, currentmodule);
		}

		/// <summary>
		/// This constructor creates form with "Edit" mode.
		/// </summary>
		public MyInventoryProjectAddEditFormView(int currentid, 
                                                    System.Windows.Forms.Form mdiparent,
                                                    easyModule currentmodule,
                                                    DataRow currentdatarow)
		{
			InitializeComponent();

            currentID = currentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
            // The row is kept on the view, but SetData and the combo box loaders read the
            // controller's currentDataRow, not this field.
            currentDataRow = currentdatarow;
            // The controller gets the same three arguments as in the add constructor; the data row
            // is not passed to it.
            addEditFormController = new MyInventoryProjectAddEditFormController(currentid, mdiparent, currentmodule);
        }
        #endregion        

        #region Private Events

        /// <summary>
        /// This method creates and lays out the controls of the form.
        /// </summary>
        public override void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(MyInventoryProjectAddEditFormView));
            this.SuspendLayout();

            //labelProjectRequired
            this.labelProjectRequired = new System.Windows.Forms.Label();
            this.labelProjectRequired.Location = new System.Drawing.Point(2, 10);
            this.labelProjectRequired.Name = "labelProjectRequired";
            this.labelProjectRequired.Size = new System.Drawing.Size(6, 17);
            this.labelProjectRequired.TabIndex = 0;
            this.labelProjectRequired.Text = "*";
            this.labelProjectRequired.ForeColor = Color.Red;
            this.labelProjectRequired.Visible = true;
            this.labelProjectRequired.AutoSize = true;
            //
            // labelProject
            //
            this.labelProject = new System.Windows.Forms.Label();
            this.labelProject.Location = new System.Drawing.Point(8, 10);
            this.labelProject.Name = "labelProject";
            this.labelProject.Size = new System.Drawing.Size(80, 17);
            this.labelProject.TabIndex = 1;
            this.labelProject.Text = "Name:";
            this.labelProject.Visible = true;
            this.labelProject.AutoSize = true;

            //comboBoxProject
            //
            this.comboBoxProject = new System.Windows.Forms.ComboBox();
            this.comboBoxProject.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProject.ItemHeight = 13;
            this.comboBoxProject.Location = new System.Drawing.Point(88, 276);
            this.comboBoxProject.Name = "comboBoxProject";
            this.comboBoxProject.Size = new System.Drawing.Size(240, 21);
            this.comboBoxProject.TabIndex = 7;
            this.comboBoxProject.Text = "";
            this.comboBoxProject.Visible = true;
            this.comboBoxProject.SelectedIndexChanged += new System.EventHandler(this.comboBoxProject_SelectedIndexChanged);
            this.comboBoxProject.AutoSize = true;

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

            //NumericUpDowns
            //
            this.numericUpDownAmount = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAmount.Location = new System.Drawing.Point(88, 36);
            this.numericUpDownAmount.Name = "numericUpDownAmount";
            this.numericUpDownAmount.Size = new System.Drawing.Size(240, 20);
            this.numericUpDownAmount.TabIndex = 3;
            this.numericUpDownAmount.Text = "";
            this.numericUpDownAmount.Maximum = Int32.MaxValue;
            this.numericUpDownAmount.Visible = true;
            this.numericUpDownAmount.ValueChanged += new System.EventHandler(this.numericUpDownAmount_ValueChanged);
            this.numericUpDownAmount.AutoSize = true;

            // labelProjectSize
            //
            this.labelProjectSize = new System.Windows.Forms.Label();
            this.labelProjectSize.Location = new System.Drawing.Point(8, 10);
            this.labelProjectSize.Name = "labelProjectSize";
            this.labelProjectSize.Size = new System.Drawing.Size(80, 17);
            this.labelProjectSize.TabIndex = 1;
            this.labelProjectSize.Text = "Size:";
            this.labelProjectSize.Visible = true;
            this.labelProjectSize.AutoSize = true;

            //comboBoxProjectSize
            //
            this.comboBoxProjectSize = new System.Windows.Forms.ComboBox();
            this.comboBoxProjectSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProjectSize.ItemHeight = 13;
            this.comboBoxProjectSize.Location = new System.Drawing.Point(88, 276);
            this.comboBoxProjectSize.Name = "comboBoxProjectSize";
            this.comboBoxProjectSize.Size = new System.Drawing.Size(240, 21);
            this.comboBoxProjectSize.TabIndex = 7;
            this.comboBoxProjectSize.Text = "";
            this.comboBoxProjectSize.Visible = true;
            this.comboBoxProjectSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxProjectSize_SelectedIndexChanged);
            this.comboBoxProjectSize.AutoSize = true;

            //labelProjectCategoryItemsRequired
            //
            this.labelProjectCategoryItemsRequired = new System.Windows.Forms.Label();
            this.labelProjectCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
            this.labelProjectCategoryItemsRequired.Name = "labelProjectCategoryItemsRequired";
            this.labelProjectCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
            this.labelProjectCategoryItemsRequired.TabIndex = 7;
            this.labelProjectCategoryItemsRequired.Text = "*";
            this.labelProjectCategoryItemsRequired.ForeColor = Color.Red;
            this.labelProjectCategoryItemsRequired.Visible = true;
            this.labelProjectCategoryItemsRequired.AutoSize = true;
            // 
            // linkLabelProjectCategoryItems
            // 
            this.linkLabelProjectCategoryItems = new System.Windows.Forms.LinkLabel();
            this.linkLabelProjectCategoryItems.Location = new System.Drawing.Point(8, 64);
            this.linkLabelProjectCategoryItems.Name = "linkLabelProjectCategoryItems";
            this.linkLabelProjectCategoryItems.Size = new System.Drawing.Size(80, 17);
            this.linkLabelProjectCategoryItems.TabIndex = 8;
            this.linkLabelProjectCategoryItems.Text = "Categories:";
            this.linkLabelProjectCategoryItems.Visible = true;
            this.linkLabelProjectCategoryItems.Click += new System.EventHandler(this.linkLabelProjectCategoryItems_Click);
            this.linkLabelProjectCategoryItems.AutoSize = true;
            // 
            //
            //checkedListBoxProjectCategoryItems
            //
            this.checkedListBoxProjectCategoryItems = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxProjectCategoryItems.Location = new System.Drawing.Point(88, 64);
            this.checkedListBoxProjectCategoryItems.Name = "checkedListBoxProjectCategoryItems";
            this.checkedListBoxProjectCategoryItems.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxProjectCategoryItems.TabIndex = 9;
            this.checkedListBoxProjectCategoryItems.Text = "";
            this.checkedListBoxProjectCategoryItems.Visible = true;
            this.checkedListBoxProjectCategoryItems.CheckOnClick = true;
            this.checkedListBoxProjectCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxProjectCategoryItems_MouseUp);
            this.checkedListBoxProjectCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxProjectCategoryItems_ItemCheck);
            this.checkedListBoxProjectCategoryItems.AutoSize = true;

            //linkLabelProjectKeywords
            //
            this.linkLabelProjectKeywords = new System.Windows.Forms.LinkLabel();
            this.linkLabelProjectKeywords.Location = new System.Drawing.Point(8, 64);
            this.linkLabelProjectKeywords.Name = "linkLabelProjectKeywords";
            this.linkLabelProjectKeywords.Size = new System.Drawing.Size(80, 17);
            this.linkLabelProjectKeywords.TabIndex = 10;
            this.linkLabelProjectKeywords.Text = "Keywords:";
            this.linkLabelProjectKeywords.Visible = true;
            this.linkLabelProjectKeywords.Click += new System.EventHandler(this.linkLabelProjectKeywords_Click);
            this.linkLabelProjectKeywords.AutoSize = true;

            //checkedListBoxProjectKeywords
            //
            this.checkedListBoxProjectKeywords = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxProjectKeywords.Location = new System.Drawing.Point(88, 62);
            this.checkedListBoxProjectKeywords.Name = "checkedListBoxProjectKeywords";
            this.checkedListBoxProjectKeywords.Size = new System.Drawing.Size(240, 210);
            this.checkedListBoxProjectKeywords.TabIndex = 11;
            this.checkedListBoxProjectKeywords.Text = "";
            this.checkedListBoxProjectKeywords.Visible = true;
            this.checkedListBoxProjectKeywords.CheckOnClick = true;
            this.checkedListBoxProjectKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxProjectKeywords_MouseUp);
            this.checkedListBoxProjectKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxProjectKeywords_ItemCheck);
            this.checkedListBoxProjectKeywords.AutoSize = true;

            // labelProjectRating
            //
            this.labelProjectRating = new System.Windows.Forms.Label();
            this.labelProjectRating.Location = new System.Drawing.Point(8, 278);
            this.labelProjectRating.Name = "labelProjectRating";
            this.labelProjectRating.Size = new System.Drawing.Size(80, 17);
            this.labelProjectRating.TabIndex = 12;
            this.labelProjectRating.Text = "Rating:";
            this.labelProjectRating.Visible = true;
            this.labelProjectRating.AutoSize = true;

            //comboBoxProjectRating
            //
            this.comboBoxProjectRating = new ComboBoxExView();
            this.comboBoxProjectRating.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProjectRating.ItemHeight = 13;
            this.comboBoxProjectRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxProjectRating.Name = "comboBoxProjectRating";
            this.comboBoxProjectRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxProjectRating.TabIndex = 13;
            this.comboBoxProjectRating.Text = "";
            this.comboBoxProjectRating.Visible = true;
            this.comboBoxProjectRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxProjectRating_SelectedIndexChanged);
            this.comboBoxProjectRating.AutoSize = true;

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

            //textBoxDescription
            //
            this.textBoxDescription = new System.Windows.Forms.TextBox();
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

            //labelLastUpdated
            //
            this.labelLastUpdated = new System.Windows.Forms.Label();
            this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
            this.labelLastUpdated.TabIndex = 16;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            this.labelLastUpdated.AutoSize = true;

            //textBoxLastUpdated
            //
            this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
            this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
            this.textBoxLastUpdated.TabIndex = 17;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;
            this.textBoxLastUpdated.AutoSize = true;

            // labelImageFileName
            //
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 18;
            this.labelImageFileName.Visible = false;

            // labelEmbeddedImage
            //
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 19;
            this.labelEmbeddedImage.Visible = false;

            //labelRequiredText
            //
            this.labelRequiredText = new System.Windows.Forms.Label();
            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
            this.labelRequiredText.TabIndex = 20;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;

            // AddEditFormView
            //
            this.ClientSize = new System.Drawing.Size(336, 228);

            //add the controls
            this.Controls.Add(this.labelProjectRequired);
            this.Controls.Add(this.labelProject);
            this.Controls.Add(this.comboBoxProject);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.numericUpDownAmount);
            this.Controls.Add(this.labelProjectSize);
            this.Controls.Add(this.comboBoxProjectSize);
            this.Controls.Add(this.labelProjectRating);
            this.Controls.Add(this.comboBoxProjectRating);
            this.Controls.Add(this.labelProjectCategoryItemsRequired);
            this.Controls.Add(this.linkLabelProjectCategoryItems);
            this.Controls.Add(this.checkedListBoxProjectCategoryItems);
            this.Controls.Add(this.linkLabelProjectKeywords);
            this.Controls.Add(this.checkedListBoxProjectKeywords);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.textBoxLastUpdated);
            this.Controls.Add(this.labelImageFileName);
            this.Controls.Add(this.labelEmbeddedImage);
            this.Controls.Add(this.labelRequiredText);

            this.Name = "MyInventoryProjectAddEditFormView";
            this.Text = "Add/Edit Project";
            this.ResumeLayout(false);

            return;
		}

        /// <summary>
        /// This methods is used to handle the load action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void AddEditFormView_Load(object sender, System.EventArgs e)
        {
			// Any exception while loading is logged through errorLogger and not rethrown, so the
			// form stays open with whatever was filled before the failure.
			try
			{
                bool retval = false;
                //load the data:
                if (addEditFormController != null)
                {
                    // Runs before the loaders below, which read the controller's currentDataRow to
                    // preselect the size and rating and to pick the mode.
                    retval = addEditFormController.LoadProjectData(currentID);
                    //fill the combobox:
                    this.LoadProjectSizeComboBox();
                    // Both combo boxes preselect from the controller's row when one exists; with
                    // no row the size stays unselected and the rating loader gets id 0.
                    this.LoadProjectRatingComboBox();

                    //fill the checkbox lists:
                    addEditFormController.LoadProjectCategoryItemsListBox(this.checkedListBoxProjectCategoryItems);
                    // The lists must be filled before SetData runs, because SetCategoryItemsData
                    // and SetKeywordsData find the items to check by comparing item text with
                    // names.
                    addEditFormController.LoadProjectKeywordsListBox(this.checkedListBoxProjectKeywords);

                    //set other information:
                    if (addEditFormController.currentDataRow == null)
                    {
                        // No row on the controller means a new record; Save also treats currentID
                        // 0 as new.
                        this.currentMode = IAddEditFormView.Mode.Add;
                        this.Text = "Add";
                    }
                    else
                    {
                        // Edit mode: the row's values are copied into the controls and the linked
                        // categories and keywords are checked.
                        this.currentMode = IAddEditFormView.Mode.Edit;
                        this.Text = "Edit";
                        retval = SetData();
                    }
                }
                
                // The title is set again whatever the mode, so the "Add" or "Edit" text set above
                // does not stay after loading.
                this.Text = "Add/Edit Project";
                SetLocation();
                // SetFirstFocus below reads firstTextBox to decide which control gets the first
                // focus.
                this.firstTextBox = this.textBoxName;
                // The layout is worked out once here, after the data is loaded, by calling the
                // resize handler directly with the load event's arguments.
                AddEditFormView_Resize(sender, e);
                SetFirstFocus();
                // Setting the controls from the row above must not count as a user change, so the
                // dirty flag is cleared after all the filling is done.
                this.IsDirty = false;

                EnableMenuItems();

                if (addEditFormController != null)
                {
                    addEditFormController.EnableMenuItems();
                }

			}
			catch(Exception ex)
			{
				this.errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", ex.Message, ex.StackTrace, ex);
			}
        }

        /// <summary>
        /// This method is used to handle resizing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void AddEditFormView_Resize(object sender, System.EventArgs e)
        {
            //resize the form objects based on the ClientSize:
            labelProjectRequired.Left = this.margin;
            // Each control's position comes from one placed before it, so the order of these
            // statements matters; moving one block can shift every block after it.
            labelProjectRequired.Top = this.margin;

            // The red asterisk sits at the margin and the project label follows half a margin
            // after it; with a margin of 8 and an asterisk 6 wide, the label starts at 8 + 6 + 4 =
            // 18.
            labelProject.Left = labelProjectRequired.Left + labelProjectRequired.Width + this.margin/2;
            labelProject.Top = this.margin;

            // Continuing that example with the label 80 wide, the combo box starts at 18 + 80 + 8
            // = 106.
            comboBoxProject.Left = labelProject.Left + labelProject.Width + this.margin;
            comboBoxProject.Top = labelProject.Top;
            // The combo box fills the rest of the row less two margins; with a client width of 336
            // it would be 336 - 16 - 106 = 214 wide.
            comboBoxProject.Width = this.ClientSize.Width - (this.margin * 2) - comboBoxProject.Left;

            labelAmount.Left = labelProject.Left;
            labelAmount.Top = labelProject.Top + labelProject.Height + this.margin;
            numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + this.margin;
            numericUpDownAmount.Top = labelAmount.Top;
            // The amount field ends one margin before the middle of the form; with width 336,
            // margin 8 and Left 106 it is 168 - 106 - 8 = 54 wide.
            numericUpDownAmount.Width = (this.ClientSize.Width/2) - numericUpDownAmount.Left - this.margin;

            if (labelProjectSize != null)
            {
                // The size label and combo take the right half of the amount row, starting exactly
                // at the horizontal middle.
                labelProjectSize.Left = this.ClientSize.Width / 2;
                labelProjectSize.Top = labelAmount.Top;

                if (comboBoxProjectSize != null)
                {
                    comboBoxProjectSize.Left = labelProjectSize.Left + labelProjectSize.Width + this.margin;
                    comboBoxProjectSize.Top = labelProjectSize.Top;
                    // The size combo stretches from just after its label to two margins from the
                    // right edge.
                    comboBoxProjectSize.Width = this.ClientSize.Width - (this.margin * 2) - comboBoxProjectSize.Left;
                }
            }

            // The keywords block starts one spacing below the size combo box, in the right half of
            // the form.
            linkLabelProjectKeywords.Top = comboBoxProjectSize.Top + comboBoxProjectSize.Height + heightMargin;
            linkLabelProjectKeywords.Left = this.ClientSize.Width / 2 + widthMargin;
            // AutoSize is turned off so the fixed height of 200 set below takes effect.
            checkedListBoxProjectKeywords.AutoSize = false;
            checkedListBoxProjectKeywords.Top = comboBoxProjectSize.Top + comboBoxProjectSize.Height + margin;
            checkedListBoxProjectKeywords.Left = linkLabelProjectKeywords.Left + linkLabelProjectKeywords.Width + margin;
            checkedListBoxProjectKeywords.Width = this.ClientSize.Width - checkedListBoxProjectKeywords.Left - (this.margin * 2);
            checkedListBoxProjectKeywords.Height = 200;
            // Both lists are brought to the front so they draw above any control they overlap.
            checkedListBoxProjectKeywords.BringToFront();

            labelProjectCategoryItemsRequired.Top = linkLabelProjectKeywords.Top;
            // The categories block mirrors the keywords block in the left half and shares its Top.
            labelProjectCategoryItemsRequired.Left = widthMargin;
            linkLabelProjectCategoryItems.Top = linkLabelProjectKeywords.Top;
            linkLabelProjectCategoryItems.Left = labelName.Left;
            checkedListBoxProjectCategoryItems.AutoSize = false;
            checkedListBoxProjectCategoryItems.Top = comboBoxProjectSize.Top + comboBoxProjectSize.Height + margin;
            checkedListBoxProjectCategoryItems.Left = linkLabelProjectCategoryItems.Left + linkLabelProjectCategoryItems.Width + margin;
            // The categories list ends one margin before the keywords label, so the two lists sit
            // side by side.
            checkedListBoxProjectCategoryItems.Width = linkLabelProjectKeywords.Left - (this.margin) - checkedListBoxProjectCategoryItems.Left;
            checkedListBoxProjectCategoryItems.Height = 200;
            checkedListBoxProjectCategoryItems.BringToFront();

            labelProjectRating.Left = labelProject.Left;
            // Both lists share the same Top and a height of 200, so placing the rating row under
            // the keywords list also puts it under the categories list.
            labelProjectRating.Top = checkedListBoxProjectKeywords.Top + checkedListBoxProjectKeywords.Height + this.margin;
            comboBoxProjectRating.Left = labelProjectRating.Left + labelProjectRating.Width + this.margin;
            comboBoxProjectRating.Top = labelProjectRating.Top;
            // The rating combo box takes the left half, ending one margin before the middle.
            comboBoxProjectRating.Width = (this.ClientSize.Width / 2) - this.margin - comboBoxProjectRating.Left;

            labelDescription.Left = labelProject.Left;
            labelDescription.Top = labelProjectRating.Top + labelProjectRating.Height + this.margin;
            textBoxDescription.Left = labelDescription.Left + labelDescription.Width + this.margin;
            textBoxDescription.Width = this.ClientSize.Width - (this.margin * 2) - textBoxDescription.Left;
            // The description box's Top comes from the rating combo box, not from its own label.
            textBoxDescription.Top = comboBoxProjectRating.Top + comboBoxProjectRating.Height + this.margin;

            // The last-updated label and text box take the right half of the row under the
            // description.
            labelLastUpdated.Left = this.ClientSize.Width / 2;
            labelLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + this.margin;
            textBoxLastUpdated.Left = labelLastUpdated.Left + labelLastUpdated.Width + this.margin;
            textBoxLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + this.margin;
            textBoxLastUpdated.Width = this.ClientSize.Width - (this.margin * 2) - textBoxLastUpdated.Left;

            // Only the Top of the required-field note is set here; its Left stays as set in
            // InitializeComponent.
            labelRequiredText.Top = textBoxLastUpdated.Top + textBoxLastUpdated.Height + this.margin;
            return;
        }

        /// <summary>
        /// This method is used to handle the click action for the Category Items label.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void linkLabelProjectCategoryItems_Click(object sender, EventArgs e)
        {
            //open the CategoryItem Form:
            if (linkLabelProjectCategoryItems.Enabled == true &&
                linkLabelProjectCategoryItems.Visible == true)
            {
                // A Click on a disabled or hidden link is ignored by the check above; otherwise
                // the category editor is opened with the check list passed to it.
                DialogResult result;
                result = OpenCategoryItemAddEditItemViewForm(this.checkedListBoxProjectCategoryItems);
                // The dialog result is not acted on here; any refresh of the list is left to the
                // dialog opener.
                if (result == DialogResult.OK)
                {
                    //nothing here.
                }
            }           
            return;
        }

        /// <summary>
        /// This method is used to handle the click action for the Keywords label.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void linkLabelProjectKeywords_Click(object sender, EventArgs e)
        {
            //open the Keyword Form:
            if (linkLabelProjectKeywords.Enabled == true &&
                linkLabelProjectKeywords.Visible == true)
            {
                // As with categories, the keyword editor is opened with the keywords check list
                // passed to it.
                DialogResult result;
                result = OpenKeywordAddEditItemViewForm(this.checkedListBoxProjectKeywords);
                if (result == DialogResult.OK)
                {
                    //nothing here.
                }
            }            
            return;
        }

        /// <summary>
        /// This method is used to set data in the form.
        /// </summary>
        /// <returns></returns>
        public override bool SetData()
        {
            // Returns true whatever happens; a conversion failure below throws instead, and when
            // SetData runs from the load handler that handler logs it.
            bool retval = true;
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions(); 
            MyInventoryProjects projectDAO = new MyInventoryProjects();

            if (addEditFormController != null)
            {
                if (addEditFormController.currentDataRow != null)
                {
                    //set the data:
                    string projectName = addEditFormController.GetProjectName(Convert.ToInt32(addEditFormController.currentDataRow[projectDAO.FIELD_MYINVENTORYPROJECTID].ToString()));
                    int amount = Convert.ToInt32(addEditFormController.currentDataRow[projectDAO.FIELD_MYINVENTORYPROJECTAMOUNT].ToString());
                    // Size and rating names both come from GetCategoryItemName, looked up by their
                    // stored ids.
                    string projectSize = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[projectDAO.FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString()));
                    string rating = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[projectDAO.FIELD_MYINVENTORYPROJECTRATINGID].ToString()));
                    // Only the description is passed through FormatStringForDisplay; the
                    // last-updated value is shown as the raw field text.
                    string description = formatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[projectDAO.FIELD_MYINVENTORYPROJECTDESCRIPTION].ToString());
                    string lastUpdated = addEditFormController.currentDataRow[projectDAO.FIELD_MYINVENTORYPROJECTLASTUPDATED].ToString();

                    this.comboBoxProject.SelectedItem = projectName;
                    // NumericUpDown.Value throws ArgumentOutOfRangeException outside
                    // Minimum..Maximum; Maximum was set to Int32.MaxValue and Minimum is left at
                    // its default of 0.
                    this.numericUpDownAmount.Value = amount;
                    this.comboBoxProjectSize.SelectedItem = projectSize;
                    this.comboBoxProjectRating.SelectedItem = rating;
                    this.textBoxDescription.Text = description;
                    this.textBoxLastUpdated.Text = lastUpdated;

                    // The parent display name is cleared each time a row is shown.
                    this.CurrentParentDisplayName = "";

                    //set the category items and the keywords:
                    this.SetCategoryItemsData();
                    this.SetKeywordsData();
                }                
            }
            formatFunctions = null;
            projectDAO = null;
            return retval;
        }

        /// <summary>
        /// This method is used to load the project rating combobox.
        /// </summary>
        public override void LoadProjectRatingComboBox()
        {
            //fill the combobox:
            if (addEditFormController != null)
            {
                //first clear the combobox:
                addEditFormController.ClearComboBox(this.comboBoxProjectRating);

                // This local hides the currentID field and holds the rating id; it stays 0 when
                // there is no row, so nothing is preselected for a new record.
                int currentID = 0;
                if (addEditFormController.currentDataRow != null)
                {
                    MyInventoryProjects projectDAO = new MyInventoryProjects();
                    // The rating id comes from the controller's row, which the load handler reads
                    // before SetData runs.
                    currentID = Convert.ToInt32(addEditFormController.currentDataRow[projectDAO.FIELD_MYINVENTORYPROJECTRATINGID].ToString());
                    projectDAO = null;
                }
                // Clearing first means a second call does not add a duplicate set of ratings.
                this.LoadRatingsComboBox(this.comboBoxProjectRating, currentID);
            }
        }

        /// <summary>
        /// This method is used to load the project size combobox.
        /// </summary>
        public override void LoadProjectSizeComboBox()
        {
            //fill the combobox:
            if (addEditFormController != null)
            {
                // The controller fills the size combo box and returns it, and the field is set to
                // what it returns.
                this.comboBoxProjectSize = addEditFormController.LoadProjectSizesComboBox(this.comboBoxProjectSize);
                int id= 0;
                string categoryItemName = "";
                if (addEditFormController.currentDataRow != null)
                {
                    MyInventoryProjects projectDAO = new MyInventoryProjects();
                    id = Convert.ToInt32(addEditFormController.currentDataRow[projectDAO.FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString());
                    // An id of 0 means no size is stored; the name stays empty and SetSelectedItem
                    // then leaves the selection alone.
                    if (id != 0)
                    {
                        categoryItemName = addEditFormController.GetProjectSizeName(id);
                        // currentProjectSizeID is only changed when the row has a nonzero size id.
                        this.currentProjectSizeID = id;
                    }
                    projectDAO = null;
                }
                this.SetSelectedItem(this.comboBoxProjectSize, categoryItemName);
            }            
        }

        /// <summary>
        /// Selects the item equal to the given text; a null combo box or a null or empty name
        /// leaves the selection unchanged.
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


        /// <summary>
        /// This method is used to set the category items data.
        /// </summary>
        public override void SetCategoryItemsData()
        {
            //get the category item IDs related to this project:
            CategoryItems categoryItemDAO = new CategoryItems();
            // The link rows are loaded by module id and item id; for a new record currentID is 0.
            ModuleItemCategoryItems moduleItemCategoryItemDAO = new ModuleItemCategoryItems();
            this.moduleItemCategoryItemsDataTable = moduleItemCategoryItemDAO.LoadByModuleItem(this.currentModuleID, this.currentID);
            if (this.moduleItemCategoryItemsDataTable != null)
            {
                //check the checkbox in the checklist box for each category item:
                foreach (DataRow currentRow in this.moduleItemCategoryItemsDataTable.Rows)
                {
                    // Each link row holds a category item id, which is mapped to a name through
                    // categoryItemsDataTable; that table is read here but not filled by this
                    // method.
                    int categoryItemID = Convert.ToInt32(currentRow[moduleItemCategoryItemDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    DataRow categoryItemDataRow = categoryItemDAO.Find(this.categoryItemsDataTable, categoryItemID);
                    string categoryItemName = categoryItemDataRow[categoryItemDAO.FIELD_CATEGORYITEMNAME].ToString();

                    //select the correct item in the checklist box:
                    if (this.checkedListBoxProjectCategoryItems != null)
                    {
                        // The items are searched in order by text and the search stops at the
                        // first match, so when two items share a name only the first is changed.
                        int count = 0;
                        while (count < this.checkedListBoxProjectCategoryItems.Items.Count)
                        {
                            if (this.checkedListBoxProjectCategoryItems.Items[count].ToString() == categoryItemName)
                            {
                                // A link row marked as deleted unchecks its item instead of
                                // checking it; for example, IsDeleted "True" leads to
                                // SetItemChecked(index, false).
                                bool isDeleted = Convert.ToBoolean(currentRow[moduleItemCategoryItemDAO.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                                this.checkedListBoxProjectCategoryItems.SetItemChecked(count, !isDeleted);
                                break;
                            }
                            count++;
                        }
                    }

                }
            }
            // SetItemChecked raises ItemCheck, so the form is marked clean again after the checks
            // are set from stored data.
            this.IsDirty = false;
            categoryItemDAO = null;
            moduleItemCategoryItemDAO = null;
        }

        /// <summary>
        /// This method is used to set the keywords data.
        /// </summary>
        public override void SetKeywordsData()
        {
            //get the keyword IDs related to this project:
            Keywords keywordDAO = new Keywords();
            ModuleItemKeywords moduleItemKeywordDAO = new ModuleItemKeywords();
            // Keyword links are loaded the same way as category links, by module id and item id.
            this.moduleItemKeywordsDataTable = moduleItemKeywordDAO.LoadByModuleItem(this.currentModuleID, this.currentID);
            if (this.moduleItemKeywordsDataTable != null)
            {
                //check the checkbox in the checklist box for each keyword:
                foreach (DataRow currentRow in this.moduleItemKeywordsDataTable.Rows)
                {
                    // The keyword id is mapped to a name through keywordsDataTable, which this
                    // method reads but does not fill.
                    int keywordID = Convert.ToInt32(currentRow[moduleItemKeywordDAO.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    DataRow keywordDataRow = keywordDAO.Find(this.keywordsDataTable, keywordID);
                    string keywordName = keywordDataRow[keywordDAO.FIELD_KEYWORDNAME].ToString();

                    //select the correct item in the checklist box:
                    if (this.checkedListBoxProjectKeywords != null)
                    {
                        int count = 0;
                        while (count < this.checkedListBoxProjectKeywords.Items.Count)
                        {
                            if (this.checkedListBoxProjectKeywords.Items[count].ToString() == keywordName)
                            {
                                // Unlike categories, the link's deleted flag is not read here, so
                                // every matched keyword is checked.
                                this.checkedListBoxProjectKeywords.SetItemChecked(count, true);
                                break;
                            }
                            count++;
                        }
                    }

                }
            }
            // Cleared for the same reason as in SetCategoryItemsData: the ItemCheck events raised
            // above came from loading, not from the user.
            this.IsDirty = false;
            keywordDAO = null;
            moduleItemKeywordDAO = null;
        }

        /// <summary>
        /// This method is used to validate the form.
        /// </summary>
        /// <returns></returns>
        public override bool validateForm()
        {
            // Only the project selection is required here; any amount, size, rating or description
            // passes.
            bool retval = true;
            CommonFormFunctions formFunctions = new CommonFormFunctions();
            string msg = "";

            //required fields:
            if (this.comboBoxProject.SelectedItem == null)
            {
                retval = false;
                msg = "You must select a Project.";
                // On failure, focus moves to the project combo box before the message is shown.
                this.comboBoxProject.Focus();
            }
            
            if (msg != "")
            {                
                // A message is shown only when some check failed, which is the only case that sets
                // msg.
                formFunctions.MsgBox(this, msg, "", MessageBoxButtons.OK);
            }
            formFunctions = null;

            return retval;
        }

        /// <summary>
        /// This method is used to add/edit data.
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            // Stays false when there is no controller, so nothing is saved and no message is
            // shown.
            bool retval = false;

            //save the data to the database:
            if (addEditFormController != null)
            {
                //first set the add new record flag:
                bool addNewRecord = false;
                // A record whose id is still 0 is treated as new, which later decides whether the
                // panel gets an add or an update.
                if (this.currentID == 0)
                {
                    addNewRecord = true;
                }

                //get the project ID:
                int projectID = 0;
                if (this.comboBoxProject != null)
                {
                    if (comboBoxProject.SelectedItem != null)
                    {
                        // The project id is looked up from the selected name before saving and is
                        // used afterwards to read the saved row back.
                        projectID = Convert.ToInt32(addEditFormController.GetProjectID(comboBoxProject.SelectedItem.ToString()));
                    }
                }

                string projectName = "";
                if (this.comboBoxProject != null)
                {
                    if (comboBoxProject.SelectedItem != null)
                    {
                        projectName = comboBoxProject.SelectedItem.ToString();
                    }
                }

                // The amount is kept as a decimal, as NumericUpDown holds it, with no conversion
                // to an integer.
                decimal amount = this.numericUpDownAmount.Value;

                int projectSizeID = 0;
                string projectSizeName = "";
                if (this.comboBoxProjectSize != null)
                {
                    if (comboBoxProjectSize.SelectedItem != null)
                    {
                        projectSizeName = comboBoxProjectSize.SelectedItem.ToString();
                        // The size and rating ids are looked up here; the controller's Save is
                        // given the names and the controls themselves.
                        projectSizeID = addEditFormController.GetProjectSizeID(projectSizeName);
                    }
                }

                int ratingID = 0;
                string rating = "";
                if (this.comboBoxProjectRating != null)
                {
                    if (comboBoxProjectRating.SelectedItem != null)
                    {
                        rating = comboBoxProjectRating.SelectedItem.ToString();
                        ratingID = addEditFormController.GetRatingID(rating);
                    }
                }

                string description = this.textBoxDescription.Text;

                //save to the database:
                if (addEditFormController != null)
                {
                    //add/edit the data:
                    retval = addEditFormController.Save(projectName, amount, projectSizeName, rating, description, this.checkedListBoxProjectCategoryItems, this.checkedListBoxProjectKeywords, this.comboBoxProject, this.comboBoxProjectSize, this.comboBoxProjectRating);
                }

                //show the new "lastupdated" field and currentID if saved:
                if (retval == true)
                {
                    MyInventoryProjects projectDAO = new MyInventoryProjects();

                    // The row is read back by the project id found before saving; when Find
                    // returns null, currentID and the last-updated text keep their old values.
                    DataRow currentRow = projectDAO.Find(projectID);
                    if (currentRow != null)
                    {
                        this.currentID = Convert.ToInt32(currentRow[projectDAO.FIELD_MYINVENTORYPROJECTID].ToString());
                        this.textBoxLastUpdated.Text = currentRow[projectDAO.FIELD_MYINVENTORYPROJECTLASTUPDATED].ToString();
                    }

                    //refresh the available panel:
                    int chartType = (int)Enum.Parse(typeof(IAddEditFormView.ChartTypes), IAddEditFormView.ChartTypes.MyInventoryProject.ToString());
                    if (addNewRecord == true)
                    {
                        // A new record is added to the module's available panel under the id just
                        // read back; an existing one is updated in place.
                        retval = this.currentModule.AddToAvailablePanel(chartType, this.currentID);
                    }
                    else
                    {
                        retval = this.currentModule.UpdateAvailablePanel(chartType, this.currentID);
                    }

                    //refresh the open charts:
                    if (retval == true)
                    {
                        // Open charts are refreshed only when the panel step succeeded, and the
                        // method's result is that of the last step that ran.
                        retval = this.currentModule.UpdateOpenCharts();
                    }
                    projectDAO = null;
                }
                else
                {
                    // Shown only when the controller reports failure; panel or chart failures
                    // after a good save return false with no message.
                    string msg = "There was a problem saving the record.";
                    string title = "Record Not Saved";
                    this.DisplayMessage(msg, title);
                    retval = false;
                }
            }
            return retval;
        }

        /// <summary>
        /// This method is used to check required fields.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateRequiredFields()
        {
            // The checks run in order and each runs only when the previous one passed, so only the
            // first missing field is reported.
            bool retval = false;
            string msg = "";
            string caption = "Missing Required Field";
            Control ctrl = null;

            //check the project:
            if (this.comboBoxProject.SelectedItem == null)
            {
                msg = "You must select a project.";
                ctrl = this.comboBoxProject;
                retval = false;
            }
            else
            {      
                // A selected project passes; the categories are checked next.
                retval = true;
            }
            
            //check the categories if the previous step returned true:
            if (retval == true)
            {
                // When the categories list is null this check is skipped and the result stays
                // true.
                if (this.checkedListBoxProjectCategoryItems != null)
                {
                    // At least one checked category is required; checked keywords are not
                    // required.
                    if (this.checkedListBoxProjectCategoryItems.CheckedIndices.Count == 0)
                    {
                        msg = "You must check at least one Category.";
                        ctrl = this.checkedListBoxProjectCategoryItems;
                        retval = false;
                    }
                    else
                    {
                        retval = true;
                    }
                }
            }
            
            //display a message:
            if (retval == false)
            {
                this.DisplayMessage(msg, caption);
                // ctrl is set on every path that makes retval false, so focus goes to the field
                // that failed.
                ctrl.Focus();
            }
            return retval;
        }

        /// <summary>
        /// This method sets the header info.
        /// </summary>
        public override void setHeaderInfo()
        {
            //clear the contents:
            string clearText = "";
            // The underscore is both the line text and, through Convert.ToChar, the padding
            // character used to draw rule lines.
            string printLine = "_";
            char charToUse = Convert.ToChar(printLine);

            // Each header row has four string columns: text, font name, font size and font style,
            // at these indexes.
            int labelRow_LabelCol = 0;
            int labelRow_LabelFont = 1;
            int labelRow_LabelFontSize = 2;
            int labelRow_LabelFontStyle = 3;

            string defaultFontName = "";
            decimal defaultFontSize = 0;

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    defaultFontName = this.currentModule.systemPreference.DefaultFontName;
                    // Without a module or its preferences, the font name stays empty and the size
                    // stays 0, so every scaled size below is also "0".
                    defaultFontSize = Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
                }
            }

            //setup the headerinfo. Note that FontSize has to be a String Data type:
            this.pageHeaderRowsCount = 10;
            // Ten rows are written below; adding a row means raising pageHeaderRowsCount, or the
            // index goes past the array.
            this.pageHeaderRows = new string[this.pageHeaderRowsCount, 4];
            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                this.pageHeaderRows[i, labelRow_LabelCol] = clearText;
                this.pageHeaderRows[i, labelRow_LabelFont] = defaultFontName;
                this.pageHeaderRows[i, labelRow_LabelFontSize] = Convert.ToString(defaultFontSize);
                // Font sizes and styles are stored as strings, such as "10" and "Regular", because
                // the table is a string array.
                this.pageHeaderRows[i, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            }

            int count = 0;
            // The large size is the default size times largeMultiplier; with a size of 10 and a
            // multiplier of 1.5 it would be "15".
            string largeFontSize = Convert.ToString(defaultFontSize * (decimal)this.largeMultiplier);
            string mediumLargeFontSize = Convert.ToString(defaultFontSize * (decimal)this.mediumLargeMultiplier);
            // fill the header area:
            this.pageHeaderRows[count, labelRow_LabelCol] = clearText;
            // Row 0 is blank; row 1 holds the project name in bold at the large size.
            count++;
            //Print the project
            string projectName = "";
            if (this.comboBoxProject != null)
            {
                if (comboBoxProject.SelectedItem != null)
                {
                    projectName = comboBoxProject.SelectedItem.ToString();
                }
            }
            // With no project selected, the title row is an empty string but still uses the large
            // bold font.
            this.pageHeaderRows[count, labelRow_LabelCol] = projectName;
            this.pageHeaderRows[count, labelRow_LabelFontSize] = largeFontSize;
            this.pageHeaderRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);
            count++;
            //draw a line that's 150 chars long
            this.pageHeaderRows[count, labelRow_LabelCol] = printLine.PadRight(150, charToUse);
            count++;
            // Rows 3 to 7 stay blank, then row 8 is a second rule and row 9 is blank, which fills
            // all ten rows.
            this.pageHeaderRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageHeaderRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageHeaderRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageHeaderRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageHeaderRows[count, labelRow_LabelCol] = clearText;
            count++;
            //draw a line that's 150 chars long
            this.pageHeaderRows[count, labelRow_LabelCol] = printLine.PadRight(150, charToUse);
            count++;
            this.pageHeaderRows[count, labelRow_LabelCol] = clearText;
            count++;

            return;
        }

        /// <summary>
        /// This method sets the page data in a table to be printed.
        /// </summary>
        public override void setPageDataInfo()
        {
            //clear the contents:
            string clearText = "";
            // The underscore and its char are set up as in setHeaderInfo, though this method draws
            // no rule lines.
            string newLine = "_";
            char charToUse = Convert.ToChar(newLine);
            CommonFormFunctions formFunctions = new CommonFormFunctions();

            // Label and value tables use the same four-column layout as the header: text, font
            // name, size, style.
            int labelRow_LabelCol = 0;
            int labelRow_LabelFont = 1;
            int labelRow_LabelFontSize = 2;
            int labelRow_LabelFontStyle = 3;

            string defaultFontName = "";
            decimal defaultFontSize = 0;
            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    defaultFontName = this.currentModule.systemPreference.DefaultFontName;
                    defaultFontSize = Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
                }
            }

            //setup the label and value arrays (each row has a label and value):
            this.pageDataRowsCount = 21;
            // The label and value tables are parallel: row i of the label table is printed with
            // row i of the value table.
            this.pageDataLabelRows = new string[this.pageDataRowsCount, 4];
            this.pageDataValueRows = new string[this.pageDataRowsCount, 4];
            for (int i = 0; i < pageDataRowsCount; i++)
            {
                this.pageDataLabelRows[i, labelRow_LabelCol] = clearText;
                this.pageDataLabelRows[i, labelRow_LabelFont] = defaultFontName;
                this.pageDataLabelRows[i, labelRow_LabelFontSize] = Convert.ToString(defaultFontSize);
                this.pageDataLabelRows[i, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);

                this.pageDataValueRows[i, labelRow_LabelCol] = clearText;
                this.pageDataValueRows[i, labelRow_LabelFont] = defaultFontName;
                this.pageDataValueRows[i, labelRow_LabelFontSize] = Convert.ToString(defaultFontSize);
                // Each row starts blank at the default font, so rows the code below never writes
                // print as empty.
                this.pageDataValueRows[i, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            }

            //Row count:
            int count = 0;
            // All labels and values below use the medium-large size, the default size times
            // mediumLargeMultiplier.
            string mediumLargeFontSize = Convert.ToString(defaultFontSize * (decimal)this.mediumLargeMultiplier);

            //set the data here:
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            // Row 0 is blank; fields then go on odd rows 1 to 15 with a blank row between each,
            // and rows 16 to 18 are blank, so rows 19 and 20 keep their defaults.
            count++;
            string projectLabel = "";
            if (this.labelProject != null)
            {
                projectLabel = labelProject.Text;
            }
            // Two spaces follow each label text to keep it apart from its value.
            this.pageDataLabelRows[count, labelRow_LabelCol] = projectLabel + "  ";
            this.pageDataLabelRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataLabelRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);

            string category = "";
            if (this.comboBoxProject != null)
            {
                if (comboBoxProject.SelectedItem != null)
                {
                    category = comboBoxProject.SelectedItem.ToString();
                }
            }
            // Row 1's value is the selected project name, or empty when nothing is selected.
            this.pageDataValueRows[count, labelRow_LabelCol] = category;
            this.pageDataValueRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataValueRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            count++;

            //create a new line
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageDataLabelRows[count, labelRow_LabelCol] = this.labelAmount.Text + "  ";
            this.pageDataLabelRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataLabelRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);

            // Row 3 prints the amount with decimal's ToString, so a whole amount of 5 prints as
            // "5".
            this.pageDataValueRows[count, labelRow_LabelCol] = numericUpDownAmount.Value.ToString();
            this.pageDataValueRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataValueRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            count++;

            //create a new line
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageDataLabelRows[count, labelRow_LabelCol] = this.labelProjectSize.Text + "  ";
            this.pageDataLabelRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataLabelRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);
            string categoryItem = "";
            string categoryItemImage = "";
            if (this.comboBoxProjectSize != null)
            {
                if (this.comboBoxProjectSize.SelectedItem != null)
                {
                    categoryItem = comboBoxProjectSize.SelectedItem.ToString();

                    //get the image and name data for the category item:
                    string imageFileName = "";
                    // For the size (row 5), the category item row is found by the selected name to
                    // get its image file name.
                    CategoryItems categoryItemDAO = new CategoryItems();
                    DataRow currentRow = categoryItemDAO.Find(categoryItem);
                    if (currentRow != null)
                    {
                        imageFileName = currentRow[categoryItemDAO.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                        string directoryStr = "";
                        if (this.currentModule != null)
                        {
                            if (this.currentModule.systemConfig_System != null)
                            {
                                directoryStr = this.currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        // The image path is the program directory joined straight to the file
                        // name, so the directory string must already end with a separator.
                        categoryItemImage = formFunctions.EncodeResource(directoryStr + imageFileName, "System.Image");
                    }
                    categoryItemDAO = null;
                }
            }
            // With no selection, no matching row or an empty encoding, the value is just the name;
            // otherwise it is the encoded image, a semicolon, then the name.
            if (categoryItemImage == "")
            {
                this.pageDataValueRows[count, labelRow_LabelCol] = categoryItem;
            }
            else
            {
                this.pageDataValueRows[count, labelRow_LabelCol] = categoryItemImage + ";" + categoryItem;
            }
            this.pageDataValueRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataValueRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            count++;

            //create a new line
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            string categoryItem2 = "";
            int index = 0;
            // Row 7 lists the checked categories, each followed by a newline; checked "A" and "B"
            // give "A", newline, "B", newline.
            while (index < this.checkedListBoxProjectCategoryItems.CheckedItems.Count)
            {
                categoryItem2 = categoryItem2 + this.checkedListBoxProjectCategoryItems.CheckedItems[index].ToString() + System.Environment.NewLine;
                index++;
            }
            // This label uses the link label's text with no trailing spaces added.
            this.pageDataLabelRows[count, labelRow_LabelCol] = this.linkLabelProjectCategoryItems.Text;
            this.pageDataLabelRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataLabelRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);

            this.pageDataValueRows[count, labelRow_LabelCol] = categoryItem2;
            this.pageDataValueRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataValueRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            count++;

            //create a new line
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            string categoryItem3 = "";
            index = 0;
            // Row 9 lists the checked keywords in the same newline-ended form as the categories.
            while (index < this.checkedListBoxProjectKeywords.CheckedItems.Count)
            {
                categoryItem3 = categoryItem3 + this.checkedListBoxProjectKeywords.CheckedItems[index].ToString() + System.Environment.NewLine;
                index++;
            }
            this.pageDataLabelRows[count, labelRow_LabelCol] = this.linkLabelProjectKeywords.Text + "  ";
            this.pageDataLabelRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataLabelRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);

            this.pageDataValueRows[count, labelRow_LabelCol] = categoryItem3;
            this.pageDataValueRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataValueRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            count++;

            //create a new line
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            // Row 11 prints the rating; its image is found through the ratings table instead of
            // the category items table.
            this.pageDataLabelRows[count, labelRow_LabelCol] = this.labelProjectRating.Text + "  ";
            this.pageDataLabelRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataLabelRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);
            string categoryItem4 = ""; 
            string categoryItemImage4 = "";
            if (this.comboBoxProjectRating != null)
            {
                if (this.comboBoxProjectRating.SelectedItem != null)
                {
                    categoryItem4 = comboBoxProjectRating.SelectedItem.ToString();

                    //get the image and name data for the rating:
                    string imageFileName = "";
                    Ratings ratingsDAO = new Ratings();
                    // The rating row is looked up by the selected rating's display text.
                    DataRow currentRow = ratingsDAO.Find(categoryItem4);
                    if (currentRow != null)
                    {
                        imageFileName = currentRow[ratingsDAO.FIELD_RATINGIMAGEFILENAME].ToString();
                        string directoryStr = "";
                        if (this.currentModule != null)
                        {
                            if (this.currentModule.systemConfig_System != null)
                            {
                                directoryStr = this.currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        categoryItemImage4 = formFunctions.EncodeResource(directoryStr + imageFileName, "System.Image");
                    }
                    ratingsDAO = null;
                }
            }
            // The rating value follows the same rule as the size: plain name, or encoded image, a
            // semicolon and the name.
            if (categoryItemImage4 == "")
            {
                this.pageDataValueRows[count, labelRow_LabelCol] = categoryItem4;
            }
            else
            {
                this.pageDataValueRows[count, labelRow_LabelCol] = categoryItemImage4 + ";" + categoryItem4;
            }
            this.pageDataValueRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataValueRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            count++;

            //create a new line
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageDataLabelRows[count, labelRow_LabelCol] = this.labelDescription.Text + "  ";
            this.pageDataLabelRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataLabelRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);

            // Row 13 prints the description text exactly as it is in the box.
            this.pageDataValueRows[count, labelRow_LabelCol] = this.textBoxDescription.Text;
            this.pageDataValueRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataValueRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            count++;

            //create a new line
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageDataLabelRows[count, labelRow_LabelCol] = this.labelLastUpdated.Text + "  ";
            this.pageDataLabelRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataLabelRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Bold);
            // Row 15 prints the last-updated text as shown in its read-only box.
            this.pageDataValueRows[count, labelRow_LabelCol] = textBoxLastUpdated.Text;
            this.pageDataValueRows[count, labelRow_LabelFontSize] = mediumLargeFontSize;
            this.pageDataValueRows[count, labelRow_LabelFontStyle] = Convert.ToString(FontStyle.Regular);
            count++;

            //add 3 blank lines at the end:
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            // Rows 16 to 18 are set blank, leaving count at 19 of the 21 rows.
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;
            this.pageDataLabelRows[count, labelRow_LabelCol] = clearText;
            this.pageDataValueRows[count, labelRow_LabelCol] = clearText;
            count++;

            formFunctions = null;
            return;
        }

        /// <summary>
        /// This method prints the view. 
        /// The view must have an AddEditFormPrintView declared in the global section.
        /// The following must also be set before using this method:  
        /// SetHeaderInfo() and setPageDataInfo(), found in this class.
        /// </summary>
        /// <param name="e"></param>
        public override void Print(object sender, 
                                    PrintPageEventArgs e,
                                    PageSetupDialog pageSetupDialog,
                                    PrintPreviewDialog printPreviewDialog,
                                    PrintDialog printDialog,
                                    PrinterSettings printerSettings)
        {
            //load the header rows and page data rows before printing BEGIN:
            setHeaderInfo();
            // Both tables are rebuilt on every page call, since each call makes new arrays from
            // the current control values.
            setPageDataInfo();
            //load the header rows and page data rows before printing END:

            //create a new AddEditFormPrintView object that does the printing:
            if (this.addEditFormPrintView == null)
            {
                // The print view is made only on the first page of a job, with the arrays built on
                // that call; later pages reuse it, and the arrays rebuilt on those calls are not
                // given to it.
                this.addEditFormPrintView = new AddEditFormPrintView(this, 
                    pageSetupDialog, 
                    printPreviewDialog, 
                    printDialog, 
                    printerSettings, 
                    this.pageHeaderRows, 
                    this.pageDataLabelRows,
                    this.pageDataValueRows,
                    this.currentModule);
            }
            // The print view draws this page and works with e, including its HasMorePages flag.
            this.addEditFormPrintView.Print(sender, e);

            if (e.HasMorePages == false)
            {
                // Once no more pages remain the print view is dropped, so the next print job
                // creates a new one with fresh tables.
                this.addEditFormPrintView = null;
            }

            return;
        }


        #endregion
    }
}
