/*
 * A modal dialog collects a mode (back up or recover) and a folder path, and hands the actual work
 * to BackupRecoveryFormController, which is built from the current module in the constructor. On
 * load the controller supplies the default folder, Browse asks it for a replacement path, and OK
 * checks the path before calling its BackupRecover method. The form closes with DialogResult.OK
 * only when that call returns true, while validation failures and exceptions leave it open. Cancel
 * closes the dialog through the CancelButton wiring, with no handler of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.BackupRecoveryController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.BackupRecoveryView
{
    /// <summary>
    /// Backup/Recover dialog: copies the user's data file to a chosen folder, or back from one.
    /// </summary>
    public class BackupRecoveryForm : System.Windows.Forms.Form
    {
        #region Variables
        private const string MODULENAME = "BackupRecoveryForm.cs";

        public ErrorLogger errorLogger = new ErrorLogger();
        public BackupRecoveryFormController backupRecoveryFormController;
        public easyModule currentModule;
        public Form mdiParent;

        private RadioButton radioButtonBackup;
        private RadioButton radioButtonRecover;
        private Label labelFolder;
        private TextBox textBoxFolder;
        private Button buttonBrowse;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        #region Constructors
        public BackupRecoveryForm(Form mdiparent, easyModule currentmodule)
        {
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // The controller is created before InitializeComponent, so it already exists when the
            // Load handler asks it for the default folder.
            backupRecoveryFormController = new BackupRecoveryFormController(currentmodule);

            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.radioButtonBackup = new RadioButton();
            this.radioButtonRecover = new RadioButton();
            this.labelFolder = new Label();
            this.textBoxFolder = new TextBox();
            this.buttonBrowse = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();

            this.radioButtonBackup.Text = "&Back up my data to the folder";
            this.radioButtonBackup.Location = new Point(10, 10);
            this.radioButtonBackup.Size = new Size(300, 18);
            this.radioButtonBackup.Checked = true;

            this.radioButtonRecover.Text = "&Recover my data from the folder";
            this.radioButtonRecover.Location = new Point(10, 32);
            this.radioButtonRecover.Size = new Size(300, 18);

            this.labelFolder.Text = "Folder:";
            this.labelFolder.Location = new Point(10, 64);
            this.labelFolder.Size = new Size(50, 16);

            this.textBoxFolder.Location = new Point(62, 60);
            this.textBoxFolder.Size = new Size(230, 20);
            this.textBoxFolder.Name = "textBoxFolder";

            this.buttonBrowse.Text = "Br&owse...";
            this.buttonBrowse.Location = new Point(298, 58);
            this.buttonBrowse.Size = new Size(75, 23);
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);

            this.buttonOK.Text = "&OK";
            this.buttonOK.Location = new Point(217, 96);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(298, 96);
            this.buttonCancel.Size = new Size(75, 23);

            this.Controls.Add(this.radioButtonBackup);
            this.Controls.Add(this.radioButtonRecover);
            this.Controls.Add(this.labelFolder);
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(383, 130);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "BackupRecoveryForm";
            this.Text = "Backup/Recover";
            this.Load += new EventHandler(this.Form_Load);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers
        private void Form_Load(object sender, EventArgs e)
        {
            textBoxFolder.Text = backupRecoveryFormController.GetDefaultFolder();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            string folder = backupRecoveryFormController.GetFolder(textBoxFolder.Text);
            // A null or empty result from the controller leaves the current path as it was.
            if (!string.IsNullOrEmpty(folder))
            {
                textBoxFolder.Text = folder;
            }
        }

        /// <summary>
        /// Backs up to, or recovers from, the folder; a recovery needs an existing folder.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming first makes a path of only spaces count as empty, so "   " becomes ""
                // and brings up the prompt.
                string folder = textBoxFolder.Text.Trim();
                if (folder == "")
                {
                    backupRecoveryFormController.DisplayMessage("Select a folder first.");
                    return;
                }
                // Only recovery checks that the folder exists, so a backup goes ahead with a path
                // that is not there yet.
                if (radioButtonRecover.Checked && !backupRecoveryFormController.IsExistingFolder(folder))
                {
                    backupRecoveryFormController.DisplayMessage("The folder " + folder + " does not exist.");
                    return;
                }

                // Both radio flags go to the controller together, and the same trimmed path is
                // passed for both folder arguments.
                bool success = backupRecoveryFormController.BackupRecover(radioButtonBackup.Checked, folder, radioButtonRecover.Checked, folder);
                // On false the dialog stays open, so the user can change the folder or the mode
                // and press OK again.
                if (success)
                {
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the dialog stays open, and this handler shows no message
                // itself.
                errorLogger.LogError(MODULENAME, "buttonOK_Click()", ex.Message, ex.StackTrace, ex);
            }
        }
        #endregion
    }
}
