/*
 * Shows the column definitions of chart types in a data grid, one parent chart type at a time.
 * Load first calls InitializeVariables, which maps the COLUMNNAME_* fields onto field names from
 * SystemUserDAO.Columns. It then loads the column table and the chart type parent table, builds
 * the grid column styles and binds a DataView filtered on CurrentParentID. ApplyFilter later
 * changes that parent and rewrites the filter, and AddRow and GetDeleteMessage work on the rows of
 * CurrentDataView, so they expect Load to have run. Many steps go to a ColumnDatagridController
 * built in the constructor, and every call to it is guarded by a null check.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
    public class ColumnDatagridView : IDatagridView
    {
        #region constants

        private const string MODULENAME = "ColumnDatagridView.cs";

        #endregion

        #region properties

        /// <summary>
        /// Returns "" when there is no current row or the row is Detached, meaning not part of a
        /// table. Otherwise it returns the COLUMNNAME_NAME value passed through
        /// FormatStringForDisplay. COLUMNNAME_NAME is only set in InitializeVariables, so this
        /// needs Load to have run.
        /// </summary>
        public string CurrentThreadColumnDisplayName
        {
            get
            {
                string retVal = "";

                CommonFormatFunctions formatFunctions;

                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        formatFunctions = new CommonFormatFunctions();

                        if (CurrentDataRow != null)
                        {
                            retVal = formatFunctions.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                        }

                        formatFunctions = null;
                    }
                }
                return retVal;
            }
        }
        #endregion
        #region constructor and destructors

        /// <summary>
        /// The controller receives the same table name, status bar and module as this view.
        /// COLUMNNAME_ISDELETED gets a literal name before InitializeDataGrid and InitializeToolTip
        /// run. InitializeVariables later replaces it with the DAO field name.
        /// </summary>
        public ColumnDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            datagridController = new ColumnDatagridController(tableName, suitestatusbar, currentmodule);

            #region column names
            COLUMNNAME_ISDELETED = "COLUMNISDELETED";
            #endregion
            InitializeDataGrid();
            InitializeToolTip();
        }
        #endregion
        #region methods

        /// <summary>
        /// Both COLUMNNAME_ID and COLUMNNAME_ROWID map to the column id field. The parent level is
        /// the chart type, and there is no grandparent level, so that field name is empty.
        /// </summary>
        public override void InitializeVariables()
        {
            SystemUserDAO.Columns tableDef = new SystemUserDAO.Columns();
            if (datagridController != null)
            {
                datagridController.InitializeCategoryInfo();
            }
            COLUMNNAME_PARENTID = tableDef.FIELD_COLUMNCHARTTYPEID;
            COLUMNNAME_ID = tableDef.FIELD_COLUMNID;
            COLUMNNAME_ROWID = tableDef.FIELD_COLUMNID;
            COLUMNNAME_NAME = tableDef.FIELD_COLUMNNAME;
            COLUMNNAME_MAPPINGNAME = tableDef.FIELD_COLUMNMAPPINGNAME;
            COLUMNNAME_WIDTH = tableDef.FIELD_COLUMNWIDTH;
            COLUMNNAME_ALIGNMENT = tableDef.FIELD_COLUMNALIGNMENT;
            COLUMNNAME_ISDELETED = tableDef.FIELD_COLUMNISDELETED;

            if (datagridController != null)
            {
                datagridController.SetProgramDirectory();
            }
            // Enum.Parse throws if CurrentEditionTypeName is null or is not a member name of
            // EditionType.
            CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), CurrentEditionTypeName);
            CurrentIDFieldName = tableDef.FIELD_COLUMNID;
            CurrentParentIDFieldName = tableDef.FIELD_COLUMNCHARTTYPEID;
            CurrentGrandparentIDFieldName = "";

            if (datagridController != null)
            {
                datagridController.initializeColumnWidths();
            }
            // Parsing the member's own name back into the enum and casting it yields the numeric
            // value of ChartTypes.Columns. SetColumns uses that value to load the columns for this
            // chart type.
            CurrentChartTypeID = (int)Enum.Parse(typeof(IDatagridView.ChartTypes), IDatagridView.ChartTypes.Columns.ToString());
            tableDef = null;
        }
        /// <summary>
        /// The order matters. GetRowFilter, SetColumns and the status text read the COLUMNNAME_*
        /// fields and CurrentChartTypeID that InitializeVariables sets.
        /// </summary>
        public override void Load()
        {
            this.InitializeVariables();

            if (datagridController != null)
            {
                datagridController.InitializeVariables();
            }


            // The data table must exist before SetColumns and GetDataView, because both do nothing
            // when dataTable is null.
            dataTable = this.GetDataTable();
            parentDataTable = this.GetParentDataTable();
            SetColumns();
            CurrentDataView = GetDataView();

            SetDataBinding(CurrentDataView, "");
            // New rows are blocked in the view. AddRow opens AllowNew only for the moment it
            // places an added row.
            SetAllowNew(false);
            this.AllowNavigation = false;
            this.AllowDrop = false;
            this.Dock = DockStyle.None;
            this.HorizScrollBar.Visible = true;
            this.VertScrollBar.Visible = true;
            this.ScrollToRow(0);
            this.EnableMenuItems();
            if (datagridController != null)
            {
                datagridController.EnableMenuItems(CurrentDataView);
            }
            columns = null;
        }
        /// <summary>
        /// Overwrites TableName from the constructor with the DAO table name. It then hands the
        /// freshly loaded table to the controller through SetControllerDataTable.
        /// </summary>
        public override DataTable GetDataTable()
        {
            SystemUserDAO.Columns columns = new SystemUserDAO.Columns();
            dataTable = columns.Load();
            dataTable.TableName = columns.TABLE_NAME;
            TableName = columns.TABLE_NAME;

            this.SetControllerDataTable();
            return dataTable;
        }
        public override DataTable GetParentDataTable()
        {
            QuanoLix.easySuite.UpdateDAO.ChartTypes charttypes = new QuanoLix.easySuite.UpdateDAO.ChartTypes();

            parentDataTable = charttypes.Load();
            parentDataTable.TableName = charttypes.TABLE_NAME;
            charttypes = null;
            return parentDataTable;
        }
        /// <summary>
        /// Sort and filter are recomputed on every call. When dataTable is null, the previous
        /// CurrentDataView is returned unchanged, and it may be null.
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
        /// Convert makes both comparisons numeric whatever the stored column type is. With
        /// CurrentParentID 3 and both columns present, the result is "Convert(&lt;id&gt;,
        /// 'System.Int32') &lt;&gt; 0 and Convert(&lt;parent&gt;, 'System.Int32') = 3". That hides
        /// rows with id 0 and rows of other chart types. If neither column exists, the filter is
        /// empty and every current row shows.
        /// </summary>
        public override string GetRowFilter()
        {
            string rowfilter = "";

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(COLUMNNAME_ID))
                    rowfilter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";

                if (dataTable.Columns.Contains(COLUMNNAME_PARENTID))
                {
                    if (rowfilter != "")
                        rowfilter = rowfilter + " and ";

                    rowfilter = rowfilter + "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + this.CurrentParentID;
                }
            }
            return rowfilter;
        }
        /// <summary>
        /// Fills a 7 by 4 header table with text, font name, size and style for each row, all
        /// stored as strings. Every row starts with empty text, the default font and size, and
        /// Regular style. Only the title row and the chart type row are then restyled.
        /// </summary>
        public override void setHeaderInfo()
        {
            string headerline1 = "";
            string headerline2 = "_";
            char xchar = Convert.ToChar("_");
            int fieldTextIndex = 0;
            int fieldFontIndex = 1;
            int fieldSizeIndex = 2;
            int fieldStyleIndex = 3;
            string defaultFontName = "";
            decimal defaultFontSize = 0;

            int i;
            int rowindex;

            string headerFontSize;
            string subHeaderFontSize;

            // With no module or no preferences, the font name stays "" and the size stays 0. Every
            // size string, scaled ones included, is then "0".
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultFontName = currentModule.systemPreference.DefaultFontName;
                    defaultFontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            this.pageHeaderRowsCount = 7;
            this.pageHeaderRows = new string[this.pageHeaderRowsCount, 4];
            for (i = 0; i < this.pageHeaderRowsCount; i++)
            {
                this.pageHeaderRows[i, fieldTextIndex] = headerline1;
                this.pageHeaderRows[i, fieldFontIndex] = defaultFontName;
                this.pageHeaderRows[i, fieldSizeIndex] = Convert.ToString(defaultFontSize);
                this.pageHeaderRows[i, fieldStyleIndex] = Convert.ToString(FontStyle.Regular);
            }

            rowindex = 0;
            // Sizes are scaled in decimal. For example, a default size of 10 with a multiplier of
            // 1.5 gives 15 for the title.
            headerFontSize = Convert.ToString(defaultFontSize * (decimal)this.largeMultiplier);
            subHeaderFontSize = Convert.ToString(defaultFontSize * (decimal)this.mediumLargeMultiplier);
            this.pageHeaderRows[rowindex, fieldTextIndex] = headerline1;
            rowindex++;
            this.pageHeaderRows[rowindex, fieldTextIndex] = "Columns";
            this.pageHeaderRows[rowindex, fieldSizeIndex] = headerFontSize;
            this.pageHeaderRows[rowindex, fieldStyleIndex] = Convert.ToString(FontStyle.Bold);
            rowindex++;
            // PadRight extends the single "_" to a rule of 150 underscores. The same rule is used
            // above and below the chart type line.
            this.pageHeaderRows[rowindex, fieldTextIndex] = headerline2.PadRight(150, xchar);
            rowindex++;
            // CurrentParentDisplayName is set by ApplyFilter, so the header shows whichever chart
            // type was last applied.
            this.pageHeaderRows[rowindex, fieldTextIndex] = "Chart Type:  " + CurrentParentDisplayName;
            this.pageHeaderRows[rowindex, fieldSizeIndex] = subHeaderFontSize;
            this.pageHeaderRows[rowindex, fieldStyleIndex] = Convert.ToString(FontStyle.Bold);
            rowindex++;
            this.pageHeaderRows[rowindex, fieldTextIndex] = headerline2.PadRight(150, xchar);
            rowindex++;
            this.pageHeaderRows[rowindex, fieldTextIndex] = headerline1;
            rowindex++;
            // rowindex ends at 7, equal to pageHeaderRowsCount, so exactly rows 0 through 6 are
            // written.
            this.pageHeaderRows[rowindex, fieldTextIndex] = headerline1;
            rowindex++;
            columns = null;
        }
        /// <summary>
        /// Dock is cleared first because a docked control's bounds are set by its parent. After
        /// that, explicit Location and Size values take effect.
        /// </summary>
        public override void resizeGrid(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;

            Point tmplocation = new Point(0, top);
            Size tmpsize;

            if (this.Location != tmplocation)
            {
                this.Location = tmplocation;
            }

            // Location has just been set to x = 0, so Left is 0 here. For example, a container of
            // 800 by 600 with top 40 gives a size of 796 by 560.
            tmpsize = new Size(containerWidth - 4 - this.Left, containerHeight - top);

            if (this.Size != tmpsize)
            {
                this.Size = tmpsize;
            }
        }
        /// <summary>
        /// The controller adds the row, and this code then treats the last row of the underlying
        /// table as the added one. Row counts come from the table, not from the filtered view.
        /// </summary>
        public override void AddRow(int rowIndex, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            string undoTabbedLine;
            string redoTabbedLine;
            #region controller
            if (datagridController != null)
            {
                datagridController.Add(charttypeid, mappingname, name, width, alignment);
            }
            #endregion
            #region delete the last row and set the added row index
            if (CurrentDataView != null)
            {
                CurrentDataView.AllowNew = true;

                // With rowIndex -1 the added row stays at the end. For example, a table with 10
                // rows after the add selects index 9. Any other index moves that last row to
                // rowIndex.
                if (rowIndex == -1)
                {
                    rowIndex = CurrentDataView.Table.Rows.Count - 1;
                }
                else
                {
                    MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
                }
                CurrentDataView.AllowNew = false;
            }
            #endregion
            SetCurrentRow(rowIndex);
            IsDirty = true;
            if (datagridController != null)
            {
                datagridController.EnableMenuItems(CurrentDataView);
            }
            this.resizeHeadingColumn();

            // This runs after SetCurrentRow, so the selected-rows snapshot is the added row. Undo
            // and redo get the same text under the add-row action.
            undoTabbedLine = getUndoMetaData() + getUndoDataForSelectedRows();
            redoTabbedLine = undoTabbedLine;

            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoTabbedLine, redoTabbedLine);
        }
        /// <summary>
        /// Adds five styles: ID, Name, Mapping Name, Width and Alignment. ID and Width are Int32,
        /// and the rest are strings. AddTableStyle then registers them. SetColumns calls this only
        /// while the table style has no column styles.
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
        /// The DAO and columnsDataTable are created on first use and kept. While columnsDataTable
        /// is non-null it is not reloaded, even if CurrentChartTypeID changes. The controller then
        /// sets the chart type id and applies the user columns.
        /// </summary>
        public override void SetColumns()
        {
            bool retVal;

            if (dataTable != null)
            {
                if (columns == null)
                {
                    columns = new SystemUserDAO.Columns();
                }
                if (columnsDataTable == null)
                {
                    columnsDataTable = columns.LoadByChartType(this.CurrentChartTypeID);
                }
                if (dgTableStyle.GridColumnStyles.Count == 0)
                {
                    this.AddDefaultColumns();
                }
                if (datagridController != null)
                {
                    datagridController.SetChartTypeID();
                    retVal = datagridController.SetUserColumns();
                }
            }
        }
        /// <summary>
        /// Puts the formatted name of the current row into the child panel. This is "" when there
        /// is no usable current row.
        /// </summary>
        public override void SetStatusBar()
        {
            string tmpStr;

            tmpStr = this.CurrentThreadColumnDisplayName;
            suiteStatusBar.UpdateCurrentChildPanel(tmpStr);
        }
        public override void ApplyFilter(int id, bool showDeleted)
        {
            QuanoLix.easySuite.UpdateDAO.ChartTypes charttypes = new QuanoLix.easySuite.UpdateDAO.ChartTypes();
            SystemUserDAO.Columns columns = new SystemUserDAO.Columns();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            this.CurrentParentID = id;
            // If no chart type matches the id, CurrentParentDisplayName keeps its previous value.
            DataRow foundrow = charttypes.Find(parentDataTable, this.CurrentParentID);

            if (foundrow != null)
            {
                this.CurrentParentDisplayName = formatFunctions.FormatStringForDisplay(foundrow[charttypes.FIELD_CHARTTYPENAME].ToString());
            }
            foundrow = null;


            // This replaces the whole filter with the chart type condition alone. The id-not-zero
            // part from GetRowFilter is not included. For example, id 4 gives "Convert(<chart type
            // field>, 'System.Int32') = 4".
            rowFilter = "Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + id;

            DataGridColumnStyle tmpstyle;
            // showDeleted does not change which rows pass the filter. It only shows the
            // deleted-flag column as "Deleted?" at width 75, or hides it with an empty header and
            // width 0.
            if (showDeleted)
            {
                if (rowFilter == null)
                {
                    rowFilter = "";
                }
                if (datagridController != null)
                {
                    tmpstyle = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (tmpstyle != null)
                    {
                        tmpstyle.HeaderText = "Deleted?";
                        tmpstyle.Width = 75;
                    }
                }
            }
            else
            {
                if (datagridController != null)
                {
                    tmpstyle = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (tmpstyle != null)
                    {
                        tmpstyle.HeaderText = "";
                        tmpstyle.Width = 0;
                    }
                }
            }

            if (CurrentDataView != null)
            {
                CurrentDataView.RowFilter = rowFilter;
                // Selection, scrolling, the status bar and row heights are updated only when rows
                // match. An empty result leaves them as they were.
                if (CurrentDataView.Count > 0)
                {
                    Select(0);
                    ScrollToRow(0);
                    SetStatusBar();
                    this.setRowsToMinimumHeight();
                }
            }
            categories = null;
            charttypes = null;
            formatFunctions = null;
        }
        /// <summary>
        /// Builds the confirmation text from the selected rows of CurrentDataView. With no
        /// selection the names are left out, and the text ends in "the  Column?".
        /// </summary>
        public override string GetDeleteMessage()
        {
            SystemUserDAO.Columns columns = new SystemUserDAO.Columns();
            string andword = " and ";
            string theword = " the ";
            string wordcolumn = " Column";

            this.setCurrentSelectedRows();
            if (CurrentSelectedRowIndexes != null)
            {
                int lastselectedrowindex;
                int i;
                int rowindex;
                int count;
                count = CurrentSelectedRowIndexes.Length;
                // Three or more rows are counted rather than named. For example, three rows give
                // "Are you sure you want to delete these 3 Columns?".
                if (count > 2)
                {
                    theword = " these " + count;
                    wordcolumn = " Columns";
                }
                else
                {
                    lastselectedrowindex = 0;
                    if (CurrentSelectedRowIndexes.Length > 0)
                    {
                        lastselectedrowindex = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
                    }
                    // Walks backwards from the last selected index. Each index other than the last
                    // one prepends " and ". For example, selected rows [1, 4] give "delete the
                    // Name4 and Name1 Columns?", and a single row gives "delete the Name4
                    // Column?".
                    for (i = count - 1; i >= 0; i--)
                    {
                        rowindex = Convert.ToInt32(CurrentSelectedRowIndexes[i]);
                        if (rowindex != lastselectedrowindex)
                        {
                            theword += andword;
                            wordcolumn = " Columns";
                        }
                        theword += CurrentDataView[rowindex][columns.FIELD_COLUMNNAME].ToString();
                    }
                }
            }

            string message = "Are you sure you want to delete" + theword + wordcolumn + "?";

            columns = null;

            return message;
        }
        #endregion
    }
}
