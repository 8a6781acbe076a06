/*
 * Shows the keywords of one module in a grid and keeps a KeywordDatagridController in step with
 * it. The constructor builds the controller and sets up the grid, but no data is read until Load.
 * Load runs InitializeVariables, fetches the keyword and module tables, builds the columns,
 * filter, sort and view, and binds the view, handing each table and view to the controller as it
 * is made. AddRow and UpdateRow change data through the controller, reselect a row, mark the grid
 * dirty and push an undo entry. ApplyFilter switches between hiding and showing deleted keywords,
 * while setHeaderInfo and GetDeleteMessage build the printed header rows and the delete prompt
 * from the current module and selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
    public class KeywordDatagridView : IDatagridView
    {
        private const string MODULENAME = "KeywordDatagridView.cs";

        /// <summary>
        /// Formatted name of the current keyword, used as the status bar text. It is empty when
        /// there is no current row or the row is detached from its table, so the name column of
        /// such a row is never read.
        /// </summary>
        public string CurrentThreadKeywordDisplayName
        {
            get {
                string currentThreadKeywordName = "";
                CommonFormatFunctions cff;

                if(CurrentDataRow != null)
                {
                    if(CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        cff = new CommonFormatFunctions();
                        currentThreadKeywordName = cff.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                        cff = null;
                    }
                }

                return currentThreadKeywordName;
            }
        }

        /// <summary>
        /// The controller gets the same table name, status bar and module as the view, and it is
        /// created before InitializeDataGrid runs. CurrentParentID is taken from the module only
        /// when a module is given; otherwise it is left as it was.
        /// </summary>
        public KeywordDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;

            currentModule = currentmodule;

            datagridController = new KeywordDatagridController(tableName, suitestatusbar, currentmodule);

            if(currentModule != null)
            {
                CurrentParentID = currentModule.currentModuleID;
            }

            InitializeDataGrid();
            InitializeToolTip();
        }

        /// <summary>
        /// Must run before the table, filter and columns are built, because GetRowFilter,
        /// SetColumns and AddDefaultColumns read the column names and the chart type id set here.
        /// </summary>
        public override void InitializeVariables()
        {
            Keywords keywords = new Keywords();

            COLUMNNAME_ID = keywords.FIELD_KEYWORDID;
            // The row id and the record id both use the keyword id field.
            COLUMNNAME_ROWID = keywords.FIELD_KEYWORDID;
            COLUMNNAME_NAME = keywords.FIELD_KEYWORDNAME;
            COLUMNNAME_LASTUPDATED = keywords.FIELD_KEYWORDLASTUPDATED;
            COLUMNNAME_ISDELETED = keywords.FIELD_KEYWORDISDELETED;

            datagridController.SetProgramDirectory();

            // Enum.Parse throws an ArgumentException when CurrentEditionTypeName is not the name
            // of an EditionType member.
            CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), CurrentEditionTypeName);

            CurrentIDFieldName = keywords.FIELD_KEYWORDID;
            CurrentParentIDFieldName = keywords.FIELD_KEYWORDMODULEID;
            // Keywords sit directly under a module, so there is no grandparent field name.
            CurrentGrandparentIDFieldName = "";

            datagridController.initializeColumnWidths();

            // Parsing the member's own name back gives its numeric value. SetColumns uses this id
            // to load the saved column layout.
            CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Keywords.ToString());

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    // programDirectory is replaced only when both the module and its system config
                    // exist.
                    programDirectory = currentModule.systemConfig_System.Directory_Program;
                }
            }

            keywords = null;
        }

        /// <summary>
        /// Order matters here. The table must exist before GetRowFilter checks its columns, and
        /// sort and rowFilter must be set before GetDataView reads them to build the view that is
        /// then bound.
        /// </summary>
        public override void Load()
        {
            InitializeVariables();

            if(datagridController != null)
            {
                datagridController.InitializeVariables();
            }

            // GetDataTable and GetParentDataTable already store into these fields and pass the
            // tables to the controller; these assignments write the same objects again.
            dataTable = GetDataTable();
            parentDataTable = GetParentDataTable();

            SetColumns();

            sort = GetSort();
            rowFilter = GetRowFilter();

            CurrentDataView = GetDataView();

            SetDataBinding(CurrentDataView, "");
            // New rows are blocked once the view is bound. AddRow reopens AllowNew only around the
            // controller's Add call.
            SetAllowNew(false);

            AllowNavigation = false;
            AllowDrop = false;

            Dock = DockStyle.None;

            HorizScrollBar.Visible = true;
            VertScrollBar.Visible = true;

            EnableMenuItems();

            if(datagridController != null)
            {
                datagridController.EnableMenuItems(CurrentDataView);
            }

            // Starts the grid scrolled to the first row of the view.
            ScrollToRow(0);
        }

        /// <summary>
        /// Loads the keyword rows for the current module id. The table and the view's TableName are
        /// both set to the keywords table name so that they agree with the DAO.
        /// </summary>
        public override DataTable GetDataTable()
        {
            Keywords keywords = new Keywords();

            dataTable = keywords.LoadByModule(currentModule.currentModuleID);
            dataTable.TableName = keywords.TABLE_NAME;
            TableName = keywords.TABLE_NAME;

            if(datagridController != null)
            {
                datagridController.dataTable = dataTable;
            }

            keywords = null;

            return dataTable;
        }

        /// <summary>
        /// Loads the record for the current module id. ApplyFilter later looks up the module name
        /// in this table for the header and status text.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            Modules modules = new Modules();

            parentDataTable = modules.Load(currentModule.currentModuleID);
            parentDataTable.TableName = modules.TABLE_NAME;

            if(datagridController != null)
            {
                datagridController.parentDataTable = parentDataTable;
            }

            modules = null;

            return parentDataTable;
        }

        /// <summary>
        /// Builds a view over current rows only, using the rowFilter and sort fields, so both must
        /// be set first. The controller receives the same view object.
        /// </summary>
        public override DataView GetDataView()
        {
            CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);

            if(datagridController != null)
            {
                datagridController.CurrentDataView = CurrentDataView;
            }

            return CurrentDataView;
        }

        /// <summary>
        /// Hides soft-deleted rows when the table has the deleted column. The flag is converted to
        /// Boolean inside the filter expression so it can be compared with false. Without that
        /// column the filter stays empty and all rows show.
        /// </summary>
        public override string GetRowFilter()
        {
            string rowFilter = "";

            if(dataTable != null)
            {
                if(dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
                {
                    rowFilter = "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";

                }
            }

            return rowFilter;
        }

        /// <summary>
        /// Pins the grid to the left edge at the given top and fills the rest of the container less
        /// a 4-pixel right margin. Once the grid has moved, Left is 0, so a container of 800×600
        /// with top 30 gives location (0,30) and size 796×570.
        /// </summary>
        public override void resizeGrid(int containerWidth, int containerHeight, int top)
        {
            Dock = DockStyle.None;

            Point newLocation = new Point(0, top);
            // Location and Size are assigned only when they differ, so an unchanged layout sets
            // nothing.
            if (Location != newLocation)
            {
                Location = newLocation;
            }

            Size newSize = new Size((containerWidth - 4) - Left, (containerHeight - top));
            if (Size != newSize)
            {
                Size = newSize;
            }
        }

        /// <summary>
        /// A rowIndex of -1 leaves the new row where the view places it. Any other value moves the
        /// row from the table's last position to rowIndex.
        /// </summary>
        public override void AddRow(int rowIndex, int moduleid, string name)
        {
            Keywords keywords = new Keywords();

            if (CurrentDataView != null)
            {
                // The view accepts new rows only for the controller's Add call and is closed again
                // below.
                CurrentDataView.AllowNew = true;
            }

            if (datagridController != null)
            {
                datagridController.Add(moduleid, name);
            }

            if (CurrentDataView != null)
            {
                if (rowIndex == -1)
                {
                    // The new row, the table's last, is selected where the view shows it.
                    rowIndex = getRowIndex(CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1]);
                }
                else
                {
                    // The source of the move is the table's last index, where the new row sits.
                    MoveRow((CurrentDataView.Table.Rows.Count - 1), rowIndex);
                }

                CurrentDataView.AllowNew = false;
            }

            // The new row must be selected before getUndoDataForSelectedRows reads the selection
            // below.
            SetCurrentRow(rowIndex);

            IsDirty = true;

            if (datagridController != null)
            {
                datagridController.EnableMenuItems(CurrentDataView);
            }

            resizeHeadingColumn();

            // The same string is stored as both the action data and the undo data for the add
            // entry.
            string undoRedoDataForAction = getUndoMetaData() + getUndoDataForSelectedRows();
            string undoData = undoRedoDataForAction;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoRedoDataForAction, undoData);

            keywords = null;
        }

        /// <summary>
        /// The controller returns the updated table, which replaces dataTable. ApplyFilter then
        /// reapplies the current deleted-row setting for the module and can move the selection to
        /// row 0. The selection is therefore cleared and set back to rowIndex before the undo data
        /// is read from it.
        /// </summary>
        public override void UpdateRow(int rowIndex, int keywordid, int moduleid, string name)
        {
            dataTable = datagridController.Update(keywordid, moduleid, name);

            ApplyFilter(moduleid, shouldShowDeleted);

            unselectAllRows();

            SetCurrentRow(rowIndex);

            IsDirty = true;

            resizeHeadingColumn();

            string undoRedoDataForAction = getUndoMetaData() + getUndoDataForSelectedRows();
            string undoData = undoRedoDataForAction;
            AddToUndoRedoList(undoRedo_ActionIndex_UpdateRow, undoRedoDataForAction, undoData);
        }

        /// <summary>
        /// Fallback layout used only when the table style has no columns: ID, Name and the deleted
        /// flag. The flag's empty header matches the hidden state that ApplyFilter sets when
        /// deleted rows are not shown.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 50, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);

            AddTableStyle();
        }

        /// <summary>
        /// Does nothing until dataTable is loaded. The columns DAO and the saved column table for
        /// the chart type are fetched once and then reused. Default columns are added only to an
        /// empty table style, after which the controller applies the user's column settings and
        /// receives the table style.
        /// </summary>
        public override void SetColumns()
        {
            if (dataTable != null)
            {
                if (columns == null)
                {
                    columns = new Columns();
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
                bool success = datagridController.SetUserColumns();
                datagridController.dgTableStyle = dgTableStyle;
            }

        }

        public override void SetStatusBar()
        {
            // Empty when there is no usable current row, so the status panel is cleared rather
            // than left stale.
            string statusBarString = CurrentThreadKeywordDisplayName;

            suiteStatusBar.UpdateCurrentChildPanel(statusBarString);
        }

        /// <summary>
        /// id becomes the parent module id. The module name used by the header and status bar is
        /// updated only when that module is found in parentDataTable; otherwise the previous name
        /// stays.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            shouldShowDeleted = showDeleted;

            Modules modules = new Modules();
            Keywords keywords = new Keywords();
            CommonFormatFunctions cff = new CommonFormatFunctions();

            CurrentParentID = id;
            DataRow currentModuleRow = modules.Find(parentDataTable, CurrentParentID);
            if (currentModuleRow != null)
            {
                CurrentParentDisplayName = cff.FormatStringForDisplay(currentModuleRow[modules.FIELD_MODULENAME].ToString());
            }
            currentModuleRow = null;

            // Showing deleted rows drops the filter and widens the deleted column to 75 under a
            // "Deleted?" header. Hiding them restores the filter and collapses the column to width
            // 0 with no header.
            if (shouldShowDeleted)
            {
                rowFilter = "";

                if (datagridController != null)
                {
                    DataGridColumnStyle dtgcs = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (dtgcs != null)
                    {
                        dtgcs.HeaderText = "Deleted?";
                        dtgcs.Width = 75;
                    }
                }
            }
            else
            {
                rowFilter = " Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";

                if (datagridController != null)
                {
                    DataGridColumnStyle dtgcs = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (dtgcs != null)
                    {
                        dtgcs.HeaderText = "";
                        dtgcs.Width = 0;
                    }
                }
            }

            if (CurrentDataView != null)
            {
                // Setting RowFilter refilters the view at once. When no rows remain, no row is
                // selected and the status bar is not refreshed.
                CurrentDataView.RowFilter = rowFilter;
                if (CurrentDataView.Count > 0)
                {
                    SetCurrentRow(0);
                    ScrollToRow(0);

                    SetStatusBar();
                    setRowsToMinimumHeight();
                }
            }

            modules = null;
            keywords = null;
            cff = null;
        }

        /// <summary>
        /// Column 1 is the left column, column 2 is the right
        /// Attribute column is the column name, DisplayText is text int the second column
        /// </summary>
        public override void setHeaderInfo()
        {
            // pageHeaderRows holds 7 printed header rows of 4 cells each, addressed by the four
            // index variables below: text, font name, font size and font style.
            string emptyLine = "";
            string underlineChar = "_";
            char ch = Convert.ToChar(underlineChar);
            int attributeColumn = 0;
            int displayColumn = 1;
            int fontSizeColumn = 2;
            int fontStyleColumn = 3;
            string defaultFontName = "";
            decimal defaultFontSize = 0;
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultFontName= currentModule.systemPreference.DefaultFontName;
                    // Without a module or its preferences, the font name stays empty and the size
                    // stays 0, so every size below is also 0, the scaled ones included.
                    defaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            // Default font info
            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                // Every row first gets the default font, the default size and regular style. Only
                // the title row and the module row override size and style below.
                pageHeaderRows[i, attributeColumn] = emptyLine;
                pageHeaderRows[i, displayColumn] = defaultFontName;
                pageHeaderRows[i, fontSizeColumn] = Convert.ToString(defaultFontSize);
                pageHeaderRows[i, fontStyleColumn] = Convert.ToString(FontStyle.Regular);
            }

            // width is the running row index, not a width. It ends at 7, which equals
            // pageHeaderRowsCount.
            int width = 0;
            // Large header
            string largeHeaderFontSize = Convert.ToString(defaultFontSize * (decimal)largeMultiplier);

            // Regular
            string regularHeaderFontSize = Convert.ToString(defaultFontSize * (decimal)mediumLargeMultiplier);

            // Print the title
            pageHeaderRows[width, attributeColumn] = emptyLine;
            width++;
            pageHeaderRows[width, attributeColumn] = "Keywords";
            pageHeaderRows[width, fontSizeColumn] = largeHeaderFontSize;
            pageHeaderRows[width, fontStyleColumn] = Convert.ToString(FontStyle.Bold);
            width++;
            // Padding "_" to 150 with '_' gives a rule of 150 underscores.
            pageHeaderRows[width, attributeColumn] = underlineChar.PadRight(150, ch);
            width++;
            // Shows the module name that ApplyFilter looked up in parentDataTable.
            pageHeaderRows[width, attributeColumn] = "Module:  " + CurrentParentDisplayName;
            pageHeaderRows[width, fontSizeColumn] = regularHeaderFontSize;
            pageHeaderRows[width, fontStyleColumn] = Convert.ToString(FontStyle.Bold);
            width++;
            pageHeaderRows[width, attributeColumn] = emptyLine;
            width++;
            pageHeaderRows[width, attributeColumn] = underlineChar.PadRight(150, ch);
            width++;
            pageHeaderRows[width, attributeColumn] = emptyLine;
            width++;
        }

        /// <summary>
        /// Builds the delete prompt from the selection. More than 2 rows gives a count, so 3 rows
        /// yields "Are you sure you want to delete these 3 Keywords?". With 1 or 2 rows the names
        /// are appended from the last selected index backwards: indexes [2,5] give " the " plus the
        /// name at 5, then " and " plus the name at 2, and the noun becomes plural. With nothing
        /// selected the loop is skipped and the prompt keeps " the " and " Keyword".
        /// </summary>
        public override string GetDeleteMessage()
        {
            Keywords keywords = new Keywords();

            string message = " and ";
            string startMessage = " the ";
            string moduleString = " Keyword";

            // Refreshes CurrentSelectedRowIndexes before it is read.
            setCurrentSelectedRows();

            if(CurrentSelectedRowIndexes != null)
            {
                int selectedCount = CurrentSelectedRowIndexes.Length;

                if(selectedCount > 2)
                {
                    startMessage = " these " + selectedCount;
                    moduleString = " Keywords";
                }
                else
                {
                    int lastSelectedRow = 0;

                    if(CurrentSelectedRowIndexes.Length > 0)
                    {
                        // The last selected index is the one that gets no " and " before it.
                        // Because the loop runs backwards, its name is written first.
                        lastSelectedRow = CurrentSelectedRowIndexes[(CurrentSelectedRowIndexes.Length - 1)];
                    }

                    for(int i = (selectedCount - 1); i >= 0; i--)
                    {
                        int rowNumber = Convert.ToInt32(CurrentSelectedRowIndexes[i]);
                        if(rowNumber != lastSelectedRow)
                        {
                            startMessage += message;
                            moduleString = " Keywords";
                        }
                        // Indexes are positions in CurrentDataView, so names are read from the
                        // filtered and sorted view, not from the table.
                        startMessage += CurrentDataView[rowNumber][keywords.FIELD_KEYWORDNAME].ToString();
                    }

                }
            }

            string warningMessage = "Are you sure you want to delete" + startMessage + moduleString + "?";

            keywords = null;

            return warningMessage;
        }
    }
}
