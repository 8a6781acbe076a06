/*
 * Holds the context for adding or editing an item inside one category, and fills a combo box with
 * the items that may be chosen as its parent. Every constructor records the category ID in
 * currentID and the mode resolved by GetMode, and each comes in a pair with and without an
 * easyModule. Optional inputs are an existing data row, a parent ID and an item name, which
 * GetCategoryItemID turns into currentCategoryItemID. LoadCategoryItemParentComboBox relies on
 * currentID to restrict the list to that category.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    public class CategoryItemAddEditItemController : IAddEditItemController
    {
        #region Data Members
        private const string MODULENAME = "CategoryItemAddEditItemController.cs";
        #endregion
        #region Constructors
        /// <summary>
        /// Takes an existing data row; parentID and currentCategoryItemID are not set by this
        /// overload.
        /// </summary>
        public CategoryItemAddEditItemController(System.Data.DataRow datarow, string mode, int currentcategoryid, System.Windows.Forms.Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        /// <summary>
        /// Same as the overload above with the module also recorded; every overload below follows
        /// this pairing.
        /// </summary>
        public CategoryItemAddEditItemController(System.Data.DataRow datarow, string mode, int currentcategoryid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Data-row overload that also records parentid in parentID.
        /// </summary>
        public CategoryItemAddEditItemController(System.Data.DataRow datarow, string mode, int currentcategoryid, int parentid, System.Windows.Forms.Form mdiparent)
        {
            currentDataRow = datarow;
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public CategoryItemAddEditItemController(System.Data.DataRow datarow, string mode, int currentcategoryid, int parentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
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
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
        }
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
        }
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// The item is identified by name rather than by row; GetCategoryItemID resolves the name
        /// to the ID kept in currentCategoryItemID.
        /// </summary>
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, string name, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
        }
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, string name, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
        }
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, System.Windows.Forms.Form mdiparent)
        {
            currentID = currentcategoryid;
            currentMode = GetMode(mode);
            parentID = parentid;
            currentCategoryItemID = GetCategoryItemID(name);
            mdiParent = mdiparent;
        }
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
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
        /// Rebuilds the parent list from scratch: it clears the box, adds a none entry, then lets
        /// LoadComboBox add the category items matched by the filter below. The CategoryItems
        /// object here only supplies field names.
        /// </summary>
        public override void LoadCategoryItemParentComboBox(ComboBox comboBoxParent)
        {
            CategoryItems dao = null;
            string filter;

            ClearComboBox(comboBoxParent);

            dao = new CategoryItems();

            // Selects undeleted items of the current category; with currentID 5 the text becomes
            // Convert(<category ID field>, 'System.Int32') = 5 and <deleted field> = false.
            // currentID is an int, so it is appended as bare digits with no quoting.
            filter = "Convert(" + 
                    dao.FIELD_CATEGORYITEMCATEGORYID +
                    ", 'System.Int32') = " + 
                    currentID +
                    " and " + 
                    dao.FIELD_CATEGORYITEMISDELETED +
                    " = false";

            if (comboBoxParent != null)
            {
                // Added before LoadComboBox runs so the user has an explicit choice of no parent
                // item; it is skipped when the box is null.
                comboBoxParent.Items.Add("-- None --");
            }

            // The filter is passed as text and LoadComboBox does the loading; no table is read in
            // this method.
            LoadComboBox(comboBoxParent, filter);

            dao = null;
        }
        #endregion
    }
}
