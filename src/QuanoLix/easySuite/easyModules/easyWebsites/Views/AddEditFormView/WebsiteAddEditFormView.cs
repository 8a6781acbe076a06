/*
 * Shows one website record for adding or editing (name, URL, rating, categories, keywords,
 * description, last-updated stamp) and also lays it out for printing. AddEditFormView_Load has the
 * controller fetch the record and fill the lists and the rating combo before SetData copies the
 * row into the controls and checks the linked categories and keywords. Save passes the field
 * values to the controller's Save, then reads the stored row back to refresh currentID and the
 * last-updated text. Print rebuilds the header and page string grids on each page call and hands
 * them to a print view that is kept until the last page. AddEditFormView_Resize recomputes the
 * layout from the client width, replacing the designer positions.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView
{
	/// <summary>
	/// Form used to add or edit a website record.
	/// </summary>
	public class WebsiteAddEditFormView : IAddEditFormView
	{
		/// <summary>
		/// Passed as the source name on every errorLogger.LogError call in this class.
		/// </summary>
		private const string MODULENAME = "WebsiteAddEditFormView.cs";
		#region ---------- Fields ----------

		/// <summary>
		/// Holds the category link rows last read by SetCategoryItemsData for the current module
		/// and record; it is replaced on each call.
		/// </summary>
		public DataTable							moduleItemCategoryItemsDataTable;
		/// <summary>
		/// Holds the keyword link rows last read by SetKeywordsData, replaced on each call in the
		/// same way.
		/// </summary>
		public DataTable							moduleItemKeywordsDataTable;
		/// <summary>
		/// Created on the first page of a print job and cleared by Print once no pages remain.
		/// </summary>
		public AddEditFormPrintView					addEditFormPrintView;
		public string								delimStr = ",";

		#endregion ---------- Fields ----------
		#region ---------- Methods ----------

		/// <summary>
		/// Builds the controls first, then stores the record id, parent window and module.
		/// currentModuleID is copied only when a module is supplied. The controller gets the same
		/// three values and does the data work for this view.
		/// </summary>
		public WebsiteAddEditFormView(int currentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentID				= currentid;
			mdiParent				= mdiparent;
			currentModule			= currentmodule;
			if (currentmodule != null)
			{
				currentModuleID			= currentmodule.currentModuleID;
			}
			addEditFormController	= new WebsiteAddEditFormController(currentid, mdiparent, currentmodule);
		}

		/// <summary>
		/// Used when a dataRow is passed in.  Ex. when a recordset returned from a search needs to be edited.
		/// </summary>
		public WebsiteAddEditFormView(int currentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule, System.Data.DataRow currentdatarow)
		{
			InitializeComponent();
			currentID				= currentid;
			mdiParent				= mdiparent;
			currentModule			= currentmodule;
			if (currentmodule != null)
			{
				currentModuleID			= currentmodule.currentModuleID;
			}
			currentDataRow			= currentdatarow;
			addEditFormController	= new WebsiteAddEditFormController(currentid, mdiparent, currentmodule);
		}

		/// <summary>
		/// Controls the location of all the controls on the form.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WebsiteAddEditFormView));
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.buttonVisit = new System.Windows.Forms.Button();
			this.labelUrlRequired = new System.Windows.Forms.Label();
			this.labelUrl = new System.Windows.Forms.Label();
			this.textBoxUrl = new System.Windows.Forms.TextBox();
			this.labelWebsiteRating = new System.Windows.Forms.Label();
			this.comboBoxWebsiteRating = new ComboBoxExView();
			this.labelWebsiteCategoryItemsRequired = new System.Windows.Forms.Label();
			this.linkLabelWebsiteCategoryItems = new System.Windows.Forms.LinkLabel();
			this.checkedListBoxWebsiteCategoryItems = new System.Windows.Forms.CheckedListBox();
			this.linkLabelWebsiteKeywords = new System.Windows.Forms.LinkLabel();
			this.checkedListBoxWebsiteKeywords = new System.Windows.Forms.CheckedListBox();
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
			this.labelUrlRequired.ForeColor = System.Drawing.Color.Red;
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
			this.buttonVisit.AutoSize = true;
			this.buttonVisit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonVisit.Click += new System.EventHandler(this.buttonVisit_Click);
			// 
			// labelWebsiteCategoryItemsRequired
			// 
			this.labelWebsiteCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
			this.labelWebsiteCategoryItemsRequired.Name = "labelWebsiteCategoryItemsRequired";
			this.labelWebsiteCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
			this.labelWebsiteCategoryItemsRequired.TabIndex = 7;
			this.labelWebsiteCategoryItemsRequired.Text = "*";
			this.labelWebsiteCategoryItemsRequired.ForeColor = System.Drawing.Color.Red;
			this.labelWebsiteCategoryItemsRequired.Visible = true;
			this.labelWebsiteCategoryItemsRequired.AutoSize = true;
			// 
			// linkLabelWebsiteCategoryItems
			// 
			this.linkLabelWebsiteCategoryItems.Location = new System.Drawing.Point(8, 64);
			this.linkLabelWebsiteCategoryItems.Name = "linkLabelWebsiteCategoryItems";
			this.linkLabelWebsiteCategoryItems.Size = new System.Drawing.Size(80, 17);
			this.linkLabelWebsiteCategoryItems.TabIndex = 8;
			this.linkLabelWebsiteCategoryItems.Text = "Categories:";
			this.linkLabelWebsiteCategoryItems.Visible = true;
			this.linkLabelWebsiteCategoryItems.Click += new System.EventHandler(this.linkLabelWebsiteCategoryItems_Click);
			this.linkLabelWebsiteCategoryItems.AutoSize = true;
			// 
			// checkedListBoxWebsiteCategoryItems
			// 
			this.checkedListBoxWebsiteCategoryItems.Location = new System.Drawing.Point(88, 64);
			this.checkedListBoxWebsiteCategoryItems.Name = "checkedListBoxWebsiteCategoryItems";
			this.checkedListBoxWebsiteCategoryItems.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxWebsiteCategoryItems.TabIndex = 9;
			this.checkedListBoxWebsiteCategoryItems.Text = "";
			this.checkedListBoxWebsiteCategoryItems.Visible = true;
			this.checkedListBoxWebsiteCategoryItems.CheckOnClick = true;
			this.checkedListBoxWebsiteCategoryItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxWebsiteCategoryItems_MouseUp);
			this.checkedListBoxWebsiteCategoryItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxWebsiteCategoryItems_ItemCheck);
			this.checkedListBoxWebsiteCategoryItems.AutoSize = true;
			// 
			// linkLabelWebsiteKeywords
			// 
			this.linkLabelWebsiteKeywords.Location = new System.Drawing.Point(8, 64);
			this.linkLabelWebsiteKeywords.Name = "linkLabelWebsiteKeywords";
			this.linkLabelWebsiteKeywords.Size = new System.Drawing.Size(80, 17);
			this.linkLabelWebsiteKeywords.TabIndex = 10;
			this.linkLabelWebsiteKeywords.Text = "Keywords:";
			this.linkLabelWebsiteKeywords.Visible = true;
			this.linkLabelWebsiteKeywords.Click += new System.EventHandler(this.linkLabelWebsiteKeywords_Click);
			this.linkLabelWebsiteKeywords.AutoSize = true;
			// 
			// checkedListBoxWebsiteKeywords
			// 
			this.checkedListBoxWebsiteKeywords.Location = new System.Drawing.Point(88, 62);
			this.checkedListBoxWebsiteKeywords.Name = "checkedListBoxWebsiteKeywords";
			this.checkedListBoxWebsiteKeywords.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxWebsiteKeywords.TabIndex = 11;
			this.checkedListBoxWebsiteKeywords.Text = "";
			this.checkedListBoxWebsiteKeywords.Visible = true;
			this.checkedListBoxWebsiteKeywords.CheckOnClick = true;
			this.checkedListBoxWebsiteKeywords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxWebsiteKeywords_MouseUp);
			this.checkedListBoxWebsiteKeywords.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxWebsiteKeywords_ItemCheck);
			this.checkedListBoxWebsiteKeywords.AutoSize = true;
			// 
			// labelWebsiteRating
			// 
			this.labelWebsiteRating.Location = new System.Drawing.Point(8, 278);
			this.labelWebsiteRating.Name = "labelWebsiteRating";
			this.labelWebsiteRating.Size = new System.Drawing.Size(80, 17);
			this.labelWebsiteRating.TabIndex = 12;
			this.labelWebsiteRating.Text = "Rating:";
			this.labelWebsiteRating.Visible = true;
			this.labelWebsiteRating.AutoSize = true;
			// 
			// comboBoxWebsiteRating
			// 
			this.comboBoxWebsiteRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWebsiteRating.ItemHeight = 13;
			this.comboBoxWebsiteRating.Location = new System.Drawing.Point(88, 276);
			this.comboBoxWebsiteRating.Name = "comboBoxWebsiteRating";
			this.comboBoxWebsiteRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxWebsiteRating.TabIndex = 13;
			this.comboBoxWebsiteRating.Text = "";
			this.comboBoxWebsiteRating.Visible = true;
			this.comboBoxWebsiteRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxWebsiteRating_SelectedIndexChanged);
			this.comboBoxWebsiteRating.AutoSize = true;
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
			// WebsiteAddEditFormView
			// 
			this.ClientSize = new System.Drawing.Size(336, 228);
			this.Controls.Add(labelNameRequired);
			this.Controls.Add(labelName);
			this.Controls.Add(textBoxName);
			this.Controls.Add(labelUrlRequired);
			this.Controls.Add(labelUrl);
			this.Controls.Add(textBoxUrl);
			this.Controls.Add(buttonVisit);
			this.Controls.Add(labelWebsiteRating);
			this.Controls.Add(comboBoxWebsiteRating);
			this.Controls.Add(labelWebsiteCategoryItemsRequired);
			this.Controls.Add(this.linkLabelWebsiteCategoryItems);
			this.Controls.Add(this.checkedListBoxWebsiteCategoryItems);
			this.Controls.Add(this.linkLabelWebsiteKeywords);
			this.Controls.Add(this.checkedListBoxWebsiteKeywords);
			this.Controls.Add(labelDescription);
			this.Controls.Add(textBoxDescription);
			this.Controls.Add(labelLastUpdated);
			this.Controls.Add(textBoxLastUpdated);
			this.Controls.Add(labelImageFileName);
			this.Controls.Add(labelEmbeddedImage);
			this.Controls.Add(labelRequiredText);
			this.Name = "WebsiteAddEditFormView";
			this.Text = "Add/Edit Website";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Loads the website data and the list controls, sets the form mode and 
		/// positions the controls.
		/// </summary>
		public override void AddEditFormView_Load(object sender, System.EventArgs e)
		{
			// Any exception while loading is logged under MODULENAME and not rethrown, so the form
			// still opens with whatever was filled in before the failure.
			try
			{
				bool dataLoaded = false;

				if (addEditFormController != null)
				{
					// Runs first because the calls below read the controller's currentDataRow,
					// which this load sets up for currentID.
					dataLoaded = addEditFormController.LoadWebsiteData(currentID);

					// The category list, rating combo and keyword list must be filled before
					// SetData. SetData selects the rating and checks list items by matching their
					// display text, so an empty list would leave nothing checked.
					addEditFormController.LoadWebsiteCategoryItemsListBox(checkedListBoxWebsiteCategoryItems);
					this.LoadWebsiteRatingComboBox();
					addEditFormController.LoadWebsiteKeywordsListBox(checkedListBoxWebsiteKeywords);

					// The mode comes from whether the controller found a row. No row means Add and
					// the controls stay empty; a row means Edit and SetData copies its values in.
					if (addEditFormController.currentDataRow == null)
					{
						currentMode			= IAddEditFormView.Mode.Add;
						this.Text			= "Add";
					}
					else
					{
						currentMode			= IAddEditFormView.Mode.Edit;
						this.Text			= "Edit";
						dataLoaded = this.SetData();
					}
				}

				this.Text					= "Add/Edit Website";

				// The layout runs only after the data is in the controls. firstTextBox is set
				// before SetFirstFocus so focus lands on the name box.
				SetLocation();
				firstTextBox				= textBoxName;
				AddEditFormView_Resize(sender, e);
				SetFirstFocus();

				// Cleared after every control has been filled, so the form opens as unchanged
				// whatever the change handlers did while the values were set during loading.
				IsDirty						= false;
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

		/// <summary>
		/// Determines where the controls are to be positioned.
		/// </summary>
		public override void AddEditFormView_Resize(object sender, System.EventArgs e)
		{
			// The name row is anchored to the top-left margins. Every later row is placed below
			// the one above it, so moving a control here shifts everything that follows.
			labelNameRequired.Top															= heightMargin;
			labelNameRequired.Left															= widthMargin;

			labelName.Top																	= labelNameRequired.Top;
			labelName.Left																	= labelNameRequired.Left + labelNameRequired.Width + widthMargin;

			textBoxName.Top																	= labelName.Top;
			// All input controls share this left edge. It is based on labelDescription's width
			// plus eight widthMargins, so the edge does not depend on the shorter name label.
			textBoxName.Left																= labelName.Left + labelDescription.Width + widthMargin * 8;
			// Stretches the name box to one widthMargin from the right edge of the client area.
			textBoxName.Width																= this.ClientSize.Width - textBoxName.Left - widthMargin;

			labelUrl.Top																	= textBoxName.Top + textBoxName.Height + heightMargin;
			labelUrl.Left																	= labelName.Left;

			buttonVisit.Top																	= labelUrl.Top;
			// The Visit button is pinned to the right edge, and the URL box below fills the space
			// between the shared input edge and the button.
			buttonVisit.Left																= this.ClientSize.Width - widthMargin - buttonVisit.Width;

			textBoxUrl.Top																	= labelUrl.Top;
			textBoxUrl.Left																	= textBoxName.Left;
			textBoxUrl.Width 																= buttonVisit.Left - widthMargin - textBoxUrl.Left;

			linkLabelWebsiteKeywords.Top													= textBoxUrl.Top + textBoxUrl.Height + heightMargin;
			// The keywords column starts just right of the middle. With a client width of 600, its
			// link label starts at 300 plus widthMargin and the category list ends margin pixels
			// before that.
			linkLabelWebsiteKeywords.Left													= (this.ClientSize.Width / 2) + widthMargin;

			// AutoSize was turned on in InitializeComponent. It is cleared here before the fixed
			// height of 200 is applied.
			checkedListBoxWebsiteKeywords.AutoSize											= false;
			checkedListBoxWebsiteKeywords.Top												= textBoxUrl.Top + textBoxUrl.Height + margin;
			checkedListBoxWebsiteKeywords.Left												= linkLabelWebsiteKeywords.Left + linkLabelWebsiteKeywords.Width + margin;
			checkedListBoxWebsiteKeywords.Width												= this.ClientSize.Width - checkedListBoxWebsiteKeywords.Left - (margin * 2);
			checkedListBoxWebsiteKeywords.Height											= 200;
			// Raised above overlapping controls, because the designer positions of both lists
			// overlap until this method moves them.
			checkedListBoxWebsiteKeywords.BringToFront();

			labelWebsiteCategoryItemsRequired.Top											= linkLabelWebsiteKeywords.Top;
			labelWebsiteCategoryItemsRequired.Left											= widthMargin;

			linkLabelWebsiteCategoryItems.Top												= linkLabelWebsiteKeywords.Top;
			linkLabelWebsiteCategoryItems.Left												= labelName.Left;

			checkedListBoxWebsiteCategoryItems.AutoSize										= false;
			checkedListBoxWebsiteCategoryItems.Top											= textBoxUrl.Top + textBoxUrl.Height + margin;
			checkedListBoxWebsiteCategoryItems.Left											= linkLabelWebsiteCategoryItems.Left + linkLabelWebsiteCategoryItems.Width + margin; 
			// The category list width is whatever space is left between its own left edge and the
			// keywords label.
			checkedListBoxWebsiteCategoryItems.Width										= linkLabelWebsiteKeywords.Left - margin - checkedListBoxWebsiteCategoryItems.Left;
			checkedListBoxWebsiteCategoryItems.Height										= 200;
			checkedListBoxWebsiteCategoryItems.BringToFront();

			// The rating row goes below the keyword list. Both lists are 200 high and start at the
			// same top, so either one could serve as the reference.
			labelWebsiteRating.Top															= checkedListBoxWebsiteKeywords.Top + checkedListBoxWebsiteKeywords.Height + heightMargin;
			labelWebsiteRating.Left															= labelName.Left;

			comboBoxWebsiteRating.Top														= labelWebsiteRating.Top;
			comboBoxWebsiteRating.Left														= textBoxName.Left;
			// The rating combo is exactly as wide as the category list above it.
			comboBoxWebsiteRating.Width														= checkedListBoxWebsiteCategoryItems.Width;

			labelDescription.Top															= comboBoxWebsiteRating.Top + comboBoxWebsiteRating.Height + heightMargin;
			labelDescription.Left															= labelName.Left;

			textBoxDescription.Top															= labelDescription.Top;
			textBoxDescription.Left															= textBoxName.Left;
			textBoxDescription.Width 														= textBoxName.Width;

			labelLastUpdated.Top															= textBoxDescription.Top + textBoxDescription.Height + heightMargin;
			// The last-updated label and box sit in the keywords column, on the row below the
			// description.
			labelLastUpdated.Left															= linkLabelWebsiteKeywords.Left;

			textBoxLastUpdated.Top															= textBoxDescription.Top + textBoxDescription.Height + heightMargin;
			textBoxLastUpdated.Left															= checkedListBoxWebsiteKeywords.Left;
			textBoxLastUpdated.Width 														= this.ClientSize.Width - widthMargin - textBoxLastUpdated.Left;

			// The required-field note goes at the bottom, under the last-updated row.
			labelRequiredText.Top															= textBoxLastUpdated.Top + textBoxLastUpdated.Height + heightMargin;
			labelRequiredText.Left															= widthMargin;
		}

		/// <summary>
		/// Opens the AddEditItemView form as a dialog so Categories can be edited.
		/// </summary>
		public override void linkLabelWebsiteCategoryItems_Click(object sender, System.EventArgs e)
		{
			// Clicking a disabled or hidden link label does nothing; only a usable label opens the
			// category editor for the category list.
			if (linkLabelWebsiteCategoryItems.Enabled && linkLabelWebsiteCategoryItems.Visible)
			{
				DialogResult		dialogResult	= this.OpenCategoryItemAddEditItemViewForm(checkedListBoxWebsiteCategoryItems);
			}
		}

		/// <summary>
		/// Opens the AddEditItemView form as a dialog so Keywords can be edited.
		/// </summary>
		public override void linkLabelWebsiteKeywords_Click(object sender, System.EventArgs e)
		{
			// The same Enabled and Visible guard applies to the keywords editor.
			if (linkLabelWebsiteKeywords.Enabled && linkLabelWebsiteKeywords.Visible)
			{
				DialogResult		dialogResult	= this.OpenKeywordAddEditItemViewForm(checkedListBoxWebsiteKeywords);
			}
		}

		/// <summary>
		/// Visits the website listed.
		/// </summary>
		public override void buttonVisit_Click(object sender, System.EventArgs e)
		{
			// Used exactly as typed. A missing URL scheme is handled below, not here.
			string				sURL			= textBoxUrl.Text;

			try
			{
				Uri				uri				= null;

				if (!Uri.TryCreate(sURL, UriKind.Absolute, out uri))
				{
					Uri.TryCreate("http://" + sURL, UriKind.Absolute, out uri);
				}

				if (uri != null && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
				{
					System.Diagnostics.Process.Start(uri.AbsoluteUri);
				}
				else
				{
					DisplayMessage("This is not a valid URL.", "Invalid URL");
				}
			}
			catch (Exception ex)
			{
				// Any exception from parsing or from starting the browser process is logged and
				// then reported with the same invalid-URL message as a rejected URL.
				errorLogger.LogError(MODULENAME, "buttonVisit_Click", ex.Message, ex.StackTrace, ex);

				string			sMsg			= "This is not a valid URL.";
				DisplayMessage(sMsg, "Invalid URL");
			}
		}

		/// <summary>
		/// Populates fields on form with dataRow from database.
		/// </summary>
		public override bool SetData()
		{
			// Always returns true. A missing controller or row only leaves the controls as they
			// were.
			bool					bResult		= true;
			CommonFormatFunctions	commonFormatFunctions	= new CommonFormatFunctions();
			Websites				websites				= new Websites();

			if (addEditFormController != null)
			{
				if (addEditFormController.currentDataRow != null)
				{
					string				sName				= commonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[websites.FIELD_WEBSITENAME].ToString());
					string				sUrl				= commonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[websites.FIELD_WEBSITEURL].ToString());
					// The stored rating id is converted to an int and turned into a display name
					// through the controller, because the combo holds names and not ids.
					string				sRating				= addEditFormController.GetCategoryItemName(Convert.ToInt32(addEditFormController.currentDataRow[websites.FIELD_WEBSITERATINGID].ToString()));
					string				sDescription		= commonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[websites.FIELD_WEBSITEDESCRIPTION].ToString());
					// The last-updated value is shown in its stored string form, with no display
					// formatting.
					string				sLastUpdated		= addEditFormController.currentDataRow[websites.FIELD_WEBSITELASTUPDATED].ToString();
					string				sImageFileName		= addEditFormController.currentDataRow[websites.FIELD_WEBSITEIMAGEFILENAME].ToString();
					string				sEmbeddedImage		= addEditFormController.currentDataRow[websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();

					// Sets the fields.
					this.textBoxName.Text					= sName;
					this.textBoxUrl.Text					= sUrl;
					// The rating is selected by its name, so it only takes effect if
					// LoadWebsiteRatingComboBox already added that exact text; any other name
					// leaves the rating selected there.
					if (this.comboBoxWebsiteRating.Items.Contains(sRating))
					{
						this.comboBoxWebsiteRating.SelectedItem	= sRating;
					}
					this.textBoxDescription.Text			= sDescription;
					this.textBoxLastUpdated.Text			= sLastUpdated;
					// The image file name and embedded image are kept in hidden labels, so Save
					// can pass them back unchanged.
					this.labelImageFileName.Text			= sImageFileName;
					this.labelEmbeddedImage.Text			= sEmbeddedImage;

					// Sets the current parent member for referential integrity purposes.
					CurrentParentDisplayName				= "";

					// Sets the checkedListBoxWebsiteCategoryItems fields.
					SetCategoryItemsData();

					// Sets the checkedListBoxWebsiteKeywords fields.
					SetKeywordsData();
				}
			}

			commonFormatFunctions	= null;
			websites				= null;

			return bResult;
		}

		/// <summary>
		/// Loads the comboBox control.
		/// </summary>
		public override void LoadWebsiteRatingComboBox()
		{
			// Without a controller the combo is left untouched.
			if (addEditFormController != null)
			{
				addEditFormController.ClearComboBox(comboBoxWebsiteRating);

					// Stays 0 in Add mode, when there is no current row; otherwise it is the row's
					// stored rating id, passed to LoadRatingsComboBox.
					int					websiteRatingID			= 0;

					if (addEditFormController.currentDataRow != null)
					{
						Websites			websites			= new Websites();

						websiteRatingID							= Convert.ToInt32(addEditFormController.currentDataRow[websites.FIELD_WEBSITERATINGID].ToString());

						websites									= null;
					}

					LoadRatingsComboBox(comboBoxWebsiteRating, websiteRatingID);
			}
		}

		/// <summary>
		/// Sets all the fields in the checkedListBoxWebsiteCategoryItems.
		/// </summary>
		public override void SetCategoryItemsData()
		{
			CategoryItems				categoryItems		= new CategoryItems();
			ModuleItemCategoryItems		moduleItemCategoryItems			= new ModuleItemCategoryItems();

			// Reads the category links stored for this module and record. A null result leaves
			// every item's check state as it was.
			moduleItemCategoryItemsDataTable								= moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

			if (moduleItemCategoryItemsDataTable != null)
			{
				foreach (DataRow row in moduleItemCategoryItemsDataTable.Rows)
				{
					// Each link row gives a category id. The id is looked up in
					// categoryItemsDataTable to get the name that the checked list box shows.
					int							categoryItemID			= Convert.ToInt32(row[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
					DataRow						foundRow				= categoryItems.Find(categoryItemsDataTable, categoryItemID);
					string						sCategoryItemName		= foundRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
					// Holds the link row's deleted flag. A false flag checks the matching item and
					// a true flag unchecks it, so a removed link shows as cleared.
					bool						bChecked				= Convert.ToBoolean(row[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
						
					if (checkedListBoxWebsiteCategoryItems != null)
					{
						for (int counter = 0; counter < checkedListBoxWebsiteCategoryItems.Items.Count; counter++)
						{
							// Items are matched by display text only, and the loop stops at the
							// first match. With two items of the same name, only the first ever
							// changes.
							if (checkedListBoxWebsiteCategoryItems.Items[counter].ToString() == sCategoryItemName)
							{
								if (bChecked == false)
								{
									// SetItemChecked is called only when the state actually
									// changes, which avoids raising ItemCheck for items that
									// already match.
									if (checkedListBoxWebsiteCategoryItems.GetItemCheckState(counter) == System.Windows.Forms.CheckState.Unchecked)
									{
										checkedListBoxWebsiteCategoryItems.SetItemChecked(counter, true);
									}
								}
								else
								{
									if (checkedListBoxWebsiteCategoryItems.GetItemCheckState(counter) == System.Windows.Forms.CheckState.Checked)
									{
										checkedListBoxWebsiteCategoryItems.SetItemChecked(counter, false);
									}
								}

								break;
							}
						}
					}
				}
			}

			// The checks made above raise ItemCheck. IsDirty is reset afterwards so loading the
			// links does not count as an edit.
			IsDirty														= false;

			categoryItems												= null;
			moduleItemCategoryItems										= null;
		}

		/// <summary>
		/// Sets all the fields in the checkedListBoxWebsiteKeywords.
		/// </summary>
		public override void SetKeywordsData()
		{
			Keywords					keywords			= new Keywords();
			ModuleItemKeywords			moduleItemKeywords			= new ModuleItemKeywords();

			// Works like SetCategoryItemsData, but with keyword links, keywordsDataTable and the
			// keyword list box.
			moduleItemKeywordsDataTable								= moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

			if (moduleItemKeywordsDataTable != null)
			{
				foreach (DataRow row in moduleItemKeywordsDataTable.Rows)
				{
					int						keywordID			= Convert.ToInt32(row[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
					DataRow					foundRow			= keywords.Find(keywordsDataTable, keywordID);
					string					sKeywordName		= foundRow[keywords.FIELD_KEYWORDNAME].ToString();
					// The deleted flag drives the check state in the same way as for categories:
					// false checks the item, true unchecks it.
					bool					bChecked			= Convert.ToBoolean(row[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
						
					if (checkedListBoxWebsiteKeywords != null)
					{
						for (int counter = 0; counter < checkedListBoxWebsiteKeywords.Items.Count; counter++)
						{
							if (checkedListBoxWebsiteKeywords.Items[counter].ToString() == sKeywordName)
							{
								if (bChecked == false)
								{
									if (checkedListBoxWebsiteKeywords.GetItemCheckState(counter) == System.Windows.Forms.CheckState.Unchecked)
									{
										checkedListBoxWebsiteKeywords.SetItemChecked(counter, true);
									}
								}
								else
								{
									if (checkedListBoxWebsiteKeywords.GetItemCheckState(counter) == System.Windows.Forms.CheckState.Checked)
									{
										checkedListBoxWebsiteKeywords.SetItemChecked(counter, false);
									}
								}

								break;
							}
						}
					}
				}
			}

			// Reset for the same reason as in SetCategoryItemsData, after the keyword checks have
			// been applied.
			IsDirty														= false;

			keywords													= null;
			moduleItemKeywords											= null;
		}

		/// <summary>
		/// Validates the form to make sure data entered are valid values.
		/// </summary>
		public override bool validateForm()
		{
			// Only the first failing check is reported. A missing name stops the URL check, and
			// focus moves to the field that failed.
			bool						bResult			= true;
			CommonFormFunctions			commonFormFunctions				= new CommonFormFunctions();

			string						sErrorMessage	= "";

			// The test is for an exactly empty string, so a name made only of spaces passes.
			if (textBoxName.Text == "")
			{
				bResult			= false;
				sErrorMessage	= "You must enter a Name.";
				textBoxName.Focus();
			}

			if (sErrorMessage == "")
			{
				if (textBoxUrl.Text == "")
				{
					bResult			= false;
					sErrorMessage	= "You must enter a Url.";
					textBoxUrl.Focus();
				}
			}

			if (sErrorMessage != "")
			{
				commonFormFunctions.MsgBox(this, sErrorMessage, "", MessageBoxButtons.OK);
			}

			commonFormFunctions				= null;

			return bResult;
		}

		/// <summary>
		/// Locates the corresponding record in the database and updates it with the 
		/// newly changed values.
		/// </summary>
		public override bool Save()
		{
			// currentID 0 marks a new record. The value read back after a successful save replaces
			// it.
			bool					bResult			= false;
			bool					bAdd			= false;

			if (currentID == 0)
			{
				bAdd									= true;
			}

			string					sWebsiteName		= textBoxName.Text;
			string					sWebsiteUrl			= textBoxUrl.Text;
			int						iWebsiteRatingID	= 0;
			string					sRating				= "";

			// With no rating selected, an empty name is passed to the controller's Save.
			if (comboBoxWebsiteRating.SelectedItem != null)
			{
				sRating					= comboBoxWebsiteRating.SelectedItem.ToString();
				iWebsiteRatingID		= addEditFormController.GetRatingID(sRating);
			}

			string					sImageFileName		= labelImageFileName.Text;
			string					sEmbeddedImage		= labelEmbeddedImage.Text;
			string					sWebsiteDescription	= textBoxDescription.Text;

			if (addEditFormController != null)
			{
				// The controller gets the list boxes and the combo themselves, not their values,
				// so it reads their check and selection state directly.
				bResult									= addEditFormController.Save(sWebsiteName, sWebsiteUrl, sRating, 
																						sImageFileName, sEmbeddedImage, 
																						sWebsiteDescription, 
																						checkedListBoxWebsiteCategoryItems, 
																						checkedListBoxWebsiteKeywords, 
																						comboBoxWebsiteRating);
			}

			if (bResult == true)
			{
				Websites					websites		= new Websites();
				// After a save, the row is read back by the id the controller saved it under to pick
				// up the stored id and last-updated stamp. For a new record, this is where currentID
				// stops being 0.
				DataRow						dataRow			= websites.Find(addEditFormController.currentID);

				if (dataRow != null)
				{
					// Both the id and the last-updated text come from the stored row, so the form
					// shows the stamp that was actually saved.
					currentID						= Convert.ToInt32(dataRow[websites.FIELD_WEBSITEID].ToString());
					textBoxLastUpdated.Text			= dataRow[websites.FIELD_WEBSITELASTUPDATED].ToString();
				}

				websites							= null;
			}
			else
			{
					// A failed save, or a missing controller, shows this message and returns
					// false. The form keeps the user's input.
					string				sMessage	= "There was a problem saving the record.";
					string				sCaption	= "Record Not Saved";

					this.DisplayMessage(sMessage, sCaption);
					bResult	= false;
			}

			return bResult;
		}

		/// <summary>
		/// Performs any custom validation checking.
		/// </summary>
		public override bool ValidateRequiredFields()
		{
			// Checks run in the order name, URL, then at least one checked category. Each runs
			// only if the earlier ones passed.
			bool					bResult			= false;
			string					sErrorMessage	= "";
			string					sCaption		= "Missing Required Field";
			System.Windows.Forms.Control control	= null;

			if (textBoxName.Text == "")
			{
				sErrorMessage	= "You must enter a Name.";
				control			= textBoxName;
				bResult			= false;
			}
			else
			{
				bResult			= true;
			}

			if (bResult == true)
			{
				if (textBoxUrl.Text == "")
				{
					sErrorMessage	= "You must enter a Url.";
					control			= textBoxUrl;
					bResult			= false;
				}
				else
				{
					bResult			= true;
				}
			}

			if (bResult == true)
			{
				// When the category list is missing, the category check is skipped and the earlier
				// result stands.
				if (checkedListBoxWebsiteCategoryItems != null)
				{
					if (checkedListBoxWebsiteCategoryItems.CheckedIndices.Count == 0)
					{
						sErrorMessage	= "You must check at least one Category.";
						control			= checkedListBoxWebsiteCategoryItems;
						bResult			= false;
					}
					else
					{
						bResult			= true;
					}
				}
			}

			// On failure, one message names the first missing field and focus moves to its
			// control.
			if (bResult == false)
			{
				DisplayMessage(sErrorMessage, sCaption);
				control.Focus();
			}

			return bResult;
		}

		/// <summary>
		/// Sets the header information for when printing.
		/// </summary>
		public override void setHeaderInfo()
		{
			// Fills the header grid that Print hands to the print view. Each row has four string
			// columns: text, font name, font size and font style name.
			string						blank			= "";
			string						divider			= "_";
			char						dividerChar		= System.Convert.ToChar(divider);

			int							iName			= 0;
			int							iValue			= 1;
			int							iSize			= 2;
			int							iStyle			= 3;

			string						sDefaultFontName	= "";
			decimal						dDefaultFontSize	= 0;

			// Without a module or system preference, the font name stays empty and the size stays
			// 0.
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					sDefaultFontName		= currentModule.systemPreference.DefaultFontName;
					dDefaultFontSize		= Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				}
			}

			// SET THE LENGTH OF THE HEADER ROWS.
			pageHeaderRowsCount				= 10;

			// SET THE MULTI DIMENSIONAL ARRAY TO THE NUMBER OF ROWS TO BE PRINTED - (ROW, COL)
			pageHeaderRows					= new string[pageHeaderRowsCount, 4];
			
			// SET DEFAULT VALUES ON HEADER ARRAY.
			for (int counter = 0; counter < pageHeaderRowsCount; counter++)
			{
				// Every row starts blank, in the default font and size, in Regular style. Later
				// steps overwrite only the columns they need.
				pageHeaderRows[counter, iName]				= blank;
				pageHeaderRows[counter, iValue]				= sDefaultFontName;
				pageHeaderRows[counter, iSize]				= Convert.ToString(dDefaultFontSize);
				pageHeaderRows[counter, iStyle]				= Convert.ToString(System.Drawing.FontStyle.Regular);
			}
			
			// SET VALUES ON THE HEADER ARRAY.
			int							index				= 0;
			// The record name is printed at the default size times largeMultiplier. For a default
			// size of 10 and a multiplier of 2, the size column holds "20".
			string						sValueSize			= Convert.ToString(dDefaultFontSize * (decimal)largeMultiplier);
			string						sLabelSize			= Convert.ToString(dDefaultFontSize * (decimal)mediumLargeMultiplier);

			pageHeaderRows[index, iName]					= blank;
			index											= index + 1;

				// Row 1 holds the website name in bold. Row 0 above it is a blank spacer.
				pageHeaderRows[index, iName]					= this.textBoxName.Text;
				pageHeaderRows[index, iSize]					= sValueSize;
				pageHeaderRows[index, iStyle]					= Convert.ToString(System.Drawing.FontStyle.Bold);
				index											= index + 1;

				// A rule of 150 underscores, made by padding the one-character divider out to 150.
				pageHeaderRows[index, iName]					= divider.PadRight(150, dividerChar);
				index											= index + 1;

			pageHeaderRows[index, iName]					= blank;
			index											= index + 1;

			pageHeaderRows[index, iName]					= blank;
			index											= index + 1;

			pageHeaderRows[index, iName]					= blank;
			index											= index + 1;

			pageHeaderRows[index, iName]					= blank;
			index											= index + 1;

			pageHeaderRows[index, iName]					= blank;
			index											= index + 1;

			// Rows 3 to 7 stay blank, and row 8 is a second rule. Row 9 is the last row, so the
			// ten assignments exactly fill pageHeaderRowsCount; an added row also needs a larger
			// count, or the next index will be out of range.
			pageHeaderRows[index, iName]					= divider.PadRight(150, dividerChar);
			index											= index + 1;

			pageHeaderRows[index, iName]					= blank;
			index											= index + 1;
		}

		/// <summary>
		/// Sets the page information to be printed when printing.
		/// </summary>
		public override void setPageDataInfo()
		{
			string						blank			= "";
			string						divider			= "_";
			char						dividerChar		= System.Convert.ToChar(divider);
			// Builds two parallel grids of 17 rows, one for labels and one for values, using the
			// same four columns as the header grid.
			CommonFormFunctions			commonFormFunctions	= new CommonFormFunctions();
		
			int							iLabel			= 0;
			int							iValue			= 1;
			int							iSize			= 2;
			int							iStyle			= 3;

			string						sDefaultFontName	= "";
			decimal						dDefaultFontSize	= 0;

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					sDefaultFontName		= currentModule.systemPreference.DefaultFontName;
					dDefaultFontSize		= Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				}
			}

			// SET THE LENGTH OF THE PAGE ROWS.
			pageDataRowsCount			= 17;
	
			// SET THE MULTI DIMENSIONAL ARRAY TO THE NUMBER OF ROWS TO BE PRINTED - (ROW, COL)
			pageDataLabelRows			= new string[pageDataRowsCount, 4];
			pageDataValueRows			= new string[pageDataRowsCount, 4];
			
			// SET DEFAULT VALUES ON PAGE ARRAY
			for (int counter = 0; counter < pageDataRowsCount; counter++)
			{
				pageDataLabelRows[counter, iLabel]		= blank;
				pageDataLabelRows[counter, iValue]		= sDefaultFontName;
				pageDataLabelRows[counter, iSize]		= Convert.ToString(dDefaultFontSize);
				pageDataLabelRows[counter, iStyle]		= Convert.ToString(System.Drawing.FontStyle.Regular);
			
				pageDataValueRows[counter, iLabel]		= blank;
				pageDataValueRows[counter, iValue]		= sDefaultFontName;
				pageDataValueRows[counter, iSize]		= Convert.ToString(dDefaultFontSize);
				pageDataValueRows[counter, iStyle]		= Convert.ToString(System.Drawing.FontStyle.Regular);
			}
			
			// SET VALUES ON THE PAGE ARRAY
			int					index					= 0;
			// Labels and values are both printed at the default size times mediumLargeMultiplier.
			// sValueSize is computed but not used in this grid.
			string				sValueSize				= Convert.ToString(dDefaultFontSize * (decimal)largeMultiplier);
			string				sLabelSize				= Convert.ToString(dDefaultFontSize * (decimal)mediumLargeMultiplier);
			
			pageDataLabelRows[index, iLabel]			= blank;
			pageDataValueRows[index, iLabel]			= blank;
			
				index									= index + 1;
			
			// Two trailing spaces separate each printed label from its value.
			pageDataLabelRows[index, iLabel]			= this.labelName.Text + "  ";
			pageDataLabelRows[index, iSize]				= sLabelSize;
			pageDataLabelRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Bold);
			
			pageDataValueRows[index, iLabel]			= this.textBoxName.Text;
			pageDataValueRows[index, iSize]				= sLabelSize;
			pageDataValueRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Regular);
			index										= index + 1;
			
			pageDataLabelRows[index, iLabel]			= blank;
			pageDataValueRows[index, iLabel]			= blank;
			
				index									= index + 1;
			
			pageDataLabelRows[index, iLabel]			= this.labelUrl.Text + "  ";
			pageDataLabelRows[index, iSize]				= sLabelSize;
			pageDataLabelRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Bold);

			pageDataValueRows[index, iLabel]			= this.textBoxUrl.Text;
			pageDataValueRows[index, iSize]				= sLabelSize;
			pageDataValueRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Regular);
			index										= index + 1;
			
			pageDataLabelRows[index, iLabel]			= blank;
			pageDataValueRows[index, iLabel]			= blank;
			
				index									= index + 1;
			
			string							sCheckedItems1		= "";
			for (int counter = 0; counter < this.checkedListBoxWebsiteCategoryItems.CheckedItems.Count; counter++)
			{
				// Each checked category is followed by a newline, so the printed value has one
				// name per line and ends with a newline.
				sCheckedItems1						= sCheckedItems1 + this.checkedListBoxWebsiteCategoryItems.CheckedItems[counter].ToString() + System.Environment.NewLine;
			}
			
			// Unlike the other labels, the categories label gets no trailing spaces.
			pageDataLabelRows[index, iLabel]			= this.linkLabelWebsiteCategoryItems.Text;
			pageDataLabelRows[index, iSize]				= sLabelSize;
			pageDataLabelRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Bold);
			
			pageDataValueRows[index, iLabel]			= sCheckedItems1;
			pageDataValueRows[index, iSize]				= sLabelSize;
			pageDataValueRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Regular);
			index										= index + 1;
			
			pageDataLabelRows[index, iLabel]			= blank;
			pageDataValueRows[index, iLabel]			= blank;
			
				index									= index + 1;
			
			string					sCheckedItems2		= "";
			for (int counter = 0; counter < this.checkedListBoxWebsiteKeywords.CheckedItems.Count; counter++)
			{
				// Keywords are joined the same way as categories, one name per line.
				sCheckedItems2					= sCheckedItems2 + this.checkedListBoxWebsiteKeywords.CheckedItems[counter].ToString() + System.Environment.NewLine;
			}
			
			pageDataLabelRows[index, iLabel]			= this.linkLabelWebsiteKeywords.Text + "  ";
			pageDataLabelRows[index, iSize]				= sLabelSize;
			pageDataLabelRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Bold);
			
			pageDataValueRows[index, iLabel]			= sCheckedItems2;
			pageDataValueRows[index, iSize]				= sLabelSize;
			pageDataValueRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Regular);
			index										= index + 1;
			
			pageDataLabelRows[index, iLabel]			= blank;
			pageDataValueRows[index, iLabel]			= blank;
			
				index									= index + 1;
			
			pageDataLabelRows[index, iLabel]			= this.labelWebsiteRating.Text + "  ";
			pageDataLabelRows[index, iSize]				= sLabelSize;
			pageDataLabelRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Bold);
			
			string				sRating					= "";
			string				sEncodedPicture			= "";

			if (comboBoxWebsiteRating != null)
			{
				if (comboBoxWebsiteRating.SelectedItem != null)
				{
					sRating				= comboBoxWebsiteRating.SelectedItem.ToString();

					string				sImageFileName		= "";
					Ratings				ratings				= new Ratings();
					// The selected rating name is looked up in the ratings table to find its image
					// file. An unknown name leaves the rating printed as text only.
					DataRow				dataRow				= ratings.Find(sRating);

					if (dataRow != null)
					{
						sImageFileName			= dataRow[ratings.FIELD_RATINGIMAGEFILENAME].ToString();

						string				dir				= "";
						if (currentModule != null)
						{
							if (currentModule.systemConfig_System != null)
							{
								dir		= currentModule.systemConfig_System.Directory_Program;
							}
						}

						// The image path is the program directory joined directly to the file name
						// from the ratings table, with no separator added. If the directory is not
						// configured, the bare file name is used. A rating with no image prints its name.
						if (sImageFileName != "")
						{
							sEncodedPicture					= commonFormFunctions.EncodeResource(dir + sImageFileName, "System.Image");
						}
					}

					ratings								= null;
				}
			}

			// The value cell holds either the plain rating name or the encoded image, a semicolon
			// and the name. For example, a rating "Good" with an image becomes the encoded image
			// followed by ";Good".
			if (sEncodedPicture == "")
			{
				pageDataValueRows[index, iLabel]			= sRating;
			}
			else
			{
				pageDataValueRows[index, iLabel]			= sEncodedPicture + ";" + sRating;
			}

			pageDataValueRows[index, iSize]				= sLabelSize;
			pageDataValueRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Regular);
			index										= index + 1;
			
			pageDataLabelRows[index, iLabel]			= blank;
			pageDataValueRows[index, iLabel]			= blank;
			
				index									= index + 1;
			
			pageDataLabelRows[index, iLabel]			= this.labelDescription.Text + "  ";
			pageDataLabelRows[index, iSize]				= sLabelSize;
			pageDataLabelRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Bold);
			
			pageDataValueRows[index, iLabel]			= this.textBoxDescription.Text;
			pageDataValueRows[index, iSize]				= sLabelSize;
			pageDataValueRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Regular);
			index										= index + 1;
			
			pageDataLabelRows[index, iLabel]			= blank;
			pageDataValueRows[index, iLabel]			= blank;
			
				index									= index + 1;
			
			pageDataLabelRows[index, iLabel]			= this.labelLastUpdated.Text + "  ";
			pageDataLabelRows[index, iSize]				= sLabelSize;
			pageDataLabelRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Bold);
			
			pageDataValueRows[index, iLabel]			= this.textBoxLastUpdated.Text;
			pageDataValueRows[index, iSize]				= sLabelSize;
			pageDataValueRows[index, iStyle]			= Convert.ToString(System.Drawing.FontStyle.Regular);
			index										= index + 1;

			// The last three rows are blank padding that fills the grid to pageDataRowsCount.
			pageDataLabelRows[index, iLabel]	= blank;
			pageDataValueRows[index, iLabel]	= blank;
			
				index							= index + 1;

			pageDataLabelRows[index, iLabel]	= blank;
			pageDataValueRows[index, iLabel]	= blank;
			
				index							= index + 1;

			pageDataLabelRows[index, iLabel]	= blank;
			pageDataValueRows[index, iLabel]	= blank;
			
				index							= index + 1;

			commonFormFunctions					= null;
		}

		/// <summary>
		/// Prints the current record.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="pageSetupDialog"></param>
		/// <param name="printPreviewDialog"></param>
		/// <param name="printDialog"></param>
		/// <param name="printerSettings"></param>
		public override void Print(object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings)
		{
			// Both grids are rebuilt from the current control values on every page call, so what
			// prints matches what is on the form.
			setHeaderInfo();
			setPageDataInfo();

			// The print view is created on the first page of a job, with the current grids, and
			// reused for the following pages of that job.
			if (addEditFormPrintView == null)
			{
				addEditFormPrintView		= new AddEditFormPrintView(this, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, pageHeaderRows, pageDataLabelRows, pageDataValueRows, currentModule);
			}

			addEditFormPrintView.Print(sender, e);

			// Once the last page is printed the print view is dropped, so the next print job
			// starts with a new one.
			if (e.HasMorePages == false)
			{
				addEditFormPrintView	= null;
			}
		}

		#endregion ---------- Methods ----------
	}
}
