/*
 * A crash dialog built around UnhandledExceptionManager, which supplies the program name in the
 * parameterless constructor and sends the report. The caption and the message are built from that
 * name. The link opens a details dialog, Send reports and closes with OK, and Don't Send closes
 * with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.UnhandledExceptionController;

namespace QuanoLix.easySuite.Views.UnhandledExceptionView
{
	/// <summary>
	/// The dialog shown when a program ends on an error it did not handle: it offers to send an
	/// error report to support, and shows what the report holds.
	/// </summary>
	public class UnhandledException : System.Windows.Forms.Form
	{
		private const string MODULENAME = "UnhandledException.cs";
		private ErrorLogger errorLogger = new ErrorLogger();
		private UnhandledExceptionManager unhandledExceptionManager;

		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.LinkLabel linkLabelDetails;
		private System.Windows.Forms.Button buttonSend;
		private System.Windows.Forms.Button buttonDontSend;

		public UnhandledException()
		{
			unhandledExceptionManager = new UnhandledExceptionManager();
			InitializeComponent();
			SetLabels(unhandledExceptionManager.GetProgramName());
		}

		public UnhandledException(string programName, string programFileName)
		{
			unhandledExceptionManager = new UnhandledExceptionManager(programName, programFileName);
			InitializeComponent();
			SetLabels(programName);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.linkLabelDetails = new System.Windows.Forms.LinkLabel();
			this.buttonSend = new System.Windows.Forms.Button();
			this.buttonDontSend = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(400, 64);
			// 
			// linkLabelDetails
			// 
			this.linkLabelDetails.Location = new System.Drawing.Point(12, 84);
			this.linkLabelDetails.Name = "linkLabelDetails";
			this.linkLabelDetails.Size = new System.Drawing.Size(400, 16);
			this.linkLabelDetails.Text = "What data does this error report contain?";
			this.linkLabelDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDetails_LinkClicked);
			// 
			// buttonSend
			// 
			this.buttonSend.Location = new System.Drawing.Point(200, 112);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(120, 23);
			this.buttonSend.Text = "Send Error Report";
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// buttonDontSend
			// 
			this.buttonDontSend.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonDontSend.Location = new System.Drawing.Point(328, 112);
			this.buttonDontSend.Name = "buttonDontSend";
			this.buttonDontSend.Size = new System.Drawing.Size(84, 23);
			this.buttonDontSend.Text = "Don't Send";
			// 
			// UnhandledException
			// 
			this.CancelButton = this.buttonDontSend;
			this.ClientSize = new System.Drawing.Size(424, 147);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.linkLabelDetails);
			this.Controls.Add(this.buttonSend);
			this.Controls.Add(this.buttonDontSend);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UnhandledException";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

		private void SetLabels(string programName)
		{
			this.Text = programName;
			// For example, a program name of Organizer gives the caption Organizer and a message
			// that begins "Organizer has encountered a problem".
			labelMessage.Text = programName + " has encountered a problem and needs to close.  We are sorry for the inconvenience."
				+ Environment.NewLine + Environment.NewLine + "Please tell us about this problem by sending an error report.";
		}

		private void linkLabelDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The 0 and this dialog's location are passed straight to ViewReportDetails, and the
			// using block disposes that dialog once ShowDialog returns.
			using (ViewReportDetails viewReportDetails = new ViewReportDetails(0, this.Location))
			{
				viewReportDetails.ShowDialog(this);
			}
		}

		private void buttonSend_Click(object sender, EventArgs e)
		{
			try
			{
				unhandledExceptionManager.SendErrorReport();
				// Setting DialogResult closes a modal dialog, and this line is reached only after
				// the report was sent. On failure the dialog stays open, so the user can try again
				// or choose Don't Send.
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "buttonSend_Click()", ex.Message, ex.StackTrace, ex);
				unhandledExceptionManager.DisplayMessage("The error report could not be sent." + Environment.NewLine + Environment.NewLine + ex.Message,
					this.Text, MessageBoxButtons.OK);
			}
		}
	}
}
