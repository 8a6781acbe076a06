/*
 * Shows the wizard's problem page. SetTitles puts the stored message under a fixed heading and
 * turns Next into Finish. buttonNext_Click then either closes the wizard or opens the page held in
 * formType_To.
 */
using QuanoLix.easySuite;
using System;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizard_Problem : IUpdateWizard
    {
        #region "Class Attributes"

        private const string MODULENAME = "UpdateWizard_Problem.cs";

        #endregion

        #region "Constructor/Destructors"

        public UpdateWizard_Problem() { }

        public UpdateWizard_Problem(int moduleid)
        {
            SetDelimiters();

            currentModuleID       = moduleid;
        }

        #endregion

        #region "buttonNext Subroutine"

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            //
            // open next form
            //
            if (formType_To == IUpdateWizard.UpdateWizardFormType.None)
            {
                Close();
            } 
            else
            {
                OpenForm(formType_To);
            }
        }

        #endregion

        #region "InitializeVariables Subroutine"

        public override void InitializeVariables()
        {
            // The other pages reach this page through OpenProblem.
            currentFormType = UpdateWizardFormType.Problem;
        }

        #endregion

        #region "SetTitles Subroutine"

        public override void SetTitles()
        {
            if (buttonNext != null)
            {
                buttonNext.Text = this.buttonText_Finish;
            }

            if (labelDescription != null)
            {
                labelDescription.Text = "Problem encountered.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = message;
            }

            Refresh();
        }

        #endregion
    }
}
