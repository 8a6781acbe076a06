/*
 * Drives the category-item info panel. LoadComboBox fills a combo box with the names of
 * non-deleted categories from the module's category list. Add, Edit and Delete pass item changes
 * to the CategoryItems data object against the shared currentDataTable, which nothing in this
 * class assigns. The changes reach storage only through Save, so they must come before it. Delete
 * acts on currentDataRow, which has to be set first.
 */
using System;
using System.Data;
using System.Windows.Forms;
//suite objects
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController
{
    /// <summary>
    /// Summary description for CategoryItemInfoPanelController.
    /// </summary>
    public class CategoryItemInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "CategoryItemInfoPanelController.cs";


        /// <summary>
        /// Looks up the WEBSITES category id at once, which also loads the shared
        /// categoriesDataTable; currentModuleID stays 0 here, so LoadComboBox passes 0 to
        /// LoadByModule.
        /// </summary>
        public CategoryItemInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
            currentID = GetCategoryID("WEBSITES");
        }

        public CategoryItemInfoPanelController(SuiteStatusBar suitestatusbar, int moduleid)
        {
            suiteStatusBar = suitestatusbar;
            currentModuleID = moduleid;
            currentID = GetCategoryID("WEBSITES");
        }

        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                Categories parentCategoriesDAO = new Categories();

                // The module's categories are cached in parentDataTable on first use and reused
                // afterwards, so categories saved later appear only after it is set back to null.
                if (parentDataTable == null)
                {
                    parentDataTable = parentCategoriesDAO.LoadByModule(currentModuleID);
                }

                int intCategoryID = GetCategoryID("Websites");

                // Keeps rows whose id is non-zero, equals the Websites id and are not flagged
                // deleted; Convert lets the comparison work whatever the column types are. If the
                // lookup returned 0 the filter reads "<> 0 and = 0", no row can match and the box
                // stays empty.
                string strFilter = "Convert(" + parentCategoriesDAO.FIELD_CATEGORYID + ", 'System.Int32') <> 0 " +
                    " and Convert(" + parentCategoriesDAO.FIELD_CATEGORYID + ", 'System.Int32') = " + intCategoryID +
                    " and Convert(" + parentCategoriesDAO.FIELD_CATEGORYISDELETED + ", 'System.Boolean') = false";

                DataRow[] parentDataRowList = parentDataTable.Select(strFilter);

                foreach (DataRow parentDataRow in parentDataRowList)
                {
                    combobox.Items.Add(commonFormatFunctions.FormatStringForDisplay(parentDataRow[parentCategoriesDAO.FIELD_CATEGORYNAME].ToString()));
                }

                // Sorting is switched on after the items are added, so they are shown
                // alphabetically and index 0 selects the first name in that order.
                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedIndex = 0;
                }
                combobox.Visible = true;
                commonFormatFunctions = null;
                parentCategoriesDAO = null;
            }
        }


        public override bool Add(int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
        {
            bool saved = false;

            CategoryItems itemsDAO = new CategoryItems();

            // The current local time is passed as the item's date; the change sits in
            // currentDataTable until Save writes it.
            saved = itemsDAO.Add(currentDataTable, categoryID, name, description, parentID, System.DateTime.Now, imageFileName, embeddedImage);

            itemsDAO = null;

            return saved;
        }

        public override bool Edit(int categoryItemID, int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
        {
            bool saved = false;

            CategoryItems itemsDAO = new CategoryItems();

            saved = itemsDAO.Change(currentDataTable, categoryItemID, categoryID, name, description, parentID, System.DateTime.Now, imageFileName, embeddedImage);

            itemsDAO = null;

            return saved;
        }

        public override bool Delete()
        {
            bool removed = false;

            CategoryItems itemsDAO = new CategoryItems();

            // Without a current row nothing is removed and false is returned; the id is read as
            // text and parsed, so a non-numeric value throws.
            if (currentDataRow != null)
            {
                removed = itemsDAO.Remove(currentDataTable, Convert.ToInt32(currentDataRow[itemsDAO.FIELD_CATEGORYITEMID].ToString()));
            }

            itemsDAO = null;

            return removed;
        }

        /// <summary>
        /// Saves currentDataTable, where items were added or changed.
        /// </summary>
        public override bool Save()
        {
            CategoryItems itemsDAO = new CategoryItems();

            bool saved = itemsDAO.Save(currentDataTable);

            itemsDAO = null;

            return saved;
        }
    }

}
