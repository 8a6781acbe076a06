/*
 * Shows the column definitions stored for chart types in an editable grid. InitializeVariables
 * maps the shared COLUMNNAME_* slots onto the Columns field names. GetDataTable loads every column
 * row, and GetDataView narrows that table with a filter built from those names and
 * CurrentParentID. Each edit is made by ColumnDatagridController first. The view then positions
 * and selects the row, marks itself dirty and records an undo entry whose before and after data
 * are one snapshot. The status bar shows the formatted name of the current row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    public class ColumnDatagridView : IDatagridView
    {
        #region Constants
        private const string MODULENAME = "ColumnDatagridView.cs";

        #endregion

        #region Properties
        /// <summary>
        /// Returns an empty string when there is no current row or the row is detached from its
        /// table. This guard means the row's fields are read only while the row still belongs to
        /// the table.
        /// </summary>
        public string CurrentThreadColumnDisplayName
        {
            get
            {
                string currentThreadColumnDisplayName = "";
                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
                        currentThreadColumnDisplayName = commonFormatFunctions.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                        commonFormatFunctions = null;
                    }
                }

                return currentThreadColumnDisplayName;
            }
        }
        #endregion

        /// <summary>
        /// The table name, status bar and module are stored before InitializeDatagridView runs. The
        /// controller is built afterwards and given the view's dgTableStyle. CurrentChartTypeID is
        /// copied from the controller, so it holds a value only after SetChartTypeID has run.
        /// </summary>
        public ColumnDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule) : base()
        {
            InitializeComponent();
            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            CurrentChartType = ChartTypes.Columns;
            InitializeDatagridView();
            InitializeToolTip();
            datagridController = new QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController.ColumnDatagridController(tableName, suitestatusbar, currentmodule);
            datagridController.SetChartTypeID();
            CurrentChartTypeID = datagridController.CurrentChartTypeID;
            datagridController.dgTableStyle = dgTableStyle;
        }

        #region Methods
        /// <summary>
        /// Loads all column rows and replaces both the table's name and TableName with the DAO's
        /// table name, overriding the name passed to the constructor. SetControllerDataTable is
        /// called only after dataTable is assigned, so it sees the fresh table and not the previous
        /// one.
        /// </summary>
        public override DataTable GetDataTable()
        {
            Columns columns = new Columns();
            dataTable = columns.Load();
            dataTable.TableName = columns.TABLE_NAME;
            TableName = columns.TABLE_NAME;

            SetControllerDataTable();

            return dataTable;
        }

        /// <summary>
        /// The ChartTypes here is the DAO class and is written out in full because plain ChartTypes
        /// in this class names chart-type values such as ChartTypes.Columns.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.ChartTypes chartTypes = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.ChartTypes();
            parentDataTable = chartTypes.Load();
            parentDataTable.TableName = chartTypes.TABLE_NAME;
            return parentDataTable;
        }

        /// <summary>
        /// Builds a new view on every call, using the current sort and filter and showing only
        /// current rows. If dataTable is null, the previous CurrentDataView is returned unchanged,
        /// and that may be null.
        /// </summary>
        public override DataView GetDataView()
        {
            sort = GetSort();
            rowFilter = GetRowFilter();
            if (dataTable != null)
            {
                CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }
            return CurrentDataView;
        }

        /// <summary>
        /// The filter is built only from key columns the table actually has. Example: with both
        /// columns present and CurrentParentID 3, it reads Convert(&lt;id&gt;, 'System.Int32')
        /// &lt;&gt; 0 and Convert(&lt;parent id&gt;, 'System.Int32') = 3. That hides the zero-ID
        /// row and keeps the columns of chart type 3. With neither column present the filter is
        /// empty and every current row shows.
        /// </summary>
        public override string GetRowFilter()
        {
            string filter = "";
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(COLUMNNAME_ID))
                {
                    filter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";
                }
                if (dataTable.Columns.Contains(COLUMNNAME_PARENTID))
                {
                    // The joiner is added only after a first clause, so the expression never
                    // starts with "and".
                    if (filter != "")
                    {
                        filter += " and ";
                    }
                    filter += "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + CurrentParentID;
                }
            }
            return filter;
        }

        /// <summary>
        /// Fills the COLUMNNAME_* slots that AddDefaultColumns and GetRowFilter read, so it has to
        /// run before them. The ID and row ID slots both map to the column ID field. This grid has
        /// no grandparent level, so that field name is left empty.
        /// </summary>
        public override void InitializeVariables()
        {
            Columns columns = new Columns();
            InitializeCategoryInfo();
            SetProgramDirectory();
            SetCurrentEditionType();

            COLUMNNAME_PARENTID = columns.FIELD_COLUMNCHARTTYPEID;
            COLUMNNAME_ID = columns.FIELD_COLUMNID;
            COLUMNNAME_ROWID = columns.FIELD_COLUMNID;
            COLUMNNAME_NAME = columns.FIELD_COLUMNNAME;
            COLUMNNAME_MAPPINGNAME = columns.FIELD_COLUMNMAPPINGNAME;
            COLUMNNAME_WIDTH = columns.FIELD_COLUMNWIDTH;
            COLUMNNAME_ALIGNMENT = columns.FIELD_COLUMNALIGNMENT;
            COLUMNNAME_ISDELETED = columns.FIELD_COLUMNISDELETED;
            CurrentIDFieldName = columns.FIELD_COLUMNID;
            CurrentParentIDFieldName = columns.FIELD_COLUMNCHARTTYPEID;
            CurrentGrandparentIDFieldName = "";

            InitializeColumnWidths();
            columns = null;
        }

        /// <summary>
        /// The controller adds the row, and the new row is then taken to be the table's last row.
        /// It is moved to rowIndex, and rowIndex -1 leaves it at the end. Example: with 6 table
        /// rows after the add and rowIndex 2, MoveRow(5, 2) places it third. The count used is the
        /// table's, so rows hidden by the filter also count.
        /// </summary>
        public override void AddRow(int rowIndex, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            string rowdata;
            string currrowdata;

            if (datagridController != null)
            {
                datagridController.AddRow(charttypeid, mappingname, name, width, alignment);
            }
            if (CurrentDataView != null)
            {
                if (rowIndex == -1)
                {
                    rowIndex = CurrentDataView.Table.Rows.Count - 1;
                }
                else
                {
                    MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
                }
            }
            SetCurrentRow(rowIndex);
            IsDirty = true;
            resizeHeadingColumn();

            // The snapshot is taken after the new row is selected, so it describes the added row,
            // and it serves as both the before and the after data.
            rowdata = getUndoMetaData() + getUndoDataForSelectedRows();
            currrowdata = rowdata;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, rowdata, currrowdata);
            columns = null;
        }

        /// <summary>
        /// The column ID is read while CurrentDataRow still points at the row to delete. With no
        /// current row, ID 0 is passed to the controller. The undo snapshot is also taken before
        /// the delete.
        /// </summary>
        public override void DeleteRow()
        {
            string prevrowdata = getUndoDataForSelectedRows();
            Columns columns = new Columns();
            int columnid = 0;
            string currrowdata;

            if (CurrentDataRow != null)
            {
                columnid = Convert.ToInt32(CurrentDataRow[columns.FIELD_COLUMNID].ToString());
            }
            if (datagridController != null)
            {
                datagridController.DeleteRow(columnid);
            }
            // An empty snapshot means nothing was selected, so no undo entry is recorded, although
            // the grid is still marked dirty.
            if (prevrowdata != "")
            {
                prevrowdata = getUndoMetaData() + prevrowdata;
                currrowdata = prevrowdata;
                AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, prevrowdata, currrowdata);
            }
            columns = null;

            IsDirty = true;
        }

        /// <summary>
        /// Builds the grid columns from the names set by InitializeVariables, so that call must
        /// come first. AddTableStyle runs after every column has been added.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 50, false, false, 100, HorizontalAlignment.Left);            
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_MAPPINGNAME, "Mapping Name", "", 50, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_WIDTH, "Width", "0", 50, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_ALIGNMENT, "Alignment", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddTableStyle();
        }

        /// <summary>
        /// Shows the current row's formatted column name, or an empty text when no row is
        /// available.
        /// </summary>
        public override void SetStatusBar()
        {
            SetStatusBar(CurrentThreadColumnDisplayName);
        }
        #endregion
    }
}
