/*
 * Builds controllers that add, edit or delete items within one category, and fills a parent-item
 * combo box for them. The constructors store the category id, an optional data row, parent id and
 * module in inherited fields, turn the mode string into a mode value with GetMode and, where a
 * name is passed, resolve it to an item id with GetCategoryItemID. LoadCategoryItemParentComboBox
 * then filters on the stored category id, so the controller has to be built with the right
 * category before the combo box is filled. The combo box gets a leading none entry and then the
 * category's undeleted items.
 */
using System;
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
    /// This class is used to add, edit or delete a category item after user 
    /// initialization.
    /// </summary>
    public class CategoryItemAddEditItemController : IAddEditItemController
    {
        #region private constants
        // module name 
        private const string MODULENAME = "CategoryItemAddEditItemController.cs";

        #endregion private constants

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        /// <param name="currentcategoryid"></param>
        /// <param name="mdiparent"></param>
        public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent)
        {
            // The data row is kept as given, and the category id goes into currentID, which the
            // combo box filter later compares against.
            this.currentDataRow = datarow;
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// Same as the overload above, but it also stores the module, which the four-argument form
        /// leaves unassigned.
        /// </summary>
        public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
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
        public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent)
        {
            // This pair also records the parent item id, which the first pair does not set.
            this.currentDataRow = datarow;
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// The module-taking overloads repeat their partners' assignments and add the currentModule
        /// assignment as their last step.
        /// </summary>
        public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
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
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, Form mdiparent)
        {
            // Overloads without a data row do not assign currentDataRow; only the row-taking forms
            // set it.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.mdiParent = mdiparent;
        }

        public CategoryItemAddEditItemController(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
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
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent)
        {
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.mdiParent = mdiparent;
        }

        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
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
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, string name, Form mdiparent)
        {
            // The item is given by name, not number. GetCategoryItemID turns the name into
            // currentCategoryItemID during construction, so each use of this overload performs
            // that lookup once.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
        }

        public CategoryItemAddEditItemController(string mode, int currentcategoryid, string name, Form mdiparent, easyModule currentmodule)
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
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, Form mdiparent)
        {
            // A parent id and a named item are both taken here. The parent id is stored as given,
            // while the name goes through GetCategoryItemID.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
        }

        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, Form mdiparent, easyModule currentmodule)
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
        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent)
        {
            // This is the widest overload: the category, parent and named item are all resolved at
            // construction, in the same order as the narrower forms.
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
        }

        public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
        {
            this.currentID = currentcategoryid;
            this.currentMode = this.GetMode(mode);
            this.parentID = parentid;
            this.currentCategoryItemID = this.GetCategoryItemID(name);
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }

        #endregion constructors

        /// <summary>
        /// This method loads up a select category item combobox 
        /// </summary>
        /// <param name="comboBoxParent"></param>
        public override void LoadCategoryItemParentComboBox(ComboBox comboBoxParent)
        {
            // Clearing first keeps repeated calls from stacking entries left over from an earlier
            // category.
            this.ClearComboBox(comboBoxParent);
           
            // The CategoryItems instance only supplies column names for the filter; no data is
            // loaded through it here.
            CategoryItems _categoryitems = new CategoryItems();
            // Convert turns the stored category id into a 32-bit integer before comparing, so the
            // match is numeric whatever type the column holds. With currentID 5 the filter reads
            // Convert(<category id field>, 'System.Int32') = 5 and <deleted field> = false, which
            // keeps only the undeleted items of category 5.
            string _rowfilter = "Convert(" + _categoryitems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + this.currentID + " and " + _categoryitems.FIELD_CATEGORYITEMISDELETED + " = false";
            // The none entry is added only when a combo box was actually passed, and it goes in
            // before LoadComboBox runs.
            if (comboBoxParent != null)
            {
                comboBoxParent.Items.Add("-- None --");
            }
            // LoadComboBox receives only the filter string; the matching rows come from that base
            // helper, not from a view built here.
            this.LoadComboBox(comboBoxParent, _rowfilter);
            // Drops the reference to the instance that was used only for its field names.
            _categoryitems = null;
        }

        
        
    }
}
