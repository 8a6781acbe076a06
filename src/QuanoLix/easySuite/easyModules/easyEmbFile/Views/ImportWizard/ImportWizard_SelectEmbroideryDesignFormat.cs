/*
 * Lets the user choose which embroidery design formats to import and then moves on to the import
 * page. The page works with seven checkboxes, six formats plus Select All. SetControls,
 * HideControls and SetFormFieldValues reach the checkboxes through the ImportWizardForm, while
 * Form_Resize positions the checkbox fields of this page, which only the full constructor fills.
 * SetFormFieldValues ticks a box for each format in the shared embroideryDesignFormats array and
 * fills that array with defaults first when it is null. buttonNext_Click either closes the wizard
 * when Next reads Finish, or hides the boxes, shows a validation message, validates and calls
 * OpenImport.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
    public class ImportWizard_SelectEmbroideryDesignFormat : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_SelectEmbroideryDesignFormat.cs";

        /// <summary>
        /// Unlike the other constructors, this one sets no fields and skips SetDelimiters.
        /// </summary>
        public ImportWizard_SelectEmbroideryDesignFormat()
            : base()
        {
        }

        public ImportWizard_SelectEmbroideryDesignFormat(int moduleid)
            : base()
        {
            SetDelimiters();
            currentModuleID = moduleid;
        }
        /// <summary>
        /// Keeps the MDI parent, which buttonNext_Click refreshes after closing the wizard.
        /// </summary>
        public ImportWizard_SelectEmbroideryDesignFormat(int moduleid, Form mdiparent)
            : base()
        {
            SetDelimiters();
            currentModuleID = moduleid;
            mdiParent = mdiparent;
        }

        /// <summary>
        /// The only constructor that fills this page's checkbox fields and importWizardForm.
        /// Without it, Form_Resize finds the checkbox fields null and skips them, and the methods
        /// that go through importWizardForm leave the checkboxes alone while that field is null.
        /// </summary>
        public ImportWizard_SelectEmbroideryDesignFormat(
            int moduleid, Form mdiparent, ImportWizardForm importwizardform,
            CheckBox checkboxembroiderydesignformat_JEF, CheckBox checkboxembroiderydesignformat_PCS,
            CheckBox checkboxembroiderydesignformat_PES, CheckBox checkboxembroiderydesignformat_SEW,
            CheckBox checkboxembroiderydesignformat_XXX, CheckBox checkboxembroiderydesignformat_DST,
            CheckBox checkboxembroiderydesignformat_SelectAll)
            : base()
        {
            SetDelimiters();
            currentModuleID = moduleid;
            checkBoxEmbroideryDesignFormat_JEF = checkboxembroiderydesignformat_JEF;
            checkBoxEmbroideryDesignFormat_PCS = checkboxembroiderydesignformat_PCS;
            checkBoxEmbroideryDesignFormat_PES = checkboxembroiderydesignformat_PES;
            checkBoxEmbroideryDesignFormat_SEW = checkboxembroiderydesignformat_SEW;
            checkBoxEmbroideryDesignFormat_XXX = checkboxembroiderydesignformat_XXX;
            checkBoxEmbroideryDesignFormat_DST = checkboxembroiderydesignformat_DST;
            checkBoxEmbroideryDesignFormat_SelectAll = checkboxembroiderydesignformat_SelectAll;
            importWizardForm = importwizardform;
            mdiParent = mdiparent;
        }
        #region Methods

        #region Controls

        /// <summary>
        /// Shows each format checkbox and Select All and brings them in front of the other controls
        /// on the form. Back is disabled and Next takes the keyboard focus. Each missing checkbox
        /// is skipped on its own.
        /// </summary>
        public override void SetControls()
        {
            if (importWizardForm != null)
            {
                if (importWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_JEF.Visible = true;
                    importWizardForm.checkBoxEmbroideryDesignFormat_JEF.BringToFront();
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_PCS.Visible = true;
                    importWizardForm.checkBoxEmbroideryDesignFormat_PCS.BringToFront();
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_PES.Visible = true;
                    importWizardForm.checkBoxEmbroideryDesignFormat_PES.BringToFront();
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_SEW.Visible = true;
                    importWizardForm.checkBoxEmbroideryDesignFormat_SEW.BringToFront();
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_XXX.Visible = true;
                    importWizardForm.checkBoxEmbroideryDesignFormat_XXX.BringToFront();
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_DST.Visible = true;
                    importWizardForm.checkBoxEmbroideryDesignFormat_DST.BringToFront();
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll.Visible = true;
                    importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll.BringToFront();
                }
            }

            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to import embroidery designs.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "Select one or more embroidery formats to import.";
            }

            if (buttonNext != null)
            {
                buttonNext.Focus();
            }

            Refresh();
        }
        /// <summary>
        /// Hides the seven checkboxes but leaves their Checked state unchanged, so earlier ticks
        /// remain when the boxes are shown again.
        /// </summary>
        public override void HideControls()
        {
            if (importWizardForm != null)
            {
                if (importWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_JEF.Visible = false;
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_PCS.Visible = false;
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_PES.Visible = false;
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_SEW.Visible = false;
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_XXX.Visible = false;
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_DST.Visible = false;
                }
                if (importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll != null)
                {
                    importWizardForm.checkBoxEmbroideryDesignFormat_SelectAll.Visible = false;
                }
            }

            Refresh();
        }

        #endregion Controls

        #region Form Field Values

        /// <summary>
        /// Only sets Checked to true: a box ticked earlier stays ticked even if its format is not
        /// in the array, and formats other than the six handled here are ignored. For an array
        /// holding DST and PES, those two boxes become ticked and the rest keep their current
        /// state.
        /// </summary>
        public override void SetFormFieldValues()
        {
            // A null array is first replaced by the defaults; if it is still null after that,
            // nothing is ticked.
            if (embroideryDesignFormats == null)
            {
                SetDefaultEmbroideryDesignFormats();
            }
            if (embroideryDesignFormats != null)
            {
                if (importWizardForm != null)
                {
                    foreach (ImportManager.EmbroideryDesignFormat embroideryDesignFormat in embroideryDesignFormats)
                    {
                        switch (embroideryDesignFormat)
                        {
                            // Each case ticks the matching box only when the wizard form holds
                            // that box.
                            case ImportManager.EmbroideryDesignFormat.JEF:
                                if (importWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
                                {
                                    importWizardForm.checkBoxEmbroideryDesignFormat_JEF.Checked = true;
                                }
                                break;
                            case ImportManager.EmbroideryDesignFormat.PCS:
                                if (importWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
                                {
                                    importWizardForm.checkBoxEmbroideryDesignFormat_PCS.Checked = true;
                                }
                                break;
                            case ImportManager.EmbroideryDesignFormat.PES:
                                if (importWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
                                {
                                    importWizardForm.checkBoxEmbroideryDesignFormat_PES.Checked = true;
                                }
                                break;
                            case ImportManager.EmbroideryDesignFormat.SEW:
                                if (importWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
                                {
                                    importWizardForm.checkBoxEmbroideryDesignFormat_SEW.Checked = true;
                                }
                                break;
                            case ImportManager.EmbroideryDesignFormat.XXX:
                                if (importWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
                                {
                                    importWizardForm.checkBoxEmbroideryDesignFormat_XXX.Checked = true;
                                }
                                break;
                            case ImportManager.EmbroideryDesignFormat.DST:
                                if (importWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
                                {
                                    importWizardForm.checkBoxEmbroideryDesignFormat_DST.Checked = true;
                                }
                                break;
                        }
                    }
                }
            }
        }

        #endregion Form Field Values

        #region Form Events

        /// <summary>
        /// Sets the page type, shows the checkboxes, ticks the stored formats and only then lays
        /// the boxes out. Any exception is logged and swallowed.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                SetControls();
                SetFormFieldValues();
                Form_Resize(sender, e);
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", exception.Message, exception.StackTrace, exception);
            }
        }
        /// <summary>
        /// Lays out a two-column grid under the status label. Select All sits at widthMargin * 5.
        /// DST, JEF and PCS stack below it at widthMargin * 7, and PES, SEW and XXX stack in a
        /// second column that starts level with DST. With widthMargin 10 and a 60-wide DST box, the
        /// left column is at 70 and the right column at 70 + 60 + 30 = 160.
        /// </summary>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        int width = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(width, 0);
                        labelCurrentProcess.Width = width;
                    }
                }
                if (checkBoxEmbroideryDesignFormat_SelectAll != null)
                {
                    // Each Top is taken from the box above it, so the order of these blocks
                    // matters: DST follows Select All, JEF follows DST, PCS follows JEF, PES again
                    // follows Select All, SEW follows PES and XXX follows SEW. Each Top is set
                    // only when labelCurrentProcess exists.
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_SelectAll.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    // Select All is indented five margins against the format boxes' seven, which
                    // sets it apart from them.
                    checkBoxEmbroideryDesignFormat_SelectAll.Left = widthMargin * 5;
                }
                if (checkBoxEmbroideryDesignFormat_DST != null)
                {
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_DST.Top = checkBoxEmbroideryDesignFormat_SelectAll.Top + checkBoxEmbroideryDesignFormat_SelectAll.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_DST.Left = widthMargin * 7;
                }
                if (checkBoxEmbroideryDesignFormat_JEF != null)
                {
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_JEF.Top = checkBoxEmbroideryDesignFormat_DST.Top + checkBoxEmbroideryDesignFormat_DST.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_JEF.Left = widthMargin * 7;
                }
                if (checkBoxEmbroideryDesignFormat_PCS != null)
                {
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_PCS.Top = checkBoxEmbroideryDesignFormat_JEF.Top + checkBoxEmbroideryDesignFormat_JEF.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_PCS.Left = widthMargin * 7;
                }
                if (checkBoxEmbroideryDesignFormat_PES != null)
                {
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_PES.Top = checkBoxEmbroideryDesignFormat_SelectAll.Top + checkBoxEmbroideryDesignFormat_SelectAll.Height + heightMargin;
                    // The left edge of PES defines the second column, and SEW and XXX copy it.
                    checkBoxEmbroideryDesignFormat_PES.Left = checkBoxEmbroideryDesignFormat_DST.Left + checkBoxEmbroideryDesignFormat_DST.Width + widthMargin * 3;
                }
                if (checkBoxEmbroideryDesignFormat_SEW != null)
                {
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_SEW.Top = checkBoxEmbroideryDesignFormat_PES.Top + checkBoxEmbroideryDesignFormat_PES.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_SEW.Left = checkBoxEmbroideryDesignFormat_PES.Left;
                }
                if (checkBoxEmbroideryDesignFormat_XXX != null)
                {
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_XXX.Top = checkBoxEmbroideryDesignFormat_SEW.Top + checkBoxEmbroideryDesignFormat_SEW.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_XXX.Left = checkBoxEmbroideryDesignFormat_PES.Left;
                }
                // After the layout, the wizard form is raised in front of other windows and the
                // page is repainted.
                if (importWizardForm != null)
                {
                    importWizardForm.BringToFront();
                }
                Refresh();
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", exception.Message, exception.StackTrace, exception);
            }
        }

        /// <summary>
        /// When Next shows buttonText_Finish, the click ends the wizard with DialogResult.OK;
        /// otherwise it moves on toward the import page.
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (buttonNext != null)
            {
                if (buttonNext.Text == buttonText_Finish)
                {
                    if (importWizardForm != null)
                    {
                        importWizardForm.DialogResult = DialogResult.OK;
                        importWizardForm.Close();
                    }
                    mdiParent.Refresh();
                }
                else
                {
                    ImportManager.EmbroideryDesignFormat[] tempEmbroideryDesignFormats = this.embroideryDesignFormats;
                    embroideryDesignFormats = tempEmbroideryDesignFormats;
                    // Reapplies the stored formats to the boxes, then hides the boxes and swaps in
                    // the validation texts. Refresh paints those texts before ValidateForm runs.
                    SetFormFieldValues();
                    HideControls();
                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Please wait while the embroidery design formats are validated.";
                    }
                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating the embroidery design formats ...";
                    }
                    Refresh();
                    bool success = ValidateForm();
                    // Only a successful validation opens the import page, which receives the
                    // wizard's from and to page types; otherwise the page stays as it is, with its
                    // boxes hidden.
                    if (success)
                    {
                        OpenImport(formType_From, formType_To);
                    }
                }
            }
        }

        #endregion Form Events

        #region Application Events

        public override void InitializeVariables()
        {
            currentFormType = ImportWizardForm.ImportWizardFormType.SelectEmbroideryFormats;
        }
        public override bool ValidateForm()
        {
            bool result = true;
            string message = "";

            if (!string.IsNullOrEmpty(message))
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage (message, MessageBoxButtons.OK);
                }
            }

            return result;
        }

        #endregion Application Events
        #endregion Methods
    }
}
