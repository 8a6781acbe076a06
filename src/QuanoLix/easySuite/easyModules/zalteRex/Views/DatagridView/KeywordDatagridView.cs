/*
 * Shows the current module's keywords in a grid. Load sets the column names, lets the controller
 * set itself up, fetches the module's keywords into a table, builds the column styles, then binds
 * a data view to the grid with adding rows switched off. GetDataTable loads rows by the current
 * module's id, names the table and hands it to the controller. GetSort and GetRowFilter give
 * ordering by keyword name and a filter that leaves out rows flagged as deleted.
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
    /// The grid of the Keywords table chart: the module's keywords.
    /// </summary>
    public class KeywordDatagridView : IDatagridView
    {
        private const string MODULENAME = "KeywordDatagridView.cs";

        public KeywordDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            // The controller gets the same table name, status bar and module; Load later calls its
            // InitializeVariables before any data is fetched.
            datagridController = new KeywordDatagridController(tableName, suitestatusbar, currentmodule);

            InitializeDataGrid();
            InitializeToolTip();
        }

        /// <summary>
        /// Takes the column names from the Keywords data class.
        /// </summary>
        public override void InitializeVariables()
        {
            Keywords keywords = new Keywords();

            COLUMNNAME_ID = keywords.FIELD_KEYWORDID;
            // Keywords have no separate row id, so both id names point at the keyword id column.
            COLUMNNAME_ROWID = keywords.FIELD_KEYWORDID;
            COLUMNNAME_NAME = keywords.FIELD_KEYWORDNAME;
            COLUMNNAME_LASTUPDATED = keywords.FIELD_KEYWORDLASTUPDATED;
            COLUMNNAME_ISDELETED = keywords.FIELD_KEYWORDISDELETED;

            CurrentIDFieldName = keywords.FIELD_KEYWORDID;
            // Keywords sit directly under a module, so the parent id is the module id and there is
            // no grandparent level.
            CurrentParentIDFieldName = keywords.FIELD_KEYWORDMODULEID;
            CurrentGrandparentIDFieldName = "";
            // Enum.Parse throws if CurrentEditionTypeName is null or names no EditionType member.
            CurrentEditionType = (IDatagridView.EditionType)Enum.Parse(typeof(IDatagridView.EditionType), CurrentEditionTypeName);
            CurrentChartTypeID = (int)IDatagridView.ChartTypes.Keywords;

            keywords = null;
        }

        /// <summary>
        /// Loads the table, sets its columns and binds a view of it to the grid.
        /// </summary>
        public override void Load()
        {
            // GetDataTable, SetColumns and the filter read the column names set here, so this call
            // must come first.
            InitializeVariables();

            if (datagridController != null)
            {
                datagridController.InitializeVariables();
            }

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
            Keywords keywords = new Keywords();

            // With no current module, id 0 is passed to the load.
            dataTable = keywords.LoadByModule(currentModule != null ? currentModule.currentModuleID : 0);
            if (dataTable != null)
            {
                dataTable.TableName = keywords.TABLE_NAME;
                TableName = keywords.TABLE_NAME;
            }
            // Runs even when the load returned null, so the controller receives whatever table is
            // now held.
            SetControllerDataTable();

            keywords = null;

            return dataTable;
        }

        public override string GetSort()
        {
            return COLUMNNAME_NAME;
        }

        public override string GetRowFilter()
        {
            string filter = "";
            // With no table, or no deleted-flag column, the filter stays empty and every row is
            // shown.
            if (dataTable != null && dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
            {
                // Converting the flag to Boolean lets the filter compare it with false whatever
                // type the column holds.
                filter = "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
            }
            return filter;
        }

        /// <summary>
        /// The columns shown, with the id column kept hidden.
        /// </summary>
        public override void SetColumns()
        {
            // Clearing the old styles first keeps a repeated Load from adding the columns twice.
            dgTableStyle = null;
            TableStyles.Clear();

            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Keyword", "", 255, false, false, 250, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_LASTUPDATED, "Last Updated", "", 50, true, false, 150, HorizontalAlignment.Left);

            AddTableStyle();
        }

        public override void SetStatusBar()
        {
            if (suiteStatusBar != null && CurrentDataView != null)
            {
                // Count is taken from the view, so with 12 rows left after filtering the panel
                // reads "12 Keywords".
                suiteStatusBar.UpdateCurrentChildPanel(CurrentDataView.Count + " Keywords");
            }
        }

        public override string GetDeleteMessage()
        {
            return "Are you sure you want to delete the selected keywords?";
        }
    }
}
