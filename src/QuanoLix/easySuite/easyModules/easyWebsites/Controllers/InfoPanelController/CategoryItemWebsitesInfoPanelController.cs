/*
 * Runs the panel that links websites to category items of the WEBSITES category. LoadComboBox
 * caches those items in parentDataTable, lists the non-deleted ones sorted, and preselects the
 * item whose id equals currentID. Add and Delete record or drop a link between a category item and
 * a website in currentDataTable under currentModuleID. Save writes parentDataTable first and the
 * link table second, stopping at the first failure.
 */
using System;
using System.Data;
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
    /// Summary description for CategoryItemWebsitesInfoPanelController.
    /// </summary>
    public class CategoryItemWebsitesInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "CategoryItemWebsitesInfoPanelController.cs";

        /// <summary>
        /// Keeps only the status bar; currentModuleID and currentID stay 0, so links added through
        /// this instance carry module 0 and no item is matched for preselection.
        /// </summary>
        public CategoryItemWebsitesInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public CategoryItemWebsitesInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, int websitecharttypeid, int currentid)
        {
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            // Add and Delete file the links under this module.
            if (currentmodule != null) currentModuleID = currentmodule.currentModuleID;
            websiteChartTypeID = websitecharttypeid;
            // currentID decides which item LoadComboBox selects.
            currentID = currentid;
        }

        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                int intParentID = GetCategoryID("WEBSITES");
                CategoryItems parentCategoryItemsDAO = new CategoryItems();


                // Items are loaded once per instance and reused; the same WEBSITES id then filters
                // them, so a 0 id gives "<> 0 and = 0" and an empty list.
                if (parentDataTable == null)
                {
                    parentDataTable = parentCategoryItemsDAO.LoadByCategory(intParentID);
                }

                string strFilter = "Convert(" + parentCategoryItemsDAO.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') <> 0 " +
                    " and Convert(" + parentCategoryItemsDAO.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + intParentID +
                    " and Convert(" + parentCategoryItemsDAO.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

                DataRow[] parentDataRowList = parentDataTable.Select(strFilter);

                string display_text = "";
                // Every kept name is added, and the display text of the row whose parsed id equals
                // currentID is remembered for selection; a non-numeric id throws.
                foreach (DataRow parentDataRow in parentDataRowList)
                {
                    combobox.Items.Add(commonFormatFunctions.FormatStringForDisplay(parentDataRow[parentCategoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString()));
                    if (Convert.ToInt32(parentDataRow[parentCategoryItemsDAO.FIELD_CATEGORYITEMID].ToString()) == currentID)
                    {
                        display_text = commonFormatFunctions.FormatStringForDisplay(parentDataRow[parentCategoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString());
                    }
                }


                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    // Selecting by text picks the matching entry in the sorted list, otherwise the
                    // first sorted entry. For example, with items 'Art' and 'News' and currentID
                    // naming 'News', 'News' is selected; with a currentID that matches no row,
                    // 'Art' is selected.
                    if (!String.IsNullOrEmpty(display_text))
                    {
                        combobox.SelectedItem = display_text;
                    }
                    else
                    {
                        combobox.SelectedIndex = 0;
                    }
                }
                combobox.Visible = true;
                commonFormatFunctions = null;
                parentCategoryItemsDAO = null;
            }
        }

        public override bool Save()
        {
            bool saved = false;

            CategoryItems itemsDAO = new CategoryItems();

            // If parentDataTable was never loaded, saved stays false, and the link table is then
            // not written either.
            if (parentDataTable != null)
            {
                saved = itemsDAO.Save(parentDataTable);
            }

            // The links Add and Delete made or took away in currentDataTable are saved after the category items.
            if (saved && currentDataTable != null)
            {
                saved = new ModuleItemCategoryItems().Save(currentDataTable);
            }

            itemsDAO = null;

            return saved;
        }

        /// <summary>
        /// Links a category item to a website in currentDataTable, using currentModuleID, which
        /// the constructor takes from currentModule.
        /// </summary>
        public override bool Add(int categoryItemID, int websiteID)
        {
            bool saved = false;

            ModuleItemCategoryItems itemsDAO = new ModuleItemCategoryItems();

            saved = itemsDAO.Add(currentDataTable, categoryItemID, currentModuleID, websiteID);

            itemsDAO = null;

            return saved;
        }


        public override bool Delete(int categoryItemID, int websiteID)
        {
            bool removed = false;

            ModuleItemCategoryItems itemsDAO = new ModuleItemCategoryItems();

            // Remove takes module, website and item in that order, unlike Add's item, module,
            // website order; its result is returned unchanged.
            removed = itemsDAO.Remove(currentDataTable, currentModuleID, websiteID, categoryItemID);

            itemsDAO = null;

            return removed;
        }
    }

}
