/*
 * Fills a list box with every sewing pattern not marked deleted, for a form whose context is a
 * category, a parent and an item. The constructors mirror those of the category item controller:
 * each records the category ID in currentID and the mode from GetMode. Each may also take a data
 * row, a parent ID, an item name resolved by GetCategoryItemID, and an easyModule.
 * LoadSewingPatternsListBox reads patterns through SewingPatterns.Load_Domestic and records the
 * table name in the shared TableName. It then passes a filtered, name-sorted view to LoadListBox.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    public class CategoryItemSewPatternAddEditItemController : IAddEditItemController
    {
        #region Data Members
        private const string MODULENAME = "CategoryItemSewPatternAddEditItemController.cs";
        #endregion
        #region Constructors
        /// <summary>
        /// Data-row overload that records the row, category ID, mode and parent form; parentID and
        /// currentCategoryItemID are not set here.
        /// </summary>
        public CategoryItemSewPatternAddEditItemController(System.Data.DataRow datarow, string mode, int currentcategoryid, System.Windows.Forms.Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        /// <summary>
        /// Same as the first data-row overload with the module added.
        /// </summary>
        public CategoryItemSewPatternAddEditItemController(System.Data.DataRow datarow, string mode, int currentcategoryid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Also records parentid, and like the others it is paired with a module-taking version.
        /// </summary>
        public CategoryItemSewPatternAddEditItemController(System.Data.DataRow datarow, string mode, int currentcategoryid, int parentid, System.Windows.Forms.Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public CategoryItemSewPatternAddEditItemController(System.Data.DataRow datarow, string mode, int currentcategoryid, int parentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Overloads from here on take no data row, so this class does not assign currentDataRow
        /// for them.
        /// </summary>
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, int parentid, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, int parentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Identifies the item by name; GetCategoryItemID turns it into the ID held in
        /// currentCategoryItemID.
        /// </summary>
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, string name, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
        }
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, string name, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, int parentid, string name, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
        }
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, int parentid, string name, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
        }
        public CategoryItemSewPatternAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Clears the list box, then reloads from Load_Domestic on every call; unlike the category
        /// table in the category controller, no loaded table is cached between calls.
        /// </summary>
        public override void LoadSewingPatternsListBox(System.Windows.Forms.ListBox listBox)
        {
            SewingPatterns dao = null;
            DataTable sewingpatterndata = null;
            string tablename;
            string filter;
            string sortexpression = null;
            System.Data.DataView dv;

            ClearListBox(listBox);

            dao = new SewingPatterns();

            // Load_Domestic must return a table, since the next line sets its TableName without a
            // null check.
            sewingpatterndata = dao.Load_Domestic();
            // The table is named after the DAO's table name so that the table and the controller's
            // TableName below carry the same name.
            sewingpatterndata.TableName = dao.TABLE_NAME;
            tablename = dao.TABLE_NAME;
            
            // TableName keeps this value after the method returns, tying the controller to the
            // sewing pattern table.
            TableName = tablename;
            
            // Drops deleted patterns and orders the rest by name; CurrentRows also leaves out rows
            // deleted in the DataTable but not yet accepted.
            filter = dao.FIELD_SEWINGPATTERNISDELETED + " = false";
            sortexpression = dao.FIELD_SEWINGPATTERNNAME;

            dv = new System.Data.DataView(
                sewingpatterndata,
                filter,
                sortexpression,
                System.Data.DataViewRowState.CurrentRows);

            // LoadListBox receives both the already filtered view and the filter text, plus the
            // pattern name column.
            LoadListBox(listBox, dv, filter, dao.FIELD_SEWINGPATTERNNAME);

            // Only local references are dropped; the TableName value set above stays on the
            // controller.
            dao = null;
            sewingpatterndata = null;
        }
        #endregion
    }
}
