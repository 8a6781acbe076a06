/*
 * Runs the panel that links websites to the current module's keywords. LoadComboBox caches the
 * module's keywords in parentDataTable, lists the non-deleted names sorted, and selects the one
 * whose id equals currentID. Add and Delete record or drop keyword-website links in
 * currentDataTable under currentModuleID. Save writes the keywords first and the links second,
 * stopping at the first failure.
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
    /// Summary description for KeywordWebsitesInfoPanelController.
    /// </summary>
    public class KeywordWebsitesInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "KeywordWebsitesInfoPanelController.cs";

        /// <summary>
        /// Keeps only the status bar; currentModule stays null and currentModuleID stays 0.
        /// </summary>
        public KeywordWebsitesInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public KeywordWebsitesInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, int websitecharttypeid, int currentid)
        {
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            // Add and Delete file the links under this module.
            if (currentmodule != null) currentModuleID = currentmodule.currentModuleID;
            websiteChartTypeID = websitecharttypeid;
            currentID = currentid;
        }

        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                
                Keywords keywordsDAO = new Keywords();


                // currentModule has to be set, because its id is read to load the keywords on
                // first use; the cached table is reused afterwards.
                if (parentDataTable == null)
                {
                    parentDataTable = keywordsDAO.LoadByModule(currentModule.currentModuleID);
                }

                // Filters only on the deleted flag, because the loaded list is already limited to
                // this module.
                string strFilter = "Convert(" + keywordsDAO.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";

                DataRow[] parentDataRowList = parentDataTable.Select(strFilter);

                string display_text = "";
                foreach (DataRow parentDataRow in parentDataRowList)
                {
                    combobox.Items.Add(commonFormatFunctions.FormatStringForDisplay(parentDataRow[keywordsDAO.FIELD_KEYWORDNAME].ToString()));
                    if (Convert.ToInt32(parentDataRow[keywordsDAO.FIELD_KEYWORDID].ToString()) == currentID)
                    {
                        display_text = commonFormatFunctions.FormatStringForDisplay(parentDataRow[keywordsDAO.FIELD_KEYWORDNAME].ToString());
                    }
                }


                // Selection is by text alone. If no keyword's id equals currentID, display_text
                // stays empty and nothing is selected by it, whereas the category-item panel falls
                // back to the first item.
                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedItem = display_text;
                }
                combobox.Visible = true;
                commonFormatFunctions = null;
                keywordsDAO = null;

            }
        }

        public override bool Save()
        {
            bool saved = false;

            Keywords itemsDAO = new Keywords();

            // If parentDataTable was never loaded, saved stays false and the links are not
            // written.
            if (parentDataTable != null)
            {
                saved = itemsDAO.Save(parentDataTable);
            }

            // The links Add and Delete made or took away in currentDataTable are saved after the keywords.
            if (saved && currentDataTable != null)
            {
                saved = new ModuleItemKeywords().Save(currentDataTable);
            }

            itemsDAO = null;

            return saved;
        }

        public override bool Add(int keywordID, int websiteID)
        {
            bool saved = false;

            ModuleItemKeywords itemsDAO = new ModuleItemKeywords();

            // Add takes keyword, module and website in that order, while Remove below takes
            // module, website and keyword.
            saved = itemsDAO.Add(currentDataTable, keywordID, currentModuleID, websiteID);

            itemsDAO = null;

            return saved;
        }


        public override bool Delete(int keywordID, int websiteID)
        {
            bool removed = false;

            ModuleItemKeywords itemsDAO = new ModuleItemKeywords();

            removed = itemsDAO.Remove(currentDataTable, currentModuleID, websiteID, keywordID);

            itemsDAO = null;

            return removed;
        }
    }

}
