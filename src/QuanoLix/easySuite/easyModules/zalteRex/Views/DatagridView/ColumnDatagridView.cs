/*
 * Lists every stored grid column across the charts, with its chart, field, heading, width and
 * alignment, for editing in a grid backed by the Columns data class. Construction and Load follow
 * the same order as the other table grids. The table name is set before InitializeDataGrid; Load
 * then takes the field names, the controller's variables, the table, the columns, and a view of
 * undeleted rows sorted by heading. Unlike the module-bound grids, the table is loaded whole, with
 * no module id.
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
    /// The grid of the Columns table chart: the columns of the charts' grids, their headings, widths and alignments.
    /// </summary>
    public class ColumnDatagridView : IDatagridView
    {
        private const string MODULENAME = "ColumnDatagridView.cs";

        public ColumnDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            datagridController = new ColumnDatagridController(tableName, suitestatusbar, currentmodule);

            InitializeDataGrid();
            InitializeToolTip();
        }

        /// <summary>
        /// Takes the column names from the Columns data class.
        /// </summary>
        public override void InitializeVariables()
        {
            Columns columnsDAO = new Columns();

            COLUMNNAME_ID = columnsDAO.FIELD_COLUMNID;
            // Row id and key are the same field, so moving or renumbering rows never rewrites a
            // column's id.
            COLUMNNAME_ROWID = columnsDAO.FIELD_COLUMNID;
            COLUMNNAME_NAME = columnsDAO.FIELD_COLUMNNAME;
            COLUMNNAME_ISDELETED = columnsDAO.FIELD_COLUMNISDELETED;

            CurrentIDFieldName = columnsDAO.FIELD_COLUMNID;
            // With no parent field, ApplyFilter narrows the rows only by the deleted flag.
            CurrentParentIDFieldName = "";
            CurrentGrandparentIDFieldName = "";
            CurrentEditionType = (IDatagridView.EditionType)Enum.Parse(typeof(IDatagridView.EditionType), CurrentEditionTypeName);
            // This is 10, the chart type written into this grid's undo data.
            CurrentChartTypeID = (int)IDatagridView.ChartTypes.Columns;

            columnsDAO = null;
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
            Columns columnsDAO = new Columns();

            // Every stored column is loaded, whichever module is open.
            dataTable = columnsDAO.Load();
            if (dataTable != null)
            {
                dataTable.TableName = columnsDAO.TABLE_NAME;
                TableName = columnsDAO.TABLE_NAME;
            }
            // Gives the controller the table it saves, and attaches the handler that marks the
            // grid changed when a cell is edited.
            SetControllerDataTable();

            columnsDAO = null;

            return dataTable;
        }

        public override string GetSort()
        {
            // Sorts on the heading field alone, so the columns of different charts are interleaved
            // by heading.
            return COLUMNNAME_NAME;
        }

        public override string GetRowFilter()
        {
            string filter = "";
            if (dataTable != null && dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
            {
                // Soft-deleted rows are hidden; a table without the flag column shows all its
                // rows.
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

            Columns columnsDAO = new Columns();
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, columnsDAO.FIELD_CHARTTYPENAME, "Chart", "", 255, true, false, 120, HorizontalAlignment.Left);
            // Chart and field are read-only, so a row's mapping cannot be changed here; only
            // heading, width and alignment are editable.
            AddColumn(Type.GetType("System.String"), false, columnsDAO.FIELD_COLUMNMAPPINGNAME, "Field", "", 255, true, false, 150, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Heading", "", 255, false, false, 150, HorizontalAlignment.Left);
            // AddColumn sets MaxLength only on string columns, so a new width column gets just its
            // default of 0, the hidden width.
            AddColumn(Type.GetType("System.Int32"), false, columnsDAO.FIELD_COLUMNWIDTH, "Width", "0", 5, false, false, 60, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, columnsDAO.FIELD_COLUMNALIGNMENT, "Alignment", "", 50, false, false, 80, HorizontalAlignment.Left);
            columnsDAO = null;

            AddTableStyle();
        }

        public override void SetStatusBar()
        {
            if (suiteStatusBar != null && CurrentDataView != null)
            {
                // Counts the rows left after the deleted filter, for example "40 Columns".
                suiteStatusBar.UpdateCurrentChildPanel(CurrentDataView.Count + " Columns");
            }
        }

        public override string GetDeleteMessage()
        {
            return "Are you sure you want to delete the selected columns?";
        }
    }
}
