/*
 * Shows the ratings of one module in a data grid and keeps a RatingDatagridController working on
 * the same tables and view. Load sets column names and then reads the module's ratings and the
 * module row. It builds a DataView whose row filter hides rows flagged as deleted, binds it to the
 * grid, and lets the controller enable menu items. AddRow and UpdateRow go through the controller,
 * reselect the affected row, mark the grid dirty and record an undo entry. ApplyFilter switches
 * between hiding and showing deleted rows by changing the filter and the width of the deleted
 * column.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView
{
    public class RatingDatagridView : IDatagridView
    {
        private const string MODULENAME = "RatingDatagridView.cs";

        /// <summary>
        /// Formatted name of the current row, or an empty string when there is no current row or
        /// the row is detached from its table.
        /// </summary>
        public string CurrentRatingDisplayName
        {
            get {
                string currentRatingName = "";
                CommonFormatFunctions cff;

                if(CurrentDataRow != null)
                {
                    if(CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        cff = new CommonFormatFunctions();
                        currentRatingName = cff.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                        cff = null;
                    }
                }

                return currentRatingName;
            }
        }


        /// <summary>
        /// Everything this method sets is read later by Load, so the view must be constructed
        /// before Load is called.
        /// </summary>
        public RatingDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;

            currentModule = currentmodule;

            datagridController = new RatingDatagridController(tableName, suitestatusbar, currentmodule);

            // The deleted column name is given a value here so that InitializeDataGrid and
            // InitializeToolTip can use it; InitializeVariables later sets it again from the
            // Ratings field name.
            COLUMNNAME_ISDELETED = "RATINGISDELETED";

            InitializeDataGrid();
            InitializeToolTip();
        }

        /// <summary>
        /// Sets every column name used by the other methods from the Ratings field names, so it has
        /// to run before any table, filter or column work. Both the ID and the row ID columns point
        /// at the rating ID.
        /// </summary>
        public override void InitializeVariables()
        {
            Ratings ratings = new Ratings();

            COLUMNNAME_ID = ratings.FIELD_RATINGID;
            COLUMNNAME_ROWID = ratings.FIELD_RATINGID;
            COLUMNNAME_NAME = ratings.FIELD_RATINGNAME;
            COLUMNNAME_VALUE = ratings.FIELD_RATINGVALUE;
            COLUMNNAME_IMAGEFILENAME = ratings.FIELD_RATINGIMAGEFILENAME;
            COLUMNNAME_EMBEDDEDIMAGE = ratings.FIELD_RATINGEMBEDDEDIMAGE;
            COLUMNNAME_LASTUPDATED = ratings.FIELD_RATINGLASTUPDATED;
            COLUMNNAME_ISDELETED = ratings.FIELD_RATINGISDELETED;

            datagridController.SetProgramDirectory();

            // Enum.Parse throws if CurrentEditionTypeName does not match an EditionType member
            // name exactly.
            CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), CurrentEditionTypeName);

            CurrentIDFieldName = ratings.FIELD_RATINGID;
            CurrentGrandparentIDFieldName = "";

            datagridController.initializeColumnWidths();

            // The name round trip gives the same number as casting ChartTypes.Ratings to int.
            // SetColumns uses it to pick which column layout to load.
            CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Ratings.ToString());

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programDirectory = currentModule.systemConfig_System.Directory_Program;
                }
            }

            ratings = null;
        }

        /// <summary>
        /// The order of calls matters. The data table must exist before SetColumns and
        /// GetRowFilter, because both return early or build nothing when it is null. Sort and
        /// filter must be set before GetDataView, because the view is built from them.
        /// </summary>
        public override void Load()
        {
            InitializeVariables();

            if(datagridController != null)
            {
                datagridController.InitializeVariables();
            }

            dataTable = GetDataTable();
            parentDataTable = GetParentDataTable();

            SetColumns();

            sort = GetSort();
            rowFilter = GetRowFilter();

            CurrentDataView = GetDataView();

            SetDataBinding(CurrentDataView, "");
            // New rows are blocked in the grid; AddRow turns AllowNew on only for the moment it
            // inserts a row itself.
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

            ScrollToRow(0);
        }

        /// <summary>
        /// Loads only the ratings of the current module, so currentModule must not be null. The
        /// controller gets the same table instance, so changes made through either side are visible
        /// to both.
        /// </summary>
        public override DataTable GetDataTable()
        {
            Ratings ratings = new Ratings();

            dataTable = ratings.LoadByModule(currentModule.currentModuleID);
            dataTable.TableName = ratings.TABLE_NAME;
            TableName = ratings.TABLE_NAME;

            if(datagridController != null)
            {
                datagridController.dataTable = dataTable;
            }

            ratings = null;

            return dataTable;
        }

        /// <summary>
        /// The parent table holds the current module's row; ApplyFilter looks the module's display
        /// name up in it.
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
        /// Only current rows pass DataViewRowState.CurrentRows, so deleted DataRows never appear,
        /// apart from the deleted-flag filter.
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
        /// Gives an empty filter, showing every row, when the table is missing or has no deleted
        /// column. Otherwise rows whose flag converts to true are hidden.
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
        /// The grid is anchored at the left edge, at the given top. For example, a container of 800
        /// by 600 with top 40 gives a grid at (0, 40) sized 796 by 560; the 4 pixels keep it inside
        /// the container's right edge.
        /// </summary>
        public override void resizeGrid(int containerWidth, int containerHeight, int top)
        {
            Dock = DockStyle.None;

            Point newLocation = new Point(0, top);
            // Location and Size are only assigned when they change, so repeated resizes with the
            // same values leave the control alone.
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
        /// A rowIndex of -1 means the new row stays at the end of the table. Any other index moves
        /// the new row, which the controller appends as the table's last row, to that position.
        /// </summary>
        public override void AddRow(int rowIndex, int moduleid, string name, string value, string imagefilename, string embeddedimage)
        {
            if (CurrentDataView != null)
            {
                CurrentDataView.AllowNew = true;
            }

            if (datagridController != null)
            {
                datagridController.Add(moduleid, name, value, imagefilename, embeddedimage);
            }

            if (CurrentDataView != null)
            {
                if (rowIndex == -1)
                {
                    // The index is counted over the whole table, not the filtered view, so it can
                    // differ from the view position when filtered rows exist.
                    rowIndex = CurrentDataView.Table.Rows.Count - 1;
                }
                else
                {
                    MoveRow((CurrentDataView.Table.Rows.Count - 1), rowIndex);
                }

                CurrentDataView.AllowNew = false;
            }

            SetCurrentRow(rowIndex);

            IsDirty = true;

            resizeHeadingColumn();

            // The same string is stored as both the action data and the undo data: the metadata
            // plus the selected rows, which now include the new row.
            string undoRedoDataForAction = getUndoMetaData() + getUndoDataForSelectedRows();
            string undoData = undoRedoDataForAction;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoRedoDataForAction, undoData);
        }

        /// <summary>
        /// The controller returns the table that replaces dataTable. ApplyFilter is then called
        /// with the row's module and the current deleted setting, so the view stays filtered the
        /// same way after the update.
        /// </summary>
        public override void UpdateRow(int rowIndex, int ratingid, int moduleid, string name, string value, int parentid, string imagefilename, string embeddedimage)
        {
            dataTable = datagridController.Update(ratingid, moduleid, name, value, parentid, imagefilename, embeddedimage);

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
        /// The deleted column is added with width 0 and no header, so it stays hidden until
        /// ApplyFilter shows deleted rows. AddTableStyle runs after all columns are added.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 50, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_VALUE, "Value", "0", 5, false, false, 100, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_IMAGEFILENAME, "Image File Name", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_EMBEDDEDIMAGE, "Embedded Image", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);

            AddTableStyle();
        }

        /// <summary>
        /// The column layout table is loaded once per view and reused. Default columns are only
        /// added when the table style has no columns yet, so repeated calls do not add them twice.
        /// Columns saved by the user are then applied through the controller.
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
            }
        }

        /// <summary>
        /// Shows the current rating's name in the child panel, or an empty string when there is no
        /// valid current row.
        /// </summary>
        public override void SetStatusBar()
        {
            string statusBarString = CurrentRatingDisplayName;

            suiteStatusBar.UpdateCurrentChildPanel(statusBarString);
        }

        /// <summary>
        /// The id is a module ID; it becomes CurrentParentID and is used to find the module's
        /// display name. If the module is not found in the parent table, the previous display name
        /// is kept.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            shouldShowDeleted = showDeleted;

            Modules modules = new Modules();
            Ratings ratings = new Ratings();
            CommonFormatFunctions cff = new CommonFormatFunctions();
            
            CurrentParentID = id;
            DataRow currentModuleRow = modules.Find(parentDataTable, CurrentParentID);
            if (currentModuleRow != null)
            {
                CurrentParentDisplayName = cff.FormatStringForDisplay(currentModuleRow[modules.FIELD_MODULENAME].ToString());
            }
            currentModuleRow = null;

            if (showDeleted)
            {
                // An empty filter shows deleted rows too, so the deleted column is widened to 75
                // and given a header.
                rowFilter = "";

                if (datagridController != null)
                {
                    DataGridColumnStyle dtgcs = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (dtgcs != null)
                    {
                        dtgcs.HeaderText = "Deleted?";
                        if (dtgcs.Width != 75)
                        {
                            dtgcs.Width = 75;
                        }
                    }
                }
            }
            else
            {
                // Hides rows flagged as deleted and collapses their column to width 0, the same as
                // the default column setup.
                rowFilter = " Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";

                if (datagridController != null)
                {
                    DataGridColumnStyle dtgcs = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (dtgcs != null)
                    {
                        dtgcs.HeaderText = "";
                        if (dtgcs.Width != 0)
                        {
                            dtgcs.Width = 0;
                        }
                    }
                }
            }

            if (CurrentDataView != null)
            {
                CurrentDataView.RowFilter = rowFilter;
                // Only when some rows pass the filter are the first row selected, scrolled to and
                // shown in the status bar. An empty view keeps its previous selection state.
                if (CurrentDataView.Count > 0)
                {
                    SetCurrentRow(0);
                    ScrollToRow(0);
                    SetStatusBar();
                    setRowsToMinimumHeight();
                }
            }

            modules = null;
            ratings = null;
            cff = null;
        }

        /// <summary>
        /// Column 1 is the left column, column 2 is the right
        /// Attribute column is the column name, DisplayText is text int the second column
        /// </summary>
        public override void setHeaderInfo()
        {
            // Fills pageHeaderRows with seven rows. The four columns are the text, the font name,
            // the font size and the font style, so the second column holds the font name rather
            // than display text. Without a system preference the font name is empty and the size
            // is 0.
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
                    defaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // The row count must match the number of rows written below: the width counter
            // advances from 0 to 7.
            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            // Default font info
            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, attributeColumn] = emptyLine;
                pageHeaderRows[i, displayColumn] = defaultFontName;
                pageHeaderRows[i, fontSizeColumn] = Convert.ToString(defaultFontSize);
                pageHeaderRows[i, fontStyleColumn] = Convert.ToString(FontStyle.Regular);
            }

            int width = 0;
            // Large header
            string largeHeaderFontSize = Convert.ToString(defaultFontSize * (decimal)largeMultiplier);

            // Regular
            string regularHeaderFontSize = Convert.ToString(defaultFontSize * (decimal)mediumLargeMultiplier);

            // Print the title
            pageHeaderRows[width, attributeColumn] = emptyLine;
            width++;
            pageHeaderRows[width, attributeColumn] = "Module Items";
            pageHeaderRows[width, fontSizeColumn] = largeHeaderFontSize;
            pageHeaderRows[width, fontStyleColumn] = Convert.ToString(FontStyle.Bold);
            width++;
            // PadRight to 150 with the underscore character gives a line of 150 underscores.
            pageHeaderRows[width, attributeColumn] = underlineChar.PadRight(150, ch);
            width++;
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
        /// Builds the confirmation text from the selected rows. For three or more rows it reads,
        /// for example, "these 3 Ratings". With two selected rows, at indexes 3 and 5, the loop
        /// runs from the last index down: row 5 matches lastSelectedRow, so its name is added
        /// first; row 3 does not, so " and " and its name follow and the noun becomes plural. With
        /// no selection the message keeps " the " and " Rating" with no name between them.
        /// </summary>
        public override string GetDeleteMessage()
        {
            Ratings ratings = new Ratings();

            string message = " and ";
            string startMessage = " the ";
            string moduleString = " Rating";

            setCurrentSelectedRows();

            if(CurrentSelectedRowIndexes != null)
            {
                int selectedCount = CurrentSelectedRowIndexes.Length;

                if(selectedCount > 2)
                {
                    startMessage = " these " + selectedCount;
                    moduleString = " Ratings";
                }
                else
                {
                    int lastSelectedRow = 0;

                    if(CurrentSelectedRowIndexes.Length > 0)
                    {
                        // The last selected index is taken as the reference row; every other
                        // selected row is joined to the message with " and ".
                        lastSelectedRow = CurrentSelectedRowIndexes[(CurrentSelectedRowIndexes.Length - 1)];
                    }

                    for(int i = (selectedCount - 1); i >= 0; i--)
                    {
                        int rowNumber = CurrentSelectedRowIndexes[i];
                        if(rowNumber != lastSelectedRow)
                        {
                            startMessage += message;
                            moduleString = " Ratings";
                        }
                        // Row numbers are positions in the filtered view, so they index
                        // CurrentDataView rather than the table.
                        startMessage += CurrentDataView[rowNumber][ratings.FIELD_RATINGNAME].ToString();
                    }

                }
            }

            string warningMessage = "Are you sure you want to delete" + startMessage + moduleString + "?";

            ratings = null;

            return warningMessage;
        }
    }
}
