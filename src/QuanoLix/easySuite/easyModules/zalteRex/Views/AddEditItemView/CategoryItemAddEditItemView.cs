/*
 * Presents a fixed-size dialog for a category item's name, parent, description and picture, and
 * keeps the picture's file name and embedded image text in two hidden labels. The constructor
 * builds the controls itself, records the mode, category ID and MDI parent, and replaces the base
 * controller with a CategoryItemAddEditItemController. On load the controller fills the parent
 * list and, in Edit mode, the fields are copied from the data row. The base OK handler calls
 * ValidateForm and closes with OK only when it passes, and the caller then reads the controls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView
{
	/// <summary>
	/// The dialog a category item is added or edited in: its name, its parent item, its
	/// description and its picture. The caller reads the values back when it closes with OK.
	/// </summary>
	public class CategoryItemAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "CategoryItemAddEditItemView.cs";

		/// <summary>
		/// Hides the base class's labelParent field, so the label built here is reached only
		/// through a CategoryItemAddEditItemView reference.
		/// </summary>
		public System.Windows.Forms.Label labelParent;

		public CategoryItemAddEditItemView(string mode, int categoryid, Form mdiparent, easyModule currentmodule)
			: this(null, mode, categoryid, mdiparent, currentmodule)
		{
		}

		public CategoryItemAddEditItemView(DataRow datarow, string mode, int categoryid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			parentID = categoryid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			// Any mode text other than "add", in any letter case, gives Edit, and a null mode
			// throws here.
			currentMode = (mode.ToLower() == "add") ? Mode.Add : Mode.Edit;
			addEditItemController = new CategoryItemAddEditItemController(datarow, mode, categoryid, mdiparent, currentmodule);
		}

		/// <summary>
		/// Called from the constructor, because the base constructors build no controls. Only the
		/// Load event is wired here, so the base Activated and Resize handlers are not attached.
		/// </summary>
		public override void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryItemAddEditItemView));
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelParent = new System.Windows.Forms.Label();
			this.comboBoxParent = new System.Windows.Forms.ComboBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelImageFileName = new System.Windows.Forms.Label();
			this.labelEmbeddedImage = new System.Windows.Forms.Label();
			this.labelRequiredText = new System.Windows.Forms.Label();
			this.buttonPicture = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelNameRequired
			// 
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.Text = "*";
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(96, 8);
			this.textBoxName.MaxLength = 255;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(280, 20);
			this.textBoxName.TabIndex = 0;
			// 
			// labelParent
			// 
			this.labelParent.Location = new System.Drawing.Point(8, 38);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(80, 17);
			this.labelParent.Text = "Parent:";
			// 
			// comboBoxParent
			// 
			this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParent.Location = new System.Drawing.Point(96, 36);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(280, 21);
			this.comboBoxParent.TabIndex = 1;
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(8, 66);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.Text = "Description:";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(96, 64);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxDescription.Size = new System.Drawing.Size(280, 80);
			this.textBoxDescription.TabIndex = 2;
			// 
			// labelImageFileName, labelEmbeddedImage: the picture, kept hidden
			// 
			this.labelImageFileName.Name = "labelImageFileName";
			this.labelImageFileName.Visible = false;
			this.labelEmbeddedImage.Name = "labelEmbeddedImage";
			this.labelEmbeddedImage.Visible = false;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Location = new System.Drawing.Point(8, 156);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.Text = "* Required Field";
			// 
			// buttonPicture
			// 
			this.buttonPicture.Location = new System.Drawing.Point(140, 152);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.Size = new System.Drawing.Size(75, 23);
			this.buttonPicture.TabIndex = 3;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(220, 152);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(301, 152);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// CategoryItemAddEditItemView
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 184);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelParent);
			this.Controls.Add(this.comboBoxParent);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelImageFileName);
			this.Controls.Add(this.labelEmbeddedImage);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonPicture);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CategoryItemAddEditItemView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Category Item";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Fills the parent list and, in Edit mode, the current item's values.
		/// </summary>
		public override void AddEditItemView_Load(object sender, EventArgs e)
		{
			try
			{
				if (addEditItemController != null)
				{
					addEditItemController.LoadCategoryItemParentComboBox(comboBoxParent);
				}
				if (currentMode == Mode.Edit && currentDataRow != null)
				{
					CategoryItems categoryItems = new CategoryItems();
					textBoxName.Text = currentDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
					textBoxDescription.Text = currentDataRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION].ToString();
					labelImageFileName.Text = currentDataRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
					labelEmbeddedImage.Text = currentDataRow[categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
					int parentItemID;
					// A parent ID of 0, or a value that does not parse, such as an empty cell,
					// leaves no parent chosen. The parent is matched in the list by its name text,
					// not by its ID.
					if (int.TryParse(currentDataRow[categoryItems.FIELD_CATEGORYITEMPARENTID].ToString(), out parentItemID) && parentItemID != 0)
					{
						DataRow parentRow = categoryItems.Find(parentItemID);
						if (parentRow != null)
						{
							comboBoxParent.SelectedItem = parentRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
						}
					}
					categoryItems = null;
				}
				// Unlike the base title, this one has a single space, for example "Edit Category
				// Item".
				this.Text = (currentMode == Mode.Add ? "Add" : "Edit") + " Category Item";
				textBoxName.Focus();
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "AddEditItemView_Load()", ex.Message, ex.StackTrace, ex);
			}
		}

		public override void buttonPicture_Click(object sender, EventArgs e)
		{
			// The picture dialog starts from the current hidden values. They are replaced only
			// when it closes with OK, so Cancel keeps the old picture.
			using (pictureForm = new QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView.PictureForm(labelImageFileName.Text, labelEmbeddedImage.Text, mdiParent, currentModule))
			{
				if (pictureForm.ShowDialog(this) == DialogResult.OK)
				{
					labelImageFileName.Text = pictureForm.textBoxFileName.Text;
					labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;
				}
			}
			pictureForm = null;
		}

		/// <summary>
		/// The name is required, and a new name must not be taken in the category.
		/// </summary>
		public override bool ValidateForm()
		{
			bool valid = true;
			string name = textBoxName.Text.Trim();
			if (name == "")
			{
				MessageBox.Show(this, "Please enter a name.", "Missing Required Field", MessageBoxButtons.OK);
				valid = false;
			}
			else if (currentMode == Mode.Add && IsDuplicateName(parentID, name))
			{
				// Reached only in Add mode, checking the trimmed name under the category ID given
				// to the constructor. In Edit mode a renamed item is not checked for duplicates.
				MessageBox.Show(this, "A category item named " + name + " already exists.", "Duplicate Name", MessageBoxButtons.OK);
				valid = false;
			}
			return valid;
		}
	}
}
