/*
 * Controller for the fabrics category-item panel. Both constructors resolve currentID to the id of
 * the category named "FABRICS". LoadComboBox lists the non-deleted categories whose id matches the
 * "Fabrics" category, using parentDataTable, which is loaded once for the module. Add, Edit and
 * Delete pass currentDataTable to CategoryItems, and Delete also uses currentDataRow; this class
 * sets neither of them. Save writes the categories table.
 */
using System;
using System.Collections.Generic;

//easyDataSuite
using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{
    public class CategoryItemInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "CategoryItemInfoPanelController.cs";

        #region CONSTRUCTORS

        /// <summary>
        /// Unlike the base constructors, these do not set mdiParent. GetCategoryID loads
        /// categoriesDataTable on first use and keeps it for later lookups.
        /// </summary>
        public CategoryItemInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
            currentID = GetCategoryID("FABRICS");
        }

        public CategoryItemInfoPanelController(SuiteStatusBar suitestatusbar, int moduleid)
        {
            suiteStatusBar = suitestatusbar;
            currentModuleID = moduleid;
            currentID = GetCategoryID("FABRICS");
        }
        #endregion CONSTRUCTORS

        /// <summary>
        /// Loads a combo box levels with categories.
        /// </summary>
        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                // clear all previously loaded menu items
                ClearComboBox(combobox);

                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                Categories categories = new Categories();
                string filter;

                // parentDataTable is loaded once and reused by later calls. A change of
                // currentModuleID or of the stored categories only shows after parentDataTable is
                // set back to null.
                if (parentDataTable == null)
                {
                    parentDataTable = categories.LoadByModule(currentModuleID);
                }
                // If no category is named Fabrics, categoryID is 0. The filter then asks for an id
                // that is both not 0 and equal to 0, so no row matches and the combo box stays
                // empty.
                int categoryID = GetCategoryID("Fabrics");
                // Convert casts each column inside the DataTable expression. The id is compared as
                // an integer and the deleted flag as a boolean, whatever the stored column types.
                filter = "Convert(" + categories.FIELD_CATEGORYID + ", 'System.Int32') <> 0 " +
                    " and Convert(" + categories.FIELD_CATEGORYID + ", 'System.Int32') = " + categoryID + 
                    " and Convert(" + categories.FIELD_CATEGORYISDELETED + ", 'System.Boolean') = false";

                DataRow[] parents = parentDataTable.Select(filter);
                foreach (DataRow dr in parents)
                {
                    combobox.Items.Add((string)commonFormatFunctions.FormatStringForDisplay(dr[categories.FIELD_CATEGORYNAME].ToString()));
                }
                // Setting Sorted after the items are added sorts them in place, so index 0 below
                // selects the alphabetically first name.
                combobox.Sorted = true;
                // Set the selected index to the first menu item.
                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedIndex = 0;
                }
                // Make the combo box menu visible.
                combobox.Visible = true;
                commonFormatFunctions = null;
                categories = null;
            }
        }

        /// <summary>
        /// Adds a new category item.
        /// </summary>
        /// <returns></returns>
        public override bool Add(int categoryID, string name, string description, 
            int parentID, string imageFileName, string embeddedImage)
        {
            bool success = false;
            CategoryItems categoryItems = new CategoryItems();
            // The current time is passed as the change timestamp.
            success = categoryItems.Add(currentDataTable, categoryID, name, 
                description, parentID, System.DateTime.Now, 
                imageFileName, embeddedImage);
            categoryItems = null;
            return success;
        }

        /// <summary>
        /// Edits an existing category item.
        /// </summary>
        /// <returns></returns>
        public override bool Edit(int categoryItemID, int categoryID, string name, string description, 
            int parentID, string imageFileName, string embeddedImage)
        {
            bool success = false;
            CategoryItems categoryItems = new CategoryItems();
            success = categoryItems.Change(currentDataTable, categoryItemID, categoryID, name,
                description, parentID, System.DateTime.Now, imageFileName, embeddedImage);
            categoryItems = null;
            return success;
        }

        /// <summary>
        /// Deletes the current category item from the list.
        /// </summary>
        /// <returns></returns>
        public override bool Delete()
        {
            bool success = false;
            CategoryItems categoryItems = new CategoryItems();
            // With no current row, nothing is removed and false is returned. The row id is read
            // through its string form.
            if (currentDataRow != null)
            {
                success = categoryItems.Remove(currentDataTable, 
                    Convert.ToInt32(currentDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()));
            }
            categoryItems = null;
            return success;
        }

        /// <summary>
        /// Saves category parent list to the database.
        /// </summary>
        public override bool Save()
        {
            Categories categories = new Categories();
            // Writes parentDataTable, the categories table filled by LoadComboBox, and returns the
            // result of Categories.Save.
            bool success = categories.Save(parentDataTable);
            categories = null;
            return success;
        }
    }
}
