/*
 * Runs a modal export dialog that collects a source list, a file type and a target path, then
 * hands the work to ExportManager along with this form's progress bar and status label. Browse
 * fills the path from a save dialog primed by the chosen options and by the module's last
 * import/export folder. Export checks the path, runs the export, and on success saves the file's
 * folder back to the module preference and closes with OK. On failure the form stays open and
 * shows the error text.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ExportController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ExportWizard
{
    /// <summary>
    /// File -> Export: asks which list to export (My Inventory or My Wish List sewing patterns),
    /// the file type and the file, and has the module's ExportManager write it.
    /// </summary>
    public class ExportWizardForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "ExportWizardForm.cs";

        /// <summary>
        /// May be null; the preference reads below check for that before using it.
        /// </summary>
        public easyModule currentModule;
        public Form mdiParent;

        private Label labelSourceType;
        private RadioButton radioButtonMyInventory;
        private RadioButton radioButtonMyWishList;
        private Label labelFileType;
        private RadioButton radioButtonCSV;
        private RadioButton radioButtonTabDelimited;
        private Label labelFile;
        private TextBox textBoxFile;
        private Button buttonBrowse;
        private ProgressBar progressBar;
        private Label labelCurrentProcess;
        private Button buttonExport;
        private Button buttonCancel;

        public ExportWizardForm(Form mdiparent, easyModule currentmodule)
        {
            mdiParent = mdiparent;
            currentModule = currentmodule;

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelSourceType = new Label();
            radioButtonMyInventory = new RadioButton();
            radioButtonMyWishList = new RadioButton();
            labelFileType = new Label();
            radioButtonCSV = new RadioButton();
            radioButtonTabDelimited = new RadioButton();
            labelFile = new Label();
            textBoxFile = new TextBox();
            buttonBrowse = new Button();
            progressBar = new ProgressBar();
            labelCurrentProcess = new Label();
            buttonExport = new Button();
            buttonCancel = new Button();
            Panel panelSourceType = new Panel();
            Panel panelFileType = new Panel();
            SuspendLayout();

            labelSourceType.Location = new Point(8, 8);
            labelSourceType.Size = new Size(300, 17);
            labelSourceType.Text = "What do you want to export?";
            panelSourceType.Location = new Point(16, 26);
            panelSourceType.Size = new Size(300, 46);
            radioButtonMyInventory.Checked = true;
            radioButtonMyInventory.Location = new Point(0, 2);
            radioButtonMyInventory.Size = new Size(300, 20);
            radioButtonMyInventory.Text = "My &Inventory sewing patterns";
            radioButtonMyInventory.TabIndex = 0;
            radioButtonMyWishList.Location = new Point(0, 24);
            radioButtonMyWishList.Size = new Size(300, 20);
            radioButtonMyWishList.Text = "My &Wish List sewing patterns";
            radioButtonMyWishList.TabIndex = 1;
            panelSourceType.Controls.Add(radioButtonMyInventory);
            panelSourceType.Controls.Add(radioButtonMyWishList);

            labelFileType.Location = new Point(8, 78);
            labelFileType.Size = new Size(300, 17);
            labelFileType.Text = "File type:";
            panelFileType.Location = new Point(16, 96);
            panelFileType.Size = new Size(300, 46);
            radioButtonCSV.Checked = true;
            radioButtonCSV.Location = new Point(0, 2);
            radioButtonCSV.Size = new Size(300, 20);
            radioButtonCSV.Text = "&Comma separated (*.csv)";
            radioButtonCSV.TabIndex = 2;
            radioButtonTabDelimited.Location = new Point(0, 24);
            radioButtonTabDelimited.Size = new Size(300, 20);
            radioButtonTabDelimited.Text = "&Tab delimited (*.txt)";
            radioButtonTabDelimited.TabIndex = 3;
            panelFileType.Controls.Add(radioButtonCSV);
            panelFileType.Controls.Add(radioButtonTabDelimited);

            labelFile.Location = new Point(8, 153);
            labelFile.Size = new Size(40, 17);
            labelFile.Text = "&File:";
            textBoxFile.Location = new Point(50, 150);
            textBoxFile.Size = new Size(260, 20);
            textBoxFile.TabIndex = 4;
            buttonBrowse.Location = new Point(316, 149);
            buttonBrowse.Size = new Size(75, 23);
            buttonBrowse.Text = "Br&owse...";
            buttonBrowse.TabIndex = 5;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);

            progressBar.Location = new Point(8, 182);
            progressBar.Size = new Size(383, 16);
            progressBar.Visible = false;
            labelCurrentProcess.Location = new Point(8, 202);
            labelCurrentProcess.Size = new Size(383, 17);
            labelCurrentProcess.Visible = false;

            buttonExport.Location = new Point(235, 226);
            buttonExport.Size = new Size(75, 23);
            buttonExport.Text = "&Export";
            buttonExport.TabIndex = 6;
            buttonExport.Click += new EventHandler(buttonExport_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(316, 226);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.TabIndex = 7;

            AcceptButton = buttonExport;
            CancelButton = buttonCancel;
            ClientSize = new Size(400, 258);
            Controls.Add(labelSourceType);
            Controls.Add(panelSourceType);
            Controls.Add(labelFileType);
            Controls.Add(panelFileType);
            Controls.Add(labelFile);
            Controls.Add(textBoxFile);
            Controls.Add(buttonBrowse);
            Controls.Add(progressBar);
            Controls.Add(labelCurrentProcess);
            Controls.Add(buttonExport);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportWizardForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export SewingPatterns";
            ResumeLayout(false);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // The extension and filter follow the file-type choice at the moment Browse is
                // clicked. Changing the type afterwards leaves the path already in the text box
                // unchanged.
                string extension = radioButtonTabDelimited.Checked ? "txt" : "csv";
                saveFileDialog.Filter = radioButtonTabDelimited.Checked ? "Tab delimited files (*.txt)|*.txt" : "Comma-separated files (*.csv)|*.csv";
                saveFileDialog.DefaultExt = extension;
                // For example, Wish List with tab delimited suggests
                // "MyWishListSewingPatterns.txt", and the defaults suggest
                // "MyInventorySewingPatterns.csv".
                saveFileDialog.FileName = (radioButtonMyWishList.Checked ? "MyWishListSewingPatterns." : "MyInventorySewingPatterns.") + extension;
                if ((currentModule != null) && (currentModule.modulePreference != null) && !string.IsNullOrEmpty(currentModule.modulePreference.LastDirectory_ImportExport))
                {
                    saveFileDialog.InitialDirectory = currentModule.modulePreference.LastDirectory_ImportExport;
                }

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxFile.Text = saveFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Writes the file through the ExportManager; the manager puts the extension of the chosen
        /// file type on the file name, so the name needs one.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string filePath = textBoxFile.Text.Trim();

            // A path without an extension, such as a bare "list", is rejected just like an empty
            // one.
            if (filePath == "" || Path.GetExtension(filePath) == "")
            {
                commonFormFunctions.MsgBox(this, "Please choose the file to export to.", Text, MessageBoxButtons.OK);
                return;
            }

            ExportManager.FileType fileType = radioButtonTabDelimited.Checked ? ExportManager.FileType.TabDelimited : ExportManager.FileType.CSV;
            ExportManager.SourceType sourceType = radioButtonMyWishList.Checked ? ExportManager.SourceType.MyWishListSewingPatterns : ExportManager.SourceType.MyInventorySewingPatterns;

            // The progress controls stay visible after the export ends, including when it fails
            // and the form stays open.
            progressBar.Visible = true;
            labelCurrentProcess.Visible = true;
            Cursor = Cursors.WaitCursor;

            ExportManager exportManager = new ExportManager(progressBar, labelCurrentProcess, currentModule);
            bool exported = exportManager.ExportFile(filePath, fileType, sourceType);

            Cursor = Cursors.Default;

            if (exported)
            {
                if ((currentModule != null) && (currentModule.modulePreference != null))
                {
                    // Only the folder is kept, and only after a successful export. Browse opens
                    // there the next time.
                    currentModule.modulePreference.LastDirectory_ImportExport = Path.GetDirectoryName(filePath);
                    currentModule.modulePreference.Save();
                }

                commonFormFunctions.MsgBox(this, "The sewing patterns were exported.", Text, MessageBoxButtons.OK);
                // OK lets the caller tell a finished export apart from Cancel, which buttonCancel
                // returns.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                string message = "The file could not be written.";
                // The manager's own error text, when it has any, is added after the generic
                // message.
                if (!string.IsNullOrEmpty(exportManager.errorMessage))
                {
                    message = message + " " + exportManager.errorMessage;
                }
                commonFormFunctions.MsgBox(this, message, Text, MessageBoxButtons.OK);
            }

            exportManager = null;
        }
    }
}
