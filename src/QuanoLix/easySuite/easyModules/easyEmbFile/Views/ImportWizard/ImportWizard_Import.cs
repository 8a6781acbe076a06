/*
 * Runs the actual import of the embroidery design files as a wizard page, then moves on to a
 * result page. Form_Load sets the page type, has the ImportManager prepare its data tables for
 * sourceType, lays out the status label, design picture and progress bar, and then calls
 * buttonNext_Click itself, so the import starts as soon as the page loads. buttonNext_Click
 * disables navigation and passes sourceType, folderPath, fileNamesList and embroideryDesignFormats
 * from the shared base to ImportEmbroideryDesigns. It then calls OpenCongrats on success, or
 * OpenProblem with an error message on failure.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
    public class ImportWizard_Import : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_Import.cs";

        /// <summary>
        /// Each constructor builds an ImportManager around this page's progress bar and status
        /// label before SetDelimiters runs; none of these overloads passes the module ID to the
        /// manager.
        /// </summary>
        public ImportWizard_Import(easyModule currentmodule)
            : base()
        {
            currentModule = currentmodule;
            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        public ImportWizard_Import(int moduleid, easyModule currentmodule)
            : base()
        {
            currentModuleID = moduleid;
            currentModule = currentmodule;
            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// This overload also keeps the supplied OpenChartsManager in the base field.
        /// </summary>
        public ImportWizard_Import(OpenChartsManager openchartsmanager, int moduleid, easyModule currentmodule)
            : base()
        {
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            currentModule = currentmodule;
            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        #region Methods

        #region Controls

        /// <summary>
        /// Lays out the importing state. The progress bar is placed one heightMargin above the Next
        /// button, and the design picture fills the space between the status label and the progress
        /// bar before being squared and centred.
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

            if (progressBar != null)
            {
                if (buttonNext != null)
                {
                    progressBar.Top = buttonNext.Top - heightMargin - progressBar.Height;
                }
            }

            if (pictureBoxDesignImage != null)
            {
                if (labelCurrentProcess != null)
                {
                    pictureBoxDesignImage.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }
                if (progressBar != null)
                {
                    pictureBoxDesignImage.Height = progressBar.Top - heightMargin - pictureBoxDesignImage.Top;
                }
                if (panelDetails != null)
                {
                    pictureBoxDesignImage.Width = panelDetails.Width - heightMargin * 2;
                }
                pictureBoxDesignImage.Left = heightMargin;
                // These two clamps shrink the larger side to the smaller one, leaving a square of
                // the smaller dimension. With a 400-wide panel and heightMargin 10 the width is
                // 380; if the free height is 190, the box becomes 190 by 190 and is centred at
                // Left (400 - 190) / 2 = 105.
                if (pictureBoxDesignImage.Height > pictureBoxDesignImage.Width)
                {
                    pictureBoxDesignImage.Height = pictureBoxDesignImage.Width;
                }
                if (pictureBoxDesignImage.Width > pictureBoxDesignImage.Height)
                {
                    pictureBoxDesignImage.Width = pictureBoxDesignImage.Height;
                }
                if (panelDetails != null)
                {
                    pictureBoxDesignImage.Left = (panelDetails.Width - pictureBoxDesignImage.Width) / 2;
                }
            }

            // BringToFront keeps the bar above the picture box that sits next to it, and Refresh
            // repaints the bar immediately.
            if (progressBar != null)
            {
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

            // Both navigation buttons stay disabled while this page is shown.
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

            Refresh();
        }
        /// <summary>
        /// Hides the two controls this page lays out itself, the progress bar and the design
        /// picture.
        /// </summary>
        public override void HideControls()
        {
            if (progressBar != null)
            {
                progressBar.Visible = false;
            }

            if (pictureBoxDesignImage != null)
            {
                pictureBoxDesignImage.Visible = false;
            }

            Refresh();
        }

        #endregion Controls

        #region Form Field Values

        #endregion Form Field Values

        #region Form Events

        /// <summary>
        /// The data tables are prepared for sourceType before any layout is done, and the final
        /// buttonNext_Click call starts the import without a click. An exception from any of these
        /// steps, including one from buttonNext_Click outside its own try block, is logged and
        /// swallowed.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                bool success = false;
                if (importManager != null)
                {
                    success = importManager.SetDataTables(sourceType);
                }
                SetControls(); SetFormFieldValues();
                if (importWizardForm != null)
                {
                    importWizardForm.panelDetails_Resize(sender, e);
                }
                Form_Resize(sender, e);
                buttonNext_Click(sender, e);
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", exception.Message, exception.StackTrace, exception);
            }
        }
        /// <summary>
        /// Runs after SetControls in Form_Load, so these positions replace the ones SetControls
        /// set. The label sits below panelLine1, and the progress bar runs from widthMargin to
        /// widthMargin short of the panel's right edge, just above panelLine5. The picture is
        /// re-centred and its height recomputed, but its width is not changed here.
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
                if (progressBar != null)
                {
                    progressBar.Left = widthMargin;
                    if (panelLine5 != null)
                    {
                        progressBar.Top = panelLine5.Top - heightMargin - progressBar.Height;
                        progressBar.Width = panelDetails.Width - widthMargin - progressBar.Left;
                    }
                }
                if (pictureBoxDesignImage != null)
                {
                    if (labelCurrentProcess != null)
                    {
                        // The picture starts two label heights below the label's top; a label at
                        // Top 60 with Height 45 and heightMargin 10 puts it at 60 + 90 + 10 = 160,
                        // and it reaches down to one heightMargin above the progress bar.
                        pictureBoxDesignImage.Top = (labelCurrentProcess.Top + labelCurrentProcess.Height * 2) + heightMargin;
                        if (panelDetails != null) pictureBoxDesignImage.Left = (panelDetails.Width - pictureBoxDesignImage.Width) / 2;
                        if (progressBar != null) pictureBoxDesignImage.Height = progressBar.Top - pictureBoxDesignImage.Top - heightMargin;
                    }
                }
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", exception.Message, exception.StackTrace, exception);
            }
        }
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            OpenPreviousForm();
        }
        /// <summary>
        /// Navigation is disabled before the import begins, so the user cannot leave the page or
        /// start the import again while it runs.
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool success = ValidateForm();
            if (success)
            {
                if (buttonBack != null)
                {
                    buttonBack.Enabled = false;
                }

                if (buttonNext != null)
                {
                    buttonNext.Enabled = false;
                }

                success = false;
                string errorMessage = "";
                // An exception from the import is logged, and its message is kept for the problem
                // page instead of escaping the handler.
                try
                {
                    success = ImportEmbroideryDesigns(
                        sourceType,
                        folderPath,
                        fileNamesList,
                        embroideryDesignFormats
                        );
                }
                catch(Exception exception)
                {
                    errorLogger.LogError(
                        MODULENAME, "buttonNext_Click(object sender, System.EventArgs e)",
                        exception.Message, exception.StackTrace, exception
                        );
                    errorMessage = exception.Message;
                    success = false;
                }

                // Repaints the page before the next page is opened.
                Refresh();
                if (success)
                {
                    OpenCongrats(ImportWizardForm.ImportWizardFormType.Import, ImportWizardForm.ImportWizardFormType.None);
                }
                else
                {
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = "Unknown error message";
                    }
                    // If the ImportManager has no error message of its own, it receives the one
                    // passed to the problem page, so both hold the same text.
                    if (importManager != null)
                    {
                        if (string.IsNullOrEmpty(importManager.errorMessage))
                        {
                            importManager.errorMessage = errorMessage;
                        }
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = importManager.errorMessage;
                        }
                    }
                    OpenProblem(errorMessage, formType_From, formType_To);
                }
            }
            else
            {
                SetControls();
            }
        }

        #endregion Form Events

        #region Application Events

        public override void InitializeVariables()
        {
            currentFormType = ImportWizardForm.ImportWizardFormType.Import;
        }
        public override bool ValidateForm()
        {
            bool result = true;
            string message = "";

            if (!string.IsNullOrEmpty(message))
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return result;
        }

        #endregion Application Events
        #endregion Methods
    }
}
