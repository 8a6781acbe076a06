/*
 * First wizard page, where the user picks the browser to import favorites from. On load it
 * defaults to Internet Explorer, asks ImportManager to prepare its tables for that browser, and
 * shows the choices. Next hides the choices and checks that one is selected. It then opens the
 * file-selection page for the from-file choice or otherwise runs Process. A failed import opens
 * the problem page, while a successful one leaves Next reading Finish, and that click closes the
 * host with DialogResult.OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ImportWizard
{
    public class ImportWizard_SelectBrowserType
       : IImportWizard
    {
        //constants
        private const string MODULENAME = "ImportWizard_SelectBrowserType.cs";

        #region CONSTRUCTORS

        public ImportWizard_SelectBrowserType()
        {
            
        }

        public ImportWizard_SelectBrowserType(int moduleid)
        {
            //set the delimiters
            SetDelimiters();

            currentModuleID = moduleid;
        }

        public ImportWizard_SelectBrowserType(int moduleid, Form mdiparent)
        {
            //set the delimiters
            SetDelimiters();

            //set the module ID
            currentModuleID = moduleid;

            //set mdi form
            mdiParent = mdiparent;
        }

        /// <summary>
        /// Takes the host's radio buttons and form directly. The other constructors leave the radio
        /// fields null; SetControls and the click handler then skip those buttons, and ValidateForm
        /// accepts.
        /// </summary>
        public ImportWizard_SelectBrowserType(int moduleid, Form mdiparent, ImportWizardForm importwizardform,
            RadioButton radiobuttonbrowsertype_Chrome,
            RadioButton radiobuttonbrowsertype_Firefox,
            RadioButton radiobuttonbrowsertype_FromFile,
            RadioButton radiobuttonbrowsertype_InternetExplorer,
            RadioButton radiobuttonbrowsertype_Safari)
        {
            //set the delimiters
            SetDelimiters();

            //set the module ID
            currentModuleID = moduleid;

            //set forms and controls
            this.radioButtonBrowserType_Chrome = radiobuttonbrowsertype_Chrome;
            this.radioButtonBrowserType_Firefox = radiobuttonbrowsertype_Firefox;
            this.radioButtonBrowserType_FromFile = radiobuttonbrowsertype_FromFile;
            this.radioButtonBrowserType_InternetExplorer = radiobuttonbrowsertype_InternetExplorer;
            this.radioButtonBrowserType_Safari = radiobuttonbrowsertype_Safari;
            this.importWizardForm = importwizardform;
            this.mdiParent = mdiparent;
        }

        #endregion

        #region SET CONTROLS

        /// <summary>
        /// Shows the Internet Explorer, Firefox and file choices; Safari and Chrome are not made
        /// visible here. It also disables Back, moves focus to Next and checks Internet Explorer.
        /// </summary>
        public override void SetControls()
        {
            if (radioButtonBrowserType_InternetExplorer != null)
            {
                radioButtonBrowserType_InternetExplorer.Visible = true;
                radioButtonBrowserType_InternetExplorer.BringToFront();
            }

            if (radioButtonBrowserType_Firefox != null)
            {
                radioButtonBrowserType_Firefox.Visible = true;
                radioButtonBrowserType_Firefox.BringToFront();
            }

            if (radioButtonBrowserType_FromFile != null)
            {
                radioButtonBrowserType_FromFile.Visible = true;
                radioButtonBrowserType_FromFile.BringToFront();
            }

            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to select a browser.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "Select a browser to import the favorites from.";
            }

            if (buttonNext != null)
            {
                buttonNext.Focus();
            }

            if (radioButtonBrowserType_InternetExplorer != null)
            {
                radioButtonBrowserType_InternetExplorer.Checked = true;
            }

            Refresh();
        }

        #endregion

        #region FORM ACTIONS

        /// <summary>
        /// browserType is set to Internet Explorer before SetDataTables, so the manager is prepared
        /// for the default choice. SetFormFieldValues then checks the matching radio button.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                //set the browser to ie
                browserType = ImportManager.BrowserType.InternetExplorer;

                //initialize variables
                InitializeVariables();

                //initialize the datatables
                Boolean success = false;
                if (importManager != null)
                {
                    success = importManager.SetDataTables(browserType);
                }

                //set controls
                SetControls();

                //set form field values
                SetFormFieldValues();
            }
            catch (Exception err)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", err.Message, err.StackTrace, err);
            }
        }

        /// <summary>
        /// Places the three visible choices at fixed points 24 pixels apart. If a radio field is
        /// null, the resulting exception is logged rather than thrown.
        /// </summary>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                //set browser type controls
                radioButtonBrowserType_InternetExplorer.Location = new Point(71, 90);
                radioButtonBrowserType_Firefox.Location = new Point(71, 114);
                radioButtonBrowserType_FromFile.Location = new Point(71, 138);
            }
            catch (Exception err)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", err.Message, err.StackTrace, err);
            }
        }

        #endregion

        #region BUTTON ACTIONS

        /// <summary>
        /// Next does two jobs, told apart by its text. Once Process has set it to the Finish text,
        /// a click closes the wizard; otherwise it starts validation and the import.
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (buttonNext != null)
            {
                //if finish has been chosen, close the whole form
                if (buttonNext.Text == buttonText_Finish)
                {
                    //dialog result
                    if (importWizardForm != null)
                    {
                        importWizardForm.DialogResult = DialogResult.OK;
                        importWizardForm.Close();
                    }

                    //refresh the list of titles on the main form
                    mdiParent.Refresh();
                }

                //if next has been chosen, start the importing process
                else
                {
                    // browsertype is a snapshot of browserType, taken before SetFormFieldValues
                    // touches the radio buttons; the rest of the handler uses the snapshot.
                    ImportManager.BrowserType browsertype;
                    bool validated;
                    bool success;

                    //set browser type
                    browsertype = browserType;
                    browserType = browsertype;

                    //set form variables
                    SetFormFieldValues();

                    // Hiding every choice leaves only the status text on the page while validation
                    // and the import run.
                    if (radioButtonBrowserType_InternetExplorer != null)
                    {
                        radioButtonBrowserType_InternetExplorer.Visible = false;
                    }

                    if (radioButtonBrowserType_Firefox != null)
                    {
                        radioButtonBrowserType_Firefox.Visible = false;
                    }

                    if (radioButtonBrowserType_Safari != null)
                    {
                        radioButtonBrowserType_Safari.Visible = false;
                    }

                    if (radioButtonBrowserType_Chrome != null)
                    {
                        radioButtonBrowserType_Chrome.Visible = false;
                    }

                    if (radioButtonBrowserType_FromFile != null)
                    {
                        radioButtonBrowserType_FromFile.Visible = false;
                    }

                    if (labelDescription != null)
                    {
                        labelDescription.Text = "Please wait while the browser is validated.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating the browser ...";
                    }

                    // Repaints so the validating message shows before the work starts.
                    Refresh();

                    //validate form
                    validated = ValidateForm();

                    //save settings and start the import
                    if (validated)
                    {
                        //Open File
                        if (browsertype == ImportManager.BrowserType.FromFile)
                        {
                            //open the select file screen
                            OpenSelectFile(browsertype);
                        }
                        else
                        {
                            // Process returns only after the import call ends. On failure it has
                            // already copied the manager's error into errorMessage, which the
                            // problem page displays.
                            success = Process(browsertype);

                            //open problem screen if values are not saved
                            if (!success)
                            {
                                OpenProblem(errorMessage, formType_From, formType_To);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region CONTROL FIELDS

        public override void InitializeVariables()
        {
            currentFormType = ImportWizardFormType.SelectBrowserType;
        }

        /// <summary>
        /// Checks Internet Explorer and clears the rest, then checks the button matching
        /// browserType so the radios mirror the stored choice. Any null button is skipped.
        /// </summary>
        public override void SetFormFieldValues()
        {
            if (radioButtonBrowserType_InternetExplorer != null)
            {
                radioButtonBrowserType_InternetExplorer.Checked = true;
            }

            if (radioButtonBrowserType_Firefox != null)
            {
                radioButtonBrowserType_Firefox.Checked = false;
            }

            if (radioButtonBrowserType_Safari != null)
            {
                radioButtonBrowserType_Safari.Checked = false;
            }

            if (radioButtonBrowserType_Chrome != null)
            {
                radioButtonBrowserType_Chrome.Checked = false;
            }

            if (radioButtonBrowserType_FromFile != null)
            {
                radioButtonBrowserType_FromFile.Checked = false;
            }

            switch (browserType)
            {
                case ImportManager.BrowserType.InternetExplorer:
                    if (radioButtonBrowserType_InternetExplorer != null)
                    {
                        radioButtonBrowserType_InternetExplorer.Checked = true;
                    }

                    break;
                case ImportManager.BrowserType.Chrome:
                    if (radioButtonBrowserType_Chrome != null)
                    {
                        radioButtonBrowserType_Chrome.Checked = true;
                    }

                    break;
                case ImportManager.BrowserType.Firefox:
                    if (radioButtonBrowserType_Firefox != null)
                    {
                        radioButtonBrowserType_Firefox.Checked = true;
                    }

                    break;
                case ImportManager.BrowserType.Safari:
                    if (radioButtonBrowserType_Safari != null)
                    {
                        radioButtonBrowserType_Safari.Checked = true;
                    }

                    break;
                case ImportManager.BrowserType.FromFile:
                    if (radioButtonBrowserType_FromFile != null)
                    {
                        radioButtonBrowserType_FromFile.Checked = true;
                    }

                    break;

               
            }
        }

        #endregion

        #region VALIDATORS

        /// <summary>
        /// Fails only when all five radio buttons exist and none is checked. In that case the
        /// message is shown through ImportManager when one is set. If any button is missing, the
        /// page passes.
        /// </summary>
        public override Boolean ValidateForm()
        {
            Boolean bValidated = true;
            string notificationMessage = "";

            //check if a browser was selected
            if (radioButtonBrowserType_InternetExplorer != null && radioButtonBrowserType_Firefox != null
                && radioButtonBrowserType_Safari != null && radioButtonBrowserType_Chrome != null
                && radioButtonBrowserType_FromFile != null)
            {
                if (!radioButtonBrowserType_InternetExplorer.Checked && !radioButtonBrowserType_Chrome.Checked
                    && !radioButtonBrowserType_Firefox.Checked && !radioButtonBrowserType_Safari.Checked
                    && !radioButtonBrowserType_FromFile.Checked)
                {
                    notificationMessage = "You must select a browser type.";
                    bValidated = false;
                }
            }

            if (notificationMessage != "")
            {
                //display notification
                if (importManager != null)
                {
                    importManager.DisplayMessage(notificationMessage, MessageBoxButtons.OK);
                }
            }

            return bValidated;
        }

        #endregion
    }
}
