/*
 * Shows a dialog where a keyword's name is entered. The constructor builds the controls, stores
 * the parent module id, MDI parent and module in inherited fields, chooses Add or Edit mode and
 * creates a keyword controller from the same arguments. On load the title follows the mode.
 * ValidateForm rejects a blank name and, in Add mode only, a name that IsDuplicateName reports as
 * taken.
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
	/// The dialog a keyword is named in; the caller reads the name back when it closes with OK.
	/// </summary>
	public class KeywordAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "KeywordAddEditItemView.cs";

		public KeywordAddEditItemView(string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();

			parentID = currentmoduleid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			// The comparison ignores case, so "ADD" gives Add mode, while any other string, such
			// as "edit" or "", gives Edit; mode must not be null, because ToLower is called on it.
			currentMode = (mode.ToLower() == "add") ? Mode.Add : Mode.Edit;
			addEditItemController = new KeywordAddEditItemController(mode, currentmoduleid, mdiparent, currentmodule);
		}

		public override void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeywordAddEditItemView));
			this.labelNameRequired = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelRequiredText = new System.Windows.Forms.Label();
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
			this.labelName.Size = new System.Drawing.Size(60, 17);
			this.labelName.Text = "Keyword:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(72, 8);
			this.textBoxName.MaxLength = 255;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 0;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Location = new System.Drawing.Point(8, 44);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.Text = "* Required Field";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(156, 40);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(237, 40);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// KeywordAddEditItemView
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(320, 72);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KeywordAddEditItemView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Keyword";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public override void AddEditItemView_Load(object sender, EventArgs e)
		{
			this.Text = (currentMode == Mode.Add ? "Add" : "Edit") + " Keyword";
			textBoxName.Focus();
		}

		/// <summary>
		/// The name is required, and a new keyword must not exist yet.
		/// </summary>
		public override bool ValidateForm()
		{
			bool valid = true;
			string name = textBoxName.Text.Trim();
			// The name is trimmed first, so input such as "   " counts as missing.
			if (name == "")
			{
				MessageBox.Show(this, "Please enter a keyword.", "Missing Required Field", MessageBoxButtons.OK);
				valid = false;
			}
			else if (currentMode == Mode.Add && IsDuplicateName(name))
			{
				MessageBox.Show(this, "The keyword " + name + " already exists.", "Duplicate Name", MessageBoxButtons.OK);
				valid = false;
			}
			return valid;
		}
	}
}
