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
    public class CategoryAddEditItemController : IAddEditItemController
    {
        #region private constants
        // module name 
        private const string MODULENAME = "CategoryAddEditItemController.cs";

        #endregion private constants

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        public CategoryAddEditItemController(DataRow datarow, string mode)
        {
            // GetMode turns the mode text into the controller's mode value. The row is kept as
            // given so the dialog can read the category being edited.
            this.currentDataRow = datarow;
            this.currentMode = this.GetMode(mode);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datarow"></param>
        /// <param name="mode"></param>
        /// <param name="currentmodule"></param>
        public CategoryAddEditItemController(DataRow datarow, string mode, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.currentMode = this.GetMode(mode);
            this.currentModule = currentmodule;
        }
        #endregion constructor

        /// <summary>
        /// This method loads up a combo box with parents 
        /// for the category the user is editing (skipping categories with id 0).
        /// </summary>
        /// <param name="comboBoxParent"></param>
        public override void LoadCategoryParentComboBox(ComboBox comboBoxParent)
        {
            
            this.ClearComboBox(comboBoxParent);
            
            Categories _categories = new Categories();
            CommonFormatFunctions _format = new CommonFormatFunctions();
            
            // load categories data if not already done so.
            if (this.categoriesDataTable == null)
            {
                // The categories table is loaded only once per controller. Later calls reuse it,
                // so reloading the combo box does not go back to the data layer.
                this.categoriesDataTable = _categories.Load();
            }

            // setup a category data view
            string _tablename = _categories.TABLE_NAME; 
            // The id is converted to Int32 before the compare, so the test is numeric whatever the
            // column type. Rows with id 0 are left out. For example, ids 0, 3 and 12 list only 3
            // and 12.
            string _rowfilter = "Convert(" + _categories.FIELD_CATEGORYID + ", 'System.Int32') <> 0";
            string _sortorder = _categories.FIELD_CATEGORYNAME;
            DataView _rowsfound = new DataView(categoriesDataTable, _rowfilter, _sortorder, DataViewRowState.CurrentRows);
            if (comboBoxParent != null)
            {
                if (_rowsfound != null)
                {
                    for (int i = 0; i < _rowsfound.Count; i++)
                    {
                        // Items are added as display text only, so the combo box holds names, not
                        // ids. Callers must map a chosen name back to its category.
                        comboBoxParent.Items.Add(_format.FormatStringForDisplay(_rowsfound[i].Row[_categories.FIELD_CATEGORYNAME].ToString()));
                    }
                }
                // Sorted keeps the items in order of their display text. That can differ from the
                // view's name order once FormatStringForDisplay has changed the text.
                comboBoxParent.Sorted = true;
            }
            _rowsfound = null;
            _categories = null;
            _format = null;
        }
    }
}
