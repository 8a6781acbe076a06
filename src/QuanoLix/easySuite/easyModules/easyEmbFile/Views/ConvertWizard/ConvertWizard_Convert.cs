using System;
using System.Windows.Forms;
using System.Drawing;

using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard
{
    /// <summary>
    /// This class represents the Convert Wizard Form - "Convert".
    /// </summary>
    public class ConvertWizard_Convert : IConvertWizard
    {
        // Class constants - messages/notifications
        private const String MODULENAME = "ConvertWizard_Convert.cs";

        /// <summary>
        /// This method is a constructor for the class.
        /// </summary>
        /// <param name="currentmodule"></param>
        public ConvertWizard_Convert(easyModule currentmodule)
        {
            // Set the libraries
            this.currentModule = currentmodule;

            // Unlike the Congratulations page, none of these constructors pass the module-ID to
            // ConvertManager.
            this.convertManager = new ConvertManager(this.progressBar, this.labelCurrentProcess, this.currentModule);

            // Set the delimiters
            this.SetDelimiters();
        }

        /// <summary>
        /// This method is a constructor for the class.
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="currentmodule"></param>
        public ConvertWizard_Convert(Int32 moduleid, easyModule currentmodule)
        {
            // Set the module-ID
            this.currentModuleID = moduleid;

            // Set the libraries
            this.currentModule = currentmodule;

            this.convertManager = new ConvertManager(this.progressBar, this.labelCurrentProcess, this.currentModule);

            // Set the delimiters
            this.SetDelimiters();
        }

        /// <summary>
        /// This method is a constructor for the class.
        /// </summary>
        /// <param name="openchartsmanager"></param>
        /// <param name="moduleid"></param>
        /// <param name="currentmodule"></param>
        public ConvertWizard_Convert(OpenChartsManager openchartsmanager, Int32 moduleid, easyModule currentmodule)
        {
            // Set the OpenChartsManager
            this.openChartsManager = openchartsmanager;

            // Set the module-ID
            this.currentModuleID = moduleid;

            // Set the libraries
            this.currentModule = currentmodule;

            this.convertManager = new ConvertManager(this.progressBar, this.labelCurrentProcess, this.currentModule);

            // Set the delimiters
            this.SetDelimiters();
        }

        #region Methods - Controls, Form Fields
        /// <summary>
        /// This method sets the Form controls.
        /// </summary>
        public override void SetControls()
        {
            // Description label
            if (this.labelDescription != null)
            {
                this.labelDescription.Text = "Please wait while the file(s) are being converted.";
            }

            // Process label
            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Text = "Converting the file(s) ...";
                // This fixed height is what the image layout below uses to find the image's Top.
                this.labelCurrentProcess.Height = 45;
            }

            // Progress bar
            if (progressBar != null)
            {
                if (buttonNext != null)
                {
                    this.progressBar.Top = buttonNext.Top - heightMargin - progressBar.Height;
                }
            }

            // Picturebox - Design Image
            if (pictureBoxDesignImage != null)
            {
                if (labelCurrentProcess != null)
                {
                    this.pictureBoxDesignImage.Top = labelCurrentProcess.Top + labelCurrentProcess.Height + heightMargin;
                }

                if (progressBar != null)
                {
                    // The image fills the space between the label and the progress bar. For
                    // example, a label at Top 40 with Height 45 and heightMargin 10 gives Top 95.
                    // A bar at Top 400 then gives Height 400 - 10 - 95 = 295.
                    this.pictureBoxDesignImage.Height = progressBar.Top - heightMargin - this.pictureBoxDesignImage.Top;
                }

                if (panelDetails != null)
                {
                    this.pictureBoxDesignImage.Width = panelDetails.Width - heightMargin - heightMargin;
                }
                this.pictureBoxDesignImage.Left = heightMargin;

                // The image is clamped to a square on its smaller side. The second test can only
                // be true when the first one did not fire. For example, Height 295 and Width 480
                // give a 295 by 295 box.
                if (this.pictureBoxDesignImage.Height > this.pictureBoxDesignImage.Width)
                {
                    this.pictureBoxDesignImage.Height = this.pictureBoxDesignImage.Width;
                }
                if (this.pictureBoxDesignImage.Width > this.pictureBoxDesignImage.Height)
                {
                    this.pictureBoxDesignImage.Width = this.pictureBoxDesignImage.Height;
                }
                if (panelDetails != null)
                {
                    // The image is centred only after it is squared, so the centring uses its
                    // final width.
                    this.pictureBoxDesignImage.Left = (panelDetails.Width - this.pictureBoxDesignImage.Width) / 2;
                }
            }

            if (this.progressBar != null)
            {
                this.progressBar.Visible = true;
                this.progressBar.Enabled = true;
                // The bar is brought to the front so the other controls in the panel do not cover
                // it.
                this.progressBar.BringToFront();
                this.progressBar.Refresh();
            }

            if (labelDescription != null)
            {
                labelDescription.BringToFront();
                labelDescription.Refresh();
            }

            if (this.buttonNext != null)
            {
                // Back and Next stay disabled while converting, so the user cannot leave the page
                // in the middle of a run.
                this.buttonNext.Enabled = false;
            }

            if (this.buttonBack != null)
            {
                this.buttonBack.Enabled = false;
            }

            if (this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Visible = true;
            }

            this.Refresh();
        }

        /// <summary>
        /// This method hides the Form controls.
        /// </summary>
        public override void HideControls()
        {
            // Progress bar
            if (progressBar != null)
            {
                this.progressBar.Visible = false;
            }

            // Picturebox - Design Image
            if (pictureBoxDesignImage != null)
            {
                this.pictureBoxDesignImage.Visible = false;
            }

            this.Refresh();
        }
        #endregion Methods - Controls, Form Fields

        #region Methods - Form Events
        /// <summary>
        /// This event occurs when the Form is loaded in memory.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Initialize the variables on the Form
                InitializeVariables();

                // Upload/configure the datatables
                Boolean bSuccessful = false;
                if (this.convertManager != null)
                {
                    // The data tables are prepared for the chosen source type before the
                    // conversion runs.
                    bSuccessful = this.convertManager.SetDataTables(this.sourceType);
                }

                // Set the controls on the Form
                this.SetControls();

                SetFormFieldValues();

                // Refresh the containing Form
                if (convertWizardForm != null)
                {
                    // The order matters here. The panel is resized first, then Form_Resize places
                    // the progress bar relative to panelLine5, which replaces the position
                    // SetControls gave it.
                    convertWizardForm.panelDetails_Resize(sender, e);
                }

                // Resize the Form
                this.Form_Resize(sender, e);
                
                // The conversion starts as soon as the page loads, by running the Next handler
                // directly. The user never clicks Next on this page.
                this.buttonNext_Click(sender, e);
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// This event occurs when the Form is resized.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                // Variable declarations
                Int32 labelWidth;

                // Process label
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Left = widthMargin;
                    if (panelLine1 != null) labelCurrentProcess.Top = panelLine1.Top + panelLine1.Height + heightMargin;
                    if (panelDetails != null)
                    {
                        labelWidth = panelDetails.Width - widthMargin - labelCurrentProcess.Left;
                        labelCurrentProcess.MaximumSize = new Size(labelWidth, 0);
                        labelCurrentProcess.Width = labelWidth;
                    }
                }

                // Progress bar 
                if (progressBar != null)
                {
                    progressBar.Left = widthMargin;
                    if (panelLine5 != null)
                    {
                        progressBar.Top = panelLine5.Top - heightMargin - progressBar.Height;
                        progressBar.Width = panelDetails.Width - widthMargin - progressBar.Left;
                    }
                }

                // Picturebox - Design Image
                if (pictureBoxDesignImage != null)
                {
                    if (labelCurrentProcess != null)
                    {
                        // The image starts below twice the label's height, which leaves room for
                        // the label text to wrap.
                        this.pictureBoxDesignImage.Top = labelCurrentProcess.Top + labelCurrentProcess.Height * 2 + heightMargin;

                        if (panelDetails != null) this.pictureBoxDesignImage.Left = (panelDetails.Width - this.pictureBoxDesignImage.Width) / 2;

                        if (progressBar != null) this.pictureBoxDesignImage.Height = progressBar.Top - this.pictureBoxDesignImage.Top - heightMargin;
                    }
                }
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// This event occurs when the user clicks button 'Back'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonBack_Click(object sender, EventArgs e)
        {
            // Open the previous form
            this.OpenPreviousForm();
        }

        /// <summary>
        /// This event occurs when the user clicks button 'Next'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void buttonNext_Click(object sender, EventArgs e)
        {
            // Variable declarations
            Boolean bSuccessful = false;
            String errorMessage = "Unknown error message";

            // Validate the Form
            if (ValidateForm() == true)
            {
                // Disable the Back and Next buttons
                buttonBack.Enabled = false;
                buttonNext.Enabled = false;

                try
                {
                    // Convert the EDTs
                    bSuccessful = ConvertEmbroideryDesigns(sourceType, folderPath, fileNamesList, embroideryDesignFormats_FROM, embroideryDesignFormats_TO);
                }
                catch (Exception ex)
                {
                    this.errorLogger.LogError(MODULENAME, "buttonNext_Click(object sender, System.EventArgs e)", ex.Message, ex.StackTrace, ex);
                    errorMessage = "There was a problem converting the file(s).";
                }
                Refresh();

                if (bSuccessful == true)
                {
                    // On success the Congratulations page is opened, with Convert as the page it
                    // came from and no page to go to.
                    OpenCongrats(ConvertWizardForm.ConvertWizardFormType.Convert, ConvertWizardForm.ConvertWizardFormType.None);
                }
                else
                {
                    // The message for the problem page is chosen in this order: the manager's
                    // errorMessage, then its convertFileResults, then the local message, which is
                    // either the exception text or "Unknown error message".
                    if (this.convertManager != null)
                    {
                        if (this.convertManager.errorMessage != null)
                        {
                            errorMessage = this.convertManager.errorMessage;
                        }
                        else
                        {
                            if (this.convertManager.convertFileResults != null)
                            {
                                errorMessage = this.convertManager.convertFileResults;
                            }
                        }
                    }
                    OpenProblem(errorMessage, this.formType_From, this.formType_To);
                }
            }
            else
            {
                // If validation fails, the controls are set again and the page stays open.
                SetControls();
            }
        }
        #endregion Methods - Form Events

        #region Methods - Form Logic
        /// <summary>
        /// This method initializes the variables on the Form.
        /// </summary>
        public override void InitializeVariables()
        {
            // Set the ConvertWizardForm Type
            this.currentFormType = ConvertWizardForm.ConvertWizardFormType.Convert;
        }
        #endregion Methods - Form Logic

        #region Methods - Form Validation
        /// <summary>
        /// This method validates the form.
        /// </summary>
        public override Boolean ValidateForm()
        {
            // Variable declarations
            Boolean bSuccessful = true;
            String errorMessage = "";

            // Display the error message
            if (!String.IsNullOrEmpty(errorMessage))
            {
                if (this.convertManager != null)
                {
                    convertManager.DisplayMessage(errorMessage, MessageBoxButtons.OK);
                }
            }
            return bSuccessful;
        }
        #endregion Methods - Form Validation
    }
}
