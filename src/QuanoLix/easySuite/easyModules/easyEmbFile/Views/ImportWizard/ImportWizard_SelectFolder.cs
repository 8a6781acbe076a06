/*
 * Drives the wizard step where the user picks a folder of embroidery designs to import. The step
 * works with a folder label, text box and browse button handed to the full constructor, plus
 * labels, panels and margins from the IImportWizard base. Form_Load sets the form type, loads data
 * tables for the source type, shows the controls, fills the text box and lays everything out. On
 * Next, a non-empty folder name is stored in folderPath, this step's controls are hidden and the
 * design-format step opens; otherwise the prompts are restored.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
    public class ImportWizard_SelectFolder : IImportWizard
    {
        #region Class Variables, Constructors, and FormLoad

        #region Class Variables
        /// <summary>
        /// Passed to the error logger as the module name so logged exceptions can be traced to this
        /// step.
        /// </summary>
        private const string MODULENAME = "ImportWizard_SelectFolder.cs";

        #endregion
        #region Constructors

        /// <summary>
        /// Leaves every control reference unset; the methods below null-check each control, so they
        /// do nothing for missing ones instead of throwing.
        /// </summary>
        public ImportWizard_SelectFolder()
            : base()
        {
        }

        public ImportWizard_SelectFolder(int moduleid)
            : base()
        {
            SetDelimiters();
            currentModuleID = moduleid;
        }

        public ImportWizard_SelectFolder(int moduleid, Form mdiparent)
            : base()
        {
            SetDelimiters();

            currentModuleID = moduleid;
            mdiParent = mdiparent;
        }

        /// <summary>
        /// The file-name label and text box are stored as this step's folder controls. Setting
        /// currentImportWizard to this makes this instance the wizard's current step.
        /// </summary>
        public ImportWizard_SelectFolder(int moduleid, Form mdiparent, ImportWizardForm importwizardform, Label labelfilename, TextBox textboxfilename, Button buttonbrowse)
            : base()
        {
            SetDelimiters();

            currentModuleID = moduleid;
            mdiParent = mdiparent;
            labelFolderName = labelfilename;
            textBoxFolderName = textboxfilename;
            buttonBrowse = buttonbrowse;
            currentImportWizard = this;

            importWizardForm = importwizardform;
        }

        #endregion

        #endregion
        #region Form Methods

        #region Particular Methods

        /// <summary>
        /// Restores this step's prompts and shows the folder controls. BringToFront puts them above
        /// other controls on the same panel. With no import manager the program name is empty, so
        /// the sentence reads "into ." with nothing before the full stop.
        /// </summary>
        public override void SetControls()
        {
            string programName;

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to select embroidery design formats.";
            }

            programName = "";
            if (importManager != null)
            {
                programName = importManager.GetProgramName();
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "This wizard will allow you to import all the embroidery designs from a folder into " + programName
                                            + ".  Select a folder to import.  Click the Next button below to select embroidery design formats.  ";
            }

            if (labelFolderName != null)
            {
                labelFolderName.Visible = true;
                labelFolderName.BringToFront();
            }

            if (textBoxFolderName != null)
            {
                textBoxFolderName.Visible = true;
                textBoxFolderName.BringToFront();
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

            if (labelFolderName != null)
            {
                labelFolderName.Visible = true;
            }

            if (textBoxFolderName != null)
            {
                textBoxFolderName.Visible = true;
            }

            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = true;
            }

            // Repaints right away so the new texts and visibility appear without waiting for the
            // message loop.
            Refresh();
        }

        /// <summary>
        /// Hides only the folder row and leaves the description labels, whose text the next step
        /// can overwrite.
        /// </summary>
        public override void HideControls()
        {
            if (labelFolderName != null)
            {
                labelFolderName.Visible = false;
            }

            if (textBoxFolderName != null)
            {
                textBoxFolderName.Visible = false;
            }

            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = false;
            }

            Refresh();
        }

        #endregion

        #region Standard Form Methods

        /// <summary>
        /// The order matters: the form type is set before the tables load, and SetControls sets the
        /// label text before Form_Resize measures the label's height.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                bool result;

                if (importManager != null)
                {
                    result = importManager.SetDataTables(sourceType);
                }
                SetControls();

                SetFormFieldValues();

                // Lays the controls out once before the form is first shown; later resizes reach
                // Form_Resize through the resize event.
                Form_Resize(sender, e);

                if (textBoxFolderName != null)
                {
                    textBoxFolderName.Focus();
                }
            }
            catch (Exception err)
            {
                // The exception is logged and not rethrown, so the form still opens with whatever
                // setup finished before the failure.
                errorLogger.LogError(MODULENAME, "Form_Load()", err.Message, err.StackTrace, err);
            }
        }

        /// <summary>
        /// Stacks the layout from the top down. The process label goes below panelLine1, the browse
        /// button goes right-aligned below that label, and the folder label and text box share the
        /// button's row. For example, with panelDetails.Width 600, widthMargin 10 and a browse
        /// button 80 wide, the button's Left is 510. A folder label at Left 10 with Width 70 puts
        /// the text box at Left 90 with Width 510 - 10 - 90 = 410.
        /// </summary>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                int width;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;

                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        width = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A MaximumSize height of 0 leaves the height unlimited while capping the
                        // width. When the label grows taller, the browse row moves down with it,
                        // because the button's Top is taken from the label's bottom.
                        labelCurrentProcess.MaximumSize = new Size(width, 0);
                        labelCurrentProcess.Width = width;
                    }
                }

                if (buttonBrowse != null)
                {
                    if (panelDetails != null) buttonBrowse.Left = panelDetails.Width - widthMargin - buttonBrowse.Width;
                    if (labelCurrentProcess != null) buttonBrowse.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }

                if (labelFolderName != null)
                {
                    labelFolderName.Left = widthMargin;

                    if (buttonBrowse != null) labelFolderName.Top = buttonBrowse.Top;

                    if (textBoxFolderName != null)
                    {
                        textBoxFolderName.Left = labelFolderName.Left + labelFolderName.Width + widthMargin;

                        if (buttonBrowse != null)
                        {
                            textBoxFolderName.Top = buttonBrowse.Top;
                            textBoxFolderName.Width = buttonBrowse.Left - widthMargin - textBoxFolderName.Left;
                        }
                    }
                }


            }
            catch (Exception err)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", err.Message, err.StackTrace, err);
            }
        }

        /// <summary>
        /// Replaces the text box contents with whatever the folder dialog returns. With no import
        /// manager the box is cleared.
        /// </summary>
        public override void buttonBrowse_Click(object sender, EventArgs e)
        {
            string dialogTitle = "Import Folder";
            string folder = "";

            if (importManager != null)
            {
                folder = importManager.OpenFolderDialog(dialogTitle);
            }

            if (textBoxFolderName != null)
            {
                textBoxFolderName.Text = folder;
            }
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (buttonNext != null)
            {
                // When the button shows the finish text, the wizard closes with DialogResult.OK
                // and the MDI parent is repainted. No validation runs on that path.
                if (buttonNext.Text == buttonText_Finish)
                {
                    if (importWizardForm != null)
                    {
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
                    ImportManager.SourceType temp;
                    temp = sourceType;
                    sourceType = temp;

                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Please wait while the folder is validated.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating the folder ...";
                    }

                    // Forces the wait messages to paint before ValidateForm runs, which may open a
                    // message box.
                    Refresh();

                    bool result = ValidateForm();

                    if (result)
                    {
                        // The folder path is taken from the text box only after validation passes,
                        // so folderPath never gets an empty name through this path.
                        folderPath = textBoxFolderName.Text;
                        HideControls();
                        OpenSelectEmbroideryDesignFormats();
                    }
                    else
                    {
                        // Puts back the normal description and process texts that were replaced by
                        // the wait messages above.
                        SetControls();
                    }
                }
            }
        }

        #endregion

        #region Initialize, Set & Validate Values

        public override void InitializeVariables()
        {
            // Identifies this step to the wizard form as the folder-selection page.
            currentFormType = ImportWizardForm.ImportWizardFormType.SelectFolder;
        }
        
        /// <summary>
        /// Joins fileNamesList into the text box, separated by commas. For example, ["A", "B"]
        /// first builds "A,B," and the trailing delimiter is then cut to give "A,B". A null or
        /// empty list leaves the box empty.
        /// </summary>
        public override void SetFormFieldValues()
        {
            string delimiter = ",";
            string name;

            if (textBoxFolderName != null)
            {
                textBoxFolderName.Text = "";

                if (fileNamesList != null)
                {
                    foreach (string item in fileNamesList)
                    {
                        name = item;
                        textBoxFolderName.Text += name + delimiter;
                    }
                    if (textBoxFolderName.Text.EndsWith(delimiter))
                    {
                        textBoxFolderName.Text = textBoxFolderName.Text.Substring(0, textBoxFolderName.Text.Length - delimiter.Length);
                    }
                }
            }
        }

        /// <summary>
        /// The only check is that the text is not empty; a name typed by hand passes without
        /// further testing. With no text box the result stays true. With no import manager the
        /// error message is not shown, but false is still returned.
        /// </summary>
        public override bool ValidateForm()
        {
            bool result = true;
            string errorMessage = "";

            if (textBoxFolderName != null)
            {
                if (textBoxFolderName.Text == "")
                {
                    errorMessage = "You must select a folder.";
                    textBoxFolderName.Focus();
                    result = false;
                }
            }

            if (errorMessage != "")
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(errorMessage, MessageBoxButtons.OK);
                }
            }
            return result;
        }

        #endregion
        #endregion

    }
}
