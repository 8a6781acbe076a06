/*
 * Shows the wizard's last page after a successful export and closes the host form when the user
 * clicks Finish. OpenCongratulations in the base class builds this page, copies the shared form,
 * buttons and labels into it through SetVariables, then calls Form_Load. Form_Load records the
 * page type and relabels the buttons and the text for the finished export.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ExportWizard
{
    using System;
    using System.Windows.Forms;
    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ExportController;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

    public class ExportWizard_Congratulations : IExportWizard
    {
        private const string MODULENAME = "ExportWizard_Congratulations.cs";

        public ExportWizard_Congratulations()
        {
            SetDelimiters();
        }

        public ExportWizard_Congratulations(int moduleid)
        {
            SetDelimiters();
            currentModuleID = moduleid;
        }

        public ExportWizard_Congratulations(OpenChartsManager openchartsmanager, int moduleid)
        {
            SetDelimiters();
            openChartsManager = openchartsmanager;
            currentModuleID = moduleid;
        }

        /// <summary>
        /// Back is disabled so the user cannot return to the file page once the export has run.
        /// Next stays enabled as the Finish button, which is the only way forward.
        /// </summary>
        public override void SetControls()
        {
            if (buttonBack != null)
            {
                buttonBack.Enabled = false;
            }

            if (buttonNext != null)
            {
                buttonNext.Enabled = true;
                buttonNext.Text = buttonText_Finish;
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Finish to close the Export Wizard.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "Congratulations, your chart has been successfully exported.";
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
        /// Sets DialogResult to OK before closing, so whoever shows the wizard form can read OK as
        /// its result. The MDI parent is refreshed first so it repaints behind the closing dialog.
        /// Nothing happens if no host form was handed in.
        /// </summary>
        public override void buttonNext_Click(object sender, System.EventArgs e)
        {
            if (exportWizardForm != null)
            {
                exportWizardForm.DialogResult = DialogResult.OK;

                if (mdiParent != null)
                {
                    mdiParent.Refresh();
                }

                exportWizardForm.Close();
            }
        }


        /// <summary>
        /// Records this page's type. SetVariables passes it to the host form as formType_From if
        /// this page opens another one.
        /// </summary>
        public override void InitializeVariables()
        {
            currentFormType = ExportWizardFormType.Congratulations;
        }
    }
}
