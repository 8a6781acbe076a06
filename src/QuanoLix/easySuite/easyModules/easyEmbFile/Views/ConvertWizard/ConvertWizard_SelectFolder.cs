/*
 * Runs the folder-selection step of a conversion wizard. It shows a label, text box and browse
 * button handed in by the owning form, lays them out below the description text, and fills the
 * text box from a folder dialog opened through the convert manager. On Next it checks that a
 * folder was entered, saves the text in folderPath, hides its controls and opens the
 * format-selection step. When the Next button shows the finish caption, it closes the wizard form
 * with an OK result instead. Most fields it uses come from the IConvertWizard base and are
 * null-checked, so the step works with missing controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{

    /// <summary>
    /// Overrides the base wizard step hooks, so the owning form can call load, resize, button and
    /// validation handlers without knowing which step is active.
    /// </summary>
    public class ConvertWizard_SelectFolder : IConvertWizard
    {

        private const string MODULENAME = "ConvertWizard_SelectFolder.cs";

        /// <summary>
        /// Sets no module id, parent or controls, so every control stays null and the handlers
        /// below skip them.
        /// </summary>
        public ConvertWizard_SelectFolder()
        {

        }

        public ConvertWizard_SelectFolder(int moduleid)
        {
            SetDelimiters();
            currentModuleID = moduleid;
        }

        public ConvertWizard_SelectFolder(int moduleid, Form mdiparent)
        {
            SetDelimiters();
            currentModuleID = moduleid;
            mdiParent = mdiparent;
        }

        /// <summary>
        /// Only this overload stores the step's own controls, makes this the current wizard and
        /// keeps the form that buttonNext_Click closes.
        /// </summary>
        public ConvertWizard_SelectFolder(int moduleid, Form mdiparent, ConvertWizardForm convertwizardform,
            Label labelfilename, TextBox textboxfilename, Button buttonbrowse)
        {
            SetDelimiters();
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            labelFolderName = labelfilename;
            textBoxFolderName = textboxfilename;
            buttonBrowse = buttonbrowse;
            currentConvertWizard = this;
            convertWizardForm = convertwizardform;
        }

        /// <summary>
        /// The program name stays empty when there is no convert manager, so the sentence then
        /// reads "into .".
        /// </summary>
        public override void SetControls()
        {
            labelDescription.Text = "Click Next to select embroidery design formats.";

            string programname = "";
            if (convertManager != null)
            {
                programname = convertManager.GetProgramName();
            }

            labelCurrentProcess.Visible = true;
            labelCurrentProcess.Text = "This wizard will allow you to convert all the embroidery " +
                "designs from a folder into " + programname + ".  Select a folder " +
                "to convert.  Click the Next button below to select embroidery design formats.  ";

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
            // Repaints at once so the restored texts and controls show before control returns to
            // the message loop.
            Refresh();
        }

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

        /// <summary>
        /// InitializeVariables must run first so the form type is set before controls and field
        /// values are applied. Any exception is logged, not rethrown, and the steps after it are
        /// skipped.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();

                if (convertManager != null)
                {
                    // Prepares the manager's data tables for the inherited sourceType before any
                    // field values are shown.
                    convertManager.SetDataTables(sourceType);
                }

                SetControls();
                SetFormFieldValues();
                Form_Resize(sender, e);
                textBoxFolderName.Focus();
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()",
                    ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Each control is placed relative to the one above it: description under panelLine1,
        /// browse button right-aligned under the description, folder label and text box on the
        /// button's row. For example, with panelDetails 600 wide, margin 10 and button 80 wide, the
        /// button sits at 510. A 70-wide label at 10 puts the text box at 90 with width 510 - 10 -
        /// 90 = 410.
        /// </summary>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null)
                        labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        int width = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A height of 0 in MaximumSize means no height limit, so the text wraps at
                        // the panel width and grows downward.
                        labelCurrentProcess.MaximumSize = new Size(width, 0);
                        labelCurrentProcess.Width = width;
                    }
                }

                if (buttonBrowse != null)
                {
                    if (panelDetails != null)
                        buttonBrowse.Left = panelDetails.Width - widthMargin - buttonBrowse.Width;
                    // Uses the description's height after wrapping, so the button row moves down
                    // when the text takes more lines.
                    if (labelCurrentProcess != null)
                        buttonBrowse.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }

                if (labelFolderName != null)
                {
                    labelFolderName.Left = widthMargin;
                    if (buttonBrowse != null)
                        labelFolderName.Top = buttonBrowse.Top;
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
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()",
                    ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// The text box always gets the dialog's return value, so any earlier entry is replaced.
        /// Without a manager it is set to an empty string.
        /// </summary>
        public override void buttonBrowse_Click(object sender, EventArgs e)
        {
            String title = "Convert Folder";
            String dir = "";

            if (convertManager != null)
            {
                dir = convertManager.OpenFolderDialog(title);
            }

            if (textBoxFolderName != null)
            {
                textBoxFolderName.Text = dir;
            }
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (buttonNext != null)
            {
                // The step tells finishing from advancing only by comparing the button caption
                // with buttonText_Finish.
                if (buttonNext.Text == buttonText_Finish)
                {
                    if (convertWizardForm != null)
                    {
                        convertWizardForm.DialogResult = DialogResult.OK;
                        if (mdiParent != null)
                        {
                            mdiParent.Refresh();
                        }
                        convertWizardForm.Close();
                    }
                }
                else
                {
                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Please wait while the folder is validated.";
                    }
                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating the folder ...";
                    }
                    // Forces a repaint so the wait messages appear before validation, which may
                    // show a message box.
                    Refresh();

                    bool isvalid = ValidateForm();
                    if (isvalid == true)
                    {
                        // Saved only after a successful check, so SetFormFieldValues can restore
                        // it if the step is shown again.
                        folderPath = textBoxFolderName.Text;

                        HideControls();
                        OpenSelectEmbroideryDesignFormats_FROM();
                    }
                    else
                    {
                        // Restores the description and instructions that were replaced by the
                        // validation messages above.
                        SetControls();
                    }
                }
            }
        }

        /// <summary>
        /// Tells the owning form which wizard step is active.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ConvertWizardForm.ConvertWizardFormType.SelectFolder;
        }

        /// <summary>
        /// An empty saved path leaves the text box as it is rather than clearing it.
        /// </summary>
        public override void SetFormFieldValues()
        {
            if (textBoxFolderName != null)
            {
                if (!String.IsNullOrEmpty(folderPath))
                {
                    textBoxFolderName.Text = folderPath;
                }
            }
        }
        /// <summary>
        /// Only an exactly empty text fails. If the text box is null the form counts as valid, and
        /// the error is shown only when a convert manager exists.
        /// </summary>
        public override bool ValidateForm()
        {
            bool isvalid = true;
            String error = "";

            if (textBoxFolderName != null)
            {
                if (textBoxFolderName.Text == "")
                {
                    error = "You must select a folder.";
                    textBoxFolderName.Focus();
                    isvalid = false;
                }
            }
            if (error != "")
            {
                if (convertManager != null)
                {
                    convertManager.DisplayMessage(error, MessageBoxButtons.OK);
                }
            }
            return isvalid;
        }
    }
}
