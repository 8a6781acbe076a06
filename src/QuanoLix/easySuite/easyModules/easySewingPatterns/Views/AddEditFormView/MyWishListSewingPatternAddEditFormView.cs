/*
 * Shows a wish-list entry for a sewing pattern in an add/edit form, loads it from and saves it to
 * the database, and prints it. Both constructors store the id, parent form and module, and each
 * creates a controller that does the data access. On load, the controller fills the pattern combo
 * and the category and keyword lists, while this view fills the size and rating combos. The
 * controller's current row then decides between Add mode and Edit mode, and in Edit mode SetData
 * copies the row into the controls. Save passes the control values to the controller and then
 * refreshes the module's panel and charts. Print builds header and page-data string grids and
 * hands them to a print view that lives for one print job.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Resources;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView
{
    /// <summary>
    /// Creates the AddEditFormView form used for editing wish list sewing patterns
    /// </summary>
    public class MyWishListSewingPatternAddEditFormView : IAddEditFormView
    {
		/// <summary>
		/// Passed to errorLogger as the module name when AddEditFormView_Load catches an exception.
		/// </summary>
		private const string MODULENAME = "MyWishListSewingPatternAddEditFormView.cs";
	
		/// <summary>
		/// Filled by SetCategoryItemsData with the category links of the current item; each row
		/// gives a category item id and a deleted flag.
		/// </summary>
		public DataTable moduleItemCategoryItemsDataTable;
		/// <summary>
		/// Filled by SetKeywordsData with the keyword links of the current item; each row gives a
		/// keyword id.
		/// </summary>
		public DataTable moduleItemKeywordsDataTable;
		/// <summary>
		/// Created on the first Print call of a job and reused for the following pages. It is set
		/// back to null after the last page, so the next job builds a new one.
		/// </summary>
		public AddEditFormPrintView addEditFormPrintView;
		public string delimStr = ",";

		/// <summary>
		/// The constructor for the AddEditFormView form.
		/// </summary>
		/// <param name="currentid">the primary key of the selected item.</param>
		///	<param name="mdiparent">the mdiParent form of the application</param>
		///	<param name="currentmodule">the currentModule</param>
		public MyWishListSewingPatternAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule)
		{
			// Builds the controls first, so every control field exists before the load and layout
			// code uses it.
			InitializeComponent();
	
			this.currentID = currentid;
			this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
			// currentModuleID is set only when a module is given; otherwise it keeps its earlier
			// value. SetCategoryItemsData and SetKeywordsData use it to load the links.
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}

			// The controller gets the same id, parent and module. Load, SetData and Save all go
			// through it, and the controller's currentDataRow, not this view's, decides between
			// Add and Edit mode.
			addEditFormController = new MyWishListSewingPatternAddEditFormController(currentid, mdiparent, currentmodule);
		}

		/// <summary>
		/// The constructor for the AddEditFormView form.
		/// </summary>
		/// <param name="currentid">the primary key of the selected item.</param>
		///	<param name="mdiparent">the mdiParent form of the application</param>
		///	<param name="currentmodule">the currentModule</param>
		///	<param name="currentdatarow">the currently selected data row</param>
		public MyWishListSewingPatternAddEditFormView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
		{
			InitializeComponent();
	
			this.currentID = currentid;
			this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}

			// This overload also keeps the passed row in the view's own currentDataRow. Load and
			// SetData still read the controller's row instead.
			this.currentDataRow = currentdatarow;
			addEditFormController = new MyWishListSewingPatternAddEditFormController(currentid, mdiparent, currentmodule);
		}

        /// <summary>
        /// Initializes the controls on the form MyWishListSewingPatternAddEditFormView
        /// </summary>
        /// <returns>void</returns>
        public override void InitializeComponent()
        {
			ResourceManager resources = new ResourceManager(typeof(MyWishListSewingPatternAddEditFormView));

			this.labelSewingPatternRequired = new Label();
			this.labelSewingPattern = new Label();
			this.comboBoxSewingPattern = new ComboBox();
			this.labelAmount = new Label();
			this.numericUpDownAmount = new NumericUpDown();
			this.labelSewingSize = new Label();
			this.comboBoxSewingSize = new ComboBox();
			this.labelSewingPatternRating = new Label();
			this.comboBoxSewingPatternRating = new ComboBoxExView();
			this.labelSewingPatternCategoryItemsRequired = new Label();
			this.linkLabelSewingPatternCategoryItems = new LinkLabel();
			this.checkedListBoxSewingPatternCategoryItems = new CheckedListBox();
			this.linkLabelSewingPatternKeywords = new LinkLabel();
			this.checkedListBoxSewingPatternKeywords = new CheckedListBox();
			this.labelLastUpdated = new Label();
			this.textBoxLastUpdated = new TextBox();
			this.labelDescription = new Label();
			this.textBoxDescription = new TextBox();
			this.labelRequiredText = new Label();
			this.labelImageFileName = new Label();
			this.labelEmbeddedImage = new Label();

			this.SuspendLayout();

			this.labelSewingPatternRequired.Location = new Point(2, 10);
			this.labelSewingPatternRequired.Name = "labelSewingPatternRequired";
			this.labelSewingPatternRequired.Size = new Size(6, 17);
			this.labelSewingPatternRequired.TabIndex = 0;
			this.labelSewingPatternRequired.Text = "*";
			this.labelSewingPatternRequired.ForeColor = Color.Red;
			this.labelSewingPatternRequired.Visible = true;
			this.labelSewingPatternRequired.AutoSize = true;
				
			this.labelSewingPattern.Location = new Point(8, 10);
			this.labelSewingPattern.Name = "labelSewingPattern";
			this.labelSewingPattern.Size = new Size(80, 17);
			this.labelSewingPattern.TabIndex = 1;
			this.labelSewingPattern.Text = "Name:";
			this.labelSewingPattern.Visible = true;
			this.labelSewingPattern.AutoSize = true;

		    this.comboBoxSewingPattern.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSewingPattern.ItemHeight = 13;
			this.comboBoxSewingPattern.Location = new Point(88, 276);
			this.comboBoxSewingPattern.Name = "comboBoxSewingPattern";
			this.comboBoxSewingPattern.Size = new Size(240, 21);
			this.comboBoxSewingPattern.TabIndex = 7;
			this.comboBoxSewingPattern.Text = "";
			this.comboBoxSewingPattern.Visible = true;
			this.comboBoxSewingPattern.SelectedIndexChanged += new EventHandler(comboBoxSewingPattern_SelectedIndexChanged);
			this.comboBoxSewingPattern.AutoSize = true;
				
				
			this.labelAmount.Location = new Point(8, 10);
			this.labelAmount.Name = "labelAmount";
			this.labelAmount.Size = new Size(80, 17);
			this.labelAmount.TabIndex = 1;
			this.labelAmount.Text = "Amount:";
			this.labelAmount.Visible = true;
			this.labelAmount.AutoSize = true;
	
			this.numericUpDownAmount.Location = new Point(88, 36);
			this.numericUpDownAmount.Name = "numericUpDownAmount";
			this.numericUpDownAmount.Size = new Size(240, 20);
			this.numericUpDownAmount.TabIndex = 3;
			this.numericUpDownAmount.Text = "";
			this.numericUpDownAmount.Visible = true;
			this.numericUpDownAmount.ValueChanged += new EventHandler(this.numericUpDownAmount_ValueChanged);
			this.numericUpDownAmount.AutoSize = true;
				
				
			this.labelSewingSize.Location = new Point(8, 10);
			this.labelSewingSize.Name = "labelSewingSize";
			this.labelSewingSize.Size = new Size(80, 17);
			this.labelSewingSize.TabIndex = 1;
			this.labelSewingSize.Text = "Name:";
			this.labelSewingSize.Visible = true;
			this.labelSewingSize.AutoSize = true;

		    this.comboBoxSewingSize.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSewingSize.ItemHeight = 13;
			this.comboBoxSewingSize.Location = new Point(88, 276);
			this.comboBoxSewingSize.Name = "comboBoxSewingSize";
			this.comboBoxSewingSize.Size = new Size(240, 21);
			this.comboBoxSewingSize.TabIndex = 7;
			this.comboBoxSewingSize.Text = "";
			this.comboBoxSewingSize.Visible = true;
			this.comboBoxSewingSize.SelectedIndexChanged += new EventHandler(comboBoxSewingSize_SelectedIndexChanged);
			this.comboBoxSewingSize.AutoSize = true;
				
				
			
			this.labelSewingPatternCategoryItemsRequired.Location = new Point(2, 64);
			this.labelSewingPatternCategoryItemsRequired.Name = "labelSewingPatternCategoryItemsRequired";
			this.labelSewingPatternCategoryItemsRequired.Size = new Size(6, 17);
			this.labelSewingPatternCategoryItemsRequired.TabIndex = 7;
			this.labelSewingPatternCategoryItemsRequired.Text = "*";
			this.labelSewingPatternCategoryItemsRequired.ForeColor = Color.Red;
			this.labelSewingPatternCategoryItemsRequired.Visible = true;
			this.labelSewingPatternCategoryItemsRequired.AutoSize = true;

			this.linkLabelSewingPatternCategoryItems.Location = new Point(8, 64);
			this.linkLabelSewingPatternCategoryItems.Name = "linkLabelSewingPatternCategoryItems";
			this.linkLabelSewingPatternCategoryItems.Size = new Size(80, 17);
			this.linkLabelSewingPatternCategoryItems.TabIndex = 8;
			this.linkLabelSewingPatternCategoryItems.Text = "Categories:";
			this.linkLabelSewingPatternCategoryItems.Visible = true;
			this.linkLabelSewingPatternCategoryItems.Click += new EventHandler(this.linkLabelSewingPatternCategoryItems_Click);
			this.linkLabelSewingPatternCategoryItems.AutoSize = true;
	
			this.checkedListBoxSewingPatternCategoryItems.Location = new Point(88, 64);
			this.checkedListBoxSewingPatternCategoryItems.Name = "checkedListBoxSewingPatternCategoryItems";
			this.checkedListBoxSewingPatternCategoryItems.Size = new Size(240, 210);
			this.checkedListBoxSewingPatternCategoryItems.TabIndex = 9;
			this.checkedListBoxSewingPatternCategoryItems.Text = "";
			this.checkedListBoxSewingPatternCategoryItems.Visible = true;
			this.checkedListBoxSewingPatternCategoryItems.CheckOnClick = true;
			this.checkedListBoxSewingPatternCategoryItems.MouseUp += new MouseEventHandler(this.checkedListBoxSewingPatternCategoryItems_MouseUp);
			this.checkedListBoxSewingPatternCategoryItems.ItemCheck += new ItemCheckEventHandler(checkedListBoxSewingPatternCategoryItems_ItemCheck);
			this.checkedListBoxSewingPatternCategoryItems.AutoSize = true;
				
			
			this.linkLabelSewingPatternKeywords.Location = new Point(8, 64);
			this.linkLabelSewingPatternKeywords.Name = "linkLabelSewingPatternKeywords";
			this.linkLabelSewingPatternKeywords.Size = new Size(80, 17);
			this.linkLabelSewingPatternKeywords.TabIndex = 10;
			this.linkLabelSewingPatternKeywords.Text = "Keywords:";
			this.linkLabelSewingPatternKeywords.Visible = true;
			this.linkLabelSewingPatternKeywords.Click += new EventHandler(this.linkLabelSewingPatternKeywords_Click);
			this.linkLabelSewingPatternKeywords.AutoSize = true;
	
			this.checkedListBoxSewingPatternKeywords.Location = new Point(88, 62);
			this.checkedListBoxSewingPatternKeywords.Name = "checkedListBoxSewingPatternKeywords";
			this.checkedListBoxSewingPatternKeywords.Size = new Size(240, 210);
			this.checkedListBoxSewingPatternKeywords.TabIndex = 11;
			this.checkedListBoxSewingPatternKeywords.Text = "";
			this.checkedListBoxSewingPatternKeywords.Visible = true;
			this.checkedListBoxSewingPatternKeywords.CheckOnClick = true;
			this.checkedListBoxSewingPatternKeywords.MouseUp += new MouseEventHandler(this.checkedListBoxSewingPatternKeywords_MouseUp);
			this.checkedListBoxSewingPatternKeywords.ItemCheck += new ItemCheckEventHandler(checkedListBoxSewingPatternKeywords_ItemCheck);
			this.checkedListBoxSewingPatternKeywords.AutoSize = true;
				
			
			this.labelSewingPatternRating.Location = new Point(8, 278);
			this.labelSewingPatternRating.Name = "labelSewingPatternRating";
			this.labelSewingPatternRating.Size = new Size(80, 17);
			this.labelSewingPatternRating.TabIndex = 12;
			this.labelSewingPatternRating.Text = "Rating:";
			this.labelSewingPatternRating.Visible = true;
			this.labelSewingPatternRating.AutoSize = true;

		    this.comboBoxSewingPatternRating.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSewingPatternRating.ItemHeight = 13;
			this.comboBoxSewingPatternRating.Location = new Point(88, 276);
			this.comboBoxSewingPatternRating.Name = "comboBoxSewingPatternRating";
			this.comboBoxSewingPatternRating.Size = new Size(240, 21);
			this.comboBoxSewingPatternRating.TabIndex = 13;
			this.comboBoxSewingPatternRating.Text = "";
			this.comboBoxSewingPatternRating.Visible = true;
			this.comboBoxSewingPatternRating.SelectedIndexChanged += new EventHandler(comboBoxSewingPatternRating_SelectedIndexChanged);
			this.comboBoxSewingPatternRating.AutoSize = true;
				
				
			
			this.labelDescription.Location = new Point(8, 311);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new Size(80, 17);
			this.labelDescription.TabIndex = 14;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			this.labelDescription.AutoSize = true;

            this.textBoxDescription.Location = new Point(88, 309);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = ScrollBars.Both;
			this.textBoxDescription.Size = new Size(240, 63);
			this.textBoxDescription.TabIndex = 15;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			this.textBoxDescription.TextChanged += new EventHandler(this.textBoxDescription_TextChanged);
			this.textBoxDescription.AutoSize = true;
				
				
			
			this.labelLastUpdated.Location = new Point(8, 379);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new Size(80, 17);
			this.labelLastUpdated.TabIndex = 16;
			this.labelLastUpdated.Text = "Last Updated:";
			this.labelLastUpdated.Visible = true;
			this.labelLastUpdated.AutoSize = true;

            this.textBoxLastUpdated.Location = new Point(88, 379);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 17;
			this.textBoxLastUpdated.Visible = true;
			this.textBoxLastUpdated.Enabled = false;
			this.textBoxLastUpdated.AutoSize = true;
				
				
			
			this.labelImageFileName.Location = new Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new Size(80, 17);
			this.labelImageFileName.TabIndex = 18;
			this.labelImageFileName.Visible = false;
			
			this.labelEmbeddedImage.Location = new Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 19;
			this.labelEmbeddedImage.Visible = false;
			
			this.labelRequiredText.Location = new Point(2, 379);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new Size(100, 17);
			this.labelRequiredText.TabIndex = 20;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
			this.labelRequiredText.Visible = true;
			this.labelRequiredText.AutoSize = true;
				
	
	        this.ClientSize = new Size(336, 228);
            this.Controls.Add(this.labelSewingPatternRequired);
            this.Controls.Add(this.labelSewingPattern);
            this.Controls.Add(this.comboBoxSewingPattern);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.numericUpDownAmount);
            this.Controls.Add(this.labelSewingSize);
            this.Controls.Add(this.comboBoxSewingSize);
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
	        this.Name = "MyWishListSewingPatternAddEditFormView";
	        this.Text = "Add/Edit SewingPattern";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Performs actions that need to be run right after the form is loaded.
		/// Does things like setting the form to new item mode and setting 
		/// focus to the first textBox on the form.
		/// </summary>
		/// <param name="sender">The object that is calling this method (the AddEditFormView).</param>
		/// <param name="e">The EventArgs parameter</param>
		/// <returns>void</returns>
		public override void AddEditFormView_Load(object sender, EventArgs e)
		{
			// Any exception during loading is logged and not rethrown. The form then stays open
			// with whatever had been filled before the failure.
			try
			{

				bool bSetData = false;

				if (addEditFormController != null)
				{
					// The controls are filled before SetData runs, because SetData picks items by
					// their display text, and a name can only be selected once it is in a
					// control's item list.
					bSetData = addEditFormController.LoadSewingPatternData(currentID);
					addEditFormController.LoadSewingPatternsComboBox(comboBoxSewingPattern);

					// These two view methods also preselect the size and rating from the
					// controller's row when that row exists.
					LoadSewingSizeComboBox();
					LoadSewingPatternRatingComboBox();
					addEditFormController.LoadSewingPatternCategoryItemsListBox(checkedListBoxSewingPatternCategoryItems);
					addEditFormController.LoadSewingPatternKeywordsListBox(checkedListBoxSewingPatternKeywords);

					// A null controller row means a new entry (Add mode). Otherwise the form is in
					// Edit mode and SetData copies the row's values into the controls.
					if (addEditFormController.currentDataRow == null)
					{
						currentMode = Mode.Add;
						this.Text = "Add";
					}
					else
					{
						currentMode = Mode.Edit;
						this.Text = "Edit";
						bSetData = SetData();
					}
				}

				// This fixed title is set after the mode-specific titles, so it is the caption the
				// form ends up with in both modes.
				this.Text = "Add/Edit SewingPattern";
				SetLocation();
				// textBoxName comes from the base class. firstTextBox must be set here, before
				// SetFirstFocus is called below.
				firstTextBox = textBoxName;

				// Calls the resize handler directly, so the controls are laid out for the current
				// ClientSize. Those positions replace the Location values given in
				// InitializeComponent.
				AddEditFormView_Resize(sender, e);
				SetFirstFocus();
				// Cleared after all programmatic filling, so the loaded values count as the
				// unchanged starting state.
				IsDirty = false;
				EnableMenuItems();

				// Menu items are enabled on the view first and then on the controller.
				if (addEditFormController != null)
				{
					addEditFormController.EnableMenuItems();
				}

			}

			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,
					"AddEditFormView_Load()",
					ex.Message,
					ex.StackTrace,
					ex);
			}

		}

		/// <summary>
		/// Performs actions needed to resize the form.  Resets the locations of       
		/// all the controls on the form.
		/// </summary>
		/// <param name="sender">The object that is calling this method.</param>
		/// <param name="e">The EventArgs Resize parameter.</param>
		/// <returns>void</returns>
		public override void AddEditFormView_Resize(object sender, EventArgs e)
		{
			//labels
			this.labelSewingPatternRequired.Left = margin;
			// Controls are chained from left to right: each control's Left is the previous
			// control's Left plus its Width plus a margin. For example, with margin 8 and an
			// asterisk label 6 wide, the name label starts at 8 + 6 + 4 = 18.
			this.labelSewingPatternRequired.Top = margin;

			this.labelSewingPattern.Left = 
				labelSewingPatternRequired.Left + 
				labelSewingPatternRequired.Width + 
				margin / 2;

			this.labelSewingPattern.Top = margin;

            this.comboBoxSewingPattern.Left = 
				labelSewingPattern.Left + 
				labelSewingPattern.Width + 
				margin;

            this.comboBoxSewingPattern.Top = labelSewingPattern.Top;

			// The pattern combo stretches to the right edge, leaving twice the margin. With
			// ClientSize.Width 336, margin 8 and Left 100, the width is 336 - 16 - 100 = 220.
			this.comboBoxSewingPattern.Width = 
                ClientSize.Width - 
				(margin * 2) -
				comboBoxSewingPattern.Left;

			labelAmount.Left = labelSewingPattern.Left;
			labelAmount.Top = 
				labelSewingPattern.Top + 
				labelSewingPattern.Height + 
				margin;

			this.numericUpDownAmount.Left = 
				labelAmount.Left + 
				labelAmount.Width +
				margin;

            this.numericUpDownAmount.Top = labelAmount.Top;

			// The amount box ends before the middle of the form. With width 336, Left 80 and
			// margin 8, it gets 168 - 80 - 8 = 80.
			this.numericUpDownAmount.Width = 
                ClientSize.Width / 2 - 
				numericUpDownAmount.Left -
				margin;

			// The size label and combo go in the right half, starting at ClientSize.Width / 2. The
			// label's Top follows the base class's textBoxName when that box exists; otherwise the
			// label keeps its earlier Top.
			if (labelSewingSize != null)
			{
				this.labelSewingSize.Left =
					ClientSize.Width / 2;

				if (textBoxName != null)
				{
					this.labelSewingSize.Top =
						textBoxName.Top +
						textBoxName.Height +
						margin;
				}

				if (comboBoxSewingSize != null)
				{
					this.comboBoxSewingSize.Left = 
						labelSewingSize.Left + 
						labelSewingSize.Width + 
						margin;

					this.comboBoxSewingSize.Top = labelSewingSize.Top;

					this.comboBoxSewingSize.Width = 
						ClientSize.Width / 2 - 
						comboBoxSewingSize.Left - 
						margin;
				}
			}
				

            // Both lists and their link labels start below the size combo. The link labels are
            // offset by heightMargin and the lists by margin. Keywords sit in the right half and
            // categories in the left half.
            linkLabelSewingPatternKeywords.Top =
                comboBoxSewingSize.Top + comboBoxSewingSize.Height + heightMargin;

			linkLabelSewingPatternKeywords.Left = ClientSize.Width / 2 + widthMargin;

            // AutoSize, which InitializeComponent sets to true, is switched off before Width and
            // Height are set by hand below.
            checkedListBoxSewingPatternKeywords.AutoSize = false;
			checkedListBoxSewingPatternKeywords.Top =
				comboBoxSewingSize.Top + comboBoxSewingSize.Height + margin;

			checkedListBoxSewingPatternKeywords.Left =
                linkLabelSewingPatternKeywords.Left +
				linkLabelSewingPatternKeywords.Width +
				margin;

			checkedListBoxSewingPatternKeywords.Width =
				ClientSize.Width -
                checkedListBoxSewingPatternKeywords.Left -
				margin * 2;

            checkedListBoxSewingPatternKeywords.Height = 200;
			// Draws the list above any control it overlaps. Several controls are given the same
			// Location in InitializeComponent.
			checkedListBoxSewingPatternKeywords.BringToFront();

			labelSewingPatternCategoryItemsRequired.Top =
				linkLabelSewingPatternKeywords.Top;

			labelSewingPatternCategoryItemsRequired.Left =
				widthMargin;

            linkLabelSewingPatternCategoryItems.Top =
                linkLabelSewingPatternKeywords.Top;

			// The category link is aligned with the base class's labelName, so it lines up with
			// the left-hand labels.
			linkLabelSewingPatternCategoryItems.Left =
				labelName.Left;

            checkedListBoxSewingPatternCategoryItems.AutoSize = false;
            checkedListBoxSewingPatternCategoryItems.Top =
				comboBoxSewingSize.Top + comboBoxSewingSize.Height + margin;

            checkedListBoxSewingPatternCategoryItems.Left =
				linkLabelSewingPatternCategoryItems.Left +
				linkLabelSewingPatternCategoryItems.Width +
				margin;

            // The category list fills the space up to the keyword link, minus one margin, so the
            // two lists sit side by side. With the keyword link at 176, margin 8 and list Left 90,
            // the width is 78.
            checkedListBoxSewingPatternCategoryItems.Width =
				linkLabelSewingPatternKeywords.Left -
				margin -
				checkedListBoxSewingPatternCategoryItems.Left;

            checkedListBoxSewingPatternCategoryItems.Height = 200;
			checkedListBoxSewingPatternCategoryItems.BringToFront();

			this.labelSewingPatternRating.Left = labelSewingPattern.Left;
			// The rating row goes below the keyword list. Both lists share the same Top and a
			// Height of 200, so they end at the same line.
			this.labelSewingPatternRating.Top = 
                checkedListBoxSewingPatternKeywords.Top +
				checkedListBoxSewingPatternKeywords.Height +
				margin;

			this.comboBoxSewingPatternRating.Left =
				labelSewingPatternRating.Left +
				labelSewingPatternRating.Width +
				margin;

            this.comboBoxSewingPatternRating.Top = labelSewingPatternRating.Top;
			this.comboBoxSewingPatternRating.Width =
                ClientSize.Width/2 -
				margin -
				comboBoxSewingPatternRating.Left;

			this.labelDescription.Left = labelSewingPattern.Left;
			this.labelDescription.Top =
				labelSewingPatternRating.Top +
				labelSewingPatternRating.Height +
				margin;

			this.textBoxDescription.Left =
				labelDescription.Left +
				labelDescription.Width +
				margin;

			this.textBoxDescription.Width =
				ClientSize.Width -
				margin * 2 -
				textBoxDescription.Left;

			// The description box is placed below the rating combo, while its label is placed
			// below the rating label.
			this.textBoxDescription.Top =
				comboBoxSewingPatternRating.Top +
				comboBoxSewingPatternRating.Height +
				margin;

			// The last-updated pair sits in the right half, below the description. The
			// required-field note goes below it and keeps the Left it was given in
			// InitializeComponent.
			this.labelLastUpdated.Left = ClientSize.Width / 2;
			this.labelLastUpdated.Top =
				textBoxDescription.Top +
				textBoxDescription.Height +
				margin;

			this.textBoxLastUpdated.Left =
				labelLastUpdated.Left +
				labelLastUpdated.Width +
				margin;

			this.textBoxLastUpdated.Top =
				textBoxDescription.Top +
				textBoxDescription.Height +
				margin;

			this.textBoxLastUpdated.Width =
				ClientSize.Width -
				margin * 2 -
				textBoxLastUpdated.Left;

			this.labelRequiredText.Top =
				textBoxLastUpdated.Top +
				textBoxLastUpdated.Height +
				margin;
		}	

		/// <summary>
		/// Performs actions needed when a user clicks on the linkLabelSewingPatternCategoryItems LinkLabel.
		/// </summary>
		/// <param name="sender">The object that is calling this method (the AddEditFormView).</param>
		/// <param name="e">The EventArgs parameter</param>
		/// <returns>void</returns>
		public override void linkLabelSewingPatternCategoryItems_Click(object sender, EventArgs e)
		{
			DialogResult d;

			// The dialog opens only when the link is both enabled and visible, even if this
			// handler is called directly.
			if ((linkLabelSewingPatternCategoryItems.Enabled == true) &&
				(linkLabelSewingPatternCategoryItems.Visible == true))
			{
				// The base method opens the category dialog for this list. No action follows an OK
				// result here.
				d = OpenCategoryItemAddEditItemViewForm(checkedListBoxSewingPatternCategoryItems);

				if (d == DialogResult.OK)
				{
				}
			}
		}
	

		/// <summary>
		/// Performs actions needed when a user clicks on the linkLabelSewingPatternKeywords LinkLabel.
		/// </summary>
		/// <param name="sender">The object that is calling this method (the AddEditFormView).</param>
		/// <param name="e">The EventArgs parameter</param>
		/// <returns>void</returns>
		public override void linkLabelSewingPatternKeywords_Click(object sender, EventArgs e)
		{
			DialogResult d;

			if ((linkLabelSewingPatternKeywords.Enabled == true) &&
				(linkLabelSewingPatternKeywords.Visible == true))
			{
				// The keyword dialog works the same way as the category one, acting on the keyword
				// list. No action follows an OK result.
				d = OpenKeywordAddEditItemViewForm(checkedListBoxSewingPatternKeywords);

				if (d == DialogResult.OK)
				{
				}
			}
		}

		/// <summary>
		/// Inserts data from the database table into form controls
		/// </summary>
		/// <returns>bool</returns>
		public override bool SetData()
		{
			// bSuccess is true on every return path. A conversion exception propagates to the
			// caller, and when the caller is Load, Load's catch logs it.
			bool bSuccess = true;
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            MyWishListSewingPatterns myWishListSewingPatterns = new MyWishListSewingPatterns();
					
			if (addEditFormController != null)
			{
				if (addEditFormController.currentDataRow != null)
				{
					// Each id cell is read as text and converted with Convert.ToInt32. An empty
					// cell throws a FormatException.
					string strSewingPattern = 
						addEditFormController.GetSewingPatternName(Convert.ToInt32(addEditFormController.currentDataRow[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNID].ToString()));

					int intAmount =
						Convert.ToInt32(addEditFormController.currentDataRow[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString());
				

					// The size and the rating names are both looked up through
					// GetCategoryItemName, using the row's size id and rating id.
					string strSewingSize =
						addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString()));


					string strSewingPatternRating =
						addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString()));

				
					// The description goes through FormatStringForDisplay before it is shown in
					// the text box.
					string strDescription =
						commonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION].ToString());

					string strLastUpdated =
						addEditFormController.currentDataRow[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED].ToString();
				

					// These combos are matched by display text, so the name must equal one of the
					// strings loaded into the combo.
					comboBoxSewingPattern.SelectedItem = strSewingPattern;
					// NumericUpDown throws ArgumentOutOfRangeException when Value is outside
					// Minimum..Maximum, so Maximum is raised first. For example, with the default
					// Maximum of 100, an amount of 150 makes Maximum 150. Only the upper bound is
					// widened.
					if (intAmount > numericUpDownAmount.Maximum)
					{
						numericUpDownAmount.Maximum = intAmount;
					}
					numericUpDownAmount.Value = intAmount;
					comboBoxSewingSize.SelectedItem = strSewingSize;
					comboBoxSewingPatternRating.SelectedItem = strSewingPatternRating;
					textBoxDescription.Text = strDescription;
					textBoxLastUpdated.Text = strLastUpdated;
					CurrentParentDisplayName = "";

					// The check states come from the link tables and are set after the combos.
					// Each of these two methods ends by clearing IsDirty.
					SetCategoryItemsData();
					SetKeywordsData();
				}
			}

			commonFormatFunctions = null;
			myWishListSewingPatterns = null;
			return bSuccess;
		}

		/// <summary>
		/// Inserts data from the database table into the SewingPatternRating combobox
		/// </summary>
		/// <returns>void</returns>
		public override void LoadSewingPatternRatingComboBox()
		{
			if (addEditFormController != null)
			{
				// intRatingID stays 0 in Add mode. In Edit mode LoadRatingsComboBox receives the
				// row's rating id.
				addEditFormController.ClearComboBox(comboBoxSewingPatternRating);

				int intRatingID = 0;
				if (addEditFormController.currentDataRow != null)
				{
					MyWishListSewingPatterns myWishListSewingPatterns = new MyWishListSewingPatterns();
					// The rating id cell must hold integer text; an empty cell throws a
					// FormatException.
					intRatingID = Convert.ToInt32(addEditFormController.currentDataRow[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString());
					myWishListSewingPatterns = null;
				}

				LoadRatingsComboBox(comboBoxSewingPatternRating, intRatingID);
			}
		}
		
		/// <summary>
		/// Inserts data from the database table into the SewingSize combobox
		/// </summary>
		/// <returns>void</returns>
		public override void LoadSewingSizeComboBox()
		{
			if (addEditFormController != null)
			{
				// The field is reassigned to the combo the controller returns. The name to
				// preselect is then chosen through SetSelectedItem.
				comboBoxSewingSize = addEditFormController.LoadSewingSizesComboBox(comboBoxSewingSize);
				int sewingsizeid = 0;
				string selectedSewingSizeName = "";
	
				if (addEditFormController.currentDataRow != null)
				{
					MyWishListSewingPatterns myWishListSewingPatterns = new MyWishListSewingPatterns();
					sewingsizeid = Convert.ToInt32(addEditFormController.currentDataRow[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString());
		
					// A size id of 0 leaves the name empty, so nothing is preselected and
					// currentSewingSizeID is not changed.
					if (sewingsizeid != 0)
					{
						selectedSewingSizeName = addEditFormController.GetSewingSizeName(sewingsizeid);
						currentSewingSizeID = sewingsizeid;
					}
				
					myWishListSewingPatterns = null;
				}

				SetSelectedItem(comboBoxSewingSize, selectedSewingSizeName);
			}
		}

	
		/// <summary>
		/// Sets the selected item of a combobox based on the selectedItem string parameter
		/// </summary>
		/// <returns>void</returns>
		public void SetSelectedItem(ComboBox comboBox, string selectedItem)
		{
			if (comboBox != null)
			{
				// A null or empty name leaves the current selection as it is instead of clearing
				// it.
				if (string.IsNullOrEmpty(selectedItem) == false)
				{
					comboBox.SelectedItem = selectedItem;
				}
			}
		}
	
		/// <summary>
		/// Sets the SewingPatternCategoryItems form data based upon the currentDataRow.
		/// </summary>
		/// <returns>void</returns>
		public override void SetCategoryItemsData()
		{
			CategoryItems categoryItems = new CategoryItems();
	
			ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
			// Loads the link rows for this module and item. Each link's category id is looked up
			// in the base class's categoryItemsDataTable to get its display name, and the list
			// item with that exact text is checked or unchecked.
			moduleItemCategoryItemsDataTable =
				moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);
	
			if (moduleItemCategoryItemsDataTable != null)
			{
				foreach (DataRow dr in moduleItemCategoryItemsDataTable.Rows)
				{
					int intCategoryItemID = Convert.ToInt32(dr[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
					DataRow foundRow = categoryItems.Find(categoryItemsDataTable, intCategoryItemID);
	
					string strCategoryItemName = foundRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
	
					if (checkedListBoxSewingPatternCategoryItems != null)
					{
						for (int i = 0; i < checkedListBoxSewingPatternCategoryItems.Items.Count; i++)
						{
							// Items are matched by exact ToString text, and only the first match
							// is set. A name that is not in the list changes nothing.
							if (checkedListBoxSewingPatternCategoryItems.Items[i].ToString() == strCategoryItemName)
							{
								// The check state is the inverse of the deleted flag. A cell
								// reading "True" unchecks the item and "False" checks it, so a
								// link marked deleted shows as cleared.
								bool bDeleted = Convert.ToBoolean(dr[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
								checkedListBoxSewingPatternCategoryItems.SetItemChecked(i, !bDeleted);
								break;
							}
						}
					}
				}
			}
	
			// SetItemChecked raises ItemCheck for each item it changes, so IsDirty is cleared
			// after all items are set.
			IsDirty = false;
	
			categoryItems = null;
			moduleItemCategoryItems = null;
		}
	
		/// <summary>
		/// Sets the sewingpatternKeywords form data based upon the currentDataRow.
		/// </summary>
		/// <returns>void</returns>
		public override void SetKeywordsData()
		{
			Keywords keywords = new Keywords();
	
			ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
			moduleItemKeywordsDataTable =
				moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);
	
			if (moduleItemKeywordsDataTable != null)
			{
				// Works like the category pass but reads no deleted flag. Every link row whose
				// keyword name is found checks that keyword.
				foreach (DataRow dr in moduleItemKeywordsDataTable.Rows)
				{
					int intKeywordID = Convert.ToInt32(dr[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
					DataRow foundRow = keywords.Find(keywordsDataTable, intKeywordID);
	
					string strKeywordName = foundRow[keywords.FIELD_KEYWORDNAME].ToString();
	
					if (checkedListBoxSewingPatternKeywords != null)
					{
						for (int i = 0; i < checkedListBoxSewingPatternKeywords.Items.Count; i++)
						{
							if (checkedListBoxSewingPatternKeywords.Items[i].ToString() == strKeywordName)
							{
								checkedListBoxSewingPatternKeywords.SetItemChecked(i, true);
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
		/// Performs any form field validations before saving.
		/// </summary>
		/// <returns>true if validation succeeds, otherwise false.</returns>
		public override bool validateForm()
		{
			bool bSuccess = true;
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			string errMsg = "";
				
			// Only the pattern selection is checked here. A missing selection moves focus to the
			// combo and shows a message with an empty caption.
			if (comboBoxSewingPattern.SelectedItem == null)
			{
				bSuccess = false;
				errMsg = "You must select a SewingPattern.";
				comboBoxSewingPattern.Focus();
			}
	
			if (errMsg != "")
			{
				commonFormFunctions.MsgBox(this, errMsg, "", MessageBoxButtons.OK);
			}

			commonFormFunctions = null;
			return bSuccess;
		}

		/// <summary>
		/// Saves form data to the db.
		/// </summary>
		/// <returns>bool</returns>
		public override bool Save()
		{
			bool bSuccess = false;
			bool bAddMode = false;
			
			// The mode is captured before saving, because currentID may be replaced later in this
			// method.
			if (currentID == 0)
			{
				bAddMode = true;
			}

            int intSewingPatternID = 0;

			if ((comboBoxSewingPattern != null) &&
				(comboBoxSewingPattern.SelectedItem != null))
			{
                // The selected pattern's display name is turned into its id through the
                // controller. The id stays 0 when nothing is selected.
                intSewingPatternID = 
                    Convert.ToInt32(addEditFormController.GetSewingPatternID(comboBoxSewingPattern.SelectedItem.ToString()));
			}

            string strSewingPatternName = "";	

			if (comboBoxSewingPattern.SelectedItem != null)
			{
                strSewingPatternName = comboBoxSewingPattern.SelectedItem.ToString();
			}

			// The amount is taken as the control's decimal Value.
			decimal intAmount = numericUpDownAmount.Value;

            int intSewingSizeID = 0;
            string strSewingSize = "";	

			if (comboBoxSewingSize.SelectedItem != null)
			{
				strSewingSize = comboBoxSewingSize.SelectedItem.ToString();
                intSewingSizeID = addEditFormController.GetSewingSizeID(strSewingSize);
			}
							
            int intSewingPatternRatingID = 0;
            string strSewingPatternRating = "";	

			if (comboBoxSewingPatternRating.SelectedItem != null)
			{
				strSewingPatternRating = comboBoxSewingPatternRating.SelectedItem.ToString();
                intSewingPatternRatingID = addEditFormController.GetRatingID(strSewingPatternRating);
			}

			string strDescription = textBoxDescription.Text;

			if (addEditFormController != null)
			{
                // The controller receives display names and the controls themselves, and returns
                // whether the save worked.
                bSuccess = addEditFormController.Save(strSewingPatternName,
                        intAmount,
                        strSewingSize,
                        strSewingPatternRating,
                        strDescription,
                        checkedListBoxSewingPatternCategoryItems,
                        checkedListBoxSewingPatternKeywords,
                        comboBoxSewingPattern,
                        comboBoxSewingSize,
						comboBoxSewingPatternRating);
			}

			// After a successful save, the saved row is looked up so that currentID and the
			// last-updated text match the database before the panel is refreshed.
			if (bSuccess == true)
			{
                MyWishListSewingPatterns myWishListSewingPatterns = new MyWishListSewingPatterns();

				DataRow dr = null;
				// The lookup uses the sewing pattern id taken from the combo box, not currentID.
				if (currentID != 0)
				{
                    dr = myWishListSewingPatterns.Find(intSewingPatternID);
				}
				else if (intSewingPatternID != 0)
				{
					// A new entry has no id yet: the newest wish-list row of its pattern is the one
					// just saved, so it gets its id here before AddToAvailablePanel.
					DataRow[] savedRows = myWishListSewingPatterns.Load().Select(myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID + " = " + intSewingPatternID, myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNID + " DESC");
					if (savedRows.Length > 0)
					{
						dr = savedRows[0];
					}
				}

				// If no row is found, currentID and the last-updated text keep their earlier
				// values.
				if (dr != null)
				{
                    currentID = Convert.ToInt32(dr[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNID].ToString());
					textBoxLastUpdated.Text = dr[myWishListSewingPatterns.FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED].ToString();
				}
				
				// Parsing the member's own name gives back the same member, so chartType is its
				// integer value.
				int chartType = (int) Enum.Parse(typeof(ChartTypes), ChartTypes.MyWishListSewingPattern.ToString());
                // The choice between adding a panel entry and updating one uses the mode captured
                // before the save, not the currentID that may have just been replaced.
                if (bAddMode == true)
				{
					bSuccess = currentModule.AddToAvailablePanel(chartType, currentID);
				}
				else
				{
					bSuccess = currentModule.UpdateAvailablePanel(chartType, currentID);
				}

				// Open charts are updated only if the panel step worked. The value returned is the
				// result of the last step that ran.
				if (bSuccess == true)
				{
					bSuccess = currentModule.UpdateOpenCharts();
				}

                myWishListSewingPatterns = null;
			}
			else
			{
				// When the controller reports failure, a message is shown, false is returned and
				// no panel or chart refresh happens.
				string message = "There was a problem saving the record.";
				string caption = "Record Not Saved";
				DisplayMessage(message, caption);
		
				bSuccess = false;
			}

			return bSuccess;
		}

		/// <summary>
		/// Performs validation on required fields.  Shows message box error if there is a problem.
		/// </summary>
		/// <returns>true if required fields are valid, otherwise false.</returns>
        public override bool ValidateRequiredFields()
        {
            bool bSuccess = false;
            string errMsg = "";
            string caption = "Missing Required Field";

            Control ctrl = null;

            // Two checks run in order: the pattern selection first, then at least one checked
            // category, which is tested only if the pattern passed. Only the first failure is
            // reported.
            if (comboBoxSewingPattern.SelectedItem == null)
            {
                errMsg = "You must select a sewingPattern.";
                ctrl = comboBoxSewingPattern;
                bSuccess = false;
            }
            else
            {
                bSuccess = true;
            }


            if (bSuccess == true)
            {
				// A null category list counts as passing.
				if (checkedListBoxSewingPatternCategoryItems != null)
				{
					if (checkedListBoxSewingPatternCategoryItems.CheckedIndices.Count == 0)
					{
						errMsg = "You must check at least one Category.";
						ctrl = checkedListBoxSewingPatternCategoryItems;
						bSuccess = false;
					}
					else
					{
						bSuccess = true;
					}
				}
            }

            // ctrl is always set when bSuccess is false, since each failing branch assigns it
            // before focus moves there.
            if (bSuccess == false)
            {
                DisplayMessage(errMsg, caption);
                ctrl.Focus();
            }

            return bSuccess;
        }
		/// <summary>
		/// Sets the header information text used on top of print view for this form.
		/// </summary>
		/// <returns>void</returns>
		public override void setHeaderInfo()
		{
			string blankString = "";
			string underscoreStr = "_";
			char underscoreChar = Convert.ToChar(underscoreStr);
	
			// Each header row has four string columns: the text, the font name, the font size and
			// the font style. Column 1 holds the font name.
			int labelCol = 0;
			int valueCol = 1;
			int fontSizeCol = 2;
			int fontStyleCol = 3;
	
			string fontName = "";
			decimal fontSize = 0;
			// Without a module or system preference, the font name stays "" and the size stays 0.
			if (currentModule != null)
			{	
				if (currentModule.systemPreference != null)
				{
					fontName = currentModule.systemPreference.DefaultFontName;
					fontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				}
			}
			

			int i;
			// Ten rows are pre-filled with blank text in the regular default font. The steps below
			// then fill rows 0 to 9 in order, so adding a row means raising this count first;
			// otherwise the index goes out of range.
			pageHeaderRowsCount = 10;
			pageHeaderRows = new string[pageHeaderRowsCount,4];

			for (i = 0; i < pageHeaderRowsCount; i++)
			{
				pageHeaderRows[i,labelCol] = blankString;
				pageHeaderRows[i,valueCol] = fontName;
				pageHeaderRows[i,fontSizeCol] = Convert.ToString(fontSize);
				pageHeaderRows[i,fontStyleCol] = Convert.ToString(FontStyle.Regular);
			}

			int currentRow = 0;
			// The large size is the default size times largeMultiplier. For example, a size of 10
			// and a multiplier of 1.5 would give "15".
			string largeFontSize = Convert.ToString(fontSize * (decimal) largeMultiplier);
			string mediumlargeFontSize = Convert.ToString(fontSize * (decimal) mediumLargeMultiplier);

			pageHeaderRows[currentRow,labelCol] = blankString;
			currentRow++;

			string sewingpatternName = "";
				
			if (comboBoxSewingPattern != null)
			{
				if (comboBoxSewingPattern.SelectedItem != null)
				{
					sewingpatternName = comboBoxSewingPattern.SelectedItem.ToString();
				}
			}

			// Row 1 holds the selected pattern name in a large bold font, or "" when nothing is
			// selected.
			pageHeaderRows[currentRow,labelCol] = sewingpatternName;
			pageHeaderRows[currentRow,fontSizeCol] = largeFontSize;
			pageHeaderRows[currentRow,fontStyleCol] = Convert.ToString(FontStyle.Bold);
			currentRow++;
		
			// A single "_" padded to 150 characters gives a line of 150 underscores, used as a
			// rule in rows 2 and 8.
			pageHeaderRows[currentRow,labelCol] = underscoreStr.PadRight(150, underscoreChar);
			currentRow++;
						
			pageHeaderRows[currentRow,labelCol] = blankString;
			currentRow++;
			
			pageHeaderRows[currentRow,labelCol] = blankString;
			currentRow++;
						
			pageHeaderRows[currentRow,labelCol] = blankString;
			currentRow++;
						
			pageHeaderRows[currentRow,labelCol] = blankString;
			currentRow++;

			pageHeaderRows[currentRow,labelCol] = blankString;
			currentRow++;

			pageHeaderRows[currentRow,labelCol] = underscoreStr.PadRight(150, underscoreChar);
			currentRow++;
				
			pageHeaderRows[currentRow,labelCol] = blankString;
			currentRow++;
					
		}

		/// <summary>
		/// Sets the form data information text used on page data of print view for this form.
		/// </summary>
		/// <returns>void</returns>
		public override void setPageDataInfo()
		{
			string blankString = "";
			string underscoreStri = "_";
			char underscoreChari = Convert.ToChar(underscoreStri);
			
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
	
			int labelColi = 0;
			int valueColi = 1;
			int fontSizeColi = 2;
			int fontStyleColi = 3;
	
			string fontName = "";
			decimal fontSize = 0;
			if (currentModule != null)
			{	
				if (currentModule.systemPreference != null)
				{
					fontName = currentModule.systemPreference.DefaultFontName;
					fontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				}
			}
			

			int i;
			// The label and value grids are parallel, with the same row index and the same four
			// columns. Rows 0 to 18 are filled below, alternating blank rows with label/value
			// pairs, and rows 19 and 20 keep their pre-filled blanks.
			pageDataRowsCount = 21;
			pageDataLabelRows = new string[pageDataRowsCount, 4];
			pageDataValueRows = new string[pageDataRowsCount, 4];

			for (i = 0; i < pageDataRowsCount; i++)
			{
				pageDataLabelRows[i, labelColi] = blankString;
				pageDataLabelRows[i, valueColi] = fontName;
				pageDataLabelRows[i, fontSizeColi] = Convert.ToString(fontSize);
				pageDataLabelRows[i, fontStyleColi] = Convert.ToString(FontStyle.Regular);

				pageDataValueRows[i, labelColi] = blankString;
				pageDataValueRows[i, valueColi] = fontName;
				pageDataValueRows[i, fontSizeColi] = Convert.ToString(fontSize);
				pageDataValueRows[i, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			}
	
			int currentLabelRow = 0;		

			string largeFontSize = Convert.ToString(fontSize * (decimal) largeMultiplier);
			string mediumlargeFontSize = Convert.ToString(fontSize * (decimal) mediumLargeMultiplier);

			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;

			// Labels get two trailing spaces and a medium-large bold font; values use the same
			// size in a regular font.
			pageDataLabelRows[currentLabelRow, labelColi] = labelSewingPattern.Text + "  ";
			pageDataLabelRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataLabelRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Bold);

			string sewingpatternName = "";
				
			if (comboBoxSewingPattern != null)
			{
				if (comboBoxSewingPattern.SelectedItem != null)
				{
					sewingpatternName = comboBoxSewingPattern.SelectedItem.ToString();
				}
			}

			pageDataValueRows[currentLabelRow, labelColi] = sewingpatternName;
			pageDataValueRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataValueRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			currentLabelRow++;

			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;

			pageDataLabelRows[currentLabelRow, labelColi] = labelAmount.Text + "  ";
			pageDataLabelRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataLabelRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Bold);
	
			pageDataValueRows[currentLabelRow, labelColi] = numericUpDownAmount.Value.ToString();
			pageDataValueRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataValueRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			currentLabelRow++;
				
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
				
			pageDataLabelRows[currentLabelRow, labelColi] = labelSewingSize.Text + "  ";
			pageDataLabelRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataLabelRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Bold);

			string strSewingSize = "";
			string strSewingSizeImage = "";

			if (comboBoxSewingSize != null)
			{
				if (comboBoxSewingSize.SelectedItem != null)
				{
					strSewingSize = comboBoxSewingSize.SelectedItem.ToString();

					string imageFileName = "";
        
					CategoryItems categoryItems = new CategoryItems();
					// The selected size is looked up as a category item by its name. If found, its
					// image file, under the program directory, is encoded.
					DataRow dr = categoryItems.Find(strSewingSize);
        
					if (dr != null)
					{
						imageFileName = dr[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
						
						string imageFilePath = "";		
						
						if (currentModule != null)
						{
							if (currentModule.systemConfig_System != null)
							{
								imageFilePath = currentModule.systemConfig_System.Directory_Program;
							}
						}
						
						strSewingSizeImage =
							commonFormFunctions.EncodeResource(imageFilePath + imageFileName, "System.Image");
					}

					categoryItems = null;
				}
			}
			
			// With no image, the value cell holds just the size name. Otherwise it holds the
			// encoded image, a ";" and the name, so the print view gets both.
			if (strSewingSizeImage == "")
			{
				pageDataValueRows[currentLabelRow, labelColi] = strSewingSize;
			}
			else
			{
				pageDataValueRows[currentLabelRow, labelColi] = strSewingSizeImage + ";" + strSewingSize;
			}
			
			pageDataValueRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataValueRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			currentLabelRow++;
			
				
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
				
			string catStr = "";
			// Checked categories are joined with each name followed by a newline, so "A" and "B"
			// give "A\nB\n" and none checked gives "".
			for (i=0; i < checkedListBoxSewingPatternCategoryItems.CheckedItems.Count; i++)
			{
				catStr =
					catStr +
					checkedListBoxSewingPatternCategoryItems.CheckedItems[i].ToString() + 
					Environment.NewLine;
			}
			
			pageDataLabelRows[currentLabelRow, labelColi] = linkLabelSewingPatternCategoryItems.Text;
			pageDataLabelRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataLabelRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Bold);
			
			pageDataValueRows[currentLabelRow, labelColi] = catStr;
			pageDataValueRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataValueRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			currentLabelRow++;
				
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
				
			string keyStr = "";
			// Checked keywords are joined the same way, one per line.
			for (i=0; i < checkedListBoxSewingPatternKeywords.CheckedItems.Count; i++)
			{
				keyStr =
					keyStr +
					checkedListBoxSewingPatternKeywords.CheckedItems[i].ToString() + 
					Environment.NewLine;
			}
			
			pageDataLabelRows[currentLabelRow, labelColi] = linkLabelSewingPatternKeywords.Text + "  ";
			pageDataLabelRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataLabelRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Bold);
			
			pageDataValueRows[currentLabelRow, labelColi] = keyStr;
			pageDataValueRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataValueRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			currentLabelRow++;
				
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
					
			pageDataLabelRows[currentLabelRow, labelColi] = labelSewingPatternRating.Text + "  ";
			pageDataLabelRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataLabelRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Bold);
	
			string strSewingPatternRating = "";
			string strSewingPatternRatingImage = "";

			if (comboBoxSewingPatternRating != null)
			{
				if (comboBoxSewingPatternRating.SelectedItem != null)
				{
					strSewingPatternRating = comboBoxSewingPatternRating.SelectedItem.ToString();

					string imageFileName = "";
        
					Ratings ratings = new Ratings();
					// The rating image follows the same lookup and ";" joining as the size, using
					// the Ratings table.
					DataRow dr = ratings.Find(strSewingPatternRating);
        
					if (dr != null)
					{
						imageFileName = dr[ratings.FIELD_RATINGIMAGEFILENAME].ToString();
						
						string imageFilePath = "";		
						
						if (currentModule != null)
						{
							if (currentModule.systemConfig_System != null)
							{
								imageFilePath = currentModule.systemConfig_System.Directory_Program;
							}
						}
						
						strSewingPatternRatingImage =
							commonFormFunctions.EncodeResource(imageFilePath + imageFileName, "System.Image");
					}

					ratings = null;
			

				}
			}
			
			if (strSewingPatternRatingImage == "")
			{
				pageDataValueRows[currentLabelRow, labelColi] = strSewingPatternRating;
			}
			else
			{
				pageDataValueRows[currentLabelRow, labelColi] = strSewingPatternRatingImage + ";" + strSewingPatternRating;
			}
			
			pageDataValueRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataValueRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			
			
			currentLabelRow++;
				
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
				
			pageDataLabelRows[currentLabelRow, labelColi] = labelDescription.Text + "  ";
			pageDataLabelRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataLabelRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Bold);
	
			pageDataValueRows[currentLabelRow, labelColi] = textBoxDescription.Text;
			pageDataValueRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataValueRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			
			
			currentLabelRow++;
				
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
				
			pageDataLabelRows[currentLabelRow, labelColi] = labelLastUpdated.Text + "  ";
			pageDataLabelRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataLabelRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Bold);
	
			pageDataValueRows[currentLabelRow, labelColi] = textBoxLastUpdated.Text;
			pageDataValueRows[currentLabelRow, fontSizeColi] = mediumlargeFontSize;
			pageDataValueRows[currentLabelRow, fontStyleColi] = Convert.ToString(FontStyle.Regular);
			currentLabelRow++;
					
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
						
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
						
			pageDataLabelRows[currentLabelRow, labelColi] = blankString;
			pageDataValueRows[currentLabelRow, labelColi] = blankString;
			currentLabelRow++;
	
			commonFormFunctions = null;
		}

		public override void Print(object sender, PrintPageEventArgs e,
			PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
			PrintDialog printDialog, PrinterSettings printerSettings)
		{
			// The grids are rebuilt from the current control values on every page call, but they
			// are passed to the print view only when it is created.
			setHeaderInfo();
			setPageDataInfo();						

			if (addEditFormPrintView == null)
			{
				addEditFormPrintView = new AddEditFormPrintView(this, pageSetupDialog, printPreviewDialog,
				printDialog, printerSettings, pageHeaderRows, pageDataLabelRows,
				pageDataValueRows, currentModule);
			}
			addEditFormPrintView.Print(sender, e);
			// Keeping the view until the last page lets later pages continue the same job.
			// Clearing it afterwards makes the next print create a new view.
			if (e.HasMorePages == false)
			{
				addEditFormPrintView = null;
			}
		}





    }
}
