/*
 * Shows the wizard's error page. SetControls picks button states and message text from
 * formType_From, the page the wizard arrived from, and puts errorMessage into labelCurrentProcess.
 * Form_Load marks the current page as Problem, fills the controls and then lays them out, so the
 * label is sized after its text is set. Every control is null-checked, and failures in load and
 * resize are logged through errorLogger rather than thrown. Clicking Next only closes
 * importWizardForm.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
    public class ImportWizard_Problem : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_Problem.cs";

        #region .: Constructor :.

        public ImportWizard_Problem()
        {
        }

        /// <summary>
        /// Only the module id is stored after SetDelimiters; this overload attaches no controls and
        /// no wizard form.
        /// </summary>
        public ImportWizard_Problem(int moduleid)
        {
            SetDelimiters();

            currentModuleID = moduleid;
        }

        #endregion

        #region .: Methods :.
        public override void SetControls()
        {
            string tempPath;

            // Each case matches one source page; any other formType_From leaves every control as
            // it was but still refreshes.
            switch (formType_From)
            {
                case ImportWizardForm.ImportWizardFormType.SelectFile:
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }

                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = true;
                    }

                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Problem encountered.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "There was a problem importing your favorites from " + GetSourceName(sourceType) + ".\n\n" +
                                                   "Error message:  " + errorMessage;
                        labelCurrentProcess.Visible = true;
                    }
                    break;

                case ImportWizardForm.ImportWizardFormType.SelectSourceType:
                    if (buttonBack != null)
                    {
                        buttonBack.Enabled = true;
                    }

                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = true;
                        // Coming from the source-type page, Next is relabelled to close, since
                        // buttonNext_Click on this page only closes the form.
                        buttonNext.Text = "&Close";
                    }

                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Problem encountered.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "There was a problem importing your favorites from " + GetSourceName(sourceType) + ".\n\n" +
                                                   "Error message:  " + errorMessage;
                        labelCurrentProcess.Visible = true;
                    }
                    break;

                case ImportWizardForm.ImportWizardFormType.Import:
                    if (buttonBack != null)
                    {
                        // After an import attempt Back is disabled and Next becomes Finish, so the
                        // user can only go forward and close.
                        buttonBack.Enabled = false;
                    }

                    if (buttonNext != null)
                    {
                        buttonNext.Enabled = true;
                        buttonNext.Text = "&Finish";
                    }

                    if (progressBar != null)
                    {
                        progressBar.Visible = false;
                    }

                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Problem encountered.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        // The message names the folder when the source is FromFolder, and the file
                        // path for any other source type.
                        tempPath = filePath;
                        if (sourceType == Controllers.ImportController.ImportManager.SourceType.FromFolder)
                        {
                            tempPath = folderPath;
                        }

                        labelCurrentProcess.Text = "There was a problem importing embroidery design files from " + tempPath + ".\n\n" +
                                                   "Error message:  " + errorMessage;
                        labelCurrentProcess.Visible = true;
                        // The height is fixed at 300 pixels; Form_Resize sets only position, width
                        // and MaximumSize, so this height stays after layout.
                        labelCurrentProcess.Height = 300;
                    }
                    break;
            }

            Refresh();
        }

        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // currentFormType is set before the controls are filled, and Form_Resize runs last
                // so placement uses the text SetControls just wrote.
                InitializeVariables();

                SetControls();

                Form_Resize(sender, e);
            }
            catch (Exception x)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", x.Message, x.StackTrace, x);
            }
        }

        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                int labelWidth;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;

                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        // The label starts at widthMargin and stops widthMargin short of the
                        // panel's right edge: a 500-pixel panel with a 10-pixel margin gives 500 -
                        // 10 - 10 = 480.
                        labelWidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;

                        // A zero height in MaximumSize means no height limit, so only the width is
                        // capped.
                        labelCurrentProcess.MaximumSize = new Size(labelWidth, 0);
                        labelCurrentProcess.Width = labelWidth;
                    }
                }
            }
            catch (Exception x)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", x.Message, x.StackTrace, x);
            }
        }

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (importWizardForm != null)
            {
                // Closes the wizard without setting a DialogResult, unlike the Finish path on the
                // select pages.
                importWizardForm.Close();
            }
        }

        public override void InitializeVariables()
        {
            currentFormType = ImportWizardForm.ImportWizardFormType.Problem;
        }
        #endregion
    }
}
