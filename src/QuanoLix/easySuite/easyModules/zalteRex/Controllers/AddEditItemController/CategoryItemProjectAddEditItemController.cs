/*
 * Fills a project list box for two kinds of add, edit or delete controllers, one tied to category
 * items and one to keywords, built on IAddEditItemController. Their constructors store arguments
 * in inherited fields: an optional data row, an id in currentID, the mode through GetMode, an
 * optional parent id and module, and an id looked up from a name when one is passed. Each
 * LoadProjectsListBox clears the box, loads projects, drops deleted ones, sorts by project name
 * and hands the view to the base LoadListBox. The two list methods differ only in their load call,
 * Load_Domestic versus Load.
 */
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController
{
    /// <summary>
    /// This class is used to add, edit or delete a categoryitem project item after user 
    /// initialization.
    /// </summary>
    public class CategoryItemProjectAddEditItemController : IAddEditItemController
    {
        #region private constants
        // module name 
        private const string MODULENAME = "CategoryItemProjectAddEditItemController.cs";

        #endregion private constants

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        /// <param name="currentcategoryid"></param>
        /// <param name="mdiparent"></param>
        public CategoryItemProjectAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent)
        {
            // The category id goes into the inherited currentID field. The row-taking forms are
            // the only constructors in this class that assign currentDataRow.
            this.currentDataRow = datarow;
            this.currentID = currentcategoryid;
            // GetMode converts the mode string after the ids are stored, and the result is kept in
            // the inherited currentMode.
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// This is the paired overload: the same assignments plus currentModule, which the
        /// four-argument form leaves untouched.
        /// </summary>
        public CategoryItemProjectAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        /// <param name="currentcategoryid"></param>
        /// <param name="parentid"></param>
        /// <param name="mdiparent"></param>
        public CategoryItemProjectAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent)
        {
            this.currentDataRow = datarow;
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            // parentID is the only addition over the first pair of constructors.
            this.parentID = parentid;
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// This form takes both the parent id and the module, in addition to the row, category id
        /// and mode.
        /// </summary>
        public CategoryItemProjectAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentcategoryid"></param>
        /// <param name="mdiparent"></param>
        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, Form mdiparent)
        {
            // Without a data row, the controller carries only ids and mode, and this constructor
            // does not set currentDataRow.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// This form matches the one above and also stores the module.
        /// </summary>
        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentcategoryid"></param>
        /// <param name="parentid"></param>
        /// <param name="mdiparent"></param>
        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent)
        {
            // It adds the parent id to the row-less form; the category id still goes into
            // currentID.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
        }

        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentcategoryid"></param>
        /// <param name="name"></param>
        /// <param name="mdiparent"></param>
        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, string name, Form mdiparent)
        {
            // The name is resolved through GetCategoryItemID at construction, so each use of this
            // overload performs that lookup and keeps the id in currentCategoryItemID.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// This is the module-taking partner of the named form. The name lookup runs before
        /// mdiParent and currentModule are stored.
        /// </summary>
        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, string name, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentcategoryid"></param>
        /// <param name="parentid"></param>
        /// <param name="name"></param>
        /// <param name="mdiparent"></param>
        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, int parentid, string name, Form mdiparent)
        {
            // This form combines the parent id with the named lookup: parentID is stored as
            // passed, and the name is turned into an item id.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
        }

        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, int parentid, string name, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentcategoryid"></param>
        /// <param name="parentid"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="mdiparent"></param>
        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent)
        {
            // This is the widest overload. The category id, mode, parent id and named item are
            // assigned in the same order as in the narrower forms.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// This form repeats the widest overload and adds the module as its final assignment.
        /// </summary>
        public CategoryItemProjectAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        #endregion constructors

        #region public methods
        /// <summary>
        /// This method loads up a list box with the projects from the 
        /// projects table for selection. This will be used by project 
        /// category
        /// </summary>
        /// <param name="listBox"></param>
        public override void LoadProjectsListBox(ListBox listBox)
        {
            
            // ClearListBox runs before anything is loaded, so the box is reset before the projects
            // are read.
            this.ClearListBox(listBox);

            // The Projects instance provides both the data load and the column names used for
            // naming, filtering and sorting below.
            Projects _projects = new Projects();
            // get the domestic projects
            DataTable _dt = _projects.Load_Domestic();
            // The loaded table is given the projects table name, and the controller's TableName is
            // set to the same value, so both carry one name when LoadListBox runs.
            _dt.TableName = _projects.TABLE_NAME;
            this.TableName = _projects.TABLE_NAME;
            string _sortorder = _projects.FIELD_PROJECTNAME;
            // Only rows whose deleted flag equals false pass; the flag column is compared
            // directly, with no Convert as in the category filters.
            string _rowfilter = _projects.FIELD_PROJECTISDELETED + " = false";
            // CurrentRows takes unchanged, added and modified rows at their present values and
            // leaves out rows marked deleted; the filter and the name sort then apply to what
            // remains.
            DataView _dv = new DataView(_dt, _rowfilter, _sortorder, DataViewRowState.CurrentRows);

            // The view, the same filter string and the project name column are handed to
            // LoadListBox, which fills the box from them.
            this.LoadListBox(listBox, _dv, _rowfilter, _projects.FIELD_PROJECTNAME);
            
            // Releases the Projects reference; the table and view simply go out of scope when the
            // method returns.
            _projects = null;
        }
        #endregion
    }

    /// <summary>
    /// This class is used to add, edit or delete a keywordproject item after user 
    /// initialization. Corresponds to the Keyword table assigned to all project and module/action items.
    /// </summary>
    public class KeywordProjectAddEditItemController : IAddEditItemController
    {
        #region private constants
        // module name 
        private const string MODULENAME = "KeywordProjectAddEditItemController.cs";

        #endregion private constants

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        /// <param name="currentkeywordid"></param>
        /// <param name="mdiparent"></param>
        public KeywordProjectAddEditItemController(DataRow datarow, string mode, int currentkeywordid, Form mdiparent)
        {
            // Here currentID holds the keyword id passed in, using the same inherited field that
            // the category item controller uses for its category id.
            this.currentDataRow = datarow;
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// This form is the same as above and also stores the module.
        /// </summary>
        public KeywordProjectAddEditItemController(DataRow datarow, string mode, int currentkeywordid, Form mdiparent, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        /// <param name="currentkeywordid"></param>
        /// <param name="parentid"></param>
        /// <param name="mdiparent"></param>
        public KeywordProjectAddEditItemController(DataRow datarow, string mode, int currentkeywordid, int parentid, Form mdiparent)
        {
            // The row-taking form with a parent id stores the row first and then the keyword id,
            // mode and parent.
            this.currentDataRow = datarow;
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
        }

        public KeywordProjectAddEditItemController(DataRow datarow, string mode, int currentkeywordid, int parentid, Form mdiparent, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentkeywordid"></param>
        /// <param name="mdiparent"></param>
        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, Form mdiparent)
        {
            // The row-less keyword forms set only the id, mode and parent form; currentDataRow is
            // not assigned here.
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
        }

        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentkeywordid"></param>
        /// <param name="parentid"></param>
        /// <param name="mdiparent"></param>
        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, int parentid, Form mdiparent)
        {
            // It adds the parent id to the row-less keyword form.
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
        }

        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, int parentid, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentkeywordid"></param>
        /// <param name="name"></param>
        /// <param name="mdiparent"></param>
        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, string name, Form mdiparent)
        {
            // GetKeywordID resolves the name during construction and stores the result in
            // currentKeywordID, in place of the category item lookup the other controller
            // performs.
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.currentKeywordID = this.GetKeywordID(name);
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// This is the module-taking partner of the named keyword form. The keyword lookup runs
        /// before the form and module are stored.
        /// </summary>
        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, string name, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.currentKeywordID = this.GetKeywordID(name);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentkeywordid"></param>
        /// <param name="parentid"></param>
        /// <param name="name"></param>
        /// <param name="mdiparent"></param>
        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, int parentid, string name, Form mdiparent)
        {
            // Here the parent id is stored as passed, and the name is resolved to a keyword id
            // through GetKeywordID.
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentKeywordID = this.GetKeywordID(name);
            this.mdiParent = mdiparent;
        }

        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, int parentid, string name, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentKeywordID = this.GetKeywordID(name);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="currentkeywordid"></param>
        /// <param name="parentid"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="mdiparent"></param>
        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, int parentid, string name, string description, Form mdiparent)
        {
            // This is the widest keyword overload. The keyword id, mode, parent id and named
            // keyword are assigned in the same order as in the narrower forms.
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentKeywordID = this.GetKeywordID(name);
            this.mdiParent = mdiparent;
        }

        public KeywordProjectAddEditItemController(string mode, int currentkeywordid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentkeywordid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentKeywordID = this.GetKeywordID(name);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
        #endregion constructors

        #region public methods
        /// <summary>
        /// This method loads up a list box with the projects from the 
        /// projects table for selection. This will be used by project 
        /// keyword.
        /// </summary>
        /// <param name="listBox"></param>
        public override void LoadProjectsListBox(ListBox listBox)
        {
            // As in the category item controller, the box is cleared before any projects are
            // loaded.
            this.ClearListBox(listBox);

            Projects _projects = new Projects();
            // This method draws from Load rather than Load_Domestic; every later step matches the
            // category item controller's version.
            DataTable _dt = _projects.Load();
            _dt.TableName = _projects.TABLE_NAME;
            this.TableName = _projects.TABLE_NAME;
            string _sortorder = _projects.FIELD_PROJECTNAME;
            // The filter is the deleted field name followed by " = false", so a project flagged
            // true is dropped and one flagged false is kept and placed by name.
            string _rowfilter = _projects.FIELD_PROJECTISDELETED + " = false";
            DataView _dv = new DataView(_dt, _rowfilter, _sortorder, DataViewRowState.CurrentRows);

            // LoadListBox gets the filtered, sorted view together with the filter string and the
            // name column to list.
            this.LoadListBox(listBox, _dv, _rowfilter, _projects.FIELD_PROJECTNAME);
            
            // Releases the Projects reference once the list box has been filled.
            _projects = null;
        }
        #endregion
    }
}
