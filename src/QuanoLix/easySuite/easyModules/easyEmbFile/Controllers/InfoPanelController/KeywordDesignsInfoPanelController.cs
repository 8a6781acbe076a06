using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
    /// <summary>
    /// Info panel controller for the keywords of an embroidery design: the pick list comes from the
    /// Keywords table and links are written to ModuleItemKeywords.
    /// </summary>
    public class KeywordDesignsInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "KeywordDesignsInfoPanelController.cs";

        public KeywordDesignsInfoPanelController(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar)
        {
            this.suiteStatusBar = suitestatusbar;
        }

        /// <summary>
        /// Embroidery Designs -> parentDataTable = Keywords, currentDataTable = ModuleItemKeywords
        /// </summary>
        /// <param name="suitestatusbar"></param>
        /// <param name="currentmodule"></param>
        /// <param name="embroideryDesigncharttypeid"></param>
        /// <param name="currentid"></param>
        public KeywordDesignsInfoPanelController(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule, int embroideryDesigncharttypeid, int currentid)
        {
            // Used when the panel must preselect a keyword, so currentid is compared against
            // keyword IDs in LoadComboBox.
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.currentModuleID = currentmodule.currentModuleID;
            this.embroideryDesignChartTypeID = embroideryDesigncharttypeid;
            this.currentID = currentid;
        }

        #region General Methods
        /// <summary>
        /// Load Combo Box
        /// </summary>
        /// <param name="combobox"></param>
        public override void LoadComboBox(ComboBox combobox)
        {
            // Make Sure Combo Box was Instantiated
            if (combobox == null)
            {
                return;
            }

            // Clear Combo Box
            ClearComboBox(combobox);

            // Format Object
            CommonFormatFunctions commonFormatFunctionsController = new CommonFormatFunctions();

            // Get DesignsSubCategoryID
            int designsCategoryID = base.GetCategoryID("DESIGNS");

            // Instantiate New DAO
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords keywordsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords();

            // Refresh ParentDataTable
            if (this.parentDataTable == null)
            {
                // The keyword table is loaded only once per controller; later calls reuse the
                // cached table, so rows added elsewhere show up only after parentDataTable is
                // reset to null.
                this.parentDataTable = keywordsObject.LoadByModule(this.currentModuleID);
            }

            // Load Combo Box
            string selectedString = "";
            // Every row is listed, including any flagged as deleted, because no filter is applied
            // here, unlike the category pick list.
            foreach (DataRow Row in this.parentDataTable.Rows)
            {
                combobox.Items.Add(commonFormatFunctionsController.FormatStringForDisplay(Row[keywordsObject.FIELD_KEYWORDNAME].ToString()));

                // If Row is Equal to Current ID, then give Combo Box index to that Row
                if (Convert.ToInt32(Row[keywordsObject.FIELD_KEYWORDID].ToString()) == this.currentID)
                {
                    selectedString = commonFormatFunctionsController.FormatStringForDisplay(Row[keywordsObject.FIELD_KEYWORDNAME].ToString());
                }
            }

            // Sorting is switched on after the items are added, so the list is reordered
            // alphabetically and the keyword is chosen afterwards by its text rather than by its
            // position.
            combobox.Sorted = true;

            // Set the Selected Index of the Combo Box to the Appropriate Choice
            if (combobox.Items.Count > 0)
            {
                // If no row matches currentID, selectedString stays empty, it matches no item, and
                // the box shows no selection.
                combobox.SelectedItem = selectedString;
            }

            combobox.Visible = true;

            commonFormatFunctionsController = null;
            keywordsObject = null;
        }

        // Change DataRow via Form Submission
        public override bool Save()
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords keywordsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords();

            // With no keyword table loaded there is nothing to write, so Save returns false
            // without contacting the database.
            if (this.parentDataTable != null)
            {
                returnFlag = keywordsObject.Save(this.parentDataTable);
            }
            // The links Add and Delete made or took away in currentDataTable are saved after the keywords.
            if (returnFlag && this.currentDataTable != null)
            {
                returnFlag = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords().Save(this.currentDataTable);
            }

            keywordsObject = null;

            return returnFlag;
        }


        #endregion

        #region System User Methods

        /// <summary>
        /// Add Keyword to Embroidery Design
        /// </summary>
        /// <param name="keywordID"></param>
        /// <param name="embroideryDesignID"></param>
        /// <returns></returns>
        public override bool Add(int keywordID, int embroideryDesignID)
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords mIKObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords();

            // The link is written into currentDataTable under currentModuleID, so both must be set
            // before Add is called.
            returnFlag = mIKObject.Add(this.currentDataTable, keywordID, this.currentModuleID, embroideryDesignID);

            mIKObject = null;

            return returnFlag;
        }

        /// <summary>
        /// Remove Keyword from Embroidery Design
        /// </summary>
        /// <param name="keywordID"></param>
        /// <param name="embroideryDesignID"></param>
        /// <returns></returns>
        public override bool Delete(int keywordID, int embroideryDesignID)
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords mIKObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords();

            // The same keyword, module and design triple used by Add identifies the link to
            // remove.
            returnFlag = mIKObject.Remove(this.currentDataTable, this.currentModuleID, embroideryDesignID, keywordID);

            mIKObject = null;

            return returnFlag;
        }

        #endregion
    }
}
