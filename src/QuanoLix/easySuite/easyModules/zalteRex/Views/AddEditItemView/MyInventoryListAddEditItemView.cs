/*
 * Shows a dialog for an inventory list's name, notes and picture. The constructor stores the data
 * row, MDI parent, module and mode, and builds a controller from the same arguments. In Edit mode,
 * Load copies four columns of the row into the name box, the notes box and two hidden labels. The
 * labels hold the picture's file name and embedded image text: the Picture button passes them to a
 * PictureForm and takes the new values back only when it closes with OK. ValidateForm requires a
 * non-blank name, and in Add mode a name that is not already taken.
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
	/// The dialog a inventory list is added or edited in: its name, notes and picture. The
	/// caller reads the values back when it closes with OK.
	/// </summary>
	public class MyInventoryListAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "MyInventoryListAddEditItemView.cs";

		/// <summary>
		/// This is the notes caption; the other controls used here are fields inherited from the
		/// base class.
		/// </summary>
		public System.Windows.Forms.Label labelNotes;

		public MyInventoryListAddEditItemView(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			currentDataRow = datarow;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			currentMode = (mode.ToLower() == "add") ? Mode.Add : Mode.Edit;
			addEditItemController = new MyInventoryListAddEditItemController(datarow, mode, mdiparent, currentmodule);
		}

		public override void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyInventoryListAddEditItemView));
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelNotes = new System.Windows.Forms.Label();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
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
			this.labelName.Text = "List name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(96, 8);
			this.textBoxName.MaxLength = 255;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(280, 20);
			this.textBoxName.TabIndex = 0;
			// 
			// labelNotes
			// 
			this.labelNotes.Location = new System.Drawing.Point(8, 38);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Size = new System.Drawing.Size(80, 17);
			this.labelNotes.Text = "Notes:";
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.Location = new System.Drawing.Point(96, 36);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxNotes.Size = new System.Drawing.Size(280, 80);
			this.textBoxNotes.TabIndex = 1;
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
			this.labelRequiredText.Location = new System.Drawing.Point(8, 128);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.Text = "* Required Field";
			// 
			// buttonPicture
			// 
			this.buttonPicture.Location = new System.Drawing.Point(140, 124);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.Size = new System.Drawing.Size(75, 23);
			this.buttonPicture.TabIndex = 2;
			this.buttonPicture.Text = "&Picture...";
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(220, 124);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(301, 124);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// MyInventoryListAddEditItemView
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 156);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.textBoxNotes);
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
			this.Name = "MyInventoryListAddEditItemView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Inventory List";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// In Edit mode, shows the list's values.
		/// </summary>
		public override void AddEditItemView_Load(object sender, EventArgs e)
		{
			// In Add mode, or with no row, the boxes keep their empty designer values.
			if (currentMode == Mode.Edit && currentDataRow != null)
			{
				// The instance serves only to supply the column names through its FIELD_ members.
				MyInventoryLists lists = new MyInventoryLists();
				textBoxName.Text = currentDataRow[lists.FIELD_MYINVENTORYLISTNAME].ToString();
				textBoxNotes.Text = currentDataRow[lists.FIELD_MYINVENTORYLISTNOTES].ToString();
				// The hidden labels keep the picture values on the form until the picture dialog
				// changes them.
				labelImageFileName.Text = currentDataRow[lists.FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString();
				labelEmbeddedImage.Text = currentDataRow[lists.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString();
				lists = null;
			}
			this.Text = (currentMode == Mode.Add ? "Add" : "Edit") + " Inventory List";
			textBoxName.Focus();
		}

		public override void buttonPicture_Click(object sender, EventArgs e)
		{
			// The picture dialog opens with the values held now; the using block disposes it once
			// it closes.
			using (pictureForm = new QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView.PictureForm(labelImageFileName.Text, labelEmbeddedImage.Text, mdiParent, currentModule))
			{
				// Cancel leaves both hidden labels unchanged.
				if (pictureForm.ShowDialog(this) == DialogResult.OK)
				{
					labelImageFileName.Text = pictureForm.textBoxFileName.Text;
					labelEmbeddedImage.Text = pictureForm.labelEmbeddedImage.Text;
				}
			}
			// Otherwise the field would still refer to the disposed form.
			pictureForm = null;
		}

		/// <summary>
		/// The name is required, and a new list's name must not be taken.
		/// </summary>
		public override bool ValidateForm()
		{
			bool valid = true;
			string name = textBoxName.Text.Trim();
			// The text is trimmed, so a name of spaces alone is rejected.
			if (name == "")
			{
				MessageBox.Show(this, "Please enter a name for the list.", "Missing Required Field", MessageBoxButtons.OK);
				valid = false;
			}
			else if (currentMode == Mode.Add && IsDuplicateName(name))
			{
				MessageBox.Show(this, "A list named " + name + " already exists.", "Duplicate Name", MessageBoxButtons.OK);
				valid = false;
			}
			return valid;
		}
	}
}
