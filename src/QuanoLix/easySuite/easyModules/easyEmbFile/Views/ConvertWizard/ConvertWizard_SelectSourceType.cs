using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules.easyEmbFile;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{
    /// <summary>
    /// ConvertWizard_SelectSourceType Class
    /// 
    /// This class will initialize all the operations necessary for the Select Source Type form.
    /// </summary>
    public class ConvertWizard_SelectSourceType : IConvertWizard
    {
        #region Class Variables & Constructors

        /// <summary>
        /// Source name passed to the error logger by every catch block in this class.
        /// </summary>
        private const string MODULENAME = "ConvertWizard_SelectSourceType.cs";

        /// <summary>
        /// ConvertWizard_SelectSourceType Constructor (Blank)
        /// </summary>
        public ConvertWizard_SelectSourceType()
        {
            
        }

        /// <summary>
        /// ConvertWizard_SelectSourceType Constructor (Module ID)
        /// </summary>
        /// <param name="moduleid"></param>
        public ConvertWizard_SelectSourceType(int moduleid)
        {
            // Every constructor except the blank one runs SetDelimiters before storing its
            // arguments. The blank constructor leaves every field at its default.
            this.SetDelimiters();

            this.currentModuleID = moduleid;
        }

        /// <summary>
        /// ConvertWizard_SelectSourceType Constructor (Module ID, MDI Parent)
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="mdiparent"></param>
        public ConvertWizard_SelectSourceType(int moduleid, Form mdiparent)
        {
            this.SetDelimiters();

            this.currentModuleID = moduleid;
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// ConvertWizard_SelectSourceType Constructor (Module ID, MDI Parent, Parent, Controls ...)
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="mdiparent"></param>
        /// <param name="convertwizardform"></param>
        /// <param name="radiobuttonsourcetype_FromFolder"></param>
        /// <param name="radiobuttonsourcetype_FromFile"></param>
        public ConvertWizard_SelectSourceType(int moduleid, Form mdiparent, ConvertWizardForm convertwizardform, RadioButton radiobuttonsourcetype_FromFolder, RadioButton radiobuttonsourcetype_FromFile)
        {
            this.SetDelimiters();

            this.currentModuleID = moduleid;
            // Keeps references to the caller's radio buttons. This class shows, hides and checks
            // them, but it does not create them.
            this.radioButtonSourceType_FromFolder = radiobuttonsourcetype_FromFolder;
            this.radioButtonSourceType_FromFile = radiobuttonsourcetype_FromFile;

            this.convertWizardForm = convertwizardform;
            this.mdiParent = mdiparent;
        }

        #endregion Class Variables & Constructors

        #region Main Overriden Functions - Set Controls, Initialize, Validate, Update Information

        /// <summary>
        /// Set Controls
        /// This function will set all the form controls.
        /// </summary>
        public override void SetControls()
        {
            // set the radio buttons to be visible
            if (radioButtonSourceType_FromFolder != null)
            {
                radioButtonSourceType_FromFolder.Visible = true;
                radioButtonSourceType_FromFolder.BringToFront();
            }
            if (radioButtonSourceType_FromFile != null)
            {
                radioButtonSourceType_FromFile.Visible = true;
                radioButtonSourceType_FromFile.BringToFront();
            }

            if (buttonBack != null)
            {
                // Users start the wizard at this step, so Back stays disabled here;
                // ConvertWizard_SelectFile enables it again.
                buttonBack.Enabled = false;
            }

            // set label descriptions & values
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to select a source.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "Select a source to convert embroidery designs from.";
            }

            if (buttonNext != null)
            {
                buttonNext.Focus();
            }

            this.Refresh();
        }

        /// <summary>
        /// Hide Controls
        /// This function will hide the controls that will not be needed while validation occurs.
        /// </summary>
        public override void HideControls()
        {
            // hide the source type radio buttons
            if (radioButtonSourceType_FromFolder != null)
            {
                radioButtonSourceType_FromFolder.Visible = false;
            }
            if (radioButtonSourceType_FromFile != null)
            {
                radioButtonSourceType_FromFile.Visible = false;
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
                bool result = false;
                if (convertManager != null)
                {
                    // This runs before SetControls and SetFormFieldValues, so the data tables
                    // follow the sourceType the wizard holds when this step loads.
                    result = convertManager.SetDataTables(sourceType);
                }

                // set the controls
                this.SetControls();

                // set the form field values
                this.SetFormFieldValues();

                // make sure that the form has been sized to display all information
                this.Form_Resize(sender, e);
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
                        // Example: panelDetails.Width 500 and widthMargin 10 give Left 10 and
                        // width 500 - 10 - 10 = 480, so the label keeps one margin on each side.
                        widthLabelCurrentProcess = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A height of 0 puts no limit on height; only the width is capped, so long
                        // text wraps at it and the label grows downwards.
                        labelCurrentProcess.MaximumSize = new Size(widthLabelCurrentProcess, 0);
                        labelCurrentProcess.Width = widthLabelCurrentProcess;
                    }
                }

                // radio buttons
                if (radioButtonSourceType_FromFolder != null)
                {
                    // The radio buttons are stacked from the label's Height, so the label has to
                    // be sized first; with a label that wraps onto more lines, the buttons move
                    // down.
                    if (labelCurrentProcess != null) radioButtonSourceType_FromFolder.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                    // Indented seven margins, e.g. widthMargin 10 gives Left 70.
                    radioButtonSourceType_FromFolder.Left = widthMargin * 7;
                }
                if (radioButtonSourceType_FromFile != null)
                {
                    // This button is placed below the FromFolder button, so FromFolder must be
                    // positioned first in this method.
                    if (labelCurrentProcess != null) radioButtonSourceType_FromFile.Top = radioButtonSourceType_FromFolder.Top + radioButtonSourceType_FromFolder.Height + heightMargin;
                    radioButtonSourceType_FromFile.Left = widthMargin * 7;
                }

                if (convertWizardForm != null)
                {
                    // The wizard form is brought to the front after its controls are repositioned.
                    convertWizardForm.BringToFront();
                }

                this.Refresh();
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        #endregion Main Overriden Functions - Set Controls, Initialize, Validate & Update Information

        #region Button Click Events

        /// <summary>
        /// Next Button Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (buttonNext != null)
            {
                // Next doubles as Finish: when its text matches buttonText_Finish, the wizard
                // closes with DialogResult.OK instead of moving on.
                if (buttonNext.Text == buttonText_Finish)
                {
                    if (convertWizardForm != null)
                    {
                        convertWizardForm.DialogResult = DialogResult.OK;
                        convertWizardForm.Close();
                    }
                    mdiParent.Refresh();
                }
                else
                {
                    // get the conversion source type
                    ConvertManager.SourceType currentSourceType = sourceType;

                    // get the form variables
                    this.sourceType = currentSourceType;
                    // This checks the radio button that matches sourceType before ValidateForm
                    // reads the buttons. When sourceType is FromFolder or FromFile, one button is
                    // checked by the time the check below runs.
                    this.SetFormFieldValues();

                    // hide controls
                    this.HideControls();

                    // update labels
                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Please wait while the source is validated.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        // The form is repainted before ValidateForm so this text shows while
                        // validation runs.
                        labelCurrentProcess.Text = "Validating the source ...";
                    }

                    // refresh the form
                    this.Refresh();

                    // validate the form
                    bool validForm = ValidateForm();
                    if (validForm == true)
                    {
                        // open the next form, validate next form, set description, process text, etc.
                        if (currentSourceType == ConvertManager.SourceType.FromFolder)
                        {
                            // Only FromFolder and FromFile open a next step; any other sourceType
                            // leaves the wizard on this step.
                            OpenSelectFolder(currentSourceType);
                        }
                        else if (currentSourceType == ConvertManager.SourceType.FromFile)
                        {
                            OpenSelectFile(currentSourceType);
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
            this.currentFormType = ConvertWizardForm.ConvertWizardFormType.SelectSourceType;
        }

        /// <summary>
        /// Set Form Field Values
        /// This function will set all the form field values.
        /// </summary>
        public override void SetFormFieldValues()
        {
            // There is no default branch, so any other sourceType leaves both buttons as they are.
            switch (sourceType)
            {
                case ConvertManager.SourceType.FromFolder:
                    if (radioButtonSourceType_FromFolder != null)
                    {
                        radioButtonSourceType_FromFolder.Checked = true;
                    }
                    break;
                case ConvertManager.SourceType.FromFile:
                    if (radioButtonSourceType_FromFile != null)
                    {
                        radioButtonSourceType_FromFile.Checked = true;
                    }
                    break;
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

            // 1. make sure a radio button is selected
            if (radioButtonSourceType_FromFolder != null && radioButtonSourceType_FromFile != null)
            {
                // Both buttons unchecked is the only failing case. If either button reference is
                // null, the check is skipped and result stays true.
                if (radioButtonSourceType_FromFolder.Checked == false && radioButtonSourceType_FromFile.Checked == false)
                {
                    message = "You must select a source type.";
                    result = false;
                }
            }

            // display error message
            if (message != "")
            {
                // Without a convertManager no message is shown, but false is still returned.
                if (convertManager != null)
                {
                    convertManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return result;
        }

        #endregion Form Initialization Overriden Functions
    }
}
