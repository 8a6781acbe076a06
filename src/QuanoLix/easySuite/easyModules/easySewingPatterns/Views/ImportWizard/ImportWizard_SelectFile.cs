using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImportWizard
{
    /// <summary>
    /// Wizard step where the user enters or browses for a file. The file is checked for existence
    /// and then for type before the import step opens.
    /// </summary>
    public class ImportWizard_SelectFile : IImportWizard
    {     
        private const string MODULENAME = "ImportWizard_SelectFile.cs";
        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_SelectFile"/> class.
        /// </summary>
        public ImportWizard_SelectFile()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_SelectFile"/> class.
        /// </summary>
        /// <param name="moduleid">The module identifier.</param>
        public ImportWizard_SelectFile(int moduleid)
        {
            //// set the delimiters to the default [---DO NOT CHANGE THIS CODE---]
            SetDelimiters();

            //// set the module id
            currentModuleID = moduleid;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_SelectFile"/> class.
        /// </summary>
        /// <param name="moduleid">The module identifier.</param>
        /// <param name="mdiparent">The mdiparent.</param>
        public ImportWizard_SelectFile(int moduleid, Form mdiparent)
        {
            // set the delimiters to the default [---DO NOT CHANGE THIS CODE---]
            SetDelimiters();

            // set the module id
            currentModuleID = moduleid;

            // set the mdi parent
            mdiParent = mdiparent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_SelectFile"/> class.
        /// </summary>
        /// <param name="moduleid">The module identifier.</param>
        /// <param name="mdiparent">The mdiparent.</param>
        /// <param name="importwizardform">The importwizardform.</param>
        /// <param name="labelfilename">The labelfilename.</param>
        /// <param name="textboxfilename">The textboxfilename.</param>
        /// <param name="buttonbrowse">The buttonbrowse.</param>
        public ImportWizard_SelectFile(int moduleid, Form mdiparent, ImportWizardForm importwizardform, Label labelfilename,
            TextBox textboxfilename, Button buttonbrowse)
        {
            // set the delimiters to the default [---DO NOT CHANGE THIS CODE---]
            SetDelimiters();

            // set the module id
            currentModuleID = moduleid;

            // set the MdiParent
            mdiParent = mdiparent;

            // set the file controls
            labelFileName = labelfilename;
            textBoxFileName = textboxfilename;
            buttonBrowse = buttonbrowse;

            // set the current import wizard
            currentImportWizard = this;

            // set the import wizard form
            importWizardForm = importwizardform;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Sets the controls.
        /// </summary>
        public override void SetControls()
        {
            //// set the description label
            if (labelDescription != null)
            {
                labelDescription.Text =
                    "Click Next to import the file.";
            }

            // set the informational label
            string programname = "";
            if (importManager != null)
            {
                programname = importManager.GetProgramName();
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text =
                    "Select a file to import.  Click the Next button below to import the file.  ";
            }

            // show the file controls
            if (labelFileName != null)
            {
                // The file controls share the wizard area with other steps' controls, so they are
                // raised to draw on top.
                labelFileName.Visible = true;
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

            // set the back button
            if (buttonBack != null)
            {
                // Back is available on this step, unlike on the first step.
                buttonBack.Enabled = true;
            }

            Refresh();
        }

        /// <summary>
        /// Handles the Load event of the Form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public override void Form_Load(System.Object sender, System.EventArgs e)
        {
            // Also called again after a file of the wrong type is rejected, to rebuild the page
            // and refill the box from fileNamesList.
            try
            {
                // initialize the variables
                InitializeVariables();

                // set the controls
                SetControls();

                // set the form field values
                SetFormFieldValues();

                // set the initial focus
                if (textBoxFileName != null)
                {
                    // Focus is set after SetFormFieldValues, so the box already holds the earlier
                    // names.
                    textBoxFileName.Focus();
                }
            }
            catch (Exception ex)
            {
                // log the error
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Handles the Resize event of the Form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public override void Form_Resize(System.Object sender, System.EventArgs e)
        {
            int maxwidth;

            try
            {
                // set the label
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        // Same width rule as the other steps. For example, 600 - 10 - 10 = 580.
                        maxwidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(maxwidth, 0);
                        labelCurrentProcess.Width = maxwidth;
                    }
                }

                // set the file controls
                if (buttonBrowse != null)
                {
                    // Right-aligned: panel width minus a margin minus the button width. For
                    // example, 600 - 10 - 75 = 515.
                    if (panelDetails != null) buttonBrowse.Left = panelDetails.Width - widthMargin - buttonBrowse.Width;
                    if (labelCurrentProcess != null)
                        buttonBrowse.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }

                if (labelFileName != null)
                {
                    labelFileName.Left = widthMargin;
                    // The label and text box take their Top from the Browse button, so the button
                    // must be placed first.
                    if (buttonBrowse != null) labelFileName.Top = buttonBrowse.Top;
                    if (textBoxFileName != null)
                    {
                        textBoxFileName.Left = labelFileName.Left + labelFileName.Width + widthMargin;

                        if (buttonBrowse != null)
                        {
                            textBoxFileName.Top = buttonBrowse.Top;
                            // The box fills the gap up to the button, less a margin. For example,
                            // 515 - 10 - 100 = 405.
                            textBoxFileName.Width = buttonBrowse.Left - widthMargin - textBoxFileName.Left;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // log the error
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public override void buttonNext_Click(System.Object sender, System.EventArgs e)
        {
            bool validform;

            if (buttonNext != null)
            {
                if (buttonNext.Text == buttonText_Finish)
                {
                    // close the form
                    if (importWizardForm != null)
                    {
                        // The OK result is set before Close so the caller sees OK. The parent is
                        // refreshed before the wizard closes.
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
                    // validate the form
                    validform = ValidateForm();
                    // Validation runs before the controls are hidden, so an empty box leaves the
                    // page as it was apart from the message.
                    if (validform)
                    {
                        // set the status message
                        if (labelDescription != null)
                        {
                            labelDescription.Text =
                                "Please wait while the file(s) are validated."; // set wizard title label
                        }

                        if (labelCurrentProcess != null)
                        {
                            labelCurrentProcess.Text = "Validating file(s) ...";
                        }

                        // hide the select file box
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

                        // Repaint so the wait text shows before the file checks run.
                        Refresh();

                        // get the list of fileNamesList and the count
                        string delimiter = ",";
                        char[] splitter = delimiter.ToCharArray();
                        if (textBoxFileName != null)
                        {
                            // Split always returns at least one element, even for empty text. Only
                            // the first entry is checked and imported; for example, "a.csv,b.csv"
                            // imports "a.csv". A comma inside a path splits that path.
                            fileNamesList = textBoxFileName.Text.Split(splitter);
                            if (fileNamesList.Length > 0)
                            {
                                // is the file valid and does it exist
                                if (importManager != null)
                                {
                                    // Existence is checked before type, so a missing file never
                                    // reaches the type check.
                                    bool exists = importManager.IsExistingFile(fileNamesList[0]);
                                    if (exists)
                                    {
                                        // is the file of the right type
                                        bool legaltype = importManager.IsLegalFileType(fileNamesList[0]);
                                        if (legaltype)
                                        {
                                            // set the filepath
                                            filePath = fileNamesList[0];

                                            // set the file type
                                            string extension = importManager.GetExtension(fileNamesList[0]);
                                            // Any legal extension other than csv or zip is treated
                                            // as TXT. The comparison ignores case.
                                            fileType = ImportManager.FileType.TXT;
                                            if (extension.ToLower() == "csv")
                                            {
                                                fileType = ImportManager.FileType.CSV;
                                            }
                                            else if (extension.ToLower() == "zip")
                                            {
                                                fileType = ImportManager.FileType.ZIP;
                                            }

                                            // import the file(s) - open the import form
                                            OpenImport();
                                        }
                                        else
                                        {
                                            // The accepted types are built from the enum names,
                                            // giving "CSV, TXT, ZIP", so the message follows
                                            // any renaming of those members.
                                            string acceptabletypes =
                                                Enum.GetName(typeof(ImportManager.FileType), ImportManager.FileType.CSV);
                                            acceptabletypes = acceptabletypes + ", " +
                                                              Enum.GetName(typeof(ImportManager.FileType),
                                                                  ImportManager.FileType.TXT);
                                            acceptabletypes = acceptabletypes + ", " +
                                                              Enum.GetName(typeof(ImportManager.FileType),
                                                                  ImportManager.FileType.ZIP);
                                            string message = "This file is not an acceptable file type for importing.  Please select a file with an extension of " +
                                                             acceptabletypes + ".";
                                            importManager.DisplayMessage(message, MessageBoxButtons.OK);
                                            // Re-running Load shows the file controls again and
                                            // refills the box from fileNamesList.
                                            Form_Load(sender, e);
                                        }
                                    }
                                    else
                                    {
                                        // A missing file restores the page in place instead of
                                        // through Form_Load.
                                        string message = "This file does not exist.  Please select an existing file.";
                                        importManager.DisplayMessage(message, MessageBoxButtons.OK);

                                        //// set the informational label
                                        string programname = importManager.GetProgramName();

                                        if (labelCurrentProcess != null)
                                        {
                                            labelCurrentProcess.Visible = true;
                                            labelCurrentProcess.Text =
                                                "This wizard will allow you to import a file into " + programname +
                                                ".  Select a file to import.  Click the Next button below to import the file.  ";
                                        }

                                        // show the file controls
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

                                        if (importWizardForm != null)
                                        {
                                            importWizardForm.Refresh();
                                        }

                                        if (textBoxFileName != null)
                                        {
                                            textBoxFileName.Focus();
                                        }
                                        // Rejoins fileNamesList so the names entered earlier
                                        // reappear.
                                        SetFormFieldValues();

                                        // set the back button
                                        if (buttonBack != null)
                                        {
                                            buttonBack.Enabled = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the variables.
        /// </summary>
        public override void InitializeVariables()
        {
            // initialize variables
            currentFormType = ImportWizardForm.ImportWizardFormType.SelectFile;
        }

        /// <summary>
        /// Sets the form field values.
        /// </summary>
        public override void SetFormFieldValues()
        {
            string delimiter = ",";

            // set the field values
            if (textBoxFileName != null)
            {
                textBoxFileName.Text = "";
                if (fileNamesList != null)
                {
                    foreach (string fileNamesListItem in fileNamesList)
                    {
                        {
                            // Each entry is followed by a comma, and the trailing comma is cut
                            // below. For example, {"a", "b"} gives "a,b," and then "a,b". A null
                            // list leaves the box empty.
                            textBoxFileName.Text += fileNamesListItem + delimiter;
                        }
                    }

                    if (textBoxFileName.Text.EndsWith(delimiter))
                    {
                        textBoxFileName.Text = textBoxFileName.Text.Substring(0,
                            textBoxFileName.Text.Length - delimiter.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the form.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateForm()
        {
            bool valid = true;
            string message = "";

            // validate the field values
            if (textBoxFileName != null)
            {
                // Only an empty box is rejected here. Text made of spaces passes this check.
                if (textBoxFileName.Text == "")
                {
                    message = "You must select a file to import.";
                    // Focus returns to the box so the user can type a name right after the
                    // message.
                    textBoxFileName.Focus();
                    valid = false;
                }
            }

            // if there was an error message display it
            if (message != "")
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return valid;
        }
        #endregion
    }     
}
