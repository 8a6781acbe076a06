using System;
using System.Data;
using System.Windows.Forms;



namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController
{
    /// <summary>
    /// Controller for the website add/edit screen; it fills the rating, category and keyword lists
    /// from category items.
    /// </summary>
    public class WebsiteAddEditItemController : IAddEditItemController
    {
        #region Class Members
        /// <summary>
        /// Module name kept for error reporting in this file.
        /// </summary>
        const string MODULENAME = "WebsiteAddEditItemController.cs";
        #endregion

        #region Public Methods
        #region Constructors
        /// <summary>
        /// The currentid argument is not stored; the edited website is identified by the DataRow.
        /// </summary>
        public WebsiteAddEditItemController(DataRow datarow, string mode, int currentid, Form mdiparent)
        {
            currentDataRow = datarow;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public WebsiteAddEditItemController(DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion
        #region Form Load
        /// <summary>
        /// Ratings are category items under the RATINGS category, so the combo box is filled by
        /// that category's ID.
        /// </summary>
        public override void LoadWebsiteRatingComboBox(ComboBox comboBoxWebsiteRating)
        {
            // clear the box
            ClearComboBox(comboBoxWebsiteRating);
            // get the category ID that matches RATINGS
            int categoryID = this.GetCategoryID("RATINGS");
            // load the rating combo box with the rating items
            LoadComboBox(comboBoxWebsiteRating, categoryID);
        }
        public override void LoadWebsiteCategoryItemsListBox(ListBox listBoxWebsiteCategoryItems)
        {
            // clear the box
            ClearListBox(listBoxWebsiteCategoryItems);

            // get the category ID that matches WEBSITES
            int CATEGORYID = this.GetCategoryID("WEBSITES");

            // load the website items from the data access object
            SystemUserDAO.CategoryItems DAO = new SystemUserDAO.CategoryItems();

            // Both columns go through Convert so the comparison works even if the store returns
            // them as text; for example, a category ID of 3 gives "Convert(col, 'System.Int32') =
            // 3 and Convert(del, 'System.Boolean') = false".
            string FILTEREXPRESSION = "Convert(" + DAO.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + CATEGORYID + " and Convert(" + DAO.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            
            // The category items table is loaded only once and reused, so later calls filter the
            // cached table and will not show rows added to the store since the first load.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = DAO.Load();                
            }
            // This local table name is not assigned to TableName, so loading this list does not
            // change which table gets updated.
            string TABLENAME = DAO.TABLE_NAME;

            string SORTBY = DAO.FIELD_CATEGORYITEMNAME;

            // CurrentRows hides rows deleted in memory while the filter hides rows flagged as
            // deleted in the store.
            DataView dataView = new DataView(categoryItemsDataTable, FILTEREXPRESSION, SORTBY, DataViewRowState.CurrentRows);

            // load the website items listbox with the website items
            LoadListBox(listBoxWebsiteCategoryItems, dataView, FILTEREXPRESSION, DAO.FIELD_CATEGORYITEMNAME);                        
        }
        /// <summary>
        /// Keywords are category items under the KEYWORDS category and are loaded through the
        /// shared category item loader.
        /// </summary>
        public override void LoadWebsiteKeywordsListBox(ListBox listBoxWebsiteKeywords)
        {
            // clear the box
            ClearListBox(listBoxWebsiteKeywords);

            // get the category ID that matches KEYWORDS
            int keywordID = this.GetCategoryID("KEYWORDS");

            LoadCategoryItemListBox(listBoxWebsiteKeywords, keywordID);
        }
        #endregion
        #endregion
    }
}
