/*
 * Stores the status bar, MDI parent form, module and toolbar panel passed in by the caller in
 * fields inherited from IPanelController, whose chart methods use currentModule to switch the MDI
 * child.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.PanelController
{
    /// <summary>
    /// Controller for the available-patterns panel.
    /// </summary>
    public class AvailableSewingPatternsPanelController : IPanelController
    {
        const string MODULENAME = "AvailableSewingPatternsPanelController.cs";

        #region Constructors

        /// <summary>
        /// No argument is checked here; a null module only makes the inherited chart methods skip
        /// the MDI child switch.
        /// </summary>
        public AvailableSewingPatternsPanelController(SuiteStatusBar suitestatusbar, Form mdiparent,
                                                    easyModule currentmodule, Panel parenttoolbarpanel)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
        }

        #endregion Constructors
    }
}
