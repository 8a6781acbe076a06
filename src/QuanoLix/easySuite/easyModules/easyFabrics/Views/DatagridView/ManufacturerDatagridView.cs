/*
 * Shows the manufacturers of the current module in an editable grid sorted by name.
 * InitializeVariables fixes the column names and chart type, and GetDataTable loads the module's
 * manufacturers. GetDataView then applies a filter that hides rows with ID 0 and deleted rows.
 * Manufacturers are the top level, so the data table also serves as the parent table. AddRow lets
 * ManufacturerDatagridController add the row, then positions and selects it and records an undo
 * entry, while ApplyFilter toggles whether deleted rows are shown.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView
{
    public class ManufacturerDatagridView : IDatagridView
    {
        private const string MODULENAME = "ManufacturerDatagridView.cs";

        /// <summary>
        /// Formatted name of the current manufacturer, or empty when no row is current or the row
        /// is detached.
        /// </summary>
        public string CurrentThreadBrandDisplayName
        {
            get
            {
                string currentThreadBrandDisplayName = "";

                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != System.Data.DataRowState.Detached)
                    {
                        CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
                        currentThreadBrandDisplayName = formatFunctions.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                        formatFunctions = null;
                    }
                }

                return currentThreadBrandDisplayName;
            }
        }

        /// <summary>
        /// The controller is built first so its chart type ID can be copied, and the grid's table
        /// style is handed to it before InitializeDataGrid runs. Table and parent table get the
        /// same name, since manufacturers have no parent.
        /// </summary>
        public ManufacturerDatagridView(string tableName, easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
        {
            InitializeComponent();

            TableName = tableName;
            ParentTableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            mdiParent = mdiparent;
            CurrentChartType = ChartTypes.Manufacturers;

            datagridController = new ManufacturerDatagridController(tableName, suitestatusbar, currentmodule, mdiparent);
            datagridController.SetChartTypeID();
            CurrentChartTypeID = datagridController.CurrentChartTypeID;
            datagridController.dgTableStyle = dgTableStyle;

            COLUMNNAME_ISDELETED = "MANUFACTURERISDELETED";
            COLUMNNAME_NAME = "MANUFACTURERNAME";

            InitializeDataGrid();
            InitializeToolTip();
        }

        /// <summary>
        /// currentModule must be set, because its module ID selects which manufacturers load.
        /// </summary>
        public override DataTable GetDataTable()
        {
            easyFabrics.SystemUserDAO.Manufacturers manufacturers = new Manufacturers();
            dataTable = manufacturers.LoadByModule(currentModule.currentModuleID);
            dataTable.TableName = manufacturers.TABLE_NAME;
            TableName = manufacturers.TABLE_NAME;
            SetControllerDataTable();

            return dataTable;
        }

        /// <summary>
        /// Returns the manufacturers table itself, so GetDataTable must have run first.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            parentDataTable = dataTable;
            return parentDataTable;
        }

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

        public override string GetSort()
        {
            string sort = "";

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(COLUMNNAME_NAME))
                {
                    sort = COLUMNNAME_NAME;
                }
            }

            return sort;
        }

        /// <summary>
        /// For a table with both columns the filter reads "Convert(&lt;ID field&gt;,
        /// 'System.Int32') &lt;&gt; 0 and Convert(&lt;deleted field&gt;, 'System.Boolean') =
        /// false", so a row with ID 0 never shows under this filter.
        /// </summary>
        public override string GetRowFilter()
        {
            string rowfilter = "";

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(COLUMNNAME_ID))
                {
                    rowfilter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";
                }
                if (dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
                {
                    if (rowfilter != "")
                    {
                        rowfilter += " and ";
                    }
                    rowfilter += "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
                }
            }

            return rowfilter;
        }

        /// <summary>
        /// Sets the column names from the Manufacturers field names. ID and row ID share the
        /// manufacturer ID, and there is no parent or grandparent field. The chart type ID taken
        /// from the controller in the constructor is overwritten here with
        /// ChartTypes.Manufacturers.
        /// </summary>
        public override void InitializeVariables()
        {
            SetProgramDirectory();
            SetCurrentEditionType();
            CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Manufacturers.ToString());

            easyFabrics.SystemUserDAO.Manufacturers manufacturers = new Manufacturers();

            COLUMNNAME_ID = manufacturers.FIELD_MANUFACTURERID;
            COLUMNNAME_ROWID = manufacturers.FIELD_MANUFACTURERID;
            COLUMNNAME_NAME = manufacturers.FIELD_MANUFACTURERNAME;
            COLUMNNAME_DESCRIPTION = manufacturers.FIELD_MANUFACTURERDESCRIPTION;
            COLUMNNAME_WEBSITEURL = manufacturers.FIELD_MANUFACTURERWEBSITEURL;
            COLUMNNAME_ISDELETED = manufacturers.FIELD_MANUFACTURERISDELETED;

            CurrentIDFieldName = manufacturers.FIELD_MANUFACTURERID;
            CurrentParentIDFieldName = "";
            CurrentGrandparentIDFieldName = "";
            datagridController.initializeColumnWidths();

            manufacturers = null;
        }

        /// <summary>
        /// A rowIndex of -1 selects the last table row (the new one) where the sorted view shows it. Any
        /// other value moves the last table row to that position. Undo data is captured after selecting
        /// the new row.
        /// </summary>
        public override void AddRow(int rowIndex, string name, string websiteurl, string description)
        {
            if (datagridController != null)
            {
                // The controller adds the row before the view is touched; the code below takes the
                // last table row as the new one.
                datagridController.AddRow(name, websiteurl, description);
            }

            if (CurrentDataView != null)
            {
                if (rowIndex == -1)
                {
                    rowIndex = getRowIndex(CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1]);
                }
                else
                {
                    MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
                }
                
            }
            
            // Selection, the dirty flag and the undo entry are set even when no view exists.
            SetCurrentRow(rowIndex);
            IsDirty = true;
            resizeHeadingColumn();

            string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
            string redoData = undoData;

            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, redoData);
            setRowsToMinimumHeight();
        }

        /// <summary>
        /// Default columns are ID, name, website URL, description and the deleted flag, whose empty
        /// header and zero width ApplyFilter switches.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ROWID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 50, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_WEBSITEURL, "Website URL", "", 125, false, false, 125, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DESCRIPTION, "Description", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();
        }

        public override void SetStatusBar()
        {
            SetStatusBar(CurrentThreadBrandDisplayName);
        }

        /// <summary>
        /// Showing deleted rows clears the whole filter, which also drops the ID-0 clause from
        /// GetRowFilter; hiding them keeps only the deleted clause. The deleted column is shown as
        /// "Deleted?" at width 75, or hidden at width 0, to match. The filter is set on the bound
        /// view directly, and the first row is selected only when rows remain.
        /// </summary>
        public override void ApplyFilter(bool showDeleted)
        {
            if (showDeleted)
            {
                rowFilter = "";
                DataGridColumnStyle col;
                if (datagridController != null)
                {
                    col = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (col != null)
                    {
                        col.HeaderText = "Deleted?";
                        col.Width = 75;
                    }
                }
            }
            else
            {
                rowFilter = "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
                if (datagridController != null)
                {
                    DataGridColumnStyle col;
                    col = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (col != null)
                    {
                        col.HeaderText = "";
                        col.Width = 0;
                    }
                }
            }

            if (CurrentDataView != null)
            {
                CurrentDataView.RowFilter = rowFilter;
                if (CurrentDataView.Count > 0)
                {
                    SetCurrentRow(0);
                    ScrollToRow(0);
                    SetStatusBar();
                    setRowsToMinimumHeight();
                }
            }
        }

    }
}
