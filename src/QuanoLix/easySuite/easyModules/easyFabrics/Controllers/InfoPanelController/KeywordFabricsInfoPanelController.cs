/*
 * Manages the keywords attached to fabrics within one module through two inherited tables.
 * parentDataTable holds the module's keywords and feeds the combo box. currentDataTable holds link
 * rows, each tying a keyword, a module and a fabric together. Add and Delete change only the link
 * rows, while Save writes the keyword table first and the link rows second. The module ID set by
 * the constructor scopes the keyword load and every link row added or removed.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{ 
    public class KeywordFabricsInfoPanelController : IInfoPanelController 
    {
        const string MODULENAME = "KeywordFabricsInfoPanelController.cs";

        public KeywordFabricsInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public KeywordFabricsInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, int fabriccharttypeid, int currentid)
        {
            suiteStatusBar    = suitestatusbar;
            currentModule     = currentmodule;
            if (currentmodule != null) currentModuleID = currentmodule.currentModuleID;
            fabricChartTypeID = fabriccharttypeid;
            currentID         = currentid;
        }

        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);

                CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();

                Keywords keywords = new Keywords();
                if (parentDataTable == null)
                {
                    // This module's keywords are loaded only on first use and are reused after that.
                    parentDataTable = keywords.LoadByModule(currentModuleID);
                }

                // Convert makes the flag compare as a boolean whatever type the column stores;
                // rows whose flag is true are left out of the list.
                string filter = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
                DataRow[] datarows = parentDataTable.Select(filter);

                String currentrowname = "";

                foreach (DataRow datarow in datarows)
                {
                    combobox.Items.Add(commonformatfunctions.FormatStringForDisplay(datarow[keywords.FIELD_KEYWORDNAME].ToString()));
                    // The keyword whose ID matches currentID becomes the preselected entry,
                    // matched later by its formatted display text once the box is sorted.
                    if (Convert.ToInt32(datarow[keywords.FIELD_KEYWORDID].ToString()) == currentID)
                    {
                        currentrowname = commonformatfunctions.FormatStringForDisplay(datarow[keywords.FIELD_KEYWORDNAME].ToString());
                    }
                }

                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedItem = currentrowname;
                }

                combobox.Visible = true;

                commonformatfunctions = null;
                keywords = null;
            }
        }

        /// <summary>
        /// Saves the keyword table, then the link rows changed by Add and Delete.
        /// </summary>
        public override bool Save()
        {
            bool ret = false;

            Keywords keywords = new Keywords();
            if (parentDataTable != null)
            {
                ret = keywords.Save(parentDataTable);
            }
            // If parentDataTable is still null, ret stays false, so the link rows are not written
            // even when they hold changes.
            if (ret && currentDataTable != null)
            {
                ret = new ModuleItemKeywords().Save(currentDataTable);
            }
            keywords = null;

            return ret;
        }

        public override bool Add(int keywordID, int fabricID)
        {
            bool ret = false;

            ModuleItemKeywords moduleitemkeywords = new ModuleItemKeywords();
            // Here the arguments go in keyword, module, fabric order, but Remove below takes
            // module, fabric, keyword; swapping them would link or unlink the wrong rows.
            ret = moduleitemkeywords.Add(currentDataTable, keywordID, currentModuleID, fabricID);
            moduleitemkeywords = null;

            return ret;
        }

        public override bool Delete(int keywordID, int fabricID)
        {
            bool ret = false;

            ModuleItemKeywords moduleitemkeywords = new ModuleItemKeywords();
            ret = moduleitemkeywords.Remove(currentDataTable, currentModuleID, fabricID, keywordID);
            moduleitemkeywords = null;

            return ret;
        }
    }
}
