/*
 * Runs the wizard page where the user chooses between importing from a folder or from a single
 * file. Form_Load resets sourceType to FromFolder, marks the page as SelectSourceType, asks
 * importManager to set its data tables for that type, shows the two radio buttons with the folder
 * option checked and syncs them from sourceType. Next hides the radios, checks that one of them is
 * checked and, depending on sourceType, opens the folder page or the file page. When the button
 * reads Finish, it closes the wizard with DialogResult.OK and refreshes mdiParent.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard
{
    public class ImportWizard_SelectSourceType : IImportWizard
    {
        private const string MODULENAME = "ImportWizard_SelectSourceType.cs";

        #region .: Constructor :.

        #region public ImportWizard_SelectSourceType() {}

        public ImportWizard_SelectSourceType()
        {
        }

        #endregion

        #region public ImportWizard_SelectSourceType(int moduleid) {}

        public ImportWizard_SelectSourceType(int moduleid)
        {
            SetDelimiters();

            currentModuleID = moduleid;
        }

        #endregion

        #region public ImportWizard_SelectSourceType(int moduleid, Form mdiparent) {}

        public ImportWizard_SelectSourceType(int moduleid, Form mdiparent)
        {
            SetDelimiters();

            currentModuleID = moduleid;
            mdiParent = mdiparent;
        }

        #endregion

        #region public ImportWizard_SelectSourceType(int moduleid, Form mdiparent, ImportWizardForm importwizardform, RadioButton radiobuttonsourcetype_FromFolder, RadioButton radiobuttonsourcetype_FromFile) {}

        /// <summary>
        /// Attaches the two radio buttons and the wizard form; the shorter overloads leave them
        /// unassigned, and SetControls, HideControls, SetFormFieldValues and ValidateForm test them
        /// for null before use.
        /// </summary>
        public ImportWizard_SelectSourceType(int moduleid, Form mdiparent, ImportWizardForm importwizardform, RadioButton radiobuttonsourcetype_FromFolder, RadioButton radiobuttonsourcetype_FromFile)
        {
            SetDelimiters();

            currentModuleID = moduleid;
            radioButtonSourceType_FromFolder = radiobuttonsourcetype_FromFolder;
            radioButtonSourceType_FromFile = radiobuttonsourcetype_FromFile;
            importWizardForm = importwizardform;
            mdiParent = mdiparent;
        }

        #endregion

        #endregion

        #region .: Methods :.

        public override void SetControls()
        {
            if (radioButtonSourceType_FromFolder != null)
            {
                radioButtonSourceType_FromFolder.Visible = true;
                // BringToFront keeps the radios above other controls sharing the wizard form.
                radioButtonSourceType_FromFolder.BringToFront();
            }

            if (radioButtonSourceType_FromFile != null)
            {
                radioButtonSourceType_FromFile.Visible = true;
                radioButtonSourceType_FromFile.BringToFront();
            }

            if (buttonBack != null)
            {
                // Back is disabled on this page, so from here the wizard can only move forward or
                // be closed.
                buttonBack.Enabled = false;
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to select a source.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "Select a source to import embroidery designs from.";
            }

            if (buttonNext != null)
            {
                buttonNext.Focus();
            }

            if (radioButtonSourceType_FromFolder != null)
            {
                // The folder option is checked each time the page is shown, before
                // SetFormFieldValues reapplies sourceType.
                radioButtonSourceType_FromFolder.Checked = true;
            }

            Refresh();
        }

        public override void HideControls()
        {
            if (radioButtonSourceType_FromFolder != null)
            {
                radioButtonSourceType_FromFolder.Visible = false;
            }

            if (radioButtonSourceType_FromFile != null)
            {
                radioButtonSourceType_FromFile.Visible = false;
            }

            Refresh();
        }

        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // sourceType is reset to FromFolder on every load, so the later SetFormFieldValues
                // call keeps the folder radio checked.
                sourceType = Controllers.ImportController.ImportManager.SourceType.FromFolder;

                InitializeVariables();

                bool blnDataTablesSet = false;

                if (importManager != null)
                {
                    blnDataTablesSet = importManager.SetDataTables(sourceType);
                }

                SetControls();

                SetFormFieldValues();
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
                        labelWidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;

                        // A zero height in MaximumSize sets no height limit, so only the label's
                        // width is capped.
                        labelCurrentProcess.MaximumSize = new Size(labelWidth, 0);
                        labelCurrentProcess.Width = labelWidth;
                    }
                }

                if (radioButtonSourceType_FromFolder != null)
                {
                    if (labelCurrentProcess != null) radioButtonSourceType_FromFolder.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    // Both radios are indented by seven margins: with a 10-pixel margin they sit
                    // at Left 70.
                    radioButtonSourceType_FromFolder.Left = widthMargin * 7;
                }

                if (radioButtonSourceType_FromFile != null)
                {
                    // The file radio sits one margin below the folder radio: a folder radio at Top
                    // 120 and 20 high, with a 10-pixel margin, gives 120 + 20 + 10 = 150.
                    if (labelCurrentProcess != null) radioButtonSourceType_FromFile.Top = radioButtonSourceType_FromFolder.Top + radioButtonSourceType_FromFolder.Height + heightMargin;
                    radioButtonSourceType_FromFile.Left = widthMargin * 7;
                }

                if (importWizardForm != null)
                {
                    importWizardForm.BringToFront();
                }

                Refresh();
            }
            catch (Exception x)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", x.Message, x.StackTrace, x);
            }
        }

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
                    Controllers.ImportController.ImportManager.SourceType tempSourceType = sourceType;
                    sourceType = tempSourceType;

                    // SetFormFieldValues writes sourceType into the radios before they are hidden;
                    // the branch below follows sourceType itself, and this method does not read
                    // the radios.
                    SetFormFieldValues();

                    // Hiding does not clear Checked, so ValidateForm still sees the choice after
                    // the radios disappear.
                    HideControls();

                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Please wait while the source is validated.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating the source ...";
                    }

                    // Refresh paints the waiting texts before validation and before the next page
                    // opens.
                    Refresh();

                    bool success = ValidateForm();

                    if (success)
                    {
                        // A sourceType other than FromFolder or FromFile opens nothing, and the
                        // page stays with its radios hidden.
                        if (tempSourceType == Controllers.ImportController.ImportManager.SourceType.FromFolder)
                        {
                            OpenSelectFolder(tempSourceType);
                        }
                        else if (tempSourceType == Controllers.ImportController.ImportManager.SourceType.FromFile)
                        {
                            OpenSelectFile(tempSourceType);
                        }
                    }
                }
            }
        }

        public override void InitializeVariables()
        {
            currentFormType = ImportWizardForm.ImportWizardFormType.SelectSourceType;
        }

        public override void SetFormFieldValues()
        {
            // Any other sourceType leaves both radios as they are.
            switch (sourceType)
            {
                case Controllers.ImportController.ImportManager.SourceType.FromFolder:
                    if (radioButtonSourceType_FromFolder != null)
                    {
                        radioButtonSourceType_FromFolder.Checked = true;
                    }
                    break;

                case Controllers.ImportController.ImportManager.SourceType.FromFile:
                    if (radioButtonSourceType_FromFile != null)
                    {
                        radioButtonSourceType_FromFile.Checked = true;
                    }
                    break;
            }
        }

        public override bool ValidateForm()
        {
            bool success = true;
            string message = "";

            // The check runs only when both radios are attached; otherwise validation passes.
            if (radioButtonSourceType_FromFolder != null && radioButtonSourceType_FromFile != null)
            {
                if (!(radioButtonSourceType_FromFolder.Checked || radioButtonSourceType_FromFile.Checked))
                {
                    message = "You must select a source type.";
                    success = false;
                }
            }

            // The message is shown only when an importManager exists; the false result is returned
            // either way.
            if (message != "")
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return success;
        }

        #endregion
    }
}
