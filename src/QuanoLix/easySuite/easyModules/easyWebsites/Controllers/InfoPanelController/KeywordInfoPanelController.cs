using System;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController
{
    /// <summary>
    /// For use with the keyword information panel
    /// </summary>
    public class KeywordInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "KeywordInfoPanelController.cs";

        /// <summary>
        /// The constuctor for the items info panel - no id, no form parent
        /// </summary>
        public KeywordInfoPanelController(SuiteStatusBar suitestatusbar
            , easyModule currentmodule)
        {
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
        }

  
        /// <summary>
        /// Delete the current object
        /// </summary>
        /// <returns>true if object was deleted, false otherwise</returns>
        public override bool Delete()
        {
            bool successFlag = false;

            // With no selected row the method returns false and the keyword table is left
            // unchanged.
            if (currentDataRow != null)
            {
                Keywords _keywords = new Keywords();

                // The keyword ID comes from the selected row; Convert.ToInt32 throws if the field
                // does not hold a whole number.
                successFlag = _keywords.Remove(this.currentDataTable
                    , Convert.ToInt32(currentDataRow[_keywords.FIELD_KEYWORDID].ToString()));

                _keywords = null;
            }

            return successFlag;

        }

    }

}
