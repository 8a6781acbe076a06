using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	/// <summary>
	/// Add/edit dialog for a wish-list fabric. The user picks manufacturer, then line, then fabric
	/// (each combo filters the next one), and sets amount, measurement, pre-cut, rating and notes.
	/// Data access goes through addEditItemController.
	/// </summary>
	public class MyWishListFabricAddEditItemView: IAddEditItemView
	{
		#region "Variable Declarations"

		// Define the name of this module.
		private const string MODULENAME = "MyWishListFabricAddEditItemView.cs";

		// Define module specific DataTables.
		public DataTable	moduleItemCategoryItemsDataTable;
		public DataTable	moduleItemKeywordsDataTable;

		// Declare misc variables
		public string delimStr = ",";

		#endregion // END - Variable Declarations

		#region "Constructors"

		// Default constructor
		public MyWishListFabricAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			currentID = currentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;

			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}

			addEditItemController = new MyWishListFabricAddEditItemController(currentid, mdiparent, currentmodule);
		}		

		// Custom constructor
		public MyWishListFabricAddEditItemView(int currentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			currentID = currentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;

			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}

			currentDataRow = currentdatarow;
			addEditItemController = new MyWishListFabricAddEditItemController(currentid, mdiparent, currentmodule);
			addEditItemController.currentDataRow = currentdatarow;
		}

		public MyWishListFabricAddEditItemView(int currentid, int currentparentid, Form mdiparent, easyModule currentmodule, DataRow currentdatarow)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			currentID = currentid;
			currentParentID = currentparentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;

			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}

			currentDataRow = currentdatarow;
			addEditItemController = new MyWishListFabricAddEditItemController(currentid, mdiparent, currentmodule);
			addEditItemController.currentDataRow = currentdatarow;
		}

		#endregion // END - Constructors

		#region "Windows Form Designer generated code"

		public override void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(MyWishListFabricAddEditItemView));

			// Instantiate Form components.
			this.groupBoxFabric = new GroupBox();
			this.labelFabricManufacturer = new Label();
			this.comboBoxFabricManufacturer = new ComboBox();
			this.labelFabricLine = new Label();
			this.comboBoxFabricLine = new ComboBox();
			this.labelFabricRequired = new Label();
			this.labelFabric = new Label();
			this.comboBoxFabric = new ComboBox();
			this.pictureBoxFabric = new PictureBox();

			this.groupBoxDetails = new GroupBox();
			this.labelAmount = new Label();
			this.numericUpDownAmount = new NumericUpDown();
			this.labelMeasurement = new Label();
			this.comboBoxMeasurement = new ComboBox();
			this.labelPreCut = new Label();
			this.comboBoxPreCut = new ComboBox();
			this.labelFabricRating = new Label();
			this.comboBoxFabricRating = new ComboBoxExView();

			this.labelNotes = new Label();
			this.textBoxNotes = new TextBox();

			this.labelRequiredText = new Label();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();

			this.groupBoxFabric.SuspendLayout();
			this.groupBoxDetails.SuspendLayout();
			this.SuspendLayout();

			//
			// labelFabricManufacturer
			//
			labelFabricManufacturer.Location = new System.Drawing.Point(8, 10);
			labelFabricManufacturer.Name = "labelFabricManufacturer";
			labelFabricManufacturer.Size = new System.Drawing.Size(80, 17);
			labelFabricManufacturer.TabIndex = 1;
			labelFabricManufacturer.Text = "Manufacturer:";
			labelFabricManufacturer.Visible = true;

			//
			// comboBoxFabricManufacturer
			//
			comboBoxFabricManufacturer.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxFabricManufacturer.ItemHeight = 13;
			comboBoxFabricManufacturer.Location = new System.Drawing.Point(88, 276);
			comboBoxFabricManufacturer.Name = "comboBoxFabricManufacturer";
			comboBoxFabricManufacturer.Size = new System.Drawing.Size(240, 21);
			comboBoxFabricManufacturer.TabIndex = 7;
			comboBoxFabricManufacturer.Text = "";
			comboBoxFabricManufacturer.Visible = true;
			comboBoxFabricManufacturer.SelectedIndexChanged += new EventHandler(comboBoxFabricManufacturer_SelectedIndexChanged);

			//
			// labelFabricLine
			//
			labelFabricLine.Location = new System.Drawing.Point(8, 10);
			labelFabricLine.Name = "labelFabricLine";
			labelFabricLine.Size = new System.Drawing.Size(80, 17);
			labelFabricLine.TabIndex = 1;
			labelFabricLine.Text = "Line:";
			labelFabricLine.Visible = true;

			//
			// comboBoxFabricLine
			//
			comboBoxFabricLine.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxFabricLine.ItemHeight = 13;
			comboBoxFabricLine.Location = new System.Drawing.Point(88, 276);
			comboBoxFabricLine.Name = "comboBoxFabricLine";
			comboBoxFabricLine.Size = new System.Drawing.Size(240, 21);
			comboBoxFabricLine.TabIndex = 7;
			comboBoxFabricLine.Text = "";
			comboBoxFabricLine.Visible = true;
			comboBoxFabricLine.SelectedIndexChanged += new EventHandler(comboBoxFabricLine_SelectedIndexChanged);

			//
			// labelFabricRequired
			//
			labelFabricRequired.Location = new System.Drawing.Point(2, 10);
			labelFabricRequired.Name = "labelFabricRequired";
			labelFabricRequired.Size = new System.Drawing.Size(6, 17);
			labelFabricRequired.TabIndex = 0;
			labelFabricRequired.Text = "*";
			labelFabricRequired.ForeColor = Color.Red;
			labelFabricRequired.Visible = true;

			//
			// labelFabric
			//
			labelFabric.Location = new System.Drawing.Point(8, 10);
			labelFabric.Name = "labelFabric";
			labelFabric.Size = new System.Drawing.Size(75, 17);
			labelFabric.TabIndex = 1;
			labelFabric.Text = "Fabric:";
			labelFabric.Visible = true;

			//
			// comboBoxFabric
			//
			comboBoxFabric.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxFabric.ItemHeight = 13;
			comboBoxFabric.Location = new System.Drawing.Point(88, 276);
			comboBoxFabric.Name = "comboBoxFabric";
			comboBoxFabric.Size = new System.Drawing.Size(240, 21);
			comboBoxFabric.TabIndex = 7;
			comboBoxFabric.Text = "";
			comboBoxFabric.Visible = true;
			comboBoxFabric.SelectedIndexChanged += new EventHandler(comboBoxFabric_SelectedIndexChanged);

			//
			// pictureBoxFabric
			//
			pictureBoxFabric.BorderStyle = BorderStyle.Fixed3D;
			pictureBoxFabric.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBoxFabric.Location = new System.Drawing.Point(340, 10);
			pictureBoxFabric.Name = "pictureBoxFabric";
			pictureBoxFabric.Size = new System.Drawing.Size(130, 130);
			pictureBoxFabric.TabIndex = 3;
			pictureBoxFabric.Visible = true;

			//
			// groupBoxFabric
			//
			this.groupBoxFabric.Controls.Add(this.labelFabricManufacturer);
			this.groupBoxFabric.Controls.Add(this.comboBoxFabricManufacturer);
			this.groupBoxFabric.Controls.Add(this.labelFabricLine);
			this.groupBoxFabric.Controls.Add(this.comboBoxFabricLine);
			this.groupBoxFabric.Controls.Add(this.labelFabricRequired);
			this.groupBoxFabric.Controls.Add(this.labelFabric);
			this.groupBoxFabric.Controls.Add(this.comboBoxFabric);
			this.groupBoxFabric.Controls.Add(this.pictureBoxFabric);
			this.groupBoxFabric.Location = new System.Drawing.Point(280, 40);
			this.groupBoxFabric.Name = "groupBoxFabric";
			this.groupBoxFabric.Size = new System.Drawing.Size(128, 100);
			this.groupBoxFabric.TabIndex = 8;
			this.groupBoxFabric.TabStop = false;
			this.groupBoxFabric.Text = "FABRIC";
			this.groupBoxFabric.Resize += new EventHandler(groupBoxFabric_Resize);

			//
			// labelAmount
			//
			labelAmount.Location = new System.Drawing.Point(8, 10);
			labelAmount.Name = "labelAmount";
			labelAmount.Size = new System.Drawing.Size(80, 17);
			labelAmount.TabIndex = 1;
			labelAmount.Text = "Amount:";
			labelAmount.Visible = true;

			//
			// numericUpDownAmount
			//
			numericUpDownAmount.Location = new System.Drawing.Point(88, 36);
			numericUpDownAmount.Name = "numericUpDownAmount";
			numericUpDownAmount.Size = new System.Drawing.Size(240, 20);
			numericUpDownAmount.TabIndex = 3;
			numericUpDownAmount.DecimalPlaces = 2;
			numericUpDownAmount.Text = "";
			numericUpDownAmount.Visible = true;
			numericUpDownAmount.ValueChanged += new EventHandler(numericUpDownAmount_ValueChanged);

			//
			// labelMeasurement
			//
			labelMeasurement.Location = new System.Drawing.Point(8, 10);
			labelMeasurement.Name = "labelMeasurement";
			labelMeasurement.Size = new System.Drawing.Size(80, 17);
			labelMeasurement.TabIndex = 1;
			labelMeasurement.Text = "Measurement:";
			labelMeasurement.Visible = true;

			//
			// comboBoxMeasurement
			//
			comboBoxMeasurement.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxMeasurement.ItemHeight = 13;
			comboBoxMeasurement.Location = new System.Drawing.Point(88, 276);
			comboBoxMeasurement.Name = "comboBoxMeasurement";
			comboBoxMeasurement.Size = new System.Drawing.Size(240, 21);
			comboBoxMeasurement.TabIndex = 7;
			comboBoxMeasurement.Text = "";
			comboBoxMeasurement.Visible = true;
			comboBoxMeasurement.SelectedIndexChanged += new EventHandler(comboBoxMeasurement_SelectedIndexChanged);

			//
			// labelPreCut
			//
			labelPreCut.Location = new System.Drawing.Point(8, 10);
			labelPreCut.Name = "labelPreCut";
			labelPreCut.Size = new System.Drawing.Size(80, 17);
			labelPreCut.TabIndex = 1;
			labelPreCut.Text = "PreCut:";
			labelPreCut.Visible = true;

			//
			// comboBoxPreCut
			//
			comboBoxPreCut.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxPreCut.ItemHeight = 13;
			comboBoxPreCut.Location = new System.Drawing.Point(88, 276);
			comboBoxPreCut.Name = "comboBoxPreCut";
			comboBoxPreCut.Size = new System.Drawing.Size(240, 21);
			comboBoxPreCut.TabIndex = 7;
			comboBoxPreCut.Text = "";
			comboBoxPreCut.Visible = true;
			comboBoxPreCut.SelectedIndexChanged += new EventHandler(comboBoxPreCut_SelectedIndexChanged);

			//
			// labelFabricRating
			//
			labelFabricRating.Location = new System.Drawing.Point(8, 10);
			labelFabricRating.Name = "labelFabricRating";
			labelFabricRating.Size = new System.Drawing.Size(80, 17);
			labelFabricRating.TabIndex = 1;
			labelFabricRating.Text = "Rating:";
			labelFabricRating.Visible = true;

			//
			// comboBoxFabricRating
			//
			comboBoxFabricRating.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxFabricRating.ItemHeight = 13;
			comboBoxFabricRating.Location = new System.Drawing.Point(88, 276);
			comboBoxFabricRating.Name = "comboBoxFabricRating";
			comboBoxFabricRating.Size = new System.Drawing.Size(240, 21);
			comboBoxFabricRating.TabIndex = 7;
			comboBoxFabricRating.Text = "";
			comboBoxFabricRating.Visible = true;
			comboBoxFabricRating.SelectedIndexChanged += new EventHandler(comboBoxFabricRating_SelectedIndexChanged);

			//
			// groupBoxDetails
			//
			this.groupBoxDetails.Controls.Add(this.labelAmount);
			this.groupBoxDetails.Controls.Add(this.numericUpDownAmount);
			this.groupBoxDetails.Controls.Add(this.labelMeasurement);
			this.groupBoxDetails.Controls.Add(this.comboBoxMeasurement);
			this.groupBoxDetails.Controls.Add(this.labelPreCut);
			this.groupBoxDetails.Controls.Add(this.comboBoxPreCut);
			this.groupBoxDetails.Controls.Add(this.labelFabricRating);
			this.groupBoxDetails.Controls.Add(this.comboBoxFabricRating);
			this.groupBoxDetails.Location = new System.Drawing.Point(280, 40);
			this.groupBoxDetails.Name = "groupBoxDetails";
			this.groupBoxDetails.Size = new System.Drawing.Size(128, 150);
			this.groupBoxDetails.TabIndex = 8;
			this.groupBoxDetails.TabStop = false;
			this.groupBoxDetails.Text = "DETAILS";
			this.groupBoxDetails.Resize += new EventHandler(groupBoxDetails_Resize);

			//
			// labelNotes
			//
			labelNotes.Location = new System.Drawing.Point(8, 464);
			labelNotes.Name = "labelNotes";
			labelNotes.Size = new System.Drawing.Size(80, 17);
			labelNotes.TabIndex = 37;
			labelNotes.Text = "Notes:";
			labelNotes.Visible = true;
			
			//
			// textBoxNotes
			//
			textBoxNotes.Location = new System.Drawing.Point(88, 464);
			textBoxNotes.Multiline = true;
			textBoxNotes.Name = "textBoxNotes";
			textBoxNotes.ScrollBars = ScrollBars.Both;
			textBoxNotes.Size = new System.Drawing.Size(240, 40);
			textBoxNotes.TabIndex = 38;
			textBoxNotes.Visible = true;
			textBoxNotes.TextChanged += new EventHandler(textBoxNotes_TextChanged);


			//
			// labelRequiredText
			//
			labelRequiredText.Location = new System.Drawing.Point(2, 379);
			labelRequiredText.Name = "labelRequiredText";
			labelRequiredText.Size = new System.Drawing.Size(100, 17);
			labelRequiredText.TabIndex = 20;
			labelRequiredText.Text = "* Required Field";
			labelRequiredText.ForeColor = Color.Red;
			labelRequiredText.Visible = true;

			//
			// buttonOK
			//
			buttonOK.Location = new System.Drawing.Point(176, 120);
			buttonOK.Name = "buttonOK";
			buttonOK.TabIndex = 6;
			buttonOK.Text = "&OK";
			buttonOK.Click += new EventHandler(buttonOK_Click);

			//
			// buttonCancel
			//
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(256, 120);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.TabIndex = 7;
			buttonCancel.Text = "&Cancel";
			buttonCancel.Click += new EventHandler(buttonCancel_Click);

			//
			// MyWishListFabricAddEditItemView
			//
			ClientSize = new System.Drawing.Size(600, 400);
			Load += new EventHandler(AddEditItemView_Load);
			Resize += new EventHandler(AddEditItemView_Resize);

			this.Controls.Add(this.groupBoxFabric);
			this.Controls.Add(this.groupBoxDetails);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.textBoxNotes);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "MyWishListFabricAddEditItemView";
			this.Text = "Add/Edit My WishList Fabric";

			this.groupBoxFabric.ResumeLayout(false);
			this.groupBoxDetails.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion // END - Windows Form Designer generated code
		
		#region "Form Methods"

		public override void AddEditItemView_Load(object sender, EventArgs e)
		{
			try
			{
				// Declare local method variables.
				bool status = false;

				// Display data on the form.
				if (addEditItemController != null)
				{
					// The combos must be filled before SetData, because SetData selects entries by
					// their display text. Manufacturer and line have to be loaded first, since
					// LoadFabricComboBox reads the selected line to decide which fabrics to list.
					status = addEditItemController.LoadFabricData(currentID);
					LoadFabricManufacturerComboBox();
					LoadFabricLineComboBox();
					LoadFabricComboBox();
					LoadMeasurementComboBox();
					LoadFabricPreCutComboBox();
					LoadFabricRatingComboBox();

					SetData();

					// Add or Edit mode depends on whether a DataRow was passed in, not on
					// currentID.
					if (addEditItemController.currentDataRow == null)
					{
						this.currentMode = Mode.Add;
						this.Text = "Add";
					}
					else
					{
						this.currentMode = Mode.Edit;
						this.Text = "Edit";
						status = SetData();
					}
				}

				// This replaces the "Add"/"Edit" caption set above, so the title is always the
				// same.
				this.Text = "Add/Edit My WishList Fabric";

				// Set the last size and location of the view.
				SetLocation();

				// Initialize modification local variables.
				this.firstTextBox = null;

				// Call the sizing procedure to set the initial position of the objects on the form.
				AddEditItemView_Resize(sender, e);

				// Set the first label to gain focus.
				SetFirstFocus();

				// Set dirty flag to false to indicate that the view is displayed as it is in the database.
				IsDirty = false;

				// Enable/Disable form buttons.
				EnableMenuItems();

				if (addEditItemController != null)
				{
					addEditItemController.EnableMenuItems();
				}
			}
			catch (Exception ex)
			{
				// Any failure while loading is logged and swallowed, so the dialog stays open with
				// whatever was filled so far. For example, a row field whose text is empty makes
				// Convert.ToInt32 throw a FormatException here.
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		public override void AddEditItemView_Resize(object sender, EventArgs e)
		{
			// Position the main groupBox object on the form.
			groupBoxFabric.Left = margin;
			groupBoxFabric.Top = margin;
			groupBoxFabric.Width = this.ClientSize.Width - (margin * 2);

			// Position the main groupBox object on the form.
			groupBoxDetails.Left = margin;
			// The details box is stacked under the fabric box, so the fabric box's height must
			// already be final when this runs.
			groupBoxDetails.Top = groupBoxFabric.Top + groupBoxFabric.Height + margin;
			groupBoxDetails.Width = this.ClientSize.Width - (margin * 2);

			// Position the notes label and text objects.
			labelNotes.Left = margin;
			// The label is shifted down by labelOffset so its text lines up with the text box
			// beside it.
			labelNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + margin + labelOffset;
			textBoxNotes.Left = (labelNotes.Left + labelNotes.Width) + (margin * 2);
			textBoxNotes.Top = groupBoxDetails.Top + groupBoxDetails.Height + margin;
			textBoxNotes.Width = this.ClientSize.Width - textBoxNotes.Left - margin;
			// The notes box takes all vertical space left between the details box and the
			// required-field label and buttons. With margin 8, ClientSize.Height 400, button
			// height 23, label height 17 and top 200, the height is 400-8-23-8-17-8-200 = 136.
			textBoxNotes.Height = (this.ClientSize.Height - margin) - buttonOK.Height - margin - labelRequiredText.Height - margin - textBoxNotes.Top;

			// Inform users of required fields.
			labelRequiredText.Left = margin;
			labelRequiredText.Top = textBoxNotes.Top + textBoxNotes.Height + margin;

			// Position the buttons.
			buttonCancel.Left = (this.ClientSize.Width - buttonCancel.Width) - margin;
			buttonCancel.Top = (this.ClientSize.Height - buttonCancel.Height) - margin;
			buttonOK.Left = (buttonCancel.Left - margin) - buttonOK.Width;
			buttonOK.Top = (this.ClientSize.Height - buttonCancel.Height) - margin;

			// If the height of the form to small to display window, expand the size of the form.
			if (this.Height < labelRequiredText.Top + labelRequiredText.Height + margin + margin + buttonOK.Height + margin)
			{
				this.Height = labelRequiredText.Top + labelRequiredText.Height + margin + margin + buttonOK.Height + margin;
			}
		}

		#endregion // END - Form Methods

		#region "Form Control Methods"

		public override void groupBoxFabric_Resize(object sender, EventArgs e)
		{
			// Position the picture on the groupbox.
			pictureBoxFabric.Left = groupBoxFabric.Width - margin - pictureBoxFabric.Width;
			// The picture is aligned with the top of the manufacturer row. Its height is set
			// further down so its bottom meets the fabric combo's bottom.
			pictureBoxFabric.Top = (margin * 2) + labelOffset;

			// Position the control labels on the groupbox.
			labelFabricManufacturer.Left = margin;
			labelFabricManufacturer.Top = (margin * 2) + labelOffset;
			comboBoxFabricManufacturer.Left = labelFabricManufacturer.Left + labelFabricManufacturer.Width + margin;
			comboBoxFabricManufacturer.Top = labelFabricManufacturer.Top;
			// The combos stretch up to the picture, so they only grow when the group box gets
			// wider.
			comboBoxFabricManufacturer.Width = pictureBoxFabric.Left - margin - comboBoxFabricManufacturer.Left;

			labelFabricLine.Left = margin;
			labelFabricLine.Top = labelFabricManufacturer.Top + labelFabricManufacturer.Height + margin + labelOffset;
			comboBoxFabricLine.Left = labelFabricLine.Left + labelFabricLine.Width + margin;
			comboBoxFabricLine.Top = labelFabricLine.Top;
			comboBoxFabricLine.Width = pictureBoxFabric.Left - margin - comboBoxFabricLine.Left;

			labelFabricRequired.Left = margin;
			labelFabricRequired.Top = (labelFabricLine.Top + labelFabricLine.Height) + margin + labelOffset;
			
			// The red asterisk sits in front of the fabric label. That is why this label starts
			// after it and is narrower (75) than the other labels.
			labelFabric.Left = labelFabricRequired.Left + labelFabricRequired.Width + (margin / 2);
			labelFabric.Top = (labelFabricLine.Top + labelFabricLine.Height) + margin + labelOffset;
			comboBoxFabric.Left = comboBoxFabricLine.Left;
			comboBoxFabric.Top = labelFabric.Top;
			comboBoxFabric.Width = pictureBoxFabric.Left - margin - comboBoxFabric.Left;
			// The picture spans exactly the three combo rows.
			pictureBoxFabric.Height = (comboBoxFabric.Top + comboBoxFabric.Height) - pictureBoxFabric.Top;

			// Set the container height.
			if (groupBoxFabric.Height != (pictureBoxFabric.Top + pictureBoxFabric.Height + margin))
			{
				groupBoxFabric.Height = pictureBoxFabric.Top + pictureBoxFabric.Height + margin;
			}
		}

		public override void groupBoxDetails_Resize(object sender, EventArgs e)
		{
			// Position the control labels on the groupbox.
			labelAmount.Left = margin;
			labelAmount.Top = (margin * 2) + labelOffset;
			numericUpDownAmount.Left = labelAmount.Left + labelAmount.Width + margin;
			numericUpDownAmount.Top = labelAmount.Top;
			// The amount box has a fixed width, so measurement can share its row and take the
			// remaining width.
			numericUpDownAmount.Width = 100;

			labelMeasurement.Left = numericUpDownAmount.Left + numericUpDownAmount.Width + margin;
			labelMeasurement.Top = (margin * 2) + labelOffset;
			comboBoxMeasurement.Left = labelMeasurement.Left + labelMeasurement.Width + margin;
			comboBoxMeasurement.Top = labelMeasurement.Top;
			comboBoxMeasurement.Width = groupBoxDetails.Width - comboBoxMeasurement.Left - margin;

			labelPreCut.Left = labelAmount.Left;
			labelPreCut.Top = comboBoxMeasurement.Top + comboBoxMeasurement.Height + margin + labelOffset;
			comboBoxPreCut.Left = labelPreCut.Left + labelPreCut.Width + margin;
			comboBoxPreCut.Top = labelPreCut.Top;
			comboBoxPreCut.Width = groupBoxDetails.Width - margin - comboBoxPreCut.Left;

			labelFabricRating.Left = labelAmount.Left;
			labelFabricRating.Top = comboBoxPreCut.Top + comboBoxPreCut.Height + margin + labelOffset;
			comboBoxFabricRating.Left = labelFabricRating.Left + labelFabricRating.Width + margin;
			comboBoxFabricRating.Top = labelFabricRating.Top;
			comboBoxFabricRating.Width = groupBoxDetails.Width - margin - comboBoxFabricRating.Left;

			// Set the container height.
			if (groupBoxDetails.Height != comboBoxFabricRating.Top + comboBoxFabricRating.Height + margin)
			{
				groupBoxDetails.Height = comboBoxFabricRating.Top + comboBoxFabricRating.Height + margin;
			}
		}

		public override void comboBoxFabricManufacturer_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Declare local method variables.
			int manufacturerID = 0;

			// Determine if the item was selected from the drop down combo box.
			if (comboBoxFabricManufacturer.SelectedItem != null)
			{
				// The lookup goes by display name, so manufacturer names must be unique for the
				// right ID to come back. An ID of 0 is treated as "nothing selected".
				manufacturerID = addEditItemController.GetManufacturerID(comboBoxFabricManufacturer.SelectedItem.ToString());
			}

			// If a manufacturer is currently selected load the associated lines.
			if (manufacturerID != 0)
			{
				// The controller returns the combo it refilled, and it is reassigned here.
				// Refilling can change the selection, which cascades into the line and fabric
				// handlers.
				comboBoxFabricLine = addEditItemController.LoadFabricLineComboBox(comboBoxFabricLine, manufacturerID);
				comboBoxFabricLine.Enabled = true;
			}
			else
			{
				comboBoxFabricLine.Enabled = false;
				// Clearing the selection fires comboBoxFabricLine_SelectedIndexChanged, which in
				// turn disables and resets the fabric combo.
				comboBoxFabricLine.SelectedItem = null;
			}
		}

		public override void comboBoxFabricLine_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Declare local method variables.
			int lineID = 0;

			// Determine if the item was selected from the drop down combo box.
			if (comboBoxFabricLine.SelectedItem != null)
			{
				lineID = addEditItemController.GetLineID(addEditItemController.GetManufacturerID(comboBoxFabricManufacturer.Text), comboBoxFabricLine.SelectedItem.ToString());
			}

			// If a line is currently selected load the associated fabrics.
			if (lineID != 0)
			{
				comboBoxFabric = addEditItemController.LoadFabricComboBox(comboBoxFabric, lineID);
				comboBoxFabric.Enabled = true;
			}
			else
			{
				comboBoxFabric.Enabled = false;
				comboBoxFabric.SelectedItem = null;
				// With no line chosen, the fabric list is rebuilt from the line of the record's
				// own fabric (or line 0 when adding).
				LoadFabricComboBox();
			}
		}

		public override void comboBoxFabric_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Declare local method variables.
			int fabricID = 0;

			// Determine if the item was selected from the drop down combo box.
			if (comboBoxFabric.SelectedItem != null)
			{
				fabricID = addEditItemController.GetFabricID(comboBoxFabric.SelectedItem.ToString());
			}

			// If a fabric is currently selected load the appropriate image.
			if (fabricID != 0)
			{
				// The picture box is disabled when there is no fabric, so an empty preview never
				// looks like a selectable item.
				pictureBoxFabric.Image = addEditItemController.GetFabricImage(fabricID);
				pictureBoxFabric.Enabled = true;
			}
			else
			{
				pictureBoxFabric.Image = null;
				pictureBoxFabric.Enabled = false;
			}

			// The redraw is forced so the preview changes at once, even while more selection
			// events are still queued.
			pictureBoxFabric.Refresh();
		}

		public override bool SetData()
		{
			// Declare local method objects.
			bool status = true;
			CommonFormatFunctions cff = new CommonFormatFunctions();
			MyWishListFabrics fabricFields = new MyWishListFabrics();

			// Declare local method variables.
			int fabricID = currentFabricID;
			string fabricName = "";
			int lineID = 0;
			string lineName = "";
			int manufacturerID = 0;
			string manufacturerName = "";
			decimal amount = 0;
			string measurement = "";
			string preCut = "";
			string notes = "";

			// Verify that a single fabric record was returned.
			if (addEditItemController != null)
			{
				if (addEditItemController.currentDataRow != null)
				{
					// These fields are read as text and converted, so an empty value throws. The
					// row must hold numeric IDs and an amount.
					fabricID = Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICFABRICID].ToString());
					amount = Convert.ToDecimal(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICAMOUNT].ToString());
					measurement = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString()));
					preCut = addEditItemController.GetCategoryItemName(Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICPRECUTID].ToString()));
					notes = addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICDESCRIPTION].ToString();
				}

				// These lookups run in Add mode too, starting from currentFabricID. Each step
				// feeds the next: fabric gives line, and line gives manufacturer.
				CurrentParentDisplayName = "";
				fabricName = addEditItemController.GetFabricName(fabricID);
				lineID = addEditItemController.GetLineFromFabric(fabricID);
				lineName = addEditItemController.GetLineName(lineID);
				manufacturerID = addEditItemController.GetManufacturerFromLine(lineID);
				manufacturerName = addEditItemController.GetManufacturerName(manufacturerID);
			}

			//// Populate the controls.
			// Set the value of the comboBox control.
			comboBoxFabricManufacturer.SelectedItem = manufacturerName;
			comboBoxFabricLine.SelectedItem = lineName;
			comboBoxFabric.SelectedItem = fabricName;

			// Set the value of the numericalUpDown control.
			if (amount > numericUpDownAmount.Maximum)
			{
				numericUpDownAmount.Maximum = amount;
			}
			numericUpDownAmount.Value = amount;

			// Set the value of the comboBox control.
			comboBoxMeasurement.SelectedItem = measurement;
			comboBoxPreCut.SelectedItem = preCut;

			//// Set the value of the textBox control.
			textBoxNotes.Text = notes;

			// Cleanup
			cff = null;
			fabricFields = null;

			return status;
		}

		public override void LoadFabricManufacturerComboBox()
		{
			// Declare data retrieval method.
			if (addEditItemController != null)
			{
				comboBoxFabricManufacturer = addEditItemController.LoadFabricManufacturerComboBox(comboBoxFabricManufacturer);

				// Set the default for the combobox.
				int fabricID = 0;
				int manufacturerID = 0;
				string selectedItemValue = "";

				if (addEditItemController.currentDataRow != null)
				{
					// Build the selectedItemValue, which is needed to set the selected item in the combo box.
					MyWishListFabrics fabricFields = new MyWishListFabrics();
					fabricID = Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICFABRICID].ToString());
					manufacturerID = addEditItemController.GetManufacturerFromFabric(fabricID);

					if (manufacturerID != 0)
					{
						selectedItemValue = addEditItemController.GetManufacturerName(manufacturerID);
					}
					fabricFields = null;
				}

				// Set the selected item in the list defaulting to blank if no item is selected.
				SetSelectedItem(comboBoxFabricManufacturer, selectedItemValue);
			}
		}

		public override void LoadFabricLineComboBox()
		{
			// Declare data retrieval method.
			if (addEditItemController != null)
			{
				// Declare local method variables.
				int fabricID = 0;
				int lineID = 0;
				int manufacturerID = 0;

				// Gather the id variables for the specific fabric.
				MyWishListFabrics fabricFields = new MyWishListFabrics();
				if (addEditItemController.currentDataRow != null)
				{
					fabricID = Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICFABRICID].ToString());
					lineID = addEditItemController.GetLineFromFabric(fabricID);
					manufacturerID = addEditItemController.GetManufacturerFromFabric(fabricID);
				}

				comboBoxFabricLine = addEditItemController.LoadFabricLineComboBox(comboBoxFabricLine, manufacturerID);

				// Set the default for the combobox.
				string selectedItemValue = "";
				if (addEditItemController.currentDataRow != null)
				{
					// Build the selectedItemValue, which is needed to set the selected item in the combo box.
					if (lineID != 0)
					{
						selectedItemValue = addEditItemController.GetLineName(lineID);
					}
				}

				// Set the selected item in the list defaulting to blank if no item is selected.
				SetSelectedItem(comboBoxFabricLine, selectedItemValue);
				fabricFields = null;
			}
		}

		public override void LoadFabricComboBox()
		{
			// Declare data retrieval method.
			if (addEditItemController != null)
			{
				// Declare local method variables.
				int fabricID = 0;
				int lineID = 0;
				bool includeOutOfStockFabrics = true;

				// Gather the id variables for the specific fabric.
				if (addEditItemController.currentDataRow != null)
				{
					MyWishListFabrics fabricFields = new MyWishListFabrics();
					fabricID = Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICFABRICID].ToString());
					fabricFields = null;
				}

				if (comboBoxFabricLine != null && comboBoxFabricLine.SelectedItem != null)
				{
					lineID = addEditItemController.GetLineID(addEditItemController.GetManufacturerID(comboBoxFabricManufacturer.Text), comboBoxFabricLine.SelectedItem.ToString());
				}
				else
				{
					lineID = addEditItemController.GetLineFromFabric(fabricID);
				}

				// Out-of-stock fabrics are listed too, so a wish-list entry whose fabric is out of
				// stock can still show its current fabric.
				includeOutOfStockFabrics = true;
				comboBoxFabric = addEditItemController.LoadFabricComboBox(comboBoxFabric, lineID, includeOutOfStockFabrics);

				// Set the default for the combobox.
				string selectedItemValue = "";

				// A fabric ID of 0 leaves the combo without a preset selection.
				if (fabricID != 0)
				{
					// Build the selectedItemValue, which is needed to set the selected item in the combo box.
					selectedItemValue = addEditItemController.GetFabricName(fabricID);
				}

				// Set the selected item in the list defaulting to blank if no item is selected.
				SetSelectedItem(comboBoxFabric, selectedItemValue);
			}
		}

		public override void LoadFabricRatingComboBox()
		{
			if (addEditItemController != null)
			{
				addEditItemController.ClearComboBox(comboBoxFabricRating);

				// Gather the id variables for the specific fabric.
				int ratingID = 0;
				if (addEditItemController.currentDataRow != null)
				{
					MyWishListFabrics fabricFields = new MyWishListFabrics();
					ratingID = Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICRATINGID].ToString());
					fabricFields = null;
				}

				// The rating combo is a ComboBoxExView, which is filled by the shared
				// LoadRatingsComboBox instead of a controller loader. A rating ID of 0 is passed
				// through as-is.
				LoadRatingsComboBox(comboBoxFabricRating, ratingID);
			}
		}

		public override void LoadMeasurementComboBox()
		{
			// Declare data retrieval method.
			if (addEditItemController != null)
			{
				comboBoxMeasurement = addEditItemController.LoadMeasurementsComboBox(comboBoxMeasurement);

				//// Set the default for the combobox.
				int measurementID = 0;
				string selectedItemValue = "";

				// Build the selectedItemValue, which is needed to set the selected item in the combo box.
				if (addEditItemController.currentDataRow != null)
				{
					MyWishListFabrics fabricFields = new MyWishListFabrics();
					measurementID = Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString());

					// An ID of 0 means "no measurement". In that case currentMeasurementID keeps
					// its earlier value.
					if (measurementID != 0)
					{
						selectedItemValue = addEditItemController.GetMeasurementName(measurementID);
						currentMeasurementID = measurementID;
					}
					fabricFields = null;
				}

				// Set the selected item in the list defaulting to blank if no item is selected.
				SetSelectedItem(comboBoxMeasurement, selectedItemValue);
			}
		}

		public override void LoadFabricPreCutComboBox()
		{
			// Declare data retrieval method.
			if (addEditItemController != null)
			{
				comboBoxPreCut = addEditItemController.LoadPreCutsComboBox(comboBoxPreCut);

				//// Set the default for the combobox.
				int preCutID = 0;
				string selectedItemValue = "";

				// Build the selectedItemValue, which is needed to set the selected item in the combo box.
				if (addEditItemController.currentDataRow != null)
				{
					MyWishListFabrics fabricFields = new MyWishListFabrics();
					preCutID = Convert.ToInt32(addEditItemController.currentDataRow[fabricFields.FIELD_MYWISHLISTFABRICPRECUTID].ToString());

					if (preCutID != 0)
					{
						selectedItemValue = addEditItemController.GetCategoryItemName(preCutID);
					}
					fabricFields = null;
				}

				// Set the selected item in the list defaulting to blank if no item is selected.
				SetSelectedItem(comboBoxPreCut, selectedItemValue);
			}
		}

		public void SetSelectedItem(ComboBox comboBox, string selectedItem)
		{
			// Set the default selection.
			if (comboBox != null)
			{
				// A null or empty name leaves the current selection untouched instead of clearing
				// it.
				if (!string.IsNullOrEmpty(selectedItem))
				{
					comboBox.SelectedItem = selectedItem;
				}
			}
		}

		#endregion // END - Form Control Methods

		#region "Form Methods"

		public override bool ValidateForm()
		{
			// Declare Form Method Variables.
			bool status = true;
			CommonFormFunctions cff = new CommonFormFunctions();
			string statusMessage = "";

			// Verify text based data entered into the Form.
			if (comboBoxFabric.SelectedItem == null)
			{
				status = false;
				statusMessage = "You must select a Fabric.";
				comboBoxFabric.Focus();
			}

			// Don't write a message if the form entry was valid.
			if (statusMessage != "")
			{
				cff.MsgBox(this, statusMessage, "", MessageBoxButtons.OK);
			}

			// Cleanup
			cff = null;

			return status;
		}

		public override bool Save()
		{
			// Declare global method variables.
			bool status = false;

			if (addEditItemController != null)
			{
				bool newFabric = false;
				// An ID of 0 marks a new record. This decides later whether the panel entry is
				// added or updated.
				if (currentID == 0)
				{
					newFabric = true;
				}

				int fabricID = 0;
				string fabricName = "";
				if (comboBoxFabric.SelectedItem != null)
				{
					fabricName = comboBoxFabric.SelectedItem.ToString();
					// The fabric ID is resolved from the display name, so two fabrics with the
					// same name would map to one ID.
					fabricID = Convert.ToInt32(addEditItemController.GetFabricID(comboBoxFabric.SelectedItem.ToString()));
				}
				decimal amount = numericUpDownAmount.Value;
				int measurementID = 0;
				string measurementName = "";
				if (comboBoxMeasurement.SelectedItem != null)
				{
					measurementName = comboBoxMeasurement.SelectedItem.ToString();
					measurementID = addEditItemController.GetMeasurementID(measurementName);
				}
				int preCutID = 0;
				string preCutName = "";
				if (comboBoxPreCut.SelectedItem != null)
				{
					preCutName = comboBoxPreCut.SelectedItem.ToString();
					preCutID = addEditItemController.GetPreCutID(preCutName);
				}
				int fabricRatingID = 0;
				string fabricRatingName = "";
				if (comboBoxFabricRating.SelectedItem != null)
				{
					fabricRatingName = comboBoxFabricRating.SelectedItem.ToString();
					fabricRatingID = addEditItemController.GetRatingID(fabricRatingName);
				}
				string notes = textBoxNotes.Text;

				if (addEditItemController != null)
				{
					status = addEditItemController.Save(fabricName, amount, measurementName, preCutName, fabricRatingName, currentParentID, notes, checkedListBoxFabricCategoryItems, checkedListBoxFabricKeywords, comboBoxFabric, comboBoxMeasurement, comboBoxPreCut, comboBoxFabricRating);
				}

				// Handle a successfull or failed save.
				if (status)
				{
					// If the record was inserted, retrieve the ID which was assigned to the record.
					MyWishListFabrics fabricFields = new MyWishListFabrics();
					// After a successful save, the row is read back by the id the controller saved
					// it under, so currentID and the last-updated time match what is stored.
					DataRow currentRow = fabricFields.Find(addEditItemController.currentID);
					if (currentRow != null)
					{
						currentID = Convert.ToInt32(currentRow[fabricFields.FIELD_MYWISHLISTFABRICID].ToString());

						// Force the display of the updated last update time, where there is a box
						// for it: this form makes none of its own.
						if (this.textBoxLastUpdated != null)
						{
							this.textBoxLastUpdated.Text = currentRow[fabricFields.FIELD_MYWISHLISTFABRICLASTUPDATED].ToString();
						}
					}

					int chartTypeID = 0;
					if (addEditItemController != null)
					{
						// The panel and charts are keyed by the chart type named "Fabric".
						chartTypeID = addEditItemController.GetChartTypeID("Fabric");
					}

					// Call the parent to update the available panel.
					if (newFabric)
					{
						// New records are added to the available panel, and existing ones are
						// updated in place.
						status = currentModule.AddToAvailablePanel(chartTypeID, currentID);
					}
					else
					{
						status = currentModule.UpdateAvailablePanel(chartTypeID, currentID);
					}

					// Call the parent to update the available and open charts.
					if (status)
					{
						// Open charts are refreshed only if the panel update succeeded, and that
						// result becomes the save result.
						status = currentModule.UpdateOpenCharts();
					}

					// Cleanup
					fabricFields = null;
				}
				else	// if (status)
				{
					string statusMessage = "There was a problem saving the record.";
					string messageTitle = "Record Not Saved";

					// Display the status message.
					DisplayMessage(statusMessage, messageTitle);

					// Return the status of the save.
					status = false;
				}
			}

			return status;
		}

		public override bool ValidateRequiredFields()
		{
			// Declare Form Method Variables.
			bool status = false;               // Status of this method.
			string statusMessage = "";         // message for the user.
			string messageTitle = "Missing Required Field";       // Title of the message box.
			Control controlToReceiveFocus = null;       // Allows us to return focus to the field missing data.

			// Verify required fields.
			if (comboBoxFabric.SelectedItem == null)
			{
				statusMessage = "You must select a fabric.";
				controlToReceiveFocus = comboBoxFabric;
			}
			else
			{
				status = true;
			}

			// Display any status message if verification failed.
			if (!status)
			{
				DisplayMessage(statusMessage, messageTitle);
				// The focus target is never null here: status stays false only in the branch that
				// sets it.
				controlToReceiveFocus.Focus();
			}

			return status;
		}

		#endregion // END - Form Methods
	}
}
