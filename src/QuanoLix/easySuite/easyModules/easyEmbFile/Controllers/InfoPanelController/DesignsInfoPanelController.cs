/*
 * Fills a combo box with category item names and adds or removes links between a category item and
 * an embroidery design, handing the storage work to the CategoryItems, ModuleItemCategoryItems and
 * Designs DAOs. LoadComboBox loads the category items table into parentDataTable on its first call
 * and reuses it on later calls. Add, Edit and Delete all work on the inherited currentDataTable,
 * and the link methods also use the inherited currentModuleID. These fields must be set before
 * those methods are called. Each of the three returns the DAO's success flag unchanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
    public class DesignsInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "DesignsInfoPanelController.cs";

        /// <summary>
        /// Only the status bar is stored here, so every other inherited field keeps whatever value
        /// the base class gives it.
        /// </summary>
        public DesignsInfoPanelController(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar)
        {
            this.suiteStatusBar = suitestatusbar;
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
                // A null combo box returns at once, before anything is cleared or loaded.
                return;
            }

            // Clear Combo Box
            ClearComboBox(combobox);

            // Format Object
            CommonFormatFunctions commonFormatFunctionsController = new CommonFormatFunctions();

            // Instantiate New DAO
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems categoryItemsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();

            // Refresh ParentDataTable
            if (this.parentDataTable == null)
            {
                // The table is loaded only while parentDataTable is null. Later calls reuse the
                // cached rows, so category items stored after the first load are not listed until
                // parentDataTable is reset.
                this.parentDataTable = categoryItemsObject.Load();
            }

            // Build Object to Parse
            string conditionString = "Convert(" +
                                                    categoryItemsObject.FIELD_CATEGORYITEMID +
                                                    ", 'System.Int32') <> 0  and Convert(" +
                                                    categoryItemsObject.FIELD_CATEGORYITEMISDELETED +
                                                    ", 'System.Boolean') = false";

            // Load Combo Box
            if (this.parentDataTable != null)
            {
                // The Convert calls in the filter make the DataTable expression compare the ID
                // column as Int32 and the deleted flag as Boolean. For example, rows (ID 0,
                // false), (ID 5, false) and (ID 7, true) leave only ID 5 in the combo box.
                DataRow[] rows = this.parentDataTable.Select(conditionString);

                foreach (DataRow Row in rows)
                {
                    // Only the formatted display text is added to the box, so the items carry no
                    // ID.
                    combobox.Items.Add(commonFormatFunctionsController.FormatStringForDisplay(Row[categoryItemsObject.FIELD_CATEGORYITEMNAME].ToString()));
                }
            }

            // Sorting reorders the items alphabetically, whatever order the rows came back in.
            combobox.Sorted = true;

            // Set the Selected Index of the Combo Box to the Appropriate Choice
            if (combobox.Items.Count > 0)
            {
                // Because the list is sorted, index 0 is the alphabetically first name rather than
                // the first row. With no items, the selection is left untouched.
                combobox.SelectedIndex = 0;
            }

            // The box is made visible even when the filter matched no rows.
            combobox.Visible = true;

            commonFormatFunctionsController = null;
            categoryItemsObject = null;
        }

        #endregion

        #region System User Methods

        /// <summary>
        /// Add Category Item to Embroidery Design
        /// </summary>
        /// <param name="categoryItemID"></param>
        /// <param name="embroideryDesignID"></param>
        /// <returns></returns>
        public override bool Add(int categoryItemID, int embroideryDesignID)
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems mICIObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();

            // Arguments go to the DAO in the order category item, module, design. The module comes
            // from the inherited currentModuleID, not from a parameter.
            returnFlag = mICIObject.Add(this.currentDataTable, categoryItemID, this.currentModuleID, embroideryDesignID);

            mICIObject = null;

            return returnFlag;
        }

        /// <summary>
        /// Edit Embroidery Design
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="filelocation"></param>
        /// <param name="stitchCount"></param>
        /// <param name="designSize_Width"></param>
        /// <param name="designSize_Height"></param>
        /// <param name="designSize_Measurement"></param>
        /// <param name="designedBy"></param>
        /// <param name="companyName"></param>
        /// <param name="ratingID"></param>
        /// <param name="embeddedImage"></param>
        /// <param name="description"></param>
        /// <param name="needsToBeImported"></param>
        /// <returns></returns>
        public override bool Edit(int id, string name, string filelocation,
                         int stitchCount, int designSize_Width, int designSize_Height, string designSize_Measurement,
                         string designedBy,
                         string companyName,
                         int ratingID,
                         string embeddedImage,
                         string description,
                         bool needsToBeImported)
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();

            // Every field is forwarded as given to Designs.Change against currentDataTable. The id
            // parameter selects which design row is changed.
            returnFlag = designsObject.Change(this.currentDataTable, id, name, filelocation,
                                                  stitchCount, designSize_Width, designSize_Height, designSize_Measurement,
                                                  designedBy,
                                                  companyName,
                                                  ratingID,
                                                  embeddedImage,
                                                  description,
                                                  needsToBeImported);

            designsObject = null;

            return returnFlag;
        }

        /// <summary>
        /// Remove Category Item from Embroidery Design
        /// </summary>
        /// <param name="categoryItemID"></param>
        /// <param name="embroideryDesignID"></param>
        /// <returns></returns>
        public override bool Delete(int categoryItemID, int embroideryDesignID)
        {
            bool returnFlag = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems mICIObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();

            // Removal uses the same argument order as Add, so a link is identified by the category
            // item, the current module and the design together.
            returnFlag = mICIObject.Remove(this.currentDataTable, categoryItemID, this.currentModuleID, embroideryDesignID);

            mICIObject = null;

            return returnFlag;
        }

        #endregion
    }
}
