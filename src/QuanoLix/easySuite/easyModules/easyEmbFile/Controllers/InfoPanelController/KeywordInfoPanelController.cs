/*
 * Removes the keyword held in the inherited currentDataRow from currentDataTable through the
 * Keywords DAO. Both fields must be set before Delete is called.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
    public class KeywordInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "KeywordInfoPanelController.cs";

        public KeywordInfoPanelController(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
        }


        #region System User Methods

        /// <summary>
        /// Remove Keyword from database
        /// </summary>
        /// <returns></returns>
        public override bool Delete()
        {
            bool returnFlag = false;

            // With no selected row, false is returned and the DAO is never created.
            if (this.currentDataRow != null)
            {

                QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords kywrdObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords();

                // The keyword ID is read from the row as text and then converted, so a missing
                // value throws instead of returning false.
                returnFlag = kywrdObject.Remove(this.currentDataTable, Convert.ToInt32(this.currentDataRow[kywrdObject.FIELD_KEYWORDID].ToString()));

                kywrdObject = null;
            }

            return returnFlag;
        }

        #endregion
    }
}
