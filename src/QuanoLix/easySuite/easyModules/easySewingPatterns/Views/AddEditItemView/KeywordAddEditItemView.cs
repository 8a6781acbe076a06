/*
 * Builds a small fixed-size dialog for entering one keyword and checks the entry before accepting
 * it. The constructor lays out the controls, applies the given mode and creates a
 * KeywordAddEditItemController from the same mode, module id, parent and module. ValidateForm
 * rejects a blank name and, only in add mode, a name that already exists, showing a message each
 * time.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
	/// <summary>
	/// Dialog that asks for the name of a new keyword of a module.
	/// </summary>
	public class KeywordAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME = "KeywordAddEditItemView.cs";

		// CONSTRUCTORS

		/// <summary>
		/// The constructor for this class.
		/// </summary>
		public KeywordAddEditItemView(string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
			: base()
		{
			InitializeComponent();
			SetMode(mode);
			mdiParent = mdiparent;
			itemName = "Keyword";
			currentModule = currentmodule;
			addEditItemController = new KeywordAddEditItemController(mode, currentmoduleid, mdiparent, currentmodule);
		}

		/// <summary>
		/// This method is used to initialize the form's view controls.
		/// </summary>
		public override void InitializeComponent()
		{
			this.labelNameRequired = new Label();
			this.labelName = new Label();
			this.textBoxName = new TextBox();
			this.labelRequiredText = new Label();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();

			this.labelNameRequired.Location = new Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = Color.Red;

			this.labelName.Location = new Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Keyword:";

			this.textBoxName.Location = new Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";

			this.labelRequiredText.Location = new Point(2, 60);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new Size(100, 17);
			this.labelRequiredText.TabIndex = 2;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = Color.Red;

			this.buttonOK.Location = new Point(176, 50);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new Point(256, 50);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

			this.AutoScaleBaseSize = new Size(5, 13);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(340, 90);
			this.Controls.Add(this.labelNameRequired);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelRequiredText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KeywordAddEditItemView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Keyword";
			this.Load += new System.EventHandler(this.AddEditItemView_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The keyword needs a name that the module's keywords do not already have.
		/// </summary>
		public override bool ValidateForm()
		{
			bool isValid = true;
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

			// A name of only spaces, such as "   ", trims to empty and is rejected like a blank
			// one.
			if (textBoxName.Text.Trim() == "")
			{
				commonFormFunctions.MsgBox(this, "Please enter a keyword.", "Add Keyword", MessageBoxButtons.OK);
				isValid = false;
			}
			else if (currentMode == Mode.Add && IsDuplicateName(textBoxName.Text.Trim()))
			{
				commonFormFunctions.MsgBox(this, "This keyword already exists.  Please enter another keyword.", "Add Keyword", MessageBoxButtons.OK);
				isValid = false;
			}

			// Either failure puts the cursor back in the name box so the user can correct the
			// entry.
			if (!isValid)
			{
				textBoxName.Focus();
			}

			commonFormFunctions = null;
			return isValid;
		}
	}
}
