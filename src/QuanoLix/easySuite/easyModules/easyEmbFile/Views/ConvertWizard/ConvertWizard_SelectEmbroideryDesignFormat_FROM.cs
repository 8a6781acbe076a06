/*
 * Drives the wizard page on which the user picks the embroidery formats to convert from. Form_Load
 * sets the page type, shows the six format checkboxes, ticks those in embroideryDesignFormats_FROM
 * and then lays them out in two columns under the process label. Form_Resize positions the
 * checkboxes held on this page, while SetControls, HideControls and SetFormFieldValues reach them
 * through convertWizardForm. Pressing Next either closes the wizard, when the button reads as
 * Finish, or hides the checkboxes, shows a validating message and opens the "convert to" page
 * through OpenSelectEmbroideryDesignFormats_TO.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{
    /// <summary>
    /// This class represents the Convert Wizard Form - "SelectEmbroideryDesignFormat_FROM".
    /// </summary>
    public class ConvertWizard_SelectEmbroideryDesignFormat_FROM : IConvertWizard
    {
        // Class constants - messages/notifications
        private const String MODULENAME = "ConvertWizard_SelectEmbroideryDesignFormat_FROM.cs"; 

        #region Methods - Constructors
        /// <summary>
        /// This method is the constructor method.
        /// </summary>
        public ConvertWizard_SelectEmbroideryDesignFormat_FROM()
        {
        }

        /// <summary>
        /// This method is a constructor method taking the module-ID.
        /// </summary>
        public ConvertWizard_SelectEmbroideryDesignFormat_FROM(Int32 moduleid)
        {
            // Set the delimiters
            this.SetDelimiters();
			// The delimiters are set before the module ID is stored, the same order every
			// constructor with arguments follows.
			this.currentModuleID = moduleid;
        }

        /// <summary>
        /// This method is a constructor method taking the module-ID and the MDI parent.
        /// </summary>
        public ConvertWizard_SelectEmbroideryDesignFormat_FROM(Int32 moduleid, Form mdiparent)
        {
            // Set the delimiters
            this.SetDelimiters();
			// The module ID is kept for later pages of the wizard opened from here.
			this.currentModuleID = moduleid;

            // mdiParent is refreshed by buttonNext_Click after the wizard closes with OK; if it
            // stays null that refresh is skipped.
            this.mdiParent = mdiparent;
        }
 
        /// <summary>
        /// This method is a constructor method taking the wizard form and the format checkboxes.
        /// </summary>
        public ConvertWizard_SelectEmbroideryDesignFormat_FROM(Int32 moduleid, Form mdiparent, ConvertWizardForm convertwizardform, CheckBox checkboxembroiderydesignformat_JEF, 
            CheckBox checkboxembroiderydesignformat_PCS, CheckBox checkboxembroiderydesignformat_PES, CheckBox checkboxembroiderydesignformat_SEW, 
            CheckBox checkboxembroiderydesignformat_XXX, CheckBox checkboxembroiderydesignformat_DST)
        {
            // Set the delimiters
            this.SetDelimiters();
			// This constructor also takes the wizard form and the six format checkboxes, so the
			// page can lay them out and read them without building its own.
			this.currentModuleID = moduleid;

            // The six checkboxes are stored on this page because Form_Resize positions them
            // through these fields.
            this.checkBoxEmbroideryDesignFormat_JEF = checkboxembroiderydesignformat_JEF;
            this.checkBoxEmbroideryDesignFormat_PCS = checkboxembroiderydesignformat_PCS;
            this.checkBoxEmbroideryDesignFormat_PES = checkboxembroiderydesignformat_PES;
            this.checkBoxEmbroideryDesignFormat_SEW = checkboxembroiderydesignformat_SEW;
            this.checkBoxEmbroideryDesignFormat_XXX = checkboxembroiderydesignformat_XXX;
            this.checkBoxEmbroideryDesignFormat_DST = checkboxembroiderydesignformat_DST;

            // convertWizardForm is the route SetControls, HideControls, SetFormFieldValues and
            // buttonNext_Click use to reach the checkboxes and to close the dialog; with it null
            // those steps do nothing.
            this.convertWizardForm = convertwizardform;

            // Stored so the parent window can be repainted once the wizard closes.
            this.mdiParent = mdiparent;
        }
        #endregion Methods - Constructors

        #region Methods - Controls, Form Fields
        /// <summary>
        /// This method sets the Form controls.
        /// </summary>
        public override void SetControls()
        {
            // Embroidery Design Format checkboxes
            if (this.convertWizardForm != null)
            {
                // Each checkbox is shown and raised above the other controls; a null checkbox is
                // skipped without error, so the page still works with fewer formats.
                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_JEF.Visible = true;
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_JEF.BringToFront();
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_PCS.Visible = true;
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_PCS.BringToFront();
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_PES.Visible = true;
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_PES.BringToFront();
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_SEW.Visible = true;
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_SEW.BringToFront();
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_XXX.Visible = true;
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_XXX.BringToFront();
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_DST.Visible = true;
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_DST.BringToFront();
                }
            }

            // Back button
            if (buttonBack != null)
            {
                // Back is turned off while this page is shown.
                this.buttonBack.Enabled = false;
            }

            // Description label
            if (this.labelDescription != null)
            {
                // The description and the process label are overwritten by buttonNext_Click with
                // validating text, so SetControls must run again to restore them if the page is
                // shown anew.
                this.labelDescription.Text = "Click Next to convert embroidery designs.";
            }

            // Process label
            if (this.labelCurrentProcess != null)
            {
                // The label is made visible before its text is set; its final height, which
                // depends on this text, decides where Form_Resize places the checkboxes.
                this.labelCurrentProcess.Visible = true;
                this.labelCurrentProcess.Text = "Select one or more embroidery formats to convert from.";
            }

            // Next button
            if (this.buttonNext != null)
            {
                // Keyboard focus goes to Next so the user can move on without first clicking a
                // checkbox.
                this.buttonNext.Focus();
            }
            // Repaints the page at once so the shown checkboxes and new texts appear before any
            // further work.
            this.Refresh();
        }

        /// <summary>
        /// This method hides the Form controls.
        /// </summary>
        public override void HideControls()
        {
            // Embroidery Design Format checkboxes
            if (this.convertWizardForm != null)
            {
                // Hides each format checkbox; this runs from buttonNext_Click so the checkboxes
                // vanish while the formats are validated.
                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_JEF.Visible = false;
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_PCS.Visible = false;
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_PES.Visible = false;
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_SEW.Visible = false;
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_XXX.Visible = false;
                }

                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
                {
                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_DST.Visible = false;
                }
            }

            // Repaints at once so the checkboxes are gone before validation begins.
            this.Refresh();
        }
        #endregion Methods - Controls, Form Fields

        #region Methods - Form Events
        /// <summary>
        /// This event occurs when the Form is loaded in memory.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Load(object sender, EventArgs e)
        {
            // The steps run in this order: the page type first, then controls and texts, then the
            // ticked formats, and the layout last, because the layout needs the label text and
            // height set by SetControls.
            try
            {
                // Initialize the variables on the Form
                this.InitializeVariables();

                // Set the controls on the Form
                this.SetControls();

                // Set the Form fields
                this.SetFormFieldValues();

                // Resize the Form
                this.Form_Resize(sender, e);
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the page stays open with whatever
                // steps had finished.
                this.errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// This event occurs when the Form is resized.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Resize(object sender, EventArgs e)
        {
            // The label is placed first because every checkbox row is measured from its top and
            // height.
            try
            {
                // Variable declarations
                int labelWidth;

                // Process label
                if (labelCurrentProcess != null)
                {
                    // The label starts one margin in from the left and one margin below
                    // panelLine1.
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        // With Left equal to widthMargin the label is two margins narrower than
                        // panelDetails, e.g. 400 - 10 - 10 = 380 pixels for a 400-pixel panel and
                        // a 10-pixel margin.
                        labelWidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A maximum height of 0 leaves the height free, so an auto-sized label
                        // wraps at labelWidth and grows downward instead of widening.
                        labelCurrentProcess.MaximumSize = new Size(labelWidth, 0);
                        labelCurrentProcess.Width = labelWidth;
                    }
                }

                // Embroidery Design Format checkboxes
                if (checkBoxEmbroideryDesignFormat_DST != null)
                {
                    // DST heads the left column, one margin below the label.
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_DST.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    // The left column starts seven margins from the edge, e.g. 70 pixels for a
                    // 10-pixel margin.
                    checkBoxEmbroideryDesignFormat_DST.Left = widthMargin * 7;
                }

                if (checkBoxEmbroideryDesignFormat_JEF != null)
                {
                    // JEF sits one margin below DST, so DST must be placed before it.
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_JEF.Top = checkBoxEmbroideryDesignFormat_DST.Top + checkBoxEmbroideryDesignFormat_DST.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_JEF.Left = widthMargin * 7;
                }

                if (checkBoxEmbroideryDesignFormat_PCS != null)
                {
                    // PCS sits one margin below JEF, ending the left column of three.
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_PCS.Top = checkBoxEmbroideryDesignFormat_JEF.Top + checkBoxEmbroideryDesignFormat_JEF.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_PCS.Left = widthMargin * 7;
                }

                if (checkBoxEmbroideryDesignFormat_PES != null)
                {
                    // PES heads the right column, level with DST one margin below the label.
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_PES.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    // The right column starts three margins past the right edge of DST, e.g. 70 +
                    // 60 + 30 = 160 for a DST checkbox 60 pixels wide and a 10-pixel margin.
                    checkBoxEmbroideryDesignFormat_PES.Left = checkBoxEmbroideryDesignFormat_DST.Left + checkBoxEmbroideryDesignFormat_DST.Width + widthMargin * 3;
                }

                if (checkBoxEmbroideryDesignFormat_SEW != null)
                {
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_SEW.Top = checkBoxEmbroideryDesignFormat_PES.Top + checkBoxEmbroideryDesignFormat_PES.Height + heightMargin;
                    // SEW and XXX share the left edge of PES, so the right column stays aligned.
                    checkBoxEmbroideryDesignFormat_SEW.Left = checkBoxEmbroideryDesignFormat_PES.Left;
                }

                if (checkBoxEmbroideryDesignFormat_XXX != null)
                {
                    // XXX sits one margin below SEW, ending the right column of three.
                    if (labelCurrentProcess != null) checkBoxEmbroideryDesignFormat_XXX.Top = checkBoxEmbroideryDesignFormat_SEW.Top + checkBoxEmbroideryDesignFormat_SEW.Height + heightMargin;
                    checkBoxEmbroideryDesignFormat_XXX.Left = checkBoxEmbroideryDesignFormat_PES.Left;
                }

                if (this.convertWizardForm != null)
                {
                    // The wizard form is brought to the front after the layout so it stays above
                    // other windows.
                    this.convertWizardForm.BringToFront();
                }

                this.Refresh();
            }
            catch (Exception ex)
            {
                // Layout errors are logged and swallowed; controls placed before the error keep
                // their new positions.
                this.errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// This event occurs when the user clicks button 'Next'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            // Variable declarations
            ConvertManager.EmbroideryDesignFormat[] embroideryDesignFormats_FROM_tmp;
            // These temporaries hold the current FROM and TO lists while they are assigned back
            // before SetFormFieldValues runs.
            ConvertManager.EmbroideryDesignFormat[] embroideryDesignFormats_TO_tmp;
            // Holds the result of ValidateForm, which decides whether the next page opens.
            Boolean bSuccessful;

            // Back and Next buttons
            if (buttonNext != null)
            {
                // The same button serves as Finish: when its text matches buttonText_Finish, Next
                // closes the wizard instead of moving on.
                if (this.buttonNext.Text == this.buttonText_Finish)
                {
                    if (this.convertWizardForm != null)
                    {
                        // DialogResult is set to OK before Close so the code that opened the
                        // wizard sees it as completed.
                        convertWizardForm.DialogResult = DialogResult.OK;
                        convertWizardForm.Close();
                    }

                    // The parent window is repainted after the wizard has closed.
                    if (this.mdiParent != null)
                    {
                        mdiParent.Refresh();
                    }
                }
                else
                {
                    // Reset the embroidery design formats
                    embroideryDesignFormats_FROM_tmp = this.embroideryDesignFormats_FROM;
                    embroideryDesignFormats_TO_tmp = this.embroideryDesignFormats_TO;
                    this.embroideryDesignFormats_FROM = embroideryDesignFormats_FROM_tmp;
                    this.embroideryDesignFormats_TO = embroideryDesignFormats_TO_tmp;
                    // Ticks the checkboxes for the formats in the FROM list, filling it with
                    // defaults first if it is still null.
                    SetFormFieldValues();

                    // Hide the format checkboxes
                    HideControls();

                    // Both labels switch to validating texts; they remain if validation fails,
                    // until SetControls runs again.
                    if (this.labelDescription != null)
                    {
                        this.labelDescription.Text = "Please wait while the embroidery design formats are validated.";
                    }

                    if (this.labelCurrentProcess != null)
                    {
                        this.labelCurrentProcess.Text = "Validating the embroidery design formats ...";
                    }

                    // Forces a repaint so the hidden checkboxes and new texts show before
                    // validation runs on the same thread.
                    this.Refresh();

                    // Validate the form
                    bSuccessful = this.ValidateForm();

                    // Open the next form
                    if (bSuccessful == true)
                    {
                        // The source type and both form types pass on to the next page so it knows
                        // where the files come from and which pages lead back.
                        OpenSelectEmbroideryDesignFormats_TO(sourceType, formType_From, formType_To);
                    }
                }
            }
        }
        #endregion Methods - Form Events

        #region Methods - Form Logic
        /// <summary>
        /// This method initializes the variables on the Form.
        /// </summary>
        public override void InitializeVariables()
        {
            // Set the ConvertWizardForm Type
            this.currentFormType = ConvertWizardForm.ConvertWizardFormType.SelectEmbroideryFormats_FROM;
        }

        /// <summary>
        /// This method populates the form-fields.
        /// </summary>
        public override void SetFormFieldValues()
        {
            // Populate the Embroidery Design Format checkboxes
            if (this.embroideryDesignFormats_FROM == null)
            {
                // Runs only when no FROM list exists yet, so a list kept from an earlier visit
                // keeps its formats.
                this.embroideryDesignFormats_FROM = this.SetDefaultEmbroideryDesignFormats(embroideryDesignFormats_FROM);
            }

            // Checked is only ever set to true here: a box for a format not in the list keeps
            // whatever state it had, and a format listed twice just ticks the same box again.
            if (this.embroideryDesignFormats_FROM != null)
            {
                if (this.convertWizardForm != null)
                {
                    // Each listed format ticks its matching checkbox through convertWizardForm; a
                    // value outside the six cases matches no case and is ignored.
                    foreach (ConvertManager.EmbroideryDesignFormat embroideryDesignFormat in this.embroideryDesignFormats_FROM)
                    {
                        switch (embroideryDesignFormat)
                        {
                            case ConvertManager.EmbroideryDesignFormat.JEF:
                                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_JEF != null)
                                {
                                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_JEF.Checked = true;
                                }
                                break;
                            case ConvertManager.EmbroideryDesignFormat.PCS:
                                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_PCS != null)
                                {
                                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_PCS.Checked = true;
                                }
                                break;
                            case ConvertManager.EmbroideryDesignFormat.PES:
                                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_PES != null)
                                {
                                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_PES.Checked = true;
                                }
                                break;
                            case ConvertManager.EmbroideryDesignFormat.SEW:
                                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_SEW != null)
                                {
                                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_SEW.Checked = true;
                                }
                                break;
                            case ConvertManager.EmbroideryDesignFormat.XXX:
                                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_XXX != null)
                                {
                                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_XXX.Checked = true;
                                }
                                break;
                            case ConvertManager.EmbroideryDesignFormat.DST:
                                if (this.convertWizardForm.checkBoxEmbroideryDesignFormat_DST != null)
                                {
                                    this.convertWizardForm.checkBoxEmbroideryDesignFormat_DST.Checked = true;
                                }
                                break;
                        }
                    }
                }
            }
        }
        #endregion Methods - Form Logic

        #region Methods - Form Validation
        /// <summary>
        /// This method validates the form.
        /// </summary>
        public override Boolean ValidateForm()
        {
            // Variable declarations
            Boolean bSuccessful = true;
            // The message starts empty, so nothing is shown and the form counts as valid unless
            // something sets it.
            String errorMessage = "";

            // Display the error message
            if (!String.IsNullOrEmpty(errorMessage))
            {
                // A message, when there is one, is shown through convertManager; with
                // convertManager null it is dropped, and the result still comes from bSuccessful.
                if (this.convertManager != null)
                {
                    convertManager.DisplayMessage(errorMessage, MessageBoxButtons.OK);
                }
            }
            // buttonNext_Click opens the next page only when this returns true.
            return bSuccessful;
        }
        #endregion Methods - Form Validation
    }
}
