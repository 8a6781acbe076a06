/*
 * Runs the wizard page where the user types or browses to one or more comma-separated file names
 * to import. Form_Load marks the page as SelectFile, asks importManager to set its data tables for
 * sourceType, shows the file controls, refills the text box from fileNamesList and lays the
 * controls out. Next checks that the text box is not empty, hides the file controls, splits the
 * text into fileNamesList, sets the default embroidery formats and, when the list has entries,
 * calls OpenImport. When the button reads Finish, Next instead closes the wizard with
 * DialogResult.OK.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
    public class ImportWizard_SelectFile : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_SelectFile.cs";

        #region .: Constructor :.

        #region public ImportWizard_SelectFile() {}

        public ImportWizard_SelectFile()
        {
        }

        #endregion

        #region public ImportWizard_SelectFile(int moduleid) {}

        public ImportWizard_SelectFile(int moduleid)
        {
            SetDelimiters();

            currentModuleID = moduleid;
        }

        #endregion

        #region public ImportWizard_SelectFile(int moduleid, Form mdiparent) {}

        public ImportWizard_SelectFile(int moduleid, Form mdiparent)
        {
            SetDelimiters();

            currentModuleID = moduleid;
            mdiParent = mdiparent;
        }

        #endregion

        #region public ImportWizard_SelectFile(int moduleid, Form mdiparent, ImportWizardForm importwizardform, Label labelfilename, TextBox textboxfilename, Button buttonbrowse) {}

        /// <summary>
        /// Only this overload attaches the file-name label, text box, browse button and wizard
        /// form, and records this page as currentImportWizard; the shorter overloads do not assign
        /// them, and the null checks below skip any control that is null.
        /// </summary>
        public ImportWizard_SelectFile(int moduleid, Form mdiparent, ImportWizardForm importwizardform, Label labelfilename, TextBox textboxfilename, Button buttonbrowse)
        {
            SetDelimiters();

            currentModuleID = moduleid;
            mdiParent = mdiparent;
            labelFileName = labelfilename;
            textBoxFileName = textboxfilename;
            buttonBrowse = buttonbrowse;
            currentImportWizard = this;
            importWizardForm = importwizardform;
        }

        #endregion

        #endregion

        #region .: Methods :.

        public override void SetControls()
        {
            string programName;

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to select a source type.";
            }

            // Defaults to an empty name, so without an importManager the sentence reads "into ."
            // with nothing between.
            programName = "";
            if (importManager != null)
            {
                programName = importManager.GetProgramName();
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "This wizard will allow you to import a file into " + programName + ".  Select a file to import.  Click the Next button below to import the file.  ";
            }

            if (labelFileName != null)
            {
                labelFileName.Visible = true;
                // BringToFront lifts the file controls above any other controls sharing the wizard
                // form so they are not covered.
                labelFileName.BringToFront();
            }

            if (textBoxFileName != null)
            {
                textBoxFileName.Visible = true;
                textBoxFileName.BringToFront();
            }

            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = true;
                buttonBrowse.BringToFront();
            }

            if (buttonBack != null)
            {
                buttonBack.Enabled = true;
            }

            if (labelFileName != null)
            {
                labelFileName.Visible = true;
            }

            if (textBoxFileName != null)
            {
                textBoxFileName.Visible = true;
            }

            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = true;
            }

            Refresh();
        }

        /// <summary>
        /// Called from buttonNext_Click once validation passes; labelDescription,
        /// labelCurrentProcess and the navigation buttons are left untouched.
        /// </summary>
        public override void HideControls()
        {
            // Hide all controls on top of Import Wizard Form

            if (labelFileName != null)
            {
                labelFileName.Visible = false;
            }

            if (textBoxFileName != null)
            {
                textBoxFileName.Visible = false;
            }

            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = false;
            }

            Refresh();
        }

        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                bool blnDataTablesSet;

                if (importManager != null)
                {
                    blnDataTablesSet = importManager.SetDataTables(sourceType);
                }

                SetControls();

                // Runs after SetControls so any names already held in fileNamesList replace the
                // text box contents, joined by commas.
                SetFormFieldValues();

                Form_Resize(sender, e);

                if (textBoxFileName != null)
                {
                    // Focus goes to the text box last, after layout, so the user can type a path
                    // at once.
                    textBoxFileName.Focus();
                }
            }
            catch (Exception x)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", x.Message, x.StackTrace, x);
            }
        }
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                int labelWidth;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;

                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        labelWidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;

                        labelCurrentProcess.MaximumSize = new Size(labelWidth, 0);
                        labelCurrentProcess.Width = labelWidth;
                    }
                }

                // Order matters here: the browse button's Top depends on the label's final Top and
                // Height, and the file-name label and text box then align to the button.
                if (buttonBrowse != null)
                {
                    // Right-aligns the button inside the panel: a 500-pixel panel, a 10-pixel
                    // margin and a 75-pixel button give Left = 500 - 10 - 75 = 415.
                    if (panelDetails != null) buttonBrowse.Left = panelDetails.Width - widthMargin - buttonBrowse.Width;
                    if (labelCurrentProcess != null) buttonBrowse.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }

                if (labelFileName != null)
                {
                    labelFileName.Left = widthMargin;
                    if (buttonBrowse != null) labelFileName.Top = buttonBrowse.Top;

                    if (textBoxFileName != null)
                    {
                        textBoxFileName.Left = labelFileName.Left + labelFileName.Width + widthMargin;
                        if (buttonBrowse != null)
                        {
                            textBoxFileName.Top = buttonBrowse.Top;
                            // The text box fills the gap between label and button: a label at Left
                            // 10 and 60 wide puts the box at 80, and with the button at 415 its
                            // width is 415 - 10 - 80 = 325.
                            textBoxFileName.Width = buttonBrowse.Left - widthMargin - textBoxFileName.Left;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", x.Message, x.StackTrace, x);
            }
        }

        public override void buttonBrowse_Click(object sender, EventArgs e)
        {
            string title = "Import File";
            string embroideryExtensions = "";
            if (importManager != null)
            {
                // Without an importManager the list stays empty, leaving the embroidery filter
                // entry with no pattern.
                embroideryExtensions = importManager.GetEmbroideryExtensionList();
            }

            // The filter alternates description and pattern separated by '|', the layout WinForms
            // file dialogs use; the extension list serves as both the description text and the
            // pattern.
            string filter = "Embroidery Design File (" + embroideryExtensions + ")|" + embroideryExtensions +
                            "|Text File (*.txt)|*.txt" +
                            "|Comma Separated Values (*.csv)|*.csv" +
                            "|All files (*.*)|*.*";
            string tempFileName = "";

            if (importManager != null)
            {
                tempFileName = importManager.OpenFileDialog(title, filter);
            }

            if (textBoxFileName != null)
            {
                // The dialog result replaces any text already typed rather than adding to it.
                textBoxFileName.Text = tempFileName;
            }
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool success;

            if (buttonNext != null)
            {
                // The page is in its finish state only when the button text exactly equals
                // buttonText_Finish.
                if (buttonNext.Text == buttonText_Finish)
                {
                    if (importWizardForm != null)
                    {
                        // DialogResult is set before Close so the caller sees OK, and the MDI
                        // parent repaints before the form closes.
                        importWizardForm.DialogResult = DialogResult.OK;

                        if (mdiParent != null)
                        {
                            mdiParent.Refresh();
                        }
                        importWizardForm.Close();
                    }
                }
                else
                {
                    Controllers.ImportController.ImportManager.SourceType tempSourceType = sourceType;
                    sourceType = tempSourceType;

                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Please wait while the file is validated.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating file ...";
                    }

                    // The status texts are written before ValidateForm; if validation fails they
                    // stay shown while the file controls remain visible.
                    success = ValidateForm();

                    if (success)
                    {
                        HideControls();

                        // Splitting happens only after validation, so the text box is not empty
                        // here; "a.dst,b.pes" gives two names, while "a.dst," gives "a.dst" and an
                        // empty second entry.
                        setFileNamesList();

                        SetDefaultEmbroideryDesignFormats();

                        // Proceed only if there are files to import
                        if (fileNamesList.Length > 0)
                        {
                            // Passes SelectFile and Congratulations as the two page types to
                            // OpenImport.
                            OpenImport(ImportWizardForm.ImportWizardFormType.SelectFile, ImportWizardForm.ImportWizardFormType.Congratulations);
                        }
                    }
                }
            }
        }

        public override void InitializeVariables()
        {
            currentFormType = ImportWizardForm.ImportWizardFormType.SelectFile;
        }

        public override void SetFormFieldValues()
        {
            string delimiter = ",";
            string delimitedFileName;

            if (textBoxFileName != null)
            {
                // The text is cleared first so the joined names never append to stale input.
                textBoxFileName.Text = "";

                if (fileNamesList != null)
                {
                    for (int i = 0; i < fileNamesList.Length; i++)
                    {
                        delimitedFileName = fileNamesList[i];

                        textBoxFileName.Text += delimitedFileName + delimiter;
                    }

                    // Trims the one trailing comma the loop adds: ["a.dst", "b.pes"] builds
                    // "a.dst,b.pes," and becomes "a.dst,b.pes"; an empty list leaves the box
                    // empty.
                    if (textBoxFileName.Text.EndsWith(delimiter))
                    {
                        textBoxFileName.Text = textBoxFileName.Text.Substring(0, textBoxFileName.Text.Length - delimiter.Length);
                    }
                }
            }
        }

        public override bool ValidateForm()
        {
            bool success = true;
            string message = "";

            if (textBoxFileName != null)
            {
                // Only an exactly empty string fails; text made of spaces passes and is later
                // split as a file name.
                if (textBoxFileName.Text == "")
                {
                    message = "You must select a file to import.";
                    textBoxFileName.Focus();
                    success = false;
                }
            }

            // The message box appears only when a check failed and an importManager exists; with
            // no text box the method returns true.
            if (message != "")
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return success;
        }

        private void setFileNamesList()
        {
            string delimiter = ",";
            char[] delimiters = delimiter.ToCharArray();

            if (textBoxFileName != null)
            {
                // Entries are not trimmed, so "a.dst, b.pes" keeps the leading space in " b.pes".
                fileNamesList = textBoxFileName.Text.Split(delimiters);
            }
        }

        #endregion
    }
}
