/*
 * Backs up the user database file by copying it into a chosen folder, or recovers it by copying a
 * file of the same name from that folder back over it. The database path comes from the Data
 * Source of the data access layer's user connection string, and the backup file takes that file's
 * name inside the folder. Browse fills the folder box. OK checks the folder, copies in the chosen
 * direction, reports the result and closes with OK. After a recovery the module reloads its panel.
 * A failed copy is logged and shown, and the form stays open.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.BackupRecoveryView
{
	/// <summary>
	/// Backs the user's data (the user database) up to a folder, or recovers it from a backup
	/// made earlier.
	/// </summary>
	public class BackupRecoveryForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "BackupRecoveryForm.cs";

		public ErrorLogger errorLogger = new ErrorLogger();
		public Form mdiParent;
		public easyModule currentModule;

		public RadioButton radioButtonBackup;
		public RadioButton radioButtonRecover;
		public Label labelFolder;
		public TextBox textBoxFolder;
		public Button buttonBrowse;
		public Button buttonOK;
		public Button buttonCancel;

		public BackupRecoveryForm(Form mdiparent, easyModule currentmodule)
		{
			mdiParent = mdiparent;
			currentModule = currentmodule;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupRecoveryForm));
			this.radioButtonBackup = new RadioButton();
			this.radioButtonRecover = new RadioButton();
			this.labelFolder = new Label();
			this.textBoxFolder = new TextBox();
			this.buttonBrowse = new Button();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();

			this.radioButtonBackup.Checked = true;
			this.radioButtonBackup.Location = new Point(8, 8);
			this.radioButtonBackup.Size = new Size(300, 20);
			this.radioButtonBackup.Text = "&Back up my data to the folder";
			this.radioButtonRecover.Location = new Point(8, 30);
			this.radioButtonRecover.Size = new Size(300, 20);
			this.radioButtonRecover.Text = "&Recover my data from the backup in the folder";
			this.labelFolder.Location = new Point(8, 60);
			this.labelFolder.Size = new Size(50, 17);
			this.labelFolder.Text = "Folder:";
			this.textBoxFolder.Location = new Point(60, 58);
			this.textBoxFolder.Size = new Size(230, 20);
			this.buttonBrowse.Location = new Point(296, 56);
			this.buttonBrowse.Size = new Size(75, 23);
			this.buttonBrowse.Text = "Br&owse...";
			this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
			this.buttonOK.Location = new Point(215, 92);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(296, 92);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "&Cancel";

			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(380, 124);
			this.Controls.AddRange(new Control[] { this.radioButtonBackup, this.radioButtonRecover, this.labelFolder, this.textBoxFolder, this.buttonBrowse, this.buttonOK, this.buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BackupRecoveryForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Backup and Recovery";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The user database file, as the data access layer names it.
		/// </summary>
		private string GetUserDatabaseFilePath()
		{
			DALManager dalManager = new DALManager();
			OleDbConnectionStringBuilder connectionString = new OleDbConnectionStringBuilder(dalManager.UserConnectionString);
			dalManager = null;
			return connectionString.DataSource;
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			{
				folderBrowserDialog.Description = "Select the folder of your backup";
				// An empty box leaves the folder dialog at its default starting folder.
				if (textBoxFolder.Text != "")
				{
					folderBrowserDialog.SelectedPath = textBoxFolder.Text;
				}
				if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				{
					textBoxFolder.Text = folderBrowserDialog.SelectedPath;
				}
			}
		}

		/// <summary>
		/// Copies the user database to the folder (backup), or the backup in the folder over the
		/// user database (recovery), and says what was done.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			string folder = textBoxFolder.Text.Trim();
			// A blank or nonexistent folder stops here, before any path is built or file copied.
			if (folder == "" || !Directory.Exists(folder))
			{
				MessageBox.Show(this, "Please choose an existing folder.", this.Text, MessageBoxButtons.OK);
				return;
			}

			string databaseFilePath = GetUserDatabaseFilePath();
			string backupFilePath = Path.Combine(folder, Path.GetFileName(databaseFilePath));
			try
			{
				if (radioButtonBackup.Checked)
				{
					// Overwrite is true, so an earlier backup of the same name in that folder is
					// replaced.
					File.Copy(databaseFilePath, backupFilePath, true);
					MessageBox.Show(this, "Your data has been backed up.", this.Text, MessageBoxButtons.OK);
				}
				else
				{
					// Checking first turns a missing backup into a message rather than an
					// exception from File.Copy.
					if (!File.Exists(backupFilePath))
					{
						MessageBox.Show(this, "There is no backup of your data in that folder.", this.Text, MessageBoxButtons.OK);
						return;
					}
					// This replaces the live user database with the backup copy.
					File.Copy(backupFilePath, databaseFilePath, true);
					MessageBox.Show(this, "Your data has been recovered.", this.Text, MessageBoxButtons.OK);
					if (currentModule != null)
					{
						// After the database file is replaced, the module reloads its panel.
						currentModule.ReloadAvailablePanel();
					}
				}
				// The dialog result is set only after a successful copy; on an exception the form
				// stays open with its result unset.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				// The error is logged with this file's name and the handler's name before the
				// message box is shown.
				errorLogger.LogError(MODULENAME, "buttonOK_Click()", ex.Message, ex.StackTrace, ex);
				MessageBox.Show(this, "The data could not be copied: " + ex.Message, this.Text, MessageBoxButtons.OK);
			}
		}
	}
}
