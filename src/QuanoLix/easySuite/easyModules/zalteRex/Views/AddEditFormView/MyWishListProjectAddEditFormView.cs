/*
 * Backs the add and edit form for one wish-list project entry. The entry holds a project chosen
 * from a list, an amount, a size, a rating, checked categories and keywords, a description and a
 * disabled last-updated box. The constructors create a MyWishListProjectAddEditFormController. The
 * load handler has that controller fetch the entry and fill the combo and list boxes, and only
 * then copies the stored row into the controls, because selecting and checking items match by
 * display text. Resize places each control relative to the one above it. Save passes the control
 * values and list boxes to the controller, finds the saved row to update currentID, then refreshes
 * the module's chart panel. Print rebuilds header and label/value string tables from the controls
 * and hands them to a print view that lasts for one print job.
 */
using System;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Resources;
using System.Reflection;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView
{
	/// <summary>
	/// Summary description for MyWishListProjectAddEditFormView.
	/// </summary>
	public class MyWishListProjectAddEditFormView : IAddEditFormView
    {
        #region Constructors

		/// <summary>
		/// Builds the controls first, then stores the entry id, parent form and module that the
		/// loaders and Save read later.
		/// </summary>
		public MyWishListProjectAddEditFormView( int currentid, Form mdiparent, easyModule currentmodule )
		{
			InitializeComponent();

			currentID = currentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;

			// With a null module currentModuleID is not assigned here. The category and keyword
			// loaders key their queries on it, so they then use whatever value the field already
			// holds.
			if( currentmodule != null )
				currentModuleID = currentmodule.currentModuleID;

			// The controller gets the same id, parent and module. Loading, lookups and saving all
			// go through it, and several methods here skip their work when it is null.
			addEditFormController = new MyWishListProjectAddEditFormController( currentid, mdiparent, currentmodule );
		}

		/// <summary>
		/// Same steps as the first constructor, plus it keeps a data row supplied by the caller.
		/// </summary>
		public MyWishListProjectAddEditFormView( int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow )
		{
			InitializeComponent();

			currentID = currentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;

			if( currentmodule != null )
				currentModuleID = currentmodule.currentModuleID;

			// This row is stored only on the form. It is not handed to the controller, and the
			// load handler reads addEditFormController.currentDataRow when it picks the mode.
			currentDataRow = currentdatarow;

			addEditFormController = new MyWishListProjectAddEditFormController( currentid, mdiparent, currentmodule );
		}

        #endregion Constructors

        #region Definitions

  		/// <summary>
  		/// Passed to the error logger as the source name when the load handler catches an
  		/// exception.
  		/// </summary>
  		private const string MODULENAME = "MyWishListProjectAddEditFormView.cs";

        /// <summary>
        /// Filled by SetCategoryItemsData with the category links stored for this module and entry
        /// id, one row per link.
        /// </summary>
        public DataTable moduleItemCategoryItemsDataTable = null;
        /// <summary>
        /// Filled by SetKeywordsData with the keyword links stored for this module and entry id,
        /// one row per link.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable = null;

		#endregion Definitions

        #region Attributes

        /// <summary>
        /// Kept across page callbacks of one print job. Print creates it on the first callback and
        /// sets it back to null once no pages remain.
        /// </summary>
        public AddEditFormPrintView addEditFormPrintView = null;
        
        public String delimStr = ",";

        #endregion Attributes

        #region Methods

		/// <summary>
		/// Creates each control, gives it starting bounds, a tab index and its event handlers, and
		/// adds it to the form. Several controls share the same starting Location, Size and tab
		/// index. The positions that count are set later by AddEditFormView_Resize, so values
		/// changed here are mostly overwritten. SuspendLayout and ResumeLayout(false) hold layout
		/// work until every control has been added.
		/// </summary>
		public override void InitializeComponent()
		{
			ResourceManager rm = new ResourceManager( typeof( MyWishListProjectAddEditFormView ) );

            this.labelProjectRequired = new Label();
            this.labelProject = new Label();
            this.comboBoxProject = new ComboBox();
            this.labelAmount = new Label();
            this.numericUpDownAmount = new NumericUpDown();
            this.labelProjectSize = new Label();
            this.comboBoxProjectSize = new ComboBox();
            this.labelProjectRating = new Label();
            this.comboBoxProjectRating = new ComboBoxExView();
            this.labelProjectCategoryItemsRequired = new Label();
			this.linkLabelProjectCategoryItems = new LinkLabel();
			this.checkedListBoxProjectCategoryItems = new CheckedListBox();
			this.linkLabelProjectKeywords = new System.Windows.Forms.LinkLabel();
			this.checkedListBoxProjectKeywords = new System.Windows.Forms.CheckedListBox();
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.textBoxLastUpdated = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new Label();
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.labelEmbeddedImage = new System.Windows.Forms.Label();
            this.SuspendLayout();

			// labelProjectRequired
			this.labelProjectRequired.Location = new System.Drawing.Point(2, 10);
			this.labelProjectRequired.Name = "labelProjectRequired";
			this.labelProjectRequired.Size = new System.Drawing.Size(6, 17);
			this.labelProjectRequired.TabIndex = 0;
			this.labelProjectRequired.Text = "*";
			this.labelProjectRequired.ForeColor = Color.Red;
            this.labelProjectRequired.Visible = true;
            this.labelProjectRequired.AutoSize = true;


			// labelProject
			this.labelProject.Location = new System.Drawing.Point(8, 10);
			this.labelProject.Name = "labelProject";
			this.labelProject.Size = new System.Drawing.Size(80, 17);
			this.labelProject.TabIndex = 1;
			this.labelProject.Text = "Name:";
            this.labelProject.Visible = true;
            this.labelProject.AutoSize = true;


			// comboBoxProject
			this.comboBoxProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxProject.ItemHeight = 13;
			this.comboBoxProject.Location = new System.Drawing.Point(88, 276);
			this.comboBoxProject.Name = "comboBoxProject";
			this.comboBoxProject.Size = new System.Drawing.Size(240, 21);
			this.comboBoxProject.TabIndex = 7;
			this.comboBoxProject.Text = "";
            this.comboBoxProject.Visible = true;
            this.comboBoxProject.SelectedIndexChanged += new EventHandler( comboBoxProject_SelectedIndexChanged );
            this.comboBoxProject.AutoSize = true;


            // labelAmount
            this.labelAmount.Location = new System.Drawing.Point( 8, 10 );
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size( 80, 17 );
            this.labelAmount.TabIndex = 1;
            this.labelAmount.Text = "Amount:";
            this.labelAmount.Visible = true;
            this.labelAmount.AutoSize = true;


            // numericUpDownAmount
            this.numericUpDownAmount.Location = new System.Drawing.Point( 88, 36 );
            this.numericUpDownAmount.Name = "numericUpDownAmount";
            this.numericUpDownAmount.Size = new System.Drawing.Size( 240, 20 );
            this.numericUpDownAmount.TabIndex = 3;
            this.numericUpDownAmount.Text = "";
            this.numericUpDownAmount.Visible = true;
            this.numericUpDownAmount.Maximum = Int32.MaxValue;
            this.numericUpDownAmount.ValueChanged += new EventHandler( numericUpDownAmount_ValueChanged );
            this.numericUpDownAmount.AutoSize = true;


            // labelProjectSize
            this.labelProjectSize.Location = new System.Drawing.Point(8, 10);
			this.labelProjectSize.Name = "labelProjectSize";
			this.labelProjectSize.Size = new System.Drawing.Size(80, 17);
			this.labelProjectSize.TabIndex = 1;
			this.labelProjectSize.Text = "Size:";
            this.labelProjectSize.Visible = true;
            this.labelProjectSize.AutoSize = true;


			// comboBoxProjectSize
			this.comboBoxProjectSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxProjectSize.ItemHeight = 13;
			this.comboBoxProjectSize.Location = new System.Drawing.Point(88, 276);
			this.comboBoxProjectSize.Name = "comboBoxProjectSize";
			this.comboBoxProjectSize.Size = new System.Drawing.Size(240, 21);
			this.comboBoxProjectSize.TabIndex = 7;
			this.comboBoxProjectSize.Text = "";
            this.comboBoxProjectSize.Visible = true;
			this.comboBoxProjectSize.SelectedIndexChanged += new System.EventHandler( this.comboBoxProjectSize_SelectedIndexChanged );
            this.comboBoxProjectSize.AutoSize = true;


			// labelProjectCategoryItemsRequired
			this.labelProjectCategoryItemsRequired.Location = new System.Drawing.Point(2, 64);
			this.labelProjectCategoryItemsRequired.Name = "labelProjectCategoryItemsRequired";
			this.labelProjectCategoryItemsRequired.Size = new System.Drawing.Size(6, 17);
			this.labelProjectCategoryItemsRequired.TabIndex = 7;
			this.labelProjectCategoryItemsRequired.Text = "*";
			this.labelProjectCategoryItemsRequired.ForeColor = Color.Red;
            this.labelProjectCategoryItemsRequired.Visible = true;
            this.labelProjectCategoryItemsRequired.AutoSize = true;


			// linkLabelProjectCategoryItems
			this.linkLabelProjectCategoryItems.Location = new System.Drawing.Point(8, 64);
			this.linkLabelProjectCategoryItems.Name = "linkLabelProjectCategoryItems";
			this.linkLabelProjectCategoryItems.Size = new System.Drawing.Size(80, 17);
			this.linkLabelProjectCategoryItems.TabIndex = 8;
			this.linkLabelProjectCategoryItems.Text = "Categories:";
            this.linkLabelProjectCategoryItems.Visible = true;
            this.linkLabelProjectCategoryItems.Click += new EventHandler( linkLabelProjectCategoryItems_Click );
            this.linkLabelProjectCategoryItems.AutoSize = true;


			// checkedListBoxProjectCategoryItems
			this.checkedListBoxProjectCategoryItems.Location = new System.Drawing.Point(88, 64);
			this.checkedListBoxProjectCategoryItems.Name = "checkedListBoxProjectCategoryItems";
			this.checkedListBoxProjectCategoryItems.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxProjectCategoryItems.TabIndex = 9;
			this.checkedListBoxProjectCategoryItems.Text = "";
            this.checkedListBoxProjectCategoryItems.Visible = true;
            this.checkedListBoxProjectCategoryItems.CheckOnClick=true;
            this.checkedListBoxProjectCategoryItems.MouseUp += new MouseEventHandler( this.checkedListBoxProjectCategoryItems_MouseUp );
            this.checkedListBoxProjectCategoryItems.ItemCheck += new ItemCheckEventHandler( this.checkedListBoxProjectCategoryItems_ItemCheck );
            this.checkedListBoxProjectCategoryItems.AutoSize = true;


			// linkLabelProjectKeywords
			this.linkLabelProjectKeywords.Location = new System.Drawing.Point(8, 64);
			this.linkLabelProjectKeywords.Name = "linkLabelProjectKeywords";
			this.linkLabelProjectKeywords.Size = new System.Drawing.Size(80, 17);
			this.linkLabelProjectKeywords.TabIndex = 10;
			this.linkLabelProjectKeywords.Text = "Keywords:";
            this.linkLabelProjectKeywords.Visible = true;
            this.linkLabelProjectKeywords.Click += new EventHandler( linkLabelProjectKeywords_Click );
            this.linkLabelProjectKeywords.AutoSize = true;


			// checkedListBoxProjectKeywords
			this.checkedListBoxProjectKeywords.Location = new System.Drawing.Point(88, 62);
			this.checkedListBoxProjectKeywords.Name = "checkedListBoxProjectKeywords";
			this.checkedListBoxProjectKeywords.Size = new System.Drawing.Size(240, 210);
			this.checkedListBoxProjectKeywords.TabIndex = 11;
			this.checkedListBoxProjectKeywords.Text = "";
            this.checkedListBoxProjectKeywords.Visible = true;
            this.checkedListBoxProjectKeywords.CheckOnClick=true;
            this.checkedListBoxProjectKeywords.MouseUp += new MouseEventHandler( this.checkedListBoxProjectKeywords_MouseUp );
            this.checkedListBoxProjectKeywords.ItemCheck += new ItemCheckEventHandler( this.checkedListBoxProjectKeywords_ItemCheck );
            this.checkedListBoxProjectKeywords.AutoSize = true;


			// labelProjectRating
			this.labelProjectRating.Location = new System.Drawing.Point(8, 278);
			this.labelProjectRating.Name = "labelProjectRating";
			this.labelProjectRating.Size = new System.Drawing.Size(80, 17);
			this.labelProjectRating.TabIndex = 12;
			this.labelProjectRating.Text = "Rating:";
            this.labelProjectRating.Visible = true;
            this.labelProjectRating.AutoSize = true;


			// comboBoxProjectRating
			this.comboBoxProjectRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
			this.labelDescription.Location = new System.Drawing.Point(8, 311);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 14;
			this.labelDescription.Text = "Description:";
            this.labelDescription.Visible = true;
            this.labelDescription.AutoSize = true;


			// textBoxDescription
			this.textBoxDescription.Location = new System.Drawing.Point(88, 309);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 63);
			this.textBoxDescription.TabIndex = 15;
			this.textBoxDescription.Text = "";
            this.textBoxDescription.Visible = true;
            this.textBoxDescription.TextChanged += new EventHandler( textBoxDescription_TextChanged );
            this.textBoxDescription.AutoSize = true;


			// labelLastUpdated
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 379);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 16;
			this.labelLastUpdated.Text = "Last Updated:";
            this.labelLastUpdated.Visible = true;
            this.labelLastUpdated.AutoSize = true;


			// textBoxLastUpdated
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 379);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 17;
            this.textBoxLastUpdated.Visible = true;
            this.textBoxLastUpdated.Enabled = false;
            this.textBoxLastUpdated.AutoSize = true;


			//labelImageFileName
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 18;
			this.labelImageFileName.Visible = false;

			//labelEmbeddedImage
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 19;
			this.labelEmbeddedImage.Visible = false;


			// labelRequiredText
			this.labelRequiredText.Location = new System.Drawing.Point(2, 379);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 20;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;
            this.labelRequiredText.Visible = true;
            this.labelRequiredText.AutoSize = true;


            // MyWishListProjectAddEditFormView
            this.ClientSize = new System.Drawing.Size(336, 228);
            this.Controls.Add( (Control)this.labelProjectRequired );
            this.Controls.Add( (Control)this.labelProject );
            this.Controls.Add( (Control)this.comboBoxProject );
            this.Controls.Add( (Control)this.labelAmount );
            this.Controls.Add( (Control)this.numericUpDownAmount );
            this.Controls.Add( (Control)this.labelProjectSize );
            this.Controls.Add( (Control)this.comboBoxProjectSize );
            this.Controls.Add( (Control)this.labelProjectRating );
            this.Controls.Add( (Control)this.comboBoxProjectRating );
            this.Controls.Add( (Control)this.labelProjectCategoryItemsRequired );
            this.Controls.Add( (Control)this.linkLabelProjectCategoryItems );
            this.Controls.Add( (Control)this.checkedListBoxProjectCategoryItems );
            this.Controls.Add( (Control)this.linkLabelProjectKeywords );
            this.Controls.Add( (Control)this.checkedListBoxProjectKeywords );
            this.Controls.Add( (Control)this.labelDescription );
            this.Controls.Add( (Control)this.textBoxDescription );
            this.Controls.Add( (Control)this.labelLastUpdated );
            this.Controls.Add( (Control)this.textBoxLastUpdated );
            this.Controls.Add( (Control)this.labelImageFileName );
            this.Controls.Add( (Control)this.labelEmbeddedImage );
            this.Controls.Add( (Control)this.labelRequiredText );
			this.Name = "MyWishListProjectAddEditFormView";
			this.Text = "Add/Edit Project";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Runs the load sequence in a fixed order. The controller loads the entry, the size and
		/// rating combo boxes and both list boxes are filled, the mode is chosen, and stored values
		/// are shown in Edit mode. Then the form is placed, laid out and focused, and the dirty
		/// flag and menus are set. Any exception skips every later step and is only logged, so the
		/// form stays open showing whatever had been filled by then.
		/// </summary>
		public override void AddEditFormView_Load( object sender, EventArgs e )
		{
			try
			{
				bool blnLoaded = false;

				if( addEditFormController != null )
				{
                    // Both list boxes must be filled before SetData runs, because SetData checks
                    // items by matching their text. Reordering these calls would leave saved
                    // categories and keywords unchecked.
                    blnLoaded = addEditFormController.LoadProjectData( currentID );
                    // Both combo box loaders read the controller's currentDataRow to preselect the
                    // stored size and rating, so they run after LoadProjectData.
                    LoadProjectSizeComboBox();
                    LoadProjectRatingComboBox();
                    addEditFormController.LoadProjectCategoryItemsListBox( checkedListBoxProjectCategoryItems );
                    addEditFormController.LoadProjectKeywordsListBox( checkedListBoxProjectKeywords );

                    // The mode comes from the row the controller loaded, not from currentID.
                    if( addEditFormController.currentDataRow == null )
					{
						// In Add mode SetData is skipped, so the controls keep what the loaders
						// put into them and nothing is checked in either list.
						currentMode = Mode.Add;
						this.Text = "Add";
					}
					else
					{
						currentMode = Mode.Edit;
						this.Text = "Edit";

						blnLoaded = SetData();
				    }
				}


				// This overwrites the "Add" or "Edit" caption set above, so the caption is always
				// the same.
				this.Text = "Add/Edit Project";

                SetLocation();

                firstTextBox = this.textBoxName;

				// The resize pass runs once on load to lay out the controls, because the positions
				// set in InitializeComponent overlap.
				AddEditFormView_Resize( sender, e );

                SetFirstFocus();

				// Clearing the dirty flag after all loading means that only changes the user makes
				// enable saving.
				IsDirty = false;
				// Menu items are enabled after IsDirty is cleared, so they start out matching a
				// form with no unsaved changes. The controller then updates its own menu items.
				EnableMenuItems();

				if( addEditFormController != null )
				{
					addEditFormController.EnableMenuItems();
				}
			}
			catch( Exception ex )
			{
				// Only the message and stack trace reach the log. This handler shows no message to
				// the user.
				errorLogger.LogError( MODULENAME, "AddEditFormView_Load()", ex.Message, ex.StackTrace, ex );
			}
		}

		/// <summary>
		/// Lays the controls out in rows from the top down. Each Top is computed from a control
		/// placed earlier in this method, so moving a block can leave it reading a stale position.
		/// Left-half controls end near ClientSize.Width / 2 and right-half controls start there.
		/// For example, with a client width of 336 the size label and the Last Updated label both
		/// start at x 168.
		/// </summary>
		public override void AddEditFormView_Resize( object sender, EventArgs e )
		{
			labelProjectRequired.Left = margin;
			labelProjectRequired.Top = margin;

			// The half margin keeps the red asterisk close to its label.
			labelProject.Left = labelProjectRequired.Left + labelProjectRequired.Width + margin / 2;
			labelProject.Top = margin;

			comboBoxProject.Left = labelProject.Left + labelProject.Width + margin;
			comboBoxProject.Top = labelProject.Top;
			// The width is chosen so the combo box ends two margins from the form's right edge:
			// Left + Width = ClientSize.Width - 2 * margin.
			comboBoxProject.Width = this.ClientSize.Width - margin * 2 - comboBoxProject.Left;

            // labelAmount
            labelAmount.Left = labelProject.Left;
            // Amount takes the second row, one margin below the project label, in the same left
            // column.
            labelAmount.Top = labelProject.Top + labelProject.Height + margin;


            // numericUpDownAmount
            numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + margin;
            numericUpDownAmount.Top = labelAmount.Top;
            // The amount box ends one margin before the middle of the form. For example, with a
            // client width of 336 and a Left of 100, the width is 168 - 100 - margin.
            numericUpDownAmount.Width = (this.ClientSize.Width / 2) - numericUpDownAmount.Left - margin;

            // labelProjectSize
            if ( labelProjectSize != null )
			{
				// The size label starts at the horizontal middle, so size sits in the right half
				// of the amount row.
				labelProjectSize.Left = this.ClientSize.Width / 2;

                if( textBoxName != null  )
			        labelProjectSize.Top = textBoxName.Top + textBoxName.Height + margin;

                if ( comboBoxProjectSize != null )
                {
                    comboBoxProjectSize.Left = labelProjectSize.Left + labelProjectSize.Width + margin;
				    comboBoxProjectSize.Top = labelProjectSize.Top;
  				    comboBoxProjectSize.Width = this.ClientSize.Width/2 - comboBoxProjectSize.Left - margin;
                }
			}

			// Both list boxes are placed below the project size combo box, so that combo box must
			// be placed first. Its Top depends on textBoxName, which is not set when textBoxName
			// is null.
			linkLabelProjectKeywords.Top = comboBoxProjectSize.Top + comboBoxProjectSize.Height + heightMargin;
			// The keyword column starts widthMargin to the right of the middle. Categories take
			// the left half and keywords the right half.
			linkLabelProjectKeywords.Left = this.ClientSize.Width / 2 + widthMargin;

			// AutoSize is turned off so the fixed height of 200 holds.
			checkedListBoxProjectKeywords.AutoSize = false;
			// The list box is placed margin below the size combo box, while its link label uses
			// heightMargin. The two tops differ whenever those margins differ.
			checkedListBoxProjectKeywords.Top = comboBoxProjectSize.Top + comboBoxProjectSize.Height + margin;
			checkedListBoxProjectKeywords.Left = linkLabelProjectKeywords.Left + linkLabelProjectKeywords.Width + margin;
			checkedListBoxProjectKeywords.Width = this.ClientSize.Width - checkedListBoxProjectKeywords.Left - margin * 2;
			checkedListBoxProjectKeywords.Height = 200;
			// Bringing the list to the front keeps it drawn above any control its bounds overlap.
			checkedListBoxProjectKeywords.BringToFront();


			labelProjectCategoryItemsRequired.Top = linkLabelProjectKeywords.Top;
			// The category asterisk sits widthMargin from the left edge, on the same row as both
			// link labels.
			labelProjectCategoryItemsRequired.Left = widthMargin;

            linkLabelProjectCategoryItems.Top = linkLabelProjectKeywords.Top;
			// Aligning with labelName.Left puts the category link label in the same column as that
			// label.
			linkLabelProjectCategoryItems.Left = labelName.Left;

			checkedListBoxProjectCategoryItems.AutoSize = false;
			checkedListBoxProjectCategoryItems.Top = comboBoxProjectSize.Top + comboBoxProjectSize.Height + margin;
			checkedListBoxProjectCategoryItems.Left = linkLabelProjectCategoryItems.Left + linkLabelProjectCategoryItems.Width + margin;
			// The category list fills the space up to the keyword label, so the two lists share
			// one row.
			checkedListBoxProjectCategoryItems.Width = linkLabelProjectKeywords.Left - margin - checkedListBoxProjectCategoryItems.Left ;
			checkedListBoxProjectCategoryItems.Height = 200;
			checkedListBoxProjectCategoryItems.BringToFront();


			labelProjectRating.Left = labelProject.Left;
			// The rating row follows the keyword list, which is taken as the taller of the two
			// lists in that row.
			labelProjectRating.Top = checkedListBoxProjectKeywords.Top + checkedListBoxProjectKeywords.Height + margin;

			// Like the amount box, the rating combo box ends one margin before the middle of the
			// form.
			comboBoxProjectRating.Left = labelProjectRating.Left + labelProjectRating.Width + margin;
			comboBoxProjectRating.Top = labelProjectRating.Top;
			comboBoxProjectRating.Width = this.ClientSize.Width / 2 - margin - comboBoxProjectRating.Left;


			labelDescription.Left = labelProject.Left;
			labelDescription.Top = labelProjectRating.Top + labelProjectRating.Height + margin;

			textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Width = this.ClientSize.Width - margin * 2 - textBoxDescription.Left;
			// The text box Top follows the rating combo box, while its label follows the rating
			// label, so the label and the box are offset when those two heights differ.
			textBoxDescription.Top = comboBoxProjectRating.Top + comboBoxProjectRating.Height + margin;


			// Last Updated sits in the right half, one margin below the description box.
			labelLastUpdated.Left = this.ClientSize.Width / 2;
			labelLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + margin;

			textBoxLastUpdated.Left = labelLastUpdated.Left + labelLastUpdated.Width + margin;
			textBoxLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + margin;
			textBoxLastUpdated.Width = this.ClientSize.Width - margin * 2 - textBoxLastUpdated.Left;


			// Only Top is set for the required-field note. Its Left stays at the value given in
			// InitializeComponent.
			labelRequiredText.Top = textBoxLastUpdated.Top + textBoxLastUpdated.Height + margin;
		}

		/// <summary>
		/// Opens the category editor for the category list box, but only when the link label is
		/// both enabled and visible.
		/// </summary>
		public override void linkLabelProjectCategoryItems_Click( object sender, System.EventArgs e )
		{
			if( linkLabelProjectCategoryItems.Enabled == true && linkLabelProjectCategoryItems.Visible ==true  )
			{
				OpenCategoryItemAddEditItemViewForm( checkedListBoxProjectCategoryItems );
			}
		}

		/// <summary>
		/// Opens the keyword editor for the keyword list box, under the same enabled-and-visible
		/// check as the category link.
		/// </summary>
		public override void linkLabelProjectKeywords_Click( object sender, System.EventArgs e )
		{
			if( linkLabelProjectKeywords.Enabled == true && linkLabelProjectKeywords.Visible==true )
			{
				OpenKeywordAddEditItemViewForm( checkedListBoxProjectKeywords );
			}
		}

		/// <summary>
		/// Reads the controller's current row, turns each stored id into a display name through the
		/// controller, and selects or fills the matching controls. It then checks the stored
		/// categories and keywords. It returns true on every path that does not throw, and with no
		/// controller or no row it changes nothing.
		/// </summary>
		public override Boolean SetData()
		{
			Boolean blnSetData = true;


			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			// The DAO object is used here only for its field-name constants.
			MyWishListProjects projects = new MyWishListProjects();

			String projectName = "";
            Int32 projectAmount = 0; 
			string projectsizecategoryitemName = "";
			string ratingCategoryItemName = "";
			String description = "";
            String lastUpdated = "";

            if ( addEditFormController != null )
			{
				if( addEditFormController.currentDataRow != null )
				{
					// The ids are read through ToString and Convert, so a DBNull field throws a
					// FormatException here. The exception is caught and logged by the Load
					// handler.
					projectName = addEditFormController.GetProjectName( Convert.ToInt32( addEditFormController.currentDataRow[projects.FIELD_MYWISHLISTPROJECTID].ToString() ) );

                    // The amount is converted to Int32, so a stored value with a fractional part
                    // makes Convert throw a FormatException.
                    projectAmount = Convert.ToInt32( addEditFormController.currentDataRow[projects.FIELD_MYWISHLISTPROJECTAMOUNT].ToString() );

                    // Size and rating are both stored as category item ids and both shown by name,
                    // so the same controller lookup serves the two.
                    projectsizecategoryitemName = addEditFormController.GetCategoryItemName( System.Convert.ToInt32( addEditFormController.currentDataRow[projects.FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString() ) );
					ratingCategoryItemName = addEditFormController.GetCategoryItemName( System.Convert.ToInt32( addEditFormController.currentDataRow[projects.FIELD_MYWISHLISTPROJECTRATINGID].ToString() ) );

					description = commonFormatFunctions.FormatStringForDisplay(addEditFormController.currentDataRow[projects.FIELD_MYWISHLISTPROJECTDESCRIPTION].ToString());
                    
                    // The last-updated value is shown in the field's default string form, with no
                    // formatting applied.
                    lastUpdated = addEditFormController.currentDataRow[projects.FIELD_MYWISHLISTPROJECTLASTUPDATED].ToString();


                    // SelectedItem is matched by name. A name that is not in the list leaves the
                    // selection unchanged.
                    comboBoxProject.SelectedItem = projectName;

                    // Setting Value throws if the stored amount lies outside the control's Minimum
                    // and Maximum.
                    numericUpDownAmount.Value = projectAmount;

                    // Size is selected here by category item name. LoadProjectSizeComboBox has
                    // already selected it by the name returned from GetProjectSizeName.
                    comboBoxProjectSize.SelectedItem = projectsizecategoryitemName;
                    comboBoxProjectRating.SelectedItem = ratingCategoryItemName;

                    textBoxDescription.Text = description;

                    textBoxLastUpdated.Text = lastUpdated;

                    CurrentParentDisplayName = "";


					SetCategoryItemsData();
					SetKeywordsData();
				}
			}

			// Setting the locals to null only drops the references. Nothing is disposed.
			commonFormatFunctions = null;
			projects = null;


			return blnSetData;
		}

		/// <summary>
		/// Clears the rating combo box, then has LoadRatingsComboBox refill it with the stored
		/// rating id. Without a controller the combo box is left untouched.
		/// </summary>
		public override void LoadProjectRatingComboBox()
		{
			if( addEditFormController != null )
			{
				addEditFormController.ClearComboBox( comboBoxProjectRating );

				Int32 ratingid = 0;

				if( addEditFormController.currentDataRow != null )
				{
					MyWishListProjects projects = new MyWishListProjects();

					// A new entry keeps rating id 0 when it calls LoadRatingsComboBox.
					ratingid = Convert.ToInt32( addEditFormController.currentDataRow[projects.FIELD_MYWISHLISTPROJECTRATINGID].ToString() );

					projects = null;
				}

				LoadRatingsComboBox( this.comboBoxProjectRating, ratingid );
			}
		}

		/// <summary>
		/// Fills the size combo box through the controller, then preselects the stored size by
		/// name. Without a controller the combo box is left untouched.
		/// </summary>
		public override void LoadProjectSizeComboBox()
		{

            if (addEditFormController != null)
            {
                // The controller returns the combo box it filled, and that return value replaces
                // the field.
                comboBoxProjectSize = addEditFormController.LoadProjectSizesComboBox( comboBoxProjectSize );

                Int32 projectSizeId = 0;
                String projectSize = "";

                if ( addEditFormController.currentDataRow != null )
                {
                    MyWishListProjects projects = new MyWishListProjects();

                    // A DBNull size field makes Convert throw here, before any selection is made.
                    // The load handler catches the exception and logs it.
                    projectSizeId = Convert.ToInt32( addEditFormController.currentDataRow[projects.FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString() );
 
                    // A stored size id of 0 means no size, so nothing is preselected and
                    // currentProjectSizeID is left unchanged.
                    if ( projectSizeId != 0 )
                    {
                        projectSize = addEditFormController.GetProjectSizeName( projectSizeId );
                        currentProjectSizeID = projectSizeId;
                    }
                    projects = null;
                }

                // SetSelectedItem skips an empty name, so a new entry or a size id of 0 leaves the
                // selection as the loader left it.
                SetSelectedItem( comboBoxProjectSize, projectSize );
            }
        }

        /// <summary>
        /// A null combo box is ignored, so callers need no null check of their own.
        /// </summary>
        public void SetSelectedItem( ComboBox comboBox, string selectedItem )
        {
            if ( comboBox != null    )
            {
                // Null or empty text leaves the current selection as it is rather than clearing
                // it.
                if ( string.IsNullOrEmpty(selectedItem) == false )
                    comboBox.SelectedItem = selectedItem;
            }
        }

		/// <summary>
		/// Loads this entry's category links, maps each linked category id to its name through
		/// categoryItemsDataTable, and checks the list item with that name. The list box must
		/// already be filled, and categoryItemsDataTable must hold the category items, for any name
		/// to be found.
		/// </summary>
		public override void SetCategoryItemsData()
		{

			CategoryItems categoryItems = new CategoryItems();
			ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

			// The links are keyed by module id and entry id, so currentModuleID must be set before
			// this runs. The constructors set it from the module.
			moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem( currentModuleID, currentID );

			if( moduleItemCategoryItemsDataTable != null )
			{
				foreach( DataRow moduleItemCategoryItemDataRow in moduleItemCategoryItemsDataTable.Rows )
				{
					// For example, a link row with category item id 7 whose category is named
					// "Large" checks the first list item whose text is "Large".
					Int32 categoryItemID = Convert.ToInt32( moduleItemCategoryItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString() );

					// Find searches categoryItemsDataTable. If no category item matches, the link
					// is skipped.
					DataRow categoryItemsDataRow = categoryItems.Find( categoryItemsDataTable, categoryItemID );

					if( categoryItemsDataRow == null )
						continue;

					// The list box shows these names, so the name is the key used to find the item
					// to check.
					String categoryItemName = categoryItemsDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();

					if( checkedListBoxProjectCategoryItems != null )
					{
						for( int i = 0; i < checkedListBoxProjectCategoryItems.Items.Count; i++ )
						{
							// Matching is by display text, and it stops at the first item with
							// that name.
							if( checkedListBoxProjectCategoryItems.Items[i].ToString() == categoryItemName )
							{
								// A linked category stored as deleted is shown unchecked, so a
								// soft-deleted link is not reselected. Keyword links below ignore
								// any deleted flag and are always checked.
								bool isDeleted = Convert.ToBoolean( moduleItemCategoryItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString() );

								checkedListBoxProjectCategoryItems.SetItemChecked(i, !isDeleted);
								break;
							}
						}
					}
				}
			}

			// Checking items raises ItemCheck, which may mark the form dirty. Resetting the flag
			// here keeps the loaded data from counting as a user edit.
			IsDirty = false;

			categoryItems = null;
			moduleItemCategoryItems = null;
		}

		/// <summary>
		/// Does the same for keywords. Links come from ModuleItemKeywords, names come from
		/// keywordsDataTable, and each matching list item is checked.
		/// </summary>
		public override void SetKeywordsData()
		{

			Keywords keywords = new Keywords();
			ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

			moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem( currentModuleID, currentID );

			if( moduleItemKeywordsDataTable != null )
			{
				foreach( DataRow moduleItemKeywordDataRow in moduleItemKeywordsDataTable.Rows )
				{
					// Keyword ids are converted through ToString and Convert like the category
					// ids, so a DBNull id field throws.
					Int32 keywordID = Convert.ToInt32( moduleItemKeywordDataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString() );

					// A keyword id not found in keywordsDataTable is skipped, as with categories.
					DataRow keywordsDataRow = keywords.Find( keywordsDataTable, keywordID );

					if( keywordsDataRow == null )
						continue;

					String keywordName = keywordsDataRow[keywords.FIELD_KEYWORDNAME].ToString();

					if( checkedListBoxProjectKeywords != null )
					{
						for( int i = 0; i < checkedListBoxProjectKeywords.Items.Count; i++ )
						{
							if( checkedListBoxProjectKeywords.Items[i].ToString() == keywordName )
							{
								// Only the first list item with that name is checked. Later items
								// with the same text stay unchecked.
								checkedListBoxProjectKeywords.SetItemChecked(i, true);
								break;
							}
						}
					}
				}
			}

			// Same reset as for categories, so loading the saved keywords does not count as an
			// edit.
			IsDirty = false;

			keywords = null;
			moduleItemKeywords = null;
		}

		/// <summary>
		/// Returns false when no project is selected, after focusing the project combo box. The
		/// message box appears only when errorString is non-empty, which here happens exactly when
		/// validation fails.
		/// </summary>
		public override Boolean validateForm()
		{
			Boolean blnValid = true;

			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			String errorString = "";

            // Only the project is checked here. The category rule is enforced in
            // ValidateRequiredFields.
            if( comboBoxProject.SelectedItem == null )
            {
                blnValid = false;
                errorString = "You must select a Project.";
                comboBoxProject.Focus();
            }

			if( errorString != "" )
			{
				commonFormFunctions.MsgBox( this, errorString, "", MessageBoxButtons.OK );
			}


			commonFormFunctions = null;


			return blnValid;
		}

		/// <summary>
		/// Collects the form's values, resolves the project, size and rating names to ids through
		/// the controller, and hands the names and the boxes to the controller's Save. After a
		/// successful save it finds the saved row to update currentID and the last-updated text. It
		/// then adds or updates the chart panel and refreshes open charts.
		/// </summary>
		public override Boolean Save()
		{
			Boolean wasSaved = false;

			Boolean isAdd = false;

			// A currentID of 0 marks a new entry. This decides below whether the chart panel is
			// added or updated.
			if( currentID == 0 )
			{
				isAdd = true;
			}
  
			Int32 projectID = 0;

			// projectID is used afterwards only to find the saved row. The controller's Save
			// receives the project name, not this id.
			if( comboBoxProject != null && comboBoxProject.SelectedItem != null )
			{
                projectID = Convert.ToInt32( addEditFormController.GetProjectID( comboBoxProject.SelectedItem.ToString() ) );
			}

            string projectName = "";

			// With no project selected, the controller receives an empty name and projectID stays
			// 0.
			if( comboBoxProject.SelectedItem != null )
			{
                projectName = comboBoxProject.SelectedItem.ToString();
            }

            // The amount is passed as the control's decimal Value. The Maximum set in
            // InitializeComponent caps it at Int32.MaxValue.
            decimal amount = numericUpDownAmount.Value;

			Int32 projectsizeID = 0;
			string projectsizeName = "";
			if( comboBoxProjectSize.SelectedItem != null )
			{
				projectsizeName = comboBoxProjectSize.SelectedItem.ToString();
				// A size or rating left unselected keeps the id 0 and an empty name.
				projectsizeID = (Int32) addEditFormController.GetProjectSizeID( projectsizeName );
			}

			Int32 ratingID = 0;
			string ratingName = "";
			if( comboBoxProjectRating.SelectedItem != null )
			{
				ratingName = comboBoxProjectRating.SelectedItem.ToString();
				ratingID = addEditFormController.GetRatingID( ratingName );
			}

			// The description is passed as typed, without the display formatting SetData applied
			// when loading it.
			string description = textBoxDescription.Text;

			if( addEditFormController != null )
			{
              // The checked categories and keywords reach the controller only through the list
              // boxes passed here.
              wasSaved = addEditFormController.Save( projectName, amount, projectsizeName, ratingName,  description, checkedListBoxProjectCategoryItems, checkedListBoxProjectKeywords, comboBoxProject, comboBoxProjectSize, comboBoxProjectRating );
			}

			if( wasSaved == true )
			{
				// The DAO is used to find the saved row and for its field names.
				MyWishListProjects myWishListProjectsDAO = new MyWishListProjects();

				DataRow projectDataRow = null;

				// projectDataRow is looked up by the id of the project chosen in the combo box,
				// not by the entry id.
				if( currentID != 0 )
				{
					projectDataRow = myWishListProjectsDAO.Find( projectID );
				}
				else if( projectID != 0 )
				{
					// A new entry has no id yet: the newest wish-list row of its project is the one
					// just saved, so it gets its id here before AddToAvailablePanel.
					DataRow[] savedRows = myWishListProjectsDAO.Load().Select( myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTPROJECTID + " = " + projectID, myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTID + " DESC" );
					// Sorting by entry id descending puts the highest id first. For example, a
					// project id of 12 gives a filter ending in " = 12". If the project has no
					// rows, projectDataRow stays null and currentID keeps its old value.
					if( savedRows.Length > 0 )
					{
						projectDataRow = savedRows[0];
					}
				}

				if( projectDataRow != null )
				{
					// currentID now holds the saved entry's id. The panel calls below use it, and
					// a later save on this form takes the edit path.
					currentID = Convert.ToInt32( projectDataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTID].ToString() ) ;
					textBoxLastUpdated.Text = projectDataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTLASTUPDATED].ToString();
				}

				// The chart type is the enum value cast to int, passed with currentID to the
				// module's panel calls.
				Int32 chartTypeID = (Int32) IAddEditFormView.ChartTypes.MyWishListProject;

				if( isAdd == true )
				{
					// wasSaved is overwritten by each later step, so the method returns false if
					// the record saved but the panel or chart refresh failed. In that case no
					// message is shown.
					wasSaved = currentModule.AddToAvailablePanel( chartTypeID, currentID );
				}
				else
				{
					// isAdd was fixed before saving, so an entry that receives its id during this
					// call still goes through the add path above, not this one.
					wasSaved = currentModule.UpdateAvailablePanel( chartTypeID, currentID );
				}

				// Open charts are refreshed only after the panel change succeeds.
				if( wasSaved == true )
				{
					wasSaved = currentModule.UpdateOpenCharts();
				}
 
				myWishListProjectsDAO = null;
			}
			else
			{
			    string message = "There was a problem saving the record.";
			    string title = "Record Not Saved";

			    // This branch also runs when the controller is null, because wasSaved is still
			    // false.
			    DisplayMessage( message, title );

			    wasSaved = false;
			}


			return wasSaved;
		}

		/// <summary>
		/// Returns true only when a project is selected and, if the category list exists, at least
		/// one category is checked. On failure it shows one message titled Missing Required Field
		/// and focuses the control at fault.
		/// </summary>
		public override Boolean ValidateRequiredFields()
		{
			Boolean ValidatedOk = false;

			String errorString = "";
			String errorTitle = "Missing Required Field";

			Control errorControl = null;

            // For example, a selected project with no category checked skips this branch, fails
            // the category check, and focuses the category list box.
            if( comboBoxProject.SelectedItem == null )
            {
                errorString = "You must select a project.";
				errorControl = comboBoxProject;
				ValidatedOk = false;
			}
			else
			{
				ValidatedOk = true;
			}

			if( ValidatedOk == true )
			{
				if( checkedListBoxProjectCategoryItems != null )
				{
					// At least one checked category is required. If the list box is null, this
					// rule is skipped and validation passes.
					if( checkedListBoxProjectCategoryItems.CheckedIndices.Count == 0 )
					{
						errorString = "You must check at least one Category.";
						errorControl = checkedListBoxProjectCategoryItems;
						ValidatedOk = false;
					}
					else
					{
						ValidatedOk = true;
					}
				}
			}


			// errorControl is set on every path that leaves ValidatedOk false, so Focus has a
			// target. The category check runs only after a project is chosen, which means only one
			// message is shown at a time.
			if( ValidatedOk == false )
			{
				DisplayMessage( errorString, errorTitle );
				errorControl.Focus();
			}


			return ValidatedOk;
		}

		/// <summary>
		/// Fills pageHeaderRows for printing. Every row first gets blank text in the default font
		/// and regular style. Then the second row gets the project name in the large size and bold,
		/// and two rows get a rule of underscores. AddEditFormPrintView receives this array when
		/// Print creates it.
		/// </summary>
		public override void setHeaderInfo()
		{
			String blankString = "";
            String underlineString = "_";
			// The same underscore as a char, used as the padding character for the rules.
			char underlineChar = Convert.ToChar( underlineString );

			// The four column indexes follow one another, from 0 to 3.
			Int32 pageInfoStringInfoIndex = 0;
			Int32 pageInfoStringFontNameIndex = pageInfoStringInfoIndex + 1;
			Int32 pageInfoStringFontSizeIndex = pageInfoStringFontNameIndex + 1;
			Int32 pageInfoStringFontStyleIndex = pageInfoStringFontSizeIndex + 1;

			String fontName = "";
			Decimal fontSize = new Decimal( 0 );

			if( currentModule != null )
			{
				if( currentModule.systemPreference != null )
				{
					fontName = currentModule.systemPreference.DefaultFontName;
					// Without a module or a system preference, the font name stays empty and the
					// size stays 0.
					fontSize = Convert.ToDecimal( currentModule.systemPreference.DefaultFontSize );
				}
			}


            // Ten rows matches the writes below: one blank, the bold project name, an underline,
            // five blanks, a second underline, and a final blank. Each write advances headerRow,
            // so this count must grow with them.
            pageHeaderRowsCount = 10;

            // The second dimension holds four strings per row: text, font name, font size and font
            // style, at indexes 0 to 3.
            pageHeaderRows = new String[pageHeaderRowsCount, 4];

			// Each header row starts blank, so any row not set below prints as an empty spacer.
			for( int i = 0; i < pageHeaderRowsCount; i++ )
			{
				pageHeaderRows[i, pageInfoStringInfoIndex] = blankString;
				pageHeaderRows[i, pageInfoStringFontNameIndex] = fontName;
				pageHeaderRows[i, pageInfoStringFontSizeIndex] = Convert.ToString( fontSize );
				// The style is stored as the enum's name, for example "Regular", since every
				// column of the array is a string.
				pageHeaderRows[i, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			}

			Int32 headerRow = 0;

			// For example, a default size of 10 with a large multiplier of 2 gives the string
			// "20".
			String fontSizeLarge = Convert.ToString( fontSize * (decimal) largeMultiplier );
			String fontSizeMediumLarge = Convert.ToString( fontSize * (decimal) mediumLargeMultiplier );


			// Index 0 stays blank as a top spacer above the title.
			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = blankString;
			headerRow++;

			String projectName = "";
            if ( comboBoxProject != null && comboBoxProject.SelectedItem != null )
            {
                projectName = comboBoxProject.SelectedItem.ToString();
            }

            // With no project selected, the title row prints an empty string in bold.
            pageHeaderRows[headerRow, pageInfoStringInfoIndex] = projectName;
			pageHeaderRows[headerRow, pageInfoStringFontSizeIndex] = fontSizeLarge;
			pageHeaderRows[headerRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);
			headerRow++;

			// This is a single underscore padded to 150 characters, drawn as a rule across the
			// page.
			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = underlineString.PadRight( 150, underlineChar );
			headerRow++;

			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = blankString;
			headerRow++;

			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = blankString;
			headerRow++;

			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = blankString;
			headerRow++;

			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = blankString;
			headerRow++;

			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = blankString;
			headerRow++;

			// The second rule, at index 8, closes the header after the blank rows at indexes 3 to
			// 7.
			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = underlineString.PadRight( 150, underlineChar );
			headerRow++;

			pageHeaderRows[headerRow, pageInfoStringInfoIndex] = blankString;
			headerRow++;
		}

		/// <summary>
		/// Builds two parallel tables, pageDataLabelRows and pageDataValueRows, with the same row
		/// count and the same four columns as the header. Row i of each table prints as the label
		/// and value of one line. Fields are written in this order, each followed by a blank row:
		/// project, amount, size, categories, keywords, rating, description, last updated. The size
		/// and rating values may carry an encoded image path in front of their name.
		/// </summary>
		public override void setPageDataInfo()
		{
			String blankString = "";
            String underlineString = "_";
			char underlineChar = Convert.ToChar( underlineString );

			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			Int32 pageInfoStringInfoIndex = 0;
			Int32 pageInfoStringFontNameIndex = pageInfoStringInfoIndex + 1;
			Int32 pageInfoStringFontSizeIndex = pageInfoStringFontNameIndex + 1;
			Int32 pageInfoStringFontStyleIndex = pageInfoStringFontSizeIndex + 1;

			String fontName = "";
			Decimal fontSize = new Decimal( 0 );

			if( currentModule != null )
			{
				if( currentModule.systemPreference != null )
				{
					fontName = currentModule.systemPreference.DefaultFontName;
					fontSize = Convert.ToDecimal( currentModule.systemPreference.DefaultFontSize );
				}
			}


            // Twenty-one rows is exactly the count written below: one leading blank, nine
            // label/value rows each followed by a blank, and two trailing blanks, giving 1 + 18 +
            // 2 = 21. Adding a field without raising this count overflows the array.
            pageDataRowsCount = 21;

            pageDataLabelRows = new String[pageDataRowsCount, 4];
            pageDataValueRows = new String[pageDataRowsCount, 4];

			// Every row starts blank in the default font and regular style, so rows that are not
			// set later still print as spacers.
			for( int i = 0; i < pageDataRowsCount; i++ )
			{
				pageDataLabelRows[i, pageInfoStringInfoIndex] = blankString;
				pageDataLabelRows[i, pageInfoStringFontNameIndex] = fontName;
				pageDataLabelRows[i, pageInfoStringFontSizeIndex] = Convert.ToString( fontSize );
				pageDataLabelRows[i, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);

                pageDataValueRows[i, pageInfoStringInfoIndex] = blankString;
				pageDataValueRows[i, pageInfoStringFontNameIndex] = fontName;
				pageDataValueRows[i, pageInfoStringFontSizeIndex] = Convert.ToString( fontSize );
				pageDataValueRows[i, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			}

			// dataRow is the index written next. Each field block and each spacer advances it by
			// one.
			Int32 dataRow = 0;

			// With a default font size of 10 and a multiplier of 1.5, this gives "15". When no
			// system preference exists, the size stays 0 and every derived size is "0".
			String fontSizeLarge = Convert.ToString( fontSize * (decimal) largeMultiplier );
			String fontSizeMediumLarge = Convert.ToString( fontSize * (decimal) mediumLargeMultiplier );


			// Index 0 is a blank spacer in both tables.
			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
            pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			// Each label is the on-screen label text plus two spaces, printed in the medium-large
			// size and bold.
			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = labelProject.Text + "  ";
			pageDataLabelRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataLabelRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);

            string projectname = "";
            if ( comboBoxProject != null && comboBoxProject.SelectedItem != null )
            {
                projectname = comboBoxProject.SelectedItem.ToString();
            }

            pageDataValueRows[dataRow, pageInfoStringInfoIndex] = projectname;
			pageDataValueRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataValueRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = labelAmount.Text + "  ";
			pageDataLabelRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataLabelRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);
			// The amount prints in the decimal Value's default string form. For example, 250
			// prints as "250".
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = numericUpDownAmount.Value.ToString();
			pageDataValueRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataValueRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = labelProjectSize.Text + "  ";
			pageDataLabelRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataLabelRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);

			string projectSize = "";
			string projectSizeImageFileNamePath = "";
            if ( comboBoxProjectSize != null )
			{
				if( comboBoxProjectSize.SelectedItem != null )
				{
                    projectSize = comboBoxProjectSize.SelectedItem.ToString();
                    
                    string projectSizeImageFilename = "";

                    // CategoryItems is used here to look the size up by its name and read its
                    // image file name.
                    CategoryItems categoryItems = new CategoryItems();
                    // The category item is looked up by its display name, so two items sharing a
                    // name resolve to whichever Find returns.
                    DataRow categoryItemsDataRow = categoryItems.Find( projectSize );
                    if ( categoryItemsDataRow != null )
                    {
                        projectSizeImageFilename = categoryItemsDataRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                        string systemProgramDirectory = "";
					    if( currentModule != null )
						{
							if( currentModule.systemConfig_System != null )
							{
								systemProgramDirectory = currentModule.systemConfig_System.Directory_Program;
							}
						}
                        // The image file name is appended directly to the program directory with
                        // no separator added, so Directory_Program must already end in a path
                        // separator for the path to resolve.
                        projectSizeImageFileNamePath = commonFormFunctions.EncodeResource( systemProgramDirectory + projectSizeImageFilename, "System.Image" );
                    }
                    categoryItems = null;
                }
			}

			// An empty path means either no size is selected or no category item matched the name,
			// and in both cases only the text is printed.
			if( projectSizeImageFileNamePath == "" )
			{
				pageDataValueRows[dataRow, pageInfoStringInfoIndex] = projectSize;
			}
			else
			{
				// When an image path exists, the value cell carries the encoded image path and the
				// size name joined by a semicolon. The print view receives this combined string,
				// so the name itself should not contain a semicolon.
				pageDataValueRows[dataRow, pageInfoStringInfoIndex] = projectSizeImageFileNamePath + ";" + projectSize;
			}
			pageDataValueRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataValueRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;
			
			string categoryitems = "";
			// Each checked category is followed by a line break, so the value cell holds one name
			// per line with a trailing break. For example, checked A and B give "A" + NewLine +
			// "B" + NewLine. No checked item gives an empty string.
			for(int i = 0; i < checkedListBoxProjectCategoryItems.CheckedItems.Count ; i++)
			{
				categoryitems += checkedListBoxProjectCategoryItems.CheckedItems[i].ToString() + System.Environment.NewLine;
			}

			// The category label is printed without the two trailing spaces that the other labels
			// get.
			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = linkLabelProjectCategoryItems.Text;
			pageDataLabelRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataLabelRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = categoryitems;
			pageDataValueRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataValueRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			
			string keywords = "";
			// Keywords are joined the same way as categories, one checked name per line.
			for(int i = 0; i < checkedListBoxProjectKeywords.CheckedItems.Count ; i++)
			{
				keywords += checkedListBoxProjectKeywords.CheckedItems[i].ToString() + System.Environment.NewLine;
			}

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = linkLabelProjectKeywords.Text + "  ";
			pageDataLabelRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataLabelRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = keywords;
			pageDataValueRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataValueRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = labelProjectRating.Text + "  ";
			pageDataLabelRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataLabelRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);

			string projectRating = "";
			string projectRatingImageFileNamePath = "";
            if ( comboBoxProjectRating != null )
			{
				if( comboBoxProjectRating.SelectedItem != null )
				{
                    projectRating = comboBoxProjectRating.SelectedItem.ToString();
                    
                    string projectRatingImageFilename = "";

                    Ratings ratings = new Ratings();
                    // The rating is looked up by display name in Ratings, not in CategoryItems as
                    // the size is.
                    DataRow ratingsDataRow = ratings.Find( projectRating );
                    if ( ratingsDataRow != null )
                    {
                        projectRatingImageFilename = ratingsDataRow[ratings.FIELD_RATINGIMAGEFILENAME].ToString();
                        string systemProgramDirectory = "";
					    if( currentModule != null )
						{
							if( currentModule.systemConfig_System != null )
							{
								systemProgramDirectory = currentModule.systemConfig_System.Directory_Program;
							}
						}
                        // As with size, the image file name is appended to the program directory
                        // and encoded as a System.Image resource.
                        projectRatingImageFileNamePath = commonFormFunctions.EncodeResource( systemProgramDirectory + projectRatingImageFilename, "System.Image" );
                    }
                    ratings = null;
                }
			}

			if( projectRatingImageFileNamePath == "" )
			{
				pageDataValueRows[dataRow, pageInfoStringInfoIndex] = projectRating;
			}
			else
			{
				// Same path-and-name pairing as the project size row, joined by a semicolon. A
				// rating with no row in Ratings prints as plain text.
				pageDataValueRows[dataRow, pageInfoStringInfoIndex] = projectRatingImageFileNamePath + ";" + projectRating;
			}
			pageDataValueRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataValueRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = labelDescription.Text + "  ";
			pageDataLabelRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataLabelRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);
			// The description prints as typed, including any line breaks entered in the multiline
			// text box.
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = textBoxDescription.Text;
			pageDataValueRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataValueRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = labelLastUpdated.Text + "  ";
			pageDataLabelRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataLabelRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Bold);
			// Last Updated prints whatever the box currently holds, which Save refreshes after a
			// successful save.
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = textBoxLastUpdated.Text;
			pageDataValueRows[dataRow, pageInfoStringFontSizeIndex] = fontSizeMediumLarge;
			pageDataValueRows[dataRow, pageInfoStringFontStyleIndex] = Convert.ToString(FontStyle.Regular);
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;

			pageDataLabelRows[dataRow, pageInfoStringInfoIndex] = blankString;
			pageDataValueRows[dataRow, pageInfoStringInfoIndex] = blankString;
			dataRow++;



			commonFormFunctions = null;
		}

		/// <summary>
		/// The page callback for a print job. Drawing each page is left to
		/// AddEditFormPrintView.Print, and the dialogs and printer settings reach the view only
		/// through its constructor.
		/// </summary>
		public override void Print( object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog, PrintDialog printDialog, PrinterSettings printerSettings )
		{
			// Header and data rows are rebuilt on every page callback, before the print view is
			// created, so the first page sees the values the form holds at that moment.
			setHeaderInfo();
			setPageDataInfo();

			if( addEditFormPrintView == null )
			{
				addEditFormPrintView = new AddEditFormPrintView( this, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, pageHeaderRows, pageDataLabelRows, pageDataValueRows, currentModule );
			}

			addEditFormPrintView.Print( sender, e );

			// The print view is built once and kept across page callbacks, so later pages reuse
			// the rows captured on the first call. Clearing it only when no pages remain makes the
			// next print job build a fresh view from the current form values.
			if( e.HasMorePages == false )
			{
				addEditFormPrintView = null;
			}
		}

        #endregion Methods
    }
}
