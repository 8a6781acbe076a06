/*
 * Builds the controller for an add/edit form of keyword–website items and fills that form's
 * website list. Each constructor overload only stores its arguments in inherited state: an
 * optional data row, the mode string translated by GetMode, the current id, an optional parent id,
 * the MDI parent form and an optional module. Overloads taking a name also look up a keyword id
 * through GetKeywordID. LoadWebsitesListBox clears the given list box, loads the website table,
 * keeps rows not flagged as deleted, sorts them by name, and hands the view to LoadListBox,
 * recording the table name along the way.
 */
using System.Data;
using System.Windows.Forms;



namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditItemController
{
    /// <summary>
    /// Inherits its fields and helpers from IAddEditItemController, which is a class here: the
    /// constructors assign fields declared there, and LoadWebsitesListBox overrides one of its
    /// members.
    /// </summary>
    public class KeywordWebsiteAddEditItemController: IAddEditItemController
    {
        #region Class Members
        const string MODULENAME = "KeywordWebsiteAddEditItemController.cs";
        #endregion

        #region Public Methods
        #region Constructors
        /// <summary>
        /// Overloads that take a DataRow keep the row being edited in currentDataRow, and the
        /// overloads without one leave that field untouched. In every overload, the
        /// currentkeywordid argument goes to currentID, not to currentKeywordID.
        /// </summary>
        public KeywordWebsiteAddEditItemController(DataRow datarow, string mode, int currentkeywordid, Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public KeywordWebsiteAddEditItemController(DataRow datarow, string mode, int currentkeywordid, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public KeywordWebsiteAddEditItemController(DataRow datarow, string mode, int currentkeywordid, int parentid, Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public KeywordWebsiteAddEditItemController(DataRow datarow, string mode, int currentkeywordid, int parentid, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        } 
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, int parentid, Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, int parentid, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        /// <summary>
        /// The name is resolved when the controller is built, so GetKeywordID runs once per new
        /// controller. Its result goes to currentKeywordID, which is separate from currentID;
        /// currentID still takes currentkeywordid.
        /// </summary>
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, string name, Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
        }
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, string name, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, int parentid, string name, Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
        }
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, int parentid, string name, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, int parentid, string name, string description, Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
        }
        public KeywordWebsiteAddEditItemController(string mode, int currentkeywordid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion

        #region Form Load
        /// <summary>
        /// Each call creates a new Websites DAO and loads the table again, so nothing is cached
        /// between calls, unlike a stored category table.
        /// </summary>
        public override void LoadWebsitesListBox(ListBox listBox)
        {
            // clear the listbox
            ClearListBox(listBox);

            // load the websites from the data access object
            SystemUserDAO.Websites DAO = new SystemUserDAO.Websites();
            // Load returns the website rows before any filtering. Deleted websites are hidden only
            // by the DataView built below, not left out by the load itself.
            DataTable dataTable = DAO.Load();
            dataTable.TableName = DAO.TABLE_NAME;
            // set the table name which will be used to update the table
            TableName = DAO.TABLE_NAME;

            // The display field is also the sort key, so the list shows websites in ascending
            // order of name, which is the DataView default when no direction is given.
            string sortBy = DAO.FIELD_WEBSITENAME;

            // Builds a DataView row filter. For example, if FIELD_WEBSITEISDELETED held
            // "IsDeleted", the expression would be "IsDeleted = false". The same string is passed
            // on to LoadListBox as well.
            string filterExpression = DAO.FIELD_WEBSITEISDELETED + " = false";

            // CurrentRows includes added, modified and unchanged rows in their current version.
            // Rows marked deleted in the DataTable stay out of the view, on top of the filter.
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
