/*
 * Shows a dialog that backs up the user's database into a folder or recovers it from one, with a
 * BackupRecoveryFormController handling folder choice, existence checks, messages and the work
 * itself. The constructor creates the controller first, then builds the controls and fills the
 * folder box with the controller's default folder. Browse replaces that text only when a folder
 * comes back. OK checks the folder, and for recovery the backup file, before calling
 * BackupRecover, and closes the form only when that call returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.BackupRecoveryController;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.BackupRecoveryView
{
    /// <summary>
    /// Backs the user's database up into a folder, or recovers it from a folder holding a backup.
    /// The folder offered first is the default backup folder of the preferences.
    /// </summary>
    public class BackupRecoveryForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "BackupRecoveryForm.cs";

        public BackupRecoveryFormController backupRecoveryFormController;
        public Form mdiParent;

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
            backupRecoveryFormController = new BackupRecoveryFormController(currentmodule);

            InitializeComponent();
            // The folder box exists only after InitializeComponent, so the default folder must be
            // set after that call.
            textBoxFolder.Text = backupRecoveryFormController.GetDefaultFolder();
        }

        private void InitializeComponent()
        {
            radioButtonBackup = new RadioButton();
            radioButtonRecover = new RadioButton();
            labelFolder = new Label();
            textBoxFolder = new TextBox();
            buttonBrowse = new Button();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            radioButtonBackup.Checked = true;
            radioButtonBackup.Location = new Point(8, 8);
            radioButtonBackup.Size = new Size(300, 20);
            radioButtonBackup.Text = "&Back up my data into this folder";
            radioButtonBackup.TabIndex = 0;
            radioButtonRecover.Location = new Point(8, 30);
            radioButtonRecover.Size = new Size(300, 20);
            radioButtonRecover.Text = "&Recover my data from a backup in this folder";
            radioButtonRecover.TabIndex = 1;
            labelFolder.Location = new Point(8, 62);
            labelFolder.Size = new Size(50, 17);
            labelFolder.Text = "&Folder:";
            textBoxFolder.Location = new Point(60, 59);
            textBoxFolder.Size = new Size(250, 20);
            textBoxFolder.TabIndex = 2;
            buttonBrowse.Location = new Point(316, 58);
            buttonBrowse.Size = new Size(75, 23);
            buttonBrowse.Text = "Br&owse...";
            buttonBrowse.TabIndex = 3;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            buttonOK.Location = new Point(235, 92);
            buttonOK.Size = new Size(75, 23);
            buttonOK.Text = "OK";
            buttonOK.TabIndex = 4;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(316, 92);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.TabIndex = 5;

            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(400, 124);
            Controls.Add(radioButtonBackup);
            Controls.Add(radioButtonRecover);
            Controls.Add(labelFolder);
            Controls.Add(textBoxFolder);
            Controls.Add(buttonBrowse);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BackupRecoveryForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Backup/Recover";
            ResumeLayout(false);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            string folder = backupRecoveryFormController.GetFolder(textBoxFolder.Text);
            // A null or empty result leaves the folder already shown.
            if (!string.IsNullOrEmpty(folder))
            {
                textBoxFolder.Text = folder;
            }
        }

        /// <summary>
        /// Backs up or recovers through the controller, which reports the outcome; a folder that
        /// is not there, or a recovery folder without a backup, is reported here.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            string folder = textBoxFolder.Text.Trim();

            // The empty check comes first, so the controller is never asked about a blank path.
            if ((folder == "") || !backupRecoveryFormController.IsExistingFolder(folder))
            {
                backupRecoveryFormController.DisplayMessage("Please choose a folder that exists.");
                return;
            }

            if (radioButtonRecover.Checked)
            {
                // For example, "D:\Backups" gets "/" added before the file name, while
                // "D:\Backups\" gets nothing.
                string separator = (folder.EndsWith("/") || folder.EndsWith("\\")) ? "" : "/";
                if (!backupRecoveryFormController.IsExistingFile(folder + separator + backupRecoveryFormController.GetUserDBFileName()))
                {
                    backupRecoveryFormController.DisplayMessage("There is no backup of your data in this folder.");
                    return;
                }
            }

            // The same folder is passed for both backup and recovery; on false the dialog stays
            // open.
            if (backupRecoveryFormController.BackupRecover(radioButtonBackup.Checked, folder, radioButtonRecover.Checked, folder))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
