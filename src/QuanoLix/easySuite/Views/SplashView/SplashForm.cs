/*
 * A borderless start-up splash whose labels are public, so the caller can write each step into
 * labelProcess. SetLabels replaces the designer's default title and fills the version from the
 * modules table row that matches the module ID given at construction.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Views.SplashView
{
	/// <summary>
	/// The start-up splash: the module's name, version and build from the modules table, and the
	/// step in progress in labelProcess.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label labelTitle;
		public System.Windows.Forms.Label labelVersion;
		public System.Windows.Forms.Label labelProcess;

		private int currentModuleID;
		private DataTable modulesDataTable;
		private DataTable licensesDataTable;

		public SplashForm(int currentmoduleid, DataTable modulesdatatable, DataTable licensesdatatable)
		{
			currentModuleID = currentmoduleid;
			modulesDataTable = modulesdatatable;
			licensesDataTable = licensesdatatable;
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelProcess = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
			this.labelTitle.Location = new System.Drawing.Point(16, 24);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(368, 36);
			this.labelTitle.Text = "Easy Organizer Suite";
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(16, 70);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(368, 20);
			// 
			// labelProcess
			// 
			this.labelProcess.Location = new System.Drawing.Point(16, 260);
			this.labelProcess.Name = "labelProcess";
			this.labelProcess.Size = new System.Drawing.Size(368, 20);
			// 
			// SplashForm
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(400, 300);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelProcess);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows the current module's name, version and build, when the modules table has it.
		/// </summary>
		public void SetLabels()
		{
			// Without a MODULEID column there is nothing to match, so the default title stays and
			// no refresh is done.
			if (modulesDataTable == null || !modulesDataTable.Columns.Contains("MODULEID"))
			{
				return;
			}
			foreach (DataRow row in modulesDataTable.Rows)
			{
				// Convert.ToInt32 accepts the column whether it was loaded as a number or as
				// numeric text. The loop does not stop at a match, so with duplicate IDs the last
				// matching row wins.
				if (Convert.ToInt32(row["MODULEID"]) == currentModuleID)
				{
					labelTitle.Text = row["MODULENAME"].ToString();
					if (modulesDataTable.Columns.Contains("MODULEVERSION") && modulesDataTable.Columns.Contains("MODULEBUILD"))
					{
						// For example, version 2.1 and build 340 show as "Version 2.1 Build 340".
						// Without both columns the version label keeps its old text.
						labelVersion.Text = "Version " + row["MODULEVERSION"] + " Build " + row["MODULEBUILD"];
					}
				}
			}
			// Refresh repaints the new text at once.
			this.Refresh();
		}

		/// <summary>
		/// Closes the splash on its own thread (called through Invoke).
		/// </summary>
		public void KillMe(object o, EventArgs e)
		{
			this.Close();
		}
	}
}
