/*
 * Last page of the import wizard, shown after a successful import. SetControls disables Back,
 * turns Next into Finish, hides the progress bar and shows a success message, and Form_Resize
 * places the status label below panelLine1. Finish sets the host form's DialogResult to OK and
 * closes it. Back reopens the page stored in formType_From and restores the Next caption.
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
    /// ImportWizard_Congratulations
    /// </summary>
    public class ImportWizard_Congratulations : IImportWizard
    {
        #region Declarations

        #region Standard Variables

        private const string MODULENAME = "ImportWizard_Congratulations.cs";
        #endregion  // Standard Variables

        #endregion // Declarations

        #region Constructors

        /// <summary>
        /// The ImportManager made here gets progressBar and labelCurrentProcess while those fields
        /// are still unassigned; SetVariables later replaces importManager with the opener's.
        /// </summary>
        public ImportWizard_Congratulations(easyModule currentmodule)
        {
            SetDelimiters();

            currentModule = currentmodule;

            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
        }

        public ImportWizard_Congratulations(int moduleid, easyModule currentmodule)
        {
            SetDelimiters();

            currentModuleID = moduleid;

            SetDelimiters();

            currentModule = currentmodule;

            importManager = new ImportManager(
                progressBar,
                labelCurrentProcess,
                currentModuleID,
                currentModule);
        }
        #endregion // Constructors

        #region UI Controls

        #region Set Controls

        public override void SetControls()
        {
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
                buttonNext.Text = buttonText_Finish;
            }

            if (progressBar != null)
            {
                progressBar.Visible = false;
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Finish to close the Import Wizard.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Congratulations, your file has been successfully imported.";
                labelCurrentProcess.Visible = true;
            }

            this.Refresh();
        }
        #endregion // Set Controls

        #endregion // UI Controls

        #region UI Events

        /// <summary>
        /// After setting the controls, asks the host to rerun its panelDetails resize handler so
        /// the page is laid out.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();

                SetControls();

                if (importWizardForm != null)
                {
                    importWizardForm.panelDetails_Resize(sender, e);
                }
            }
            catch (Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
            }
        }

        /// <summary>
        /// Margins keep the label inside panelDetails: with a panel 400 wide and margins of 10, the
        /// label gets Left 10 and width 380. A MaximumSize height of 0 caps the width and leaves
        /// the height unlimited.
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
            }
            catch (Exception error)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", error.Message, error.StackTrace, error);
            }
        }

        /// <summary>
        /// Next is shared with the page being opened, so its caption goes back from Finish to Next.
        /// </summary>
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            OpenPreviousForm();

            if (buttonNext != null)
            {
                buttonNext.Text = buttonText_Next;
            }
        }

        /// <summary>
        /// Does nothing when importWizardForm is null.
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (importWizardForm != null)
            {
                importWizardForm.DialogResult = System.Windows.Forms.DialogResult.OK;
                if (mdiParent != null)
                {
                    mdiParent.Refresh();
                }
                importWizardForm.Close();
            }
        }

        #endregion // UI Events

        #region Methods

        /// <summary>
        /// Marks this page as Congratulations, which SetVariables passes on as the next page's
        /// formType_From.
        /// </summary>
        public override void InitializeVariables()
        {
            this.currentFormType = ImportWizardForm.ImportWizardFormType.Congratulations;
        }
        #endregion // Methods
    }
}
