/*
 * Runs a dialog for adding or editing a thread set row with a name, a display name and a
 * description; the first two are required. The constructor creates the controls, stores the row,
 * mode, current id, parent form and module, and builds a ThreadSetAddEditItemController from the
 * same values. SetFields fills the boxes from the row when there is one, and ValidateForm reports
 * at most one missing field. The resize handler keeps the buttons in the bottom-right corner while
 * the text boxes stretch to the right edge.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView
{
	/// <summary>
	/// Summary description for ThreadSetAddEditItemView: Form
	/// </summary>
	public class ThreadSetAddEditItemView : IAddEditItemView
	{
		private const string MODULENAME	= "ThreadSetAddEditItemView.cs";

		/// <summary>
		/// The current id goes to SetMode along with the mode, and also to the controller.
		/// </summary>
		public ThreadSetAddEditItemView(DataRow datarow, String mode, int currentid, Form mdiparent, easyModule currentmodule)
		{
			InitializeComponent();
			currentDataRow = datarow;
			SetMode( mode, currentid );
			mdiParent = mdiparent;
			itemName = "Thread Set";
			currentModule = currentmodule;
			addEditItemController = new ThreadSetAddEditItemController(datarow, mode, currentid, mdiparent, currentModule);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public override void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ThreadSetAddEditItemView));
			labelNameRequired = new System.Windows.Forms.Label();
			labelName = new System.Windows.Forms.Label();
			textBoxName = new System.Windows.Forms.TextBox();
			labelDisplayNameRequired = new System.Windows.Forms.Label();
			labelDisplayName = new System.Windows.Forms.Label();
			textBoxDisplayName = new System.Windows.Forms.TextBox();
			labelDescription = new System.Windows.Forms.Label();
			textBoxDescription = new System.Windows.Forms.TextBox();
			labelRequiredText = new System.Windows.Forms.Label();
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// labelNameRequired
			// 
			this.labelNameRequired.Location = new System.Drawing.Point(2, 10);
			this.labelNameRequired.Name = "labelNameRequired";
			this.labelNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelNameRequired.TabIndex = 0;
			this.labelNameRequired.Text = "*";
			this.labelNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelNameRequired.Visible = true;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 17);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.Visible = true;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(88, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			this.textBoxName.Visible = true;
			this.labelDisplayNameRequired.Location = new System.Drawing.Point(2, 38);
			this.labelDisplayNameRequired.Name = "labelDisplayNameRequired";
			this.labelDisplayNameRequired.Size = new System.Drawing.Size(6, 17);
			this.labelDisplayNameRequired.TabIndex = 0;
			this.labelDisplayNameRequired.Text = "*";
			this.labelDisplayNameRequired.ForeColor = System.Drawing.Color.Red;
			this.labelDisplayNameRequired.Visible = true;
			// 
			// labelDisplayName
			// 
			this.labelDisplayName.Location = new System.Drawing.Point(8, 38);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(80, 17);
			this.labelDisplayName.TabIndex = 2;
			this.labelDisplayName.Text = "Display Name:";
			this.labelDisplayName.Visible = true;
			// 
			// textBoxDisplayName
			// 
			this.textBoxDisplayName.Location = new System.Drawing.Point(88, 36);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(240, 20);
			this.textBoxDisplayName.TabIndex = 3;
			this.textBoxDisplayName.Text = "";
			this.textBoxDisplayName.Visible = true;
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(8, 64);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(80, 17);
			this.labelDescription.TabIndex = 6;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = true;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(88, 62);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDescription.Size = new System.Drawing.Size(240, 40);
			this.textBoxDescription.TabIndex = 7;
			this.textBoxDescription.Text = "";
			this.textBoxDescription.Visible = true;
			// 
			// labelRequiredText
			// 
			this.labelRequiredText.Location = new System.Drawing.Point(2, 120);
			this.labelRequiredText.Name = "labelRequiredText";
			this.labelRequiredText.Size = new System.Drawing.Size(100, 17);
			this.labelRequiredText.TabIndex = 6;
			this.labelRequiredText.Text = "* Required Field";
			this.labelRequiredText.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredText.Visible = true;
			// 
			// buttonOK
			// 
			buttonOK.Location = new System.Drawing.Point(176, 110);
			buttonOK.Name = "buttonOK";
			buttonOK.TabIndex = 8;
			buttonOK.Text = "&OK";
			buttonOK.Click +=new System.EventHandler(buttonOK_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(256, 110);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.TabIndex = 9;
			buttonCancel.Text = "&Cancel";
			buttonCancel.Click +=new System.EventHandler(buttonCancel_Click);
			// 
			// ThreadSetAddEditItemView
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(344, 141);
			Controls.Add(labelNameRequired);
			Controls.Add(labelName);
			Controls.Add(textBoxName);
			Controls.Add(labelDisplayNameRequired);
			Controls.Add(labelDisplayName);
			Controls.Add(textBoxDisplayName);
			Controls.Add(labelDescription);
			Controls.Add(textBoxDescription);
			Controls.Add(labelRequiredText);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "ThreadSetAddEditItemView";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Add/Edit ThreadSet";
			this.Load +=new System.EventHandler(AddEditItemView_Load);
			this.Activated +=new System.EventHandler(AddEditItemView_Activated);
			Resize += new System.EventHandler(AddEditItemView_Resize);
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The bottom edge is settled first, so the required-field note's position is known before
		/// the description box is sized to end one margin above it. For example, a client height of
		/// 141 with a margin of 8 and 23-pixel buttons puts Cancel's top at 110.
		/// </summary>
		public override void AddEditItemView_Resize(object sender, System.EventArgs e)
		{
			// buttons
			buttonCancel.Left = this.ClientSize.Width - margin - buttonCancel.Width;
			buttonCancel.Top = this.ClientSize.Height - margin - buttonCancel.Height;
			buttonOK.Left = buttonCancel.Left - margin - buttonOK.Width;
			buttonOK.Top = buttonCancel.Top;

			labelRequiredText.Left = margin;
			labelRequiredText.Top = buttonOK.Top - margin - labelRequiredText.Height;

			labelNameRequired.Left = margin;
			labelNameRequired.Top = margin;
			labelName.Left = labelNameRequired.Left + margin;
			labelName.Top = margin + labelOffset;
			textBoxName.Left = labelName.Left + labelName.Width + margin;
			textBoxName.Top = margin;
			textBoxName.Width = ClientSize.Width - margin - textBoxName.Left;

			labelDisplayName.Left = labelName.Left;
			labelDisplayName.Top = labelName.Top  + labelName.Height + margin + labelOffset;
			textBoxDisplayName.Left = labelDisplayName.Left + labelDisplayName.Width + margin;
			textBoxDisplayName.Top = textBoxName.Top + textBoxName.Height + margin;
			textBoxDisplayName.Width = ClientSize.Width - margin - textBoxDisplayName.Left;

			labelDescription.Left = labelName.Left;
			labelDescription.Top = labelDisplayName.Top  + labelDisplayName.Height + margin + labelOffset;
			textBoxDescription.Left = labelDescription.Left + labelDescription.Width + margin;
			textBoxDescription.Top = textBoxDisplayName.Top + textBoxDisplayName.Height + margin;
			textBoxDescription.Width = ClientSize.Width - margin - textBoxDescription.Left;
			// The description box is the only field whose height follows the form's height.
			textBoxDescription.Height = labelRequiredText.Top - margin - textBoxDescription.Top;
		}
		
		/// <summary>
		/// Returns true whether or not a row is present; with no row, the boxes keep the empty text
		/// set in InitializeComponent.
		/// </summary>
		public override bool SetFields()
		{
			bool				result;
			
			result = true;
			if(currentDataRow != null)
			{
				// show data on screen
				ThreadSets threadSets = new ThreadSets();
				textBoxName.Text = currentDataRow[threadSets.FIELD_THREADSETNAME].ToString();
				textBoxDisplayName.Text = currentDataRow[threadSets.FIELD_THREADSETDISPLAYNAME].ToString();
				textBoxDescription.Text = currentDataRow[threadSets.FIELD_THREADSETDESCRIPTION].ToString();
				threadSets = null;
			}
			return result;
		}

		public override bool ValidateForm()
		{
			bool shouldCheckForDuplicateName = false;
			bool result = ValidateForm(shouldCheckForDuplicateName);
			return result;
		}
		public override bool ValidateForm(bool shoudlCheckForDuplicateName)
		{
			bool result = true;
			string message = "";
			if(textBoxName.Text == "")
			{
				result = false;
				message = "You must enter a Name.";
				textBoxName.Focus();
			}
			// The display name is checked only when the name passed, so the message and focus
			// always point at the first empty required field.
			if(message == "")
			{
				if(textBoxDisplayName.Text == "")
				{
					result = false;
					message = "You must enter a Display Name.";
					textBoxDisplayName.Focus();
				}
			}
			if(message != "")
			{
				// The message box gets an empty reason, unlike the design chart dialog, which
				// supplies one.
				commonFormFunctions.MsgBox(this, message, "", MessageBoxButtons.OK);
			}
			return result;
		}
	}
}
