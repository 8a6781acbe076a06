/*
 * Runs the file-selection step of an import wizard: it shows a file-name label, text box and
 * browse button, checks what the user typed, and hands the first named file to Process. Form_Load
 * sets the step's form type and asks the import manager to prepare data tables for the current
 * browserType. It then lays out the controls through SetControls and refills the text box through
 * SetFormFieldValues. buttonNext_Click either closes the wizard when the button shows the finish
 * text, or validates the box, splits it on commas, checks the first entry's existence and
 * extension, and picks CSV or tab-delimited before calling Process. The chosen names, path and
 * file type are kept in inherited fields, so they survive until the next Form_Load rebuilds the
 * text box.
 */
using System;
using System.Windows.Forms;


using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.ImportWizard
{
    /// <summary>
    /// Wizard step whose controls only arrive through the widest constructor; the narrower
    /// constructors leave them null, and most methods test each control for null before using it,
    /// while Form_Resize leaves a null control to raise an exception that its catch block logs.
    /// </summary>
    public class ImportWizard_SelectFile : IImportWizard
    {

        #region CONSTANTS

        /// <summary>
        /// Passed as the module name to errorLogger.LogError in the catch blocks of Form_Load and
        /// Form_Resize.
        /// </summary>
        const string MODULENAME = "ImportWizard_SelectFile.cs";

        #endregion




        #region CONSTRUCTORS

        #region ImportWizard_SelectFile

        /// <summary>
        /// This is the constructor that initializes a ImportWizard_SelectFile object with NO arguments.
        /// </summary>
        public ImportWizard_SelectFile()
        {
        } // end ImportWizard_SelectFile

        #endregion



        #region ImportWizard_SelectFile

        /// <summary>
        /// This is the constructor that initializes a ImportWizard_SelectFile object.  
        /// </summary>
        /// <param name="moduleid"></param>
        public ImportWizard_SelectFile(int moduleid)
        {
            // Each constructor that takes arguments calls SetDelimiters before storing anything;
            // the parameterless constructor does not call it.
            SetDelimiters();

            currentModuleID = moduleid;

        } // end ImportWizard_SelectFile

        #endregion



        #region ImportWizard_SelectFile

        /// <summary>
        /// This is the constructor that initializes a ImportWizard_SelectFile object.  
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="mdiparent"></param>
        public ImportWizard_SelectFile(int moduleid, Form mdiparent)
        {
            SetDelimiters();

            currentModuleID = moduleid;
            // mdiParent is refreshed on the finish path of buttonNext_Click, just before the
            // wizard form closes.
            mdiParent = mdiparent;

        } // end ImportWizard_SelectFile

        #endregion



        #region ImportWizard_SelectFile

        /// <summary>
        /// This is the constructor that initializes a ImportWizard_SelectFile object.  
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="mdiparent"></param>
        /// <param name="importwizardform"></param>
        /// <param name="labelfilename"></param>
        /// <param name="textboxfilename"></param>
        /// <param name="buttonbrowse"></param>
        public ImportWizard_SelectFile(int moduleid,
            Form mdiparent, ImportWizardForm importwizardform,
            Label labelfilename, TextBox textboxfilename, Button buttonbrowse)
        {

            SetDelimiters();

            currentModuleID = moduleid;
            mdiParent = mdiparent;
            labelFileName = labelfilename;
            textBoxFileName = textboxfilename;
            buttonBrowse = buttonbrowse;

            // Only this constructor registers the object as the current wizard step and keeps the
            // hosting ImportWizardForm, which the finish path needs in order to set DialogResult
            // and close.
            currentImportWizard = this;
            importWizardForm = importwizardform;

        } // end ImportWizard_SelectFile

        #endregion
        #endregion




        #region METHODS

        #region SetControls

        /// <summary>
        /// This method sets the controls displayed on the form.
        /// </summary>
        public override void SetControls()
        {

            String programname;


            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to select a browser type.";
            }


            // programname starts empty so the intro text is still built without an import manager;
            // it then reads "...import a file into .  Select a file...".
            programname = "";
            if (importManager != null)
            {
                programname = importManager.GetProgramName();
            }



            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "This wizard will allow you to import a file into " + programname + ".  Select a file to import.  Click the Next button below to import the file.  ";
            }


            // BringToFront moves each input to the top of its container's z-order, so overlapping
            // controls do not hide it.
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


            // Back is enabled so the user can return to an earlier step from here.
            if (buttonBack != null)
            {
                buttonBack.Enabled = true;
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


            // Refresh repaints the step at once, without waiting for the message loop.
            this.Refresh();


        } // end SetControls

        #endregion




        #region Form_Load

        /// <summary>
        /// This method renders the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Load(object sender, EventArgs e)
        {

            try
            {


                // InitializeVariables runs first, so currentFormType is SelectFile before the rest
                // of the load.
                this.InitializeVariables();


                if (importManager != null)
                {
                    bool isupdated;

                    // Data tables are prepared for the current browserType before any controls are
                    // shown.
                    isupdated = importManager.SetDataTables(browserType);

                } // end if importManager != null


                // SetControls runs before SetFormFieldValues, so the text box is already visible
                // when it is refilled from fileNamesList and then given focus.
                this.SetControls();
                this.SetFormFieldValues();



                if (textBoxFileName != null)
                {
                    textBoxFileName.Focus();
                }


            } // end try

            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failure partway leaves the step
                // only partly set up.
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);

            }

        } // end Form_Load

        #endregion



        #region Form_Resize

        /// <summary>
        /// This method resizes the form (the whole GUI, screen resolution changes, ect.)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                Int32 bottommargin;
                Int32 rightmargin;


                // With panelDetails 400 high and buttons 23 high, both buttons get Top 400 - 23 -
                // 3*2 = 371, and a 2-high panelLine5 gets Top 371 - 2 - 3 = 366.
                bottommargin = 3;
                rightmargin = 10;


                buttonNext.Top = panelDetails.Height - buttonNext.Height - bottommargin * 2;
                buttonBack.Top = panelDetails.Height - buttonBack.Height - bottommargin * 2;

                panelLine5.Top = buttonNext.Top - panelLine5.Height - bottommargin;

                // With panelDetails 500 wide, a 75-wide Browse button gets Left 500 - 75 - 10 =
                // 415, and a text box at Left 100 gets Width 415 - 10 - 100 = 305, so it stretches
                // up to the button.
                buttonBrowse.Left = panelDetails.Width - buttonBrowse.Width - rightmargin;

                textBoxFileName.Width = buttonBrowse.Left - rightmargin - textBoxFileName.Left;


            } // end try

            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);

            }

        } // end Form_Resize

        #endregion



        #region buttonNext_Click

        /// <summary>
        /// This method processes the 'Next' button being pressed.  If the form validates, the
        /// selected file will be checked and processed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            ImportManager.BrowserType browsertype_selected;
            Boolean isprocessed, isvalid;
            String separator;


            if (buttonNext != null)
            {

                // Once Next has been relabelled with the finish text, a click ends the wizard
                // instead of validating, and the method returns even when importWizardForm is
                // null.
                if (buttonNext.Text == buttonText_Finish)
                {

                    if (importWizardForm != null)
                    {

                        // DialogResult is set before Close, so the code that showed the wizard
                        // sees OK.
                        importWizardForm.DialogResult = DialogResult.OK;

                        if (mdiParent != null)
                        {
                            mdiParent.Refresh();
                        }

                        importWizardForm.Close();


                    } // end if importWizardForm != null

                    return;

                } // end if finish


                browsertype_selected = browserType;


                browserType = browsertype_selected;

                isprocessed = false;
                // ValidateForm shows its own message for an empty box; when it returns false,
                // nothing else happens here.
                isvalid = this.ValidateForm();


                if (isvalid)
                {

                    // Tell the user to wait while the file/files are being validated.
                    if (labelDescription != null)
                    {
                        // The wait text is set and the inputs hidden, then repainted by the
                        // Refresh below, so the message is on screen while the file checks run on
                        // this thread.
                        labelDescription.Text = "Please wait while the file(s) are validated.";
                    }

                    if (labelCurrentProcess != null)
                    {
                        labelCurrentProcess.Text = "Validating file(s) ...";
                    }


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



                    separator = ",";

                    Char[] splitchars = separator.ToCharArray();
                    if (textBoxFileName != null)
                    {

                        // "a.csv,b.txt" splits into two entries; only the first is checked and
                        // processed, but all of them stay in fileNamesList, which
                        // SetFormFieldValues writes back later.
                        fileNamesList = textBoxFileName.Text.Split(splitchars);

                        if (fileNamesList.Length > 0)
                        {
                            if (importManager != null)
                            {
                                Boolean isexistingflag, islegalextensionflag;

                                // Existence is checked before the extension, so a missing file
                                // produces only the "does not exist" message.
                                isexistingflag = importManager.IsExistingFile(fileNamesList[0]);
                                if (isexistingflag)
                                {
                                    islegalextensionflag = importManager.IsLegalFileExtension(fileNamesList[0]);
                                    if (islegalextensionflag)
                                    {

                                        filePath = fileNamesList[0];

                                        String extension;

                                        extension = importManager.GetExtension(fileNamesList[0]);

                                        // Any legal extension other than csv is treated as
                                        // tab-delimited; the lower-casing lets an extension of
                                        // "CSV" match too.
                                        fileType = ImportManager.FileType.TabDelimited;
                                        if (extension.ToLower() == "csv")
                                        {
                                            fileType = ImportManager.FileType.CSV;
                                        }



                                        isprocessed = Process(browsertype_selected);

                                    }
                                    else
                                    {
                                        String validextensions, message;

                                        // The list of valid extensions is built from the enum
                                        // member names, giving "CSV, TXT" in the message.
                                        validextensions = Enum.GetName(typeof(ImportManager.FileExtension), ImportManager.FileExtension.CSV);
                                        validextensions = validextensions + ", " + Enum.GetName(typeof(ImportManager.FileExtension), ImportManager.FileExtension.TXT);

                                        message = "This file is not an acceptable file type for importing.  Please select a file with an extension of " + validextensions + ".";

                                        importManager.DisplayMessage(message, MessageBoxButtons.OK);

                                        // Form_Load is rerun to restore the intro text and the
                                        // hidden inputs, prepare the data tables again and refill
                                        // the text box from fileNamesList.
                                        this.Form_Load(sender, e);

                                    }

                                }
                                else  // end if existing file
                                {
                                    String message, programname;

                                    // On a missing file the controls are restored by hand rather
                                    // than through Form_Load, so SetDataTables is not called again
                                    // on this path.
                                    message = "This file does not exist.  Please select an existing file.";

                                    importManager.DisplayMessage(message, MessageBoxButtons.OK);

                                    programname = importManager.GetProgramName();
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


                                    if (importWizardForm != null)
                                    {
                                        importWizardForm.Refresh();
                                    }


                                    if (textBoxFileName != null)
                                    {
                                        textBoxFileName.Focus();
                                    }


                                    // Rebuilds the box from the split entries; "a.csv, b.txt"
                                    // splits into "a.csv" and " b.txt" and comes back as "a.csv,
                                    // b.txt".
                                    this.SetFormFieldValues();



                                    if (buttonBack != null)
                                    {
                                        // After a missing file, Back is enabled again, as on
                                        // the rejected-extension path.
                                        buttonBack.Enabled = true;
                                    }

                                } // end if else existing file

                            }  // end if importManager != null

                        }  // end if fileNameList.Length > 0

                    } // end if textboxFileName != null

                }  // end if isvalid

            }  // end if buttonNext != null

        } // end buttonNext_Click

        #endregion




        #region InitializeVariables

        /// <summary>
        /// Initialize Variables.
        /// </summary>
        public override void InitializeVariables()
        {
            // Marks this wizard step as the file-selection step.
            currentFormType = ImportWizardFormType.SelectFile;
        } // end InitializeVariables

        #endregion




        #region SetFormFieldValues

        /// <summary>
        /// This method populates the form with the selected file names.
        /// </summary>
        public override void SetFormFieldValues()
        {
            String separator;


            separator = ",";


            if (textBoxFileName != null)
            {
                // The box is cleared first, so it stays empty when fileNamesList is null.
                textBoxFileName.Text = "";

                if (fileNamesList != null)
                {
                    foreach (String filename in fileNamesList)
                    {
                        // For {"a.csv", "b.txt"} this builds "a.csv,b.txt,"; the trim below
                        // removes the final comma, giving "a.csv,b.txt".
                        textBoxFileName.Text = textBoxFileName.Text + filename + separator;
                    }


                    // An empty list leaves "", which does not end with the separator, so the trim
                    // is skipped.
                    if (textBoxFileName.Text.EndsWith(separator))
                    {
                        textBoxFileName.Text = textBoxFileName.Text.Substring(0, textBoxFileName.Text.Length - separator.Length);
                    }

                } // end if fileNamesList != null

            } // end if textBoxFileName != null

        } // end SetFormFieldValues

        #endregion




        #region ValidateForm

        /// <summary>
        /// This method determines whether the form is validated.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateForm()
        {
            Boolean isvalid;
            String message;

            isvalid = true;
            message = "";
            if (textBoxFileName != null)
            {
                // Only an exactly empty string counts as no file; text made of spaces passes here
                // and is left to the existence check in buttonNext_Click.
                if (textBoxFileName.Text == "")
                {
                    message = "You must select a file to import.";

                    textBoxFileName.Focus();

                    isvalid = false;

                } // end if no file

            } // end if textBoxFileName != null


            // Without an import manager no message is shown, but an empty box still returns false.
            if (message != "")
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(message, MessageBoxButtons.OK);
                } // end if importManager != null

            } // end message != ""

            // Returns true when there is no text box, because only the text box is checked.
            return isvalid;

        } // end ValidateForm

        #endregion


        #endregion


    }

}
