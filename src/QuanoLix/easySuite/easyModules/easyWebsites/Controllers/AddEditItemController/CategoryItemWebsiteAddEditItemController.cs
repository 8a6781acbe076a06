using System.Data;
using System.Windows.Forms;



namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController
{
    /// <summary>
    /// Controller for the screen that links websites to a category; it only adds a website list
    /// loader on top of the shared add/edit behaviour it inherits.
    /// </summary>
    public class CategoryItemWebsiteAddEditItemController: IAddEditItemController
    {
        #region Class Members
        /// <summary>
        /// Module name kept for error reporting in this file.
        /// </summary>
        const string MODULENAME = "CategoryItemWebsiteAddEditItemController.cs";
        #endregion

        #region Public Methods
        #region Constructors
        public CategoryItemWebsiteAddEditItemController(DataRow datarow, string mode, int currentcategoryitemid, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentcategoryitemid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion

        #region Form Load
        /// <summary>
        /// Fills the list with websites that are not marked deleted, sorted by name.
        /// </summary>
        public override void LoadWebsitesListBox(ListBox listBox)
        {
            // clear the listbox
            ClearListBox(listBox);

            // load the websites from the data access object
            SystemUserDAO.Websites DAO = new SystemUserDAO.Websites();
            DataTable dataTable = DAO.Load();
            dataTable.TableName = DAO.TABLE_NAME;
            // set the table name which will be used to update the table
            TableName = DAO.TABLE_NAME;

            string sortBy = DAO.FIELD_WEBSITENAME;

            // Deleted websites stay in the table and are only hidden by this filter.
            string filterExpression = DAO.FIELD_WEBSITEISDELETED + " = false";

            DataView dataView = new DataView(dataTable, filterExpression, sortBy, DataViewRowState.CurrentRows);

            // load the list box with the websites
            LoadListBox(listBox, dataView, filterExpression, DAO.FIELD_WEBSITENAME);

            // clean up
            DAO = null;
        }
        #endregion
        #endregion
    }
}
