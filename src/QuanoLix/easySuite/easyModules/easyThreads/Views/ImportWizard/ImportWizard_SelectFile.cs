using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
    /// <summary>
    /// This class represents the first view on the ImportWizard form which allows
    /// the user to select a file to be imported.  It also verifies that the file
    /// exists and has a valid file type before moving on to the next page.
    /// It derives from IImportWizard and stores user input in the ImportManager.
    /// 
    /// It is part of the presentation layer.
    /// </summary>
    public class ImportWizard_SelectFile : IImportWizard
    {
        #region CONST variables
        //page especific constant
        private const string MODULENAME = "ImportWizard_SelectFile.cs";
        #endregion

        #region Constructors
        public ImportWizard_SelectFile(easyModule currentmodule)
        {
            currentModule = currentmodule;
            this.importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        public ImportWizard_SelectFile(int moduleid, easyModule currentmodule)
        {
            currentModuleID = moduleid;
            currentModule = currentmodule;
            // This overload builds the ImportManager without the progress bar and label, unlike
            // the other constructors.
            this.importManager = new ImportManager(moduleid, currentModule);
            SetDelimiters();
        }

        public ImportWizard_SelectFile(OpenChartsManager openchartsmanager, int moduleid, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            currentModule = currentmodule;
            this.importManager = new ImportManager(openchartsmanager, moduleid, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        public ImportWizard_SelectFile(OpenChartsManager openchartsmanager, int moduleid, Form mdiparent, ImportWizardForm importwizardform, easyModule currentmodule)
        {
            //set some variables for the application settings
            this.openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            this.mdiParent = mdiparent;
            this.importWizardForm = importwizardform;
            this.currentModule = currentmodule;
            // Only this constructor passes the MDI parent to the ImportManager and stores the
            // wizard form needed for BringToFront and Close.
            this.importManager = new ImportManager(openchartsmanager, moduleid, mdiparent, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method sets the properties of the form elements.
        /// </summary>
        public override void SetControls()
        {
            //This method can be called to refresh the labels and ensure they contain the desired value
            components = new Container();
            string programname;
            #region Text Boxes
            //Text Box File Name
            if (labelFileName != null)
            {
                labelFileName.Visible = true;
                labelFileName.BringToFront();
            }
            if (textBoxFileName != null)
            {
                textBoxFileName.Visible = true;
                textBoxFileName.BringToFront();
            }
            //Button File Name
            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = true;
                buttonBrowse.BringToFront();
            }
            #endregion
            #region Buttons
            if (buttonBack != null)
                buttonBack.Enabled = false;
            #endregion
            #region Label Information
            if (labelDescription != null)
                labelDescription.Text = "Click Next to select a chart type.";
            //Current Process Display
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
            }
            programname = "";
            if (this.importManager != null)
            {
                // When there is no ImportManager the program name stays empty and the sentence
                // below reads with a gap.
                programname = this.importManager.GetProgramName();
            }
            if (labelCurrentProcess != null)
                labelCurrentProcess.Text = "This wizard will allow you to import a file into " + programname + ".  Select a file to import.  Click the Next button below to import the file.  ";
            #endregion
            //force the focus to the file name text box control
            if (textBoxFileName != null)
                textBoxFileName.Focus();
        }

        /// <summary>
        /// This method hides all of the form's specific controls (user interface).
        /// </summary>
        public override void HideControls()
        {
            if (labelFileName != null)
            {
                labelFileName.Visible = false;
            }
            if (textBoxFileName != null)
            {
                textBoxFileName.Visible = false;
            }
            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = false;
            }
            Refresh();
        }

        /// <summary>
        /// Initializes all form specific settings when the form is first loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Load(Object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();
                if (this.importManager != null)
                {
                    // The result is not used, so a failed table setup does not stop the page from
                    // loading.
                    bool result = this.importManager.SetDataTables(chartType);
                }
                // SetControls runs before SetFormFieldValues so the text box is visible before it
                // is refilled from fileNamesList.
                SetControls();
                SetFormFieldValues();
            }
            catch (Exception exc)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", exc.Message, exc.StackTrace, exc);
            }
        }

        /// <summary>
        /// This method is called when the form.Resize event occurs. 
        /// </summary>
        public override void Form_Resize(Object sender, EventArgs e)
        {
            try
            {
                int displaywidth = 0;

                //Calculate the Current Process Label Size
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null)
                        labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        displaywidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new System.Drawing.Size(displaywidth, 0);
                        labelCurrentProcess.Width = displaywidth;
                    }
                }
                //Calculate the Text Box and Button File Name Label Size
                if (buttonBrowse != null)
                {
                    if (panelDetails != null)
                        buttonBrowse.Left = panelDetails.Width - widthMargin - buttonBrowse.Width;
                    if (labelCurrentProcess != null)
                        buttonBrowse.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }
                if (labelFileName != null)
                {
                    labelFileName.Left = widthMargin;
                    if (buttonBrowse != null)
                        labelFileName.Top = buttonBrowse.Top;
                    if (textBoxFileName != null)
                    {
                        textBoxFileName.Left = labelFileName.Left + labelFileName.Width + widthMargin;
                        if (buttonBrowse != null)
                        {
                            textBoxFileName.Top = buttonBrowse.Top;
                            textBoxFileName.Width = buttonBrowse.Left - widthMargin - textBoxFileName.Left;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", exc.Message, exc.StackTrace, exc);
            }
        }

        /// <summary>
        /// This method opens a file dialog and puts the selected file into the file name text box.
        /// </summary>
        public override void buttonBrowse_Click(Object sender, EventArgs e)
        {
            const string TITLE = "Import File";
            string validExtensions = "";
            string filter, fileSelected;

            if (this.importManager != null)
            {
                validExtensions = this.importManager.GetEmbroideryExtensionList();
            }
            // The filter string pairs each label with its pattern, separated by '|'; the
            // embroidery list is used as both the label text and the pattern.
            filter = "Embroidery Design File (" + validExtensions + ")|" + validExtensions + "|Text File (*.txt)|*.txt|Comma Separated Values (*.csv)|*.csv|All files (*.*)|*.*";
            fileSelected = "";
            if (this.importManager != null)
            {
                fileSelected = this.importManager.OpenFileDialog(TITLE, filter);
            }

            if (textBoxFileName != null)
            {
                // A cancelled dialog is assumed to give back an empty string, which clears the
                // text box.
                textBoxFileName.Text = fileSelected;
            }
        }

        /// <summary>
        /// This method validates the selected file(s) and then launches the next
        /// page of the wizard based on the file type.
        /// </summary>
        public override void buttonNext_Click(Object sender, EventArgs e)
        {
            bool valid = ValidateForm();
            if (valid)
            {
                if (labelDescription != null)
                {
                    labelDescription.Text = "Please wait while the file(s) are validated.";
                }
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "Validating file(s) ...";
                }
                //Remove the label and text box for the file name because we are showing
                //a bunch of label and text boxes based on the information in the file
                if (labelFileName != null)
                {
                    labelFileName.Visible = false;
                }
                if (textBoxFileName != null)
                {
                    textBoxFileName.Visible = false;
                }
                if (buttonBrowse != null)
                {
                    buttonBrowse.Visible = false;
                }

                //Split the file and analyze to see if it is a valid type of file for the import wizard
                if (textBoxFileName != null)
                {
                    // Several paths may be entered separated by the comma delimiter; only the
                    // first is checked for existence and type below.
                    fileNamesList = textBoxFileName.Text.Split(charCommaDelimiter);
                }
                if (fileNamesList != null)
                {
                    // Split always returns at least one element, even for empty text, so this test
                    // does not catch an empty entry; ValidateForm rejects empty text earlier.
                    if (fileNamesList.Length > 0)
                    {
                        if (this.importManager != null)
                        {
                            //SET IMPORT FILE PATH
                            bool fileexists = this.importManager.IsExistingFile(fileNamesList[0]);
                            if (fileexists)
                            {
                                bool extensionslegal = this.importManager.IsLegalFileExtension(fileNamesList[0]);
                                if (extensionslegal)
                                {
                                    // Only the first file becomes filePath; the other names stay
                                    // in fileNamesList for the new chart.
                                    filePath = fileNamesList[0];
                                    string extension = this.importManager.GetExtension(fileNamesList[0]);
                                    //Launch wizard page Import File where they select type of chart
                                    switch (extension.ToLower())
                                    {
                                        case ("csv"):
                                            OpenSelectChartType();
                                            break;
                                        case ("txt"):
                                            OpenSelectChartType();
                                            break;
                                        default:
                                            //Launch wizard page Chart File where they choose which import chart function to use
                                            if (fileNamesList.Length == 1)
                                            {
                                                OpenSelectChart();
                                            }
                                            else
                                            {
                                                //More than one file is imported into a new chart
                                                newChart = true;
                                                OpenSelectInfo();
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    string extensionlist = System.Enum.GetName(typeof(ImportManager.FileExtension), ImportManager.FileExtension.csv);
                                    extensionlist = extensionlist + ", " + System.Enum.GetName(typeof(ImportManager.FileExtension), ImportManager.FileExtension.txt);
                                    // Builds the text "csv, txt, or " plus the embroidery list in
                                    // upper case with a space after each comma.
                                    extensionlist = extensionlist + ", or " + this.importManager.GetEmbroideryExtensionList().ToUpper().Replace(",", ", ");
                                    string errormsg = "This file is not an acceptable file type for importing.  Please select a file with an extension of " + extensionlist + ".";
                                    this.importManager.DisplayMessage(errormsg, MessageBoxButtons.OK);
                                    // Form_Load is called again to show the file controls hidden
                                    // above and to refill the text box.
                                    this.Form_Load(sender, e);
                                }
                            }
                            else
                            {
                                string errormsg = "This file does not exist.  Please select an existing file.";
                                this.importManager.DisplayMessage(errormsg, MessageBoxButtons.OK);
                                //Reset the values calculated
                                string programname = this.importManager.GetProgramName();
                                if (labelCurrentProcess != null)
                                {
                                    labelCurrentProcess.Visible = true;
                                    labelCurrentProcess.Text = "This wizard will allow you to import a file into " + programname + ".  Select a file to import.  Click the Next button below to import the file.  ";
                                }
                                if (labelFileName != null)
                                {
                                    labelFileName.Visible = true;
                                }
                                if (textBoxFileName != null)
                                {
                                    textBoxFileName.Visible = true;
                                }
                                if (buttonBrowse != null)
                                {
                                    buttonBrowse.Visible = true;
                                }
                                if (textBoxFileName != null)
                                {
                                    textBoxFileName.Focus();
                                }
                                this.SetFormFieldValues();
                                if (buttonBack != null)
                                {
                                    buttonBack.Enabled = false;
                                }
                            }

                        }
                    }
                }
            }
            else
            {
                SetControls();
            }
        }

        /// <summary>
        /// This method sets the current form type.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ImportWizardFormType.SelectFile;
        }

        /// <summary>
        /// This method fills the file name text box with the list of selected files.
        /// </summary>
        public override void SetFormFieldValues()
        {
            string fullpath;
            if (textBoxFileName != null)
            {
                textBoxFileName.Text = "";
                if (fileNamesList != null)
                {
                    foreach (string filepath in fileNamesList)
                    {
                        fullpath = filepath;
                        // Joins the names with the delimiter and then removes the trailing one, so
                        // ["a","b"] becomes "a,b" when the delimiter is a comma.
                        textBoxFileName.Text += fullpath + commaDelimiter;
                    }
                    if (textBoxFileName.Text.EndsWith(commaDelimiter))
                    {
                        textBoxFileName.Text = textBoxFileName.Text.Substring(0, textBoxFileName.Text.Length - commaDelimiter.Length);
                    }
                }
            }
        }

        /// <summary>
        /// This method validates the form to ensure it can be submitted.
        /// </summary>
        /// <returns>True or False, boolean value</returns>
        public override bool ValidateForm()
        {
            bool returnvalue = true;
            string validationmsg = "";

            //If the File Name field is blank, display a message
            if (textBoxFileName != null)
            {
                // Only empty text is rejected; text made of spaces passes and fails later at the
                // file existence check.
                if (textBoxFileName.Text == "")
                {
                    validationmsg = "You must select a file to import.";
                    textBoxFileName.Focus();
                    returnvalue = false;
                }
            }

            if (!string.IsNullOrEmpty(validationmsg))
            {
                if (this.importManager != null)
                {
                    this.importManager.DisplayMessage(validationmsg, MessageBoxButtons.OK);
                }
            }

            return returnvalue;
        }
        #endregion
    }
}
