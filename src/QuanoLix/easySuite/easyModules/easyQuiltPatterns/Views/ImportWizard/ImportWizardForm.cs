/*
 * Collects what an import file holds and where it is, then hands both to an ImportManager that
 * reads it and updates this form's progress bar and status label as it goes. getSourceType maps
 * the radio buttons to ImportManager.SourceType, and getFileType maps the file extension to
 * ImportManager.FileType; the two are chosen independently of each other. After a successful
 * import the file's folder is stored as the module's last import/export folder, which also seeds
 * the Browse dialog here and in the export wizard.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ImportWizard
{
    /// <summary>
    /// Import of quilt patterns: the user picks what the file holds (a My Inventory or My Wish
    /// List export, or a quilt pattern data pack) and the file, and the module's import manager
    /// reads it in, showing its progress here.
    /// </summary>
    public class ImportWizardForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "ImportWizardForm.cs";

        /// <summary>
        /// Passed on to the ImportManager alongside the module itself.
        /// </summary>
        public int currentModuleID;
        public easyModule currentModule;
        public Form mdiParent;

        private Label labelSourceType;
        private RadioButton radioButtonMyInventory;
        private RadioButton radioButtonMyWishList;
        private RadioButton radioButtonDataPack;
        private Label labelFile;
        private TextBox textBoxFile;
        private Button buttonBrowse;
        private ProgressBar progressBar;
        private Label labelCurrentProcess;
        private Button buttonImport;
        private Button buttonCancel;

        public ImportWizardForm(int moduleid, Form mdiparent, easyModule currentmodule)
        {
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelSourceType = new Label();
            radioButtonMyInventory = new RadioButton();
            radioButtonMyWishList = new RadioButton();
            radioButtonDataPack = new RadioButton();
            labelFile = new Label();
            textBoxFile = new TextBox();
            buttonBrowse = new Button();
            progressBar = new ProgressBar();
            labelCurrentProcess = new Label();
            buttonImport = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            labelSourceType.Location = new Point(8, 8);
            labelSourceType.Size = new Size(300, 17);
            labelSourceType.Text = "What does the file hold?";
            radioButtonMyInventory.Checked = true;
            radioButtonMyInventory.Location = new Point(16, 28);
            radioButtonMyInventory.Size = new Size(300, 20);
            radioButtonMyInventory.Text = "My &Inventory quilt patterns (.csv, .txt)";
            radioButtonMyInventory.TabIndex = 0;
            radioButtonMyWishList.Location = new Point(16, 50);
            radioButtonMyWishList.Size = new Size(300, 20);
            radioButtonMyWishList.Text = "My &Wish List quilt patterns (.csv, .txt)";
            radioButtonMyWishList.TabIndex = 1;
            radioButtonDataPack.Location = new Point(16, 72);
            radioButtonDataPack.Size = new Size(300, 20);
            radioButtonDataPack.Text = "A quilt pattern &data pack (.zip)";
            radioButtonDataPack.TabIndex = 2;
            labelFile.Location = new Point(8, 104);
            labelFile.Size = new Size(40, 17);
            labelFile.Text = "&File:";
            textBoxFile.Location = new Point(50, 101);
            textBoxFile.Size = new Size(260, 20);
            textBoxFile.TabIndex = 3;
            buttonBrowse.Location = new Point(316, 100);
            buttonBrowse.Size = new Size(75, 23);
            buttonBrowse.Text = "Br&owse...";
            buttonBrowse.TabIndex = 4;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            progressBar.Location = new Point(8, 134);
            progressBar.Size = new Size(383, 16);
            labelCurrentProcess.Location = new Point(8, 154);
            labelCurrentProcess.Size = new Size(383, 17);
            buttonImport.Location = new Point(235, 178);
            buttonImport.Size = new Size(75, 23);
            buttonImport.Text = "&Import";
            buttonImport.TabIndex = 5;
            buttonImport.Click += new EventHandler(buttonImport_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(316, 178);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Close";
            buttonCancel.TabIndex = 6;

            AcceptButton = buttonImport;
            CancelButton = buttonCancel;
            ClientSize = new Size(400, 210);
            Controls.Add(labelSourceType);
            Controls.Add(radioButtonMyInventory);
            Controls.Add(radioButtonMyWishList);
            Controls.Add(radioButtonDataPack);
            Controls.Add(labelFile);
            Controls.Add(textBoxFile);
            Controls.Add(buttonBrowse);
            Controls.Add(progressBar);
            Controls.Add(labelCurrentProcess);
            Controls.Add(buttonImport);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ImportWizardForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import QuiltPatterns";
            ResumeLayout(false);
        }

        private ImportManager.SourceType getSourceType()
        {
            // Inventory is the default and is returned whenever neither of the other radios is
            // checked.
            ImportManager.SourceType sourceType = ImportManager.SourceType.MyInventoryQuiltPatterns;

            if (radioButtonMyWishList.Checked)
            {
                sourceType = ImportManager.SourceType.MyWishlistQuiltPatterns;
            }
            else if (radioButtonDataPack.Checked)
            {
                sourceType = ImportManager.SourceType.QuiltPatternDataPack;
            }

            return sourceType;
        }

        /// <summary>
        /// The kind of file by its extension: a zip, tab-separated text, or else comma-separated.
        /// </summary>
        private ImportManager.FileType getFileType(string filePath)
        {
            // The extension is lowered, so ".ZIP" and ".zip" match alike. Any other extension, or
            // none, falls through to CSV.
            string extension = Path.GetExtension(filePath).ToLower();
            ImportManager.FileType fileType = ImportManager.FileType.CSV;

            if (extension == ".zip")
            {
                fileType = ImportManager.FileType.ZIP;
            }
            else if (extension == ".txt")
            {
                fileType = ImportManager.FileType.TXT;
            }

            return fileType;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // The filter follows the data pack radio at the time Browse is clicked: zip files
                // for a data pack, otherwise .csv and .txt files with an all-files choice.
                openFileDialog.Filter = radioButtonDataPack.Checked ? "Data packs (*.zip)|*.zip" : "Exported lists (*.csv;*.txt)|*.csv;*.txt|All files (*.*)|*.*";
                if ((currentModule != null) && (currentModule.modulePreference != null) && !string.IsNullOrEmpty(currentModule.modulePreference.LastDirectory_ImportExport))
                {
                    openFileDialog.InitialDirectory = currentModule.modulePreference.LastDirectory_ImportExport;
                }

                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxFile.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Imports the file and reports how it went; the folder is kept for the next import.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string filePath = textBoxFile.Text.Trim();

            // The path must name an existing file; an empty box and a missing file both stop here
            // with the same message.
            if ((filePath == "") || !File.Exists(filePath))
            {
                commonFormFunctions.MsgBox(this, "Please choose a file to import.", Text, MessageBoxButtons.OK);
                return;
            }

            Cursor = Cursors.WaitCursor;
            // The import runs on this thread inside the click. The Import button is disabled for
            // its length and re-enabled afterwards, whatever the result.
            buttonImport.Enabled = false;

            // The progress bar and status label are handed to the manager, which updates them
            // during the import.
            ImportManager importManager = new ImportManager(progressBar, labelCurrentProcess, currentModuleID, currentModule);
            bool imported = importManager.Import(filePath, getFileType(filePath), getSourceType());

            buttonImport.Enabled = true;
            Cursor = Cursors.Default;

            // Only a successful import saves the folder and closes the dialog with OK; a failure
            // leaves the dialog open for another try.
            if (imported)
            {
                if ((currentModule != null) && (currentModule.modulePreference != null))
                {
                    currentModule.modulePreference.LastDirectory_ImportExport = Path.GetDirectoryName(filePath);
                    currentModule.modulePreference.Save();
                }

                commonFormFunctions.MsgBox(this, "The quilt patterns have been imported.", Text, MessageBoxButtons.OK);
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                string message = "The file could not be imported.";
                // The manager's error text is added only when it is not empty, so the message
                // never ends with a stray space.
                if (importManager.errorMessage != "")
                {
                    message += " " + importManager.errorMessage;
                }
                commonFormFunctions.MsgBox(this, message, Text, MessageBoxButtons.OK);
            }
        }
    }
}
