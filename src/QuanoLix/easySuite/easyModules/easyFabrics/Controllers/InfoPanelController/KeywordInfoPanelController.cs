/*
 * Deletes the keyword held in the inherited currentDataRow from currentDataTable, for the module
 * given at construction.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{ 
    public class KeywordInfoPanelController : IInfoPanelController
    {
        const string MODULENAME = "KeywordInfoPanelController.cs";

        public KeywordInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentModule  = currentmodule;
            if (currentmodule != null) currentModuleID = currentmodule.currentModuleID;
        }

        public override bool Delete()
        {
            bool ret = false;

            // With no row selected, nothing is removed and false is returned; otherwise the
            // keyword ID is read from the selected row and passed to Remove.
            if (currentDataRow != null)
            {
                Keywords keywords = new Keywords();
                ret = keywords.Remove(currentDataTable, Convert.ToInt32(currentDataRow[keywords.FIELD_KEYWORDID].ToString()));
                keywords = null;
            }

            return ret;
        }
    }
}
