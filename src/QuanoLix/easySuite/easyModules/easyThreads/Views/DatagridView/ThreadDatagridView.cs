/*
 * Shows and edits the full list of threads, with brands as the parent table. Both tables are
 * loaded through the Threads and Brands data classes rather than through the controller. Adds,
 * updates and deletes from the threads builder are forwarded to a ThreadDatagridController. The
 * view then repositions the row, marks itself dirty and records an undo/redo entry built from the
 * selected rows. InitializeVariables maps the base class's column name properties to the thread
 * fields that the columns, display name and delete logic read.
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
    /// Editable thread grid whose changes go through ThreadDatagridController and are recorded in
    /// the base class's undo/redo list.
    /// </summary>
    public class ThreadDatagridView : IDatagridView
    {
        private const string MODULENAME = "ThreadDatagridView.cs";

        /// <summary>
        /// Formatted name of the current row. It is empty when there is no current row, the row is
        /// detached, or the table has no name column.
        /// </summary>
        public string CurrentThreadThreadDisplayName
        {
            get
            {
                string threadDisplayName = "";
                if (CurrentDataRow != null)
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                        if (CurrentDataRow.Table.Columns.Contains(COLUMNNAME_NAME))
                        {
                            CommonFormatFunctions cff = new CommonFormatFunctions();
                            threadDisplayName = cff.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                            cff = null;
                        }
                return threadDisplayName;
            }
        }

        // Constructor
        public ThreadDatagridView(
                string tableName
                , SuiteStatusBar suitestatusbar
                , easyModule currentmodule
                )
        {
            // this call is required by the Component Designer
            //
            InitializeComponent();

            // set class values
            //
            Brands brands = new Brands();
            // The table names come from the data classes, not from the tableName argument, which
            // is passed only to the controller.
            Threads threads = new Threads();

            TableName = threads.TABLE_NAME;
            ParentTableName = brands.TABLE_NAME;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            CurrentChartType = ChartTypes.Threads;

            // show datagrid listing
            //
            InitializeDatagridView();
            InitializeToolTip();

            brands = null;
            threads = null;

            // Created after InitializeDatagridView, so the dgTableStyle copied to it below is the
            // grid's current style.
            datagridController = new ThreadDatagridController(tableName, suitestatusbar, currentmodule);
            datagridController.SetChartTypeID();
            CurrentChartTypeID = datagridController.CurrentChartTypeID;
            datagridController.dgTableStyle = this.dgTableStyle;
        }


        #region virtual methods
        /// <summary>
        /// Loads all threads afresh on each call and names both the table and the view after the
        /// thread table. SetControllerDataTable runs last, once dataTable and its name are in
        /// place.
        /// </summary>
        public override DataTable GetDataTable()
        {
            Threads threads = new Threads();

            dataTable = threads.Load();
            dataTable.TableName = threads.TABLE_NAME;
            TableName = threads.TABLE_NAME;

            SetControllerDataTable();

            return dataTable;
        }

        /// <summary>
        /// Brands are the parent table. The loaded table is renamed to the brand table name before
        /// it is returned.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            Brands brands = new Brands();
            parentDataTable = brands.Load(true);
            parentDataTable.TableName = brands.TABLE_NAME;
            return parentDataTable;
        }

        /// <summary>
        /// Unlike the match view, this applies a row filter from GetRowFilter as well as the sort.
        /// If dataTable is null, the last CurrentDataView is returned.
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
        /// Sets the column name properties from the Threads field constants. It must run before
        /// InitializeColumnWidths, AddDefaultColumns and the display-name lookup use them.
        /// </summary>
        public override void InitializeVariables()
        {
            InitializeCategoryInfo();
            SetProgramDirectory();
            SetCurrentEditionType();

            Threads threads = new Threads();

            // Parent ID and brand ID share one field, and name and thread name share another. This
            // lets the base class and this view address the same columns under either name.
            COLUMNNAME_PARENTID = threads.FIELD_THREADBRANDID;
            COLUMNNAME_BRANDID = threads.FIELD_THREADBRANDID;
            COLUMNNAME_ID = threads.FIELD_THREADID;
            COLUMNNAME_ROWID = threads.FIELD_THREADID;
            COLUMNNAME_THREADCOLORFAMILYID = threads.FIELD_THREADCOLORFAMILYID;
            COLUMNNAME_NAME = threads.FIELD_THREADNAME;
            COLUMNNAME_THREADNAME = threads.FIELD_THREADNAME;
            COLUMNNAME_THREADCOLOR = threads.FIELD_THREADCOLOR;
            COLUMNNAME_THREADRED = threads.FIELD_RED;
            COLUMNNAME_THREADGREEN = threads.FIELD_GREEN;
            COLUMNNAME_THREADBLUE = threads.FIELD_BLUE;
            COLUMNNAME_THREADSWATCH = threads.FIELD_THREADSWATCH;
            COLUMNNAME_THREADISVARIEGATED = threads.FIELD_THREADISVARIEGATED;
            COLUMNNAME_ISDELETED = threads.FIELD_THREADISDELETED;

            CurrentIDFieldName = threads.FIELD_THREADID;
            CurrentParentIDFieldName = threads.FIELD_THREADBRANDID;
            CurrentGrandparentIDFieldName = "";

            InitializeColumnWidths();
            threads = null;
        }

        // Add from threads builder
        public override void AddRow(
                int rowIndex
                , int brandid
                , String name
                , String color
                , int colorfamilyid
                , int red
                , int green
                , int blue
                , String swatch
                , Boolean isvariegated
                )
        {
            // The controller appends the new thread. A rowIndex of -1 means leave it at the end.
            // Any other index moves the new last row there: with 6 rows after the add and rowIndex
            // 2, MoveRow(5, 2) runs and row 2 becomes current.
            if (datagridController != null)
                datagridController.AddRow(brandid, name, color, colorfamilyid, red, green, blue, swatch, isvariegated);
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
            // The row is selected before the undo data is read, so getUndoDataForSelectedRows
            // captures the new row.
            SetCurrentRow(rowIndex);
            IsDirty = true;
            resizeHeadingColumn();
            string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
            string redoData = undoData;
            // Undo and redo get the same text: metadata plus the selected rows' data as they stand
            // after the add.
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, redoData);
        }

        // Update from threads builder
        public override void UpdateRow(
                int rowIndex
                , int threadid
                , int brandid
                , String name
                , String color
                , int colorfamilyid
                , int red
                , int green
                , int blue
                , String swatch
                , Boolean isvariegated
                )
        {
            // The controller locates the row by threadid. The undo entry below is built from the
            // selected rows after the update has been applied.
            if (datagridController != null)
                datagridController.UpdateRow(threadid, brandid, name, color, colorfamilyid, red, green, blue, swatch, isvariegated);
            IsDirty = true;
            resizeHeadingColumn();
            string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
            string redoData = undoData;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, redoData);
        }


        /// <summary>
        /// Deletes the current thread through the controller, passing its brand ID, thread ID and
        /// inventory flag.
        /// </summary>
        public override void DeleteRow()
        {
            CommonConvertFunctions ccf = new CommonConvertFunctions();
            // Undo data is captured before anything is deleted, while the selected rows still hold
            // their values.
            string undoData = getUndoDataForSelectedRows();

            Threads threads = new Threads();

            if (CurrentDataRow != null)
            {
                // The thread ID is read through COLUMNNAME_THREADID, and the brand ID and
                // inventory flag come straight from the Threads fields. A non-numeric ID or brand
                // makes Convert.ToInt32 throw.
                int threadid = Convert.ToInt32(CurrentDataRow[COLUMNNAME_THREADID].ToString());
                int brandid = Convert.ToInt32(CurrentDataRow[threads.FIELD_THREADBRANDID].ToString());
                bool isinventory = ccf.ConvertStringToBoolean(CurrentDataRow[threads.FIELD_ISININVENTORY].ToString());
                // A pending cell edit is ended first, so it does not target a row that is about to
                // be removed.
                EndCellEditInItsRow();
                if (datagridController != null)
                    datagridController.DeleteRow(brandid, threadid, isinventory);
            }
            // Rebinds when the current position is past the last row after the delete.
            BindAgainAtLastRowIfPast();
            // An undo entry is added only when selected-row data was captured. IsDirty is set
            // either way.
            if (undoData != "")
            {
                undoData = getUndoMetaData() + undoData;
                string redoData = undoData;
                AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, redoData);
            }
            threads = null;
            ccf = null;
            IsDirty = true;
        }

        /// <summary>
        /// Adds the ID column first and the deleted flag last. AddTableStyle runs once after every
        /// AddColumn call.
        /// </summary>
        public override void AddDefaultColumns()
        {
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
                true,
                COLUMNNAME_THREADSWATCH,
                "Swatch",
                "",
                100,
                true,
                false,
                50,
                HorizontalAlignment.Center);
            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_THREADCOLOR,
                "Color",
                "",
                100,
                false,
                false,
                40,
                HorizontalAlignment.Left);
            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_THREADNAME,
                "Name",
                "",
                100,
                false,
                false,
                90,
                HorizontalAlignment.Left);
            // The colour family ID column has an empty heading and a 0 in the ninth argument.
            this.AddColumn(Type.GetType("System.Int32"),
                true,
                COLUMNNAME_THREADCOLORFAMILYID,
                "",
                "0",
                10,
                false,
                false,
                0,
                HorizontalAlignment.Left);
            this.AddColumn(Type.GetType("System.Int32"),
                false,
                COLUMNNAME_THREADRED,
                "Red",
                "0",
                5,
                false,
                false,
                50,
                HorizontalAlignment.Right);
            this.AddColumn(Type.GetType("System.Int32"),
                false,
                COLUMNNAME_THREADGREEN,
                "Green",
                "0",
                5,
                false,
                false,
                50,
                HorizontalAlignment.Right);
            this.AddColumn(Type.GetType("System.Int32"),
                false,
                COLUMNNAME_THREADBLUE,
                "Blue",
                "0",
                5,
                false,
                false,
                50,
                HorizontalAlignment.Right);
            this.AddColumn(Type.GetType("System.Boolean"),
                false,
                COLUMNNAME_THREADISVARIEGATED,
                "Variegated?",
                "false",
                1,
                false,
                false,
                70,
                HorizontalAlignment.Center);
            this.AddColumn(Type.GetType("System.Boolean"),
                true,
                COLUMNNAME_ISININVENTORY,
                "In Inventory?",
                "false",
                1,
                false,
                false,
                70,
                HorizontalAlignment.Center);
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
        /// Shows the current thread's formatted name, which is empty when there is no usable row.
        /// </summary>
        public override void SetStatusBar()
        {
            SetStatusBar(CurrentThreadThreadDisplayName);
        }

        #endregion
    }
}
