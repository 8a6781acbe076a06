/*
 * Runs the export wizard's first page, where the user picks a target file and Next exports the
 * open chart to it. Form_Load sets the page type, shows the instructions and the file name label,
 * text box and Browse button, and fills the box from fileName. On Next the name is checked and the
 * file controls are hidden. The chart's parent and child data tables go to the shared
 * ExportManager, and the export result decides whether OpenCongratulations or OpenProblem takes
 * over the host form. Form_Resize lays the file controls out under the instruction text.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ExportWizard
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ExportController;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

    public class ExportWizard_SelectFile : IExportWizard
    {
        private const string MODULENAME = "ExportWizard_SelectFile.cs";

        public ExportWizard_SelectFile()
        {
            SetDelimiters();
            exportManager = new ExportManager(progressBar, labelCurrentProcess);
        }

        public ExportWizard_SelectFile(int moduleid)
        {
            SetDelimiters();
            currentModuleID = moduleid;
            exportManager = new ExportManager(progressBar, labelCurrentProcess);
        }

        public ExportWizard_SelectFile(OpenChartsManager openchartsmanager, int moduleid)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            // Only the overloads that receive a charts manager pass it on to the export manager.
            exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager);
        }

        public ExportWizard_SelectFile(OpenChartsManager openchartsmanager, int moduleid, Point location)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager);
        }


        public ExportWizard_SelectFile(OpenChartsManager openchartsmanager, int moduleid, Form mdiparent)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager);
        }


        /// <summary>
        /// Receives the host form and the file controls directly, so this page can work without
        /// SetVariables filling them. It also points currentExportWizard at itself, as SetVariables
        /// does for the pages it fills.
        /// </summary>
        public ExportWizard_SelectFile(OpenChartsManager openchartsmanager, int moduleid, Form mdiparent, ExportWizardForm exportwizardform, Label labelfilename, TextBox textboxfilename, Button buttonbrowse)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            exportWizardForm = exportwizardform;
            labelFileName = labelfilename;
            textBoxFileName = textboxfilename;
            buttonBrowse = buttonbrowse;
            currentExportWizard = this;
            exportManager = new ExportManager(progressBar, labelCurrentProcess, openChartsManager);
        }


        /// <summary>
        /// Back is disabled because no page comes before this one. The three file controls are made
        /// visible and raised to the top of the z-order so other controls sharing the panel do not
        /// cover them. Next is left as it was, and Refresh repaints the host form at the end when
        /// one is set.
        /// </summary>
        public override void SetControls()
        {
            string programName;

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to export the chart.";
            }

            // The program name comes from the export manager and is an empty string when there is
            // none.
            programName = GetProgramName();

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "This wizard will allow you to export a chart from " + programName + ".  Select the path and name of the exported file.  Click the Next button below to export the chart.  ";
            }


            if (labelFileName != null)
            {
                labelFileName.Visible = true;
                labelFileName.BringToFront();
                labelFileName.Visible = true;
            }

            if (textBoxFileName != null)
            {
                textBoxFileName.Visible = true;
                textBoxFileName.BringToFront();
                textBoxFileName.Visible = true;
            }

            if (buttonBrowse != null)
            {
                buttonBrowse.Visible = true;
                buttonBrowse.BringToFront();
                buttonBrowse.Visible = true;
            }


            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            Refresh();
        }


        /// <summary>
        /// Hides only the file controls; the instruction labels and buttons are left for the next
        /// page's SetControls to reset.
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
        /// Order matters here: SetControls makes the text box visible before SetFormFieldValues
        /// fills it and before Focus, which a hidden control cannot take. Exceptions are logged,
        /// not rethrown, so a failed load can leave the page partly set up.
        /// </summary>
        public override void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                InitializeVariables();

                SetControls();

                SetFormFieldValues();

                if (textBoxFileName != null)
                {
                    textBoxFileName.Focus();
                }
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }


        /// <summary>
        /// Places each control from the one above it: the instruction label below panelLine1, then
        /// Browse at the right edge below that label, then the file name label and text box on
        /// Browse's row. Example with panelDetails 400 wide, margins of 10, Browse 75 wide and the
        /// file label 60 wide: the instruction label sits 10 from the left and is 380 wide, Browse
        /// sits at 315, and the text box starts at 80 and is 225 wide.
        /// </summary>
        public override void Form_Resize(object sender, System.EventArgs e)
        {
            try
            {
                int widthMaximum;

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;

                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;

                    if (panelDetails != null)
                    {
                        widthMaximum = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        // A height of 0 in MaximumSize caps only the width, so an auto-sized label
                        // wraps at the panel edge instead of running past it.
                        labelCurrentProcess.MaximumSize = new Size(widthMaximum, 0);
                        labelCurrentProcess.Width = widthMaximum;
                    }
                }

                if (buttonBrowse != null)
                {
                    if (panelDetails != null) buttonBrowse.Left = panelDetails.Width - widthMargin - buttonBrowse.Width;
                    // Uses the label's height after its width was set above, so Browse stays below
                    // however many lines the text wraps to.
                    if (labelCurrentProcess != null) buttonBrowse.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }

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
                            // The text box fills the gap between the file label and Browse,
                            // leaving one margin before the button.
                            textBoxFileName.Width = buttonBrowse.Left - widthMargin - textBoxFileName.Left;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Validates the name, then runs the export inside this handler and hands the host form to
        /// the success or failure page. A validation failure, a missing chart view or a missing
        /// info panel restores this page through SetControls. Once the info panel exists, the page
        /// is always replaced by one of the two result pages.
        /// </summary>
        public override void buttonNext_Click(object sender, System.EventArgs e)
        {
            bool result = false;
            bool attempted = false;
            bool validateResult = ValidateForm();
            ExportManager.FileType filetype;
            string message;

            if (validateResult == true)
            {
                if (labelDescription != null)
                {
                    labelDescription.Text = "Please wait while the chart is validated.";
                }

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "Validating chart ...";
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


                // Repaints the host form so the waiting text shows and the file controls disappear
                // before the export call holds up this handler.
                Refresh();


                //Get the export file path and name
                if (textBoxFileName != null)
                {
                    // When there is no text box, fileName keeps the value it already had, such as
                    // one set by Browse or copied in by SetVariables.
                    fileName = textBoxFileName.Text;
                }

                // Continues only with a non-empty name and a full chain of chart view, info panel
                // and manager. Otherwise the page controls are shown again with no page change.
                if (fileName != "")
                {
                    if (openChartsManager != null)
                    {
                        //read the openchartsmanager parent data view to the exportwizardmanager parent data view
                        if (openChartsManager.currentChartView != null)
                        {
                            if (openChartsManager.currentChartView.currentInfoPanelView != null)
                            {
                                // Set before the manager check, so a missing export manager still
                                // leads to the failure page because result stays false.
                                attempted = true;

                                if (exportManager != null)
                                {
                                    exportManager.parentDataTable = openChartsManager.currentChartView.currentInfoPanelView.currentDataTable;

                                    //read the openchartsmanager child data view to the exportwizardmanager child data view
                                    if (openChartsManager.currentChartView.currentDatagridView != null)
                                    {
                                        // The child table is optional; without a grid view the
                                        // manager keeps whatever childDataTable it already held.
                                        exportManager.childDataTable = openChartsManager.currentChartView.currentDatagridView.dataTable;
                                    }

                                    //Export the chart
                                    filetype = ExportManager.FileType.CSV;
                                    // The type used for the export is the one GetFileType derives
                                    // from the file name.
                                    filetype = exportManager.GetFileType(fileName);
                                    result = exportManager.ExportFile(openChartsManager.currentChartView.currentChartType, fileName, filetype);
                                }

                                if (result == true)
                                {
                                    OpenCongratulations();
                                }
                                else
                                {
                                    message = "There was a problem exporting the chart.";
                                    // SelectFile is passed as the page the failure came from. The
                                    // text ends up in the new page's message field.
                                    OpenProblem(message, ExportWizardFormType.SelectFile, ExportWizardFormType.None);
                                }
                            }
                        }
                    }
                }

                if (attempted == false)
                {
                    SetControls();
                }
            }
            else
            {
                SetControls();
            }
        }


        /// <summary>
        /// Sets the page type that SetVariables passes to the host form as formType_From when this
        /// page opens the next one.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ExportWizardFormType.SelectFile;
        }


        /// <summary>
        /// Puts fileName back in the box, so a page that received a name through SetVariables or a
        /// constructor shows it.
        /// </summary>
        public override void SetFormFieldValues()
        {
            if (textBoxFileName != null)
            {
                textBoxFileName.Text = fileName;
            }
        }


        /// <summary>
        /// Only an empty text box fails; when there is no text box at all, the form passes. On
        /// failure the box takes focus and the message is shown through the export manager with an
        /// OK button, or not shown when there is no manager.
        /// </summary>
        public override bool ValidateForm()
        {
            bool result = true;
            string message = "";

            if (textBoxFileName != null)
            {
                if (textBoxFileName.Text == "")
                {
                    message = "You must select a file to export to.";
                    textBoxFileName.Focus();
                    result = false;
                }
            }

            if (message != "")
            {
                if (exportManager != null)
                {
                    exportManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }

            return result;
        }
    }
}
