/*
 * Shows a dialog for adding or editing one website record and hands data work to a
 * WebsiteAddEditItemController built from the same constructor arguments. InitializeComponent
 * creates the labels, inputs and OK/Cancel buttons and hooks the Load, Activated and Resize
 * handlers. On load, the controller fills the rating combo and the two list boxes, the title text
 * is set, the layout is applied and focus moves to the Name box. SetData copies the stored row
 * into the inputs, and validateForm checks that Name and Display Name are filled in.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules.easyWebsites;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PictureView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for WebsiteAddEditItemView.
	/// </summary>
	public class WebsiteAddEditItemView : IAddEditItemView
	{

		#region Constants

		/// <summary>
		/// The Constant module name.
		/// </summary>
		private const string MODULENAME = "WebsiteAddEditItemView.cs";

		#endregion


		/// <summary>
		/// InitializeComponent runs before any field is stored, so the controls exist before
		/// anything else touches them. The view keeps the converted mode from GetMode, while the
		/// controller receives the raw mode string.
		/// </summary>
		public WebsiteAddEditItemView(DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// set current members
			currentDataRow = datarow;
			currentID = currentid;
			mdiParent = mdiparent;
			currentMode = GetMode(mode);
			currentModule = currentmodule;

			// create new controller
			addEditItemController = new WebsiteAddEditItemController(datarow, mode, currentid, mdiparent, currentModule);

		}

		#region Overriden Methods

		/// <summary>
		/// Initialize the View elements on the form.
		/// </summary>
		public override void InitializeComponent()
		{
			// required for Win Forms
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(WebsiteAddEditItemView));

			// create new objects
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();

			this.labelDisplayNameRequired = new System.Windows.Forms.Label();
			this.labelDisplayName = new System.Windows.Forms.Label();
			this.textBoxDisplayName = new System.Windows.Forms.TextBox();
			
			this.labelWebsiteTypeRequired = new System.Windows.Forms.Label();
			this.labelWebsiteType = new System.Windows.Forms.Label();
			this.comboBoxWebsiteRating = new System.Windows.Forms.ComboBox();
			
			this.labelWebsiteWeightRequired = new System.Windows.Forms.Label();
			this.labelWebsiteWeight = new System.Windows.Forms.Label();
			this.listBoxWebsiteCategoryItems = new System.Windows.Forms.ListBox();
			
			this.labelWebsiteSpoolSizeRequired = new System.Windows.Forms.Label();
			this.labelWebsiteSpoolSize = new System.Windows.Forms.Label();
			this.listBoxWebsiteKeywords = new System.Windows.Forms.ListBox();
			
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.checkBoxIsIncluded = new System.Windows.Forms.CheckBox();

			this.labelRequiredText = new System.Windows.Forms.Label();

			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();

			this.SuspendLayout();

			// set up labelNameRequired
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;
			
			// set up labelName
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;

			// set up textBoxName
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;
			
			// set up labelDisplayNameRequired
			this.labelDisplayNameRequired.Location = new System.Drawing.Point(2, 38);
			this.labelDisplayNameRequired.Name = "labelDisplayNameRequired";
			this.labelDisplayNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelDisplayNameRequired.TabIndex = 0;
			this.labelDisplayNameRequired.Text = "*";
			this.labelDisplayNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelDisplayNameRequired.Visible = true;
			
			// set up labelDisplayName
			this.labelDisplayName.Location = new System.Drawing.Point(8, 38);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
			this.labelDisplayName.TabIndex = 2;
			this.labelDisplayName.Text = "DisplayName:";
			this.labelDisplayName.Visible = true;

			// set up textBoxDisplayName
			this.textBoxDisplayName.Location = new System.Drawing.Point(88, 36);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
			this.textBoxDisplayName.TabIndex = 3;
			this.textBoxDisplayName.Text = "";
			this.textBoxDisplayName.Visible = true;
			
			// set up labelWebsiteTypeRequired
			this.labelWebsiteTypeRequired.Location = new System.Drawing.Point(2, 64);
			this.labelWebsiteTypeRequired.Name = "labelWebsiteTypeRequired";
			this.labelWebsiteTypeRequired.Size = new System.Drawing.Size(6, 17);
			this.labelWebsiteTypeRequired.TabIndex = 0;
			this.labelWebsiteTypeRequired.Text = "*";
			this.labelWebsiteTypeRequired.ForeColor = System.Drawing.Color.Red;
			this.labelWebsiteTypeRequired.Visible = true;
			
			// set up labelWebsiteType
			this.labelWebsiteType.Location = new System.Drawing.Point(8, 64);
			this.labelWebsiteType.Name = "labelWebsiteType";
			this.labelWebsiteType.Size = new System.Drawing.Size(80, 17);
			this.labelWebsiteType.TabIndex = 6;
			this.labelWebsiteType.Text = "Type:";
			this.labelWebsiteType.Visible = true;

			// set up comboBoxWebsiteRating
			this.comboBoxWebsiteRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWebsiteRating.ItemHeight = 13;
			this.comboBoxWebsiteRating.Location = new System.Drawing.Point(88, 62);
			this.comboBoxWebsiteRating.Name = "comboBoxWebsiteRating";
			this.comboBoxWebsiteRating.Size = new System.Drawing.Size(240, 21);
			this.comboBoxWebsiteRating.TabIndex = 7;
			this.comboBoxWebsiteRating.Text = "";
			this.comboBoxWebsiteRating.Visible = true;
			
			// set up labelWebsiteWeightRequired
			this.labelWebsiteWeightRequired.Location = new System.Drawing.Point(2, 93);
			this.labelWebsiteWeightRequired.Name = "labelWebsiteWeightRequired";
			this.labelWebsiteWeightRequired.Size = new System.Drawing.Size(6, 17);
			this.labelWebsiteWeightRequired.TabIndex = 0;
			this.labelWebsiteWeightRequired.Text = "*";
			this.labelWebsiteWeightRequired.ForeColor = System.Drawing.Color.Red;
			this.labelWebsiteWeightRequired.Visible = true;
			
			// set up labelWebsiteWeight
			this.labelWebsiteWeight.Location = new System.Drawing.Point(8, 93);
			this.labelWebsiteWeight.Name = "labelWebsiteWeight";
			this.labelWebsiteWeight.Size = new System.Drawing.Size(80, 17);
			this.labelWebsiteWeight.TabIndex = 8;
			this.labelWebsiteWeight.Text = "Weight:";
			this.labelWebsiteWeight.Visible = true;

			// set up listBoxWebsiteCategoryItems
			this.listBoxWebsiteCategoryItems.Location = new System.Drawing.Point(88, 91);
			this.listBoxWebsiteCategoryItems.Name = "listBoxWebsiteCategoryItems";
			this.listBoxWebsiteCategoryItems.Size = new System.Drawing.Size(240, 21);
			this.listBoxWebsiteCategoryItems.TabIndex = 9;
			this.listBoxWebsiteCategoryItems.Text = "";
			this.listBoxWebsiteCategoryItems.Visible = true;

			// set up labelWebsiteSpoolSizeRequired
			this.labelWebsiteSpoolSizeRequired.Location = new System.Drawing.Point(2, 122);
			this.labelWebsiteSpoolSizeRequired.Name = "labelWebsiteSpoolSizeRequired";
			this.labelWebsiteSpoolSizeRequired.Size = new System.Drawing.Size(6, 17);
			this.labelWebsiteSpoolSizeRequired.TabIndex = 0;
			this.labelWebsiteSpoolSizeRequired.Text = "*";
			this.labelWebsiteSpoolSizeRequired.ForeColor = System.Drawing.Color.Red;
			this.labelWebsiteSpoolSizeRequired.Visible = true;
			
			// set up labelWebsiteSpoolSize
			this.labelWebsiteSpoolSize.Location = new System.Drawing.Point(8, 122);
			this.labelWebsiteSpoolSize.Name = "labelWebsiteSpoolSize";
			this.labelWebsiteSpoolSize.Size = new System.Drawing.Size(80, 17);
			this.labelWebsiteSpoolSize.TabIndex = 10;
			this.labelWebsiteSpoolSize.Text = "SpoolSize:";
			this.labelWebsiteSpoolSize.Visible = true;

			// set up listBoxWebsiteKeywords
			this.listBoxWebsiteKeywords.Location = new System.Drawing.Point(88, 120);
			this.listBoxWebsiteKeywords.Name = "listBoxWebsiteKeywords";
			this.listBoxWebsiteKeywords.Size = new System.Drawing.Size(240, 21);
			this.listBoxWebsiteKeywords.TabIndex = 11;
			this.listBoxWebsiteKeywords.Text = "";
			this.listBoxWebsiteKeywords.Visible = true;

			// set up labelDescription
			this.labelDescription.Location = new System.Drawing.Point(8, 151);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 12;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;

			// set up textBoxDescription
			this.textBoxDescription.Location = new System.Drawing.Point(88, 149);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 13;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;

			// set up checkBoxIsIncluded
			this.checkBoxIsIncluded.Location = new System.Drawing.Point(8, 182);
			this.checkBoxIsIncluded.Name = "checkBoxIsIncluded";
			this.checkBoxIsIncluded.Size = new System.Drawing.Size(104, 24);
			this.checkBoxIsIncluded.TabIndex = 14;
			this.checkBoxIsIncluded.Text = "Included?";
			this.checkBoxIsIncluded.Visible = true;

			// set up labelRequiredText
			this.labelRequiredText.Location = new System.Drawing.Point(2, 207);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;

			// set up buttonOK
			this.buttonOK.Location = new System.Drawing.Point(176, 197);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 15;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

			// set up buttonCancel
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 197);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 16;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

			//
			// AddEditItemView
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 228);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelDisplayNameRequired);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.textBoxDisplayName);
			this.Controls.Add(this.labelWebsiteTypeRequired);
			this.Controls.Add(this.labelWebsiteType);
			this.Controls.Add(this.comboBoxWebsiteRating);
			this.Controls.Add(this.labelWebsiteWeightRequired);
			this.Controls.Add(this.labelWebsiteWeight);
			this.Controls.Add(this.listBoxWebsiteCategoryItems);
			this.Controls.Add(this.labelWebsiteSpoolSizeRequired);
			this.Controls.Add(this.labelWebsiteSpoolSize);
			this.Controls.Add(this.listBoxWebsiteKeywords);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.checkBoxIsIncluded);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WebsiteAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Website";

			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.Activated += new System.EventHandler(this.AddEditItemView_Activated);
			this.Resize += new System.EventHandler(this.AddEditItemView_Resize);

			this.ResumeLayout(false);
			
		}

		/// <summary>
		/// Fill the lists, set the text and place the form elements when the
		/// form is loaded.
		/// </summary>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			// this function is called when the form is loaded.

			// call with TRY-CATCH block
			try
			{
				bool b = false;

				// fill the category, rating and keyword lists
				if (addEditItemController != null)
				{
					// The lists are filled only when a controller exists; otherwise loading goes
					// on with empty lists. SetData picks the rating by its name, so it finds a
					// match only after this combo holds the names.
					addEditItemController.LoadWebsiteCategoryItemsListBox(listBoxWebsiteCategoryItems);
					addEditItemController.LoadWebsiteRatingComboBox(comboBoxWebsiteRating);
					addEditItemController.LoadWebsiteKeywordsListBox(listBoxWebsiteKeywords);
				}

				// set view
				b = SetText("Website");
				SetLocation();
				// firstTextBox must be set before SetFirstFocus below. The resize handler is then
				// called directly so the layout is applied on first show, before any real Resize
				// event.
				firstTextBox = textBoxName;

				// call resize
				AddEditItemView_Resize(sender, e);

				// set first focus
				SetFirstFocus();

			}
			catch (Exception ex)
			{
				// log error
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
				
			}
				
		}
		
		/// <summary>
		/// Size and relocate the buttons and other elements on the form when 
		/// the form is resized.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// set button place and size
			buttonPicture.Left = margin;
			// The picture button sits at the bottom-left corner, one margin in from each edge.
			buttonPicture.Top = ClientSize.Height - margin - buttonPicture.Height;

			// OK and Cancel are anchored bottom-right, with Cancel flush to the right margin and
			// OK one margin to its left. Example: with a client width of 336, a margin of 8 and
			// buttons 75 wide, Cancel.Left = 336 - 8 - 75 = 253 and OK.Left = 253 - 8 - 75 = 170.
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			labelRequiredText.Left = margin;
			// The required-field note sits one margin above the buttons, and the description box
			// later stretches down to it.
			labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;

			// labelNameRequired
			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;

			// labelName
			labelName.Left = labelNameRequired.Left + margin;
			// Labels are shifted down by labelOffset so their text lines up with the taller input
			// beside them.
			labelName.Top = margin + labelOffset;

			// textBoxName
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			// Each input stretches to the right edge: width = ClientSize.Width - margin - Left, so
			// widening the form widens every input.
			textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;

			// labelDisplayName
			labelDisplayName.Left = labelName.Left;
			// Label tops chain from the previous label and input tops chain from the previous
			// input. Each label row adds labelOffset again, so the third row's label top already
			// includes three offsets.
			labelDisplayName.Top = labelName.Top + labelName.Height + margin + labelOffset;

			// textBoxDisplayName
			textBoxDisplayName.Left = labelDisplayName.Left + labelDisplayName.Width + margin;
			textBoxDisplayName.Top = textBoxName.Top + textBoxName.Height + margin;
			textBoxDisplayName.Width = ClientSize.Width - margin - textBoxDisplayName.Left;

			// labelWebsiteTypeRequired
			labelWebsiteTypeRequired.Left = margin;
			labelWebsiteTypeRequired.Top = labelDisplayName.Top + labelDisplayName.Height + margin;
			
			// labelWebsiteType
			labelWebsiteType.Left = labelName.Left;
			labelWebsiteType.Top = labelDisplayName.Top + labelDisplayName.Height + margin + labelOffset;

			// comboBoxWebsiteRating
			comboBoxWebsiteRating.Left = labelWebsiteType.Left + labelWebsiteType.Width + margin;
			comboBoxWebsiteRating.Top = textBoxDisplayName.Top + textBoxDisplayName.Height + margin;
			comboBoxWebsiteRating.Width = ClientSize.Width - margin - comboBoxWebsiteRating.Left;

			// labelWebsiteWeight
			labelWebsiteWeight.Left = labelName.Left;
			labelWebsiteWeight.Top = labelWebsiteType.Top + labelWebsiteType.Height + margin + labelOffset;

			// listBoxWebsiteCategoryItems
			listBoxWebsiteCategoryItems.Left = labelWebsiteWeight.Left + labelWebsiteWeight.Width + margin;
			listBoxWebsiteCategoryItems.Top = comboBoxWebsiteRating.Top + comboBoxWebsiteRating.Height + margin;
			listBoxWebsiteCategoryItems.Width = ClientSize.Width - margin - listBoxWebsiteCategoryItems.Left;

			// labelWebsiteSpoolSize
			labelWebsiteSpoolSize.Left = labelName.Left;
			labelWebsiteSpoolSize.Top = labelWebsiteWeight.Top + labelWebsiteWeight.Height + margin + labelOffset;

			// listBoxWebsiteKeywords
			listBoxWebsiteKeywords.Left = labelWebsiteSpoolSize.Left + labelWebsiteSpoolSize.Width + margin;
			listBoxWebsiteKeywords.Top = listBoxWebsiteCategoryItems.Top + listBoxWebsiteCategoryItems.Height + margin;
			listBoxWebsiteKeywords.Width = ClientSize.Width - margin - listBoxWebsiteKeywords.Left;
			
			// labelDescription
			labelDescription.Left = labelName.Left;
			labelDescription.Top = labelWebsiteSpoolSize.Top + labelWebsiteSpoolSize.Height + margin + labelOffset;

			// textBoxDescription
			textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Top = listBoxWebsiteKeywords.Top + listBoxWebsiteKeywords.Height + margin;
			textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
			// The description box takes all the leftover height between the keyword list and the
			// required-field note.
			textBoxDescription.Height = labelRequiredText.Top - margin - textBoxDescription.Top;

		}

		/// <summary>
		/// Fill the form controls from the current data row.
		/// </summary>
		/// <returns></returns> 
		public override bool SetData()
		{
			// init local vars
			bool b = true;
			// field names of the websites table
			Websites viewcategory = new Websites();

			// check that they exist
			if (currentDataRow != null)
			{

				// set controls text
				textBoxName.Text = currentDataRow[viewcategory.FIELD_WEBSITENAME].ToString(); 
				// The Display Name box is filled from the website URL field.
				textBoxDisplayName.Text = currentDataRow[viewcategory.FIELD_WEBSITEURL].ToString(); 
				// The stored rating id is read as text, converted to an int and mapped to its name
				// by the controller. An empty or non-numeric value makes Convert.ToInt32 throw a
				// FormatException, which is not caught here.
				comboBoxWebsiteRating.SelectedItem = addEditItemController.GetRatingName(
					System.Convert.ToInt32(currentDataRow[viewcategory.FIELD_WEBSITERATINGID].ToString())); 
				textBoxDescription.Text = currentDataRow[viewcategory.FIELD_WEBSITEDESCRIPTION].ToString(); 

			}

			viewcategory = null;

			// This returns true on every path; with a null row the controls are simply left as
			// they are.
			return b;

		}

		/// <summary>
		/// Checks the form values for appropriate types, etc. Calls the
		/// OkClick functions.
		/// </summary>
		public override bool validateForm()
		{
			// init local vars
			bool validationvalue = true;
			// An empty msg means no error has been found yet, so it also serves as the flag that
			// gates the later checks.
			string msg = "";

			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonformfunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();

			// [1] textBoxName
			if (textBoxName.Text == "")
			{
				validationvalue = false;
				msg = "You must enter a Name.";
				textBoxName.Focus();
			}

			// [2] textBoxDisplayName
			if (msg == "")
			{
				// This is checked only when Name passed, so just the first missing field is
				// reported and given focus.
				if (textBoxDisplayName.Text == "")
				{
					validationvalue = false;
					msg = "You must enter a Display Name.";
					textBoxDisplayName.Focus();
				}
			}

			// display msg box for error
			if (msg != "")
			{
				// At most one message box is shown, carrying the first failure found.
				commonformfunctions.MsgBox(this, msg, "", MessageBoxButtons.OK);
			}

			commonformfunctions = null;

			// return value
			return validationvalue;
		}

		#endregion

	}
}
