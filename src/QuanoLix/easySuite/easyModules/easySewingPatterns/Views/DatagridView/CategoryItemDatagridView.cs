/*
 * Shows the category items of one category in a grid, filtered to that category and, unless asked
 * otherwise, to rows not marked deleted. Load runs the setup in order: it binds the column-name
 * fields to CategoryItems field names, loads the item and category tables, sets up columns, then
 * builds a DataView from the row filter and binds it to the grid. Adds and updates go through
 * CategoryItems or the CategoryItemDatagridController, mark the grid dirty, record an undo entry,
 * and then, when a module is set, reload its open charts and refresh its available panel.
 * ApplyFilter switches the category shown, while setHeaderInfo and GetDeleteMessage build the
 * print header rows and a delete confirmation text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
	/// <summary>
	/// Grid view for category items. The state it uses, such as dataTable, parentDataTable,
	/// CurrentDataView, the COLUMNNAME_ fields and CurrentParentID, is inherited and shared by all
	/// the methods below, so the order of calls decides which values they see.
	/// </summary>
	public class CategoryItemDatagridView : IDatagridView
	{
        #region private locals
        private const string MODULENAME = "CategoryItemDatagridView.cs";
		#endregion

		#region constructors
		public CategoryItemDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // These three fields and the controller are set before InitializeDataGrid and
            // InitializeToolTip run, so they are in place during that setup.
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
			this.datagridController = new CategoryItemDatagridController(tableName, suitestatusbar, currentmodule);
            // The deleted-flag column name is set here for the setup calls below, and
            // InitializeVariables sets it again from the CategoryItems field name.
            this.COLUMNNAME_ISDELETED = "CATEGORYITEMISDELETED";
            this.InitializeDataGrid();
            this.InitializeToolTip();
        }
		#endregion

        #region public properties
        /// <summary>
        /// Returns the display-formatted name of the current row, or an empty string when there is
        /// no current row or the row is detached from its table. The name column is only read for
        /// attached rows.
        /// </summary>
        public string CurrentThreadCategoryItemDisplayName
        {
            get
            {
                string returnString = "";
                if (this.CurrentDataRow != null)
                {
                    if (this.CurrentDataRow.RowState != DataRowState.Detached)
                    {
                        CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                        returnString = commonFormatFunctions.FormatStringForDisplay(this.CurrentDataRow[this.COLUMNNAME_NAME].ToString());
                        commonFormatFunctions = null;
                    }
                }
                return returnString;
            }
        }
        #endregion

        #region IDatagridView functions
        /// <summary>
        /// Maps the generic column-name fields onto the CategoryItems schema. It must run before
        /// SetColumns, GetRowFilter and AddDefaultColumns, which all read these names.
        /// </summary>
        public override void InitializeVariables()
        {
            if (this.datagridController != null)
            {
                this.datagridController.InitializeCategoryInfo();
            }
            this.SetProgramDirectory();
            if (this.datagridController != null)
            {
                this.datagridController.SetProgramDirectory();
            }

            CategoryItems categoryItems = new CategoryItems();
            // The ID and row-ID names both point at the same item-id field.
            COLUMNNAME_ID = categoryItems.FIELD_CATEGORYITEMID;
            COLUMNNAME_ROWID = categoryItems.FIELD_CATEGORYITEMID;
            COLUMNNAME_NAME = categoryItems.FIELD_CATEGORYITEMNAME;
            COLUMNNAME_DESCRIPTION = categoryItems.FIELD_CATEGORYITEMDESCRIPTION;
            COLUMNNAME_PARENTID = categoryItems.FIELD_CATEGORYITEMPARENTID;
            COLUMNNAME_IMAGEFILENAME = categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME;
            COLUMNNAME_EMBEDDEDIMAGE = categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE;
            COLUMNNAME_LASTUPDATED = categoryItems.FIELD_CATEGORYITEMLASTUPDATED;
            COLUMNNAME_ISDELETED = categoryItems.FIELD_CATEGORYITEMISDELETED;
            // Enum.Parse throws if CurrentEditionTypeName is null or is not an EditionType member
            // name.
            this.CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), this.CurrentEditionTypeName);
            this.CurrentIDFieldName = categoryItems.FIELD_CATEGORYITEMID;
            this.CurrentParentIDFieldName = categoryItems.FIELD_CATEGORYITEMCATEGORYID;
            this.CurrentGrandparentIDFieldName = "";
            if (this.datagridController != null)
            {
                // Column widths are set up only after every column name above has been assigned.
                this.datagridController.initializeColumnWidths();
            }
            // Converting the member to its name and parsing it back yields the same member, so
            // this stores the integer value of ChartTypes.CategoryItems. SetColumns uses it to
            // load the column layout.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.CategoryItems.ToString());
            categoryItems = null;
        }

        /// <summary>
        /// The order of these steps matters: GetDataTable sets dataTable, which SetColumns,
        /// GetRowFilter and GetDataView all check for null, and the view must exist before it is
        /// bound and passed to the controller.
        /// </summary>
        public override void Load()
        {
            this.InitializeVariables();
            if (this.datagridController != null)
            {
                this.datagridController.InitializeVariables();
            }
            dataTable = GetDataTable();
            this.parentDataTable = GetParentDataTable();
            SetColumns();
            this.CurrentDataView = this.GetDataView();
            SetDataBinding(this.CurrentDataView, "");
            // New rows cannot be typed into the grid. AddRow turns AllowNew on only for as long as
            // it inserts a row.
            SetAllowNew(false);
            AllowNavigation = false;
            this.AllowDrop = false;
            this.Dock = DockStyle.None;
            this.HorizScrollBar.Visible = true;
            this.VertScrollBar.Visible = true;
            this.EnableMenuItems();
            if (this.datagridController != null)
            {
                this.datagridController.EnableMenuItems(this.CurrentDataView);
            }
            ScrollToRow(0);
        }

        /// <summary>
        /// Loads only the items of CurrentParentID, so the parent id must be set before this runs.
        /// It both assigns dataTable and returns it.
        /// </summary>
        public override DataTable GetDataTable()
        {
            CategoryItems categoryItems = new CategoryItems();
            dataTable = categoryItems.LoadByCategory(this.CurrentParentID);
            dataTable.TableName = categoryItems.TABLE_NAME;
            TableName = categoryItems.TABLE_NAME;
            this.CurrentChildIDFieldName = categoryItems.FIELD_CATEGORYITEMPARENTID;
            SetControllerDataTable(); // this MUST come after this.dataTable is set!
            categoryItems = null;
            return dataTable;
        }

        /// <summary>
        /// Loads every category. ApplyFilter searches this table for the display name of the
        /// selected category.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            Categories categories = new Categories();
            parentDataTable = categories.Load();
            parentDataTable.TableName = categories.TABLE_NAME;
            categories = null;
            return parentDataTable;
        }

        /// <summary>
        /// When dataTable is null, the previous CurrentDataView (possibly null) is returned
        /// unchanged. CurrentRows includes unchanged, added and modified rows, but leaves out rows
        /// removed with DataRow.Delete.
        /// </summary>
        public override DataView GetDataView()
        {
            CategoryItems categoryItems = new CategoryItems();
            sort = GetSort();
            rowFilter = GetRowFilter();

            if (dataTable != null)
            {
                this.CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }
            categoryItems = null;
            return this.CurrentDataView;
        }

        /// <summary>
        /// Builds the filter only from columns the table actually has. For parent id 7 with both
        /// columns present it yields "Convert(&lt;category id field&gt;, 'System.Int32') = 7 and
        /// Convert(&lt;deleted field&gt;, 'System.Boolean') = false". With neither column present
        /// it yields "", which means no filter.
        /// </summary>
        public override string GetRowFilter()
        {
            string returnString = "";
            CategoryItems categoryItems = new CategoryItems();
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(categoryItems.FIELD_CATEGORYITEMCATEGORYID))
                {
                    // Convert makes the comparison numeric even when the column holds strings.
                    returnString = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + this.CurrentParentID;
                }
                if (dataTable.Columns.Contains(this.COLUMNNAME_ISDELETED))
                {
                    if (returnString != "")
                    {
                        returnString = returnString + " and ";
                    }
                    returnString = returnString + "Convert(" + this.COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
                }

            }
            categoryItems = null;
            return returnString;

        }

        /// <summary>
        /// Pins the grid to the left edge at the given top. Because Location is set to x = 0 first,
        /// Left is 0 and the width becomes containerWidth - 4. For example, a container of 800 by
        /// 600 with top 50 gives location (0, 50) and size (796, 550).
        /// </summary>
        public override void resizeGrid(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;

            Point controllerPoint = new Point(0, top);
            // Location and Size are assigned only when the new value differs from the current one.
            if (!(this.Location == controllerPoint))
            {
                this.Location = controllerPoint;
            }

            Size controllerSize = new Size(containerWidth - 4 - this.Left, containerHeight - top);
            if (!(this.Size == controllerSize))
            {
                this.Size = controllerSize;
            }
        }

        /// <summary>
        /// Appends the row's values at the end of the view, since rowIndex is the current row
        /// count. Convert.ToInt32 throws a FormatException if the category or parent id field is
        /// empty or not numeric.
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

                int categoryid = System.Convert.ToInt32(dataRowNew[this.COLUMNNAME_CATEGORYITEMCATEGORYID].ToString());
                string name = dataRowNew[this.COLUMNNAME_CATEGORYITEMNAME].ToString();
                string description = dataRowNew[this.COLUMNNAME_CATEGORYITEMDESCRIPTION].ToString();
                int parentid = System.Convert.ToInt32(dataRowNew[this.COLUMNNAME_CATEGORYITEMPARENTID].ToString());
                string imagefilename = dataRowNew[this.COLUMNNAME_CATEGORYITEMIMAGEFILENAME].ToString();
                string embeddedimage = dataRowNew[this.COLUMNNAME_CATEGORYITEMEMBEDDEDIMAGE].ToString();

                AddRow(rowIndex, categoryid, name, description, parentid, imagefilename, embeddedimage);
            }
        }

        /// <summary>
        /// A rowIndex of -1 leaves the new row wherever the view's sort places it. Any other index
        /// moves it to that position. Both branches assume Add appended the new row as the last row
        /// of the table.
        /// </summary>
        public override void AddRow(int rowIndex, int categoryid, string name, string description, int parentid, string imagefilename, string embeddedimage)
        {
            if (this.CurrentDataView != null)
            {
                CategoryItems categoryItems = new CategoryItems();
                CurrentDataView.AllowNew = true;
                bool rowAdded = categoryItems.Add(dataTable, categoryid, name, description, parentid, DateTime.Now, imagefilename, embeddedimage);
                if (rowIndex == -1)
                {
                    // For the -1 case, the position is found by looking up where the view shows
                    // the table's last row.
                    rowIndex = getRowIndex(CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1]); // just added, where the view shows it
                }
                else
                {
                    MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
                }
                // AllowNew is switched off again so the grid accepts no typed-in rows.
                CurrentDataView.AllowNew = false;

                this.SetCurrentRow(rowIndex);
                this.IsDirty = true;
                datagridController.EnableMenuItems(this.CurrentDataView);
                this.resizeHeadingColumn();

                // The before and after images are identical, and both are taken after the row is
                // added and selected. This records the add as a single entry.
                string beforeImage = this.getUndoMetaData() + this.getUndoDataForSelectedRows();
                String afterImage = beforeImage;
                this.AddToUndoRedoList(undoRedo_ActionIndex_AddRow, beforeImage, afterImage);

                // Looks the new row up by category and name. CurrentID changes only when a match
                // is found.
                DataRow dataRowInDataTable = categoryItems.Find(categoryid, name);
                if (dataRowInDataTable != null)
                {
                    this.CurrentID = System.Convert.ToInt32(dataRowInDataTable[categoryItems.FIELD_CATEGORYITEMID].ToString());
                }
                if (this.currentModule != null)
                {
                    this.currentModule.ReloadCategoryItemsInOpenCharts(this.CurrentDataView);
                    this.currentModule.AddToAvailablePanel(dataRowInDataTable, this.CurrentChartTypeID, this.CurrentID);
                }
                categoryItems = null;
            }
        }

        /// <summary>
        /// The controller returns the updated table, which replaces dataTable. CurrentDataView is
        /// not rebuilt here.
        /// </summary>
        public override void UpdateRow(int rowIndex, int categoryItemID, int categoryid, string name, string description, int parentid, string imagefilename, string embeddedimage)
		{
            CategoryItems categoryItems = new CategoryItems();
			dataTable = datagridController.Update(categoryItemID, categoryid, name, description, parentid, imagefilename, embeddedimage);

            // Clearing the selection first means only the edited row is selected when
            // getUndoDataForSelectedRows builds the undo image.
            this.unselectAllRows();
			SetCurrentRow(rowIndex);
			IsDirty = true;
            this.resizeHeadingColumn();

            string beforeImage = this.getUndoMetaData() + this.getUndoDataForSelectedRows();
            String afterImage = beforeImage;
            this.AddToUndoRedoList(undoRedo_ActionIndex_UpdateRow, beforeImage, afterImage);

            // Searches the new table by category and name. The available panel is refreshed only
            // when a row is found and a module is set.
            DataRow dataRowInDataTable = categoryItems.Find(dataTable, categoryid, name);
            if (dataRowInDataTable != null && currentModule != null)
            {
                bool panelUpdated = currentModule.UpdateAvailablePanel(dataRowInDataTable, CurrentChartTypeID, System.Convert.ToInt32(categoryItemID));
            }
            if (this.currentModule != null)
            {
                this.currentModule.ReloadCategoryItemsInOpenCharts(this.CurrentDataView);
            }
			categoryItems = null;
		}

        /// <summary>
        /// Builds the default grid columns from the mapped column names. The deleted-flag column
        /// starts with an empty header, which is the hidden state that ApplyFilter also uses when
        /// deleted rows are not shown.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, this.COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, this.COLUMNNAME_NAME, "Name", "", 100, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, this.COLUMNNAME_DESCRIPTION, "Description", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Int32"), true, this.COLUMNNAME_PARENTID, "Parent", "0", 125, false, false, 125, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, this.COLUMNNAME_IMAGEFILENAME, "Image File Name", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, this.COLUMNNAME_EMBEDDEDIMAGE, "Embedded Image", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Boolean"), true, this.COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();
        }

        /// <summary>
        /// The columns object and its table are created once and then reused. The layout is loaded
        /// by CurrentChartTypeID, so InitializeVariables must have run first.
        /// </summary>
        public override void SetColumns()
        {
            if (this.dataTable != null)
            {
                if (columns == null)
                {
                    columns = new Columns();
                }
                if (columnsDataTable == null)
                {
                    columnsDataTable = columns.LoadByChartType(this.CurrentChartTypeID);
                }
                // Default columns are added only when the table style has none, so calling Load
                // again does not add duplicate columns.
                if (dgTableStyle.GridColumnStyles.Count == 0)
                {
                    AddDefaultColumns();
                }
                datagridController.SetChartTypeID();
                // The controller then applies the user's saved column settings on top of the
                // defaults.
                bool usercolumnset = datagridController.SetUserColumns();
            }
        }

        /// <summary>
        /// Shows the current item's name in the child panel, or an empty string when there is no
        /// attached current row.
        /// </summary>
        public override void SetStatusBar()
        {
            string currentThreadCategoryItemDisplayName = this.CurrentThreadCategoryItemDisplayName;

            suiteStatusBar.UpdateCurrentChildPanel(currentThreadCategoryItemDisplayName);
        }

        /// <summary>
        /// Switches the grid to the category with the given id. The table is not reloaded: the new
        /// filter is applied to the existing view. If the id is not found in parentDataTable, the
        /// previous display name is kept.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            Categories categories = new Categories();
            CategoryItems categoryItems = new CategoryItems();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            this.CurrentParentID = id;
            DataRow dataRow = categories.Find(this.parentDataTable, this.CurrentParentID);
            if (dataRow != null)
            {
                this.CurrentParentDisplayName = commonFormatFunctions.FormatStringForDisplay(dataRow[categories.FIELD_CATEGORYNAME].ToString());
                dataRow = null;
            }
            // Unlike GetRowFilter, this builds the filter without checking which columns exist.
            // For id 3 with showDeleted false, the result is "Convert(<category id field>,
            // 'System.Int32') = 3 and Convert(<deleted field>, 'System.Boolean') = false".
            this.rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + id;
            if (showDeleted)
            {
                this.rowFilter = this.rowFilter ?? "";
                if (this.datagridController != null)
                {
                    // When deleted rows are shown, the deleted-flag column gets the header
                    // "Deleted?" and a width of 75 so the flag can be seen.
                    DataGridColumnStyle dataGridColumnStyle = this.datagridController.getColumnStyle(this.COLUMNNAME_ISDELETED);
                    if (dataGridColumnStyle != null)
                    {
                        dataGridColumnStyle.HeaderText = "Deleted?";
                        dataGridColumnStyle.Width = 75;
                    }
                }
            }
            else
            {
                this.rowFilter = this.rowFilter + " and " + "Convert(" + this.COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
                if (this.datagridController != null)
                {
                    // When deleted rows are hidden, the column is also hidden again with an empty
                    // header and width 0.
                    DataGridColumnStyle dataGridColumnStyle = this.datagridController.getColumnStyle(this.COLUMNNAME_ISDELETED);
                    if (dataGridColumnStyle != null)
                    {
                        dataGridColumnStyle.HeaderText = "";
                        dataGridColumnStyle.Width = 0;
                    }
                }
            }
            if (this.CurrentDataView != null)
            {
                this.CurrentDataView.RowFilter = this.rowFilter;

                // The current row, scroll position, status bar and row heights are reset only when
                // the filtered view has rows. An empty view leaves them as they were.
                if (this.CurrentDataView.Count > 0)
                {
                    this.SetCurrentRow(0);
                    ScrollToRow(0);
                    this.SetStatusBar();
                    setRowsToMinimumHeight();
                }
            }
            categories = null;
            categoryItems = null;
            commonFormatFunctions = null;
        }
        #endregion

        /// <summary>
        /// Points the parent-item combo box at the items of CurrentParentID. The style found under
        /// the parent-id field must be a DatagridViewComboBoxColumn, otherwise the cast throws.
        /// </summary>
        private void resetComboBoxColumn()
        {
            CategoryItems categoryItems = new CategoryItems();
            DataTable comboTable = getCategoryComboBoxTable(this.CurrentParentID);
            comboTable.TableName = "ParentCategoryItems";

            DatagridViewComboBoxColumn comboBoxColumn = (DatagridViewComboBoxColumn)this.dgTableStyle.GridColumnStyles[categoryItems.FIELD_CATEGORYITEMPARENTID];
            comboBoxColumn.datagridController._comboBox.DataSource = comboTable;
            categoryItems = null;
        }

        /// <summary>
        /// Fills pageHeaderRows, in which each row holds the text, font name, font size and font
        /// style at indexes 0 to 3. Every row is first set to a blank line in the default font,
        /// then specific rows are overwritten.
        /// </summary>
        public override void setHeaderInfo()
        {
            string spacer = "";
            string headerSeperator = "_";
            char charHeaderSeperator = Convert.ToChar(headerSeperator);

            int fieldNameIndex = 0;
            int fontNameIndex = 1;
            int fontSizeIndex = 2;
            int fontStyleIndex = 3;

            // set default fonts and font sizes

            string defaultFontName = "";
            decimal defaultFontSize = 0;
            // Without a module or system preference, the font name stays empty and the size stays
            // 0, so every size written below becomes "0".
            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    defaultFontName = this.currentModule.systemPreference.DefaultFontName;
                    defaultFontSize = System.Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Seven is the number of rows written below: blank, title, rule, category name, blank,
            // rule, blank. Each one advances currentRow by one.
            this.pageHeaderRowsCount = 7;
            this.pageHeaderRows = new string[this.pageHeaderRowsCount, 4];
            for (int index = 0; index < this.pageHeaderRowsCount; index++)
            {
                this.pageHeaderRows[index, fieldNameIndex] = spacer;
                this.pageHeaderRows[index, fontNameIndex] = defaultFontName;
                this.pageHeaderRows[index, fontSizeIndex] = Convert.ToString(defaultFontSize);
                this.pageHeaderRows[index, fontStyleIndex] = Convert.ToString(FontStyle.Regular);
            }

            #region new header sections

            int currentRow = 0;
            // The title size is the default size multiplied by largeMultiplier, and the category
            // line uses mediumLargeMultiplier. Both are stored as strings like the other fields.
            string y2kpad = Convert.ToString(defaultFontSize * System.Convert.ToDecimal(largeMultiplier));
            string largepad = Convert.ToString(defaultFontSize * System.Convert.ToDecimal(mediumLargeMultiplier));

            this.pageHeaderRows[currentRow, fieldNameIndex] = spacer;
            currentRow++;
            this.pageHeaderRows[currentRow, fieldNameIndex] = "Category Items";
            this.pageHeaderRows[currentRow, fontSizeIndex] = y2kpad;
            this.pageHeaderRows[currentRow, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            currentRow++;
            // Padding a one-character "_" to 150 with the same character gives a rule of 150
            // underscores.
            this.pageHeaderRows[currentRow, fieldNameIndex] = headerSeperator.PadRight(150, charHeaderSeperator);
            currentRow++;
            this.pageHeaderRows[currentRow, fieldNameIndex] = "Category:  " + this.CurrentParentDisplayName;
            this.pageHeaderRows[currentRow, fontSizeIndex] = largepad;
            this.pageHeaderRows[currentRow, fontStyleIndex] = Convert.ToString(FontStyle.Bold);
            currentRow++;
            this.pageHeaderRows[currentRow, fieldNameIndex] = spacer;
            currentRow++;
            this.pageHeaderRows[currentRow, fieldNameIndex] = headerSeperator.PadRight(150, charHeaderSeperator);
            currentRow++;
            this.pageHeaderRows[currentRow, fieldNameIndex] = spacer;
            currentRow++;
            #endregion
        }

        /// <summary>
        /// Builds the confirmation text from the selected rows. The indexes are positions in
        /// CurrentDataView, so names are read through the view, not the table. A null selection
        /// keeps the default singular wording with no names.
        /// </summary>
        public override string GetDeleteMessage()
        {
            CategoryItems categoryItems = new CategoryItems();
            string linefeed = " and ";
            string deleteMessage = " the ";
            string deleteThing = " Category Item";
            setCurrentSelectedRows();

            if (CurrentSelectedRowIndexes != null)
            {
                int CurrentSelectedRowsCount = CurrentSelectedRowIndexes.Length;
                // With three or more rows selected, the names are replaced by the count and the
                // plural wording.
                if (CurrentSelectedRowsCount > 2)
                {
                    deleteMessage = " these " + CurrentSelectedRowsCount;
                    deleteThing = " Category Items";
                }
                else
                {
                    // With one or two rows, names are added from the last selected index
                    // backwards. For selected indexes [2, 5], row 5 is added first, then " and "
                    // plus the name of row 2, and the wording becomes plural. An empty array skips
                    // the loop and lists no names.
                    int lastSelectedRow = 0;
                    if (CurrentSelectedRowIndexes.Length > 0)
                    {
                        lastSelectedRow = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
                    }
                    int counter = CurrentSelectedRowsCount - 1;
                    while (counter >= 0)
                    {
                        int currentRowIndex = System.Convert.ToInt32(CurrentSelectedRowIndexes[counter]);
                        if (currentRowIndex != lastSelectedRow)
                        {
                            deleteMessage += linefeed;
                            deleteThing = " Category Items";
                        }
                        deleteMessage += CurrentDataView[currentRowIndex][categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                        counter--;
                    }
                }
            }
            string returnmessage = "Are you sure you want to delete the " + deleteMessage + deleteThing + "?";
            categoryItems = null;
            return returnmessage;
        }
	}
}
