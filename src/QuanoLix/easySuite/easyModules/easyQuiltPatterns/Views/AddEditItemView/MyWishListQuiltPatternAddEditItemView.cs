using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Resources;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView
{	
	/// <summary>
	/// Summary description for AddEditItemView.
	/// </summary>
	public class MyWishListQuiltPatternAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "MyWishListQuiltPatternAddEditItemView.cs";

		//main data datatables, passed to object for data access
		public DataTable					moduleItemCategoryItemsDataTable;
		public DataTable					moduleItemKeywordsDataTable;
			
		public string						delimStr = ",";

		/// <summary>
		/// Initializes a new instance of the <see cref="MyWishListQuiltPatternAddEditItemView"/> class.
		/// Default constructor
		/// </summary>
		/// <param name="currentid"></param>
		/// <param name="mdiparent"></param>
		/// <param name="currentmodule"></param>
		public MyWishListQuiltPatternAddEditItemView(int currentid,
											Form mdiparent,
											easyModule currentmodule)
		{
			InitializeComponent();

			//setup local attributres
			this.currentID = currentid;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;
			if (currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
	
			// The controller receives the same id, parent and module as the view. Later steps read
			// the controller's data row, not the view's copy.
			addEditItemController = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController.MyWishListQuiltPatternAddEditItemController(currentid, mdiparent, currentmodule);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MyWishListQuiltPatternAddEditItemView"/> class.
		/// This constructor is used to populate the instance of the view with an already loaded instance of the quiltPattern
		/// datarow.
		/// </summary>
		/// <param name="currentid"></param>
		/// <param name="mdiparent"></param>
		/// <param name="currentmodule"></param>
		/// <param name="currentdatarow"></param>
		public MyWishListQuiltPatternAddEditItemView(int currentid,
											Form mdiparent,
											easyModule currentmodule,
											DataRow currentdatarow)
		{
			InitializeComponent();

			//setup local attributres
			this.currentID = currentid;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;
			if (currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
			this.currentDataRow = currentdatarow;
	
			addEditItemController = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController.MyWishListQuiltPatternAddEditItemController(currentid, mdiparent, currentmodule);
			// Load decides between add and edit mode from the controller's data row, so the row
			// has to be handed to the controller as well as stored on the view.
			this.addEditItemController.currentDataRow = currentdatarow;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MyWishListQuiltPatternAddEditItemView"/> class.
		/// This constructor is used to populate the instance of the view with an already loaded instance of the quiltPattern
		/// datarow.
		/// </summary>
		/// <param name="currentid"></param>
		/// <param name="currentparentid"></param>
		/// <param name="mdiparent"></param>
		/// <param name="currentmodule"></param>
		/// <param name="currentdatarow"></param>
		public MyWishListQuiltPatternAddEditItemView(int currentid,
											int currentparentid,
											Form mdiparent,
											easyModule currentmodule,
											DataRow currentdatarow)
		{
			InitializeComponent();

			//setup local attributres
			this.currentID = currentid;
			this.currentParentID = currentparentid;
			this.mdiParent = mdiparent;
			this.currentModule = currentmodule;
			if (currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
			this.currentDataRow = currentdatarow;
	
			addEditItemController = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController.MyWishListQuiltPatternAddEditItemController(currentid, mdiparent, currentmodule);
			// As in the previous constructor, the row goes to the controller so Load treats this
			// instance as an edit.
			this.addEditItemController.currentDataRow = currentdatarow;
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		public override void InitializeComponent() 
		{   
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyWishListQuiltPatternAddEditItemView));

			#region components

			//groupbox - created with panel size
			this.groupBoxQuiltPattern = new System.Windows.Forms.GroupBox();

			//component - labels
			this.labelQuiltPatternManufacturer = new System.Windows.Forms.Label();
			this.comboBoxQuiltPatternManufacturer = new System.Windows.Forms.ComboBox();
			this.labelQuiltPatternRequired = new System.Windows.Forms.Label();
			this.labelQuiltPattern = new System.Windows.Forms.Label();
			this.comboBoxQuiltPattern = new System.Windows.Forms.ComboBox();
			this.pictureBoxQuiltPattern = new System.Windows.Forms.PictureBox();

			//groupbox - created with panel size
			this.groupBoxDetails = new System.Windows.Forms.GroupBox();

			//component - labels
			this.labelAmount = new System.Windows.Forms.Label();
			this.numericUpDownAmount = new System.Windows.Forms.NumericUpDown();
			this.labelQuiltSize = new System.Windows.Forms.Label();
			this.comboBoxQuiltSize = new System.Windows.Forms.ComboBox();
			this.labelQuiltPatternRating = new System.Windows.Forms.Label();
			this.comboBoxQuiltPatternRating = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView.ComboBoxExView();
			this.labelNotes = new System.Windows.Forms.Label();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();

			#endregion components

			#region form setup

			//groupbox - created with panel size
			this.groupBoxQuiltPattern.SuspendLayout();

			//groupbox - created with panel size
			this.groupBoxDetails.SuspendLayout();

			this.SuspendLayout();

			#endregion form setup

			#region groupBoxQuiltPattern

			//component label
			this.labelQuiltPatternManufacturer.Location = new System.Drawing.Point(8, 10);
			this.labelQuiltPatternManufacturer.Name = "labelQuiltPatternManufacturer";
			this.labelQuiltPatternManufacturer.Size = new System.Drawing.Size(80, 17);
			this.labelQuiltPatternManufacturer.TabIndex = 1;
			this.labelQuiltPatternManufacturer.Text = "Manufacturer:";
			this.labelQuiltPatternManufacturer.Visible = true;
		
			//component combobox
			this.comboBoxQuiltPatternManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxQuiltPatternManufacturer.ItemHeight = 13;
			this.comboBoxQuiltPatternManufacturer.Location = new System.Drawing.Point(88, 276);
			this.comboBoxQuiltPatternManufacturer.Name = "comboBoxQuiltPatternManufacturer";
			this.comboBoxQuiltPatternManufacturer.Size = new System.Drawing.Size(240, 21);
			this.comboBoxQuiltPatternManufacturer.TabIndex = 7;
			this.comboBoxQuiltPatternManufacturer.Text = "";
			this.comboBoxQuiltPatternManufacturer.Visible = true;
			this.comboBoxQuiltPatternManufacturer.SelectedIndexChanged += new System.EventHandler(comboBoxQuiltPatternManufacturer_SelectedIndexChanged);

			//component label
			this.labelQuiltPatternRequired.Location = new System.Drawing.Point(2, 10);
			this.labelQuiltPatternRequired.Name = "labelQuiltPatternRequired";
			this.labelQuiltPatternRequired.Size = new System.Drawing.Size(6, 17);
			this.labelQuiltPatternRequired.TabIndex = 0;
			this.labelQuiltPatternRequired.Text = "*";
			this.labelQuiltPatternRequired.ForeColor = System.Drawing.Color.Red;
			this.labelQuiltPatternRequired.Visible = true;
		
			//component label
			this.labelQuiltPattern.Location = new System.Drawing.Point(8, 10);
			this.labelQuiltPattern.Name = "labelQuiltPattern";
			this.labelQuiltPattern.Size = new System.Drawing.Size(75, 17);
			this.labelQuiltPattern.TabIndex = 1;
			this.labelQuiltPattern.Text = "QuiltPattern:";
			this.labelQuiltPattern.Visible = true;
		
			//component combobox
			this.comboBoxQuiltPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxQuiltPattern.ItemHeight = 13;
			this.comboBoxQuiltPattern.Location = new System.Drawing.Point(88, 276);
			this.comboBoxQuiltPattern.Name = "comboBoxQuiltPattern";
			this.comboBoxQuiltPattern.Size = new System.Drawing.Size(240, 21);
			this.comboBoxQuiltPattern.TabIndex = 7;
			this.comboBoxQuiltPattern.Text = "";
			this.comboBoxQuiltPattern.Visible = true;
			this.comboBoxQuiltPattern.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuiltPattern_SelectedIndexChanged);

			//picturebox
			this.pictureBoxQuiltPattern.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxQuiltPattern.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxQuiltPattern.Location = new System.Drawing.Point(340, 10);
			this.pictureBoxQuiltPattern.Name = "pictureBoxQuiltPattern";
			this.pictureBoxQuiltPattern.Size = new System.Drawing.Size(130, 130);
			this.pictureBoxQuiltPattern.TabIndex = 3;
			this.pictureBoxQuiltPattern.Visible = true;
			
			//add components to groupbox
			this.groupBoxQuiltPattern.Controls.Add(this.labelQuiltPatternManufacturer);
			this.groupBoxQuiltPattern.Controls.Add(this.comboBoxQuiltPatternManufacturer);
			this.groupBoxQuiltPattern.Controls.Add(this.labelQuiltPatternRequired);
			this.groupBoxQuiltPattern.Controls.Add(this.labelQuiltPattern);
			this.groupBoxQuiltPattern.Controls.Add(this.comboBoxQuiltPattern);
			this.groupBoxQuiltPattern.Controls.Add(this.pictureBoxQuiltPattern);

			//groupbox
			this.groupBoxQuiltPattern.Location = new System.Drawing.Point(280, 40);
			this.groupBoxQuiltPattern.Name = "groupBoxQuiltPattern";
			this.groupBoxQuiltPattern.Size = new System.Drawing.Size(128, 100);
			this.groupBoxQuiltPattern.TabIndex = 8;
			this.groupBoxQuiltPattern.TabStop = false;
			this.groupBoxQuiltPattern.Text = "QUILTPATTERN";
			this.groupBoxQuiltPattern.Resize += new System.EventHandler(this.groupBoxQuiltPattern_Resize);

			#endregion groupBoxQuiltPattern

			#region groupBoxDetails

			//component label
			this.labelAmount.Location = new System.Drawing.Point(8, 10);
			this.labelAmount.Name = "labelAmount";
			this.labelAmount.Size = new System.Drawing.Size(80, 17);
			this.labelAmount.TabIndex = 1;
			this.labelAmount.Text = "Amount:";
			this.labelAmount.Visible = true;
		
			//component numericupdown
			this.numericUpDownAmount.Location = new System.Drawing.Point(88, 36);
			this.numericUpDownAmount.Name = "numericUpDownAmount";
			this.numericUpDownAmount.Size = new System.Drawing.Size(240, 20);
			this.numericUpDownAmount.TabIndex = 3;
			this.numericUpDownAmount.Text = "";
			this.numericUpDownAmount.DecimalPlaces = 2;
			this.numericUpDownAmount.Visible = true;
			this.numericUpDownAmount.ValueChanged += new EventHandler(numericUpDownAmount_ValueChanged);
			
			//component label
			this.labelQuiltSize.Location = new System.Drawing.Point(8, 10);
			this.labelQuiltSize.Name = "labelQuiltSize";
			this.labelQuiltSize.Size = new System.Drawing.Size(80, 17);
			this.labelQuiltSize.TabIndex = 1;
			this.labelQuiltSize.Text = "QuiltSize:";
			this.labelQuiltSize.Visible = true;
		
			//component combobox
			this.comboBoxQuiltSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxQuiltSize.ItemHeight = 13;
			this.comboBoxQuiltSize.Location = new System.Drawing.Point(88, 276);
			this.comboBoxQuiltSize.Name = "comboBoxQuiltSize";
			this.comboBoxQuiltSize.Size = new System.Drawing.Size(240, 21);
			this.comboBoxQuiltSize.TabIndex = 7;
			this.comboBoxQuiltSize.Text = "";
			this.comboBoxQuiltSize.Visible = true;
			this.comboBoxQuiltSize.SelectedIndexChanged += new System.EventHandler(comboBoxQuiltSize_SelectedIndexChanged);
	
			//component label
			this.labelQuiltPatternRating.Location = new System.Drawing.Point(8, 10);
			this.labelQuiltPatternRating.Name = "labelQuiltPatternRating";
			this.labelQuiltPatternRating.Size = new System.Drawing.Size(80, 17);
			this.labelQuiltPatternRating.TabIndex = 1;
			this.labelQuiltPatternRating.Text = "Rating:";
			this.labelQuiltPatternRating.Visible = true;
		
			//component combobox
			this.comboBoxQuiltPatternRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxQuiltPatternRating.ItemHeight = 13;
			this.comboBoxQuiltPatternRating.Location = new System.Drawing.Point(88, 276);
			this.comboBoxQuiltPatternRating.Name = "comboBoxQuiltPatternRating";
			this.comboBoxQuiltPatternRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxQuiltPatternRating.TabIndex = 7;
			this.comboBoxQuiltPatternRating.Text = "";
			this.comboBoxQuiltPatternRating.Visible = true;
			this.comboBoxQuiltPatternRating.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuiltPatternRating_SelectedIndexChanged);
			
			//add components to groupbox
			this.groupBoxDetails.Controls.Add(this.labelAmount);
			this.groupBoxDetails.Controls.Add(this.numericUpDownAmount);
			this.groupBoxDetails.Controls.Add(this.labelQuiltSize);
			this.groupBoxDetails.Controls.Add(this.comboBoxQuiltSize);
			this.groupBoxDetails.Controls.Add(this.labelQuiltPatternRating);
			this.groupBoxDetails.Controls.Add(this.comboBoxQuiltPatternRating);

			//groupboxdetails
			this.groupBoxDetails.Location = new System.Drawing.Point(280, 40);
			this.groupBoxDetails.Name = "groupBoxDetails";
			this.groupBoxDetails.Size = new System.Drawing.Size(128, 150);
			this.groupBoxDetails.TabIndex = 8;
			this.groupBoxDetails.TabStop = false;
			this.groupBoxDetails.Text = "DETAILS";
			this.groupBoxDetails.Resize += new System.EventHandler(this.groupBoxDetails_Resize);

			#endregion groupBoxDetails

			//component labels
			this.labelNotes.Location = new System.Drawing.Point(8, 464);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Size = new System.Drawing.Size(80, 17);
			this.labelNotes.TabIndex = 37;
			this.labelNotes.Text = "Notes:";
			this.labelNotes.Visible = true;
	
			//component textbox
			this.textBoxNotes.Location = new System.Drawing.Point(88, 464);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxNotes.Size = new System.Drawing.Size(240, 40);
			this.textBoxNotes.TabIndex = 38;
			this.textBoxNotes.Visible = true;
			this.textBoxNotes.TextChanged += new System.EventHandler(this.textBoxNotes_TextChanged);
			//component label
			this.labelRequiredText.Location = new System.Drawing.Point(2,379);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 20;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;

			//component button
			this.buttonOK.Location = new System.Drawing.Point(176, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(buttonOK_Click);

			//component button
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);

			//form setup
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);
			this.Controls.Add(this.groupBoxQuiltPattern);
			this.Controls.Add(this.groupBoxDetails);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.textBoxNotes);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "MyWishListQuiltPatternAddEditItemView";
			this.Text = "Add/Edit My WishList QuiltPattern";

			//groupbox
			this.groupBoxQuiltPattern.ResumeLayout(false);

			//groupbox
			this.groupBoxDetails.ResumeLayout(false);

			this.ResumeLayout(false);
		
		}

		/// <summary>
		/// AddEditItemView_Load event
		/// 1. Properly sets the mode for the view
		/// 2. Retrieves the data only if it is in edit mode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool								retVal				= false;

				//load the data only if the controller is set
				if (addEditItemController != null)
				{
					//if currentID is populated, populate the data row
					////get all of the data - for the controller
					retVal = addEditItemController.LoadQuiltPatternData(currentID);
					
					//QuiltPatternManufacturer combobox
					LoadQuiltPatternManufacturerComboBox();
				
					//QuiltPattern combobox
					LoadQuiltPatternComboBox();
				
					//QuiltSize combobox
					LoadQuiltSizeComboBox();
				
					//QuiltPatternRating combobox
					LoadQuiltPatternRatingComboBox();
				
					// This fills the controls in both modes. With no data row, every field gets
					// its default: amount 0, empty names and empty notes.
					SetData();
				
					//if there is no data passed in, add mode
					if (addEditItemController.currentDataRow == null)
					{
						currentMode = Mode.Add;
						this.Text = "Add";
					}
					//else, data has been passed in - look it up
					else
					{
						currentMode = Mode.Edit;
						this.Text = "Edit";
					
						//set the controls data
						retVal = SetData();
					}
				}

				// This title is set after either branch has run, so it is the one the window ends
				// up showing.
				this.Text = "Add/Edit My WishList QuiltPattern";
				SetLocation();

				//Set to null to set focus
				firstTextBox = null;

				// Layout runs before focus is set, so every control already has its final position
				// and size when it receives focus.
				AddEditItemView_Resize(sender, e);
				SetFirstFocus();

				// Filling the controls above raises change events. Clearing the flag afterwards
				// means a freshly opened dialog does not count as edited.
				IsDirty = false;

				//enable the menu
				EnableMenuItems();

				//enable the main menu items
				if (addEditItemController != null)
				{
					// Menu items are enabled on the controller only when one exists. The earlier
					// call covers the view's own menu.
					addEditItemController.EnableMenuItems();
				}
			}
			catch(System.Exception ex)
			{
				// Any failure while loading is logged rather than thrown, so the dialog still
				// opens, possibly with incomplete data.
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Resize event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			groupBoxQuiltPattern.Left = margin;
			groupBoxQuiltPattern.Top = margin;
			groupBoxQuiltPattern.Width = ClientSize.Width - (margin * 2);

			//details
			groupBoxDetails.Left = margin;
			// This depends on groupBoxQuiltPattern.Height already being fitted. Its Resize handler
			// sets that height when the width above changes.
			groupBoxDetails.Top = groupBoxQuiltPattern.Top + groupBoxQuiltPattern.Height + margin;
			groupBoxDetails.Width = ClientSize.Width - (margin * 2);

			//component label
			labelNotes.Left = margin;
			labelNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + margin + labelOffset;

			//component textbox
			textBoxNotes.Left = labelNotes.Left + labelNotes.Width + (margin * 2);
			textBoxNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + margin;
			textBoxNotes.Width = ClientSize.Width - textBoxNotes.Left - margin;
			// The notes box takes whatever height is left above the required-field label and the
			// buttons. For example, with client height 400, margin 8, button 23, label 17 and top
			// 200, the height is 400-8-23-8-17-8-200 = 136.
			textBoxNotes.Height = ClientSize.Height - margin - buttonOK.Height - margin - labelRequiredText.Height - margin - textBoxNotes.Top;

			//component label
			labelRequiredText.Left = margin;
			labelRequiredText.Top = textBoxNotes.Top + textBoxNotes.Height + margin;

			//cancel button
			this.buttonCancel.Left = ClientSize.Width - buttonCancel.Width - margin;
			this.buttonCancel.Top = ClientSize.Height - buttonCancel.Height - margin;

			//ok button
			this.buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			this.buttonOK.Top = ClientSize.Height - buttonCancel.Height - margin;

			//if the height is not big enough for the components, resize it
			if (this.Height < labelRequiredText.Top + labelRequiredText.Height + margin + margin + buttonOK.Height + margin)
			{
				// This grows the form so the required-field label and the buttons never overlap.
				// It only grows the form and never shrinks it.
				this.Height = labelRequiredText.Top + labelRequiredText.Height + margin + margin + buttonOK.Height + margin;
			}
		}

		/// <summary>
		/// Resize event for the groupboxQuiltPattern
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void groupBoxQuiltPattern_Resize(object sender, System.EventArgs e)
		{
			//resize the picturebox
			this.pictureBoxQuiltPattern.Left = this.groupBoxQuiltPattern.Width - margin - pictureBoxQuiltPattern.Width;
			// The picture's top lines up with the manufacturer label, so the picture starts on the
			// first row.
			this.pictureBoxQuiltPattern.Top = margin * 2 + labelOffset;

			///////////////MANUFACTURER/////////////////

			//component - label
			this.labelQuiltPatternManufacturer.Left = margin;
			this.labelQuiltPatternManufacturer.Top = margin * 2 + labelOffset;

			//component - combobox
			this.comboBoxQuiltPatternManufacturer.Left = this.labelQuiltPatternManufacturer.Left + this.labelQuiltPatternManufacturer.Width + margin;
			this.comboBoxQuiltPatternManufacturer.Top = this.labelQuiltPatternManufacturer.Top;
			// The combo ends one margin left of the picture. The picture is placed first, so its
			// Left must be set before this line.
			this.comboBoxQuiltPatternManufacturer.Width = this.pictureBoxQuiltPattern.Left - margin - this.comboBoxQuiltPatternManufacturer.Left;
		
			///////////////QUILTPATTERN/////////////////

			//component - label
			this.labelQuiltPatternRequired.Left = margin;
			this.labelQuiltPatternRequired.Top = this.labelQuiltPatternManufacturer.Top + this.labelQuiltPatternManufacturer.Height + margin + labelOffset;

			//component - label
			this.labelQuiltPattern.Left = this.labelQuiltPatternRequired.Left + this.labelQuiltPatternRequired.Width + margin / 2;
			this.labelQuiltPattern.Top = this.labelQuiltPatternManufacturer.Top + this.labelQuiltPatternManufacturer.Height + margin + labelOffset;

			//component - combobox
			this.comboBoxQuiltPattern.Left = this.comboBoxQuiltPatternManufacturer.Left;
			this.comboBoxQuiltPattern.Top = this.labelQuiltPattern.Top;
			this.comboBoxQuiltPattern.Width = this.pictureBoxQuiltPattern.Left - margin - this.comboBoxQuiltPattern.Left;

			//resize the picturebox
			this.pictureBoxQuiltPattern.Height = this.comboBoxQuiltPattern.Top + this.comboBoxQuiltPattern.Height - this.pictureBoxQuiltPattern.Top;

			//resize the group box to fit the components
			if (this.groupBoxQuiltPattern.Height != this.pictureBoxQuiltPattern.Top + this.pictureBoxQuiltPattern.Height + margin)
			{
				// Setting this height raises Resize on the same group box again. The comparison
				// makes that second pass change nothing, which stops the loop.
				this.groupBoxQuiltPattern.Height = this.pictureBoxQuiltPattern.Top + this.pictureBoxQuiltPattern.Height + margin;
			}
		}

		/// <summary>
		/// Resize event for the groupboxDetails
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void groupBoxDetails_Resize(object sender, System.EventArgs e)
		{
			this.labelAmount.Left = margin;
			this.labelAmount.Top = margin * 2 + labelOffset;

			//numericupdown
			this.numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + margin;
			this.numericUpDownAmount.Top = this.labelAmount.Top;
			// The amount box has a fixed width, and the quilt size label and combo are placed to
			// its right.
			this.numericUpDownAmount.Width = 100;
			
			//component - label
			this.labelQuiltSize.Left = this.numericUpDownAmount.Left + this.numericUpDownAmount.Width + margin;
			this.labelQuiltSize.Top = margin * 2 + labelOffset;

			//component - combobox
			this.comboBoxQuiltSize.Left = this.labelQuiltSize.Left + this.labelQuiltSize.Width + margin;
			this.comboBoxQuiltSize.Top = this.labelQuiltSize.Top;
			this.comboBoxQuiltSize.Width = this.groupBoxDetails.Width - this.comboBoxQuiltSize.Left - margin;
			
			///////////////QUILTPATTERNRATING/////////////////

			//component - label
			this.labelQuiltPatternRating.Left = this.labelAmount.Left;
			// Rating sits on the second row, under quilt size and aligned with the amount label.
			this.labelQuiltPatternRating.Top = this.comboBoxQuiltSize.Top + this.comboBoxQuiltSize.Height + margin + labelOffset;

			//component - combobox
			this.comboBoxQuiltPatternRating.Left = this.labelQuiltPatternRating.Left + this.labelQuiltPatternRating.Width + margin;
			this.comboBoxQuiltPatternRating.Top = this.labelQuiltPatternRating.Top;
			this.comboBoxQuiltPatternRating.Width = this.groupBoxDetails.Width - margin - this.comboBoxQuiltPatternRating.Left;

			//resize the group box to fit the components
			if (this.groupBoxDetails.Height != this.comboBoxQuiltPatternRating.Top + this.comboBoxQuiltPatternRating.Height + margin)
			{
				// As with the pattern box, the comparison keeps the Resize this raises from
				// repeating.
				this.groupBoxDetails.Height = this.comboBoxQuiltPatternRating.Top + this.comboBoxQuiltPatternRating.Height + margin;
			}
		}

		/// <summary>
		/// On selecting a combobox item, populates the quiltPattern combobox with data
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void comboBoxQuiltPatternManufacturer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int								manufacturerID						= 0;
			
			//get the selected manufacturer
			if (comboBoxQuiltPatternManufacturer.SelectedItem != null)
			{
				// An id of 0 here means no manufacturer was found for the selected name.
				manufacturerID = this.addEditItemController.GetManufacturerID(comboBoxQuiltPatternManufacturer.SelectedItem.ToString());
			}

			//check the value of the manufacturer
			if (manufacturerID != 0)
			{
				//quiltpattern combobox
				comboBoxQuiltPattern = addEditItemController.LoadQuiltPatternComboBox(comboBoxQuiltPattern, manufacturerID);
				// The pattern list is reloaded for the chosen manufacturer before the combo is
				// enabled.
				comboBoxQuiltPattern.Enabled = true;
			}
			else
			{
				this.comboBoxQuiltPattern.Enabled = false;
				// Clearing the selection raises comboBoxQuiltPattern_SelectedIndexChanged if
				// something was selected, and that handler clears the picture.
				this.comboBoxQuiltPattern.SelectedItem = null;
			}
		}

		/// <summary>
		/// Event to fire when a quiltPattern is selected, loads up the quiltPattern image
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void comboBoxQuiltPattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int								quiltPatternID						= 0;
			
			//get the selected quiltPattern
			if (comboBoxQuiltPattern.SelectedItem != null)
			{
				quiltPatternID = this.addEditItemController.GetQuiltPatternID(comboBoxQuiltPattern.SelectedItem.ToString());
			}

			//set the quiltPattern image
			if (quiltPatternID != 0)
			{
				// A pattern id of 0 means nothing usable is selected, and the picture is then
				// blanked and disabled instead.
				this.pictureBoxQuiltPattern.Image = this.addEditItemController.GetQuiltPatternImage(quiltPatternID);
				this.pictureBoxQuiltPattern.Enabled = true;
			}
			else
			{
				this.pictureBoxQuiltPattern.Image = null;
				this.pictureBoxQuiltPattern.Enabled = false;
			}

			//refresh
			this.pictureBoxQuiltPattern.Refresh();
		}

		/// <summary>
		/// SetData method
		/// </summary>
		/// <returns></returns>
		public override bool SetData()
		{
			bool								retVal				= true;
			CommonFormatFunctions 				commonFormatFunctions	= new CommonFormatFunctions();		
			MyWishListQuiltPatterns				quiltPatterns	= new MyWishListQuiltPatterns();

			//set the data
			//QuiltPattern combobox
			int									quiltPatternID			= currentQuiltPatternID;
			string								quiltPatternName		= "";
			
			int									quiltPatternManufacturerID = 0;
			string								quiltPatternManufacturerName = "";
			
			decimal								amount					= 0;
			string								quiltSizeName			= "";
			string								quiltPatternRatingName		= "";
			string								notes					= "";

			//get the data only if the controller is set
			if (addEditItemController != null)
			{
				////////////////SET LOCAL DATA////////////////

				if (addEditItemController.currentDataRow != null)
				{
					//get the data
					quiltPatternID = System.Convert.ToInt32(addEditItemController.currentDataRow[quiltPatterns.FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString());

					//amount
					if (isNumber(addEditItemController.currentDataRow[quiltPatterns.FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString()))
					{
						// The isNumber check leaves the amount at 0 when the stored value is empty
						// or not numeric, instead of throwing.
						amount = System.Convert.ToDecimal(addEditItemController.currentDataRow[quiltPatterns.FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString());
					}

					//quilt size
					quiltSizeName = addEditItemController.GetCategoryItemName(System.Convert.ToInt32(addEditItemController.currentDataRow[quiltPatterns.FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString()));

					//quiltPattern rating
					quiltPatternRatingName = addEditItemController.GetRatingName(System.Convert.ToInt32(addEditItemController.currentDataRow[quiltPatterns.FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString()));

					//notes
					notes = addEditItemController.currentDataRow[quiltPatterns.FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION].ToString();
				}

				//reset variable
				this.CurrentParentDisplayName = "";

				//quiltPattern name
				quiltPatternName = addEditItemController.GetQuiltPatternName(quiltPatternID);

				//quiltPattern Manufacturer
				quiltPatternManufacturerID = addEditItemController.GetManufacturerFromQuiltPattern(quiltPatternID);
				// The manufacturer is derived from the pattern, so the manufacturer combo follows
				// whichever pattern the row holds.
				quiltPatternManufacturerName = addEditItemController.GetManufacturerName(quiltPatternManufacturerID);
			}

			////////////////SET FORM DATA////////////////
			
			//quiltPattern manufacturer
			comboBoxQuiltPatternManufacturer.SelectedItem = quiltPatternManufacturerName;

			//quiltPattern combobox
			comboBoxQuiltPattern.SelectedItem = quiltPatternName;
			
			//amount
			if (amount > this.numericUpDownAmount.Maximum)
			{
				this.numericUpDownAmount.Maximum = amount;
			}
			this.numericUpDownAmount.Value = amount;

			//quilt size combobox
			comboBoxQuiltSize.SelectedItem = quiltSizeName;

			//quiltPattern rating combobox
			comboBoxQuiltPatternRating.SelectedItem = quiltPatternRatingName;

			//notes
			textBoxNotes.Text = notes;

			//other cleanup objects
			commonFormatFunctions = null;
			quiltPatterns = null;

			return retVal;
		}

		/// <summary>
		/// SetFirstFocus
		/// </summary>
		public override void SetFirstFocus()
		{
			// The flag makes focus happen only once per dialog, even though Load may call this
			// again.
			if (setFocus == false)
			{
				if (numericUpDownAmount != null)
				{
					numericUpDownAmount.Focus();
					// The caret goes to the start without selecting any text.
					numericUpDownAmount.Select(0,0);
					setFocus = true;
				}
			}
		}

		/// <summary>
		/// LoadQuiltPatternManufacturerComboBox
		/// </summary>
		public override void LoadQuiltPatternManufacturerComboBox()
		{
			int								quiltPatternID						= 0;
			int								manufacturerID						= 0;
			string							manufacturerName					= "";
			MyWishListQuiltPatterns			myWishListQuiltPatterns				= null;

			//generic method to load up generic comboboxes
			if (addEditItemController != null)
			{
				//load the manufacturers
				comboBoxQuiltPatternManufacturer = addEditItemController.LoadQuiltPatternManufacturerComboBox(comboBoxQuiltPatternManufacturer);

				////////////load the manufacturer from the quiltPattern
				quiltPatternID = 0;
				manufacturerID = 0;
				manufacturerName = "";
				// Only an existing entry preselects a manufacturer. In add mode the name stays
				// empty and nothing is selected.
				if (addEditItemController.currentDataRow != null)
				{
					myWishListQuiltPatterns = new MyWishListQuiltPatterns();
					quiltPatternID = System.Convert.ToInt32(addEditItemController.currentDataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString());
					manufacturerID = addEditItemController.GetManufacturerFromQuiltPattern(quiltPatternID);
					if (manufacturerID != 0)
					{
						manufacturerName = addEditItemController.GetManufacturerName(manufacturerID);
					}
					myWishListQuiltPatterns = null;
				}
				// SetSelectedItem ignores empty names, so in add mode the combo keeps its default
				// selection.
				SetSelectedItem(comboBoxQuiltPatternManufacturer, manufacturerName);
			}

		}

		/// <summary>
		/// Overloaded method to load up the given combobox.
		/// </summary>
		public override void LoadQuiltPatternComboBox()
		{
			int								quiltPatternID						= 0;
			int								manufacturerID						= 0;
			MyWishListQuiltPatterns			myWishListQuiltPatterns				= null;

			bool							retVal								= false;
			
			string							quiltPatternName					= "";
			
			//generic method to load up generic comboboxes
			if (addEditItemController != null)
			{
				//set the current quiltPattern id
				quiltPatternID = 0;
				if (addEditItemController.currentDataRow != null)
				{
					myWishListQuiltPatterns = new MyWishListQuiltPatterns();
					quiltPatternID = System.Convert.ToInt32(addEditItemController.currentDataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString());
					myWishListQuiltPatterns = null;
				}

				//populate the mfg id - first from the combobox, then by getting it from the quiltPattern
				manufacturerID = 0;
				// The manufacturer shown in the combo takes precedence. The pattern's own
				// manufacturer is used only when the combo has no selection.
				if (comboBoxQuiltPatternManufacturer != null && comboBoxQuiltPatternManufacturer.SelectedItem != null)
				{
					manufacturerID = addEditItemController.GetManufacturerID(comboBoxQuiltPatternManufacturer.SelectedItem.ToString());
				}
				else
				{
					//load the manufacturer from the quiltPattern
					manufacturerID = addEditItemController.GetManufacturerFromQuiltPattern(quiltPatternID);
				}

				//refresh the quiltPattern combobox
				retVal = true;
				comboBoxQuiltPattern = addEditItemController.LoadQuiltPatternComboBox(comboBoxQuiltPattern, manufacturerID, retVal);
				
				//set the selected item
				quiltPatternName = "";
				// A pattern id of 0 leaves the name empty, and SetSelectedItem then selects
				// nothing.
				if (quiltPatternID != 0)
				{
					quiltPatternName = addEditItemController.GetQuiltPatternName(quiltPatternID);
				}
				SetSelectedItem(comboBoxQuiltPattern, quiltPatternName);
			}
		}

		/// <summary>
		/// Overloaded method to load up the given combobox.
		/// </summary>
		public override void LoadQuiltPatternRatingComboBox()
		{
			int								quiltPatternRatingID				= 0;
			MyWishListQuiltPatterns			myWishListQuiltPatterns				= null;

			//generic method to load up generic comboboxes
			if (addEditItemController != null)
			{
				//clear the combobox
				addEditItemController.ClearComboBox(comboBoxQuiltPatternRating);

				//set the current rating id
				quiltPatternRatingID = 0;
				if (addEditItemController.currentDataRow != null)
				{
					myWishListQuiltPatterns = new MyWishListQuiltPatterns();
					// The rating id must be numeric. An id of 0 is what add mode passes to
					// LoadRatingsComboBox.
					quiltPatternRatingID = System.Convert.ToInt32(addEditItemController.currentDataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString());
					myWishListQuiltPatterns = null;
				}

				LoadRatingsComboBox(comboBoxQuiltPatternRating, quiltPatternRatingID);
			}
		}

		/// <summary>
		/// Overloaded method to load up the given combobox.
		/// </summary>
		public override void LoadQuiltSizeComboBox()
		{
			int								quiltSizeID							= 0;
			string							quiltSizeName						= "";
			MyWishListQuiltPatterns			myWishListQuiltPatterns				= null;

			//generic method to load up generic comboboxes
			if (addEditItemController != null)
			{
				//load the quilt size combobox
				comboBoxQuiltSize = addEditItemController.LoadQuiltSizesComboBox(comboBoxQuiltSize);

				//set the current quilt size id
				quiltSizeID = 0;
				quiltSizeName = "";
				if (addEditItemController.currentDataRow != null)
				{
					myWishListQuiltPatterns = new MyWishListQuiltPatterns();
					quiltSizeID = System.Convert.ToInt32(addEditItemController.currentDataRow[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString());
					// Only a non-zero size id sets currentQuiltSizeID. Otherwise the earlier value
					// is kept.
					if (quiltSizeID != 0)
					{
						quiltSizeName = addEditItemController.GetQuiltSizeName(quiltSizeID);
						this.currentQuiltSizeID  = quiltSizeID;
					}
					myWishListQuiltPatterns = null;
				}
				SetSelectedItem(comboBoxQuiltSize, quiltSizeName);
			}
		}

		/// <summary>
		/// Wrapper around the set item with validation
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="selectedItem"></param>
		public void SetSelectedItem(ComboBox comboBox, string selectedItem)
		{
			//validate the combobox
			if (comboBox != null)
			{
				//check the selected item
				if (!string.IsNullOrEmpty(selectedItem))
				{
					// This selects by string, so it only has an effect when an item equal to the
					// name is in the list.
					comboBox.SelectedItem = selectedItem;
				}
			}
		}

		/// <summary>
		/// Method to validate the form
		/// </summary>
		/// <returns></returns>
		public override bool ValidateForm()
		{
			//validate the form's data
			//return true if they pass, false if they dont
			//if they dont pass, set the focus to the control and display a message
			bool								retVal					= true;
			CommonFormFunctions					commonFormFunctions		= new CommonFormFunctions();
			string								errMsg					= "";

			//check for a quiltPattern selected
			if (comboBoxQuiltPattern.SelectedItem == null)
			{
				retVal = false;
				errMsg = "You must select a QuiltPattern.";
				comboBoxQuiltPattern.Focus();
			}
			
			//if the err msg has been set - show it.
			if (errMsg != "")
			{
				commonFormFunctions.MsgBox(this, errMsg, "", MessageBoxButtons.OK);
			}

			//cleanup
			commonFormFunctions = null;

			return retVal;
		}

		/// <summary>
		/// Save method
		/// </summary>
		/// <returns></returns>
		public override bool Save()
		{
			bool					retVal					= false;
			bool					isNew					= false;
			int						quiltPatternID			= 0;
			string					quiltPatternName		= "";
			decimal					amount					= 0;
			int						quiltSizeID				= 0;
			string					quiltSizeName			= "";
			int						quiltPatternRatingID		= 0;
			string					quiltPatternRatingName		= "";

			string					notes					= "";

			if (addEditItemController != null)
			{
				////////////////GET THE DATA FROM THE FORM////////////////
				
				//new flag
				isNew = false;
				// An id of 0 marks a new entry. This decides between adding to the available panel
				// and updating it below.
				if (this.currentID == 0)
				{
					isNew = true;
				}

				//quiltPattern
				quiltPatternID = 0;
				quiltPatternName = "";
				if (comboBoxQuiltPattern.SelectedItem != null)
				{
					quiltPatternName = comboBoxQuiltPattern.SelectedItem.ToString();
					// GetQuiltPatternID returns 0 when the name is not found.
					quiltPatternID = System.Convert.ToInt32(addEditItemController.GetQuiltPatternID(comboBoxQuiltPattern.SelectedItem.ToString()));
				}
	
				//amount
				amount = this.numericUpDownAmount.Value;
			
				//quilt size
				quiltSizeID = 0;
				quiltSizeName = "";
				if (comboBoxQuiltSize.SelectedItem != null)
				{
					quiltSizeName = comboBoxQuiltSize.SelectedItem.ToString();
					// An empty size selection is saved as id 0 with an empty name. The same
					// applies to rating below.
					quiltSizeID = addEditItemController.GetQuiltSizeID(quiltSizeName);
				}
	
				//quiltPattern rating
				quiltPatternRatingID = 0;
				quiltPatternRatingName = "";
				if (comboBoxQuiltPatternRating.SelectedItem != null)
				{
					quiltPatternRatingName = comboBoxQuiltPatternRating.SelectedItem.ToString();
					quiltPatternRatingID = addEditItemController.GetRatingID(quiltPatternRatingName);
				}

				//get the description
				notes = textBoxNotes.Text;

				///save the datarow
				if (addEditItemController != null)
				{
					//save the quiltPattern
					retVal = addEditItemController.Save(quiltPatternName, amount, quiltSizeName, quiltPatternRatingName, currentParentID, notes,
														checkedListBoxQuiltPatternCategoryItems, checkedListBoxQuiltPatternKeywords, comboBoxQuiltPattern, comboBoxQuiltSize, comboBoxQuiltPatternRating);
				}

				//requery to get an id
				if (retVal == true)
				{
					MyWishListQuiltPatterns	quiltPatterns		= new MyWishListQuiltPatterns();
					// The entry is looked up by the id the controller saved it under, not the
					// pattern's (this dialog has no last-updated box to fill).
					DataRow					dr					= quiltPatterns.Find(addEditItemController.currentID);
					
					//set the data information
					if (dr != null)
					{
						this.currentID = System.Convert.ToInt32(dr[quiltPatterns.FIELD_MYWISHLISTQUILTPATTERNID].ToString());
					}

					//if the chart type is present in the list of available charts, then
					//add it to the module_available list
					int							chartTypeID				= 0;
					if (addEditItemController != null)
					{
						chartTypeID = addEditItemController.GetChartTypeID("QuiltPattern");
					}

					//check the new flag
					if (isNew)
					{
						//add to the available panel, it doesnt already exist
						retVal = currentModule.AddToAvailablePanel(chartTypeID, this.currentID);
					}
					else
					{
						//update it
						retVal = currentModule.UpdateAvailablePanel(chartTypeID, this.currentID);
					}

					//update  all of the open charts
					if (retVal == true)
					{
						// Open charts are refreshed only when the panel step succeeded, and the
						// final return reflects the last step that ran.
						retVal = currentModule.UpdateOpenCharts();
					}

					quiltPatterns = null;
				}

				//else, didnt save - show a message
				else
				{
					string msg = "There was a problem saving the record.";
					string caption = "Record Not Saved";
					DisplayMessage(msg, caption);
					// A failed save always returns false after the message is shown, so the caller
					// can keep the dialog open.
					retVal = false;
				}
			}
			return retVal;
		}

		/// <summary>
		/// ValidateRequiredFields method
		/// </summary>
		/// <returns></returns>
		public override bool ValidateRequiredFields()
		{
			//validate the required fields of the form
			//return true if they pass, false if they dont
			//if they dont pass, set the focus to the control and display a message
			bool								retVal					= false;
			string								errMsg					= "";
			string								caption					= "Missing Required Field";
			Control								ctrl					= null;

			//validate the listboxes
			if (comboBoxQuiltPattern.SelectedItem == null)
			{
				errMsg = "You must select a quiltPattern.";
				ctrl = comboBoxQuiltPattern;
			}
			else
			{
				// Validation passes exactly when a pattern is selected.
				retVal = true;
			}

			//if it doesnt pass, show the message
			if (retVal == false)
			{
				DisplayMessage(errMsg, caption);
				// ctrl is always set whenever retVal is false, because both are decided by the
				// same check.
				ctrl.Focus();
			}
			
			return retVal;
		}
	}
}
