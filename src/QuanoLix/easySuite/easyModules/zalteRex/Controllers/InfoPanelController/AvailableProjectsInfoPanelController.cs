/*
 * A panel controller that only passes its constructor arguments into the fields of the
 * IInfoPanelController base class. Its parameterless combo-box load forwards to the overload
 * taking a reload flag, whose body is empty.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
{
    public class AvailableProjectsInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "AvailableProjectsInfoPanelController.cs";

        #region CONSTRUCTORS

        public AvailableProjectsInfoPanelController() : base()
        {}

        public AvailableProjectsInfoPanelController(SuiteStatusBar suitestatusbar) : base (suitestatusbar)
        { }

        public AvailableProjectsInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
            : base(suitestatusbar, mdiparent)
        { }

        /// <summary>
        /// currentModuleID keeps the base default of 0 when currentmodule is null; otherwise it
        /// copies that module's id.
        /// </summary>
        public AvailableProjectsInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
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
            // Passes reload = false, so this overload always takes the non-reloading path.
            LoadComboBox(false);
        }

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public override void LoadComboBox(bool reload)
        { }
    }
}
