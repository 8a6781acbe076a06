/*
 * Provides the add/edit dialog for a category item. It shows a name, a parent, a description, a
 * read-only last-updated value and an image chosen in a separate picture dialog. The constructor
 * builds the controls, keeps the data row (null when adding) and creates a controller that fills
 * the parent list and turns parent ids into names. SetFields fills the parent list first; when a
 * row exists, it then copies the row's columns into the controls. The picture button passes the
 * stored image values to PictureForm and keeps its result in two hidden labels, while the Resize
 * handler works inward from the bottom-right buttons so the description box takes up any change in
 * height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules.easyThreads.Views.PictureView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

using System.Resources;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
{
	#region CategoryItemAddEditItemView
	/// <summary>
	/// Summary description for CategoryItemAddEditItemView.
	/// </summary>
	public class CategoryItemAddEditItemView : IAddEditItemView
	{
		#region Member Variables
		private const string MODULENAME = "CategoryItemAddEditItemView.cs";
		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// CategoryItemAddEditItemView
		/// </summary>
		/// <param name="datarow">DataRow to view</param>
		/// <param name="mode">View mode (Add/Edit)</param>
		/// <param name="currentcategoryid">The current categoryid (this will be used as the default parent)</param>
		/// <param name="mdiparent">MDI parent form</param>
		/// <param name="currentmodule">Current module</param>
		public CategoryItemAddEditItemView(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			// Builds the controls first, so every control field exists before any other member
			// touches it.
			InitializeComponent();
			currentDataRow = datarow;
			SetMode(mode, currentcategoryid);
			mdiParent = mdiparent;
			itemName = "Category Item";
			currentModule = currentmodule;
			// The controller is built from the same row, mode, category id, parent form and
			// module; SetFields later uses it to fill the parent list and select the current
			// parent.
			addEditItemController = new CategoryItemAddEditItemController(datarow, mode, currentcategoryid, mdiparent, currentModule);
		}
		#endregion // Constructors

		#region Methods

		#region InitializeComponent
		/// <since>5.5.x.x</since>
		/// <summary>Overridden.  Initializes compoents for the design surface.</summary>
		/// <returns>Does not return a value</returns>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CategoryItemAddEditItemView));
			this.labelNameRequired = new Label();
			this.labelName = new Label();
			this.textBoxName = new TextBox();
			this.labelParent = new Label();
			this.comboBoxParent = new ComboBox();
			this.labelDescription = new Label();
			this.textBoxDescription = new TextBox();
			this.textBoxLastUpdated = new TextBox();
			this.labelLastUpdated = new Label();
			this.labelImageFileName = new Label();
			this.labelEmbeddedImage = new Label();
			this.buttonPicture = new Button();
			this.labelRequiredText = new Label();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			//
			// labelNameRequired
			//
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = @"*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;
			//
			// labelName
			//
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = @"Name:";
			this.labelName.Visible = true;
			//
			// textBoxName
			//
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = @"";
			this.textBoxName.Visible = true;
			//
			// labelParent
			//
			this.labelParent.Location = new System.Drawing.Point(8, 36);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.TabIndex = 2;
			this.labelParent.Text = @"Parent:";
			this.labelParent.Visible = true;
			//
			// comboBoxParent
			//
			this.comboBoxParent.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxParent.ItemHeight = 13;
			this.comboBoxParent.Location = new System.Drawing.Point(88, 36);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(240, 21);
			this.comboBoxParent.TabIndex = 3;
			this.comboBoxParent.Visible = true;
			//
			// labelDescription
			//
			this.labelDescription.Location = new System.Drawing.Point(8, 65);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = @"Description:";
			this.labelDescription.Visible = true;
			//
			// textBoxDescription
			//
			this.textBoxDescription.Location = new System.Drawing.Point(88, 65);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 5;
			this.textBoxDescription.Text = @"";
			this.textBoxDescription.Visible = true;
			//
			// labelLastUpdated
			//
			this.labelLastUpdated.Location = new System.Drawing.Point(8, 113);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(80, 17);
			this.labelLastUpdated.TabIndex = 5;
			this.labelLastUpdated.Text = @"Last Updated:";
			this.labelLastUpdated.Visible = true;
			//
			// textBoxLastUpdated
			//
			this.textBoxLastUpdated.Location = new System.Drawing.Point(88, 113);
			this.textBoxLastUpdated.Name = "textBoxLastUpdated";
			this.textBoxLastUpdated.Size = new System.Drawing.Size(240, 20);
			this.textBoxLastUpdated.TabIndex = 4;
			this.textBoxLastUpdated.Text = @"";
			this.textBoxLastUpdated.Enabled = false;
			this.textBoxLastUpdated.Visible = true;
			//
			// labelImageFileName
			//
			this.labelImageFileName.Location = new System.Drawing.Point(8, 10);
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Size = new System.Drawing.Size(80, 17);
			this.labelImageFileName.TabIndex = 6;
			this.labelImageFileName.Text = @"";
			this.labelImageFileName.Visible = false;
			//
			// labelEmbeddedImage
			//
			this.labelEmbeddedImage.Location = new System.Drawing.Point(8, 10);
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Size = new System.Drawing.Size(80, 17);
			this.labelEmbeddedImage.TabIndex = 7;
			this.labelEmbeddedImage.Text = @"";
			this.labelEmbeddedImage.Visible = false;
			//
			// labelRequiredText
			//
			this.labelRequiredText.Location = new System.Drawing.Point(2, 151);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = @"* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			//
			// buttonPicture
			//
			this.buttonPicture.Location = new System.Drawing.Point(136, 141);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.TabIndex = 8;
			this.buttonPicture.Text = @"&Picture...";
			this.buttonPicture.Visible = true;
			this.buttonPicture.Click += new EventHandler(buttonPicture_Click);
			//
			// buttonOK
			//
			this.buttonOK.Location = new System.Drawing.Point(176, 141);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = @"&OK";
			this.buttonOK.Click += new EventHandler(buttonOK_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 141);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = @"&Cancel";
			this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
			//
			// CategoryItemAddEditItemView
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(525, 250);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelLastUpdated);
			this.Controls.Add(this.textBoxLastUpdated);
			this.Controls.Add(this.labelImageFileName);
			this.Controls.Add(this.labelEmbeddedImage);
			this.Controls.Add(this.buttonPicture);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CategoryItemAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Category Item";
			this.Load += new System.EventHandler(AddEditItemView_Load);
			this.Activated += new System.EventHandler(AddEditItemView_Activated);
			this.Resize += new System.EventHandler(AddEditItemView_Resize);
			this.ResumeLayout(false);
		}
		#endregion // InitializeComponent

		#region AddEditItemView_Resize
		/// <since>5.5.x.x</since>
		/// <summary>Override.  Event handler for Resize on the form.</summary>
		/// <param name="sender">Sender of event</param>
		/// <param name="e">EventArgs of event</param>
		/// <returns>Does not return a value</returns>
		public override void AddEditItemView_Resize(object sender, EventArgs e)
		{
			//
			// buttonCancel
			//
			buttonCancel.Left = ClientSize.Width - margin - buttonCancel.Width;
			// The buttons are placed first because later positions derive from them or from the
			// controls above. With a margin of 8 and the default button height of 23, Cancel's top
			// in the initial 250-high client area is 250 - 8 - 23 = 219.
			buttonCancel.Top = ClientSize.Height - margin - buttonCancel.Height;
			//
			// buttonOK
			//
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			// OK sits one margin to the left of Cancel, on the same row.
			buttonOK.Top = buttonCancel.Top;
			//
			// buttonPicture
			//
			buttonPicture.Left = buttonOK.Left - margin - buttonOK.Width;
			buttonPicture.Top = ClientSize.Height - margin - buttonPicture.Height;
			//
			// labelName
			//
			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;
			labelName.Left = labelNameRequired.Left + margin;
			// The label starts one margin right of the red asterisk and labelOffset lower than the
			// text box, so its text lines up with the box text.
			labelName.Top = margin + labelOffset;
			//
			// textBoxName
			//
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			// Inputs stretch to the right edge minus one margin, so widening the form widens them.
			textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;
			//
			// labelParent
			//
			labelParent.Left = labelName.Left;
			// Labels chain down from the label above and inputs from the input above, so each row
			// stays level only while the label and input heights plus labelOffset agree.
			labelParent.Top = labelName.Top + labelName.Height + margin + labelOffset;
			//
			// comboBoxParent
			//
			comboBoxParent.Left = labelParent.Left + labelParent.Width + margin;
			comboBoxParent.Top = textBoxName.Top + textBoxName.Height + margin;
			comboBoxParent.Width = ClientSize.Width - margin - comboBoxParent.Left;
			//
			// labelDescription
			//
			labelDescription.Left = labelName.Left;
			labelDescription.Top = labelParent.Top + labelParent.Height + margin + labelOffset;
			//
			// textBoxDescription
			//
			textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Top = comboBoxParent.Top + comboBoxParent.Height + margin;
			textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
			// The description takes whatever height is left after reserving, from the bottom, the
			// OK button, the required-field note, the last-updated box and a margin before each.
			// With margin m this is ClientSize.Height - 23 - 17 - 20 - 4m - Top. The rows below
			// are placed from this height, so they must be set after it.
			textBoxDescription.Height = ClientSize.Height - margin - 
				buttonOK.Height - margin - 
				labelRequiredText.Height - margin - 
				textBoxLastUpdated.Height - margin - 
				textBoxDescription.Top;
			//
			// labelLastUpdated
			//
			labelLastUpdated.Left = labelName.Left;
			labelLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + margin + labelOffset;
			//
			// textBoxLastUpdated
			//
			textBoxLastUpdated.Left = labelLastUpdated.Left + labelLastUpdated.Width + margin;
			textBoxLastUpdated.Top = textBoxDescription.Top + textBoxDescription.Height + margin;
			textBoxLastUpdated.Width = ClientSize.Width - margin - textBoxLastUpdated.Left;
			//
			// labelRequiredText
			//
			labelRequiredText.Left = margin;
			// Tracing the sums gives a note bottom of Height - 2m - 23, which leaves exactly one
			// margin above the button row.
			labelRequiredText.Top = textBoxLastUpdated.Top + textBoxLastUpdated.Height + margin;
		}
		#endregion // AddEditItemView_Resize

		#region buttonPicture_Click
		/// <since>5.5.x.x</since>
		/// <summary>Override.  Event handler for Picture button click.</summary>
		/// <param name="sender">Sender of event</param>
		/// <param name="e">EventArgs of event</param>
		/// <returns>Does not return a value</returns>
		public override void buttonPicture_Click(object sender, EventArgs e)
		{
			CategoryItems categoryitems = new CategoryItems();
			string imagefilename = "";
			string embeddedimage = "";
			// Only an existing row has stored image values; when adding, the dialog opens empty.
			// Values come from the row, not the hidden labels, so reopening in edit mode starts
			// from the saved image rather than one picked earlier in this dialog.
			if (currentDataRow != null)
			{
				//
				// Edit
				//
				imagefilename = currentDataRow[categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString().Replace("&apos;", "'");
				embeddedimage = currentDataRow[categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
			}

			// The using block disposes the picture form on every exit path.
			using (pictureForm = new PictureForm(imagefilename, embeddedimage, mdiParent, currentModule)) 
			{ 
				// Cancelling or closing the picture dialog leaves the hidden labels as they were.
				if (pictureForm.ShowDialog(this) == DialogResult.OK)
				{
					// Re-encodes apostrophes so the label holds the same &apos; form that
					// SetFields copies from the row.
					labelImageFileName.Text = pictureForm.textBoxFileName.Text.Replace("'", "&apos;");
					labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;
				}
				categoryitems = null;
			}
		}
		#endregion // buttonPicture_Click

		#region SetFields
		/// <since>5.5.x.x</since>
		/// <summary>Override. Populates the designsurface with data if we are looking at an existing row.</summary>
		/// <returns>boolean, if this is true, then the edit went ok</returns>
		public override bool SetFields()
		{
			// Nothing changes this value, so SetFields always returns true; any failure shows up
			// only as an exception.
			bool setfields = true;
			if (addEditItemController != null)
			{
				// The parent list is filled before any selection, so the parent name chosen below
				// can be matched against its items.
				addEditItemController.LoadCategoryItemParentComboBox(comboBoxParent);
			}
			if (currentDataRow != null)
			{
				//
				// Edit
				//
				CategoryItems categoryitems = new CategoryItems();
				textBoxName.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
				// An empty parent id means no parent and leaves the list unselected. Otherwise
				// Convert.ToInt32 converts the id, throwing on non-numeric text, and the
				// controller maps it to the name to select.
				if (currentDataRow[categoryitems.FIELD_CATEGORYITEMPARENTID].ToString() != "")
				{
					if (addEditItemController != null)
					{
						comboBoxParent.SelectedItem = addEditItemController.GetCategoryItemName(Convert.ToInt32(currentDataRow[categoryitems.FIELD_CATEGORYITEMPARENTID].ToString()));
					}
				}
				textBoxDescription.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMDESCRIPTION].ToString();
				textBoxLastUpdated.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMLASTUPDATED].ToString();
				// The name is copied without decoding, so the label keeps the &apos; form.
				labelImageFileName.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
				labelEmbeddedImage.Text = currentDataRow[categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
				categoryitems = null;
			}
			return (setfields);
		}

		#endregion // SetFields

		#endregion // Methods
	}
	#endregion // CategoryItemAddEditItemView
}
