/*
 * Ties the module's grid base to the category item data class. InitializeVariables points the
 * base's column-name fields at the item fields, with the category id as the parent, so the base's
 * filter and delete logic work on items. LoadTable reads only the current module's items, and
 * SaveTable writes them back through the same class. AddRowToChart picks the parent category and
 * hands it to AddRow, which adds the row through addToView and then selects it.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Grid of the module's category items (CATEGORYITEM of the module's categories); its parent
    /// is the category, so ApplyFilter(id) shows one category's items. New items go under the
    /// category shown.
    /// </summary>
    public class CategoryItemDatagridView : IDatagridView
    {
        private const string MODULENAME = "CategoryItemDatagridView.cs";

        public CategoryItemDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule, mdiparent, chartTypeID)
        {
        }

        public override void InitializeVariables()
        {
            base.InitializeVariables();

            CategoryItems categoryItems = new CategoryItems();

            COLUMNNAME_ID = categoryItems.FIELD_CATEGORYITEMID;
            // The item id is both the id and the row id, because the table keeps no row number of
            // its own.
            COLUMNNAME_ROWID = categoryItems.FIELD_CATEGORYITEMID;
            COLUMNNAME_NAME = categoryItems.FIELD_CATEGORYITEMNAME;
            COLUMNNAME_DESCRIPTION = categoryItems.FIELD_CATEGORYITEMDESCRIPTION;
            COLUMNNAME_ISDELETED = categoryItems.FIELD_CATEGORYITEMISDELETED;
            // With the category as parent, GetRowFilter(id, ...) adds "Convert(<category id
            // field>, 'System.Int32') = id" and shows one category's items.
            COLUMNNAME_PARENTID = categoryItems.FIELD_CATEGORYITEMCATEGORYID;

            CurrentIDFieldName = categoryItems.FIELD_CATEGORYITEMID;
            CurrentParentIDFieldName = categoryItems.FIELD_CATEGORYITEMCATEGORYID;

            categoryItems = null;
        }

        public override DataTable LoadTable()
        {
            CategoryItems categoryItems = new CategoryItems();
            DataTable table = null;

            if (currentModule != null)
            {
                // With no module, null is returned and GetDataTable keeps the table it already
                // had.
                table = categoryItems.LoadByModule(currentModule.currentModuleID);
            }

            categoryItems = null;

            return table;
        }

        public override bool SaveTable(DataTable dataTable)
        {
            CategoryItems categoryItems = new CategoryItems();
            bool saved = categoryItems.Save(dataTable);
            categoryItems = null;

            return saved;
        }

        public override void AddDefaultColumns()
        {
            CategoryItems categoryItems = new CategoryItems();

            AddColumn(Type.GetType("System.Int32"), false, categoryItems.FIELD_CATEGORYITEMID, "ID", "0", 5, true, false, 40, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, categoryItems.FIELD_CATEGORYITEMNAME, "Name", "", 255, false, false, 180, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, categoryItems.FIELD_CATEGORYITEMDESCRIPTION, "Description", "", 2000, false, false, 260, HorizontalAlignment.Left);
            // The deleted flag has an empty heading and width 0, so it never shows and
            // CustomizeColumnsForm cannot offer it.
            AddColumn(Type.GetType("System.Boolean"), true, categoryItems.FIELD_CATEGORYITEMISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();

            categoryItems = null;
        }

        /// <summary>
        /// Adds a new item, named "New Category", under the category shown (the folders' category
        /// QuiltPatterns, as Tools > Add Category files one, where no row gives one) and selects it
        /// for editing.
        /// </summary>
        public override void AddRowToChart()
        {
            Categories categories = new Categories();
            // When the grid is filtered to category 7, the new item goes under 7. When it is
            // unfiltered (CurrentParentID 0), the item goes under the id of the row that Find
            // returns for "QuiltPatterns" in the full category table.
            AddRow(-1, (CurrentParentID != 0) ? CurrentParentID : Convert.ToInt32(categories.Find(categories.Load(), "QuiltPatterns")[categories.FIELD_CATEGORYID]), "New Category", "", 0, "", "");
        }

        /// <summary>
        /// Adds a category item and selects it.
        /// </summary>
        public override void AddRow(int rowIndex, int categoryid, string name, string description, int parentid, string imagefilename, string embeddedimage)
        {
            CategoryItems categoryItems = new CategoryItems();

            if (this.dataTable != null)
            {
                // selectAddedRow takes the table's last row as the added one, so Add must append
                // the row to the end of dataTable.
                addToView(() => categoryItems.Add(this.dataTable, categoryid, name, description, parentid, DateTime.Now, imagefilename, embeddedimage));
                // With -1, the row is selected wherever the name sort puts it in the view.
                selectAddedRow(rowIndex);
            }

            categoryItems = null;
        }
    }
}
