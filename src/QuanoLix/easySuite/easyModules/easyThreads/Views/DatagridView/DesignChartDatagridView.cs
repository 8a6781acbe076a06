/*
 * Shows the threads of one design chart as a grid in which each row pairs a thread with an
 * optional matching thread and inventory details. Load fixes the order of work: field names are
 * set, the thread rows and the parent chart row are loaded, columns and a filtered, sorted view
 * are built and handed to the controller, and only then is the grid bound. Every edit (adding a
 * row, adding, setting or removing a match, deleting) goes through DesignChartDatagridController.
 * The view then reselects rows, marks itself dirty and, except in SetMatch, records an undo entry
 * from row snapshots. The sort expression and the embedded image are read from the first row of
 * the parent table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    public class DesignChartDatagridView : IDatagridView
    {
        #region Constants
        private const string MODULENAME = "DesignChartDatagridView.cs";
        #endregion

        #region Properties

        /// <summary>
        /// Brand name of the current row, passed through the display formatter. It is empty when
        /// there is no current row or the row is detached.
        /// </summary>
        public string CurrentThreadBrandDisplayName
        {
            get
            {
                string currentThreadBrandDisplayName = "";
                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
                        currentThreadBrandDisplayName = commonFormatFunctions.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_THREADBRANDDISPLAYNAME].ToString());
                        commonFormatFunctions = null;
                    }
                }
                return currentThreadBrandDisplayName;
            }
        }

        /// <summary>
        /// Like the getters that follow, this returns the raw field text without display
        /// formatting, and an empty string when there is no current row or the row is detached.
        /// </summary>
        public string CurrentThreadColor
        {
            get
            {
                string currentThreadColor = "";
                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        currentThreadColor = CurrentDataRow[COLUMNNAME_THREADCOLOR].ToString();
                    }
                }
                return currentThreadColor;
            }
        }

        public string CurrentThreadName
        {
            get
            {
                string currentThreadName = "";
                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        currentThreadName = CurrentDataRow[COLUMNNAME_THREADNAME].ToString();
                    }
                }
                return currentThreadName;
            }
        }

        /// <summary>
        /// The match getters read the columns that InitializeVariables maps to the DAO's MATCH
        /// fields.
        /// </summary>
        public string CurrentMatchThreadBrandDisplayName
        {
            get
            {
                string currentThreadBrandDisplayName = "";
                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        currentThreadBrandDisplayName = CurrentDataRow[COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME].ToString();
                    }
                }
                return currentThreadBrandDisplayName;
            }
        }

        public string CurrentMatchThreadColor
        {
            get
            {
                string currentThreadColor = "";
                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        currentThreadColor = CurrentDataRow[COLUMNNAME_MATCHTHREADCOLOR].ToString();
                    }
                }
                return currentThreadColor;
            }
        }

        public string CurrentMatchThreadName
        {
            get
            {
                string currentThreadName = "";
                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        currentThreadName = CurrentDataRow[COLUMNNAME_MATCHTHREADNAME].ToString();
                    }
                }
                return currentThreadName;
            }
        }

        #endregion

        /// <summary>
        /// Same setup order as the other grid views: view state first, then the controller, which
        /// is given the view's dgTableStyle. CurrentChartTypeID is valid only after the
        /// controller's SetChartTypeID has run.
        /// </summary>
        public DesignChartDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule) : base()
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            CurrentChartType = ChartTypes.DesignChart;
            InitializeDatagridView();
            InitializeToolTip();
            datagridController = new DesignChartDatagridController(tableName, suitestatusbar, currentmodule);
            datagridController.SetChartTypeID();
            CurrentChartTypeID = datagridController.CurrentChartTypeID;
            datagridController.dgTableStyle = dgTableStyle;
        }

        #region Methods

        /// <summary>
        /// Loads the given chart index with chart ID 0.
        /// </summary>
        public override void Load(int chartindex)
        {
            int currentchartid = 0;
            Load(currentchartid, chartindex);
        }

        /// <summary>
        /// isLoading stays true while the grid fills, so the IsDirty checks in AddRow and SetMatch
        /// do not fire, and IsDirty is forced back to false at the end. The controller is given
        /// currentFilePath before its own InitializeVariables runs. This view's InitializeVariables
        /// must run before GetRowFilter and SetColumns, which read the field names it sets.
        /// CurrentGrandparentID takes the chart index.
        /// </summary>
        public override void Load(int chartid, int chartindex)
        {
            isLoading = true;
            if(datagridController != null)
            {
                datagridController.currentFilePath = currentFilePath;
                datagridController.InitializeVariables();
            }

            InitializeVariables();
            CurrentChartID = chartid;
            CurrentChartIndex = chartindex;
            CurrentGrandparentID = chartindex;
            dataTable = GetDataTable();
            // The parent table has to exist before GetDataView, because GetSort reads the sort
            // expression from the parent's first row.
            parentDataTable = GetParentDataTable();
            SetColumns();
            CurrentDataView = GetDataView();
            // The controller is handed the very tables and view that the grid is bound to, so its
            // edits act on the rows the grid shows.
            if(datagridController != null)
            {
                datagridController.CurrentChartID = CurrentChartID;
                datagridController.CurrentChartIndex = CurrentChartIndex;
                datagridController.CurrentGrandparentID = CurrentGrandparentID;
                datagridController.dataTable = dataTable;
                datagridController.parentDataTable = parentDataTable;
                datagridController.CurrentDataView = CurrentDataView;
            }
            // New-row entry is turned off on the grid, so rows can be added only through the
            // AddRow methods.
            SetDataBinding(CurrentDataView, "");
            SetAllowNew(false);
            AllowNavigation = false;
            this.Dock = System.Windows.Forms.DockStyle.None;
            HorizScrollBar.Visible = true;
            VertScrollBar.Visible = true;
            ScrollToRow(0);
            ResetRowIDs();
            isLoading = false;
            setRowsToMinimumHeight();
            IsDirty = false;
        }

        /// <summary>
        /// Loads the chart's thread rows for currentChartViewID and CurrentChartIndex from
        /// currentFilePath. When the module returns an inventory table, the overload that takes it
        /// is used; otherwise the load runs without it.
        /// </summary>
        public override DataTable GetDataTable()
        {
            DesignChartThreads designChartThreads = new DesignChartThreads();
            DataTable inventorydatatable = currentModule.GetInventoryDataTable();

            if (inventorydatatable == null)
            {
                dataTable = designChartThreads.Load(currentChartViewID, CurrentChartIndex, currentFilePath, false);
            }
            else
            {
                dataTable = designChartThreads.Load(inventorydatatable, currentChartViewID, CurrentChartIndex, currentFilePath, false);
            }
            dataTable.TableName = designChartThreads.TABLE_NAME;
            TableName = designChartThreads.TABLE_NAME;

            SetControllerDataTable();
            return dataTable;
        }

        /// <summary>
        /// The parent table is loaded only while parentDataTable is null and is reused on later
        /// calls. The embedded image is re-read on every call, and with no parent rows
        /// currentEmbeddedImage keeps its previous value.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            DesignCharts designCharts = new DesignCharts();
            if (parentDataTable == null)
            {
                designCharts.currentChartViewID = CurrentChartID;
                parentDataTable = designCharts.Load();
                parentDataTable.TableName = designCharts.TABLE_NAME;
            }
            if(parentDataTable.Rows.Count > 0)
            {
                currentEmbeddedImage = parentDataTable.Rows[0][designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString();
            }
            designCharts = null;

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

        /// <summary>
        /// Returns the sort expression stored in the first parent row. The result is empty when
        /// there is no parent table, no row or no sort column, which leaves the view unsorted.
        /// </summary>
        public override string GetSort()
        {
            string sort = "";
            DesignCharts designCharts = new DesignCharts();
            if (parentDataTable != null)
            {
                if (parentDataTable.Rows.Count > 0)
                {
                    if (parentDataTable.Columns.Contains(designCharts.FIELD_DESIGNCHARTSORT))
                    {
                        sort = parentDataTable.Rows[0][designCharts.FIELD_DESIGNCHARTSORT].ToString();
                    }
                }
            }
            designCharts = null;
            return sort;
        }

        /// <summary>
        /// Hides rows whose deleted flag is true, and Convert lets the flag compare as a Boolean.
        /// Without that column the filter is empty and all current rows show.
        /// </summary>
        public override string GetRowFilter()
        {
            string filter = "";
            DesignChartThreads designChartThreads = new DesignChartThreads();
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(designChartThreads.FIELD_DESIGNCHARTTHREADISDELETED))
                {
                    filter = "Convert(" + designChartThreads.FIELD_DESIGNCHARTTHREADISDELETED + ", 'System.Boolean') = false";
                }
            }
            designChartThreads = null;
            return filter;
        }

        /// <summary>
        /// COLUMNNAME_ROWNUMBER is a literal rather than a DAO field. AddDefaultColumns uses it for
        /// the Color Stop column and builds the two INTERNAL column names from it. The ID and row
        /// ID slots both take the thread ID field.
        /// </summary>
        public override void InitializeVariables()
        {
            SetProgramDirectory();
            SetCurrentEditionType();

            DesignChartThreads designChartThreads = new DesignChartThreads();
            COLUMNNAME_ID = designChartThreads.FIELD_DESIGNCHARTTHREADID;
            COLUMNNAME_ROWID = designChartThreads.FIELD_DESIGNCHARTTHREADID;
            COLUMNNAME_ROWNUMBER = "DESIGNCHARTTHREADROWNUMBER";
            COLUMNNAME_BRANDID = designChartThreads.FIELD_DESIGNCHARTTHREADBRANDID;

            COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME = designChartThreads.FIELD_MATCHBRANDNAME;            
            COLUMNNAME_MATCHSWATCH = designChartThreads.FIELD_MATCHTHREADSWATCH;
            COLUMNNAME_MATCHTHREADCOLOR = designChartThreads.FIELD_MATCHTHREADCOLOR;
            COLUMNNAME_MATCHTHREADNAME = designChartThreads.FIELD_MATCHTHREADNAME;
            COLUMNNAME_MATCHCOLORFAMILYID = designChartThreads.FIELD_MATCHTHREADCOLORFAMILYID;
            COLUMNNAME_MATCHCOLORFAMILYDISPLAYNAME = designChartThreads.FIELD_MATCHTHREADCOLORFAMILYNAME;

            COLUMNNAME_ISDELETED = designChartThreads.FIELD_DESIGNCHARTTHREADISDELETED;
            CurrentIDFieldName = designChartThreads.FIELD_DESIGNCHARTTHREADID;
            CurrentParentIDFieldName = designChartThreads.FIELD_DESIGNCHARTTHREADDESIGNCHARTID;

            InitializeColumnWidths();

            columns = new Columns();
            designChartThreads = null;
        }

        /// <summary>
        /// Each scroll re-aligns the heading by running resizeHeadingColumn.
        /// </summary>
        public override void dataGrid_Scroll(object sender, EventArgs e)
        {
            resizeHeadingColumn();
        }

        /// <summary>
        /// The heading is laid out by the module's Form_Resize handler, which is called with a new
        /// object and new EventArgs. Nothing happens when no module is set.
        /// </summary>
        public override void resizeHeadingColumn()
        {
            if (currentModule != null)
            {
                currentModule.Form_Resize(new object(), new EventArgs());
            }
        }

        /// <summary>
        /// Looks up the thread's brand through the controller (0 when there is no controller) and
        /// appends the row after the rows currently visible.
        /// </summary>
        public override void AddRow(int threadid)
        {
            int brandid = 0;
            int currentrowcount;

            if (datagridController != null)
            {
                brandid = datagridController.GetBrandID(threadid);
            }
            currentrowcount = 0;
            if (CurrentDataView != null)
            {
                currentrowcount = CurrentDataView.Count;
            }
            AddRow(currentrowcount, brandid, threadid);
        }

        public override void AddRow(int brandid, int threadid)
        {
            int currentrowcount = 0;
            if (CurrentDataView != null)
            {
                currentrowcount = CurrentDataView.Count;
            }
            AddRow(currentrowcount, brandid, threadid);
        }

        /// <summary>
        /// The controller adds the row, and the new row is taken to be the last one in the view, at
        /// Count - 1. Example: with 4 visible rows and rowIndex 1, the count becomes 5 and
        /// MoveRow(4, 1) places the row second. The overloads above pass the old count, 4, so
        /// MoveRow(4, 4) leaves the row where it is. The view's AllowNew is switched off again
        /// after every add.
        /// </summary>
        public override void AddRow(int rowIndex, int brandid, int threadid)
        {
            int newrowindex;
            string rowdata;
            string currrowdata;

            if (datagridController != null)
            {
                datagridController.AddRow(brandid, threadid);
            }

            if (CurrentDataView != null)
            {
                newrowindex = CurrentDataView.Count - 1;
                if (rowIndex == -1)
                {
                    rowIndex = CurrentDataView.Count - 1;
                }
                else
                {
                    MoveRow(newrowindex, rowIndex);
                }
                CurrentDataView.AllowNew = false;
            }
            SetCurrentRow(rowIndex);
            // Rows added while isLoading is true leave the grid clean.
            if (!isLoading)
            {
                IsDirty = true;
            }
            resizeHeadingColumn();

            // The snapshot is taken after the new row is selected and serves as both the before
            // and the after data of the undo entry.
            rowdata = getUndoMetaData() + getUndoDataForSelectedRows();
            currrowdata = rowdata;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, rowdata, currrowdata);
            EnableMenuItems();
        }

        /// <summary>
        /// Targets the last visible row, Count - 1, which is -1 when the view is empty or null.
        /// </summary>
        public override void AddMatch(int matchthreadid)
        {
            int currentrowcount = 0;

            if (CurrentDataView != null)
            {
                currentrowcount = CurrentDataView.Count;
            }
            AddMatch(currentrowcount - 1, matchthreadid);
        }

        public override void AddMatch(int rowIndex, int matchthreadid)
        {
            int matchbrandid = 0;

            if (datagridController != null)
            {
                matchbrandid = datagridController.GetBrandID(matchthreadid);
            }
            AddMatch(rowIndex, matchthreadid, matchbrandid);
        }

        /// <summary>
        /// Selection is cleared first so that the snapshots and the edit cover only the target row.
        /// The row's own IDs and its previous match ID are passed so the controller can replace the
        /// old match. The before snapshot is taken before the controller change and the after
        /// snapshot after it. When there is no current row, nothing is changed, but EnableMenuItems
        /// still runs.
        /// </summary>
        public override void AddMatch(int rowIndex, int matchthreadid, int matchbrandid)
        {
            UnselectAllRows();
            SetCurrentRow(rowIndex);
            if (CurrentDataRow != null)
            {
                string prevrowdata = getUndoDataForSelectedRows();

                DesignChartThreads designChartThreads = new DesignChartThreads();
                int designchartthreadid = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADID].ToString());
                int threadid = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADTHREADID].ToString());
                int brandid = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADBRANDID].ToString());
                int matchthreadidprev = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString());

                if (datagridController != null)
                {
                    datagridController.SetMatch(designchartthreadid, threadid, brandid, matchthreadid, matchbrandid, matchthreadidprev);
                }
                IsDirty = true;
                prevrowdata = getUndoMetaData() + prevrowdata;

                string currrowdata = getUndoMetaData() + getUndoDataForSelectedRows();

                AddToUndoRedoList(undoRedo_ActionIndex_AddMatch, prevrowdata, currrowdata);

                designChartThreads = null;
            }
            EnableMenuItems();
        }

        /// <summary>
        /// The snapshot is taken before SetCurrentSelectedRows and the controller change, and it
        /// serves as both the before and the after data. With nothing selected, no undo entry is
        /// recorded, but the grid is still marked dirty.
        /// </summary>
        public override void RemoveMatch()
        {
            string prevrowdata = getUndoDataForSelectedRows();

            SetCurrentSelectedRows();
            if (datagridController != null)
            {
                datagridController.RemoveMatch();
            }
            if(prevrowdata != "")
			{
                prevrowdata = getUndoMetaData() + prevrowdata;
                string currrowdata = prevrowdata;

                AddToUndoRedoList(undoRedo_ActionIndex_RemoveMatch, prevrowdata, currrowdata);
            }
            IsDirty = true;
            EnableMenuItems();
        }
        /// <summary>
        /// Narrows the selection to the one given row before removing its match.
        /// </summary>
        public override void RemoveMatch(int rowIndex)
        {
            UnselectAllRows();
            SetCurrentRow(rowIndex);
            RemoveMatch();
        }

        /// <summary>
        /// Looks up the match thread's brand through the controller (0 when there is no controller)
        /// and passes it on.
        /// </summary>
        public override void SetMatch(int rowIndex, int threadid)
        {
            int matchbrandid = 0;

            if (datagridController != null)
            {
                matchbrandid = datagridController.GetBrandID(threadid);
            }
            SetMatch(rowIndex, threadid, matchbrandid);
        }

        /// <summary>
        /// Unlike AddMatch, this records no undo entry and does not clear the selection before the
        /// change. After the controller updates the row, the grid is redrawn. The saved row index
        /// is then restored by moving to row 0, clearing the selection, and returning to and
        /// scrolling to that index.
        /// </summary>
        public override void SetMatch(int rowIndex, int matchthreadid, int matchbrandid)
        {
            SetCurrentRow(rowIndex);
            DesignChartThreads designChartThreads = new DesignChartThreads();
            if (CurrentDataRow != null)
            {
                int prevmatchthreadid = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString());
                int designchartthreadid = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADID].ToString());
                int brandid = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADBRANDID].ToString());
                int threadid = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADTHREADID].ToString());

                if (datagridController != null)
                {
                    datagridController.SetMatch(designchartthreadid, threadid, brandid, matchthreadid, matchbrandid, prevmatchthreadid);
                }
                this.Refresh();
                if (!isLoading)
                {
                    IsDirty = true;
                }
                int currentRowIndex = CurrentRowIndex;
                SetCurrentRow(0);
                UnselectAllRows();
                SetCurrentRow(currentRowIndex);
                ScrollToRow(currentRowIndex);
            }
            EnableMenuItems();
            designChartThreads = null;
        }

        /// <summary>
        /// The row's ID and the undo snapshot are both taken first, while the row to delete is
        /// still current. With no current row, ID 0 is passed to the controller.
        /// </summary>
        public override void DeleteRow()
        {
            string prevrowdata = getUndoDataForSelectedRows();
            DesignChartThreads designChartThreads = new DesignChartThreads();
            int designchartthreadid = 0;
            string currrowdata;

            if (CurrentDataRow != null)
            {
                designchartthreadid = Convert.ToInt32(CurrentDataRow[designChartThreads.FIELD_DESIGNCHARTTHREADID].ToString());
            }
            // A row the grid holds in an edit (its Color Stop box, editable after an Undo, ended into
            // it) would take the deleted flag only as a proposed value, which the view's filter does
            // not see: its edit is ended first, as MoveRow ends it.
            if (DataSource != null)
            {
                BindingContext[DataSource, DataMember].EndCurrentEdit();
            }
            if (datagridController != null)
            {
                datagridController.DeleteRow(designchartthreadid);
            }
            // Runs after the controller's delete and before the undo entry is recorded.
            BindAgainAtLastRowIfPast();
            if (prevrowdata != "")
            {
                prevrowdata = getUndoMetaData() + prevrowdata;
                currrowdata = prevrowdata;
                AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, prevrowdata, currrowdata);
            }
            designChartThreads = null;

            IsDirty = true;
            EnableMenuItems();
        }

        /// <summary>
        /// The order of the AddColumn calls is the order of the grid's columns, and
        /// spacerSwatchColumnIndex depends on that order.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ROWID, "", "0", 10, true, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_ROWNUMBER, "Color Stop", "1", 10, false, true, 65, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), true, "INTERNAL" + COLUMNNAME_ROWNUMBER + "1", "", "0", 5, false, true, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), true, "INTERNAL" + COLUMNNAME_ROWNUMBER + "2", "", "0", 5, false, true, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_THREADID, "", "0", 5, true, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_THREADTYPEID, "", "0", 5, true, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADSWATCH, "Swatch", "", 100, true, false, 50, HorizontalAlignment.Center);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADBRANDDISPLAYNAME, "Brand", "", 100, true, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADCOLOR, "Color", "", 50, true, false, 40, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADNAME, "Name", "", 100, true, false, 90, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_THREADCOLORFAMILYID, "", "0", 10, true, false, 0, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME, "Color Family", "", 100, true, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), false, "SpacerSwatch", "", "", 11, true, false, 5, HorizontalAlignment.Center);
            // SpacerSwatch is the thirteenth column added, which is index 12 counting from 0.
            // Adding or removing a column above it means changing this number.
            spacerSwatchColumnIndex = 12;
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_MATCHTHREADID, "", "0", 5, true, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_MATCHTHREADTYPEID, "", "0", 5, true, false, 0, HorizontalAlignment.Right);

            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_MATCHSWATCH, "Swatch", "", 50, true, false, 50, HorizontalAlignment.Center);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME, "Brand", "", 100, true, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_MATCHTHREADCOLOR, "Color", "", 100, true, false, 40, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_MATCHTHREADNAME, "Name", "", 100, true, false, 90, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_MATCHCOLORFAMILYDISPLAYNAME, "Color Family", "", 100, true, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISININVENTORY, "In Inventory?", "false", 1, false, false, 70, HorizontalAlignment.Center);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_INVENTORYAMOUNT, "Amount", "0", 10, true, false, 50, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_INVENTORYLOCATION, "Location", "", 100, true, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_INVENTORYNOTES, "Notes", "", 255, true, false, 200, HorizontalAlignment.Left);

            AddTableStyle();
        }

        /// <summary>
        /// Example: brand "Brand A", color "100" and name "Red" give "Brand A - 100 Red". With no
        /// current row, only the separators are shown.
        /// </summary>
        public override void SetStatusBar()
        {
            SetStatusBar(CurrentThreadBrandDisplayName + " - " + CurrentThreadColor + " " + CurrentThreadName);
        }

        #endregion
    }
}
