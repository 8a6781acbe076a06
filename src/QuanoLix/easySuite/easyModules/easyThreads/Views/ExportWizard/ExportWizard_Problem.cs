/*
 * Shows the export wizard's failure page with the text of errorMessage, and closes the host form
 * when Finish is clicked. OpenProblem in the base class builds it, stores the failure text in its
 * message field, copies the shared controls in through SetVariables and calls Form_Load. Form_Load
 * then records the page type and sets up the buttons and labels.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ExportWizard
{
    using System;
    using System.Windows.Forms;
    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ExportController;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

    public class ExportWizard_Problem : IExportWizard
    {
        private const string MODULENAME = "ExportWizard_Problem.cs";

        public ExportWizard_Problem()
        {
            SetDelimiters();
            exportManager = new ExportManager(progressBar, labelCurrentProcess);
        }

        public ExportWizard_Problem(int moduleid)
        {
            SetDelimiters();
            currentModuleID = moduleid;
            exportManager = new ExportManager(progressBar, labelCurrentProcess);
        }

        public ExportWizard_Problem(OpenChartsManager openchartsmanager, int moduleid)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
            exportManager = new ExportManager(progressBar, labelCurrentProcess);
        }

        /// <summary>
        /// Unlike the success page, both buttons stay enabled here, and Next is relabelled Finish.
        /// The label shows the errorMessage field, so its text depends on what that field holds
        /// when Form_Load runs.
        /// </summary>
        public override void SetControls()
        {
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
                labelCurrentProcess.Text = "There was a problem exporting the file.  \n\nError message:  " + errorMessage;
                labelCurrentProcess.Visible = true;
            }

            if (buttonNext != null)
            {
                buttonNext.Text = buttonText_Finish;
            }
        }


        public override void HideControls() { }


        public override void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                InitializeVariables();

                SetControls();

            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }


        /// <summary>
        /// Closes the host form without setting DialogResult, so the form keeps whatever result it
        /// already held rather than the OK the success page returns.
        /// </summary>
        public override void buttonNext_Click(object sender, System.EventArgs e)
        {
            if (exportWizardForm != null)
            {
                exportWizardForm.Close();
            }
        }


        public override void InitializeVariables()
        {
            currentFormType = ExportWizardFormType.Problem;
        }
    }
}
