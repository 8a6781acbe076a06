/*
 * Controller for an available-fabrics info panel whose combo box loading does nothing: the
 * parameterless LoadComboBox forwards to LoadComboBox(false), which has an empty body. The
 * constructors hand the status bar and MDI parent form to the base class, and the fullest one also
 * keeps the module.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{
    public class AvailableFabricsInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "AvailableFabricsInfoPanelController.cs";

        #region CONSTRUCTORS

        public AvailableFabricsInfoPanelController() : base()
        {}

        public AvailableFabricsInfoPanelController(SuiteStatusBar suitestatusbar) : base (suitestatusbar)
        { }

        public AvailableFabricsInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
            : base(suitestatusbar, mdiparent)
        { }

        /// <summary>
        /// The module is stored even when it is null. currentModuleID is copied only from a
        /// non-null module; otherwise it keeps the base default of 0.
        /// </summary>
        public AvailableFabricsInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
            : base(suitestatusbar, mdiparent)
        {
            currentModule = currentmodule;
            if (currentmodule != null)
                currentModuleID = currentmodule.currentModuleID;            
        }
        #endregion CONSTRUCTORS

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public override void LoadComboBox()
        {
            LoadComboBox(false);
        }

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public override void LoadComboBox(bool reload)
        { }
    }
}
