/*
 * Wizard page that runs the import as soon as it loads. Form_Load applies the waiting layout and
 * then calls buttonNext_Click. That handler locks Back and Next and calls the base Import with the
 * shared source type, file type and path. It then opens the Congratulations page on success, or
 * the Problem page with ImportManager's error text on failure. Form_Resize keeps the status label
 * below panelLine1 and the progress bar just above panelLine5.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.easyModules.easySewingPatterns;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImportWizard
{
    /// <summary>
    /// ImportWizard_Import
    /// </summary>
    public class ImportWizard_Import : IImportWizard
    {
        #region Declarations

        #region Standard Variables

        private const string MODULENAME = "ImportWizard_Import.cs";
        #endregion  // Standard Variables

        #endregion // Declarations

        #region Constructors

        /// <summary>
        /// The manager built here is replaced by the opener's importManager when SetVariables runs.
        /// </summary>
        public ImportWizard_Import(easyModule currentmodule)
        {
            currentModule = currentmodule;

            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);

            SetDelimiters();
        }

        public ImportWizard_Import(int moduleid, easyModule currentmodule)
        {
            currentModuleID = moduleid;

            currentModule = currentmodule;

            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);

            SetDelimiters();
        }
        #endregion // Constructors

        #region UI Controls

        #region Set Controls

        /// <summary>
        /// Shows the waiting texts and the progress bar and disables both buttons. The bar sits
        /// heightMargin above Next: with Next at Top 300 and a bar 23 high, the bar goes to Top
        /// 267.
        /// </summary>
        public override void SetControls()
        {
            if (labelDescription != null)
            {
                labelDescription.Text = "Please wait while the file(s) are being imported.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Importing the file(s) ...";
                labelCurrentProcess.Height = 45;
            }

            //  Resize the interface
            if (progressBar != null)
            {
                if (buttonNext != null)
                {
                    progressBar.Top = buttonNext.Top - heightMargin - progressBar.Height;
                }

                progressBar.Visible = true;
                progressBar.Enabled = true;
                progressBar.BringToFront();
                progressBar.Refresh();
            }

            if (labelDescription != null)
            {
                labelDescription.BringToFront();
                labelDescription.Refresh();
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = false;
            }

            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
            }

            this.Refresh();
        }

        /// <summary>
        /// Hides the bar before the problem page is opened.
        /// </summary>
        public override void HideControls()
        {
            if (progressBar != null)
            {
                progressBar.Visible = false;
            }

            this.Refresh();
        }
        #endregion // Set Controls

        #endregion // UI Controls

        #region UI Events

        /// <summary>
        /// No user click is needed: buttonNext_Click is called directly, so the import runs inside
        /// Form_Load. An exception that escapes is logged and its text stored in
        /// importManager.errorMessage.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();


                SetControls();

                SetFormFieldValues();

                if (importWizardForm != null)
                {
                    importWizardForm.panelDetails_Resize(sender, e);
                }

                buttonNext_Click(sender, e);
            }
            catch (Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);

                if (importManager != null)
                {
                    importManager.errorMessage = error.Message;
                }
            }
        }

        /// <summary>
        /// Same label layout as the Congratulations page, plus a progress bar spanning panelDetails
        /// from widthMargin, placed heightMargin above panelLine5.
        /// </summary>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                int newWidthLength;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;

                    if (panelLine1 != null)
                        labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        newWidthLength = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(newWidthLength, 0);

                        labelCurrentProcess.Width = newWidthLength;
                    }
                }

                if (progressBar != null)
                {
                    progressBar.Left = widthMargin;

                    if (panelLine5 != null)
                    {
                        progressBar.Top = panelLine5.Top - heightMargin - progressBar.Height;

                        progressBar.Width = panelDetails.Width - widthMargin - progressBar.Left;
                    }
                }
            }
            catch (Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", error.Message, error.StackTrace, error);
            }
        }

        public override void buttonBack_Click(object sender, EventArgs e)
        {
            OpenPreviousForm();
        }

        /// <summary>
        /// Import returns false without importing when filePath is empty or importManager is null,
        /// so those cases also lead to the Problem page.
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool isValid = ValidateForm();

            if (isValid == true)
            {
                if (buttonBack != null)
                {
                    buttonBack.Enabled = false;
                }

                if (buttonNext != null)
                {
                    buttonNext.Enabled = false;
                }

                bool isImported = false;

                // Exceptions from Import are logged and their text placed in
                // importManager.errorMessage, where the failure branch below reads it.
                try
                {
                    isImported = Import(sourceType, fileType, filePath);
                }
                catch (Exception error)
                {
                    errorLogger.LogError(MODULENAME, "buttonNext_Click(object sender, System.EventArgs e)", error.Message, error.StackTrace, error);

                    if (importManager != null)
                    {
                        importManager.errorMessage = error.Message;
                    }

                    isImported = false;
                }

                this.Refresh();

                if (isImported == true)
                {
                    OpenCongrats();
                }
                else
                {
                    // Used when there is no manager or its errorMessage is null.
                    string errorMessage = "Unknown error message";

                    if (importManager != null)
                    {
                        if (importManager.errorMessage != null)
                        {
                            errorMessage = importManager.errorMessage;
                        }
                    }

                    HideControls();

                    // formType_From here is the page that opened Import; SetVariables sets the
                    // Problem page's own formType_From to Import.
                    OpenProblem(errorMessage, this.formType_From, ImportWizardForm.ImportWizardFormType.None);
                }
            }
            else
            {
                // When validation fails, the waiting layout is applied again.
                SetControls();
            }
        }

        #endregion // UI Events

        #region Methods

        /// <summary>
        /// Marks this page as Import, which SetVariables passes on to the Congratulations or
        /// Problem page.
        /// </summary>
        public override void InitializeVariables()
        {
            this.currentFormType = ImportWizardForm.ImportWizardFormType.Import;
        }

        /// <summary>
        /// Validates the fields on the form to distinguish where
        /// the form is valid and ready to be saved.
        /// </summary>
        public override bool ValidateForm()
        {
            bool IsValid = true;
            string strMessage = "";

            if (string.IsNullOrEmpty(strMessage) == false)
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(strMessage, MessageBoxButtons.OK);
                }
            }

            return IsValid;
        }
        #endregion // Methods
    }
}
