/*
 * Lists, adds, edits and deletes the category items of the category found by the name "PROJECTS",
 * all through the parentDataTable field of the base class. LoadComboBox reads that table from the
 * database only while it is still null. Later loads reuse the in-memory rows, including changes
 * made by Add, Edit and Delete. Add, Edit and Delete hand parentDataTable to CategoryItems as it
 * stands, so it holds rows only after LoadComboBox has run. Save passes the same table to
 * CategoryItems.Save.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
{ 
    /// <summary>
    /// Panel controller for the category items of the "PROJECTS" category; the list is loaded once
    /// into parentDataTable and edited there until Save writes it back.
    /// </summary>
    public class CategoryItemProjectsInfoPanelController : IInfoPanelController 
    {
        const string MODULENAME = "CategoryItemProjectsInfoPanelController.cs";

        /// <summary>
        /// currentID stays 0 here, so LoadComboBox preselects only an item whose id is 0.
        /// </summary>
        public CategoryItemProjectsInfoPanelController(SuiteStatusBar suitestatusbar) 
        {
            suiteStatusBar = suitestatusbar;
        }

        public CategoryItemProjectsInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, int projectcharttypeid, int currentid) 
        {
            suiteStatusBar         = suitestatusbar;
            currentModule          = currentmodule;
            if (currentmodule != null) currentModuleID = currentmodule.currentModuleID;
            projectChartTypeID      = projectcharttypeid;
            currentID              = currentid;
        }

        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);

                CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();

                // GetCategoryID returns 0 when no category has this name. The filter then requires
                // both "<> 0" and "= 0", so no rows are listed.
                int categoryid = GetCategoryID("PROJECTS");
                CategoryItems categoryitems = new CategoryItems();
                // Not reloaded when already set, so rows edited in memory survive a second
                // LoadComboBox.
                if (parentDataTable == null)
                {
                    parentDataTable = categoryitems.LoadByCategory(categoryid);
                }

                // Convert makes the comparisons numeric and boolean whatever the column storage
                // type is. For example, categoryid 7 gives "... <> 0 and ... = 7 and ... = false".
                string filter = "Convert(" + categoryitems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') <> 0 " + " and " + "Convert(" + categoryitems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryid + " and " + "Convert(" + categoryitems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
                DataRow[] datarows = parentDataTable.Select(filter);

                // Stays empty when no row's id equals currentID.
                string currentrowname = "";

                foreach (DataRow datarow in datarows)
                {
                    combobox.Items.Add(commonformatfunctions.FormatStringForDisplay(datarow[categoryitems.FIELD_CATEGORYITEMNAME].ToString()));
                    // Convert.ToInt32 throws if the id text is not a whole number.
                    if (Convert.ToInt32(datarow[categoryitems.FIELD_CATEGORYITEMID].ToString()) == currentID)
                    {
                        currentrowname = commonformatfunctions.FormatStringForDisplay(datarow[categoryitems.FIELD_CATEGORYITEMNAME].ToString());
                    }
                }

                // Selection below is by the displayed name, not by index, so sorting the list
                // first does not change which item is chosen.
                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    // Both sides pass through FormatStringForDisplay, so the name matches the
                    // added item exactly.
                    combobox.SelectedItem = currentrowname;
                }

                combobox.Visible = true;

                commonformatfunctions = null;
                categoryitems = null;
            }
        }

        public override bool Save()
        {
            // Stays false when nothing was ever loaded into parentDataTable.
            bool ret = false;

            CategoryItems categoryitems = new CategoryItems();
            if (parentDataTable != null)
            {
                ret = categoryitems.Save(parentDataTable);
            }
            categoryitems = null;

            return ret;
        }

        public override bool Add(int categoryid, string name, string description, int parentid, string imageFileName, string embeddedImage)
        {
            bool ret = false;

            CategoryItems categoryitems = new CategoryItems();
            // DateTime.Now is passed as the change time for the new row.
            ret = categoryitems.Add(parentDataTable, categoryid, name, description, parentid, DateTime.Now, imageFileName, embeddedImage);
            categoryitems = null;
      
            return ret;
        }

        public override bool Edit(int id, int categoryid, string name, string description, int parentid, string imageFileName, string embeddedImage)
        {
            bool ret = false;

            CategoryItems categoryitems = new CategoryItems();
            // The row is found by id inside the cached table, not in the database.
            ret = categoryitems.Change(parentDataTable, id, categoryid, name, description, parentid, DateTime.Now, imageFileName, embeddedImage);
            categoryitems = null;

            return ret;
        }

        public override bool Delete(int categoryItemID)
        {
            bool ret = false;

            CategoryItems categoryitems = new CategoryItems();
            // Removal works on the cached table, the same one that Save writes back.
            ret = categoryitems.Remove(parentDataTable, categoryItemID);
            categoryitems = null;

            return ret;
        }
    }
}
