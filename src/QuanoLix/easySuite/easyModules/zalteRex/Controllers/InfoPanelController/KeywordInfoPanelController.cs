/*
 * Deletes the keyword whose id sits in the keyword-id column of the inherited current row,
 * removing it from the inherited current table. The constructor only stores the status bar and
 * module.
 */
using System;
using System.Collections.Generic;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
{
    public class KeywordInfoPanelController : IInfoPanelController
    {
        // Variable
        private const string MODULENAME = "KeywordInfoPanelController.cs";

        #region Constructors

        /// <summary>
        /// KeywordInfoPanelController Constructor.
        /// </summary>
        public KeywordInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
            : base()
        {
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
        }

        #endregion

        #region Methods

        #region Delete

        /// <summary>
        /// Delete Keyword.
        /// </summary>
        /// <returns></returns>
        public override bool Delete()
        {
            bool returnObj = false;

            // With no row selected, Delete returns false and touches nothing.
            if (currentDataRow != null)
            {
                // Initialize objecs
                Keywords keywords = new Keywords();

                // The id cell is turned into text and then parsed, so a DBNull cell (empty text)
                // or a non-numeric value throws FormatException instead of returning false.
                returnObj = keywords.Remove(currentDataTable, Convert.ToInt32(currentDataRow[keywords.FIELD_KEYWORDID].ToString()));

                keywords = null;
            }

            return returnObj;
        }

        #endregion

        #endregion
    }
}
