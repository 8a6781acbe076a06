/*
 * A read-only viewer that joins the text of every file in the error logger's logs folder into one
 * scrolling text box. It opens just offset from the calling window, and its text is loaded once in
 * the constructor.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.UnhandledExceptionController;

namespace QuanoLix.easySuite.Views.UnhandledExceptionView
{
	/// <summary>
	/// Shows what an error report sends: the text of the suite's error log.
	/// </summary>
	public class ViewReportContents : System.Windows.Forms.Form
	{
		private const string MODULENAME = "ViewReportContents.cs";
		private ErrorLogger errorLogger = new ErrorLogger();
		private ViewReportContentsManager viewReportContentsManager = new ViewReportContentsManager();

		private System.Windows.Forms.TextBox textBoxContents;
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// The location is the caller's window position; this window is offset from it.
		/// </summary>
		public ViewReportContents(Point location)
		{
			InitializeComponent();
			// The Manual start position set in InitializeComponent is what makes this Location
			// hold. For example, a caller at (100, 50) gives (125, 75).
			Location = new Point(location.X + 25, location.Y + 25);
			LoadContents();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.textBoxContents = new System.Windows.Forms.TextBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxContents
			// 
			this.textBoxContents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxContents.Location = new System.Drawing.Point(8, 8);
			this.textBoxContents.Multiline = true;
			this.textBoxContents.Name = "textBoxContents";
			this.textBoxContents.ReadOnly = true;
			this.textBoxContents.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxContents.Size = new System.Drawing.Size(476, 320);
			this.textBoxContents.WordWrap = false;
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(409, 336);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.Text = "Close";
			// 
			// ViewReportContents
			// 
			this.AcceptButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(492, 367);
			this.Controls.Add(this.textBoxContents);
			this.Controls.Add(this.buttonClose);
			this.Name = "ViewReportContents";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Error Report Contents";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void LoadContents()
		{
			try
			{
				// The report sends the files of the logs folder, where the error logger writes.
				string directory_Logs = errorLogger.Directory_UserData + errorLogger.Directory_Logs;
				// A missing folder leaves the box empty and logs nothing.
				if (Directory.Exists(directory_Logs))
				{
					string text = "";
					foreach (string filePath in Directory.GetFiles(directory_Logs))
					{
						// Files are appended in the order Directory.GetFiles returns them, with no
						// separator added here.
						text += viewReportContentsManager.GetFileText(filePath, false);
					}
					textBoxContents.Text = viewReportContentsManager.ConvertCRLFToNewLine(text);
				}
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "LoadContents()", ex.Message, ex.StackTrace, ex);
			}
		}
	}
}
