/*
 * Shows the current module's category items in an editable grid whose data, columns, filter and
 * sort come from the CategoryItems data class; saving, undo and printing are left to the base grid
 * and its controller. The constructor sets the table name before InitializeDataGrid, which maps
 * the first table style to that name. Load then runs a fixed chain: field names, the controller's
 * variables, the table, the columns, and finally a view of the undeleted rows sorted by item name.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView
{
    /// <summary>
    /// The grid of the Category Items table chart: the category items of the module's categories.
    /// </summary>
    public class CategoryItemDatagridView : IDatagridView
    {
        private const string MODULENAME = "CategoryItemDatagridView.cs";

        public CategoryItemDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            datagridController = new CategoryItemDatagridController(tableName, suitestatusbar, currentmodule);

            InitializeDataGrid();
            InitializeToolTip();
        }

        /// <summary>
        /// Takes the column names from the CategoryItems data class.
        /// </summary>
        public override void InitializeVariables()
        {
            CategoryItems categoryItems = new CategoryItems();

            COLUMNNAME_ID = categoryItems.FIELD_CATEGORYITEMID;
            // The row id is the record's own key, so MoveRow and ResetRowIDs leave these ids as
            // they are.
            COLUMNNAME_ROWID = categoryItems.FIELD_CATEGORYITEMID;
            COLUMNNAME_NAME = categoryItems.FIELD_CATEGORYITEMNAME;
            COLUMNNAME_DESCRIPTION = categoryItems.FIELD_CATEGORYITEMDESCRIPTION;
            COLUMNNAME_IMAGEFILENAME = categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME;
            COLUMNNAME_EMBEDDEDIMAGE = categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE;
            COLUMNNAME_LASTUPDATED = categoryItems.FIELD_CATEGORYITEMLASTUPDATED;
            COLUMNNAME_ISDELETED = categoryItems.FIELD_CATEGORYITEMISDELETED;

            CurrentIDFieldName = categoryItems.FIELD_CATEGORYITEMID;
            // With no parent field, ApplyFilter stores the given id but filters only on the
            // deleted flag, so every loaded item shows.
            CurrentParentIDFieldName = "";
            CurrentGrandparentIDFieldName = "";
            // Enum.Parse throws unless CurrentEditionTypeName is Trial, Standard or Pro, so it
            // must hold one of those names before Load; it defaults to Trial.
            CurrentEditionType = (IDatagridView.EditionType)Enum.Parse(typeof(IDatagridView.EditionType), CurrentEditionTypeName);
            // This is 9, the value getUndoMetaData writes into this grid's undo data.
            CurrentChartTypeID = (int)IDatagridView.ChartTypes.CategoryItems;

            categoryItems = null;
        }

        /// <summary>
        /// Loads the table, sets its columns and binds a view of it to the grid.
        /// </summary>
        public override void Load()
        {
            InitializeVariables();

            if (datagridController != null)
            {
                datagridController.InitializeVariables();
            }

            // The table must exist before SetColumns runs, because AddColumn adds nothing without
            // one.
            dataTable = GetDataTable();

            SetColumns();

            CurrentDataView = GetDataView();
            SetDataBinding(CurrentDataView, "");
            SetAllowNew(false);

            AllowNavigation = false;
            this.AllowDrop = false;
            this.Dock = DockStyle.None;

            EnableMenuItems();
            ScrollToRow(0);
        }

        public override DataTable GetDataTable()
        {
            CategoryItems categoryItems = new CategoryItems();

            dataTable = categoryItems.LoadByModule(currentModule != null ? currentModule.currentModuleID : 0);
            if (dataTable != null)
            {
                // The table style maps by TableName, so the table and the grid are given the same
                // name.
                dataTable.TableName = categoryItems.TABLE_NAME;
                TableName = categoryItems.TABLE_NAME;
            }
            // This also runs for a null table: the controller then holds null and no change
            // handler is attached.
            SetControllerDataTable();

            categoryItems = null;

            return dataTable;
        }

        public override string GetSort()
        {
            return COLUMNNAME_NAME;
        }

        public override string GetRowFilter()
        {
            string filter = "";
            if (dataTable != null && dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
            {
                // Hides the rows flagged deleted; without that column the filter is empty and
                // every row shows.
                filter = "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
            }
            return filter;
        }

        /// <summary>
        /// The columns shown, with the id column kept hidden.
        /// </summary>
        public override void SetColumns()
        {
            // Dropping the style makes SetColumnStyle build a fresh one, since it skips any name
            // the old style already holds.
            dgTableStyle = null;
            TableStyles.Clear();

            CategoryItems categoryItems = new CategoryItems();
            // Hidden (width 0) and read-only. If the table already has this column, AddColumn only
            // sets its caption and keeps the table's own default, nulls and length.
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, categoryItems.FIELD_CATEGORYNAME, "Category", "", 255, true, false, 120, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Category Item", "", 255, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DESCRIPTION, "Description", "", 1000, false, false, 250, HorizontalAlignment.Left);
            categoryItems = null;

            AddTableStyle();
        }

        public override void SetStatusBar()
        {
            if (suiteStatusBar != null && CurrentDataView != null)
            {
                // Counts only the rows the view shows, so 12 items with 2 of them flagged deleted
                // read "10 Category Items".
                suiteStatusBar.UpdateCurrentChildPanel(CurrentDataView.Count + " Category Items");
            }
        }

        public override string GetDeleteMessage()
        {
            return "Are you sure you want to delete the selected category items?";
        }
    }
}
