/*
 * A fixed progress dialog with no control box: its Cancel button only raises a flag, and the form
 * is closed from outside through KillMe.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Views.ProgressView
{
	/// <summary>
	/// The progress dialog that ThreadedProgressViewForm drives: a description, a bar and a Cancel
	/// button that sets isCancelling for the running task to read.
	/// </summary>
	public class ProgressForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ProgressBar progressBar;
		public System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Set by Cancel and never cleared here; the running task has to poll it, because clicking
		/// Cancel does not close the dialog.
		/// </summary>
		public bool isCancelling = false;

		public ProgressForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelDescription = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(12, 12);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(360, 32);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 50);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(360, 20);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(297, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// ProgressForm
			// 
			this.ClientSize = new System.Drawing.Size(384, 112);
			this.ControlBox = false;
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			isCancelling = true;
		}

		/// <summary>
		/// Closes the dialog on its own thread (called through Invoke).
		/// </summary>
		public void KillMe(object o, EventArgs e)
		{
			this.Close();
		}
	}
}
