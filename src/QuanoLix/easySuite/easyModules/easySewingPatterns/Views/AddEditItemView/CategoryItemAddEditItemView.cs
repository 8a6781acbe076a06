/*
 * Collects a category item's parent, name, description and picture in a dialog, and leaves filling
 * the parent list to CategoryItemAddEditItemController, which is built from the mode and category
 * id. On load the parent list is filled first. When the item has a parent id, that parent is
 * selected by its formatted name, and then the base load and SetText run. The picture button
 * passes the hidden label values to PictureForm and, on OK, copies the new ones back and redraws
 * the preview. ValidateForm requires a non-blank name and, in add mode only, one the category does
 * not already have.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
	/// <summary>
	/// Dialog that asks for a new category item of a category: its parent item, name,
	/// description and picture. The picture is chosen in the picture form; its file name and
	/// embedded image are kept in labelImageFileName and labelEmbeddedImage.
	/// </summary>
	public class CategoryItemAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "CategoryItemAddEditItemView.cs";

		// CONSTRUCTORS

		/// <summary>
		/// The constructor for this class.
		/// </summary>
		public CategoryItemAddEditItemView(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
			: base()
		{
			InitializeComponent();
			SetMode(mode);
			mdiParent = mdiparent;
			itemName = "Category";
			currentModule = currentmodule;
			// The controller gets the raw mode string and the category id; if it is null,
			// LoadParentComboBox leaves the list unfilled.
			addEditItemController = new CategoryItemAddEditItemController(mode, currentcategoryid, mdiparent, currentmodule);
		}

		/// <summary>
		/// This method is used to initialize the form's view controls.
		/// </summary>
		public override void InitializeComponent()
		{
			this.labelParent = new Label();
			this.comboBoxParent = new ComboBox();
			this.labelNameRequired = new Label();
			this.labelName = new Label();
			this.textBoxName = new TextBox();
			this.labelDescription = new Label();
			this.textBoxDescription = new TextBox();
			this.labelImageFileName = new Label();
			this.labelEmbeddedImage = new Label();
			this.pictureBox = new PictureBox();
			this.labelRequiredText = new Label();
			this.buttonPicture = new Button();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();

			this.labelParent.Location = new Point(8, 10);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new Size(80, 17);
			this.labelParent.TabIndex = 0;
			this.labelParent.Text = "Parent:";

			this.comboBoxParent.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxParent.Location = new Point(88, 8);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new Size(240, 21);
			this.comboBoxParent.TabIndex = 1;

			this.labelNameRequired.Location = new Point(2, 38);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new Size(6, 17);
			this.labelNameRequired.TabIndex = 2;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = Color.Red;

			this.labelName.Location = new Point(8, 38);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(80, 17);
			this.labelName.TabIndex = 2;
			this.labelName.Text = "Name:";

			this.textBoxName.Location = new Point(88, 36);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(240, 20);
			this.textBoxName.TabIndex = 3;
			this.textBoxName.Text = "";

			this.labelDescription.Location = new Point(8, 66);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new Size(80, 17);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = "Description:";

			this.textBoxDescription.Location = new Point(88, 64);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = ScrollBars.Vertical;
			this.textBoxDescription.Size = new Size(240, 60);
			this.textBoxDescription.TabIndex = 5;
			this.textBoxDescription.Text = "";

			this.pictureBox.BorderStyle = BorderStyle.Fixed3D;
			this.pictureBox.Location = new Point(340, 8);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(116, 116);
			this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox.TabStop = false;

			// The picture's file name and embedded image are kept in hidden labels.
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Text = "";
			this.labelImageFileName.Visible = false;

			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Text = "";
			this.labelEmbeddedImage.Visible = false;

			this.labelRequiredText.Location = new Point(2, 146);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;

			this.buttonPicture.Location = new Point(216, 136);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.TabIndex = 7;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);

			this.buttonOK.Location = new Point(296, 136);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new Point(376, 136);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

			this.AutoScaleBaseSize = new Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(464, 170);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.labelImageFileName);
			this.Controls.Add(this.labelEmbeddedImage);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonPicture);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CategoryItemAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Category";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fills the parent list with the category's items before the base load sets the fields.
		/// </summary>
		public override void AddEditItemView_Load(object sender, System.EventArgs e)
		{
			LoadParentComboBox();
			base.AddEditItemView_Load(sender, e);
			SetText();
		}

		public override void LoadParentComboBox()
		{
			if (addEditItemController != null)
			{
				addEditItemController.LoadCategoryItemParentComboBox(comboBoxParent);
			}
			// Defaults to the first entry, so a non-empty list always starts with a selection; an
			// empty list is left with none.
			if (comboBoxParent.Items.Count > 0)
			{
				comboBoxParent.SelectedIndex = 0;
			}
			// An item that has a parent shows it.
			if (currentParentID != 0)
			{
				CategoryItems categoryItems = new CategoryItems();
				DataRow parentRow = categoryItems.Find(currentParentID);
				if (parentRow != null)
				{
					// Matching is by the formatted display string, so only list entries formatted
					// the same way can be found.
					comboBoxParent.SelectedItem = new CommonFormatFunctions().FormatStringForDisplay(parentRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
				}
			}
		}

		/// <summary>
		/// Lets the user pick the item's picture; the picture form hands back its file name and
		/// embedded image.
		/// </summary>
		public override void buttonPicture_Click(object sender, System.EventArgs e)
		{
			// The form opens with the current file name and embedded image, and it is disposed
			// when the using block ends, so its results must be read inside it.
			using (PictureForm pictureForm = new PictureForm(labelImageFileName.Text, labelEmbeddedImage.Text, mdiParent, currentModule))
			{
				if (pictureForm.ShowDialog(this) == DialogResult.OK)
				{
					labelImageFileName.Text = pictureForm.textBoxFileName.Text;
					labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;
					UpdatePicture(labelEmbeddedImage.Text, labelImageFileName.Text);
				}
			}
		}

		public override void UpdatePicture(string embeddedImage, string imageFileName)
		{
			// Cleared first so that an empty embedded image blanks the preview instead of keeping
			// the previous picture.
			pictureBox.Image = null;
			if (!String.IsNullOrEmpty(embeddedImage))
			{
				pictureBox.Image = GetDecodedImage(embeddedImage);
			}
		}

		/// <summary>
		/// The item needs a name that the category does not already have.
		/// </summary>
		public override bool ValidateForm()
		{
			bool isValid = true;
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			// The name is trimmed, so a name of only spaces counts as empty.
			if (textBoxName.Text.Trim() == "")
			{
				commonFormFunctions.MsgBox(this, "Please enter a name.", "Add Category", MessageBoxButtons.OK);
				isValid = false;
			}
			else if (currentMode == Mode.Add && IsDuplicateName(textBoxName.Text.Trim()))
			{
				// Only add mode checks for duplicates, using the trimmed name; edit mode accepts
				// any non-blank name.
				commonFormFunctions.MsgBox(this, "This name already exists.  Please enter another name.", "Add Category", MessageBoxButtons.OK);
				isValid = false;
			}

			if (!isValid)
			{
				// Focus returns to the name box, since it is the only field checked.
				textBoxName.Focus();
			}

			commonFormFunctions = null;
			return isValid;
		}
	}
}
