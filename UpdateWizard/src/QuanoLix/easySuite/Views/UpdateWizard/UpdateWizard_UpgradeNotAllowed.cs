/*
 * Shows the page for users whose upgrade is refused. SetTitles picks a purchase text or a renewal
 * text, depending on whether a service agreement activation key is present. Next hands over to
 * updateManager.purchase and closes the wizard.
 */
using QuanoLix.easySuite;
using System;

namespace QuanoLix.easySuite.Views.UpdateWizard
{
    public class UpdateWizard_UpgradeNotAllowed : IUpdateWizard
    {
        #region "Class Attributes"

        private const string MODULENAME = "UpdateWizard_UpgradeNotAllowed.cs";

        #endregion

        #region "Constructor/Destructors"

        public UpdateWizard_UpgradeNotAllowed() { }

        public UpdateWizard_UpgradeNotAllowed(int moduleid)
        {
            SetDelimiters();

            currentModuleID       = moduleid;
        }

        #endregion

        #region "buttonNext Subroutine"

        public override void buttonNext_Click(object sender, EventArgs e)
        {
            if (updateManager != null)
            {
                // The same purchase call serves both the buy text and the renew text. Without an
                // updateManager the wizard just closes.
                updateManager.purchase();
            }

            Close();
        }

        #endregion

        #region "InitializeVariables Subroutine"

        public override void InitializeVariables()
        {
            currentFormType = UpdateWizardFormType.UpgradeNotAllowed;
        }

        #endregion

        #region "SetTitles Subroutine"

        public override void SetTitles()
        {
            // Only whether the key is null or empty matters. A non-empty key replaces the purchase
            // texts set below with the renewal texts; null or "" keeps the purchase texts.
            string serviceActivationKey = GetServiceAgreementActivationKey();

            if (labelDescription != null)
            {
                labelDescription.Text = "Click Next to purchase a Service Agreement.";
            }

            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "You do not have a Service Agreement Package.  The Upgrade is only available if you have a current Service Agreement.  Please click Next to purchase a Service Agreement.";
            }

            // 2010/02/05 - Added for new upgrade tool
            // This message will accomodate both purchasing a Service Agreement and Renewing is 
            if (!String.IsNullOrEmpty(serviceActivationKey))
            {
                if (labelDescription != null)
                {
                    labelDescription.Text = "Click Next to renew your Service Agreement.";
                }

                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = "Your Service Agreement has expired.  The Upgrade is only available if you have an unexpired Service Agreement.  Please click Next to renew your Service Agreement.";
                }
            }
            Refresh();
        }

        #endregion
    }
}
