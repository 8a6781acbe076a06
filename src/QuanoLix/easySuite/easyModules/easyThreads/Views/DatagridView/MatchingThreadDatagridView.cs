/*
 * Shows the candidate matching threads for the thread selected in a parent charts grid, sorted by
 * percentage match, and lets the user choose one by double-clicking. The constructor builds the
 * grid and a MatchingThreadDatagridController, which supplies the data. Load takes the thread ID
 * from the parent grid's current row, sets the column names through InitializeVariables, then
 * loads, binds and configures the grid in steps behind a cancellable progress dialog.
 * Double-clicking a row passes its thread ID back to the parent grid's AddMatch at the parent's
 * current row and closes the hosting form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    /// <summary>
    /// Grid view of match results that works with a parent charts grid. It reads the parent's
    /// current row and progress dialog during Load, and writes a chosen match back to the parent on
    /// double-click.
    /// </summary>
    public class MatchingThreadDatagridView : IDatagridView
    {
        private const string MODULENAME = "MatchingThreadDatagridView.cs";

        /// <summary>
        /// Formatted thread name of the current row. It is empty when there is no current row or
        /// the row is detached, so SetStatusBar can always be called.
        /// </summary>
        public string CurrentDisplayName
        {
            get
            {
                string fullName = "";
                if (CurrentDataRow != null)
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        CommonFormatFunctions cff = new CommonFormatFunctions();
                        fullName = cff.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_THREADNAME].ToString());
                        cff = null;
                    }
                return fullName;
            }
        }

        // Constructor
        public MatchingThreadDatagridView(
                string tableName
                , SuiteStatusBar suitestatusbar
                , easyModule currentmodule
                , DataTable datatable
                )
        {
            // this call is required by the Component Designer
            //
            InitializeComponent();

            // set class values
            //
            TableName = tableName;
            // The status bar, module and table are stored before InitializeDatagridView runs, and
            // the controller receives the same arguments.
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            dataTable = datatable;
            CurrentChartType = ChartTypes.MatchingThread;

            // show datagrid listing
            //
            InitializeDatagridView();
            InitializeToolTip();

            // The controller is built after the grid is initialised, so the dgTableStyle handed to
            // it below is the one the grid has just set up.
            datagridController = new MatchingThreadDatagridController(tableName, suitestatusbar, currentmodule, datatable);
            // SetChartTypeID must run before its CurrentChartTypeID is copied into this view.
            datagridController.SetChartTypeID();
            CurrentChartTypeID = datagridController.CurrentChartTypeID;
            datagridController.dgTableStyle = this.dgTableStyle;
        }


        #region virtual methods
        /// <summary>
        /// Does nothing visible unless currentChartsDatagridView is set. Without it, only CurrentID
        /// and the column names are set up, and no data is bound.
        /// </summary>
        public override void Load()
        {
            // CurrentID changes only when the parent row has a thread ID column holding a number.
            // Otherwise the previous CurrentID is kept and used for the load.
            if (datagridController != null)
                if (this.currentChartsDatagridView != null)
                    if (this.currentChartsDatagridView.CurrentDataRow != null)
                        if (this.currentChartsDatagridView.CurrentDataRow.Table.Columns.Contains(this.currentChartsDatagridView.COLUMNNAME_THREADID))
                            if (datagridController.IsNumber(this.currentChartsDatagridView.CurrentDataRow[this.currentChartsDatagridView.COLUMNNAME_THREADID].ToString()))
                            {
                                CurrentID = Convert.ToInt32(this.currentChartsDatagridView.CurrentDataRow[this.currentChartsDatagridView.COLUMNNAME_THREADID].ToString());
                            }
            
            // The ID goes to the controller before InitializeVariables, so both sides work with
            // the same thread.
            if (datagridController != null)
                datagridController.CurrentID = CurrentID;
            InitializeVariables(CurrentID);

            // This default text is used when there is no controller to build a message for the
            // current ID.
            string progressMessage = "Retrieving Matches ... ";
            if (this.currentChartsDatagridView != null)
            {
                if (this.datagridController != null)
                    progressMessage = datagridController.GetProgressMessage(this.CurrentID);

                // A progress dialog left on the parent grid is reused. The finally block below
                // clears it, so each completed Load leaves none behind.
                if (this.currentChartsDatagridView.threadedProgressView == null)
                    this.currentChartsDatagridView.threadedProgressView = new ThreadedProgressViewForm();
                if (this.currentChartsDatagridView.threadedProgressView != null)
                {
                    this.currentChartsDatagridView.threadedProgressView.OpenProgress(0, 1, 7, progressMessage);
                    try
                    {
                    // The cancel flag is set again before every step, so each step is guarded only
                    // by the result of the most recent UpdateProgress call.
                    this.currentChartsDatagridView.isCancellingProgress = this.currentChartsDatagridView.threadedProgressView.UpdateProgress(progressMessage + "\n");
                    if (!this.currentChartsDatagridView.isCancellingProgress)
                    {
                        // Data loads only when the parent still has a current row. Otherwise
                        // CurrentDataView keeps its earlier value and that value is bound below.
                        if (datagridController != null)
                            if (this.currentChartsDatagridView.CurrentDataRow != null)
                                CurrentDataView = datagridController.Load(CurrentID);
                    }

                    this.currentChartsDatagridView.isCancellingProgress = this.currentChartsDatagridView.threadedProgressView.UpdateProgress(progressMessage + "\n");
                    if (!this.currentChartsDatagridView.isCancellingProgress)
                    {
                        // Columns are set before binding so the view is bound against the
                        // configured column layout.
                        SetColumns();
                    }

                    this.currentChartsDatagridView.isCancellingProgress = this.currentChartsDatagridView.threadedProgressView.UpdateProgress(progressMessage + "\n");
                    if (!this.currentChartsDatagridView.isCancellingProgress)
                    {
                        SetDataBinding(CurrentDataView, "");
                    }

                    this.currentChartsDatagridView.isCancellingProgress = this.currentChartsDatagridView.threadedProgressView.UpdateProgress(progressMessage + "\n");
                    if (!this.currentChartsDatagridView.isCancellingProgress)
                    {
                        // Locks the grid into a read-only pick list: no new rows, no navigation,
                        // and both scroll bars shown.
                        SetAllowNew(false);
                        AllowNavigation = false;
                        this.AllowDrop = true;
                        this.Dock = DockStyle.None;
                        HorizScrollBar.Visible = true;
                        VertScrollBar.Visible = true;
                    }

                    this.currentChartsDatagridView.isCancellingProgress = this.currentChartsDatagridView.threadedProgressView.UpdateProgress(progressMessage + "\n");
                    if (!this.currentChartsDatagridView.isCancellingProgress)
                    {
                        EnableMenuItems();
                    }
                    // Resetting to the first row and clearing IsDirty happen even after a cancel,
                    // so the grid never opens marked as changed.
                    ScrollToRow(0);
                    SetCurrentRow(0);
                    IsDirty = false;
                    }
                    finally
                    {
                        // Closing and clearing the dialog in finally means an exception in any
                        // step still removes the progress window.
                        this.currentChartsDatagridView.threadedProgressView.CloseProgress();
                        this.currentChartsDatagridView.threadedProgressView = null;
                    }
                }
            }
        }


        /// <summary>
        /// Reloads the table from the controller each time. With no controller, the previously
        /// stored table is returned unchanged.
        /// </summary>
        public override DataTable GetDataTable()
        {
            if (datagridController != null)
                dataTable = datagridController.SetData();
            return dataTable;
        }

        /// <summary>
        /// Match results have no parent table, so this always clears parentDataTable and returns
        /// null.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            parentDataTable = null;
            return parentDataTable;
        }


        /// <summary>
        /// No row filter is applied; only the sort from GetSort. If dataTable is null, the last
        /// CurrentDataView is returned as is.
        /// </summary>
        public override DataView GetDataView()
        {
            sort = GetSort();
            rowFilter = "";

            if (this.dataTable != null)
            {
                CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }
            return CurrentDataView;
        }

        /// <summary>
        /// Puts the best matches first. For example, the percentage field name plus " DESC" gives a
        /// 95 row before a 60 row. If the table lacks that column, the sort is empty and the
        /// table's own order is kept.
        /// </summary>
        public override String GetSort()
        {
            String strSort = "";

            MatchingThreads matchingThreads = new MatchingThreads();

            if (dataTable != null)
                if (dataTable.Columns.Contains(matchingThreads.FIELD_MATCHINGTHREADPERCENTAGEMATCH))
                    strSort = matchingThreads.FIELD_MATCHINGTHREADPERCENTAGEMATCH + " DESC";
            matchingThreads = null;

            return strSort;
        }


        /// <summary>
        /// Maps the base class's column name properties onto the matching-thread fields. This must
        /// run before InitializeColumnWidths, the display-name lookup and the double-click handler
        /// use them.
        /// </summary>
        public override void InitializeVariables(int currentID)
        {
            MatchingThreads matchingThreads = new MatchingThreads();
            
            InitializeCategoryInfo();

            SetProgramDirectory();
            SetCurrentEditionType();
            
            // The ID, row ID and row number names all point to the matching-thread ID field, while
            // CurrentIDFieldName below points to the matched thread's ID.
            COLUMNNAME_PARENTID = matchingThreads.FIELD_MATCHINGTHREADBRANDID;
            COLUMNNAME_ID = matchingThreads.FIELD_MATCHINGTHREADID;
            COLUMNNAME_ROWID = matchingThreads.FIELD_MATCHINGTHREADID;
            COLUMNNAME_ROWNUMBER = matchingThreads.FIELD_MATCHINGTHREADID;
            // These literal names must equal the column names in the table the controller returns.
            // For example, CurrentDisplayName reads the column named by COLUMNNAME_THREADNAME.
            COLUMNNAME_THREADID = "THREADID";
            COLUMNNAME_BRANDID = matchingThreads.FIELD_MATCHINGTHREADBRANDID;
            COLUMNNAME_THREADTYPEID = "MATCHINGTHREADBRANDID";
            COLUMNNAME_THREADBRANDDISPLAYNAME = "BRANDDISPLAYNAME";
            COLUMNNAME_THREADSWATCH = "THREADSWATCH";
            COLUMNNAME_THREADCOLOR = "THREADCOLOR";
            COLUMNNAME_THREADNAME = "THREADNAME";
            COLUMNNAME_THREADRED = "RED";
            COLUMNNAME_THREADGREEN = "GREEN";
            COLUMNNAME_THREADBLUE = "BLUE";
            COLUMNNAME_THREADCOLORFAMILYID = "COLORFAMILYID";
            COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
            COLUMNNAME_ISININVENTORY = "ISININVENTORY";
            COLUMNNAME_INVENTORYAMOUNT = "INVENTORYAMOUNT";
            COLUMNNAME_INVENTORYLOCATION = "INVENTORYLOCATION";
            COLUMNNAME_INVENTORYNOTES = "INVENTORYNOTES";


            CurrentIDFieldName = matchingThreads.FIELD_MATCHINGTHREADTHREADID;
            CurrentParentIDFieldName = matchingThreads.FIELD_MATCHINGTHREADBRANDID;
            CurrentGrandparentIDFieldName = "";

            // Widths are set only after every column name above is assigned.
            InitializeColumnWidths();

            Threads threads = new Threads();
            CurrentID = currentID;
            threads = null;
            matchingThreads = null;
        }


        /// <summary>
        /// Double-click completes the pick. The selected row's thread ID is passed to the parent
        /// grid's AddMatch for the parent's current row, and then the window is closed.
        /// </summary>
        public override void dataGrid_DoubleClick(Object sender, EventArgs e)
        {
            MatchingThreads matchingThreads = new MatchingThreads();
            Threads threads = new Threads();

            if (currentChartsDatagridView != null)
            {
                DataRow currentThreadsetCurrentDataRow = currentChartsDatagridView.CurrentDataRow;
                DataRow currentCurrentDataRow = CurrentDataRow;

                // The ID is read through Threads.FIELD_THREADID, so the result table must have
                // that column with a numeric value, or Convert.ToInt32 throws.
                int threadid = Convert.ToInt32(currentCurrentDataRow[threads.FIELD_THREADID].ToString());
                
                currentChartsDatagridView.AddMatch(currentChartsDatagridView.CurrentRowIndex, threadid);

                // The grid must sit directly on a Form, because its Parent is cast to Form and
                // closed.
                Form thisForm = (Form)this.Parent;
                thisForm.Close();
            }
            matchingThreads = null;
            threads = null;
        }


        /// <summary>
        /// Each AddColumn call takes the column type, name, heading, default value and alignment
        /// along with further settings. AddTableStyle runs once, after every column has been added.
        /// </summary>
        public override void AddDefaultColumns()
        {
            this.AddColumn(Type.GetType("System.Int32"),
                true,
                COLUMNNAME_ROWNUMBER,
                "ID",
                "",
                10,
                true,
                true,
                65,
                HorizontalAlignment.Right);
            // The thread ID and thread type ID columns have empty headings and a 0 in the ninth
            // argument, unlike the headed columns.
            this.AddColumn(Type.GetType("System.Int32"),
                false,
                COLUMNNAME_THREADID,
                "",
                "0",
                5,
                true,
                false,
                0,
                HorizontalAlignment.Right);
            this.AddColumn(Type.GetType("System.Int32"),
                false,
                COLUMNNAME_THREADTYPEID,
                "",
                "0",
                5,
                true,
                false,
                0,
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
                COLUMNNAME_THREADBRANDDISPLAYNAME,
                "Brand",
                "",
                100,
                true,
                false,
                100,
                HorizontalAlignment.Left);
            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_THREADCOLOR,
                "Color",
                "",
                50,
                true,
                false,
                40,
                HorizontalAlignment.Left);

            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_THREADNAME,
                "Name",
                "",
                100,
                true,
                false,
                90,
                HorizontalAlignment.Left);
            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME,
                "Color Family",
                "",
                50,
                true,
                false,
                100,
                HorizontalAlignment.Left);
            // Percentage Match is the column GetSort orders by, highest first.
            this.AddColumn(Type.GetType("System.Decimal"),
                true,
                COLUMNNAME_MATCHTHREADPERCENTAGEMATCH,
                "Percentage Match",
                "0",
                50,
                true,
                false,
                100,
                HorizontalAlignment.Right);
            this.AddColumn(Type.GetType("System.Boolean"),
                true,
                COLUMNNAME_ISININVENTORY,
                "In Inventory?",
                "false",
                1,
                true,
                false,
                70,
                HorizontalAlignment.Center);
            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_INVENTORYAMOUNT,
                "Amount",
                "0",
                100,
                true,
                false,
                50,
                HorizontalAlignment.Right);
            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_INVENTORYLOCATION,
                "Location",
                "",
                100,
                true,
                false,
                100,
                HorizontalAlignment.Left);
            this.AddColumn(Type.GetType("System.String"),
                true,
                COLUMNNAME_INVENTORYNOTES,
                "Notes",
                "",
                255,
                true,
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
        /// Shows the current row's formatted thread name, or an empty string when there is no row.
        /// </summary>
        public override void SetStatusBar()
        {
            SetStatusBar(CurrentDisplayName);
        }

        #endregion

        /// <summary>
        /// Passes the edit to the controller. It returns false whatever the controller does,
        /// because rowWasUpdated is never changed.
        /// </summary>
        private Boolean updateColumn(
            DataRow dataRow,
            String columnName,
            String columnValue
            )
        {
            Boolean rowWasUpdated = false;


            if (datagridController != null)
            {
                datagridController.UpdateColumn(dataRow, columnName, columnValue);
            }
            return rowWasUpdated;
        }
    }
}
