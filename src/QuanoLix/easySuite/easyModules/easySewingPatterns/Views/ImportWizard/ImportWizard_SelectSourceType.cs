using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImportWizard
{     
    /// <summary>
    /// Wizard step where the user picks the import source. The three radio buttons belong to the
    /// wizard form and are passed in; this page only shows, hides, places and checks them.
    /// </summary>
    public class ImportWizard_SelectSourceType : IImportWizard
    {
        /// <summary>
        /// Source name written with every error this page logs.
        /// </summary>
        private const string MODULENAME = "ImportWizard_SelectSourceType.cs";

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_SelectSourceType"/> class.
        /// </summary>
        public ImportWizard_SelectSourceType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_SelectSourceType"/> class.
        /// </summary>
        /// <param name="moduleid">The module identifier.</param>
        public ImportWizard_SelectSourceType(int moduleid)
        {
            // set the delimiters to the default [---DO NOT CHANGE THIS CODE---]
            SetDelimiters();

            // set the module id
            currentModuleID = moduleid;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_SelectSourceType"/> class.
        /// </summary>
        /// <param name="moduleid">The module identifier.</param>
        /// <param name="mdiparent">The mdiparent.</param>
        public ImportWizard_SelectSourceType(int moduleid, Form mdiparent)
        {
            // set the delimiters to the default [---DO NOT CHANGE THIS CODE---]
            SetDelimiters();

            // set the module id
            currentModuleID = moduleid;

            // set the mdi parent
            mdiParent = mdiparent;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizard_SelectSourceType"/> class.
        /// </summary>
        /// <param name="moduleid">The module identifier.</param>
        /// <param name="mdiparent">The mdiparent.</param>
        /// <param name="importwizardform">The importwizardform.</param>
        /// <param name="radiobuttonsourcetype_MyInventorySewingPatterns">The radiobuttonsourcetype_ my inventory sewing patterns.</param>
        /// <param name="radiobuttonsourcetype_MyWishlistSewingPatterns">The radiobuttonsourcetype_ my wishlist sewing patterns.</param>
        /// <param name="radiobuttonsourcetype_SewingPatternDataPack">The radiobuttonsourcetype_ sewing pattern data pack.</param>
        public ImportWizard_SelectSourceType(int moduleid, Form mdiparent, ImportWizardForm importwizardform,
            RadioButton radiobuttonsourcetype_MyInventorySewingPatterns,
            RadioButton radiobuttonsourcetype_MyWishlistSewingPatterns,
            RadioButton radiobuttonsourcetype_SewingPatternDataPack)
        {
            // set the delimiters to the default [---DO NOT CHANGE THIS CODE---]
            SetDelimiters();

            // set the module id
            currentModuleID = moduleid;

            // set the radio buttons
            radioButtonSourceType_MyInventorySewingPatterns = radiobuttonsourcetype_MyInventorySewingPatterns;
            radioButtonSourceType_MyWishlistSewingPatterns = radiobuttonsourcetype_MyWishlistSewingPatterns;
            radioButtonSourceType_SewingPatternDataPack = radiobuttonsourcetype_SewingPatternDataPack;

            // set the import wizard form
            importWizardForm = importwizardform;

            // set the MdiParent
            mdiParent = mdiparent;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Sets the controls.
        /// </summary>
        public override void SetControls()
        {
            // check the source radio button
            if (radioButtonSourceType_MyInventorySewingPatterns != null)
            {
                // The inventory option is checked as soon as the page is shown, so the page always
                // opens with a source chosen. SetFormFieldValues sets the same choice again on
                // load.
                radioButtonSourceType_MyInventorySewingPatterns.Checked = true;
                radioButtonSourceType_MyInventorySewingPatterns.Visible = true;
                // Raised so the option draws above other controls placed in the same area of the
                // wizard form.
                radioButtonSourceType_MyInventorySewingPatterns.BringToFront();
            }

            if (radioButtonSourceType_MyWishlistSewingPatterns != null)
            {
                radioButtonSourceType_MyWishlistSewingPatterns.Visible = true;
                radioButtonSourceType_MyWishlistSewingPatterns.BringToFront();
            }

            if (radioButtonSourceType_SewingPatternDataPack != null)
            {
                radioButtonSourceType_SewingPatternDataPack.Visible = true;
                radioButtonSourceType_SewingPatternDataPack.BringToFront();
            }

            // set the description label
            if (labelDescription != null)
            {
                labelDescription.Text =
                    "Click Next to select a file."; // set wizard title label
            }

            // set the informational label
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                // Stays empty when there is no import manager. The sentence is then shown with the
                // program name left out.
                string programname = "";
                if (importManager != null)
                {
                    programname = importManager.GetProgramName();
                }
                labelCurrentProcess.Text =
                    "This wizard will allow you to import a file into " + programname +
                    ".  Select the source to import.  Click the Next button below to select a file.  ";
            }

            // set the labelPrevious
            if (buttonBack != null)
            {
                // This is the first step, so there is nothing to go back to.
                buttonBack.Enabled = false;
            }

            // set the buttonNext
            if (buttonNext != null)
            {
                // Keyboard focus starts on Next, so the default source can be accepted straight
                // away.
                buttonNext.Focus();
            }

            // Repaint now so the new texts and visibility show at once.
            Refresh();
        }

        /// <summary>
        /// Handles the Load event of the Form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public override void Form_Load(System.Object sender, System.EventArgs e)
        {
            // Exceptions are logged, not rethrown. A failed setup leaves the page open with
            // whatever was set before the failure. InitializeVariables runs first, so the page
            // type is set even if a later step fails.
            try
            {
                // initialize the variables
                InitializeVariables();

                // set the controls
                SetControls();

                // set the form field values
                SetFormFieldValues();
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
                    // The label starts one margin in from the left and one margin below the
                    // separator line.
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        // The width keeps a margin on both sides. For example, a 600 wide panel
                        // with a margin of 10 gives 600 - 10 - 10 = 580.
                        maxwidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A maximum height of 0 leaves the height unlimited, so the text wraps at
                        // the given width and the label can grow downward.
                        labelCurrentProcess.MaximumSize = new Size(maxwidth, 0);
                        labelCurrentProcess.Width = maxwidth;
                    }
                }

                // set the radiobuttons
                if (radioButtonSourceType_MyInventorySewingPatterns != null)
                {
                    // The options are stacked under the label, each one a margin below the one
                    // above it.
                    if (labelCurrentProcess != null)
                        radioButtonSourceType_MyInventorySewingPatterns.Top = labelCurrentProcess.Top + labelCurrentProcess.Height +
                                                                              heightMargin;
                    // Indented by seven margins. For example, a margin of 10 gives Left = 70.
                    radioButtonSourceType_MyInventorySewingPatterns.Left = widthMargin * 7;
                }

                if (radioButtonSourceType_MyWishlistSewingPatterns != null)
                {
                    // Placed from the inventory option's new Top, so that option must be
                    // positioned first.
                    if (labelCurrentProcess != null)
                        radioButtonSourceType_MyWishlistSewingPatterns.Top = radioButtonSourceType_MyInventorySewingPatterns.Top +
                                                                             radioButtonSourceType_MyInventorySewingPatterns.Height +
                                                                             heightMargin;
                    radioButtonSourceType_MyWishlistSewingPatterns.Left = widthMargin * 7;
                }

                if (radioButtonSourceType_SewingPatternDataPack != null)
                {
                    // Placed from the wish list option's new Top, so the order of these three
                    // blocks matters.
                    if (labelCurrentProcess != null)
                        radioButtonSourceType_SewingPatternDataPack.Top = radioButtonSourceType_MyWishlistSewingPatterns.Top +
                                                                          radioButtonSourceType_MyWishlistSewingPatterns.Height + heightMargin;
                    radioButtonSourceType_SewingPatternDataPack.Left = widthMargin * 7;
                }

                // bring to front
                if (importWizardForm != null)
                {
                    // Keeps the wizard form on top after the re-layout.
                    importWizardForm.BringToFront();
                }

                Refresh();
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
                // The Next button doubles as Finish. Only the Finish caption closes the wizard
                // with OK; any other caption moves on through validation.
                if (buttonNext.Text == buttonText_Finish)
                {
                    // close the form
                    if (importWizardForm != null)
                    {
                        importWizardForm.DialogResult = DialogResult.OK;
                        importWizardForm.Close();
                    }
                    mdiParent.Refresh();
                }
                else
                {
                    // hide the select file box
                    if (radioButtonSourceType_MyInventorySewingPatterns != null)
                    {
                        // The options are hidden before validation so that only the wait message
                        // shows while checking.
                        radioButtonSourceType_MyInventorySewingPatterns.Visible = false;
                    }

                    if (radioButtonSourceType_MyWishlistSewingPatterns != null)
                    {
                        radioButtonSourceType_MyWishlistSewingPatterns.Visible = false;
                    }

                    if (radioButtonSourceType_SewingPatternDataPack != null)
                    {
                        radioButtonSourceType_SewingPatternDataPack.Visible = false;
                    }

                    // set the description label
                    if (labelDescription != null)
                    {
                        labelDescription.Text =
                            "Please wait while the source is validated."; // set wizard title label
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating the source ...";
                    }

                    // Repaint before ValidateForm so the wait text is visible before any message
                    // box appears.
                    Refresh();

                    // validate the form
                    validform = ValidateForm();
                    if (validform)
                    {
                        // open the select file screen
                        OpenSelectFile();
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
            currentFormType = ImportWizardForm.ImportWizardFormType.SelectSourceType;
        }

        /// <summary>
        /// Sets the form field values.
        /// </summary>
        public override void SetFormFieldValues()
        {
            // set the field values
            if (radioButtonSourceType_MyInventorySewingPatterns != null)
            {
                // The inventory source is the default. The other two are cleared explicitly rather
                // than relying on the radio group.
                radioButtonSourceType_MyInventorySewingPatterns.Checked = true;
            }

            if (radioButtonSourceType_MyWishlistSewingPatterns != null)
            {
                radioButtonSourceType_MyWishlistSewingPatterns.Checked = false;
            }

            if (radioButtonSourceType_SewingPatternDataPack != null)
            {
                radioButtonSourceType_SewingPatternDataPack.Checked = false;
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
            if (radioButtonSourceType_MyInventorySewingPatterns != null && radioButtonSourceType_MyWishlistSewingPatterns != null &&
                radioButtonSourceType_SewingPatternDataPack != null)
            {
                // This check runs only when all three options exist. If any of them is null, the
                // page counts as valid.
                if (radioButtonSourceType_MyInventorySewingPatterns.Checked == false && radioButtonSourceType_MyWishlistSewingPatterns.Checked == false &&
                    radioButtonSourceType_SewingPatternDataPack.Checked == false)
                {
                    message = "You must select a source type.";
                    valid = false;
                }
            }

            // if there was an error message display it
            if (!string.IsNullOrEmpty(message))
            {
                if (importManager != null)
                {
                    // The message is shown only when an import manager exists. The result is still
                    // false without one.
                    importManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return valid;
        }
        #endregion
    }     
}
