/*
 * Gives the available-websites info panel a controller that only keeps the status bar, module and
 * parent form it is handed, storing them on the shared base fields. Its combo box loading does
 * nothing: the parameterless overload forwards to the flag overload, whose body is empty.
 */
using System.Windows.Forms;
//suite objects
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Views;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController
{
    /// <summary>
    /// Summary description for AvailableWebsitesInfoPanelController.
    /// </summary>
    public class AvailableWebsitesInfoPanelController : IInfoPanelController
    {

        private const string MODULENAME = "AvailableWebsitesInfoPanelController.cs";

        /// <summary>
        /// Leaves suiteStatusBar, currentModule and mdiParent at their null defaults.
        /// </summary>
        public AvailableWebsitesInfoPanelController()
        {

        }

        public AvailableWebsitesInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public AvailableWebsitesInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
        }

        public AvailableWebsitesInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
        {
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            mdiParent = mdiparent;
        }


        /// <summary>
        /// Forwards with reload set to false, so both overloads leave any combo box exactly as it
        /// was.
        /// </summary>
        public override void LoadComboBox() {
            LoadComboBox(false);
        }
        public override void LoadComboBox(bool reload) {
        }
    }

}
