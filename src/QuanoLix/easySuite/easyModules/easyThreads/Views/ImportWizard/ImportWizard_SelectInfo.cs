using System;
using System.Windows.Forms;
using System.Drawing;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard
{
    public class ImportWizard_SelectInfo : IImportWizard
    {
        /// <summary>
        /// Passed as the source name to errorLogger.LogError by the catch blocks in Form_Load and
        /// Form_Resize.
        /// </summary>
        private const string MODULENAME = "ImportWizard_SelectInfo.cs";
        /// <summary>
        /// The field initializers create these controls, but SetControls replaces all twelve with
        /// new instances. Any reference taken before SetControls therefore points at a control that
        /// is never added to panelDetails.
        /// </summary>
        public Label labelChartName = new Label();
        public TextBox textBoxChartName = new TextBox();
        public Label labelChartSetName = new Label();
        public TextBox textBoxChartSetName = new TextBox();
        public Label labelChartDesignedBy = new Label();
        public TextBox textBoxChartDesignedBy = new TextBox();
        public Label labelChartCompany = new Label();
        public TextBox textBoxChartCompany = new TextBox();
        public Label labelChartCopyright = new Label();
        public TextBox textBoxChartCopyright = new TextBox();
        public Label labelChartNotes = new Label();
        public TextBox textBoxChartNotes = new TextBox();

        /// <summary>
        /// Builds the ImportManager from the progressBar and labelCurrentProcess references held at
        /// construction time, then calls SetDelimiters. No module id or OpenChartsManager is given
        /// to the manager here.
        /// </summary>
        public ImportWizard_SelectInfo(easyModule currentmodule)
        {
            currentModule = currentmodule;
            importManager = new ImportManager(progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// Stores moduleid in currentModuleID and passes it to the ImportManager, so the manager
        /// works for that module rather than only for currentmodule.
        /// </summary>
        public ImportWizard_SelectInfo(int moduleid, easyModule currentmodule)
        {
            currentModuleID = moduleid;
            currentModule = currentmodule;
            importManager = new ImportManager(moduleid, progressBar,  labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// Also keeps openchartsmanager in openChartsManager and hands it to the ImportManager
        /// together with the module id.
        /// </summary>
        public ImportWizard_SelectInfo(OpenChartsManager openchartsmanager, int moduleid, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            currentModule = currentmodule;
            importManager = new ImportManager(openchartsmanager, moduleid, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// Sets openChartsManager, currentModuleID, currentModule and the ImportManager in the same
        /// way as the overload above it.
        /// </summary>
        public ImportWizard_SelectInfo(OpenChartsManager openchartsmanager, int moduleid, Point location, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            currentModule = currentmodule;
            importManager = new ImportManager(openchartsmanager, moduleid, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// Also stores mdiparent in mdiParent and passes it to the ImportManager, along with the
        /// OpenChartsManager and the module id.
        /// </summary>
        public ImportWizard_SelectInfo(OpenChartsManager openchartsmanager, int moduleid, Form mdiparent, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            importManager = new ImportManager(openchartsmanager, moduleid, mdiparent, progressBar, labelCurrentProcess, currentModule);
            SetDelimiters();
        }

        /// <summary>
        /// Creates a fresh set of controls on each call and gives them starting positions: labels
        /// at x=8 and boxes at x=120, with rows 26 pixels apart from y=114 down to y=244. Tab
        /// indexes run from 10 to 21, alternating label and box, so Tab moves from box to box in
        /// row order.
        /// </summary>
        public override void SetControls()
        {
            // New instances are made every time, so text typed into earlier instances is not
            // carried over. SetFormFieldValues has to run after this to restore values from
            // infoArray.
            labelChartName = new Label();
            textBoxChartName = new TextBox();
            labelChartSetName = new Label();
            textBoxChartSetName = new TextBox();
            labelChartDesignedBy = new Label();
            textBoxChartDesignedBy = new TextBox();
            labelChartCompany = new Label();
            textBoxChartCompany = new TextBox();
            labelChartCopyright = new Label();
            textBoxChartCopyright = new TextBox();
            labelChartNotes = new Label();
            textBoxChartNotes = new TextBox();
                        
            // Chart Name
            labelChartName.AutoSize = true;
            // These Location and Size values are only starting values. Form_Resize later
            // overwrites Top, Left and the box widths. Because AutoSize is true, the label's size
            // follows its text rather than the 57x13 set here.
            labelChartName.Location = new System.Drawing.Point(8, 114);
            labelChartName.Name = "labelChartName";
            labelChartName.Size = new System.Drawing.Size(57, 13);
            labelChartName.TabIndex = 10;
            labelChartName.Text = "Chart Name:";
            labelChartName.Visible = true;

            // The box sits 2 pixels above its label's y (112 against 114) so the two line up on
            // one row. The width of 259 lasts only until Form_Resize stretches it to the panel.
            textBoxChartName.Location = new System.Drawing.Point(120, 112);
            textBoxChartName.Name = "textBoxChartName";
            textBoxChartName.Size = new System.Drawing.Size(259, 20);
            textBoxChartName.TabIndex = 11;
            textBoxChartName.Visible = true;
            textBoxChartName.BringToFront();
            
            // Chart Set Name
            labelChartSetName.AutoSize = true;
            labelChartSetName.Location = new System.Drawing.Point(8, 140);
            labelChartSetName.Name = "labelChartSetName";
            labelChartSetName.Size = new System.Drawing.Size(57, 13);
            labelChartSetName.TabIndex = 12;
            labelChartSetName.Text = "Chart Set Name:";
            labelChartSetName.Visible = true;
            labelChartSetName.BringToFront();

            textBoxChartSetName.Location = new System.Drawing.Point(120, 138);
            textBoxChartSetName.Name = "textBoxChartSetName";
            textBoxChartSetName.Size = new System.Drawing.Size(259, 20);
            textBoxChartSetName.TabIndex = 13;
            textBoxChartSetName.Visible = true;
            textBoxChartSetName.BringToFront();
                                    
            // Chart Designed By
            labelChartDesignedBy.AutoSize = true;
            labelChartDesignedBy.Location = new System.Drawing.Point(8, 166);
            labelChartDesignedBy.Name = "labelChartDesignedBy";
            labelChartDesignedBy.Size = new System.Drawing.Size(57, 13);
            labelChartDesignedBy.TabIndex = 14;
            labelChartDesignedBy.Text = "Chart Designed By:";
            labelChartDesignedBy.Visible = true;
            labelChartDesignedBy.BringToFront();

            textBoxChartDesignedBy.Location = new System.Drawing.Point(120, 164);
            textBoxChartDesignedBy.Name = "textBoxChartDesignedBy";
            textBoxChartDesignedBy.Size = new System.Drawing.Size(259, 20);
            textBoxChartDesignedBy.TabIndex = 15;
            textBoxChartDesignedBy.Visible = true;
            textBoxChartDesignedBy.BringToFront();
                                                
            // Company
            labelChartCompany.AutoSize = true;
            labelChartCompany.Location = new System.Drawing.Point(8, 192);
            labelChartCompany.Name = "labelChartCompany";
            labelChartCompany.Size = new System.Drawing.Size(57, 13);
            labelChartCompany.TabIndex = 16;
            labelChartCompany.Text = "Company:";
            labelChartCompany.Visible = true;
            labelChartCompany.BringToFront();

            textBoxChartCompany.Location = new System.Drawing.Point(120, 190);
            textBoxChartCompany.Name = "textBoxChartCompany";
            textBoxChartCompany.Size = new System.Drawing.Size(259, 20);
            textBoxChartCompany.TabIndex = 17;
            textBoxChartCompany.Visible = true;
            textBoxChartCompany.BringToFront();
                                                            
            // Copyright
            labelChartCopyright.AutoSize = true;
            labelChartCopyright.Location = new System.Drawing.Point(8, 218);
            labelChartCopyright.Name = "labelChartCopyright";
            labelChartCopyright.Size = new System.Drawing.Size(57, 13);
            labelChartCopyright.TabIndex = 18;
            labelChartCopyright.Text = "Copyright:";
            labelChartCopyright.Visible = true;
            labelChartCopyright.BringToFront();

            textBoxChartCopyright.Location = new System.Drawing.Point(120, 216);
            textBoxChartCopyright.Name = "textBoxChartCopyright";
            textBoxChartCopyright.Size = new System.Drawing.Size(259, 20);
            textBoxChartCopyright.TabIndex = 19;
            textBoxChartCopyright.Visible = true;
            textBoxChartCopyright.BringToFront();
                                    
            // Notes
            labelChartNotes.AutoSize = true;
            labelChartNotes.Location = new System.Drawing.Point(8, 244);
            labelChartNotes.Name = "labelChartNotes";
            labelChartNotes.Size = new System.Drawing.Size(57, 13);
            labelChartNotes.TabIndex = 20;
            labelChartNotes.Text = "Notes:";
            labelChartNotes.Visible = true;
            labelChartNotes.BringToFront();

            textBoxChartNotes.Location = new System.Drawing.Point(120, 242);
            textBoxChartNotes.Name = "textBoxChartNotes";
            textBoxChartNotes.Size = new System.Drawing.Size(259, 20);
            textBoxChartNotes.TabIndex = 21;
            textBoxChartNotes.Visible = true;
            textBoxChartNotes.BringToFront();

            // The controls are parented only when panelDetails exists. Without the panel they are
            // created and configured but never shown, and the BringToFront calls below have no
            // parent to reorder within.
            if (panelDetails != null)
            {
                panelDetails.Controls.Add(labelChartName);
                panelDetails.Controls.Add(textBoxChartName);
                panelDetails.Controls.Add(labelChartSetName);
                panelDetails.Controls.Add(textBoxChartSetName);
                panelDetails.Controls.Add(labelChartDesignedBy);
                panelDetails.Controls.Add(textBoxChartDesignedBy);
                panelDetails.Controls.Add(labelChartCompany);
                panelDetails.Controls.Add(textBoxChartCompany);
                panelDetails.Controls.Add(labelChartCopyright);
                panelDetails.Controls.Add(textBoxChartCopyright);
                panelDetails.Controls.Add(labelChartNotes);
                panelDetails.Controls.Add(textBoxChartNotes);
            }
            // These BringToFront calls run after the controls are added, so each control moves to
            // the front of panelDetails' z-order above any controls already in the panel. The
            // earlier calls ran before the controls had a parent.
            if (labelChartName != null)
            {
                labelChartName.BringToFront();
            }
            if (textBoxChartName != null)
            {
                textBoxChartName.BringToFront();
            }
            if (labelChartSetName != null)
            {
                labelChartSetName.BringToFront();
            }
            if (textBoxChartSetName != null)
            {
                textBoxChartSetName.BringToFront();
            }
            if (labelChartDesignedBy != null)
            {
                labelChartDesignedBy.BringToFront();
            }
            if (textBoxChartDesignedBy != null)
            {
                textBoxChartDesignedBy.BringToFront();
            }
            if (labelChartCompany != null)
            {
                labelChartCompany.BringToFront();
            }
            if (textBoxChartCompany != null)
            {
                textBoxChartCompany.BringToFront();
            }
            if (labelChartCopyright != null)
            {
                labelChartCopyright.BringToFront();
            }
            if (textBoxChartCopyright != null)
            {
                textBoxChartCopyright.BringToFront();
            }
            if (labelChartNotes != null)
            {
                labelChartNotes.BringToFront();
            }
            if (textBoxChartNotes != null)
            {
                textBoxChartNotes.BringToFront();
            }

            // Back is enabled on this step, so the user can return to the previous wizard step.
            if (buttonBack != null)
            {
                buttonBack.Enabled = true;
            }
            // labelDescription describes what Next leads to, while labelCurrentProcess holds the
            // instructions for this step.
            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to select a brand.";
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Visible = true;
                labelCurrentProcess.Text = "Enter the information that each chart will have.  Enter # for consecutive numbers.";
            }

            // Repaints the form before focus is moved, so the new controls are drawn first.
            Refresh();

            // Puts the caret in the first field. In WinForms, Focus only succeeds if the box is
            // visible and placed in a form that can take focus.
            if (textBoxChartName != null)
            {
                textBoxChartName.Focus();
            }
        }

        /// <summary>
        /// Hides the twelve controls without removing or disposing them, so their Text values stay
        /// in place. Each control is null-checked separately.
        /// </summary>
        public override void HideControls()
        {
            if (labelChartName != null)
            {
                labelChartName.Visible = false;
            }
            if (textBoxChartName != null)
            {
                textBoxChartName.Visible = false;
            }
            if (labelChartSetName != null)
            {
                labelChartSetName.Visible = false;
            }
            if (textBoxChartSetName != null)
            {
                textBoxChartSetName.Visible = false;
            }
            if (labelChartDesignedBy != null)
            {
                labelChartDesignedBy.Visible = false;
            }
            if (textBoxChartDesignedBy != null)
            {
                textBoxChartDesignedBy.Visible = false;
            }
            if (labelChartCompany != null)
            {
                labelChartCompany.Visible = false;
            }
            if (textBoxChartCompany != null)
            {
                textBoxChartCompany.Visible = false;
            }
            if (labelChartCopyright != null)
            {
                labelChartCopyright.Visible = false;
            }
            if (textBoxChartCopyright != null)
            {
                textBoxChartCopyright.Visible = false;
            }
            if (labelChartNotes != null)
            {
                labelChartNotes.Visible = false;
            }
            if (textBoxChartNotes != null)
            {
                textBoxChartNotes.Visible = false;
            }

            Refresh();
        }

        /// <summary>
        /// The order of steps matters. InitializeVariables sets currentFormType first. SetControls
        /// must run before SetFormFieldValues, which writes into the boxes SetControls creates.
        /// Form_Resize runs last so it positions controls that already hold their text. Exceptions
        /// are logged and not rethrown, so a failure part way through leaves the step partly built.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeVariables();

                bool tablesSet = false;

                if (importManager != null)
                {
                    // Data tables are set for the current chartType before any controls are built.
                    tablesSet = importManager.SetDataTables(chartType);
                }

                SetControls();

                SetFormFieldValues();

                Form_Resize(sender, e);
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Stacks the rows downward from labelCurrentProcess. Each label's Top is the Top plus
        /// Height of the box above it plus heightMargin. Each box starts widthMargin to the right
        /// of its own label and stretches to widthMargin short of the panel's right edge. Example:
        /// with widthMargin 8, a label 62 wide and a panel 400 wide, the box Left is 8+62+8=78 and
        /// its Width is 400-8-78=314. Each box's Left depends on its own label's text width, so the
        /// boxes in different rows do not share a left edge.
        /// </summary>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                int tempWidth;

                if (labelCurrentProcess != null)
                {
                    // labelCurrentProcess is placed at the left margin, just below panelLine1 when
                    // that panel exists.
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null)
                        labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        // Left is widthMargin, so this width leaves a widthMargin gap on each
                        // side. A height of 0 in MaximumSize puts no limit on height, so a label
                        // that wraps can grow downward, and its resulting Height is used to place
                        // the first row.
                        tempWidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new System.Drawing.Size(tempWidth, 0);
                        labelCurrentProcess.Width = tempWidth;
                    }
                }

                // Each block reads the position of the block before it. Running these blocks in
                // another order would place rows using positions from before the resize. When a
                // control above is null, the rows below it keep their earlier Top.
                if (labelChartName != null)
                {
                    if (labelCurrentProcess != null)
                    {
                        labelChartName.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                        labelChartName.Left = widthMargin;
                    }
                }

                if (textBoxChartName != null)
                {
                    if (labelChartName != null)
                    {
                        textBoxChartName.Top = labelChartName.Top;
                        textBoxChartName.Left = labelChartName.Left + labelChartName.Width + widthMargin;
                    }
                    if (panelDetails != null)
                        textBoxChartName.Width = panelDetails.Width - widthMargin - textBoxChartName.Left;
                }

                if (labelChartSetName != null)
                {
                    if (textBoxChartName != null)
                    {
                        labelChartSetName.Top = textBoxChartName.Top + textBoxChartName.Height + heightMargin;
                        labelChartSetName.Left = widthMargin;
                    }
                }

                if (textBoxChartSetName != null)
                {
                    if (labelChartSetName != null)
                    {
                        textBoxChartSetName.Top = labelChartSetName.Top;
                        textBoxChartSetName.Left = labelChartSetName.Left + labelChartSetName.Width + widthMargin;
                    }
                    if (panelDetails != null)
                        textBoxChartSetName.Width = panelDetails.Width - widthMargin - textBoxChartSetName.Left;
                }

                if (labelChartDesignedBy != null)
                {
                    if (textBoxChartSetName != null)
                    {
                        labelChartDesignedBy.Top = textBoxChartSetName.Top + textBoxChartSetName.Height + heightMargin;
                        labelChartDesignedBy.Left = widthMargin;
                    }
                }

                if (textBoxChartDesignedBy != null)
                {
                    if (labelChartDesignedBy != null)
                    {
                        textBoxChartDesignedBy.Top = labelChartDesignedBy.Top;
                        textBoxChartDesignedBy.Left = labelChartDesignedBy.Left + labelChartDesignedBy.Width + widthMargin;
                    }
                    if (panelDetails != null)
                        textBoxChartDesignedBy.Width = panelDetails.Width - widthMargin - textBoxChartDesignedBy.Left;
                }

                if (labelChartCompany != null)
                {
                    if (textBoxChartDesignedBy != null)
                    {
                        labelChartCompany.Top = textBoxChartDesignedBy.Top + textBoxChartDesignedBy.Height + heightMargin;
                        labelChartCompany.Left = widthMargin;
                    }
                }

                if (textBoxChartCompany != null)
                {
                    if (labelChartCompany != null)
                    {
                        textBoxChartCompany.Top = labelChartCompany.Top;
                        textBoxChartCompany.Left = labelChartCompany.Left + labelChartCompany.Width + widthMargin;
                    }
                    if (panelDetails != null)
                        textBoxChartCompany.Width = panelDetails.Width - widthMargin - textBoxChartCompany.Left;
                }

                if (labelChartCopyright != null)
                {
                    if (textBoxChartCompany != null)
                    {
                        labelChartCopyright.Top = textBoxChartCompany.Top + textBoxChartCompany.Height + heightMargin;
                        labelChartCopyright.Left = widthMargin;
                    }
                }

                if (textBoxChartCopyright != null)
                {
                    if (labelChartCopyright != null)
                    {
                        textBoxChartCopyright.Top = labelChartCopyright.Top;
                        textBoxChartCopyright.Left = labelChartCopyright.Left + labelChartCopyright.Width + widthMargin;
                    }
                    if (panelDetails != null)
                        textBoxChartCopyright.Width = panelDetails.Width - widthMargin - textBoxChartCopyright.Left;
                }

                if (labelChartNotes != null)
                {
                    if (textBoxChartCopyright != null)
                    {
                        labelChartNotes.Top = textBoxChartCopyright.Top + textBoxChartCopyright.Height + heightMargin;
                        labelChartNotes.Left = widthMargin;
                    }
                }

                if (textBoxChartNotes != null)
                {
                    if (labelChartNotes != null)
                    {
                        textBoxChartNotes.Top = labelChartNotes.Top;
                        textBoxChartNotes.Left = labelChartNotes.Left + labelChartNotes.Width + widthMargin;
                    }
                    if (panelDetails != null)
                        textBoxChartNotes.Width = panelDetails.Width - widthMargin - textBoxChartNotes.Left;
                }

                // Keeps the wizard form above other windows after it has been laid out.
                if (importWizardForm != null)
                {
                    importWizardForm.BringToFront();
                }

                Refresh();
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Proceeds only when ValidateForm returns true. Otherwise SetControls rebuilds the step.
        /// On success, the labels are updated and Refresh is called so the wait message is painted
        /// before the next step starts its work.
        /// </summary>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            bool formValidated = ValidateForm();

            if (formValidated)
            {
                if (labelDescription != null)
                {
                    labelDescription.Text = "Please wait while the values are set.";
                }
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "Setting values ...";
                }
                Refresh();

                infoArray = new string[6];

                if (textBoxChartName != null)
                {
                    infoArray[0] = textBoxChartName.Text;
                }

                if (textBoxChartSetName != null)
                {
                    infoArray[1] = textBoxChartSetName.Text;
                }

                if (textBoxChartDesignedBy != null)
                {
                    infoArray[2] = textBoxChartDesignedBy.Text;
                }

                if (textBoxChartCompany != null)
                {
                    infoArray[3] = textBoxChartCompany.Text;
                }

                if (textBoxChartCopyright != null)
                {
                    infoArray[4] = textBoxChartCopyright.Text;
                }

                if (textBoxChartNotes != null)
                {
                    infoArray[5] = textBoxChartNotes.Text;
                }

                // Moves to the brand selection step with infoArray already filled in.
                OpenSelectBrand();
            }
            else
            {
                SetControls();
            }
        }

        /// <summary>
        /// Marks the wizard as being on the SelectInfo step. Form_Load calls this before anything
        /// else.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ImportWizardFormType.SelectInfo;
        }

        /// <summary>
        /// Refills the boxes only when infoArray is non-null and non-empty. It reads indexes 0 to
        /// 5, so it expects the six slots that buttonNext_Click creates. The boxes are not
        /// null-checked, which means this must run after SetControls has created them.
        /// </summary>
        public override void SetFormFieldValues()
        {
            if (infoArray != null)
            {
                if (infoArray.Length > 0)
                {
                    textBoxChartName.Text = infoArray[0];
                    textBoxChartSetName.Text = infoArray[1];
                    textBoxChartDesignedBy.Text = infoArray[2];
                    textBoxChartCompany.Text = infoArray[3];
                    textBoxChartCopyright.Text = infoArray[4];
                    textBoxChartNotes.Text = infoArray[5];
                }
            }
        }

        /// <summary>
        /// returnValue starts true and message starts empty, and the method returns returnValue
        /// unchanged. A message is passed to importManager.DisplayMessage with an OK button only
        /// when it is non-empty and importManager exists.
        /// </summary>
        public override bool ValidateForm()
        {
            bool returnValue = true;
            string message = "";

            if (!String.IsNullOrEmpty(message))
            {
                if (importManager != null)
                {
                    importManager.DisplayMessage(message, MessageBoxButtons.OK);
                }
            }
            
            return returnValue;
        }
    }
}
