/*
 * Shows thread sets in a grid bound to a sorted, filtered view of the thread-set table, with the
 * brand table loaded as its parent. The constructor sets the table names, status bar and module,
 * builds the grid, then creates the controller and gives it the grid's table style. Adds, updates
 * and deletes go to the controller first. The view then places or selects rows, marks itself dirty
 * and records an undo and redo entry built from metadata plus the selected rows.
 * InitializeVariables maps the base class's generic column names to thread-set fields, which
 * AddDefaultColumns and the status-bar name then read.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;


namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    /// <summary>
    /// Grid listing thread sets, with brands as the parent table, supporting add, update and delete
    /// with undo and redo.
    /// </summary>
    public class ThreadSetDatagridView : IDatagridView
    {
        private const string MODULENAME = "ThreadSetDatagridView.cs";

        /// <summary>
        /// Read by SetStatusBar below. The value comes from the column InitializeVariables maps to
        /// the thread-set name field.
        /// </summary>
        public string CurrentThreadThreadSetDisplayName
        {
            get
            {
                string threadSetDisplayName = "";
                // Empty unless the current row is attached to its table.
                if (CurrentDataRow != null)
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                        {
                            CommonFormatFunctions cff = new CommonFormatFunctions();
                            threadSetDisplayName = cff.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                            cff = null;
                        }
                return threadSetDisplayName;
            }
        }
        
        // Constructor
        public ThreadSetDatagridView(
                string tableName
                , SuiteStatusBar suitestatusbar
                , easyModule currentmodule
                )
        {
            // this call is required by the Component Designer
            //
            InitializeComponent();

            // These DAO instances are used only for their table name constants and are released
            // once the grid is built. The tableName argument is not used for TableName; only the
            // controller receives it.
            Brands brands = new Brands();
            ThreadSets threadsets = new ThreadSets();
            // set class values
            //
            TableName = threadsets.TABLE_NAME;
            // GetParentDataTable gives the loaded brand table this same name, so the parent table
            // and ParentTableName match.
            ParentTableName = brands.TABLE_NAME;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            CurrentChartType = ChartTypes.ThreadSets;

            // show datagrid listing
            //
            InitializeDatagridView();
            InitializeToolTip();
            
            brands = null;
            threadsets = null;

            // The controller is created after InitializeDatagridView so it can take the table
            // style the grid has just built.
            datagridController = new ThreadSetDatagridController(tableName, suitestatusbar, currentmodule);
            datagridController.SetChartTypeID();
            // The chart type ID comes from the controller, so SetChartTypeID has to run before it
            // is copied here.
            CurrentChartTypeID = datagridController.CurrentChartTypeID;
            datagridController.dgTableStyle = this.dgTableStyle;
        }


        #region virtual methods
        public override DataTable GetDataTable()
        {
            ThreadSets threadsets = new ThreadSets();

            // Each call reloads the table from storage and passes it to the controller.
            dataTable = threadsets.Load();
            dataTable.TableName = threadsets.TABLE_NAME;
            TableName = threadsets.TABLE_NAME;

            SetControllerDataTable();

            return dataTable;
        }

        public override DataTable GetParentDataTable()
        {
            Brands brands = new Brands();
            // Brands are loaded with the flag set to true and renamed to the brand table name so
            // they match ParentTableName.
            parentDataTable = brands.Load(true);
            parentDataTable.TableName = brands.TABLE_NAME;
            return parentDataTable;
        }

        public override DataView GetDataView()
        {
            sort = GetSort();
            rowFilter = GetRowFilter();

            // Only current rows are shown. When no table is loaded, the previous CurrentDataView,
            // possibly null, is returned unchanged.
            if (this.dataTable != null)
            {
                CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }
            return CurrentDataView;
        }

        public override void InitializeVariables()
        {
            InitializeCategoryInfo();

            SetProgramDirectory();
            SetCurrentEditionType();

            ThreadSets threadsets = new ThreadSets();

            // The parent ID is the brand ID field, which links each thread set to its brand in the
            // parent table.
            COLUMNNAME_PARENTID = threadsets.FIELD_THREADSETBRANDID;
            COLUMNNAME_ID = threadsets.FIELD_THREADSETID;
            // The row ID and the ID both point at the thread set ID column.
            COLUMNNAME_ROWID = threadsets.FIELD_THREADSETID;
            COLUMNNAME_NAME = threadsets.FIELD_THREADSETNAME;
            COLUMNNAME_DISPLAYNAME = threadsets.FIELD_THREADSETDISPLAYNAME;
            COLUMNNAME_DESCRIPTION = threadsets.FIELD_THREADSETDESCRIPTION;
            COLUMNNAME_ISDELETED = threadsets.FIELD_THREADSETISDELETED;

            CurrentIDFieldName = threadsets.FIELD_THREADSETID;
            CurrentParentIDFieldName = threadsets.FIELD_THREADSETBRANDID;
            CurrentGrandparentIDFieldName = "";

            InitializeColumnWidths();
            threadsets = null;
        }

        // Add from threads builder
        public override void AddRow(
                int rowIndex
                , int brandid
                , String name
                , String displayname
                , String description
                )
        {
            if (datagridController != null)
                datagridController.AddRow(brandid, name, displayname, description);

            // A rowIndex of -1 keeps the new row last. Otherwise the last row is moved to
            // rowIndex.
            if (CurrentDataView != null)
            {
                if (rowIndex == -1)
                {
                    // For example, with 5 rows the new row is at index 4, and that index is
                    // selected below.
                    rowIndex = CurrentDataView.Table.Rows.Count - 1;
                }
                else
                {
                    // For example, a rowIndex of 0 with 5 rows moves row 4 to the top, and index 0
                    // is then selected.
                    MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
                }
                // Adding new rows directly in the grid is turned off after each programmatic add.
                CurrentDataView.AllowNew = false;
            }
            // When CurrentDataView is null, the rowIndex passed in, including -1, reaches
            // SetCurrentRow unchanged.
            SetCurrentRow(rowIndex);
            IsDirty = true;
            resizeHeadingColumn();
            // The undo data is read after the new row is selected, so it holds that row. Undo and
            // redo carry the same string.
            string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
            string redoData = undoData;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, redoData);
        }

        // Update from threads builder
        public override void UpdateRow(
                int rowIndex
                , int threadsetid
                , int brandid
                , String name
                , String displayname
                , String description
                )
        {
            if (datagridController != null)
                datagridController.UpdateRow(threadsetid, brandid, name, displayname, description);
            // rowIndex is not used here. The undo data comes from whichever rows are selected when
            // the controller returns.
            IsDirty = true;
            resizeHeadingColumn();
            string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
            string redoData = undoData;
            // Updates are recorded under the add-row action index.
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, redoData);
        }


        public override void DeleteRow()
        {
            // The selection is captured before the delete so it can be undone.
            string undoData = getUndoDataForSelectedRows();
            ThreadSets threadsets = new ThreadSets();

            // With no current row, the controller is still called, with ID 0.
            int threadsetid = 0;
            if (CurrentDataRow != null)
            {
                // Throws if the ID cell is not numeric text.
                threadsetid = Convert.ToInt32(CurrentDataRow[threadsets.FIELD_THREADSETID].ToString());
            }
            // Any cell edit in the current row is ended before the controller removes the row.
            EndCellEditInItsRow();
            if (datagridController != null)
                datagridController.DeleteRow(threadsetid);
            BindAgainAtLastRowIfPast();
            // An empty string means no rows were selected, so no undo entry is recorded. IsDirty
            // is still set either way.
            if (undoData != "")
            {
                undoData = getUndoMetaData() + undoData;
                string redoData = undoData;
                AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, redoData);
            }
            threadsets = null;
            IsDirty = true;
        }

        public override void AddDefaultColumns()
        {
            // Column order here is the display order. The ID column is 30 wide, and the deleted
            // flag has width 0 so it stays in the row data but cannot be seen.
            this.AddColumn(Type.GetType("System.Int32"),
                false,
                COLUMNNAME_ID,
                "ID",
                "0",
                5,
                true,
                true,
                30,
                HorizontalAlignment.Right);
            this.AddColumn(Type.GetType("System.String"),
                false,
                COLUMNNAME_NAME,
                "Name",
                "",
                50,
                false,
                false,
                100,
                HorizontalAlignment.Left);
            // Display name and description are the columns that follow the name, matching the
            // fields mapped in InitializeVariables.
            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_DISPLAYNAME,
                "Display Name",
                "",
                50,
                false,
                false,
                100,
                HorizontalAlignment.Left);

            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_DESCRIPTION,
                "Description",
                "",
                200,
                false,
                false,
                200,
                HorizontalAlignment.Left);

            this.AddColumn(Type.GetType("System.Boolean"),
                true,
                COLUMNNAME_ISDELETED,
                "",
                "false",
                1,
                false,
                false,
                0,
                HorizontalAlignment.Center);

            this.AddTableStyle();
        }

        /// <summary>
        /// The status bar shows the formatted name, or an empty string when there is no attached
        /// current row.
        /// </summary>
        public override void SetStatusBar()
        {
            SetStatusBar(CurrentThreadThreadSetDisplayName);
        }
        #endregion
    }
}
