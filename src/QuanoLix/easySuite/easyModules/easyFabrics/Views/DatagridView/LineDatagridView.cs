/*
 * Shows the lines of one manufacturer in an editable grid, and keeps that grid, the undo list,
 * open charts and the module's available panel in step with edits. Load runs the set-up in a fixed
 * order. InitializeVariables fixes the column names and chart type, GetDataTable loads the lines,
 * GetParentDataTable loads the module's manufacturers, and SetColumns builds the column styles.
 * GetDataView then wraps the lines in a view sorted by name and filtered to CurrentParentID
 * without deleted rows, and ApplyFilter replaces that filter for another manufacturer ID. AddRow
 * and UpdateRow hand each change to LineDatagridController, reselect the row, record an undo entry
 * and notify the module.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView
{
    public class LineDatagridView : IDatagridView
    {
        private const string MODULENAME = "LineDatagridView.cs";

        /// <summary>
        /// Display name of the grid's current line, formatted by FormatStringForDisplay. It is
        /// empty when there is no current row or the row is detached from its table, so the status
        /// bar gets a blank instead of a value read from such a row.
        /// </summary>
        public string CurrentThreadLineDisplayName
        {
            get
            {
                string currentThreadLineDisplayName = "";

                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != System.Data.DataRowState.Detached)
                    {
                        CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
                        currentThreadLineDisplayName = formatFunctions.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                        formatFunctions = null;
                    }
                }

                return currentThreadLineDisplayName;
            }
        }

        /// <summary>
        /// The deleted-flag and name column names are set here before InitializeDataGrid runs;
        /// InitializeVariables later replaces them with the field names taken from Lines. The
        /// controller gets the same table name, status bar and module as the view.
        /// </summary>
        public LineDatagridView(string tableName, easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            datagridController = new LineDatagridController(tableName, suitestatusbar, currentmodule);

            COLUMNNAME_ISDELETED = "LINEISDELETED";
            COLUMNNAME_NAME = "LINENAME";

            InitializeDataGrid();
            InitializeToolTip();
        }

        /// <summary>
        /// Must run before GetDataTable and GetRowFilter, which read the column names set here. The
        /// ID and row-ID columns both map to the line ID, and the manufacturer ID serves as parent
        /// ID, so each manufacturer is the parent of its lines and there is no grandparent level.
        /// </summary>
        public override void InitializeVariables()
        {
            if (datagridController != null)
            {
                datagridController.InitializeCategoryInfo();
            }
            SetProgramDirectory();
            if (datagridController != null)
            {
                datagridController.SetProgramDirectory();
            }

            easyFabrics.SystemUserDAO.Lines lines = new Lines();

            COLUMNNAME_ID = lines.FIELD_LINEID;
            COLUMNNAME_ROWID = lines.FIELD_LINEID;
            COLUMNNAME_NAME = lines.FIELD_LINENAME;
            COLUMNNAME_MANUFACTURERID = lines.FIELD_LINEMANUFACTURERID;
            COLUMNNAME_DESCRIPTION = lines.FIELD_LINEDESCRIPTION;
            COLUMNNAME_PARENTID = lines.FIELD_LINEPARENTID;
            COLUMNNAME_LASTUPDATED = lines.FIELD_LINELASTUPDATED;
            COLUMNNAME_ISDELETED = lines.FIELD_LINEISDELETED;

            // Enum.Parse throws when CurrentEditionTypeName matches no EditionType member name.
            CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), CurrentEditionTypeName);

            CurrentIDFieldName = lines.FIELD_LINEID;
            CurrentParentIDFieldName = lines.FIELD_LINEMANUFACTURERID;
            CurrentGrandparentIDFieldName = "";
            if (datagridController != null)
            {
                datagridController.initializeColumnWidths();
            }

            // Parsing the member's own name gives the same value as casting ChartTypes.Lines to
            // int.
            CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Lines.ToString());

            lines = null;
        }

        /// <summary>
        /// Order matters here. The data table must exist before the parent table and SetColumns,
        /// and SetColumns needs the CurrentChartTypeID set by InitializeVariables. The view's
        /// filter uses CurrentParentID as it stands at load time, so until ApplyFilter sets another
        /// ID, only lines with that manufacturer ID show.
        /// </summary>
        public override void Load()
        {
            InitializeVariables();
            if (datagridController != null)
            {
                datagridController.InitializeVariables();
            }
            dataTable = GetDataTable();
            parentDataTable = GetParentDataTable();
            SetColumns();

            CurrentDataView = GetDataView();
            SetDataBinding(CurrentDataView, "");
            // New rows come only through AddRow, never through the grid's own blank row.
            SetAllowNew(false);
            AllowNavigation = false;
            AllowDrop = false;
            Dock = DockStyle.None;

            HorizScrollBar.Visible = true;
            VertScrollBar.Visible = true;

            EnableMenuItems();
            if (datagridController != null)
            {
                datagridController.EnableMenuItems(CurrentDataView);
            }
            ScrollToRow(0);
        }

        /// <summary>
        /// Loads through Lines.Load with no manufacturer argument; narrowing to one manufacturer is
        /// left to the view's row filter. CurrentChildIDFieldName names the manufacturer-ID column
        /// that links these rows to the parent table.
        /// </summary>
        public override DataTable GetDataTable()
        {
            easyFabrics.SystemUserDAO.Lines lines = new Lines();
            dataTable = lines.Load();
            dataTable.TableName = lines.TABLE_NAME;
            TableName = lines.TABLE_NAME;
            CurrentChildIDFieldName = lines.FIELD_LINEMANUFACTURERID;
            SetControllerDataTable();

            lines = null;

            return dataTable;
        }

        /// <summary>
        /// Parent rows are the manufacturers of the current module, loaded by module ID. Without a
        /// module, no load happens and parentDataTable keeps what it held before.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            easyFabrics.SystemUserDAO.Manufacturers manufacturers = new easyFabrics.SystemUserDAO.Manufacturers();
            if (currentModule != null)
            {
                parentDataTable = manufacturers.LoadByModule(currentModule.currentModuleID);
            }
            parentDataTable.TableName = manufacturers.TABLE_NAME;

            manufacturers = null;

            return parentDataTable;
        }

        /// <summary>
        /// Rebuilds the view with the current sort and filter and stores it in CurrentDataView;
        /// when dataTable is null the previous view is returned unchanged.
        /// DataViewRowState.CurrentRows leaves out rows deleted from the table.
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
        /// Sorts by the name column when the table has one; otherwise the empty string leaves rows
        /// in table order.
        /// </summary>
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
        /// Convert inside the filter compares the values as Int32 and Boolean, whatever type the
        /// columns hold. With CurrentParentID 12 the result is "Convert(&lt;manufacturer-ID
        /// field&gt;, 'System.Int32') = 12 and Convert(&lt;deleted field&gt;, 'System.Boolean') =
        /// false". A missing column drops its clause, and a null table gives an empty filter, which
        /// shows every row.
        /// </summary>
        public override string GetRowFilter()
        {
            string rowfilter = "";
            easyFabrics.SystemUserDAO.Lines lines = new Lines();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(lines.FIELD_LINEMANUFACTURERID))
                {
                    rowfilter = "Convert(" + lines.FIELD_LINEMANUFACTURERID + ", 'System.Int32') = " + CurrentParentID;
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

            lines = null;

            return rowfilter;
        }

        /// <summary>
        /// Pins the grid's top-left corner to (0, top) and fills the rest of the container, less 4
        /// pixels of width. For a container of 800 by 600 and a top of 50, the size is 796 by 550,
        /// since Left is 0 by then. Location and Size are assigned only when they differ from the
        /// current values.
        /// </summary>
        public override void resizeGrid(int containerWidth, int containerHeight, int top)
        {
            Dock = DockStyle.None;
            Point p = new Point(0, top);
            if (this.Location != p)
            {
                this.Location = p;
            }
            System.Drawing.Size s = new System.Drawing.Size(containerWidth - 4 - this.Left, containerHeight - top);
            if (Size != s)
            {
                this.Size = s;
            }
        }

        /// <summary>
        /// Unpacks a ready-made row into the typed AddRow overload, and IDs that are not numbers
        /// become 0. The target index is the view's current count, the slot after the last visible
        /// row: for example, 4 for a view of four rows.
        /// </summary>
        public override void AddRow(DataRow dataRowNew)
        {
            if (dataRowNew != null)
            {
                int rowIndex = 0;
                if (CurrentDataView != null)
                {
                    rowIndex = CurrentDataView.Count;
                }
                int manufacturerID = 0;
                if (IsNumber(dataRowNew[COLUMNNAME_LINEMANUFACTURERID].ToString()))
                {
                    manufacturerID = Convert.ToInt32(dataRowNew[COLUMNNAME_LINEMANUFACTURERID].ToString());
                }
                string name = dataRowNew[COLUMNNAME_LINENAME].ToString();
                string description = dataRowNew[COLUMNNAME_LINEDESCRIPTION].ToString();
                int parentID = 0;
                if (IsNumber(dataRowNew[COLUMNNAME_LINEPARENTID].ToString()))
                {
                    parentID = Convert.ToInt32(dataRowNew[COLUMNNAME_LINEPARENTID].ToString());
                }
                AddRow(rowIndex, manufacturerID, name, description, parentID);
            }
        }

        /// <summary>
        /// A rowIndex of -1 selects the last row of the underlying table (the new one) where the sorted
        /// view shows it. Any other value moves the newly added last view row to that position.
        /// </summary>
        public override void AddRow(int rowIndex, int manufacturerID, string name, string description, int parentLineID)
        {
            // Nothing happens when there is no view.
            if (CurrentDataView != null)
            {
                if (datagridController != null)
                {
                    // As in IInfoPanelView's keyword Add, a grid on an empty view lets go of it while the
                    // first row comes in.
                    if (CurrentDataView.Count == 0)
                    {
                        SetDataBinding(null, "");
                    }
                    // The controller adds the row; dataTable and categoryItemsDataTable are then
                    // read back from the controller.
                    datagridController.Add(manufacturerID, name, description, parentLineID);
                    // Rebinds only when the grid was let go of above; a grid that stayed bound
                    // keeps its binding.
                    if (DataSource == null)
                    {
                        SetDataBinding(CurrentDataView, "");
                    }
                    dataTable = datagridController.dataTable;
                    categoryItemsDataTable = datagridController.categoryItemsDataTable;
                }

                if (rowIndex == -1)
                {
                    rowIndex = getRowIndex(CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1]);
                }
                else
                {
                    MoveRow(CurrentDataView.Count - 1, rowIndex);
                }

                // Turns AllowNew off again so the view offers no blank add row.
                CurrentDataView.AllowNew = false;
                // The row selected before is cleared, so the undo data covers the new row alone.
                unselectAllRows();
                SetCurrentRow(rowIndex);
                IsDirty = true;
                datagridController.EnableMenuItems(CurrentDataView);
                resizeHeadingColumn();

                // Undo and redo get the same text, the metadata plus the selected new row, under
                // the add-row action index.
                string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
                string redoData = undoData;

                AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, redoData);

                // The new line's ID is looked up by manufacturer ID and name. If no row matches,
                // CurrentID keeps its earlier value and the module receives a null row.
                Lines lines = new Lines();
                DataRow row = lines.Find(dataTable, manufacturerID, name);
                if (row != null)
                {
                    CurrentID = Convert.ToInt32(row[lines.FIELD_LINEID].ToString());
                }
                lines = null;

                if (currentModule != null)
                {
                    // Open charts reload their lines from the current view, then the new line is
                    // added to the module's available panel under the Lines chart type.
                    currentModule.ReloadLinesInOpenCharts(CurrentDataView);
                    currentModule.AddToAvailablePanel(row, CurrentChartTypeID, CurrentID);
                }
            }
        }

        /// <summary>
        /// Unlike AddRow, the controller returns the updated table, which replaces dataTable. The
        /// row at rowIndex becomes the only selected row before the undo entry is built, so undo
        /// and redo hold that row's data.
        /// </summary>
        public override void UpdateRow(int rowIndex, int lineID, int manufacturerid, string name, string description, int parentLineID)
        {
            Lines lines = new Lines();
            dataTable = datagridController.Update(lineID, manufacturerid, name, description, parentLineID);

            unselectAllRows();
            SetCurrentRow(rowIndex);
            IsDirty = true;
            resizeHeadingColumn();

            string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
            string redoData = undoData;

            AddToUndoRedoList(undoRedo_ActionIndex_UpdateRow, undoData, redoData);

            // The row is found again by manufacturer ID and the new name. The panel update is
            // skipped when no row is found or no module is set, while open charts reload whenever
            // a module exists.
            DataRow row = lines.Find(dataTable, manufacturerid, name);
            bool success;
            if (row != null && currentModule != null)
            {
                success = currentModule.UpdateAvailablePanel(row, CurrentChartTypeID, Convert.ToInt32(lineID));
            }
            if (currentModule != null)
            {
                currentModule.ReloadLinesInOpenCharts(CurrentDataView);
            }
            lines = null;
        }

        /// <summary>
        /// Default column styles are ID, name, description, parent line and the deleted flag. The
        /// deleted flag's empty header is replaced by ApplyFilter with "Deleted?" when deleted rows
        /// are shown. AddTableStyle comes last, after every column has been added.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 100, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DESCRIPTION, "Description", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_PARENTID, "Parent", "0", 125, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);

            AddTableStyle();
        }

        /// <summary>
        /// Does nothing while dataTable is null. The Columns DAO and the column table for
        /// CurrentChartTypeID are loaded once and reused. Default columns are added only to an
        /// empty table style, so repeated calls do not add them twice. The controller then sets the
        /// chart type and applies the user's columns.
        /// </summary>
        public override void SetColumns()
        {
            bool success;
            if (dataTable != null)
            {
                if (columns == null)
                {
                    columns = new easyFabrics.SystemUserDAO.Columns();
                }
                if (columnsDataTable == null)
                {
                    columnsDataTable = columns.LoadByChartType(CurrentChartTypeID);
                }
                if (dgTableStyle.GridColumnStyles.Count == 0)
                {
                    AddDefaultColumns();
                }

                datagridController.SetChartTypeID();
                success = datagridController.SetUserColumns();
            }
        }

        /// <summary>
        /// Shows the current line's display name in the status bar's child panel, blank when no
        /// usable row is current.
        /// </summary>
        public override void SetStatusBar()
        {
            string lineName = CurrentThreadLineDisplayName;
            suiteStatusBar.UpdateCurrentChildPanel(lineName);
        }

        /// <summary>
        /// Records id as the current parent and looks up its name for the print header, then always
        /// filters to that manufacturer. With showDeleted, the deleted flag is not filtered and its
        /// column is shown 75 wide as "Deleted?". Otherwise deleted rows are left out and the
        /// column is hidden at width 0.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            Lines lines = new Lines();
            CommonFormatFunctions formats = new CommonFormatFunctions();
            CurrentParentID = id;
            CurrentParentDisplayName = datagridController.GetManufacturerName(id);

            rowFilter = "Convert(" + lines.FIELD_LINEMANUFACTURERID + ", 'System.Int32') = " + id;
            if (showDeleted)
            {
                rowFilter = rowFilter ?? "";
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
                rowFilter = rowFilter + " and " + "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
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
                // The grid lets go of the view while its filter changes, as FabricDatagridView's
                // does: a grid still bound to an empty view that fills can no longer change its
                // current row under Mono.
                SetDataBinding(null, "");
                CurrentDataView.RowFilter = rowFilter;
                SetDataBinding(CurrentDataView, "");
                // When the filter leaves no rows, the current row, scroll position and status bar
                // are left as they were.
                if (CurrentDataView.Count > 0)
                {
                    SetCurrentRow(0);
                    ScrollToRow(0);
                    SetStatusBar();
                    setRowsToMinimumHeight();
                }
            }
            categories = null;
            lines = null;
            formats = null;
        }

        /// <summary>
        /// Points the parent-line combo box at the lines offered as parents under CurrentParentID.
        /// The parent-ID column style must be a DatagridViewComboBoxColumn, since the cast throws
        /// otherwise.
        /// </summary>
        private void resetComboBoxColumn()
        {
            Lines lines = new Lines();
            DataTable calendarComboBoxTable = getParentLineComboBoxTable(CurrentParentID);
            calendarComboBoxTable.TableName = "ParentLines";
            DatagridViewComboBoxColumn cbo = (DatagridViewComboBoxColumn)dgTableStyle.GridColumnStyles[lines.FIELD_LINEPARENTID];
            cbo.datagridController._comboBox.DataSource = calendarComboBoxTable;
            lines = null;
        }

        /// <summary>
        /// Builds seven print header rows, each holding text, font name, font size and style in
        /// that order. Every row first gets empty text and the default font in regular style; with
        /// no module or system preference, the name is empty and the size 0. The rows then read:
        /// blank, "Lines" in large bold, a 150-underscore rule, the manufacturer name in
        /// medium-large bold, blank, another rule, blank.
        /// </summary>
        public override void setHeaderInfo()
        {
            string title = "";
            string replacementchar = "_";
            char replacementc = Convert.ToChar(replacementchar); 
            int columntext_index = 0, columnfont_index = 1, columnsize_index = 2, columnstyle_index = 3;

            //defaults for non-header rows
            string defaultfontname = "";
            decimal defaultfontsize = 0;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultfontname = currentModule.systemPreference.DefaultFontName;
                    defaultfontsize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];
            for (int index = 0; index < pageHeaderRowsCount; index++)
            {
                pageHeaderRows[index, columntext_index] = title;
                pageHeaderRows[index, columnfont_index] = defaultfontname;
                pageHeaderRows[index, columnsize_index] = Convert.ToString(defaultfontsize);
                pageHeaderRows[index, columnstyle_index] = Convert.ToString(FontStyle.Regular);
            }

            int rowindex = 0;
            // Sizes scale the default size: a default of 8 with a multiplier of 1.5 gives 12. Only
            // text, size and style are overwritten below, so every row keeps the default font
            // name.
            string largefontsize = Convert.ToString(defaultfontsize * (decimal)largeMultiplier);
            string mediumlargefontsize = Convert.ToString(defaultfontsize * (decimal)mediumLargeMultiplier);

            pageHeaderRows[rowindex, columntext_index] = title;
            rowindex++;
            pageHeaderRows[rowindex, columntext_index] = "Lines";
            pageHeaderRows[rowindex, columnsize_index] = largefontsize;
            pageHeaderRows[rowindex, columnstyle_index] = Convert.ToString(FontStyle.Bold);
            rowindex++;
            pageHeaderRows[rowindex, columntext_index] = replacementchar.PadRight(150, replacementc);
            rowindex++;
            pageHeaderRows[rowindex, columntext_index] = "Manufacturer:  " + CurrentParentDisplayName;
            pageHeaderRows[rowindex, columnsize_index] = mediumlargefontsize;
            pageHeaderRows[rowindex, columnstyle_index] = Convert.ToString(FontStyle.Bold);
            rowindex++;
            pageHeaderRows[rowindex, columntext_index] = title;
            rowindex++;
            pageHeaderRows[rowindex, columntext_index] = replacementchar.PadRight(150, replacementc);
            rowindex++;
            pageHeaderRows[rowindex, columntext_index] = title;
            rowindex++;
        }

        /// <summary>
        /// Builds the delete confirmation from the selected rows. More than two rows give a count,
        /// as in "delete these 5 Lines?", and one row gives "delete the Classic Line?". Two rows
        /// are walked from the last index back, joined by " and " and made plural, so rows A then B
        /// give "delete the B and A Lines?". With no selection the message names no line.
        /// </summary>
        public override string GetDeleteMessage()
        {
            Lines lines = new Lines();
            string whereandtext = " and ";
            string wheretext = " the ";
            string datatype = " Line";

            setCurrentSelectedRows();
            if (CurrentSelectedRowIndexes != null)
            {
                int rowscount = CurrentSelectedRowIndexes.Length;
                if (rowscount > 2)
                {
                    wheretext = " these " + rowscount;
                    datatype = " Lines";
                }
                else
                {
                    int lastrowindex = 0;
                    if (CurrentSelectedRowIndexes.Length > 0)
                    {
                        lastrowindex = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
                    }
                    for (int index = rowscount - 1; index >= 0; index--)
                    {
                        int rowindex = Convert.ToInt32(CurrentSelectedRowIndexes[index]);
                        if (rowindex != lastrowindex)
                        {
                            wheretext += whereandtext;
                            datatype = " Lines";
                        }
                        // Names are read from the view, so the selected indexes count as positions
                        // in the current sorted and filtered view.
                        wheretext += CurrentDataView[rowindex][lines.FIELD_LINENAME].ToString();
                    }
                }
            }
            string deletemessage = "Are you sure you want to delete" + wheretext + datatype + "?";

            lines = null;

            return deletemessage;
        }
    }
}
