/*
 * A yes/no dialog whose message comes from the controller for the given module. Yes asks the shell
 * to open the address the controller returns for buying the agreement. However the form closes,
 * the state of the checkbox is handed to the controller to save.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.SAExpiredController;

namespace QuanoLix.easySuite.Views.SAExpiredView
{
	/// <summary>
	/// Tells the user that the service agreement has expired and offers its renewal on the
	/// website; the answer to "ask me again" is kept in the preferences.
	/// </summary>
	public class SAExpiredForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "SAExpiredForm.cs";
		private ErrorLogger errorLogger = new ErrorLogger();
		private SAExpiredFormController saExpiredFormController;
		private int currentModuleID;

		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.CheckBox checkBoxDontAskAgain;
		private System.Windows.Forms.Button buttonYes;
		private System.Windows.Forms.Button buttonNo;

		public SAExpiredForm(int currentmoduleid, Form mdiparent)
		{
			currentModuleID = currentmoduleid;
			// The controller is built before InitializeComponent, but the label is filled only
			// afterwards, because labelMessage exists only once InitializeComponent has run.
			saExpiredFormController = new SAExpiredFormController(currentmoduleid, mdiparent);
			InitializeComponent();
			labelMessage.Text = saExpiredFormController.GetMessage(currentModuleID);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.checkBoxDontAskAgain = new System.Windows.Forms.CheckBox();
			this.buttonYes = new System.Windows.Forms.Button();
			this.buttonNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(360, 48);
			// 
			// checkBoxDontAskAgain
			// 
			this.checkBoxDontAskAgain.Location = new System.Drawing.Point(12, 68);
			this.checkBoxDontAskAgain.Name = "checkBoxDontAskAgain";
			this.checkBoxDontAskAgain.Size = new System.Drawing.Size(200, 20);
			this.checkBoxDontAskAgain.Text = "Don't ask me again";
			// 
			// buttonYes
			// 
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Location = new System.Drawing.Point(216, 96);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(75, 23);
			this.buttonYes.Text = "Yes";
			this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
			// 
			// buttonNo
			// 
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Location = new System.Drawing.Point(297, 96);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(75, 23);
			this.buttonNo.Text = "No";
			// 
			// SAExpiredForm
			// 
			this.AcceptButton = this.buttonYes;
			this.CancelButton = this.buttonNo;
			this.ClientSize = new System.Drawing.Size(384, 131);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.checkBoxDontAskAgain);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.buttonNo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SAExpiredForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Service Agreement Expired";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SAExpiredForm_FormClosed);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// When shown modally, the button's DialogResult closes the form after this handler runs,
		/// so a failure to open the page is only logged and the dialog still closes.
		/// </summary>
		private void buttonYes_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start(saExpiredFormController.GetWebsite_PurchaseServiceAgreement());
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "buttonYes_Click()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// FormClosed fires for Yes, No and Escape alike, so the checkbox is saved on every close.
		/// </summary>
		private void SAExpiredForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			saExpiredFormController.SaveSettings(checkBoxDontAskAgain.Checked);
		}
	}
}
