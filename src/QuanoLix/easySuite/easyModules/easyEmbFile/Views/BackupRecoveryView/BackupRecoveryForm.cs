/*
 * Copies the user data file, named by the module's system config, into a chosen folder, or back
 * from that folder into the user data folder. The folder box starts on the auto-backup directory
 * from the preferences. Browse replaces the folder and also makes it the dialog default directory.
 * OK copies in the chosen direction, reports the result and closes with DialogResult.OK. A failure
 * is logged and shown, and the form stays open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.BackupRecoveryView
{
	/// <summary>
	/// Backs the user's data file up to a folder, or recovers it from a folder it was backed up
	/// to.
	/// </summary>
	public class BackupRecoveryForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "BackupRecoveryForm.cs";

		public Form mdiParent;
		public easyModule currentModule;
		public ErrorLogger errorLogger = new ErrorLogger();

		private RadioButton radioButtonBackup;
		private RadioButton radioButtonRecover;
		private TextBox textBoxFolder;
		private Button buttonBrowse;
		private Button buttonOK;
		private Button buttonCancel;

		public BackupRecoveryForm(Form mdiparent, easyModule currentmodule)
		{
			mdiParent = mdiparent;
			currentModule = currentmodule;
			InitializeComponent();
		}

		/// <summary>
		/// Cancel sets its DialogResult, which closes a modally shown form. OK has no DialogResult
		/// and sets OK itself only after a copy succeeds. Enter and Escape reach these two buttons
		/// through AcceptButton and CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			radioButtonBackup = new RadioButton();
			radioButtonBackup.Text = "&Back up my data to this folder";
			radioButtonBackup.Checked = true;
			radioButtonBackup.Location = new Point(8, 8);
			radioButtonBackup.Size = new Size(300, 20);

			radioButtonRecover = new RadioButton();
			radioButtonRecover.Text = "&Recover my data from this folder";
			radioButtonRecover.Location = new Point(8, 30);
			radioButtonRecover.Size = new Size(300, 20);

			textBoxFolder = new TextBox();
			textBoxFolder.Location = new Point(8, 58);
			textBoxFolder.Size = new Size(288, 20);

			buttonBrowse = new Button();
			buttonBrowse.Text = "Bro&wse...";
			buttonBrowse.Location = new Point(304, 56);
			buttonBrowse.Click += new EventHandler(buttonBrowse_Click);

			buttonOK = new Button();
			buttonOK.Text = "&OK";
			buttonOK.Location = new Point(224, 92);
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel = new Button();
			buttonCancel.Text = "&Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(304, 92);

			this.Controls.Add(radioButtonBackup);
			this.Controls.Add(radioButtonRecover);
			this.Controls.Add(textBoxFolder);
			this.Controls.Add(buttonBrowse);
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(388, 124);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Backup/Recover";
			this.Load += new EventHandler(BackupRecoveryForm_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Starts on the backup folder of the preferences.
		/// </summary>
		private void BackupRecoveryForm_Load(object sender, EventArgs e)
		{
			if (currentModule != null && currentModule.systemPreference != null)
			{
				textBoxFolder.Text = currentModule.systemPreference.AutoBackup_Directory;
			}
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			FolderFunctions folderFunctions = new FolderFunctions();
			string folder = folderFunctions.GetFolder(textBoxFolder.Text, "Select User Data Files Folder");
			if (!string.IsNullOrEmpty(folder))
			{
				textBoxFolder.Text = folder;
				DialogHelper dialogHelper = new DialogHelper(currentModule);
				dialogHelper.SetDefaultDirectory(folder);
				dialogHelper = null;
			}
			folderFunctions = null;
		}

		/// <summary>
		/// Copies the user's data file into the folder, or from it back into the user data folder.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			string folder = textBoxFolder.Text.Trim();
			string userDataFolder = "";
			string userFileName = "";
			if (currentModule != null && currentModule.systemConfig_System != null)
			{
				// The data folder is the two config directories joined as plain strings, with no
				// separator added between them.
				userDataFolder = currentModule.systemConfig_System.Directory_UserData + currentModule.systemConfig_System.Directory_Data;
				userFileName = currentModule.systemConfig_System.File_UserDB;
			}

			// An empty folder, or a file name left empty because the module or its config is
			// missing, stops here with the same prompt, and nothing is copied.
			if (folder == "" || userFileName == "")
			{
				commonFormFunctions.MsgBox(this, "Please choose the folder.", "Backup/Recover", MessageBoxButtons.OK);
				return;
			}

			// The trailing slash lets folder + userFileName below form a file path; for example
			// "D:\Save" becomes "D:\Save/".
			if (!folder.EndsWith("/") && !folder.EndsWith("\\"))
			{
				folder += "/";
			}

			try
			{
				FolderFunctions folderFunctions = new FolderFunctions();
				FileFunctions fileFunctions = new FileFunctions();
				string message;
				if (radioButtonBackup.Checked)
				{
					if (!folderFunctions.IsExistingDirectory(folder))
					{
						folderFunctions.CreateDirectory(folder);
					}
					fileFunctions.CopyTo(userDataFolder, folder, userFileName);
					message = "Your data has been backed up.";
				}
				else
				{
					// Recovery checks for the backup file first, so a folder without one gives a
					// message instead of a copy error, and the form stays open.
					if (!fileFunctions.IsExistingFile(folder + userFileName))
					{
						commonFormFunctions.MsgBox(this, "There is no backup of your data in this folder.", "Backup/Recover", MessageBoxButtons.OK);
						return;
					}
					fileFunctions.CopyTo(folder, userDataFolder, userFileName);
					message = "Your data has been recovered.";
				}
				commonFormFunctions.MsgBox(this, message, "Backup/Recover", MessageBoxButtons.OK);
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "buttonOK_Click()", ex.Message + Environment.NewLine + "folder = " + folder, ex.StackTrace, ex);
				commonFormFunctions.MsgBox(this, ex.Message, "Backup/Recover", MessageBoxButtons.OK);
			}
		}
	}
}
