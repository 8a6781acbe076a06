/*
 * Lets the user pick a folder and either copy the user's data file into it or restore that file
 * from it. The controller does the file checks, the copying and the messages. The constructor
 * builds the controller before the controls, because the Load handler asks the controller for the
 * starting folder. OK checks the input, calls BackupRecover and closes with an OK result only when
 * that call returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.BackupRecoveryController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.BackupRecoveryView
{
	/// <summary>
	/// Backs the user's website data file up to a folder, or recovers it from a folder it was
	/// backed up to. The work is done by BackupRecoveryFormController.
	/// </summary>
	public class BackupRecoveryForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Passed to the error logger as the source name.
		/// </summary>
		private const string MODULENAME = "BackupRecoveryForm.cs";

		public Form mdiParent;
		public easyModule currentModule;
		public BackupRecoveryFormController backupRecoveryFormController;
		public ErrorLogger errorLogger = new ErrorLogger();

		private RadioButton radioButtonBackup;
		private RadioButton radioButtonRecover;
		private Label labelFolder;
		private TextBox textBoxFolder;
		private Button buttonBrowse;
		private Button buttonOK;
		private Button buttonCancel;

		public BackupRecoveryForm(Form mdiparent, easyModule currentmodule)
		{
			mdiParent = mdiparent;
			currentModule = currentmodule;
			backupRecoveryFormController = new BackupRecoveryFormController(currentmodule);
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			radioButtonBackup = new RadioButton();
			radioButtonBackup.Name = "radioButtonBackup";
			radioButtonBackup.Text = "&Back up my data to this folder";
			radioButtonBackup.Checked = true;
			radioButtonBackup.Location = new Point(8, 8);
			radioButtonBackup.Size = new Size(300, 20);

			radioButtonRecover = new RadioButton();
			radioButtonRecover.Name = "radioButtonRecover";
			radioButtonRecover.Text = "&Recover my data from this folder";
			radioButtonRecover.Location = new Point(8, 30);
			radioButtonRecover.Size = new Size(300, 20);

			labelFolder = new Label();
			labelFolder.Name = "labelFolder";
			labelFolder.Text = "Folder:";
			labelFolder.Location = new Point(8, 60);
			labelFolder.Size = new Size(48, 20);

			textBoxFolder = new TextBox();
			textBoxFolder.Name = "textBoxFolder";
			textBoxFolder.Location = new Point(56, 58);
			textBoxFolder.Size = new Size(240, 20);

			buttonBrowse = new Button();
			buttonBrowse.Name = "buttonBrowse";
			buttonBrowse.Text = "Bro&wse...";
			buttonBrowse.Location = new Point(304, 56);
			buttonBrowse.Click += new EventHandler(buttonBrowse_Click);

			buttonOK = new Button();
			buttonOK.Name = "buttonOK";
			buttonOK.Text = "&OK";
			buttonOK.Location = new Point(224, 92);
			buttonOK.Click += new EventHandler(buttonOK_Click);

			buttonCancel = new Button();
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Text = "&Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(304, 92);

			this.Controls.Add(radioButtonBackup);
			this.Controls.Add(radioButtonRecover);
			this.Controls.Add(labelFolder);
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
			this.Name = "BackupRecoveryForm";
			this.Text = "Backup/Recover";
			this.Load += new EventHandler(BackupRecoveryForm_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Starts on the automatic backup folder of the preferences.
		/// </summary>
		private void BackupRecoveryForm_Load(object sender, EventArgs e)
		{
			textBoxFolder.Text = backupRecoveryFormController.GetDefaultFolder();
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			// The current text goes to the controller. An empty or null result leaves the box
			// unchanged.
			string folder = backupRecoveryFormController.GetFolder(textBoxFolder.Text);
			if (!String.IsNullOrEmpty(folder))
			{
				textBoxFolder.Text = folder;
			}
		}

		/// <summary>
		/// Copies the user's data file into the folder, or from the folder back into the user
		/// data folder. A recovery needs a backup of the file in the folder.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			string folder = textBoxFolder.Text.Trim();
			// A blank folder and an empty data file name both stop here with the same message.
			if (folder == "" || backupRecoveryFormController.GetUserDBFileName() == "")
			{
				backupRecoveryFormController.DisplayMessage("Please choose the folder.");
				return;
			}
			// A separator is added so the file name can be appended. For example, "C:\Backup"
			// becomes "C:\Backup/".
			if (!(folder.EndsWith("/") || folder.EndsWith("\\")))
			{
				folder += "/";
			}

			bool doBackup = radioButtonBackup.Checked;
			bool doRecover = radioButtonRecover.Checked;
			try
			{
				// A backup needs only the folder to exist. A recovery needs folder plus data file
				// name to exist.
				if (doBackup && !backupRecoveryFormController.IsExistingFolder(folder))
				{
					backupRecoveryFormController.DisplayMessage("The folder " + folder + " does not exist.");
					return;
				}
				if (doRecover && !backupRecoveryFormController.IsExistingFile(folder + backupRecoveryFormController.GetUserDBFileName()))
				{
					backupRecoveryFormController.DisplayMessage("There is no backup of your data in this folder.");
					return;
				}
				// The same folder is passed for both operations, each with its own flag.
				if (backupRecoveryFormController.BackupRecover(doBackup, folder, doRecover, folder))
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch (Exception ex)
			{
				// The error is logged with the folder and shown, and the dialog stays open.
				errorLogger.LogError(MODULENAME, "buttonOK_Click()", ex.Message + Environment.NewLine + "folder = " + folder, ex.StackTrace, ex);
				backupRecoveryFormController.DisplayMessage(ex.Message);
			}
		}
	}
}
