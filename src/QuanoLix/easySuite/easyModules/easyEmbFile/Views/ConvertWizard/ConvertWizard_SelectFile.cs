using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules.easyEmbFile;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{
    /// <summary>
    /// ConvertWizard_SelectFile Class
    /// 
    /// This class will initialize all the operations necessary for the Select File form.
    /// </summary>
    public class ConvertWizard_SelectFile : IConvertWizard
    {
        #region Class Variables & Constructors

        /// <summary>
        /// Source name passed to the error logger by every catch block in this class.
        /// </summary>
        private const string MODULENAME = "ConvertWizard_SelectFile.cs";

        /// <summary>
        /// ConvertWizard_SelectFile Constructor (Blank)
        /// </summary>
        public ConvertWizard_SelectFile()
        {
            
        }

        /// <summary>
        /// ConvertWizard_SelectFile Constructor (Module ID)
        /// </summary>
        /// <param name="moduleid"></param>
        public ConvertWizard_SelectFile(int moduleid)
        {
            this.SetDelimiters();

            this.currentModuleID = moduleid;
        }

        /// <summary>
        /// ConvertWizard_SelectFile Constructor (Module ID, MDI Parent)
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="mdiparent"></param>
        public ConvertWizard_SelectFile(int moduleid, Form mdiparent)
        {
            this.SetDelimiters();

            this.currentModuleID = moduleid;
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// ConvertWizard_SelectFile Constructor (Module ID, MDI Parent, Parent, Controls ...)
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="mdiparent"></param> 
        /// <param name="convertwizardform"></param>
        /// <param name="labelfilename"></param>
        /// <param name="textboxfilename"></param>
        /// <param name="buttonbrowse"></param>
        public ConvertWizard_SelectFile(int moduleid, Form mdiparent, ConvertWizardForm convertwizardform, Label labelfilename, TextBox textboxfilename, Button buttonbrowse)
        {
            this.SetDelimiters();

            this.currentModuleID = moduleid;
            this.mdiParent = mdiparent;

            this.labelFileName = labelfilename;
            this.textBoxFileName = textboxfilename;
            this.buttonBrowse = buttonbrowse;

            // Only this constructor stores the instance as currentConvertWizard; the other
            // constructors leave it unset.
            this.currentConvertWizard = this;
            this.convertWizardForm = convertwizardform;
        }

        #endregion Class Variables & Constructors

        #region Main Overriden Functions - Set Controls, Initialize, Validate, Update Information

        /// <summary>
        /// Set Controls
        /// This function will set all the form controls.
        /// </summary>
        public override void SetControls()
        {
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to select a source type.";
            }

            // labels
            String program = "";
            if (convertManager != null)
            {
                program = convertManager.GetProgramName();
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                // When convertManager is null, program stays "", so the sentence reads "into .".
                labelCurrentProcess.Text = "This wizard will allow you to convert a file into " + program + ".  Select a file to convert.  Click the Next button below to convert the file.  ";
            }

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

            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = true;
                buttonBrowse.BringToFront();
            }

            if (buttonBack != null)
            {
                // Back is enabled here, whereas the source type step disables it.
                buttonBack.Enabled = true;
            }

            this.Refresh();
        }

        /// <summary>
        /// Hide Controls
        /// This function will hide the controls that will not be needed while validation occurs.
        /// </summary>
        public override void HideControls()
        {
            // hide the file controls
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

            this.Refresh();
        }

        /// <summary>
        /// Form_Load
        /// This function will open the selected module.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // initialize the convert wizard variables
                this.InitializeVariables();

                // initialize the datatables
                bool result;
                if (convertManager != null)
                {
                    result = convertManager.SetDataTables(sourceType);
                }

                // set the controls
                this.SetControls();

                // set the form field values
                this.SetFormFieldValues();

                // make sure that the form has been sized to display all information
                this.Form_Resize(sender, e);

                // set the focus
                if (textBoxFileName != null)
                {
                    // Focus is set after Form_Resize so the text box already has its final
                    // position and width.
                    textBoxFileName.Focus();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the step stays on screen in whatever state it
                // reached.
                this.errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Form_Resize
        /// This function will resize the form for better visual representation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                int widthLabelCurrentProcess;

                // process label
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;

                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        widthLabelCurrentProcess = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(widthLabelCurrentProcess, 0);
                        labelCurrentProcess.Width = widthLabelCurrentProcess;
                    }
                }

                // browse button
                if (buttonBrowse != null)
                {
                    // Browse is right-aligned first, because the label and text box positions
                    // below are derived from it.
                    if (panelDetails != null) buttonBrowse.Left = panelDetails.Width - widthMargin - buttonBrowse.Width;
                    if (labelCurrentProcess != null) buttonBrowse.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }

                // file name label and text list boxes
                if (labelFileName != null)
                {
                    labelFileName.Left = widthMargin;
                    if (buttonBrowse != null) labelFileName.Top = buttonBrowse.Top;

                    if (textBoxFileName != null)
                    {
                        textBoxFileName.Left = labelFileName.Left + labelFileName.Width + widthMargin;

                        if (buttonBrowse != null)
                        {
                            textBoxFileName.Top = buttonBrowse.Top;
                            // Example: panelDetails.Width 500, widthMargin 10 and a Browse width
                            // of 75 put Browse at Left 415. A label at Left 10 and width 60 puts
                            // the text box at Left 80 with width 415 - 10 - 80 = 325.
                            textBoxFileName.Width = buttonBrowse.Left - widthMargin - textBoxFileName.Left;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        #endregion Main Overriden Functions - Set Controls, Initialize, Validate & Update Information

        #region Button Click Events

        /// <summary>
        /// Browse Button Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonBrowse_Click(object sender, EventArgs e)
        {
            string title = "Convert File";

            string extensions = "";
            if (convertManager != null)
            {
                extensions = convertManager.GetEmbroideryExtensionList();
            }
            // extensions appears both in the visible description and as the pattern of the first
            // filter entry. The second entry lets the user pick any file.
            string filter = "Embroidery Design File (" + extensions + ")|" + extensions + "|All files (*.*)|*.*";
            String fileName = "";
            if (convertManager != null)
            {
                fileName = convertManager.OpenFileDialog(title, filter);
            }

            if (textBoxFileName != null)
            {
                // Replaces whatever was typed with the value returned by OpenFileDialog.
                textBoxFileName.Text = fileName;
            }
        }

        /// <summary>
        /// Next Button Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (buttonNext != null)
            {
                if (buttonNext.Text == buttonText_Finish)
                {
                    if (convertWizardForm != null)
                    {
                        convertWizardForm.DialogResult = DialogResult.OK;
                        if (mdiParent != null)
                        {
                            mdiParent.Refresh();
                        }
                        convertWizardForm.Close();
                    }
                }
                else
                {
                    // get the conversion source type
                    ConvertManager.SourceType currentSourceType = sourceType;
                    this.sourceType = currentSourceType;

                    // update labels
                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Please wait while the file is validated.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating file ...";
                    }

                    // validate the form
                    bool validForm = ValidateForm();
                    // Controls are hidden only after validation passes, so a failed check leaves
                    // the text box on screen for correction.
                    if (validForm == true)
                    {
                        // hide controls
                        this.HideControls();

                        // get the form variables
                        this.setFileNamesList();

                        // get the embroidery design formats
                        this.embroideryDesignFormats_TO = this.SetDefaultEmbroideryDesignFormats(this.embroideryDesignFormats_TO);
                        // The target formats are set to their defaults first. The source formats
                        // are then derived from the names just split, so setFileNamesList must run
                        // before this line.
                        this.embroideryDesignFormats_FROM = this.SetEmbroideryDesignFormats(this.fileNamesList);

                        // open the next form, validate next form, set description, process text, etc.
                        if (fileNamesList.Length > 0)
                        {
                            this.OpenSelectEmbroideryDesignFormats_TO(currentSourceType, ConvertWizardForm.ConvertWizardFormType.SelectFile, ConvertWizardForm.ConvertWizardFormType.Convert);
                        }
                    }
                }
            }
        }

        #endregion Button Click Functions

        #region Form Initialization Overriden Functions

        /// <summary>
        /// Initialize Variables
        /// </summary>
        public override void InitializeVariables()
        {
            this.currentFormType = ConvertWizardForm.ConvertWizardFormType.SelectFile;
        }

        /// <summary>
        /// Set Form Field Values
        /// This function will set all the form field values.
        /// </summary>
        public override void SetFormFieldValues()
        {
            String delimiter = ",";

            if (textBoxFileName != null)
            {
                textBoxFileName.Text = "";
                if (fileNamesList != null)
                {
                    // Joins the names with commas, as the reverse of setFileNamesList.
                    // ["a.pes","b.dst"] gives "a.pes,b.dst", an empty list gives "", and a null
                    // list leaves the box cleared.
                    foreach (String tempFile in fileNamesList)
                    {
                        textBoxFileName.Text += tempFile + delimiter;
                    }
                    if (textBoxFileName.Text.EndsWith(delimiter))
                    {
                        // Drops the single trailing comma added after the last name.
                        textBoxFileName.Text = textBoxFileName.Text.Substring(0, textBoxFileName.Text.Length - delimiter.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Validate Form
        /// This function will validate the form before the modules are opened.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateForm()
        {
            bool result = true;
            string message = "";

            // 1. make sure that there is something in the file name text box
            if (textBoxFileName != null)
            {
                // Only an empty box fails. Whitespace or a path that does not exist passes this
                // check.
                if (textBoxFileName.Text == "")
                {
                    message = "You must select a file to convert.";
                    textBoxFileName.Focus();
                    result = false;
                }
            }

            // display error message
            if (message != "")
            {
                if (convertManager != null)
                {
                    convertManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return result;
        }

        #endregion Form Initialization Overriden Functions

        #region Convert Selection Functions

        private void setFileNamesList()
        {
            String delimiter = ",";
            char[] charDelimiter = delimiter.ToCharArray();

            if (textBoxFileName != null)
            {
                fileNamesList = textBoxFileName.Text.Split(charDelimiter);
            }
        }

        #endregion Convert Selection Functions
    }
}
