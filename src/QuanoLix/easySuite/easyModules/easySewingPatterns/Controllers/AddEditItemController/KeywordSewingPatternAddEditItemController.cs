/*
 * Keeps the state for linking sewing patterns to one keyword and fills a list box of patterns to
 * choose from. Each constructor stores its arguments in fields inherited from
 * IAddEditItemController: the keyword ID in currentID, the mode string after GetMode converts it,
 * and, depending on the overload, a data row, a parent ID, the MDI parent form, a module, or a
 * keyword ID looked up from a name. LoadSewingPatternsListBox clears the box, loads a DataTable
 * through the SewingPatterns DAO, and narrows it with a filtered, name-sorted DataView. It records
 * the table name in TableName, then hands the view to LoadListBox.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    /// <summary>
    /// Controller for linking sewing patterns to a keyword. currentID holds the ID of the keyword.
    /// </summary>
    public class KeywordSewingPatternAddEditItemController : IAddEditItemController
    {
        #region Data Members
        private const string MODULENAME = "KeywordSewingPatternAddEditItemController.cs";
        #endregion
        #region Constructors
        /// <summary>
        /// The overloads differ only in which fields they set. A field that an overload does not
        /// take keeps the value it already has.
        /// </summary>
        public KeywordSewingPatternAddEditItemController(System.Data.DataRow datarow, string mode, int currentkeywordid, System.Windows.Forms.Form mdiparent)
        {
            // Only the four overloads that take a DataRow assign currentDataRow, and they store
            // the reference as passed.
            currentDataRow = datarow;
            currentID = currentkeywordid;
            // The mode arrives as a string and every overload stores it only after GetMode
            // converts it, so all overloads set currentMode the same way.
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public KeywordSewingPatternAddEditItemController(System.Data.DataRow datarow, string mode, int currentkeywordid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public KeywordSewingPatternAddEditItemController(System.Data.DataRow datarow, string mode, int currentkeywordid, int parentid, System.Windows.Forms.Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public KeywordSewingPatternAddEditItemController(System.Data.DataRow datarow, string mode, int currentkeywordid, int parentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, int parentid, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, int parentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Overloads that take a name resolve it to currentKeywordID through GetKeywordID while the
        /// object is being constructed.
        /// </summary>
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, string name, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            // GetKeywordID runs after currentID and currentMode are assigned but before mdiParent
            // and currentModule, so those two fields still hold their earlier values during the
            // lookup.
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
        }
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, string name, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, int parentid, string name, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
        }
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, int parentid, string name, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// The description parameter is accepted but never stored.
        /// </summary>
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, int parentid, string name, string description, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
        }
        public KeywordSewingPatternAddEditItemController(string mode, int currentkeywordid, int parentid, string name, string description, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentkeywordid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentKeywordID = GetKeywordID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Fills the list box with the patterns that are not deleted, sorted by name. Unlike the
        /// category version it loads every pattern with Load instead of Load_Domestic.
        /// </summary>
        public override void LoadSewingPatternsListBox(System.Windows.Forms.ListBox listBox)
        {
            SewingPatterns dao = null;
            DataTable sewingpatterndata = null;
            string tablename;
            string filter;
            string sortexpression = null;
            System.Data.DataView dv;

            // The box is cleared before any data is loaded, so if Load throws, the list box stays
            // empty rather than keeping its old items.
            ClearListBox(listBox);

            dao = new SewingPatterns();

            // The next line sets TableName on the result directly, so a null table from Load would
            // end in a NullReferenceException there.
            sewingpatterndata = dao.Load();

            // The table name is set on the loaded table and copied to TableName before LoadListBox
            // runs, which may rely on it.
            sewingpatterndata.TableName = dao.TABLE_NAME;
            tablename = dao.TABLE_NAME;

            TableName = tablename;
            // The filter compares a boolean column with the literal false, so rows where the
            // deleted flag is null are left out as well.
            filter = dao.FIELD_SEWINGPATTERNISDELETED + " = false";
            // A sort expression that is just a column name sorts ascending, so patterns appear in
            // the view in ascending order of their name.
            sortexpression = dao.FIELD_SEWINGPATTERNNAME;

            // The view works over the loaded table without copying it. CurrentRows takes the
            // current version of added, modified and unchanged rows and leaves out rows marked
            // deleted.
            dv = new System.Data.DataView(
                sewingpatterndata,
                filter,
                sortexpression,
                System.Data.DataViewRowState.CurrentRows);

            // The already filtered view is passed together with the same filter string, and the
            // name column used for sorting is passed again as the last argument.
            LoadListBox(listBox, dv, filter, dao.FIELD_SEWINGPATTERNNAME);

            // Setting the locals to null only drops these references. The view still refers to the
            // table, and nothing here is disposed.
            dao = null;
            sewingpatterndata = null;
        }

        #endregion
    }
}
