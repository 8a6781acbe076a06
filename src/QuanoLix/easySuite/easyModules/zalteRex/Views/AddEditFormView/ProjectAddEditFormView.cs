/*
 * Provides the Windows Forms view used to add or edit one project record: its name, rating,
 * description, category and keyword ticks, and last-updated time. On load it asks its controller
 * to load the row and fill the lists, then SetData copies the row's values and stored links into
 * the controls, and Save hands the control values back to the controller and rereads the
 * last-updated time. TakeInSavedData and TakeInSavedKeywords merge freshly stored values only into
 * fields and ticks the user has not changed, using the controller's current row and the loaded
 * link table as the baseline. For printing, setHeaderInfo and setPageDataInfo rebuild string grids
 * of text, font name, size and style, and Print passes them to a print view that lives for one
 * print job.
 */
namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView
{
    using System;
    using System.Windows.Forms;
    using System.Data;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data.SqlClient;
    using System.Resources;
    using System.Drawing.Printing;

    using QuanoLix.easySuite;
    using QuanoLix.easySuite.Controllers.CommonFunctions;
    using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
    using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController;
    using QuanoLix.easySuite.easyModules.zalteRex.Views;

	public class ProjectAddEditFormView : IAddEditFormView
	{
        #region ProjectAddEditFormView Declarations

        /// <summary>
        /// Passed to the error logger as the source name when Load catches an exception.
        /// </summary>
        private const string MODULENAME = "ProjectAddEditFormView.cs";

        /// <summary>
        /// Category links for this project, loaded by SetCategoryItemsData from the module id and
        /// record id; each row carries a category id and a deleted flag that decide one tick.
        /// </summary>
        public System.Data.DataTable moduleItemCategoryItemsDataTable;
        /// <summary>
        /// Keyword links as last loaded; TakeInSavedKeywords keeps the previous table as its
        /// baseline, then replaces this field with a fresh load from storage.
        /// </summary>
        public System.Data.DataTable moduleItemKeywordsDataTable;

        /// <summary>
        /// Lives across the page calls of one print job: Print creates it on the first page and
        /// clears it once no pages remain, so the next job builds a new one.
        /// </summary>
        public AddEditFormPrintView addEditFormPrintView = null;

        public string delimStr = ",";
        /// <summary>
        /// Copied from the controller after a failed Save; when true the failure was a duplicate
        /// name, and the generic "problem saving" message is skipped so only one message appears.
        /// </summary>
        public bool isDuplicate = false;

        #endregion // ProjectAddEditFormView Declarations

        #region Constructor

        /// <summary>
        /// Add constructor: no data row is given. currentModuleID is set only when a module is
        /// passed; otherwise it keeps its previous value. The controller gets the same id, parent
        /// and module and does the data work.
        /// </summary>
        public ProjectAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule) // add new record
        {
            InitializeComponent();
            
            this.currentID = currentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }

            addEditFormController = new ProjectAddEditFormController(currentid, mdiparent, currentmodule);
        }

        /// <summary>
        /// Edit constructor: like the add one, but it also stores the row on the view. Load decides
        /// between add and edit from the controller's currentDataRow, not from the row stored here.
        /// </summary>
        public ProjectAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule, System.Data.DataRow currentdatarow) // edit record
        {
            InitializeComponent();
            
            this.currentID = currentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            if (currentmodule != null)
            {
                this.currentModuleID = currentmodule.currentModuleID;
            }

            this.currentDataRow = currentdatarow;

            addEditFormController = new ProjectAddEditFormController(currentid, mdiparent, currentmodule);
        }

        #endregion // Constructor

		/// <summary>
		/// Creates the controls with starting positions and sizes; AddEditFormView_Resize, which
		/// Load calls, recomputes most positions. Both checked lists tick on a single click and
		/// raise ItemCheck, and the name, description and rating controls have change handlers.
		/// Layout is suspended while controls are added and resumed at the end, and AutoScroll adds
		/// scrollbars when the controls extend past the 336 by 228 client area.
		/// </summary>
		public override void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProjectAddEditFormView));

			this.labelNameRequired = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelProjectRating = new System.Windows.Forms.Label();
            this.comboBoxProjectRating = new QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView.ComboBoxExView();
            this.labelProjectCategoryItemsRequired = new System.Windows.Forms.Label();
            this.linkLabelProjectCategoryItems = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxProjectCategoryItems = new System.Windows.Forms.CheckedListBox();
            this.linkLabelProjectKeywords = new System.Windows.Forms.LinkLabel();
            this.checkedListBoxProjectKeywords = new System.Windows.Forms.CheckedListBox();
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

            this.labelName.Location = new System.Drawing.Point(8, 10);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 1;
            this.labelName.Text = "Name:";
            this.labelName.Visible = true;
            this.labelName.AutoSize = true;

            this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 2;
            this.textBoxName.Text = "";
            this.textBoxName.Visible = true;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.AutoSize = true;

            this.labelDescription.Location = new System.Drawing.Point(8, 311);
			this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 20;
            this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;
            this.labelDescription.AutoSize = true;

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

            this.labelProjectCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
            this.labelProjectCategoryItemsRequired.Name = "labelProjectCategoryItemsRequired";
            this.labelProjectCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
            this.labelProjectCategoryItemsRequired.TabIndex = 13;
            this.labelProjectCategoryItemsRequired.TabStop = false;
            this.labelProjectCategoryItemsRequired.Text = "*";
            this.labelProjectCategoryItemsRequired.ForeColor = Color.Red;
            this.labelProjectCategoryItemsRequired.Visible = true;
            this.labelProjectCategoryItemsRequired.AutoSize = true;

            this.linkLabelProjectCategoryItems.Location = new System.Drawing.Point(10, 64);
            this.linkLabelProjectCategoryItems.Name = "linkLabelProjectCategoryItems";
            this.linkLabelProjectCategoryItems.Size = new System.Drawing.Size(80, 17);
			this.linkLabelProjectCategoryItems.TabIndex = 14;
            this.linkLabelProjectCategoryItems.TabStop = true;
            this.linkLabelProjectCategoryItems.Text = "Categories:";
            this.linkLabelProjectCategoryItems.Visible = true;
            this.linkLabelProjectCategoryItems.Click += new System.EventHandler(this.linkLabelProjectCategoryItems_Click);
            this.linkLabelProjectCategoryItems.AutoSize = true;

            this.checkedListBoxProjectCategoryItems.Location = new System.Drawing.Point(88, 64);
            this.checkedListBoxProjectCategoryItems.Name = "checkedListBoxProjectCategoryItems";
            this.checkedListBoxProjectCategoryItems.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxProjectCategoryItems.TabIndex = 15;
            this.checkedListBoxProjectCategoryItems.TabStop = true;
            this.checkedListBoxProjectCategoryItems.Text = "";
            this.checkedListBoxProjectCategoryItems.Visible = true;
            this.checkedListBoxProjectCategoryItems.CheckOnClick = true;
			this.checkedListBoxProjectCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxProjectCategoryItems_MouseUp);
            this.checkedListBoxProjectCategoryItems.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxProjectCategoryItems_ItemCheck);
            this.checkedListBoxProjectCategoryItems.ScrollAlwaysVisible = true;

            this.linkLabelProjectKeywords.Location = new System.Drawing.Point(8, 64);
			this.linkLabelProjectKeywords.Name = "linkLabelProjectKeywords";
            this.linkLabelProjectKeywords.Size = new System.Drawing.Size(80, 17);
			this.linkLabelProjectKeywords.TabIndex = 16;
            this.linkLabelProjectKeywords.TabStop = true;
            this.linkLabelProjectKeywords.Text = "Keywords:";
            this.linkLabelProjectKeywords.Visible = true;
            this.linkLabelProjectKeywords.Click += new System.EventHandler(this.linkLabelProjectKeywords_Click);
            this.linkLabelProjectKeywords.AutoSize = true;

            this.checkedListBoxProjectKeywords.Location = new System.Drawing.Point(88, 62);
			this.checkedListBoxProjectKeywords.Name = "checkedListBoxProjectKeywords";
			this.checkedListBoxProjectKeywords.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxProjectKeywords.TabIndex = 17;
			this.checkedListBoxProjectKeywords.TabStop = true;
			this.checkedListBoxProjectKeywords.Text = "";
			this.checkedListBoxProjectKeywords.Visible = true;
            this.checkedListBoxProjectKeywords.CheckOnClick = true;
			this.checkedListBoxProjectKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxProjectKeywords_MouseUp);
            this.checkedListBoxProjectKeywords.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxProjectKeywords_ItemCheck);
            this.checkedListBoxProjectKeywords.ScrollAlwaysVisible = true;

            this.labelProjectRating.Location = new System.Drawing.Point(8, 278);
            this.labelProjectRating.Name = "labelProjectRating";
            this.labelProjectRating.Size = new System.Drawing.Size(80, 17);
            this.labelProjectRating.TabIndex = 18;
            this.labelProjectRating.TabStop = false;
            this.labelProjectRating.Text = "Rating:";
            this.labelProjectRating.Visible = true;
            this.labelProjectRating.AutoSize = true;
            
            this.comboBoxProjectRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProjectRating.ItemHeight = 13;
            this.comboBoxProjectRating.Location = new System.Drawing.Point(88, 276);
            this.comboBoxProjectRating.Name = "comboBoxProjectRating";
            this.comboBoxProjectRating.Size = new System.Drawing.Size(240, 21);
            this.comboBoxProjectRating.TabIndex = 19;
            this.comboBoxProjectRating.TabStop = true;
            this.comboBoxProjectRating.Text = "";
            this.comboBoxProjectRating.Visible = true;
            this.comboBoxProjectRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxProjectRating_SelectedIndexChanged);
            this.comboBoxProjectRating.AutoSize = true;
            
            this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
			this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 22;
            this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            this.labelLastUpdated.AutoSize = true;

            this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
            this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 23;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;
            this.textBoxLastUpdated.AutoSize = true;

            this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
            this.labelImageFileName.TabIndex = 24;
            this.labelImageFileName.Visible = false;
            
            this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
            this.labelEmbeddedImage.Name = "labelEmbeddedImage";
            this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
            this.labelEmbeddedImage.TabIndex = 25;
            this.labelEmbeddedImage.Visible = false;

            this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
            this.labelRequiredText.Name = "labelRequiredText";
            this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 26;
            this.labelRequiredText.Text = "* Required Field";
            this.labelRequiredText.ForeColor = Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;

			this.ClientSize = new System.Drawing.Size(336, 228);
            this.Controls.Add(this.labelNameRequired);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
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
            this.Name = "ProjectAddEditFormView";
			this.Text = "Add/Edit Project";
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = true;
            this.AutoScroll = true;
            this.ResumeLayout(false);
		}

        /// <summary>
        /// Order matters here: the controller must load the row before the lists and rating box are
        /// filled, and they must be filled before SetData ticks items and selects the rating by
        /// matching their text.
        /// </summary>
        public override void AddEditFormView_Load(object sender, System.EventArgs e)
        {
            try
            {
                bool isSuccess = false;
                
                if (this.addEditFormController != null)
                {
                    // Loads the row for currentID into the controller; a null row afterwards
                    // selects add mode below.
                    isSuccess = this.addEditFormController.LoadProjectData(currentID);
                    
                    // With empty lists SetData would find no item text to match, and nothing would
                    // be ticked.
                    this.addEditFormController.LoadProjectCategoryItemsListBox(this.checkedListBoxProjectCategoryItems);
                    this.addEditFormController.LoadProjectKeywordsListBox(this.checkedListBoxProjectKeywords);
                    
                    // Fills the rating box and preselects the row's rating id, or 0 when there is
                    // no row.
                    LoadProjectRatingComboBox();

                    // add
                    if (this.addEditFormController.currentDataRow == null)
                    {
                        currentMode = Mode.Add;
                        this.Text = "Add";
                    }
                    // edit
                    else
                    {
                        currentMode = Mode.Edit;
                        this.Text = "Edit";

                        // Only edit mode copies row values into the controls; in add mode the
                        // controls keep the empty text set by InitializeComponent.
                        isSuccess = SetData();
                    }
                }
                
                // Whatever title the mode branch set, the form ends up titled "Add/Edit Project".
                this.Text = "Add/Edit Project";
                // Positioning, first-focus and layout run after the data is in, so SetFirstFocus
                // can use the Name box that is registered as the first text box just before.
                SetLocation();
                firstTextBox = this.textBoxName;
                AddEditFormView_Resize(sender, e);
                SetFirstFocus();

                // Filling the controls above fires their change handlers; clearing IsDirty here
                // lets a freshly opened form count as unchanged.
                IsDirty = false;

                // The view's menu items are refreshed first, then the controller's, now that the
                // mode and dirty state are settled.
                EnableMenuItems();
                if (this.addEditFormController != null)
                {
                    addEditFormController.EnableMenuItems();
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged with this module and method name and not rethrown, so the
                // form still opens with whatever had been filled before the failure.
                errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", exception.Message, exception.StackTrace, exception);
            }
        }

        /// <summary>
        /// Lays the form out in two columns: categories on the left half, keywords on the right.
        /// For example, with a client width of 600 and widthMargin 8, the keywords link starts at
        /// 308, and the category list's width runs from its own left edge to 308 minus margin.
        /// </summary>
        public override void AddEditFormView_Resize(object sender, System.EventArgs e)
        {
            this.labelNameRequired.Left = widthMargin;
            this.labelNameRequired.Top = heightMargin;
            this.labelName.Left = this.labelNameRequired.Left + labelNameRequired.Width + widthMargin;
            this.labelName.Top = this.labelNameRequired.Top;

            // The Name box's left edge comes from the category link's current position, which this
            // method sets further down, so it uses the position left by the previous layout pass
            // (the InitializeComponent value on the first call from Load).
            this.textBoxName.Left = this.linkLabelProjectCategoryItems.Left + this.linkLabelProjectCategoryItems.Width + widthMargin;
            int tempWidth = this.ClientSize.Width - (widthMargin) - this.textBoxName.Left;
            // The width is assigned only when it differs, so a resize that changes nothing does
            // not reassign it.
            if (this.textBoxName.Width != tempWidth)
                this.textBoxName.Width = tempWidth;
            
            this.linkLabelProjectKeywords.Top = this.textBoxName.Top + this.textBoxName.Height + heightMargin;
            // Starts the keyword column just past the horizontal midpoint of the client area.
            this.linkLabelProjectKeywords.Left = (this.ClientSize.Width / 2) + widthMargin;
            
            this.checkedListBoxProjectKeywords.AutoSize = false;

            // Both lists use margin rather than heightMargin below the Name box, and their heights
            // are fixed at 200 regardless of window height.
            this.checkedListBoxProjectKeywords.Top = this.textBoxName.Top + this.textBoxName.Height + margin;
            this.checkedListBoxProjectKeywords.Left = this.linkLabelProjectKeywords.Left + this.linkLabelProjectKeywords.Width + margin;
            // The keyword list stretches to the right edge, leaving twice the margin free.
            this.checkedListBoxProjectKeywords.Width = this.ClientSize.Width - this.checkedListBoxProjectKeywords.Left - (margin * 2);
            this.checkedListBoxProjectKeywords.Height = 200;
            // BringToFront keeps the lists above other controls where their starting positions
            // overlap.
            this.checkedListBoxProjectKeywords.BringToFront();

            this.labelProjectCategoryItemsRequired.Top = this.linkLabelProjectKeywords.Top;
            this.labelProjectCategoryItemsRequired.Left = widthMargin;
            this.linkLabelProjectCategoryItems.Top = this.linkLabelProjectKeywords.Top;
            this.linkLabelProjectCategoryItems.Left = this.labelName.Left;

            this.checkedListBoxProjectCategoryItems.AutoSize = false;
            
            this.checkedListBoxProjectCategoryItems.Top = this.textBoxName.Top + this.textBoxName.Height + margin;
            this.checkedListBoxProjectCategoryItems.Left = this.linkLabelProjectCategoryItems.Left + this.linkLabelProjectCategoryItems.Width + margin;
            // Sizes the category list to end margin pixels before the keyword link, so the two
            // columns never overlap.
            this.checkedListBoxProjectCategoryItems.Width = this.linkLabelProjectKeywords.Left - margin - this.checkedListBoxProjectCategoryItems.Left;
            this.checkedListBoxProjectCategoryItems.Height = 200;
            this.checkedListBoxProjectCategoryItems.BringToFront();
            
            // The rating row sits below the category list: for example, list top 36 plus height
            // 200 plus heightMargin 8 gives 244.
            this.labelProjectRating.Top = this.checkedListBoxProjectCategoryItems.Top + this.checkedListBoxProjectCategoryItems.Height + heightMargin;
            this.labelProjectRating.Left = this.labelName.Left;
            
            this.comboBoxProjectRating.Top = this.checkedListBoxProjectCategoryItems.Top + this.checkedListBoxProjectCategoryItems.Height + heightMargin;
            this.comboBoxProjectRating.Left = this.textBoxName.Left;
            this.comboBoxProjectRating.Width = this.checkedListBoxProjectCategoryItems.Width;

            this.labelDescription.Top = this.labelProjectRating.Top + this.labelProjectRating.Height + heightMargin;
            this.labelDescription.Left = this.labelName.Left;

            // The description box matches the Name box's left edge and width, so it spans both
            // columns.
            this.textBoxDescription.Top = this.comboBoxProjectRating.Top + this.comboBoxProjectRating.Height + heightMargin;
            this.textBoxDescription.Left = this.textBoxName.Left;
            this.textBoxDescription.Width = this.textBoxName.Width;

            this.labelLastUpdated.Top = this.textBoxDescription.Top + this.textBoxDescription.Height + heightMargin;
            // Last-updated goes in the right column, aligned with the keyword list and as wide as
            // it.
            this.labelLastUpdated.Left = this.linkLabelProjectKeywords.Left;

            this.textBoxLastUpdated.Top = this.textBoxDescription.Top + this.textBoxDescription.Height + heightMargin;
            this.textBoxLastUpdated.Left = this.checkedListBoxProjectKeywords.Left;
            this.textBoxLastUpdated.Width = this.checkedListBoxProjectKeywords.Width;

            this.labelRequiredText.Top = this.textBoxLastUpdated.Top + this.textBoxLastUpdated.Height + heightMargin;
            // The required-field note goes last, under the last-updated box, at the left margin.
            this.labelRequiredText.Left = this.widthMargin;
        }

        /// <summary>
        /// opens the category selection form
        /// </summary>
        public override void linkLabelProjectCategoryItems_Click(object sender, System.EventArgs e)
        {
            // Opens the category selection form only when the link is enabled and visible; the
            // controller's menu items are refreshed in every case, since the selection may have
            // changed the ticks.
            DialogResult dialogResult;

            if ((this.linkLabelProjectCategoryItems.Enabled) && (this.linkLabelProjectCategoryItems.Visible))
            {
                dialogResult = this.OpenCategoryItemAddEditItemViewForm(this.checkedListBoxProjectCategoryItems);
            }

            if (this.addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        /// <summary>
        /// opens the keyword selection form
        /// </summary>
        public override void linkLabelProjectKeywords_Click(object sender, System.EventArgs e)
        {
            // Same pattern as the category link, for the keyword selection form and list.
            DialogResult dialogResult;

            if ((this.linkLabelProjectKeywords.Enabled) && (this.linkLabelProjectKeywords.Visible))
            {
                dialogResult = this.OpenKeywordAddEditItemViewForm(this.checkedListBoxProjectKeywords);
            }
            if (this.addEditFormController != null)
            {
                addEditFormController.EnableMenuItems();
            }
        }

        #region public bool SetData()

        /// <summary>
        /// Copies the controller's current row into the controls: name and description are
        /// formatted for display, the rating id is turned into a display name, and the image fields
        /// go into hidden labels. It returns true in every case shown, including when there is no
        /// controller or row.
        /// </summary>
        public override bool SetData()
        {
            bool isSuccess = true;
            
            CommonFormatFunctions cff = new CommonFormatFunctions();

            Projects projectsDAO = new Projects();

            if (this.addEditFormController != null)
            {
                if (this.addEditFormController.currentDataRow != null)
                {
                    string projectNameText = cff.FormatStringForDisplay(this.addEditFormController.currentDataRow[projectsDAO.FIELD_PROJECTNAME].ToString());

                    string projectRatingText = "";
                    // A non-numeric rating id, such as an empty string from a null column, leaves
                    // the rating text empty, so no rating is selected.
                    if (IsNumber(this.addEditFormController.currentDataRow[projectsDAO.FIELD_PROJECTRATINGID].ToString()))
                    {
                        // The rating's display name is resolved through GetCategoryItemName using
                        // the rating id.
                        projectRatingText = this.addEditFormController.GetCategoryItemName(Convert.ToInt32(this.addEditFormController.currentDataRow[projectsDAO.FIELD_PROJECTRATINGID].ToString()));
                    }

                    string projectDescriptionText = cff.FormatStringForDisplay(this.addEditFormController.currentDataRow[projectsDAO.FIELD_PROJECTDESCRIPTION].ToString());

                    // The last-updated and image values are shown as stored, without display
                    // formatting.
                    string projectLastUpdatedText = this.addEditFormController.currentDataRow[projectsDAO.FIELD_PROJECTLASTUPDATED].ToString();

                    string projectImageFileName = this.addEditFormController.currentDataRow[projectsDAO.FIELD_PROJECTIMAGEFILENAME].ToString();
                    string projectEmbeddedImage = this.addEditFormController.currentDataRow[projectsDAO.FIELD_PROJECTEMBEDDEDIMAGE].ToString();

                    this.textBoxName.Text = projectNameText;
                    this.comboBoxProjectRating.SelectedItem = projectRatingText;
                    this.textBoxDescription.Text = projectDescriptionText;
                    this.textBoxLastUpdated.Text = projectLastUpdatedText;

                    // The image file name and embedded image are held in hidden labels so Save can
                    // send them back unchanged.
                    this.labelImageFileName.Text = projectImageFileName;
                    this.labelEmbeddedImage.Text = projectEmbeddedImage;

                    this.CurrentParentDisplayName = "";

                    // load module item category items
                    SetCategoryItemsData();
                    SetKeywordsData();
                }

            }

            cff = null;
            projectsDAO = null;

            return isSuccess;
        }

        #endregion // public bool SetData()
        
        /// <summary>
        /// Changes the selection only when both the box and the item text are present; a null box
        /// or a null or empty item leaves the current selection as it is.
        /// </summary>
        public void SetSelectedItem(System.Windows.Forms.ComboBox comboBox, string selectedItem)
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
        /// Clears and refills the rating box, preselecting the row's rating id. The id stays 0 in
        /// add mode or when the stored value is not numeric, and that 0 is what LoadRatingsComboBox
        /// receives.
        /// </summary>
        public override void LoadProjectRatingComboBox()
        {
            int currentRatingID;
            Projects projects; 

            if (this.addEditFormController != null)
            {
                this.addEditFormController.ClearComboBox(this.comboBoxProjectRating);
                currentRatingID = 0;
                if (this.addEditFormController.currentDataRow != null)
                {
                    projects = new Projects();
                
                    if (IsNumber(this.addEditFormController.currentDataRow[projects.FIELD_PROJECTRATINGID].ToString()))
                    {
                        currentRatingID = Convert.ToInt32(this.addEditFormController.currentDataRow[projects.FIELD_PROJECTRATINGID].ToString());
                    }

                    projects = null;
                }
                
                LoadRatingsComboBox(this.comboBoxProjectRating, currentRatingID); 
            }
        }

        /// <summary>
        /// Ticks the category list from the stored links. Each link's category id is looked up in
        /// categoryItemsDataTable to get its name, and the first list item with that exact text is
        /// ticked when the link is not deleted and unticked when it is. For example, a link to
        /// category 12 named "Design" with a deleted flag of false ticks the "Design" item. A link
        /// whose name matches no item changes nothing.
        /// </summary>
        public override void SetCategoryItemsData()
        {
            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.CategoryItems();
            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.ModuleItemCategoryItems();

            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemCategoryItemsDataTable != null)
            {
                foreach (System.Data.DataRow moduleItemCategoryItemsDataRow in moduleItemCategoryItemsDataTable.Rows)
                {
                    // The id column is read as text and converted, so a non-numeric value throws
                    // here.
                    int moduleItemCategoryItemCategoryItemID = Convert.ToInt32(moduleItemCategoryItemsDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    System.Data.DataRow findCurrentCategoryItemDataRow = categoryItems.Find(this.categoryItemsDataTable, moduleItemCategoryItemCategoryItemID);
                    string categoryItemsName = findCurrentCategoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();

                    if (this.checkedListBoxProjectCategoryItems != null)
                    {
                        for (int i = 0; i < this.checkedListBoxProjectCategoryItems.Items.Count; i++)
                        {
                            if (this.checkedListBoxProjectCategoryItems.Items[i].ToString() == categoryItemsName)
                            {
                                bool isItemDeleted = Convert.ToBoolean(moduleItemCategoryItemsDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());

                                // the checkbox is selected when the record is not deleted; the checked items list only displays the 'non-deleted' records, and is used to present the user the current selected items
                                this.checkedListBoxProjectCategoryItems.SetItemChecked(i, !isItemDeleted);
                                break;
                            }
                        }
                    }
                }
            }

            // Setting ticks raises ItemCheck; IsDirty is cleared afterwards so loading the links
            // leaves the form unchanged.
            IsDirty = false;

            categoryItems = null;
            moduleItemCategoryItems = null;
        }

        /// <summary>
        /// Keyword counterpart of SetCategoryItemsData: it fills moduleItemKeywordsDataTable, which
        /// TakeInSavedKeywords later uses as its baseline, ticks keywords by name from the stored
        /// links, and clears IsDirty at the end.
        /// </summary>
        public override void SetKeywordsData() {
            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Keywords keywords = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Keywords();
            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.ModuleItemKeywords moduleItemKeywords = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.ModuleItemKeywords();

            moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemKeywordsDataTable != null) {

                foreach (DataRow moduleItemKeywordsDataRow in moduleItemKeywordsDataTable.Rows) {
                    
                    // Same lookup as for categories.
                    int moduleItemKeywordKeywordID = Convert.ToInt32(moduleItemKeywordsDataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    DataRow findCurrentKeywordDataRow = keywords.Find(this.keywordsDataTable, moduleItemKeywordKeywordID);
                    string keywordsName = findCurrentKeywordDataRow[keywords.FIELD_KEYWORDNAME].ToString();
                    
                    if (this.checkedListBoxProjectKeywords != null) {
                        for (int i = 0; i < this.checkedListBoxProjectKeywords.Items.Count; i++) {
                            if (this.checkedListBoxProjectKeywords.Items[i].ToString() == keywordsName) {
                                // The first list item with a matching name is checked when its link
                                // is not deleted, then the search stops.
                                bool isItemDeleted = Convert.ToBoolean(moduleItemKeywordsDataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                                this.checkedListBoxProjectKeywords.SetItemChecked(i, !isItemDeleted);
                                break;
                            }
                        }
                    }
                }
            }

            IsDirty = false;
            
            keywords = null;
            moduleItemKeywords = null;
        }

        /// <summary>
        /// Takes in the project as another chart stored it: each field the user has not changed (it shows the
        /// row the form loaded) shows the stored value, one the user changed and has not saved keeps the
        /// user's, and the stored row becomes the form's, so its next Save keeps what the other chart stored.
        /// The form stays as changed as it was.
        /// </summary>
        public override void TakeInSavedData()
        {
            // Works only in edit mode: without a loaded row nothing is reloaded, and an empty
            // reload result leaves the form untouched.
            Projects projectsDAO = new Projects();
            CommonFormatFunctions cff = new CommonFormatFunctions();
            DataRow loadedDataRow = (this.addEditFormController != null) ? this.addEditFormController.currentDataRow : null;
            DataTable savedDataTable = (loadedDataRow != null) ? projectsDAO.Load(currentID) : null;
            DataRow savedDataRow = (savedDataTable != null && savedDataTable.Rows.Count > 0) ? savedDataTable.Rows[0] : null;

            if (savedDataRow != null)
            {
                // The dirty state is saved here because the text and rating changes below fire
                // change handlers; it is restored at the end.
                bool isDirty = IsDirty;
                // The name and description are shown formatted for display, the picture's labels as stored (as SetData does).
                Control[] controls = new Control[] { this.textBoxName, this.textBoxDescription, this.labelImageFileName, this.labelEmbeddedImage };
                string[] fieldNames = new string[] { projectsDAO.FIELD_PROJECTNAME, projectsDAO.FIELD_PROJECTDESCRIPTION, projectsDAO.FIELD_PROJECTIMAGEFILENAME, projectsDAO.FIELD_PROJECTEMBEDDEDIMAGE };
                // The name is set past its TextChanged, which titles the chart in front (UpdateTitles), another chart here.
                this.textBoxName.TextChanged -= new System.EventHandler(this.textBoxName_TextChanged);
                // For example, if the row loaded "Alpha" and storage now holds "Beta", a box still
                // showing "Alpha" becomes "Beta", while a box where the user typed "Gamma" keeps
                // "Gamma".
                for (int i = 0; i < controls.Length; i++)
                {
                    string loadedText = loadedDataRow[fieldNames[i]].ToString();
                    string savedText = savedDataRow[fieldNames[i]].ToString();
                    // The text boxes are compared in display format, matching how SetData filled
                    // them; the hidden labels are compared raw.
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
                // The handler is reattached right after the loop, so later edits by the user
                // update titles again.
                this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);

                // Non-numeric rating ids count as 0 on both sides, so a row with no rating
                // compares equal to another with no rating.
                int loadedRatingID = IsNumber(loadedDataRow[projectsDAO.FIELD_PROJECTRATINGID].ToString()) ? Convert.ToInt32(loadedDataRow[projectsDAO.FIELD_PROJECTRATINGID].ToString()) : 0;
                int savedRatingID = IsNumber(savedDataRow[projectsDAO.FIELD_PROJECTRATINGID].ToString()) ? Convert.ToInt32(savedDataRow[projectsDAO.FIELD_PROJECTRATINGID].ToString()) : 0;
                // The shown rating is converted back to an id by its name; an empty selection
                // counts as 0.
                int shownRatingID = (this.comboBoxProjectRating.SelectedItem != null) ? this.addEditFormController.GetRatingID(this.comboBoxProjectRating.SelectedItem.ToString()) : 0;
                // The box is reloaded only when the user left the loaded rating in place and the
                // stored rating differs. For example, with loaded 3, shown 3 and stored 5, the box
                // is refilled with 5 selected; if the user had picked 4, it stays 4.
                if (shownRatingID == loadedRatingID && savedRatingID != loadedRatingID)
                {
                    // The box keeps its width, which the fill sets to the pictures' width.
                    int ratingWidth = this.comboBoxProjectRating.Width;
                    ClearComboBox(this.comboBoxProjectRating);
                    LoadRatingsComboBox(this.comboBoxProjectRating, savedRatingID);
                    this.comboBoxProjectRating.Width = ratingWidth;
                }

                // Last updated always takes the stored value, because its box is disabled and the
                // user cannot change it.
                this.textBoxLastUpdated.Text = savedDataRow[projectsDAO.FIELD_PROJECTLASTUPDATED].ToString();
                // Making the stored row the controller's row makes it the baseline for the next
                // comparison and the row the next Save starts from.
                this.addEditFormController.currentDataRow = savedDataRow;
                IsDirty = isDirty;
            }

            projectsDAO = null;
            cff = null;
        }

        /// <summary>
        /// After a reload of the keyword list: each keyword the user has not ticked or unticked (ticked as the
        /// links the form loaded have it) takes the link as stored (File > Import's), as the categories do in
        /// TakeInSavedCategoryItems; a tick the user changed and has not saved stays.
        /// </summary>
        public override void TakeInSavedKeywords()
        {
            // Each list item's keyword is found by name, and two filtered selects then say whether
            // the old and the new link tables hold an undeleted link for that keyword id. A tick
            // is replaced only where it still equals the old answer. The dirty state is restored
            // at the end.
            bool wasDirty = IsDirty;
            Keywords keywords = new Keywords();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            DataTable loadedLinksDataTable = this.moduleItemKeywordsDataTable;
            // The previous table is kept before this field is replaced, so it can serve as the
            // baseline below.
            this.moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

            for (int i = 0; i < this.checkedListBoxProjectKeywords.Items.Count; i++)
            {
                // The lookup is by item text in the controller's keyword table; items whose name
                // is not found keep their tick.
                DataRow keywordRow = keywords.Find(this.addEditFormController.keywordsDataTable, this.checkedListBoxProjectKeywords.Items[i].ToString());
                if (keywordRow != null)
                {
                    // Columns are converted in the expression so the comparison works whatever
                    // type they were loaded as. For keyword id 7 the filter matches rows whose
                    // keyword id is 7 and whose deleted flag is false.
                    string linkFilter = "Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordRow[keywords.FIELD_KEYWORDID]
                        + " AND Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false";
                    // Example: an item ticked when the old table had an undeleted link for it is
                    // unchanged by the user, so it takes the new table's answer. An item the user
                    // ticked with no old link does not match and keeps the user's tick. A null old
                    // table counts as having no links.
                    if (this.checkedListBoxProjectKeywords.GetItemChecked(i) == (loadedLinksDataTable != null && loadedLinksDataTable.Select(linkFilter).Length > 0))
                    {
                        this.checkedListBoxProjectKeywords.SetItemChecked(i, this.moduleItemKeywordsDataTable.Select(linkFilter).Length > 0);
                    }
                }
            }

            IsDirty = wasDirty;
        }

        #region public bool validateForm()

		/// <summary>
		/// Checks only that the Name box is not empty. On failure it focuses the box and shows one
		/// message box. A name of spaces passes, because the comparison is with the empty string
		/// exactly.
		/// </summary>
		public override bool validateForm()
		{
            bool isSuccess = true;

            CommonFormFunctions formfunctions = new CommonFormFunctions();
            
            string message = "";

            if (this.textBoxName.Text == "") {
                isSuccess = false;
                message = "You must enter a Name.";
                this.textBoxName.Focus();
            }

            if (message != "") {
                formfunctions.MsgBox(this, message, "", MessageBoxButtons.OK);
            }

            formfunctions = null;

			return isSuccess;
		}

        #endregion // public bool validateForm()

        /// <summary>
        /// Hands the control values and the lists to the controller to store. On success it takes
        /// the controller's id and clears the dirty flag; on failure it shows either the
        /// duplicate-name message or a generic one, never both. It returns whether the controller
        /// reported success.
        /// </summary>
        public override bool Save()
        {
            bool isSuccess = false;
            bool isAdd = false;

            string name;
            int projectRatingID = 0;    
            string projectRatingName = ""; 
            string imageFileName;  
            string embeddedImage;  
            string description;

            Projects projectDAO;
            DataRow projectDataRow;
            
            // An id of 0 marks a record that has not been stored yet.
            if (currentID == 0) {
                isAdd = true;
            }

            name = this.textBoxName.Text;

            // With no rating selected, the rating name stays empty and the id stays 0.
            if (this.comboBoxProjectRating.SelectedItem != null) {
                projectRatingName = this.comboBoxProjectRating.SelectedItem.ToString();
                projectRatingID = this.addEditFormController.GetRatingID(projectRatingName);
            }

            imageFileName = this.labelImageFileName.Text;
            embeddedImage = this.labelEmbeddedImage.Text;
            description = this.textBoxDescription.Text;

            if (this.addEditFormController != null) {
                // The controller receives the rating by name and the lists and rating box
                // themselves, and reads the ticks and selection from them.
                isSuccess = this.addEditFormController.Save(name, imageFileName, embeddedImage, projectRatingName, 
                    description, checkedListBoxProjectCategoryItems, checkedListBoxProjectKeywords, this.comboBoxProjectRating);
                
                if (isSuccess) {
                    // After an add, the controller's id is the new record's id, so later saves
                    // from this form go to the same record.
                    this.currentID = this.addEditFormController.currentID;
                    IsDirty = false;
                }
                else {
                    // The controller reports whether the failure was a name clash; the message
                    // names the project that was entered.
                    isDuplicate = addEditFormController.isDuplicate;
                    if (isDuplicate) {
                        string displayMessage;
                        string displayCaption;

                        displayCaption = "Duplicate Entry";
                        displayMessage = "There is already a project named " + name + ".  Please choose a different name.";

                        this.addEditFormController.DisplayMessage(displayMessage, displayCaption, MessageBoxButtons.OK);
                    }
                }
            }

            // After a successful save the stored last-updated time is reread and shown, as long as
            // the record can be found by its id.
            if (isSuccess) {
                projectDAO = new Projects();

                if (currentID != 0) {
                    projectDataRow = projectDAO.Find(currentID);
                
                    if (projectDataRow != null) {
                        this.textBoxLastUpdated.Text = projectDataRow[projectDAO.FIELD_PROJECTLASTUPDATED].ToString();
                    }
                    projectDataRow = null;
                }
                projectDAO = null;
            }
            else {
                // The generic failure message is shown only when the failure was not a duplicate,
                // which already got its own message above.
                if (!isDuplicate) 
                {
                    string displayMessage;
                    string displayCaption;

                    displayMessage = "There was a problem saving the record.";
                    displayCaption = "Record Not Saved";
                    this.DisplayMessage(displayMessage, displayCaption);
                    isSuccess = false;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Checks the required fields in order and stops at the first failure: a name first, then
        /// at least one ticked category. For example, an empty name with no categories ticked
        /// reports only the missing name. On failure it shows the message and focuses the offending
        /// control.
        /// </summary>
        public override bool ValidateRequiredFields()
        {
            bool isSuccess = false;

            string displayMessage = "";
            string displayCaption = "Missing Required Field";
            System.Windows.Forms.Control focusControl = null;

            if (this.textBoxName.Text == "")
            {
                displayMessage = "You must enter a Name.";
                focusControl = this.textBoxName;
                isSuccess = false;
            }
            else
            {
                isSuccess = true;
            }

            // The category check runs only after the name passed; a missing list leaves the result
            // true.
            if (isSuccess)
            {
                if (this.checkedListBoxProjectCategoryItems != null)
                {
                    if (this.checkedListBoxProjectCategoryItems.CheckedIndices.Count == 0)
                    {
                        displayMessage = "You must check at least one Category.";
                        focusControl = this.checkedListBoxProjectCategoryItems;
                        isSuccess = false;
                    }
                    else
                    {
                        isSuccess = true;
                    }
                }
            }

            if (!isSuccess)
            {
                DisplayMessage(displayMessage, displayCaption);
                focusControl.Focus();
            }

            return isSuccess;
        }

        /// <summary>
        /// Fills pageHeaderRows, a grid with one row per printed line and four columns: text, font
        /// name, font size and font style, with sizes and styles stored as strings. Every row
        /// starts blank in the default font, then row 1 gets the project name in bold at the large
        /// size, and rows 2 and 8 get lines of underscores.
        /// </summary>
        public override void setHeaderInfo()
        {
            string blankRow = ""; // initialize value to empty string
            string underBarRow = "_";
            char underBarChar = Convert.ToChar(underBarRow);

            int rowColumnIndex = 0;
            int fontNameColumnIndex = 1;
            int fontSizeColumnIndex = 2;
            int fontStyleColumnIndex = 3;

            string pageFontName = "";
            decimal pageFontSize = 0;
            string pageFontSizeLarge;
            string pageFontSizeMediumLarge;

            if (currentModule != null) {
                if (currentModule.systemPreference != null) {
                    // Without a module or system preference, the font name stays empty and the
                    // size stays 0.
                    pageFontName = currentModule.systemPreference.DefaultFontName;
                    pageFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // The ten rows are filled exactly by the ten steps below (indices 0 to 9).
            pageHeaderRowsCount = 10;
            pageHeaderRows = new string[pageHeaderRowsCount, 4]; // init the page header rows index

            for (int currentRowCounter = 0; currentRowCounter < pageHeaderRowsCount; currentRowCounter++) {

                pageHeaderRows[currentRowCounter, rowColumnIndex] = blankRow;

                pageHeaderRows[currentRowCounter, fontNameColumnIndex] = pageFontName;
                pageHeaderRows[currentRowCounter, fontSizeColumnIndex] = Convert.ToString(pageFontSize);
                pageHeaderRows[currentRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);

            }

            int pageHeaderRowCounter = 0;
            // The large size is the default size times the multiplier: for example, 10 times 1.5
            // prints at 15.
            pageFontSizeLarge = Convert.ToString(pageFontSize * Convert.ToDecimal(largeMultiplier));
            pageFontSizeMediumLarge = Convert.ToString(pageFontSize * Convert.ToDecimal(mediumLargeMultiplier));

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = blankRow;
            pageHeaderRowCounter++;

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = this.textBoxName.Text;
            pageHeaderRows[pageHeaderRowCounter, fontSizeColumnIndex] = pageFontSizeLarge;
            pageHeaderRows[pageHeaderRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Bold);
            pageHeaderRowCounter++;

            // PadRight fills the one-underscore string out to 150 underscores, making a rule line.
            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = underBarRow.PadRight(150, underBarChar);
            pageHeaderRowCounter++;

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = blankRow;
            pageHeaderRowCounter++;

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = blankRow;
            pageHeaderRowCounter++;

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = blankRow;
            pageHeaderRowCounter++;

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = blankRow;
            pageHeaderRowCounter++;

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = blankRow;
            pageHeaderRowCounter++;

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = underBarRow.PadRight(150, underBarChar);
            pageHeaderRowCounter++;

            pageHeaderRows[pageHeaderRowCounter, rowColumnIndex] = blankRow;
            pageHeaderRowCounter++;
        }

        /// <summary>
        /// Fills two parallel grids, labels and values, with the same four columns as the header:
        /// each label row pairs with the value row of the same index. Labels are bold and values
        /// regular, both at the medium-large size. Rows are name, categories, keywords, rating,
        /// description and last updated, separated by blank rows.
        /// </summary>
        public override void setPageDataInfo()
        {
            string blankRow = ""; // initialize value to empty string
            string underBarRow = "_";
            char underBarChar = Convert.ToChar(underBarRow);
            CommonFormFunctions commonformfunctions = new CommonFormFunctions();

            int rowColumnIndex = 0;
            int fontNameColumnIndex = 1;
            int fontSizeColumnIndex = 2;
            int fontStyleColumnIndex = 3;

            string pageFontName = "";
            decimal pageFontSize = 0;
            string pageFontSizeLarge;
            string pageFontSizeMediumLarge;

            if (currentModule != null) {
                if (currentModule.systemPreference != null) {
                    pageFontName = currentModule.systemPreference.DefaultFontName;
                    pageFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Only indices 0 to 14 are set below; rows 15 to 22 keep the blank text and default
            // font set by the loop.
            pageDataRowsCount = 23;
            pageDataLabelRows = new string[pageDataRowsCount, 4]; // init the page data label rows index
            pageDataValueRows = new string[pageDataRowsCount, 4]; // init the page data value rows index

            for (int currentRowCounter = 0; currentRowCounter < pageDataRowsCount; currentRowCounter++) {
                pageDataLabelRows[currentRowCounter, rowColumnIndex] = blankRow;
                pageDataLabelRows[currentRowCounter, fontNameColumnIndex] = pageFontName;
                pageDataLabelRows[currentRowCounter, fontSizeColumnIndex] = Convert.ToString(pageFontSize);
                pageDataLabelRows[currentRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);

                pageDataValueRows[currentRowCounter, rowColumnIndex] = blankRow;
                pageDataValueRows[currentRowCounter, fontNameColumnIndex] = pageFontName;
                pageDataValueRows[currentRowCounter, fontSizeColumnIndex] = Convert.ToString(pageFontSize);
                pageDataValueRows[currentRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);
            }

            int pageDataRowCounter = 0;
            pageFontSizeLarge = Convert.ToString(pageFontSize * Convert.ToDecimal(largeMultiplier));
            pageFontSizeMediumLarge = Convert.ToString(pageFontSize * Convert.ToDecimal(mediumLargeMultiplier));

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = this.labelName.Text + "  ";
            pageDataLabelRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataLabelRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Bold);

            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = this.textBoxName.Text;
            pageDataValueRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataValueRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            string projectCategoryItem = "";
            // Ticked categories are joined with a line break after each, for example "Design" and
            // "Web" give "Design", newline, "Web", newline; no ticks give an empty value.
            for (int i = 0; i < this.checkedListBoxProjectCategoryItems.CheckedItems.Count; i++)
            {
                projectCategoryItem = projectCategoryItem + this.checkedListBoxProjectCategoryItems.CheckedItems[i].ToString() + Environment.NewLine;
            }

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = this.linkLabelProjectCategoryItems.Text;
            pageDataLabelRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataLabelRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Bold);

            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = projectCategoryItem;
            pageDataValueRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataValueRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            // Ticked keywords are joined the same way as the categories.
            string projectKeyword = "";
            for (int i = 0; i < this.checkedListBoxProjectKeywords.CheckedItems.Count; i++)
            {
                projectKeyword = projectKeyword + this.checkedListBoxProjectKeywords.CheckedItems[i].ToString() + Environment.NewLine;
            }

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = this.linkLabelProjectKeywords.Text + "  ";
            pageDataLabelRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataLabelRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Bold);

            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = projectKeyword;
            pageDataValueRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataValueRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = this.labelProjectRating.Text + "  ";
            pageDataLabelRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataLabelRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Bold);
            
            string projectRatingName = "";
            string modifiedImageFlePath = "";

            // The rating's image file name is looked up by the selected rating name; no selection
            // or no matching rating leaves the value as just the name, or empty.
            if (this.comboBoxProjectRating != null) {
                if (this.comboBoxProjectRating.SelectedItem != null) {
                    projectRatingName = this.comboBoxProjectRating.SelectedItem.ToString();

                    string tempImageFileName = "";    
                    Ratings ratingsDAO = new Ratings();
                    DataRow ratingsDataRow = ratingsDAO.Find(projectRatingName);
                    if (ratingsDataRow != null) {
                        tempImageFileName = ratingsDataRow[ratingsDAO.FIELD_RATINGIMAGEFILENAME].ToString();
                        String filePath = "";

                        if (currentModule != null)
                        {
                            if (currentModule.systemConfig_System != null)
                            {
                                // Without a module or system configuration, the file path stays
                                // empty and the image file name is used alone.
                                filePath = currentModule.systemConfig_System.Directory_Program;
                            }
                        }
                        // When a rating image is found, the value becomes the encoded image path,
                        // a semicolon, then the rating name, so the printer can show the image
                        // beside the name. A rating with no image prints its name.
                        if (tempImageFileName != "") {
                            // The program directory is joined to the file name with no separator
                            // added.
                            modifiedImageFlePath = commonformfunctions.EncodeResource(filePath + tempImageFileName, "System.Image");
                        }
                    }
                    ratingsDAO = null;
                }
            }

            // An empty encoded path means no image was found, so only the rating name is printed.
            if (modifiedImageFlePath == "") {
                pageDataValueRows[pageDataRowCounter, rowColumnIndex] = projectRatingName;
            }
            else {
                pageDataValueRows[pageDataRowCounter, rowColumnIndex] = modifiedImageFlePath + ";" + projectRatingName;
            }

            pageDataValueRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataValueRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            // The description is printed as typed, without display formatting.
            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = this.labelDescription.Text + "  ";
            pageDataLabelRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataLabelRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Bold);

            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = this.textBoxDescription.Text;
            pageDataValueRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataValueRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = this.labelLastUpdated.Text + "  ";
            pageDataLabelRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataLabelRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Bold);

            // The value printed is what the disabled box shows, including the time set after a
            // successful Save.
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = this.textBoxLastUpdated.Text;
            pageDataValueRows[pageDataRowCounter, fontSizeColumnIndex] = pageFontSizeMediumLarge;
            pageDataValueRows[pageDataRowCounter, fontStyleColumnIndex] = Convert.ToString(FontStyle.Regular);
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            pageDataLabelRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataValueRows[pageDataRowCounter, rowColumnIndex] = blankRow;
            pageDataRowCounter++;

            commonformfunctions = null;
        }

        /// <summary>
        /// Called once per printed page. It rebuilds the header and data grids each time, creates
        /// the print view on the first page with the grids and dialogs, and passes each page to it.
        /// </summary>
        public override void Print(object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings) {
            this.setHeaderInfo();
            this.setPageDataInfo();

            // The view is created only when none exists, so the pages of one job share one print
            // view.
            if (this.addEditFormPrintView == null) {
                this.addEditFormPrintView = new AddEditFormPrintView(this, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, this.pageHeaderRows, this.pageDataLabelRows, pageDataValueRows, currentModule);
            }

            addEditFormPrintView.Print(sender, e);
            
            // Once the print view reports no more pages, the reference is dropped so the next job
            // starts with a new view and fresh grids.
            if (!e.HasMorePages) {
                addEditFormPrintView = null;
            }
        }
    }
}
