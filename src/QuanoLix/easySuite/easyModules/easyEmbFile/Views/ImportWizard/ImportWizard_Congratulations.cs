/*
 * Shows the import wizard's final success page and closes the wizard when the user clicks Finish.
 * Form_Load sets the page type, configures the shared wizard controls through SetControls and then
 * lays out the status label through Form_Resize. buttonNext_Click ends the dialog with
 * DialogResult.OK and passes the current module and category item IDs back through the wizard
 * form's Tag. The buttons, labels, margins and IDs it uses are fields of the IImportWizard base,
 * which the other wizard pages use as well.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
    public class ImportWizard_Congratulations : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_Congratulations.cs";

        public ImportWizard_Congratulations(easyModule currentmodule) : base()
        {
            SetDelimiters();
            currentModule = currentmodule;
            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
        }

        /// <summary>
        /// Unlike the single-argument constructor, this overload also passes the module ID to the
        /// ImportManager.
        /// </summary>
        public ImportWizard_Congratulations(int moduleid, easyModule currentmodule) : base()
        {
            SetDelimiters();
            currentModuleID = moduleid;
            SetDelimiters();
            currentModule = currentmodule;
            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModuleID, currentModule);
        }

        #region Methods

        #region Controls

        /// <summary>
        /// Puts the shared controls into the finished state: Back disabled, Next enabled and
        /// relabelled with buttonText_Finish, the progress bar and design picture hidden, and the
        /// success text shown. Each control is null-checked on its own, so a missing control is
        /// skipped rather than throwing.
        /// </summary>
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

            if (pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Visible = false;
            }

            Refresh();
        }
        public override void HideControls()
        {
        }

        #endregion Controls

        #region Form Field Values


        #endregion Form Field Values

        #region Form Events

        /// <summary>
        /// Order matters here: currentFormType is set before the controls are configured, and the
        /// wizard form resizes panelDetails before Form_Resize measures the label against that
        /// panel's width. Any exception is logged under this file's name and swallowed, so the page
        /// stays open.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                SetControls();
                if (importWizardForm != null) importWizardForm.panelDetails_Resize(sender, e);
                Form_Resize(sender, e);
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", exception.Message, exception.StackTrace, exception);
            }
        }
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
                        // The label starts at widthMargin and ends widthMargin short of the
                        // panel's right edge; a 500-pixel panel with a margin of 10 gives a width
                        // of 480. A MaximumSize height of 0 means no height limit, so only the
                        // width is capped.
                        int width = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(width, 0);
                        labelCurrentProcess.Width = width;
                    }
                }
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", exception.Message, exception.StackTrace, exception);
            }
        }
        /// <summary>
        /// This page relabels Next as Finish, so going back restores buttonText_Next for the
        /// previous page.
        /// </summary>
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            OpenPreviousForm();
            if (buttonNext != null)
            {
                buttonNext.Text = buttonText_Next;
            }
        }
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (importWizardForm != null)
            {
                importWizardForm.DialogResult = DialogResult.OK;
                if (mdiParent != null)
                {
                    mdiParent.Refresh();
                }
                // The caller gets the two IDs joined by a comma; module item 12 in category item 3
                // gives "12,3".
                importWizardForm.Tag = this.currentModuleItemID + "," + this.currentCategoryItemID;
                importWizardForm.Close();
            }
        }

        #endregion Form Events

        #region Application Events

        public override void InitializeVariables()
        {
            currentFormType = ImportWizardForm.ImportWizardFormType.Congratulations;
        }

        #endregion Application Events
        #endregion Methods
    }
}
