/*
 * Loads one inventory record for a sewing pattern into a form, lets the user edit it, and writes
 * it back. Load asks the controller for the row by currentID, fills the pattern, size and rating
 * combo boxes and the category and keyword checked lists, then picks Add or Edit. In Edit mode
 * SetData turns the row's stored IDs into display names and selects them. Save goes the other way:
 * it turns selected names back into IDs through the controller, passes names and controls to the
 * controller's Save, then refreshes the module's available panel and open charts. Printing
 * rebuilds string arrays from the current control values for AddEditFormPrintView to draw.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView
{
	/// <summary>
	/// Add/edit form for one sewing pattern record. It loads the record through the controller,
	/// checks the required pattern and category fields, saves, refreshes the module's charts and
	/// builds the print rows.
	/// </summary>
	public class MyInventorySewingPatternAddEditFormView: IAddEditFormView
	{
		/// <summary>
		/// Passed to errorLogger.LogError as the source name, so a logged exception can be traced
		/// to this form.
		/// </summary>
		private const string MODULENAME = "MyInventorySewingPatternAddEditFormView.cs";

		/// <summary>
		/// Filled by SetCategoryItemsData with the category links stored for this module and item.
		/// Each row's category item ID is then looked up in categoryItemsDataTable to get the name
		/// shown in the checked list.
		/// </summary>
		public DataTable moduleItemCategoryItemsDataTable;

        /// <summary>
        /// Filled by SetKeywordsData in the same way, with names looked up in keywordsDataTable.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable;

        /// <summary>
        /// Created on the first page event of a print job and reused for the following pages of
        /// that job. Print sets it back to null once no pages remain.
        /// </summary>
        public AddEditFormPrintView addEditFormPrintView;

        /// <summary>
        /// Delimiter kept for splitting lists of values.
        /// </summary>
        public string delimStr = ",";

		#region constructor
		/// <summary>
		/// Used when no row is at hand. The controller loads the row itself from currentid during
		/// Load, so an ID with no stored record puts the form in Add mode.
		/// </summary>
		public MyInventorySewingPatternAddEditFormView(
			int currentid,
			Form mdiparent,
			easyModule currentmodule)
		{
			//
			// The InitializeComponent() call is required for easySuite Designer support.
			//
			InitializeComponent();
			
			// currentID keys the category and keyword link lookups. Save treats 0 as a new record.
			currentID = currentid;

			//
			mdiParent = mdiparent;
			//
			currentModule = currentmodule;
			// currentModuleID is copied only when a module is given. Together with currentID it
			// selects which category and keyword links are loaded.
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}
			
			// Both constructors build their own controller from the same ID and module; the row
			// passed to the second constructor is not given to the controller.
			addEditFormController = new MyInventorySewPatternAddEditFormController(
				currentid,
				mdiparent,
				currentmodule);
		}
		
		/// <summary>
		/// Same setup as the other constructor, but it also stores a row on the form.
		/// AddEditFormPrintView reads that stored row to get the embedded image text for the
		/// printed header.
		/// </summary>
		public MyInventorySewingPatternAddEditFormView(
			int currentid,
			Form mdiparent,
			easyModule currentmodule,
			DataRow currentdatarow)
		{
			//
			// The InitializeComponent() call is required for easySuite Designer support.
			//
			InitializeComponent();

			// Same role as in the other constructor: it keys the link lookups and marks a new
			// record when 0.
			currentID = currentid;

			//
			mdiParent = mdiparent;
			//
			currentModule = currentmodule;
			// Copied only when a module is given, as in the other constructor.
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}

			// This row is only stored on the form; loading and saving read the controller's
			// current row instead.
			currentDataRow = currentdatarow;

			// The controller gets the same ID, parent and module as the form. Loading and saving
			// go through this controller.
			addEditFormController = new MyInventorySewPatternAddEditFormController(
				currentid,
				mdiparent,
				currentmodule);
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Creates every control, sets its start values and wires its change and click events. Most
		/// Location values set here are replaced when Load calls AddEditFormView_Resize. The rating
		/// box is a ComboBoxExView, which is owner-drawn so each rating can be shown with a
		/// picture. The two image labels are created hidden and are never placed by the resize
		/// code.
		/// </summary>
		public override void InitializeComponent()
		{	
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyInventorySewingPatternAddEditFormView));

			this.labelSewingPatternRequired = new System.Windows.Forms.Label();
			this.labelSewingPattern = new System.Windows.Forms.Label();
			this.comboBoxSewingPattern = new System.Windows.Forms.ComboBox();
			this.labelAmount = new System.Windows.Forms.Label();
			this.numericUpDownAmount = new System.Windows.Forms.NumericUpDown();
			this.labelSewingSize = new System.Windows.Forms.Label();
			this.comboBoxSewingSize = new System.Windows.Forms.ComboBox();
			this.labelSewingPatternRating = new System.Windows.Forms.Label();
			this.comboBoxSewingPatternRating = new ComboBoxExView();
			this.labelSewingPatternCategoryItemsRequired = new System.Windows.Forms.Label();
			this.linkLabelSewingPatternCategoryItems = new System.Windows.Forms.LinkLabel();
			this.checkedListBoxSewingPatternCategoryItems = new System.Windows.Forms.CheckedListBox();
			this.linkLabelSewingPatternKeywords = new System.Windows.Forms.LinkLabel();
			this.checkedListBoxSewingPatternKeywords = new System.Windows.Forms.CheckedListBox();
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.SuspendLayout();

			//
			// labelSewingPatternRequired
			//
			this.labelSewingPatternRequired.Location = new System.Drawing.Point(2, 10);
			this.labelSewingPatternRequired.Name = "labelSewingPatternRequired";
			this.labelSewingPatternRequired.Size = new System.Drawing.Size(6, 17);
			this.labelSewingPatternRequired.TabIndex = 0;
			this.labelSewingPatternRequired.Text = "*";
			this.labelSewingPatternRequired.ForeColor = System.Drawing.Color.Red;
			this.labelSewingPatternRequired.Visible = true;
			this.labelSewingPatternRequired.AutoSize = true;

			//
			// labelSewingPattern
			//
			this.labelSewingPattern.Location = new System.Drawing.Point(8, 10);
			this.labelSewingPattern.Name = "labelSewingPattern";
			this.labelSewingPattern.Size = new System.Drawing.Size(80, 17);
			this.labelSewingPattern.TabIndex = 1;
			this.labelSewingPattern.Text = "Name:";
			this.labelSewingPattern.Visible = true;
			this.labelSewingPattern.AutoSize = true;

			//
			// comboBoxSewingPattern
			//
			this.comboBoxSewingPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSewingPattern.ItemHeight = 13;
			this.comboBoxSewingPattern.Location = new System.Drawing.Point(88, 276);
			this.comboBoxSewingPattern.Name = "comboBoxSewingPattern";
			this.comboBoxSewingPattern.Size = new System.Drawing.Size(240, 21);
			this.comboBoxSewingPattern.TabIndex = 7;
			this.comboBoxSewingPattern.Text = "";
			this.comboBoxSewingPattern.Visible = true;
			this.comboBoxSewingPattern.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingPattern_SelectedIndexChanged);
			this.comboBoxSewingPattern.AutoSize = true;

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
			// labelSewingSize
			//
			this.labelSewingSize.Location = new System.Drawing.Point(8, 10);
			this.labelSewingSize.Name = "labelSewingSize";
			this.labelSewingSize.Size = new System.Drawing.Size(80, 17);
			this.labelSewingSize.TabIndex = 1;
			this.labelSewingSize.Text = "Size:";
			this.labelSewingSize.Visible = true;
			this.labelSewingSize.AutoSize = true;

			//
			// comboBoxSewingSize
			//
			this.comboBoxSewingSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSewingSize.ItemHeight = 13;
			this.comboBoxSewingSize.Location = new System.Drawing.Point(88, 276);
			this.comboBoxSewingSize.Name = "comboBoxSewingSize";
			this.comboBoxSewingSize.Size = new System.Drawing.Size(240, 21);
			this.comboBoxSewingSize.TabIndex = 7;
			this.comboBoxSewingSize.Text = "";
			this.comboBoxSewingSize.Visible = true;
			this.comboBoxSewingSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxSewingSize_SelectedIndexChanged);
			this.comboBoxSewingSize.AutoSize = true;

			//
			// labelSewingPatternCategoryItemsRequired
			//
			this.labelSewingPatternCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
			this.labelSewingPatternCategoryItemsRequired.Name = "labelSewingPatternCategoryItemsRequired";
			this.labelSewingPatternCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
			this.labelSewingPatternCategoryItemsRequired.TabIndex = 7;
			this.labelSewingPatternCategoryItemsRequired.Text = "*";
			this.labelSewingPatternCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
			this.labelSewingPatternCategoryItemsRequired.Visible = true;
			this.labelSewingPatternCategoryItemsRequired.AutoSize = true;

			//
			// linkLabelSewingPatternCategoryItems
			//
			this.linkLabelSewingPatternCategoryItems.Location = new System.Drawing.Point(8, 64);
			this.linkLabelSewingPatternCategoryItems.Name = "linkLabelSewingPatternCategoryItems";
			this.linkLabelSewingPatternCategoryItems.Size = new System.Drawing.Size(80, 17);
			this.linkLabelSewingPatternCategoryItems.TabIndex = 8;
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
			this.checkedListBoxSewingPatternCategoryItems.TabIndex = 9;
			this.checkedListBoxSewingPatternCategoryItems.Text = "";
			this.checkedListBoxSewingPatternCategoryItems.Visible = true;
			this.checkedListBoxSewingPatternCategoryItems.CheckOnClick = true;
			this.checkedListBoxSewingPatternCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxSewingPatternCategoryItems_MouseUp);
			this.checkedListBoxSewingPatternCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSewingPatternCategoryItems_ItemCheck);
			this.checkedListBoxSewingPatternCategoryItems.AutoSize = true;

			//
			// linkLabelSewingPatternKeywords
			//
			this.linkLabelSewingPatternKeywords.Location = new System.Drawing.Point(8, 64);
			this.linkLabelSewingPatternKeywords.Name = "linkLabelSewingPatternKeywords";
			this.linkLabelSewingPatternKeywords.Size = new System.Drawing.Size(80, 17);
			this.linkLabelSewingPatternKeywords.TabIndex = 10;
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
			this.checkedListBoxSewingPatternKeywords.TabIndex = 11;
			this.checkedListBoxSewingPatternKeywords.Text = "";
			this.checkedListBoxSewingPatternKeywords.Visible = true;
			this.checkedListBoxSewingPatternKeywords.CheckOnClick = true;
			this.checkedListBoxSewingPatternKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxSewingPatternKeywords_MouseUp);
			this.checkedListBoxSewingPatternKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSewingPatternKeywords_ItemCheck);
			this.checkedListBoxSewingPatternKeywords.AutoSize = true;

			//
			// labelSewingPatternRating
			//
			this.labelSewingPatternRating.Location = new System.Drawing.Point(8, 278);
			this.labelSewingPatternRating.Name = "labelSewingPatternRating";
			this.labelSewingPatternRating.Size = new System.Drawing.Size(80, 17);
			this.labelSewingPatternRating.TabIndex = 12;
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
			this.comboBoxSewingPatternRating.TabIndex = 13;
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
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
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

			//
			// MyInventorySewingPatternAddEditFormView
			//
			this.ClientSize = new System.Drawing.Size(336, 228);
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
			this.Name = "MyInventorySewingPatternAddEditFormView";
			this.Text = "Add/Edit SewingPattern";
			this.ResumeLayout(false);
		}
		#endregion

		#region Load Form
		/// <summary>
		/// Runs when the form opens. It decides Add or Edit, fills the controls, lays them out and
		/// puts focus on the first field.
		/// </summary>
		public override void AddEditFormView_Load(
			object sender,
			EventArgs e)
		{
			// Any exception while loading is logged rather than shown. The steps after the failing
			// call, such as layout, focus and clearing the dirty flag, are then skipped.
			try
			{
				bool rtn = false;
				//
				if (addEditFormController != null)
				{
					// The size and rating combo boxes are filled after the record is loaded,
					// because they read the controller's current row to pick the saved size and
					// rating.
					rtn = addEditFormController.LoadSewingPatternData(currentID);
					// The pattern list is filled before SetData, because SetData selects the saved
					// pattern by its display name.
					addEditFormController.LoadSewingPatternsComboBox(comboBoxSewingPattern);
                    LoadSewingSizeComboBox();
                    LoadSewingPatternRatingComboBox();
					// The category list must hold its items before SetCategoryItemsData checks
					// them by name.
					addEditFormController.LoadSewingPatternCategoryItemsListBox(checkedListBoxSewingPatternCategoryItems);
					// Likewise the keyword list must be filled before SetKeywordsData checks items
					// in it.
					addEditFormController.LoadSewingPatternKeywordsListBox(checkedListBoxSewingPatternKeywords);

					// Add or Edit mode is chosen from whether the controller found a row for
					// currentID, not from the row passed to the constructor.
					if (addEditFormController.currentDataRow == null)
					{
						//Add
						currentMode = Mode.Add;
						this.Text = "Add";
					}
					else
					{
						//Edit
						currentMode = Mode.Edit;
						this.Text = "Edit";
						// SetData selects items by display text, so the combo boxes and checked
						// lists must be filled before it runs or nothing gets selected.
						rtn = SetData();
					}
				}

				// This overwrites the "Add"/"Edit" title set just above, so the window always
				// shows the same caption whatever the mode.
				this.Text = "Add/Edit SewingPattern";
            	// Positioning, layout and focus run after the data is in place, so they also
            	// happen in Add mode where SetData is not called.
            	SetLocation();
            	firstTextBox = textBoxName;
            	// The resize handler is called directly so the computed layout replaces the
            	// InitializeComponent positions once at load, without waiting for a resize event.
            	AddEditFormView_Resize(sender, e);
            	SetFirstFocus();
            	// Filling the controls raises change events, so the dirty flag is cleared only
            	// after all loading is done.
            	IsDirty = false;
            	EnableMenuItems();
                //
            	if (addEditFormController != null)
				{
					addEditFormController.EnableMenuItems();
				}
			}
			catch(Exception ex)
			{
				// Logs the module name, the method name, the message and the stack trace together
				// with the exception itself.
				errorLogger.LogError(MODULENAME, "AddEditFormView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}
		#endregion

		#region Resize Form
		/// <summary>
		/// Places each control from ClientSize and the margin fields. Rows are stacked downward:
		/// pattern, then amount and size, then the category and keyword lists, then rating,
		/// description, last updated, and the required-field note.
		/// </summary>
		public override void AddEditFormView_Resize(
			object sender,
			EventArgs e)
		{
			// The red asterisk marks the required pattern field and is pinned to the top-left
			// corner.
			labelSewingPatternRequired.Left = margin;
			labelSewingPatternRequired.Top = margin;
			// The pattern label follows the asterisk with half a margin of space. Later label rows
			// align to this label's Left rather than to the asterisk.
			labelSewingPattern.Left = labelSewingPatternRequired.Left + labelSewingPatternRequired.Width + margin / 2;
			labelSewingPattern.Top = margin;
			// The combo box starts one margin after its label. The width set below stretches it to
			// two margins from the right edge.
			comboBoxSewingPattern.Left = labelSewingPattern.Left + labelSewingPattern.Width + margin;
			comboBoxSewingPattern.Top = labelSewingPattern.Top;
			// Each row is laid out from the one above it, so the order of these assignments
			// matters. Widths are taken from ClientSize, so a very narrow form can give zero or
			// negative widths.
			comboBoxSewingPattern.Width = ClientSize.Width - margin * 2 - comboBoxSewingPattern.Left;

			// The amount row sits one margin below the pattern label.
			labelAmount.Left = labelSewingPattern.Left;
			labelAmount.Top = labelSewingPattern.Top + labelSewingPattern.Height + margin;
			numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + margin;
			numericUpDownAmount.Top = labelAmount.Top;
			// The amount box fills the left half and the size controls start at the midpoint,
			// giving two columns on this row.
			numericUpDownAmount.Width = ClientSize.Width / 2 - numericUpDownAmount.Left - margin;
			//
			if (labelSewingSize != null)
			{
				// The size controls start at half the client width. With the initial ClientSize
				// width of 336 this is 168, and the amount box is sized to end one margin before
				// it.
				labelSewingSize.Left = ClientSize.Width / 2;
				labelSewingSize.Top = labelAmount.Top;
				//
				if (comboBoxSewingSize != null)
				{
					comboBoxSewingSize.Left = labelSewingSize.Left + labelSewingSize.Width + margin;
					comboBoxSewingSize.Top = labelSewingSize.Top;
					comboBoxSewingSize.Width = ClientSize.Width / 2 - comboBoxSewingSize.Left - margin;
				}
			}
            //
			linkLabelSewingPatternKeywords.Top = comboBoxSewingSize.Top + comboBoxSewingSize.Height + heightMargin;
			// The keyword column starts at the midpoint plus widthMargin. The category list takes
			// the space to the left of it.
			linkLabelSewingPatternKeywords.Left = ClientSize.Width / 2 + widthMargin;
			// AutoSize is turned off so the fixed height of 200 takes effect.
			checkedListBoxSewingPatternKeywords.AutoSize = false;
			// The keyword list's Top uses margin, while its link label uses heightMargin, so the
			// two tops differ when those fields differ.
			checkedListBoxSewingPatternKeywords.Top = comboBoxSewingSize.Top + comboBoxSewingSize.Height + margin;
			checkedListBoxSewingPatternKeywords.Left = linkLabelSewingPatternKeywords.Left + linkLabelSewingPatternKeywords.Width + margin;
			checkedListBoxSewingPatternKeywords.Width = ClientSize.Width - checkedListBoxSewingPatternKeywords.Left - margin * 2;
			checkedListBoxSewingPatternKeywords.Height = 200;
			// Brings the fixed-height list to the front, so it is drawn above any control it
			// overlaps.
			checkedListBoxSewingPatternKeywords.BringToFront();

			labelSewingPatternCategoryItemsRequired.Top = linkLabelSewingPatternKeywords.Top;
			// The category asterisk uses widthMargin, while the link label lines up with labelName
			// instead of the pattern label.
			labelSewingPatternCategoryItemsRequired.Left = widthMargin;
			linkLabelSewingPatternCategoryItems.Top = linkLabelSewingPatternKeywords.Top;
			linkLabelSewingPatternCategoryItems.Left = labelName.Left;
			checkedListBoxSewingPatternCategoryItems.AutoSize = false;
			checkedListBoxSewingPatternCategoryItems.Top = comboBoxSewingSize.Top + comboBoxSewingSize.Height + margin;
			checkedListBoxSewingPatternCategoryItems.Left = linkLabelSewingPatternCategoryItems.Left + linkLabelSewingPatternCategoryItems.Width + margin;
			// The category list stretches up to the keyword link label, so the keyword controls
			// must be placed first.
			checkedListBoxSewingPatternCategoryItems.Width = linkLabelSewingPatternKeywords.Left - margin - checkedListBoxSewingPatternCategoryItems.Left;
			checkedListBoxSewingPatternCategoryItems.Height = 200;
			checkedListBoxSewingPatternCategoryItems.BringToFront();

			//
			labelSewingPatternRating.Left = labelSewingPattern.Left;
			// The rating row is placed below the keyword list. Because that list is 200 high, the
			// rating label's Top is the list Top plus 200 plus one margin.
			labelSewingPatternRating.Top = checkedListBoxSewingPatternKeywords.Top + checkedListBoxSewingPatternKeywords.Height + margin;
			comboBoxSewingPatternRating.Left = labelSewingPatternRating.Left + labelSewingPatternRating.Width + margin;
			comboBoxSewingPatternRating.Top = labelSewingPatternRating.Top;
			// Like the amount box, the rating combo is limited to the left half of the form.
			comboBoxSewingPatternRating.Width = ClientSize.Width / 2 - margin - comboBoxSewingPatternRating.Left;

			//
			labelDescription.Left	   	= labelSewingPattern.Left;
			// The description label follows the rating label. Its text box, set below, is placed
			// from the rating combo instead.
			labelDescription.Top		= labelSewingPatternRating.Top + labelSewingPatternRating.Height + margin;
            textBoxDescription.Left		= labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Width	= this.ClientSize.Width - margin * 2 - textBoxDescription.Left;
			// The description box is placed under the rating combo box rather than level with its
			// own label's Top.
			textBoxDescription.Top		= comboBoxSewingPatternRating.Top + comboBoxSewingPatternRating.Height + margin;

			//
			labelLastUpdated.Left		= this.ClientSize.Width / 2;
			// The last-updated label and box sit on the right half, one margin below the
			// description box.
			labelLastUpdated.Top		= textBoxDescription.Top + textBoxDescription.Height + margin;
			textBoxLastUpdated.Left		= labelLastUpdated.Left + labelLastUpdated.Width + margin;
			textBoxLastUpdated.Top		= textBoxDescription.Top + textBoxDescription.Height + margin;
			textBoxLastUpdated.Width	= ClientSize.Width - margin * 2 - textBoxLastUpdated.Left;

			//
			labelRequiredText.Top		= textBoxLastUpdated.Top + textBoxLastUpdated.Height + margin;
		}
		#endregion

		#region Menu Button Events
		/// <summary>
		/// Opens the category item dialog for the category checked list. The dialog opens only
		/// while the link label is both enabled and visible.
		/// </summary>
		public override void linkLabelSewingPatternCategoryItems_Click(object sender, EventArgs e)
		{
			if (linkLabelSewingPatternCategoryItems.Enabled && linkLabelSewingPatternCategoryItems.Visible)
			{
				DialogResult drtn = OpenCategoryItemAddEditItemViewForm(checkedListBoxSewingPatternCategoryItems);
				if (drtn == System.Windows.Forms.DialogResult.OK)
				{
				}
			}
		}

		/// <summary>
		/// Opens the keyword dialog for the keyword checked list, under the same
		/// enabled-and-visible condition.
		/// </summary>
		public override void linkLabelSewingPatternKeywords_Click(object sender, EventArgs e)
		{
            if (linkLabelSewingPatternKeywords.Enabled && linkLabelSewingPatternKeywords.Visible)
			{
				DialogResult drtn = OpenKeywordAddEditItemViewForm(checkedListBoxSewingPatternKeywords);
				if (drtn == System.Windows.Forms.DialogResult.OK)
				{
				}
			}
		}


		#endregion

		#region Set Form Data
		/// <summary>
		/// Copies the controller's current row into the controls. Stored IDs are turned into
		/// display names so they can be matched against combo box items. It always returns true,
		/// and it does nothing when there is no controller or row.
		/// </summary>
		public override bool SetData()
		{
			bool rtn = true;
			// This DAO object is used only to supply column names, and FormatStringForDisplay is
			// applied to the description.
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			SystemUserDAO.MyInventorySewingPatterns myInventorySewingPattern = new SystemUserDAO.MyInventorySewingPatterns();

			string sewingPatternName;
            int amount;
			string sewingSizeName;
			string description;
			string lastUpdated;

			//
			if (addEditFormController != null)
			{
				if (addEditFormController.currentDataRow != null)
				{
					// Every ID column is read as text and converted, so a null or empty value
					// throws here rather than falling back to a default.
					sewingPatternName = addEditFormController.GetSewingPatternName(Convert.ToInt32(addEditFormController.currentDataRow[myInventorySewingPattern.FIELD_MYINVENTORYSEWINGPATTERNID].ToString()));
					// The amount is read as text and converted to an integer, so a stored value
					// with a fraction would not convert.
					amount = Convert.ToInt32(addEditFormController.currentDataRow[myInventorySewingPattern.FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString());
					// The size name here comes from the category item lookup, while
					// LoadSewingSizeComboBox uses GetSewingSizeName. Both must return the same
					// text as the combo box items for the selection to match.
					sewingSizeName = addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[myInventorySewingPattern.FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString()));
					// The description is passed through FormatStringForDisplay before display. The
					// last-updated value below is shown as stored.
					description = commonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[myInventorySewingPattern.FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION].ToString());
					lastUpdated = addEditFormController.currentDataRow[myInventorySewingPattern.FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED].ToString();
					//
					comboBoxSewingPattern.SelectedItem = sewingPatternName;
					// The Maximum is raised to a stored amount above the default 100, so the
					// value fits the control's range.
					if (amount > numericUpDownAmount.Maximum)
					{
						numericUpDownAmount.Maximum = amount;
					}
					// Only the upper bound is widened. The control's Minimum is left as it was.
					numericUpDownAmount.Value = amount;
					comboBoxSewingSize.SelectedItem = sewingSizeName;
					// The rating stays as LoadSewingPatternRatingComboBox selected it by its id.
					textBoxDescription.Text = description;
					textBoxLastUpdated.Text = lastUpdated;
					//
					CurrentParentDisplayName = "";
					//
					SetCategoryItemsData();
					// SetItemChecked raises ItemCheck events, so both methods clear IsDirty after
					// checking their items.
					SetKeywordsData();
				}
			}
			//
			commonFormatFunctions = null;
			// The DAO references are only dropped; nothing is disposed.
			myInventorySewingPattern = null;
			//
			return rtn;
		}

		/// <summary>
		/// Refills the rating combo and selects the stored rating by its ID. In Add mode, or
		/// without a row, it passes ID 0.
		/// </summary>
		public override void LoadSewingPatternRatingComboBox()
		{
			int ratingID;
			SystemUserDAO.MyInventorySewingPatterns myInventorySewingPattern;
			//
			if (addEditFormController != null)
			{
				// The combo is cleared before it is loaded, so the rating list is rebuilt each
				// time this runs.
				addEditFormController.ClearComboBox(comboBoxSewingPatternRating);
				//
				ratingID = 0;
				if (addEditFormController.currentDataRow != null)
				{
					myInventorySewingPattern = new SystemUserDAO.MyInventorySewingPatterns();
					//
					ratingID = Convert.ToInt32(addEditFormController.currentDataRow[myInventorySewingPattern.FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString());
					//
					myInventorySewingPattern = null;
				}
				//
				LoadRatingsComboBox(comboBoxSewingPatternRating, ratingID);
			}
		}

		/// <summary>
		/// Refills the size combo through the controller, then selects the stored size by name. The
		/// name comes from GetSewingSizeName, using the ID read from the row.
		/// </summary>
		public override void LoadSewingSizeComboBox()
		{
			int sewingSizeID;
			string sewingSizeName;
			SystemUserDAO.MyInventorySewingPatterns myInventorySewingPattern;
			//
			if (addEditFormController != null)
			{
				// The controller returns the combo box it fills, and the field is reassigned to
				// that return value.
				comboBoxSewingSize = addEditFormController.LoadSewingSizesComboBox(comboBoxSewingSize);
				//
				sewingSizeID = 0;
				sewingSizeName = "";
				if (addEditFormController.currentDataRow != null)
				{
					myInventorySewingPattern = new SystemUserDAO.MyInventorySewingPatterns();
					//
					sewingSizeID = Convert.ToInt32(addEditFormController.currentDataRow[myInventorySewingPattern.FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString());
					// A size ID of 0 means no size is stored, so the name stays empty and the
					// selection is left unchanged.
					if(sewingSizeID != 0)
					{
						sewingSizeName = addEditFormController.GetSewingSizeName(sewingSizeID);
						// currentSewingSizeID is updated only when a size is stored. With ID 0 it
						// keeps its previous value.
						currentSewingSizeID = sewingSizeID;
					}
					//
					myInventorySewingPattern = null;
				}
				//
				SetSelectedItem(comboBoxSewingSize, sewingSizeName);
			}
		}

		/// <summary>
		/// Selects an item by its display text. A null combo or an empty or null name does nothing.
		/// </summary>
		public void SetSelectedItem(ComboBox comboBox, string selectedItem)
		{
			if (comboBox != null)
			{
				// An empty name leaves the current selection as it is instead of clearing it. A
				// name not in the list is ignored by the ComboBox.
				if(!string.IsNullOrEmpty(selectedItem))
				{
					comboBox.SelectedItem = selectedItem;
				}

			}
		}

		/// <summary>
		/// Checks the category entries linked to this item. It loads the links by module and item
		/// ID, looks up each linked category's name, and checks the first list entry with that
		/// name.
		/// </summary>
		public override void SetCategoryItemsData()
		{
			SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
			SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new SystemUserDAO.ModuleItemCategoryItems();

			// Links are loaded by module and item, so with currentID 0 no stored links are
			// expected.
			moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);
			if (moduleItemCategoryItemsDataTable != null)
			{
				foreach (DataRow dr in moduleItemCategoryItemsDataTable.Rows)
				{
					// The link row holds a category item ID, not a name. The name is found in
					// categoryItemsDataTable on the next lines.
					int currentCategoryItemID = Convert.ToInt32(dr[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
					//
					DataRow drCategoryItems = categoryItems.Find(categoryItemsDataTable, currentCategoryItemID);
					string s = drCategoryItems[categoryItems.FIELD_CATEGORYITEMNAME].ToString();

					if (checkedListBoxSewingPatternCategoryItems != null)
					{
						for (int i = 0; i < checkedListBoxSewingPatternCategoryItems.Items.Count; i++)
						{
							// Items are matched by display text and the loop stops at the first
							// match, so two items with the same name check only the first.
							if (checkedListBoxSewingPatternCategoryItems.Items[i].ToString() == s)
							{
								// Category links keep a deleted flag, so a soft-deleted link is
								// shown unchecked instead of being skipped.
								bool isDeleted = Convert.ToBoolean(dr[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
								// A list entry is only ever checked or unchecked here. Entries
								// with no link keep the state they already had.
								checkedListBoxSewingPatternCategoryItems.SetItemChecked(i, !isDeleted);
								break;
							}
						}
					}
				}
			}
			//
			IsDirty = false;
			//
			categoryItems = null;
			moduleItemCategoryItems = null;
		}

		/// <summary>
		/// Checks the keyword entries linked to this item in the same way as the categories, using
		/// keywordsDataTable for the names.
		/// </summary>
		public override void SetKeywordsData()
		{
			SystemUserDAO.Keywords keywords = new SystemUserDAO.Keywords();
			SystemUserDAO.ModuleItemKeywords moduleItemKeywords = new SystemUserDAO.ModuleItemKeywords();

			moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);
			if (moduleItemKeywordsDataTable != null)
			{
				foreach (DataRow dr in moduleItemKeywordsDataTable.Rows)
				{
					int currentKeywordID = Convert.ToInt32(dr[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
					//
					DataRow drKeywords = keywords.Find(keywordsDataTable, currentKeywordID);
					// Keywords are matched to list entries by name, so a renamed keyword checks
					// nothing.
					string s = drKeywords[keywords.FIELD_KEYWORDNAME].ToString();

					if (checkedListBoxSewingPatternKeywords != null)
					{
						for (int i = 0; i < checkedListBoxSewingPatternKeywords.Items.Count; i++)
						{
							if (checkedListBoxSewingPatternKeywords.Items[i].ToString() == s)
							{
								// Keyword links have no deleted flag here; every stored link is
								// shown as checked.
								checkedListBoxSewingPatternKeywords.SetItemChecked(i, true);
								break;
							}
						}
					}
				}
			}
			//
			IsDirty = false;
			//
			keywords = null;
			moduleItemKeywords = null;
		}
		#endregion

		#region Form Validation
		#region validateForm - Selection Validation - ie. combobox, listbox
		/// <summary>
		/// Only the pattern selection is checked here; the category rule lives in
		/// ValidateRequiredFields.
		/// </summary>
		public override bool validateForm()
		{
			// Returns false and shows a message when no pattern is selected. Otherwise it returns
			// true without showing anything.
			bool isValid = true;
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			//
			string msg = "";

            //
			if (comboBoxSewingPattern.SelectedItem == null)
			{
				isValid = false;
				msg = "You must select a SewingPattern.";
				// Focus moves to the combo before the message box opens, so the field is ready
				// once the box is closed.
				comboBoxSewingPattern.Focus();
			}
			//
			if (msg != "")
			{
				// The form is the message box's owner, and the title is left empty.
				commonFormFunctions.MsgBox(this, msg, "", MessageBoxButtons.OK);
			}
			//
			commonFormFunctions = null;
			//
			return isValid;
		}
		#endregion

		#endregion

		#region Save Form
		/// <summary>
		/// Reads every control, hands the values to the controller's Save, and on success refreshes
		/// the module's panel and charts. It returns false when the controller fails or when the
		/// panel or chart update fails.
		/// </summary>
		public override bool Save()
		{
			bool rtn = false;

			//
			if (addEditFormController != null)
			{
				bool isAdding = false;
				//
				if (currentID == 0)
				{
					isAdding = true;
				}

				//
				int sewingPatternID = 0;
				if (comboBoxSewingPattern != null && comboBoxSewingPattern.SelectedItem != null)
				{
					// The controller turns the selected pattern name back into its ID. That ID is
					// used after saving to look the record up again.
					sewingPatternID = Convert.ToInt32(addEditFormController.GetSewingPatternID(comboBoxSewingPattern.SelectedItem.ToString()));
				}

				//
				string sewingPatternName = "";
				if (comboBoxSewingPattern != null && comboBoxSewingPattern.SelectedItem != null)
				{
					sewingPatternName = comboBoxSewingPattern.SelectedItem.ToString();
				}

				//
				decimal amount = numericUpDownAmount.Value;

				//
			    int sewingSizeID = 0;
				string sewingSizeName = "";
				if (comboBoxSewingSize != null && comboBoxSewingSize.SelectedItem != null)
				{
					sewingSizeName = comboBoxSewingSize.SelectedItem.ToString();
					// The size ID is looked up from the selected name. Both stay empty or 0 when
					// nothing is selected.
					sewingSizeID = addEditFormController.GetSewingSizeID(sewingSizeName);
				}

				//
				int ratingID = 0;
				string ratingName = "";
				if (comboBoxSewingPatternRating != null && comboBoxSewingPatternRating.SelectedItem != null)
				{
					ratingName = comboBoxSewingPatternRating.SelectedItem.ToString();
					// The rating name is looked up the same way. The controller's Save below
					// receives the names, not these IDs.
					ratingID = addEditFormController.GetRatingID(ratingName);
				}

				//
				string description = textBoxDescription.Text;

				//
				if (addEditFormController != null)
				{
					// The controller also gets the checked lists and combo boxes themselves, so it
					// can read the checked entries and selections directly.
					rtn = addEditFormController.Save(
						sewingPatternName,
						amount,
						sewingSizeName,
						ratingName,
						description,
						checkedListBoxSewingPatternCategoryItems,
						checkedListBoxSewingPatternKeywords,
				        comboBoxSewingPattern,
                        comboBoxSewingSize,
                        comboBoxSewingPatternRating
					);
				}

				//
				if (rtn == true)
				{
					//
					SystemUserDAO.MyInventorySewingPatterns myInventorySewingPatterns = new SystemUserDAO.MyInventorySewingPatterns();
					// The record is looked up by the pattern ID taken from the combo box, not by
					// the saved row's own ID. It only updates currentID and the last-updated text
					// when that lookup finds a row.
					DataRow drMyInventorySewingPatterns = myInventorySewingPatterns.Find(sewingPatternID);
					if (drMyInventorySewingPatterns != null)
					{
						currentID = Convert.ToInt32(drMyInventorySewingPatterns[myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNID].ToString());
						textBoxLastUpdated.Text = drMyInventorySewingPatterns[myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED].ToString();
					}
					
					// The chart type is parsed back from its own name, which yields the enum's
					// integer value; the open panels and charts are keyed by this number together
					// with currentID.
					int chartTypeInt = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.MyInventorySewingPattern.ToString());

					// isAdding was fixed before saving, from currentID being 0, so a new record is
					// added to the available panel while an existing one is updated in place.
					if (isAdding)
					{
						// New records are added to the module's available panel under the chart
						// type number and the record's ID.
						rtn = currentModule.AddToAvailablePanel(chartTypeInt, currentID);
					}
					else
					{
						rtn = currentModule.UpdateAvailablePanel(chartTypeInt, currentID);
					}
					
					// Open charts are refreshed only when the panel add or update succeeded, and
					// the method returns whichever step failed first.
					if (rtn == true)
					{
						rtn = currentModule.UpdateOpenCharts();
					}

					//
					myInventorySewingPatterns = null;
				}
				else
				{
					// A failed controller save shows this message and ends with false. The panels
					// and charts are not touched.
					string msg = "There was a problem saving the record.";
					string title = "Record Not Saved";
					DisplayMessage(msg, title);
					rtn = false;
				}
			}
		
			return rtn;
		}
		#endregion

		#region Required Fields
		/// <summary>
		/// Checks the required fields in order: first the pattern selection, then at least one
		/// checked category. It shows one message for the first field that fails and moves focus to
		/// that control.
		/// </summary>
		public override bool ValidateRequiredFields()
		{
			bool rtn = false;
			string msg = "";
			string title = "Missing Required Field";
			Control controlErr = null;

			//
			if (comboBoxSewingPattern.SelectedItem == null)
			{
				msg = "You must select a sewingPattern.";
				controlErr = comboBoxSewingPattern;
				rtn = false;
			}
			else
			{
				rtn = true;
			}

			//
			if (rtn == true)
			{
				//
				if (checkedListBoxSewingPatternCategoryItems != null)
				{
					// At least one category must be checked. The category rule is only tested
					// after a pattern is selected, so only the first missing field is reported.
					if (checkedListBoxSewingPatternCategoryItems.CheckedIndices.Count == 0)
					{
						msg = "You must check at least one Category.";
						controlErr = checkedListBoxSewingPatternCategoryItems;
						rtn = false;
					}
					else
					{
						rtn = true;
					}
				}
			}
			//
			if (rtn == false)
			{
				// The message is shown before focus moves to the failing control.
				DisplayMessage(msg, title);
				// controlErr is always set whenever rtn is false, because both failing branches
				// assign it.
				controlErr.Focus();
			}
			//
			return rtn;
		}
		#endregion

		#region setPageDataInfo
		/// <summary>
		/// Builds the 10 header rows for printing. Row 1 holds the selected pattern name in large
		/// bold type. Rows 2 and 8 hold a line of underscores, and all other rows are empty.
		/// </summary>
		public override void setHeaderInfo()
		{
			//Set Init Page Info
			string Empty = "";
			string squigglyLine = "_";

			// The underscore serves both as the start of the rule line and as the padding
			// character. PadRight(150, '_') on "_" gives 150 underscores.
			char segmentDelimChar = Convert.ToChar(squigglyLine);
			// These are the column indexes into each row: text, font name, font size and font
			// style.
			int text = 0;
			int font = 1;
			int size = 2;
			int style = 3;
			//
			string systemPreferenceFont = "";
			decimal systemPreferenceFontSize = 0;

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					systemPreferenceFont = currentModule.systemPreference.DefaultFontName;
					// Without a module or system preferences, every row gets an empty font name
					// and size 0, which becomes "0".
					systemPreferenceFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				}
			}

			//
			this.pageHeaderRowsCount = 10;
			// Each header row has four columns: text, font name, font size and font style, all as
			// strings. Every row starts as empty text in the default font, regular style.
			this.pageHeaderRows = new String[this.pageHeaderRowsCount, 4];
			for (int r = 0; r < this.pageHeaderRowsCount; r++)
			{
				this.pageHeaderRows[r, text] = Empty;
				this.pageHeaderRows[r, font] = systemPreferenceFont;
				this.pageHeaderRows[r, size] = Convert.ToString(systemPreferenceFontSize);
				this.pageHeaderRows[r, style] = Convert.ToString(FontStyle.Regular);
			}

			//
			int i = 0;
			// The large size is the default font size times largeMultiplier; for example 10 × 1.5
			// would give "15".
			string sizeLarge = Convert.ToString(systemPreferenceFontSize * (decimal)largeMultiplier);
			// The multipliers are doubles cast to decimal. For a default size of 10, 10 × 1.2
			// gives 12.0, written out in the current culture's format.
			string sizeMediumLarge = Convert.ToString(systemPreferenceFontSize * (decimal)mediumLargeMultiplier);

			//
			this.pageHeaderRows[i, text] = Empty;
			i++;

			//
			//Row 2
			string datarow = "";
			if(comboBoxSewingPattern != null)
			{
				if(comboBoxSewingPattern.SelectedItem != null)
				{
					// The header shows the pattern selected in the form now, which may differ from
					// the saved record.
					datarow = comboBoxSewingPattern.SelectedItem.ToString();
				}
			}
			//
			this.pageHeaderRows[i, text] = datarow;
			this.pageHeaderRows[i, size] = sizeLarge;
			// Only the title row differs from the defaults, with its large size and bold style.
			this.pageHeaderRows[i, style] = Convert.ToString(FontStyle.Bold);
			i++;

			//Row 3
			this.pageHeaderRows[i, text] = squigglyLine.PadRight(150, segmentDelimChar);
			i++;

			//Row 4
			this.pageHeaderRows[i, text] = Empty;
			i++;

			//Row 5
			this.pageHeaderRows[i, text] = Empty;
			i++;

			//Row 6
			this.pageHeaderRows[i, text] = Empty;
			i++;

			//Row 7
			this.pageHeaderRows[i, text] = Empty;
			i++;

			//Row 8
			this.pageHeaderRows[i, text] = Empty;
			i++;

			//Row 9
			this.pageHeaderRows[i, text] = squigglyLine.PadRight(150, segmentDelimChar);
			i++;

			//Row 10
			this.pageHeaderRows[i, text] = Empty;
			i++;
		}

		//
		public override void setPageDataInfo()
		{
			//Set Init Page Info
			string Empty = "";
			string squigglyLine = "_";

			char segmentDelimChar = Convert.ToChar(squigglyLine);
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			int text = 0;
			int font = 1;
			int size = 2;
			int style = 3;
			//
			string systemPreferenceFont = "";
			decimal systemPreferenceFontSize = 0;

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					systemPreferenceFont = currentModule.systemPreference.DefaultFontName;
					systemPreferenceFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				}
			}

			//
			this.pageDataRowsCount = 21;
			// The label and value arrays run in parallel: the same index i fills the label and the
			// value of one printed line. Filled rows alternate with blank spacers, from index 0
			// through 18. Indexes 19 and 20 keep their empty default text.
			this.pageDataLabelRows = new String[this.pageDataRowsCount, 4];
			this.pageDataValueRows = new String[this.pageDataRowsCount, 4];
			for (int r = 0; r < this.pageDataRowsCount; r++)
			{
				this.pageDataLabelRows[r, text] = Empty;
				this.pageDataLabelRows[r, font] = systemPreferenceFont;
				this.pageDataLabelRows[r, size] = Convert.ToString(systemPreferenceFontSize);
				this.pageDataLabelRows[r, style] = Convert.ToString(FontStyle.Regular);
				//
				this.pageDataValueRows[r, text] = Empty;
				this.pageDataValueRows[r, font] = systemPreferenceFont;
				this.pageDataValueRows[r, size] = Convert.ToString(systemPreferenceFontSize);
				this.pageDataValueRows[r, style] = Convert.ToString(FontStyle.Regular);
			}

			//
			int i = 0;
			string sizeLarge = Convert.ToString(systemPreferenceFontSize * (decimal)largeMultiplier);
			string sizeMediumLarge = Convert.ToString(systemPreferenceFontSize * (decimal)mediumLargeMultiplier);
			//
			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			string datarow = "";
			//Row 1
			//
			datarow = "";
			if (labelSewingPattern != null)
			{
				// The label text is taken from the form's own labels, so a change to a label's
				// Text also changes the printout.
				datarow = labelSewingPattern.Text;
			}	
			//
			this.pageDataLabelRows[i, text] = datarow + "  ";
			this.pageDataLabelRows[i, size] = sizeMediumLarge;
			this.pageDataLabelRows[i, style] = Convert.ToString(FontStyle.Bold);
			//
			datarow = "";
			if (comboBoxSewingPattern != null)
			{
				if (comboBoxSewingPattern.SelectedItem != null)
				{
					datarow = comboBoxSewingPattern.SelectedItem.ToString();
				}
			}	
			//
			this.pageDataValueRows[i, text] = datarow;
			this.pageDataValueRows[i, size] = sizeMediumLarge;
			this.pageDataValueRows[i, style] = Convert.ToString(FontStyle.Regular);
			i++;	

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//Row 2
			datarow = "";
			//
			this.pageDataLabelRows[i, text] = labelAmount.Text + "  ";
			this.pageDataLabelRows[i, size] = sizeMediumLarge;
			this.pageDataLabelRows[i, style] = Convert.ToString(FontStyle.Bold);
			//
			//
			this.pageDataValueRows[i, text] = numericUpDownAmount.Value.ToString();
			this.pageDataValueRows[i, size] = sizeMediumLarge;
			this.pageDataValueRows[i, style] = Convert.ToString(FontStyle.Regular);
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//Row 3
			datarow = "";

			this.pageDataLabelRows[i, text] = labelSewingSize.Text + "  ";
			this.pageDataLabelRows[i, size] = sizeMediumLarge;
			this.pageDataLabelRows[i, style] = Convert.ToString(FontStyle.Bold);

			string data = "";
			string codedData = "";
			if(comboBoxSewingSize != null)
			{
				if(comboBoxSewingSize.SelectedItem != null)
				{
					data = comboBoxSewingSize.SelectedItem.ToString();
					//
					string imageFileName = "";
                    SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
					// The size's category item is found by its display name, and its image file
					// name comes from that record.
					DataRow drCategoryItems = categoryItems.Find(data);
					if (drCategoryItems != null)
					{
						imageFileName = drCategoryItems[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
						string directory = "";
						if (currentModule != null)
						{
							if(currentModule.systemConfig_System != null)
							{
								directory = currentModule.systemConfig_System.Directory_Program;
							}
						}
						// The image path is the program directory joined directly to the stored
						// file name, so the directory value must already end with a separator. The
						// encoded image is placed before the text and split off by ";", so a size
						// name containing ";" would be cut apart when printed.
						codedData = commonFormFunctions.EncodeResource(directory + imageFileName, "System.Image");
					}
					categoryItems = null;
				}
			}
			//
			if (codedData == "")
			{
				// Without an image, the printed cell holds only the size name.
				this.pageDataValueRows[i, text] = data;
			}
			else
			{
				// Value cells that carry an image use the form "encodedImage;name". Without an
				// image the cell holds only the plain name.
				this.pageDataValueRows[i, text] = codedData + ";" + data;
			}
			this.pageDataValueRows[i, size] = sizeMediumLarge;
			this.pageDataValueRows[i, style] = Convert.ToString(FontStyle.Regular);
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//Row 4
			datarow = "";
			// Checked entries are listed in list order, each followed by a line break, the last
			// one included. For example, checked "A" and "B" give "A" newline "B" newline.
			for (int x = 0; x < checkedListBoxSewingPatternCategoryItems.CheckedItems.Count; x++)
			{
				// Each checked item goes on its own line, so the printed value cell holds several
				// lines.
				datarow += checkedListBoxSewingPatternCategoryItems.CheckedItems[x].ToString() + System.Environment.NewLine;
			}
			// This label gets no trailing spaces, unlike the other labels.
			this.pageDataLabelRows[i, text] = linkLabelSewingPatternCategoryItems.Text;
			this.pageDataLabelRows[i, size] = sizeMediumLarge;
			this.pageDataLabelRows[i, style] = Convert.ToString(FontStyle.Bold);
			//
			this.pageDataValueRows[i, text] = datarow;
			this.pageDataValueRows[i, size] = sizeMediumLarge;
			this.pageDataValueRows[i, style] = Convert.ToString(FontStyle.Regular);
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//Row 5
			datarow = "";
			for (int x = 0; x < checkedListBoxSewingPatternKeywords.CheckedItems.Count; x++)
			{
				// Keywords are joined in the same one-per-line form as the categories.
				datarow += checkedListBoxSewingPatternKeywords.CheckedItems[x].ToString() + System.Environment.NewLine;
			}
			this.pageDataLabelRows[i, text] = linkLabelSewingPatternKeywords.Text + "  ";
			this.pageDataLabelRows[i, size] = sizeMediumLarge;
			this.pageDataLabelRows[i, style] = Convert.ToString(FontStyle.Bold);
			//
			this.pageDataValueRows[i, text] = datarow;
			this.pageDataValueRows[i, size] = sizeMediumLarge;
			this.pageDataValueRows[i, style] = Convert.ToString(FontStyle.Regular);
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//
			this.pageDataLabelRows[i, text] = labelSewingPatternRating.Text + "  ";
			this.pageDataLabelRows[i, size] = sizeMediumLarge;
			this.pageDataLabelRows[i, style] = Convert.ToString(FontStyle.Bold);
			//
			data = "";
			codedData = "";
			if(comboBoxSewingPatternRating != null)
			{
				if(comboBoxSewingPatternRating.SelectedItem != null)
				{
					data = comboBoxSewingPatternRating.SelectedItem.ToString();
					//
					string imageFileName = "";
					SystemUserDAO.Ratings ratings = new SystemUserDAO.Ratings();
					// The rating record is found by its display name.
					DataRow drRatings = ratings.Find(data);
					if (drRatings != null)
					{
						imageFileName = drRatings[ratings.FIELD_RATINGIMAGEFILENAME].ToString();
						string directory = "";
						if (currentModule != null)
						{
							if(currentModule.systemConfig_System != null)
							{
								directory = currentModule.systemConfig_System.Directory_Program;
							}
						}
						codedData = commonFormFunctions.EncodeResource(directory + imageFileName, "System.Image");
					}
					ratings = null;
				}
			}
			//
			if (codedData == "")
			{
				this.pageDataValueRows[i, text] = data;
			}
			else
			{
				// Same "encodedImage;name" layout as the size row; the rating image comes from the
				// rating record rather than the category item table.
				this.pageDataValueRows[i, text] = codedData + ";" + data;
			}
			this.pageDataValueRows[i, size] = sizeMediumLarge;
			this.pageDataValueRows[i, style] = Convert.ToString(FontStyle.Regular);
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//Row 6
			this.pageDataLabelRows[i, text] = labelDescription.Text + "  ";
			this.pageDataLabelRows[i, size] = sizeMediumLarge;
			this.pageDataLabelRows[i, style] = Convert.ToString(FontStyle.Bold);
			//
			this.pageDataValueRows[i, text] = textBoxDescription.Text;
			this.pageDataValueRows[i, size] = sizeMediumLarge;
			this.pageDataValueRows[i, style] = Convert.ToString(FontStyle.Regular);
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//Row 7
			this.pageDataLabelRows[i, text] = labelLastUpdated.Text + "  ";
			this.pageDataLabelRows[i, size] = sizeMediumLarge;
			this.pageDataLabelRows[i, style] = Convert.ToString(FontStyle.Bold);
			//
			this.pageDataValueRows[i, text] = textBoxLastUpdated.Text;
			this.pageDataValueRows[i, size] = sizeMediumLarge;
			this.pageDataValueRows[i, style] = Convert.ToString(FontStyle.Regular);
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;

			//
			this.pageDataLabelRows[i, text] = Empty;
			this.pageDataValueRows[i, text] = Empty;
			i++;
			//
			commonFormFunctions = null;
		}
		#endregion

		#region PrintView Load
		//Print Function
		public override void Print(
			object sender,
			System.Drawing.Printing.PrintPageEventArgs e,
			System.Windows.Forms.PageSetupDialog pageSetupDialog,
			System.Windows.Forms.PrintPreviewDialog printPreviewDialog,
			System.Windows.Forms.PrintDialog printDialog,
			System.Drawing.Printing.PrinterSettings printerSettings)
		{
			//
			setHeaderInfo();
			// Both row arrays must be rebuilt before the print view is created, because the print
			// view takes the arrays as they are at construction and is reused for every later page
			// of the same job.
			setPageDataInfo();
            //
            if (addEditFormPrintView == null)
            {
                // The form itself is passed in, so the print view can read currentDataRow for the
                // embedded image text in the header.
                addEditFormPrintView = new AddEditFormPrintView(
                    this,
                    pageSetupDialog,
                    printPreviewDialog,
                    printDialog,
                    printerSettings,
                    pageHeaderRows,
                    pageDataLabelRows,
                    pageDataValueRows,
                    currentModule);
            }
            //			
                addEditFormPrintView.Print(sender, e);

                // The print view is kept across page events so later pages reuse the same rows; it
                // is dropped only after the last page, so the next print builds a fresh one from
                // rebuilt header and data rows.
                if (e.HasMorePages == false)
                {
                    // Clearing the field after the last page makes the next print job create a new
                    // print view from newly rebuilt rows.
                    addEditFormPrintView = null;
                }
		}
		#endregion
	}
}
