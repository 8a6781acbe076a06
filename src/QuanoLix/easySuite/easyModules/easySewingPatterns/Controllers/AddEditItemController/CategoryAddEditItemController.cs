/*
 * Fills a parent combo box with category names for an add or edit form. The category table is
 * loaded through Categories on first use and kept in categoriesDataTable. It is then filtered to
 * drop category ID 0, sorted by name, and each name goes through CommonFormatFunctions before
 * display.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    public class CategoryAddEditItemController : IAddEditItemController
    {
        #region Data Members
        private const string MODULENAME = "CategoryAddEditItemController.cs";
        #endregion
        #region Constructors
        /// <summary>
        /// Sets the data row for the view
        /// </summary>
        /// <param name="datarow">The data row data</param>
        public CategoryAddEditItemController(System.Data.DataRow datarow, string mode)
        {
            currentDataRow = datarow;
            currentMode = GetMode(mode);
        }
        /// <summary>
        /// Sets the data row for the view
        /// </summary>
        /// <param name="datarow">The data row data</param>
        /// <param name="currentmodule">Sets the current module for this controller</param>
        public CategoryAddEditItemController(System.Data.DataRow datarow, string mode, easyModule currentmodule)
        {
            currentDataRow = datarow;
            currentMode = GetMode(mode);
            currentModule = currentmodule;
        }
        #endregion
        #region Methods
        public override void LoadCategoryParentComboBox(ComboBox comboBoxParent)
        {
             Categories dao = null;
             string tablename;
             string filter;
             string sortexpression;
             System.Data.DataView dv;
             CommonFormatFunctions common = null;

             ClearComboBox(comboBoxParent);

             dao = new Categories();
            
             // Loaded once per controller, so later calls reuse the cached table and do not see
             // rows added since.
             if (categoriesDataTable == null)
             {
                 categoriesDataTable = dao.Load();
             }
             tablename = dao.TABLE_NAME;
             // The row filter converts the ID to Int32 before comparing, so category 0 is excluded
             // whatever type the column stores; with IDs 0, 3 and 7, only 3 and 7 remain.
             filter = "Convert(" + dao.FIELD_CATEGORYID + ", 'System.Int32') <> 0";
             sortexpression = dao.FIELD_CATEGORYNAME;

             dv = new System.Data.DataView(
                 categoriesDataTable,
                 filter,
                 sortexpression,
                 System.Data.DataViewRowState.CurrentRows);

             common =  new CommonFormatFunctions();

             if (comboBoxParent != null)
             {
                 if (dv != null)
                 {
                     for (int i = 0; i < dv.Count; i++)
                     {
                         comboBoxParent.Items.Add(
                             common.FormatStringForDisplay(
                               dv[i].Row[dao.FIELD_CATEGORYNAME].ToString()));
                     }
                 }
                 // Sorted makes the box order items by their displayed text, which is the
                 // formatted string rather than the raw name the view sorted on.
                 comboBoxParent.Sorted = true;
             }
             dv = null;
            
             dao = null;

             common = null;
        }

        #endregion
    }
}
