/*
 * Drives the wizard step where the user picks the embroidery formats to convert to. Form_Load runs
 * InitializeVariables, SetControls and SetFormFieldValues in that order, then Form_Resize lays out
 * the six format check boxes in two columns of three below the status label. SetFormFieldValues
 * ticks the boxes for the formats in embroideryDesignFormats_TO, filling in defaults when that
 * array is null, and disables the box whose format matches the first source file. When the Next
 * button reads Finish, Next closes the wizard with OK. Otherwise it hides the boxes, shows a
 * validating message and calls OpenConvert once ValidateForm passes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.IO;


using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{
    // Select Embroidery Design format
    public class ConvertWizard_SelectEmbroideryDesignFormat_TO : IConvertWizard
    {

        #region Constructors

        /// <summary>
        /// Passed as the module name to errorLogger.LogError, so errors caught in Form_Load and
        /// Form_Resize are logged against this class.
        /// </summary>
        private const string MODULENAME = "ConvertWizard_SelectEmbroideryDesignFormat_TO.cs";

        /// <summary>
        /// Unlike the other constructors, this one neither calls SetDelimiters nor sets
        /// currentModuleID, convertWizardForm or the check box fields.
        /// </summary>
        public ConvertWizard_SelectEmbroideryDesignFormat_TO()
        {

        }
        public ConvertWizard_SelectEmbroideryDesignFormat_TO(int moduleID)
        {
            SetDelimiters();
            currentModuleID = moduleID;
        }

        public ConvertWizard_SelectEmbroideryDesignFormat_TO(int moduleID, Form MDIParent)
        {
            SetDelimiters();
            currentModuleID = moduleID;
            mdiParent = MDIParent;
        }

        /// <summary>
        /// The six check boxes are stored in this instance's own fields, and Form_Resize positions
        /// those fields. HideControls and SetFormFieldValues instead reach the boxes through
        /// convertWizardForm's fields.
        /// </summary>
        public ConvertWizard_SelectEmbroideryDesignFormat_TO(int moduleID, Form MDIParent,
            ConvertWizardForm convertWizardForm,
            CheckBox checkBoxEmbroideryDesignFormat_JEF, CheckBox checkBoxEmbroideryDesignFormat_PCS,
            CheckBox checkBoxEmbroideryDesignFormat_PES, CheckBox checkBoxEmbroideryDesignFormat_SEW, CheckBox checkBoxEmbroideryDesignFormat_XXX, CheckBox checkBoxEmbroideryDesignFormat_DST)
        {
            SetDelimiters();
            currentModuleID = moduleID;
            this.checkBoxEmbroideryDesignFormat_JEF = checkBoxEmbroideryDesignFormat_JEF;
            this.checkBoxEmbroideryDesignFormat_PCS = checkBoxEmbroideryDesignFormat_PCS;
            this.checkBoxEmbroideryDesignFormat_PES = checkBoxEmbroideryDesignFormat_PES;
            this.checkBoxEmbroideryDesignFormat_SEW = checkBoxEmbroideryDesignFormat_SEW;
            this.checkBoxEmbroideryDesignFormat_XXX = checkBoxEmbroideryDesignFormat_XXX;
            this.checkBoxEmbroideryDesignFormat_DST = checkBoxEmbroideryDesignFormat_DST;
            this.convertWizardForm = convertWizardForm;
            mdiParent = MDIParent;
        }

        #endregion


        #region Functions

        /// <summary>
        /// Sets the step's description and instruction texts, gives the Next button keyboard focus,
        /// then repaints. Each control is touched only when its reference is non-null.
        /// </summary>
        public override void SetControls()
        {
            if (buttonNext != null)
            {
                buttonBack.Enabled = false;
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to convert embroidery designs.";
            }

            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Visible = true;
                this.labelCurrentProcess.Text = "Select one or more embroidery formats to convert to.";
            }

            if (this.buttonNext != null)
            {
                this.buttonNext.Focus();
            }

            Refresh();
        }

        /// <summary>
        /// Hides all six format boxes on convertWizardForm. buttonNext_Click calls this before
        /// writing its validation texts, so only the status labels remain in view while validation
        /// runs.
        /// </summary>
        public override void HideControls()
        {
            if (convertWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
            {
                convertWizardForm.checkBoxEmbroideryDesignFormat_JEF.Visible = false;
            }
            if (convertWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
            {
                convertWizardForm.checkBoxEmbroideryDesignFormat_PCS.Visible = false;
            }
            if (convertWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
            {
                convertWizardForm.checkBoxEmbroideryDesignFormat_PES.Visible = false;
            }
            if (convertWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
            {
                convertWizardForm.checkBoxEmbroideryDesignFormat_SEW.Visible = false;
            }
            if (convertWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
            {
                convertWizardForm.checkBoxEmbroideryDesignFormat_XXX.Visible = false;
            }
            if (convertWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
            {
                convertWizardForm.checkBoxEmbroideryDesignFormat_DST.Visible = false;
            }

            Refresh();
        }

        /// <summary>
        /// Maps the box's Text to a format with GetExtensionEmbroideryDesignFormat and compares it
        /// to the source file's format. For example, with a PES source the PES box is disabled and
        /// unchecked, while the other five are enabled and keep their Checked state. When the
        /// source format is NONE, a box is disabled only if its text also maps to NONE. Every box
        /// passed in is made visible and brought to the front.
        /// </summary>
        private void setEmbroideryDesignFormatCheckBox(CheckBox checkBox,
                                                            ConvertManager.EmbroideryDesignFormat selectedFileEmbroideryDesignFormat)
        {
            ConvertManager.EmbroideryDesignFormat currentEmbroiderDesignFormat = GetExtensionEmbroideryDesignFormat(checkBox.Text);
            if (checkBox != null)
            {
                // Unchecking as well as disabling means a box ticked earlier by SetFormFieldValues
                // step 1 cannot stay selected for the source's own format.
                if (selectedFileEmbroideryDesignFormat == currentEmbroiderDesignFormat)
                {
                    checkBox.Enabled = false;
                    checkBox.Checked = false;
                }
                else
                {
                    checkBox.Enabled = true;
                }
                checkBox.Visible = true;
                checkBox.BringToFront();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The order matters. currentFormType is set first, then texts, then check states and
        /// visibility, and the layout runs last so it sees the label text already set. An exception
        /// is logged rather than rethrown, so a failing step skips the steps after it.
        /// </summary>
        public override void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                InitializeVariables();
                SetControls();
                SetFormFieldValues();
                Form_Resize(sender, e);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Places the status label under panelLine1 at the left margin, spanning panelDetails less
        /// a margin on each side. DST, JEF and PCS stack in a first column at seven margins from
        /// the left. PES, SEW and XXX stack in a second column to the right of DST. For example,
        /// with widthMargin 10 and a DST box 60 wide, the first column sits at Left 70 and the
        /// second at 70 + 60 + 30 = 160.
        /// </summary>
        public override void Form_Resize(object sender, System.EventArgs e)
        {
            try
            {
                int w;
                // POSITION CONTROLS
                if (this.labelCurrentProcess != null)
                {
                    this.labelCurrentProcess.Left = widthMargin;
                    // Each Top below is chained from the control above it, so the statements must
                    // stay in this order for the stacking to work.
                    if (this.panelLine1 != null) this.labelCurrentProcess.Top = this.panelLine1.Top + this.panelLine1.Height + this.heightMargin;
                    if (this.panelDetails != null)
                    {
                        // Because Left equals widthMargin, this leaves one margin on each side.
                        // With panelDetails 500 wide and widthMargin 10, w is 500 - 10 - 10 = 480.
                        w = this.panelDetails.Width - this.widthMargin - labelCurrentProcess.Left;
                        // A MaximumSize height of 0 leaves the height unbounded in Windows Forms,
                        // so only the width is capped at w.
                        this.labelCurrentProcess.MaximumSize = new Size(w, 0);
                        this.labelCurrentProcess.Width = w;
                    }
                }

                if (this.checkBoxEmbroideryDesignFormat_DST != null)
                {
                    // The first row of both columns starts one heightMargin below the bottom of
                    // the status label.
                    if (this.labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_DST.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_DST.Left = widthMargin * 7;
                }
                if (this.checkBoxEmbroideryDesignFormat_JEF != null)
                {
                    if (this.labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_JEF.Top = checkBoxEmbroideryDesignFormat_DST.Top + checkBoxEmbroideryDesignFormat_DST.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_JEF.Left = widthMargin * 7;
                }
                if (this.checkBoxEmbroideryDesignFormat_PCS != null)
                {
                    if (this.labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_PCS.Top = checkBoxEmbroideryDesignFormat_JEF.Top + checkBoxEmbroideryDesignFormat_JEF.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_PCS.Left = widthMargin * 7;
                }
                if (this.checkBoxEmbroideryDesignFormat_PES != null)
                {
                    if (this.labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_PES.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    // PES heads the second column, aligned with the top of DST and placed three
                    // margins to the right of DST's right edge.
                    checkBoxEmbroideryDesignFormat_PES.Left = checkBoxEmbroideryDesignFormat_DST.Left + checkBoxEmbroideryDesignFormat_DST.Width + widthMargin * 3;
                }
                if (this.checkBoxEmbroideryDesignFormat_SEW != null)
                {
                    if (this.labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_SEW.Top = checkBoxEmbroideryDesignFormat_PES.Top + checkBoxEmbroideryDesignFormat_PES.Height + heightMargin;
                    // SEW and XXX reuse PES's Left so the second column stays aligned.
                    checkBoxEmbroideryDesignFormat_SEW.Left = checkBoxEmbroideryDesignFormat_PES.Left;
                }
                if (this.checkBoxEmbroideryDesignFormat_XXX != null)
                {
                    if (this.labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_XXX.Top = checkBoxEmbroideryDesignFormat_SEW.Top + checkBoxEmbroideryDesignFormat_SEW.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_XXX.Left = checkBoxEmbroideryDesignFormat_PES.Left;
                }

                // Move Control to frontline
                if (convertWizardForm != null)
                {
                    // Keeps the wizard form in front of other windows after the layout is applied.
                    convertWizardForm.BringToFront();
                }

                Refresh();
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }


        /// <summary>
        /// Next has two roles, chosen by the button's text. If it equals buttonText_Finish, the
        /// wizard form closes with DialogResult.OK and the MDI parent repaints. Any other text runs
        /// the validation path for this step.
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {

            if (buttonNext != null)
            {
                if (buttonNext.Text == buttonText_Finish)
                {
                    if (convertWizardForm != null)
                    {
                        // Setting DialogResult before Close makes OK the result seen by code that
                        // showed the form as a dialog.
                        convertWizardForm.DialogResult = System.Windows.Forms.DialogResult.OK;
                        convertWizardForm.Close();
                    }
                    mdiParent.Refresh();
                }
                else
                {
                    ConvertManager.EmbroideryDesignFormat[] tempFormats = this.embroideryDesignFormats_FROM;
                    ConvertManager.EmbroideryDesignFormat[] tempFormats_TO = this.embroideryDesignFormats_TO;

                    embroideryDesignFormats_FROM = tempFormats;
                    embroideryDesignFormats_TO = tempFormats_TO;

                    // Re-applies the check states and the source-format disabling before the boxes
                    // are hidden.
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

                    // Repaints so the validating texts appear before ValidateForm runs.
                    Refresh();

                    // Only a true result moves on to OpenConvert with formType_From and
                    // formType_To. On false the step stays put with its boxes hidden.
                    bool okButtonStatus = ValidateForm();

                    if (okButtonStatus)
                    {
                        OpenConvert(formType_From, formType_To);
                    }
                }

            }
        }

        #endregion

        #region FormHandling

        /// <summary>
        /// Tags the shared wizard state as the select-target-formats step. Form_Load calls this
        /// before any other setup.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ConvertWizardForm.ConvertWizardFormType.SelectEmbroideryFormats_TO;
        }

        /// <summary>
        /// Runs in three steps: tick the boxes for the target formats, work out the source file's
        /// format, then enable or disable each box against it. Step 1 only ever sets Checked to
        /// true. A box whose format is absent from embroideryDesignFormats_TO keeps its current
        /// state, and formats outside the six cases, such as NONE, match no case and change
        /// nothing.
        /// </summary>
        public override void SetFormFieldValues()
        {
            // TO Embroidery format checkbox settings
            // Step 1: Check the selected TO embroidery formats
            if (embroideryDesignFormats_TO == null)
            {
                // The null array is passed in and the returned defaults replace it, so later loads
                // and Next clicks reuse the stored selection.
                embroideryDesignFormats_TO = SetDefaultEmbroideryDesignFormats(embroideryDesignFormats_TO);
            }

            // Checked again because the default call's result is stored unchecked; if it is still
            // null, step 1 is skipped.
            if (embroideryDesignFormats_TO != null)
            {
                if (convertWizardForm != null)
                {

                    foreach (ConvertManager.EmbroideryDesignFormat currentEmbFormat in embroideryDesignFormats_TO)
                    {
                        switch (currentEmbFormat)
                        {
                            case ConvertManager.EmbroideryDesignFormat.JEF:
                                {
                                    if (convertWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
                                    {
                                        convertWizardForm.checkBoxEmbroideryDesignFormat_JEF.Checked = true;
                                    }
                                    break;
                                }

                            case ConvertManager.EmbroideryDesignFormat.PCS:
                                {
                                    if (convertWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
                                    {
                                        convertWizardForm.checkBoxEmbroideryDesignFormat_PCS.Checked = true;
                                    }
                                    break;
                                }
                            case ConvertManager.EmbroideryDesignFormat.PES:
                                {
                                    if (convertWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
                                    {
                                        convertWizardForm.checkBoxEmbroideryDesignFormat_PES.Checked = true;
                                    }
                                    break;
                                }
                            case ConvertManager.EmbroideryDesignFormat.SEW:
                                {
                                    if (convertWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
                                    {
                                        convertWizardForm.checkBoxEmbroideryDesignFormat_SEW.Checked = true;
                                    }
                                    break;
                                }
                            case ConvertManager.EmbroideryDesignFormat.XXX:
                                {
                                    if (convertWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
                                    {
                                        convertWizardForm.checkBoxEmbroideryDesignFormat_XXX.Checked = true;
                                    }
                                    break;
                                }
                            case ConvertManager.EmbroideryDesignFormat.DST:
                                {
                                    if (convertWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
                                    {
                                        convertWizardForm.checkBoxEmbroideryDesignFormat_DST.Checked = true;
                                    }
                                    break;
                                }
                        }
                    }
                }

            }


            // Step 2: Set the Selected File Embroidery Design Format
            ConvertManager.EmbroideryDesignFormat selectedFileEmbroideryDesignFormat = ConvertManager.EmbroideryDesignFormat.NONE;
            // A known format comes only from a file source, and only the first name in
            // fileNamesList is read, so that file's format decides the disabled box for the whole
            // list. For other sources or an empty list the value stays NONE.
            if (this.sourceType == ConvertManager.SourceType.FromFile)
            {
                if (fileNamesList != null)
                {
                    if (fileNamesList.Length > 0)
                    {
                        selectedFileEmbroideryDesignFormat = GetSelectedFileEmbroideryDesignFormat(fileNamesList[0]);
                    }
                }
            }

            // Step 3 runs for every box that exists, whether or not step 1 ticked it. For example,
            // with a DST source file, the DST box ends up disabled and unchecked and the other
            // five are enabled and shown.
            if (convertWizardForm != null)
            {
                if (convertWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
                {
                    setEmbroideryDesignFormatCheckBox(convertWizardForm.checkBoxEmbroideryDesignFormat_JEF, selectedFileEmbroideryDesignFormat);
                }
                if (convertWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
                {
                    setEmbroideryDesignFormatCheckBox(convertWizardForm.checkBoxEmbroideryDesignFormat_PCS, selectedFileEmbroideryDesignFormat);
                }
                if (convertWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
                {
                    setEmbroideryDesignFormatCheckBox(convertWizardForm.checkBoxEmbroideryDesignFormat_PES, selectedFileEmbroideryDesignFormat);
                }
                if (convertWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
                {
                    setEmbroideryDesignFormatCheckBox(convertWizardForm.checkBoxEmbroideryDesignFormat_SEW, selectedFileEmbroideryDesignFormat);
                }
                if (convertWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
                {
                    setEmbroideryDesignFormatCheckBox(convertWizardForm.checkBoxEmbroideryDesignFormat_XXX, selectedFileEmbroideryDesignFormat);
                }
                if (convertWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
                {
                    setEmbroideryDesignFormatCheckBox(convertWizardForm.checkBoxEmbroideryDesignFormat_DST, selectedFileEmbroideryDesignFormat);
                }
            }
        }


        /// <summary>
        /// Starts from a passing result and an empty message. A message box appears only when the
        /// message is non-empty and a convertManager exists, and buttonNext_Click opens the convert
        /// step only when this returns true.
        /// </summary>
        public override bool ValidateForm()
        {
            Boolean okButtonStatus = true;

            string message = "";

            // Validate fields
            if (!String.IsNullOrEmpty(message))
            {
                if (convertManager != null)
                {
                    convertManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return okButtonStatus;
        }

        #endregion

    }
}
