/*
 * Serves as the base of the grid controllers. Load resolves the chart type ID, fills dataTable and
 * parentDataTable through overridable getters, lets the module reapply unsaved data and builds
 * CurrentDataView, which most later methods read. Column layouts move from the cached Columns
 * table into the grid's table style by SetUserColumns, and back by SaveColumnData; both select
 * rows by currentChartTypeID, so that ID must be set first. Menu states are computed from the
 * view, the chart type ID and the module's mode, then pushed to currentModule along with undo
 * entries; with no module those calls do nothing. Lookup tables are cached in public fields on
 * first use.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
	/// <summary>
	/// The base of the grid controllers: it holds the grid's table and view, filters and finds
	/// rows, keeps the user's column layout and passes undo data and menu states to the module.
	/// </summary>
	public class IDatagridController
	{
		/// <summary>
		/// Passed to errorLogger as the source name when SetInternalRowNumbers or FindDataRow logs
		/// a caught exception.
		/// </summary>
		private const string MODULENAME = "IDatagridController.cs";

		public IDatagridController()
		{
		}

        /// <summary>
        /// The Add, Update, Delete, DeleteRow, ApplyFilter and AddRow overloads here are hooks: the
        /// base versions do nothing or return a fixed result, and a controller overrides the ones
        /// its chart uses.
        /// </summary>
        public virtual void Add(int moduleid, string name, string value, int parentid, string imagefilename, string embeddedimage) { }

        public virtual void Add(int charttypeid, string mappingname, string name, int width, string alignment) { }

		/// <summary>
		/// The base returns false, so an add through a controller that does not override this
		/// reports failure.
		/// </summary>
		public virtual bool Add(int lineid, string name, string url, string description, int ratingid, int colorfamilyid, string imagefilename, string embeddedimage)
		{ return false; }

        public virtual void Add(int lineManufacturerID, string lineName, string lineDescription, int parentID) { }

        public virtual void Delete(int id) { }

        /// <summary>
        /// Save, export, print, print preview, page setup, properties, close and exit are always
        /// enabled. Only Save As follows the dirty flag, so isDirty false greys out Save As alone.
        /// </summary>
        public virtual void EnableMenuItems_File(bool isDirty)
        {
            bool save = true;
            bool saveAs = isDirty;
            bool export = true;
            bool print = true;
            bool printPreview = true;
            bool pageSetup = true;

            bool properties = true;


            bool close = true;
            bool exit = true;

            // Without a module the computed states are dropped, and the menu keeps whatever state
            // it had.
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_File(save, saveAs, export, print, printPreview, pageSetup, properties, close, exit);
            }
        }

        /// <summary>
        /// The system-table items are set first. Then every Tools item starts enabled, an empty
        /// view switches off the items that need rows, and the chart type ID rules below override
        /// both, so the last rule to touch a flag wins.
        /// </summary>
        public virtual void EnableMenuItems_Tools(DataView currentDataView)
        {
            EnableMenuItems_Tools_SystemTables();

            bool editColumns = true;
            bool findInAll = true;
            bool replaceInAll = true;
            bool advanced = true;
            bool excludedList = true;
            bool fabricList = true;
            bool acceptedAndRejected = true;
            bool accept = true;
            bool convert = true;
            bool sortCategoryItems = true;
            bool leaveChart = true;
            bool editEmbellishments = true;
            bool editGarmentPanels = true;
            bool options = true;

            // This replaces CurrentDataView with the argument; a null view clears it and skips the
            // empty-view rule.
            this.CurrentDataView = currentDataView;

            if (CurrentDataView != null)
            {
                if (CurrentDataView.Count == 0)
                {
                    findInAll = false;
                    replaceInAll = false;
                    advanced = false;
                    excludedList = false;
                    fabricList = false;
                    acceptedAndRejected = false;
                    editColumns = false;
                    editEmbellishments = false;
                    options = false;
                    editGarmentPanels = false;
                    sortCategoryItems = false;
                }
            }

            // With no chart type ID, options is forced back on even after an empty view turned it
            // off. For example, ID 0 with no rows leaves options true but findInAll false.
            if (CurrentChartTypeID == 0)
            {
                editColumns = false;
                editEmbellishments = false;
                editGarmentPanels = false;
                options = true;
                sortCategoryItems = false;
            }
            else
            {
                // For IDs 2, 5 and 6 the search and list items are off whatever the row count.
                // Options, editGarmentPanels and sortCategoryItems keep the value from the
                // empty-view rule.
                if (CurrentChartTypeID == 2 || CurrentChartTypeID == 5 || CurrentChartTypeID == 6)
                {
                    findInAll = false;
                    replaceInAll = false;
                    advanced = false;
                    excludedList = false;
                    fabricList = false;
                    acceptedAndRejected = false;
                    editColumns = false;
                    editEmbellishments = false;
                }
                else
                {
                    // ID 7 turns the search and list items back on even for an empty view, but
                    // column and embellishment editing stay off. Any other ID keeps the empty-view
                    // result.
                    if (CurrentChartTypeID == 7)
                    {
                        findInAll = true;
                        replaceInAll = true;
                        advanced = true;
                        excludedList = true;
                        fabricList = true;
                        acceptedAndRejected = true;
                        editColumns = false;
                        editEmbellishments = false;
                    }
                }
            }

            if (currentModule != null)
            {
                // The flags are positional, so their order in this call, not the order of the
                // locals above, decides which menu item each one reaches.
                currentModule.EnableMenuItems_Tools(findInAll, replaceInAll, advanced, excludedList, fabricList, acceptedAndRejected, editColumns, editEmbellishments, options, editGarmentPanels, sortCategoryItems, accept, convert, leaveChart);
            }
        }

        /// <summary>
        /// The base has no lookup and returns null.
        /// </summary>
        public virtual DataRow Find(int lineID, string fabricName)
        {
            DataRow dataRow = null;

            return dataRow;
        }

        /// <summary>
        /// Order matters: the category table, program directory and row limit come first, the
        /// edition name is parsed next, and the column arrays are built last from the cached or
        /// newly loaded column table.
        /// </summary>
        public virtual void InitializeVariables()
        {
            InitializeCategoryInfo();
            SetProgramDirectory();
            SetRowLimit();

            // Enum.Parse is case-sensitive here and throws ArgumentException for any name other
            // than Trial, Standard or Pro. The default "Trial" gives EditionType.Trial.
            currentEditionType = (EditionType)System.Enum.Parse(typeof(EditionType), currentEditionTypeName);

            // This reads currentChartTypeID, so the ID must be resolved first, for example by
            // SetChartTypeID or Load. Otherwise the rows of chart type 0 are selected.
            initializeColumnWidths();
        }

        public virtual bool Save()
        {
            return true;
        }

        public virtual DataTable Update(int ratingid, int moduleid, string name, string value, int parentid, string imagefilename, string embeddedimage)
        {
            return dataTable;
        }

        public virtual DataTable Update(int columnid, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            return dataTable;
        }

		public virtual DataTable Update(int fabricID, int lineid, string name, string url, string description, int ratingid, int colorfamilyid, string imagefilename, string embeddedimage)
		{ return null; }

        public virtual DataTable Update(int lineID, int lineManufacturerID, string lineName, string lineDescription, int parentID)
        {
            return dataTable;
        }

        /// <summary>
        /// A cache shared by two methods: GetCategoryItemID(string) fills it through LoadByModule
        /// and GetCategoryComboBoxTable through Load. Whichever runs first decides what both later
        /// search, and SaveCategoryItemData writes it back.
        /// </summary>
        public DataTable categoryItemsDataTable;

        /// <summary>
        /// The grid's table, replaced on every Load by GetDataTable. The row limit, row
        /// serialization, column captions and column number lookups all read it.
        /// </summary>
        public DataTable dataTable;

        public SuiteStatusBar suiteStatusBar;

        /// <summary>
        /// The owning module. Menu states, undo entries, configuration and preferences are reached
        /// through it, and most such calls are skipped while it is null.
        /// </summary>
        public easyModule currentModule;

        public TextBox _textBox;

        /// <summary>
        /// The text form of the edition. InitializeVariables and SetCurrentEditionType parse it
        /// into currentEditionType, so it must name an EditionType member.
        /// </summary>
        private string currentEditionTypeName = "Trial";

        private EditionType currentEditionType = EditionType.Trial;

        /// <summary>
        /// Leaves programDirectory as it was when the module or its system configuration is
        /// missing.
        /// </summary>
        public void SetProgramDirectory()
        {
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programDirectory = currentModule.systemConfig_System.Directory_Program;
                }
            }
        }

        /// <summary>
        /// Replaces the default limit of 10 with the module's configured trial limit. Without a
        /// module or a module configuration, the field keeps its current value.
        /// </summary>
        public void SetRowLimit()
        {
            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    rowLimit = currentModule.moduleConfig_Module.RowLimit_Trial_Favorites;
                }
            }
        }

        /// <summary>
        /// Loads the category table only once; later calls keep the cached table.
        /// </summary>
        public virtual void InitializeCategoryInfo()
        {
            if (categories == null)
            {
                categories = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Categories();
                // GetCategoryID searches this same field and loads its own by-module table only
                // while the field is null. After this call it therefore searches the table loaded
                // here.
                categoriesDataTable = categories.Load();
            }
        }

        /// <summary>
        /// Builds four parallel arrays, one slot per column row of the current chart type, in
        /// Select order. Default and maximum widths both start at the stored width, and
        /// readOnlyColumnIndexes[i] is simply i, so three rows give {0, 1, 2}.
        /// InitializeColumnWidths builds the same arrays, but it is a separate virtual method:
        /// overriding one does not change the other, and InitializeVariables calls this one.
        /// </summary>
        public virtual void initializeColumnWidths()
        {
            System.Data.DataRow[] selectedRows;
            int index = 0;

            // A new Columns object is made on each call, but columnsDataTable is loaded only when
            // null. A table cached for an earlier chart type is kept, and the Select below finds
            // only those rows of the current ID that it holds.
            columns = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns();
            if (columnsDataTable == null)
            {
                columnsDataTable = columns.LoadByChartType(currentChartTypeID);
            }
            // Convert makes the comparison numeric whatever type the column holds. With ID 23 the
            // filter reads Convert(<chart type column>, 'System.Int32') = 23.
            selectedRows = columnsDataTable.Select("Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + currentChartTypeID);

            defaultColumnWidths = new int[selectedRows.Length];
            maximumColumnWidths = new int[selectedRows.Length];
            columnNames = new string[selectedRows.Length];
            readOnlyColumnIndexes = new int[selectedRows.Length];

            foreach (System.Data.DataRow columnRow in selectedRows)
            {
                // The width goes through ToString, so an empty or non-numeric stored width throws
                // FormatException and stops the build part way.
                int width = Convert.ToInt32(columnRow[columns.FIELD_COLUMNWIDTH].ToString());

                defaultColumnWidths[index] = width;
                maximumColumnWidths[index] = width;
                columnNames[index] = columnRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();
                readOnlyColumnIndexes[index] = index;

                index++;
            }

            selectedRows = null;
        }

        public DataView CurrentDataView
        {
            get { return currentDataView; }
            set { currentDataView = value; }
        }

        public string CurrentIDFieldName
        {
            get { return currentIDFieldName; }
            set { currentIDFieldName = value; }
        }

        public string CurrentParentIDFieldName
        {
            get { return currentParentIDFieldName; }
            set { currentParentIDFieldName = value; }
        }

        public string CurrentGrandparentIDFieldName
        {
            get { return currentGrandparentIDFieldName; }
            set { currentGrandparentIDFieldName = value; }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public ChartTypes CurrentChartType
        {
            get { return currentChartType; }
            set { currentChartType = value; }
        }

        /// <summary>
        /// 0 means the ID is not resolved yet; SetChartTypeID looks it up only while it is 0.
        /// </summary>
        public int CurrentChartTypeID
        {
            get { return currentChartTypeID; }
            set { currentChartTypeID = value; }
        }

        public string CurrentEditionTypeName
        {
            get { return currentEditionTypeName; }
            set { currentEditionTypeName = value; }
        }

        public EditionType CurrentEditionType
        {
            get { return currentEditionType; }
            set { currentEditionType = value; }
        }

        /// <summary>
        /// These column names are public fields rather than constants, so a controller can point
        /// the shared code at its own table. FindDataRow reads COLUMNNAME_NAME and GetDataView
        /// reads COLUMNNAME_ISDELETED.
        /// </summary>
        public string COLUMNNAME_ROWID = "ROWID";

        public string COLUMNNAME_ID = "FABRICID";

        public string COLUMNNAME_NAME = "FABRICNAME";

        public string COLUMNNAME_ISDELETED = "FABRICISDELETED";

        public string COLUMNNAME_LASTUPDATED = "LASTUPDATED";

        public string COLUMNNAME_PARENTID = "CATEGORYID";

        public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";

        public string COLUMNNAME_WIDTH = "COLUMNWIDTH";

        public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";

        /// <summary>
        /// Copies each grid column's header, width and alignment into the column row with the same
        /// mapping name, skipping styles that have no row, then saves the whole column table.
        /// Without a table style nothing is copied, but the table is still saved. The result is
        /// false when no Columns object exists, otherwise it is what Save returns.
        /// </summary>
        public virtual bool SaveColumnData()
        {
            bool returnValue = false;

            int x = 0;

            DataRow dataRow;

            if (dgTableStyle != null)
            {
                if (dgTableStyle.GridColumnStyles != null)
                {
                    for (x = 0; x < dgTableStyle.GridColumnStyles.Count; x++)
                    {
                        dataRow = columns.Find(columnsDataTable, dgTableStyle.GridColumnStyles[x].MappingName);
                        if (dataRow != null)
                        {
                            dataRow[columns.FIELD_COLUMNNAME] = dgTableStyle.GridColumnStyles[x].HeaderText;
                            dataRow[columns.FIELD_COLUMNWIDTH] = dgTableStyle.GridColumnStyles[x].Width;
                            dataRow[columns.FIELD_COLUMNALIGNMENT] = dgTableStyle.GridColumnStyles[x].Alignment;
                        }
                    }
                }
            }

            if (columns != null)
            {
                returnValue = columns.Save(columnsDataTable);
            }

            return returnValue;
        }

        /// <summary>
        /// Returns 0 when no category has this name. The local categories object hides the field of
        /// the same name; only the cached categoriesDataTable is shared.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;

            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Categories categories = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Categories();
            System.Data.DataRow dataRow;

            // The table is loaded by module only when nothing is cached, so a table already left
            // by InitializeCategoryInfo is used as is.
            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.LoadByModule(currentModule.currentModuleID);
            }

            dataRow = categories.Find(categoriesDataTable, categoryName);
            if (dataRow != null)
            {
                categoryID = Convert.ToInt32(dataRow[categories.FIELD_CATEGORYID].ToString());
            }
            categories = null;

            return categoryID;
        }

        /// <summary>
        /// Looks for the category item ID column in the row's own table and returns 0 when that
        /// table lacks it. An empty value in that column makes the conversion throw
        /// FormatException.
        /// </summary>
        public int GetCategoryItemID(DataRow dataRow)
        {
            int categoryItemID = 0;
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.MyInventoryFabrics myInventoryFabrics = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.MyInventoryFabrics();

            foreach (DataColumn dataColumn in dataRow.Table.Columns)
            {
                if (dataColumn.ColumnName == myInventoryFabrics.FIELD_MYINVENTORYFABRICCATEGORYITEMID)
                {
                    categoryItemID = Convert.ToInt32(dataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICCATEGORYITEMID].ToString());
                    break;
                }
            }
            myInventoryFabrics = null;

            return categoryItemID;
        }

        /// <summary>
        /// Returns 0 when no category item has this name. Loading happens only while the cache
        /// shared with GetCategoryComboBoxTable is empty.
        /// </summary>
        public int GetCategoryItemID(string categoryItemName)
        {
            int categoryItemID = 0;

            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
            System.Data.DataRow dataRow;

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.LoadByModule(currentModule.currentModuleID);
            }

            dataRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
            if (dataRow != null)
            {
                categoryItemID = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            categoryItems = null;

            return categoryItemID;
        }

        /// <summary>
        /// Returns "" when no manufacturer has this ID. The table is loaded by module once and
        /// reused, and it is not loaded at all while there is no module.
        /// </summary>
        public string GetManufacturerName(int manufacturerID)
        {
            string manufacturerName = "";

            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Manufacturers manufacturers = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Manufacturers();
            DataRow dataRow;

            if (manufacturersDataTable == null)
            {
                if (currentModule != null)
                {
                    manufacturersDataTable = manufacturers.LoadByModule(currentModule.currentModuleID);
                }
            }

            dataRow = manufacturers.Find(manufacturersDataTable, manufacturerID);
            if (dataRow != null)
            {
                manufacturerName = dataRow[manufacturers.FIELD_MANUFACTURERNAME].ToString();
            }
            manufacturers = null;

            return manufacturerName;
        }

        /// <summary>
        /// Resolves currentChartTypeID only while it is 0. After the first success, a later change
        /// of CurrentChartType keeps the old ID until the ID is reset to 0. When no row matches,
        /// the ID stays 0.
        /// </summary>
        public void SetChartTypeID()
        {
            DataRow dataRow;

            if (currentChartTypeID == 0)
            {
                QuanoLix.easySuite.UpdateDAO.ChartTypes chartTypes = new QuanoLix.easySuite.UpdateDAO.ChartTypes();
                if (chartTypesDataTable == null)
                    chartTypesDataTable = chartTypes.Load();
                // The lookup uses the enum member's name, such as "Fabrics", not its numeric value
                // 23. The chart types table is loaded once into chartTypesDataTable.
                dataRow = chartTypes.Find(chartTypesDataTable, currentChartType.ToString());
                if (dataRow != null)
                {
                    currentChartTypeID = Convert.ToInt32(dataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
                }
                chartTypes = null;
                dataRow = null;
            }
        }

        /// <summary>
        /// The file menu always uses the controller's own IsDirty flag.
        /// </summary>
        /// <summary>
        /// Sets the menus for the grid's current view.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            EnableMenuItems(CurrentDataView);
        }

        /// <summary>
        /// File, Edit and Tools are set in that order; Edit and Tools each store the passed view as
        /// CurrentDataView.
        /// </summary>
        public virtual void EnableMenuItems(DataView currentDataView)
        {
            EnableMenuItems_File(this.IsDirty);
            EnableMenuItems_Edit(currentDataView);
            EnableMenuItems_Tools(currentDataView);
        }

        public virtual void EnableMenuItems(DataView currentDataView, bool isDirty)
        {
            EnableMenuItems_File(this.IsDirty);
            EnableMenuItems_Edit(currentDataView);
            EnableMenuItems_Tools(currentDataView);
        }

        /// <summary>
        /// The three items are enabled and sent only when the module's mode number equals mode_Pro.
        /// In any other mode nothing is sent, so the module's items keep their last state.
        /// </summary>
        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            bool reloadSystem = false;
            bool reindexSystem = false;
            bool backupSystem = false;

            if (currentModule != null)
            {
                if (currentModule.currentModeNumber == mode_Pro)
                {
                    reloadSystem = true;
                    reindexSystem = true;
                    backupSystem = true;

                    currentModule.EnableMenuItems_Tools(reloadSystem, reindexSystem, backupSystem);
                }
            }
        }

        /// <summary>
        /// With no category items cached there is nothing to write and the result is true;
        /// otherwise the result is what Save returns.
        /// </summary>
        public virtual bool SaveCategoryItemData()
        {
            bool returnValue = false;

            if (categoryItemsDataTable != null)
            {
                QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
                returnValue = categoryItems.Save(categoryItemsDataTable);
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// SetChartTypeID looks types up by these member names, and IsAddRowPermitted tests for
        /// CategoryItems and Fabrics.
        /// </summary>
        public enum ChartTypes
        {
            Fabric = 22,
            Fabrics = 23,
            CategoryItems = 9,
            Columns = 10,
            AvailableFabrics = 24,
            Ratings = 17,
            Keywords = 18,
            CategoryItemFabricsChart = 25,
            KeywordFabricsChart = 26,
            Manufacturers = 3,
            Lines = 27,
            MyInventoryFabric = 28,
            MyWishListFabric = 29
        }

        public enum EditionType
        {
            Trial = 0,
            Standard = 1,
            Pro = 2
        }

        public QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns columns;

        /// <summary>
        /// Column settings are cached here. Whichever of initializeColumnWidths,
        /// InitializeColumnWidths or SetUserColumns runs first loads them by chart type, and
        /// SaveColumnData writes them back.
        /// </summary>
        public DataTable columnsDataTable;

        public QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Categories categories;

        public DataTable categoriesDataTable;

        public DataTable manufacturersDataTable;

        public DataTable chartTypesDataTable;

        /// <summary>
        /// Compared with the module's currentModeNumber to decide whether the system-table items
        /// are enabled.
        /// </summary>
        public int mode_Pro = 2;

        /// <summary>
        /// The default until SetRowLimit runs. IsAddRowPermitted has a parameter of the same name,
        /// so this field counts there only when a caller passes it in.
        /// </summary>
        public int rowLimit = 10;

        /// <summary>
        /// The grid's table style. While it is null the column-layout methods change nothing,
        /// GetColumnStyle returns null and IsColumnReadOnly reports false for any non-negative
        /// column or any name.
        /// </summary>
        public DataGridTableStyle dgTableStyle;

        public string programDirectory;

        /// <summary>
        /// The four arrays below share one index: slot i belongs to the i-th column row selected
        /// for the current chart type.
        /// </summary>
        public int[] defaultColumnWidths;

        public int[] maximumColumnWidths;

        public string[] columnNames;

        public int[] readOnlyColumnIndexes;

        private string tableName;

        private ChartTypes currentChartType;

        private string currentIDFieldName;

        private string currentParentIDFieldName;

        private string currentGrandparentIDFieldName;

        private DataView currentDataView;

        private int currentChartTypeID = 0;

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Undo, redo, paste, add row and attach swatch are always enabled; paste special and
        /// remove swatch are always disabled. An empty view turns off the row, clipboard and find
        /// items.
        /// </summary>
        public virtual void EnableMenuItems_Edit(DataView currentdataview)
        {
            bool undo = true;
            bool redo = true;
            bool cut = true;
            bool copy = true;
            bool paste = true;
            bool pasteSpecial = false;

            bool addRow = true;
            bool editRow = true;
            bool deleteRow = true;
            bool undeleteRow = true;

            bool attachSwatch = true;
            bool removeSwatch = false;

            bool find = true;
            bool findNext = true;

            this.CurrentDataView = currentdataview;

            if (CurrentDataView != null)
            {
                if (CurrentDataView.Count == 0)
                {
                    deleteRow = false;
                    undeleteRow = false;
                    editRow = false;
                    removeSwatch = false;
                    cut = false;
                    copy = false;
                    find = false;
                    findNext = false;
                }
            }

            if (currentModule != null)
            {
                // This test runs after the empty-view rule, so find and find next stay off if
                // either test fails.
                if (currentModule.findReplaceEligibleOpenCharts() == false)
                {
                    find = false;
                    findNext = false;
                }

                currentModule.EnableMenuItems_Edit(undo, redo, addRow, editRow, deleteRow, undeleteRow, pasteSpecial, attachSwatch, cut, copy, paste, find, findNext, removeSwatch);
            }
        }

        private bool isDirty = false;



		/// <summary>
		/// Set on every Load from GetParentDataTable.
		/// </summary>
		public DataTable parentDataTable;

		/// <summary>
		/// The grid itself; the combo box column's constructor reads it to measure item text with
		/// the grid's font.
		/// </summary>
		public DataGrid dataGrid;

		public string currentFilePath;

		public string[,] pageHeaderRows;

		public int[] CurrentSelectedRowIndexes 
		{ 
			get 
			{ 
				return currentSelectedRowIndexes; 
			} 
			set 
			{ 
				currentSelectedRowIndexes = value;
			}
		}

		/// <summary>
		/// Sums the widths of the columns before the "SpacerSwatch" column, so widths 50 and 120
		/// ahead of it give spacerLeft 170. With no such column, spacerLeft keeps its previous
		/// value.
		/// </summary>
		public virtual void SetSpacerLeft()
		{
			int offset = 0;

			if (dgTableStyle != null)
			{
				foreach (DataGridColumnStyle gridcolumnstyle in dgTableStyle.GridColumnStyles)
				{
					if (gridcolumnstyle.MappingName == "SpacerSwatch")
					{
						spacerLeft = offset;
						break;
					}
					offset = offset + gridcolumnstyle.Width;
				}
			}
		}

		public virtual void DeleteRow()
		{
		}

		public virtual void DeleteRow(int id)
		{
			
		}

		public virtual void DeleteRow(int threadid, int variegatedid)
		{
		}

		public virtual void DeleteRow(int brandid, int threadid, bool isInInventory)
		{
		}

		/// <summary>
		/// Undo entries are kept by the module; without one the entry is dropped.
		/// </summary>
		public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			if (currentModule != null)
			{
				currentModule.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
			}
		}

		/// <summary>
		/// Builds an ID/Name table for a combo box: a first row (0, "") as the empty choice, then
		/// each item of the category in Select order. For category 4 holding (12, "Red") and (15,
		/// "Blue") the result is (0, ""), (12, "Red"), (15, "Blue").
		/// </summary>
		public DataTable GetCategoryComboBoxTable(int categoryID)
		{
			SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
			if (categoryItemsDataTable	== null)
			{
				categoryItemsDataTable	= categoryItems.Load();
				// Marks the freshly loaded rows Unchanged, so only edits made after this load
				// count as changes in the table.
				categoryItemsDataTable.AcceptChanges();
				// GetChartTypeID finds the type by name and gives 0 when none matches; the table
				// is then handed to the module under that ID.
				int chartTypeID			= GetChartTypeID("CATEGORYITEMS");
				if (currentModule		!= null)
				{
					currentModule.UpdateUnsavedData(chartTypeID, categoryItemsDataTable);
				}
			}
			System.Data.DataRow[] rows	= categoryItemsDataTable.Select("Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + "");

			System.Data.DataTable dtFavoriteItemList = new System.Data.DataTable("");
			dtFavoriteItemList.Columns.Add(new System.Data.DataColumn("ID", typeof(System.Int32)));
			dtFavoriteItemList.Columns.Add(new System.Data.DataColumn("Name", typeof(System.String)));
			dtFavoriteItemList.Rows.Add(new object[]{0, ""});

			for (int i = 0; i < rows.Length; i++)
			{
				dtFavoriteItemList.Rows.Add(new object[]{Convert.ToInt32(rows[i][categoryItems.FIELD_CATEGORYITEMID].ToString()), rows[i][categoryItems.FIELD_CATEGORYITEMNAME].ToString()});
			}
			categoryItems				= null;
			
			return dtFavoriteItemList;
		}

		/// <summary>
		/// Makes sure a Columns object and the cached column table exist, selects the rows of the
		/// current chart type and hands them to the overload below.
		/// </summary>
		public virtual bool SetUserColumns(System.Windows.Forms.GridColumnStylesCollection gridColumnStyles) 
		{
			bool result = false;
			// set the properties for the columns
			if (this.columns == null)
			{
				this.columns = new SystemUserDAO.Columns();
			}

			System.Data.DataRow[] dataRows;
			if (this.columnsDataTable		== null)
			{
				this.columnsDataTable		= this.columns.LoadByChartType(this.CurrentChartTypeID);
			}
			dataRows				= this.columnsDataTable.Select("Convert(" + this.columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + currentChartTypeID + "");
			
			result								= SetUserColumns(dataRows, gridColumnStyles);
			
			return result;
		}

		/// <summary>
		/// Each row with a mapping name sets header, width and alignment on the grid style of that
		/// name, when one exists, and sets the header as caption on the table column of that name.
		/// Rows with an empty mapping name are skipped, and nothing changes when gridColumnStyles
		/// is null.
		/// </summary>
		public virtual bool SetUserColumns(System.Data.DataRow[] dataRows, System.Windows.Forms.GridColumnStylesCollection gridColumnStyles) 
		{
			bool result = false;
			foreach (System.Data.DataRow dataRow in dataRows)
			{
				string mappingName			= dataRow[this.columns.FIELD_COLUMNMAPPINGNAME].ToString();
				string headerText			= dataRow[this.columns.FIELD_COLUMNNAME].ToString();
				// A non-numeric width throws FormatException, leaving earlier columns already
				// changed.
				int width					= System.Convert.ToInt32(dataRow[this.columns.FIELD_COLUMNWIDTH].ToString());
				string alignmentText		= dataRow[this.columns.FIELD_COLUMNALIGNMENT].ToString();
				HorizontalAlignment alignment	= GetHorizontalAlignmentFromName(alignmentText);
					
				if (mappingName						!= "")
				{
					if (gridColumnStyles					!= null)
					{
						if (gridColumnStyles[mappingName]	!= null)
						{
							gridColumnStyles[mappingName].HeaderText		= headerText;
							gridColumnStyles[mappingName].Width				= width;
							gridColumnStyles[mappingName].Alignment			= alignment;
						}

						if (dataTable						!= null)
						{
							if (dataTable.Columns			!= null)
							{
								if (dataTable.Columns.Contains(mappingName))
								{
									dataTable.Columns[mappingName].Caption	= headerText;
								}
							}
						}

					}
				}
			}


			// The result is true whenever the loop finishes, even if no style matched.
			result = true;
			
			return result;
		}

		/// <summary>
		/// rowIndex is a position in the view, so it follows the view's sort and filter rather than
		/// the table's order. The result is null when there is no view.
		/// </summary>
		public System.Data.DataRow GetDataFromRow(int rowIndex)
		{
			System.Data.DataRow dataRow = null;
			if (this.CurrentDataView				!= null)
			{
				dataRow								= this.CurrentDataView[rowIndex].Row;
			}

			return dataRow;
		}

		/// <summary>
		/// Joins the row's values with delimiter, appending it after every value including the
		/// last, so values 7, "Silk" and false give "7,Silk,False,". Deleted rows and a missing
		/// dataTable give "".
		/// </summary>
		public string GetDataFromRow(System.Data.DataRow dataRow)
		{
			string row = "";

			if (dataRow					!= null)
			{
				if (dataRow.RowState		!= DataRowState.Deleted)
				{
					if (dataTable				!= null)
					{
						// The column count comes from dataTable, not from the row's own table; the
						// check below stops at the row's field count when that is smaller.
						for (int i = 0; i < dataTable.Columns.Count; i++)
						{
							if (dataRow.ItemArray.Length > i)
							{
								row					= row + dataRow[i].ToString() + delimiter;
							}
						}
					}
				}
			}
			return row;
		}

		public string GetDataFromRow(System.Data.DataRowView dataRowView)
		{
			string row = "";
			if (dataRowView				!= null)
			{
				row = GetDataFromRow(dataRowView.Row);
			}
			return row;
		}

		/// <summary>
		/// Both WithoutRowIndex overloads return exactly what GetDataFromRow returns for the same
		/// row.
		/// </summary>
		public string GetDataFromRowWithoutRowIndex(System.Data.DataRow dataRow)
		{
			string row = GetDataFromRow(dataRow);
			return row;
		}

		public string GetDataFromRowWithoutRowIndex(System.Data.DataRowView dataRowView)
		{
			string row = GetDataFromRow(dataRowView);
			return row;
		}


		/// <summary>
		/// Numbers the non-deleted rows 1, 2, 3 in view order into INTERNALROWNUMBER1, or into
		/// INTERNALROWNUMBER2 when the view's Sort is exactly "INTERNALROWNUMBER1 ASC", and returns
		/// "1" or "2" to say which. Writing into the view's own sort key would reorder the view
		/// while the loop walks it by index. With that Sort, column 2 is filled and "2" is
		/// returned.
		/// </summary>
		public virtual string SetInternalRowNumbers()
		{
			string sortColumnNumber = "1";
			if (shouldSetInternalRowNumbers)
			{
				if (CurrentDataView					!= null)
				{
					if (CurrentDataView.Sort == "INTERNAL" + COLUMNNAME_ROWNUMBER + sortColumnNumber + " ASC")
					{
						sortColumnNumber="2";
					}

					int rowCount					= 1;
					// This module's tables come without the row-number columns; the one used is
					// added to the table here.
					if (!CurrentDataView.Table.Columns.Contains("INTERNAL" + COLUMNNAME_ROWNUMBER + sortColumnNumber))
					{
						CurrentDataView.Table.Columns.Add("INTERNAL" + COLUMNNAME_ROWNUMBER + sortColumnNumber, typeof(int));
					}
					if (CurrentDataView.Table.Columns.Contains("INTERNAL" + COLUMNNAME_ROWNUMBER + sortColumnNumber))
					{
						for (int i = 0; i < CurrentDataView.Count; i++)
						{
							System.Data.DataRow row						= CurrentDataView[i].Row;
							try
							{
								// Deleted rows get no number and use none up: rows A, deleted B
								// and C get 1, nothing, 2.
								if(row.RowState	!= DataRowState.Deleted)
								{
									CurrentDataView[i]["INTERNAL" + COLUMNNAME_ROWNUMBER + sortColumnNumber]	= rowCount;
									rowCount++;
								}
							}
							catch (Exception e)
							{
								// On the first failure numbering is switched off for the life of
								// this object: rows numbered so far keep their values and "0" is
								// returned. Later calls do nothing and return "1".
								errorLogger.LogError(MODULENAME, "SetInternalRowNumbers()", e.Message, e.StackTrace, e);
								shouldSetInternalRowNumbers	= false;
								sortColumnNumber = "0";
								break;
							}
						}
					}
				}
			}
			return sortColumnNumber;
		}














		public virtual void SetHeaderInfo()
		{
		}

		/// <summary>
		/// The match ignores case, so "fabricname" finds FABRICNAME. The result is 0 both for the
		/// first column and when nothing matches or there is no table.
		/// </summary>
		public int GetColumnNumberAtRow(string mappingName)
		{
			int columnNumberAtRow = 0;

			if (dataTable				!= null)
			{
				for (int i = 0; i < dataTable.Columns.Count; i++)
				{
					if (dataTable.Columns[i].ColumnName.ToString().ToLower() == mappingName.ToLower())
					{
						columnNumberAtRow	= i;						
						break;
					}
				}
			}
			return columnNumberAtRow;
		}

		/// <summary>
		/// columnNumber counts grid column styles, not dataTable columns. Negative numbers are
		/// read-only; numbers past the last style, or no table style, give false.
		/// </summary>
		public bool IsColumnReadOnly(int columnNumber)
		{
			bool isReadOnly = false;

			if (columnNumber					< 0)
			{
				isReadOnly						= true;
			}
			else
			{
				if (dgTableStyle						!= null)
				{
					if (dgTableStyle.GridColumnStyles		!= null)
					{
						if (columnNumber					< dgTableStyle.GridColumnStyles.Count)
						{
							isReadOnly						= dgTableStyle.GridColumnStyles[columnNumber].ReadOnly;
						}
					}
				}
			}

			return isReadOnly;
		}

		/// <summary>
		/// False when there is no table style or no style with this mapping name.
		/// </summary>
		public bool IsColumnReadOnly(string mappingName)
		{
			bool isReadOnly = false;

			if (dgTableStyle						!= null)
			{
				if (dgTableStyle.GridColumnStyles		!= null)
				{
					if (dgTableStyle.GridColumnStyles[mappingName]	!= null)
					{
						isReadOnly						= dgTableStyle.GridColumnStyles[mappingName].ReadOnly;
					}
				}
			}

			return isReadOnly;
		}

		public virtual string GetDeleteMessage()
		{
			string deleteMessage = "";
			return deleteMessage;
		}

		// Get System Preference values
		public System.Drawing.Font GetEditableFont()
		{
			// Each preference falls back on its own: an empty name gives "Microsoft Sans Serif", a
			// size of 0 or less gives 8.25, and an empty style gives Regular. A new Font is
			// returned on each call. The result is null when there is no module or no preferences.
			System.Drawing.Font editableFont = null;
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					string fontName = "Microsoft Sans Serif";
					if (currentModule.systemPreference.EditableFontName != "")
					{
						fontName = currentModule.systemPreference.EditableFontName;
					}
					float fontSize = (float)System.Convert.ToDecimal(8.25);
					if (currentModule.systemPreference.EditableFontSize > 0)
					{
						fontSize = (float)System.Convert.ToDecimal(currentModule.systemPreference.EditableFontSize);
					}
					System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
					if (currentModule.systemPreference.EditableFontStyle != "")
					{
						fontStyle = commonFormatFunctions.CFontStyle(currentModule.systemPreference.EditableFontStyle);
					}
					editableFont = new System.Drawing.Font(fontName, fontSize, fontStyle);
				}
			}
			return editableFont;
		}

		public System.Drawing.Font GetUneditableFont()
		{
			// Uses the same fallbacks as GetEditableFont, read from the uneditable preferences.
			System.Drawing.Font uneditableFont = null;
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					string fontName = "Microsoft Sans Serif";
					if (currentModule.systemPreference.UneditableFontName != "")
					{
						fontName = currentModule.systemPreference.UneditableFontName;
					}
					float fontSize = (float)System.Convert.ToDecimal(8.25);
					if (currentModule.systemPreference.UneditableFontSize > 0)
					{
						fontSize = (float)System.Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize);
					}
					System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
					if (currentModule.systemPreference.UneditableFontStyle != "")
					{
						fontStyle = commonFormatFunctions.CFontStyle(currentModule.systemPreference.UneditableFontStyle);
					}
					uneditableFont = new System.Drawing.Font(fontName, fontSize, fontStyle);
				}
			}
			return uneditableFont;
		}

		public System.Drawing.Color GetEditableFontColor()
		{
			// default(Color), which is Color.Empty, when there is no module or no preferences;
			// otherwise whatever CFontColor makes of the stored value.
			System.Drawing.Color editablefontcolor = default(System.Drawing.Color);
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					editablefontcolor = commonFormatFunctions.CFontColor(currentModule.systemPreference.EditableFontColor);
				}
			}
			return editablefontcolor;
		}

		public System.Drawing.Color GetUneditableFontColor()
		{
			System.Drawing.Color uneditablefontcolor = default(System.Drawing.Color);
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					uneditablefontcolor = commonFormatFunctions.CFontColor(currentModule.systemPreference.UneditableFontColor);
				}
			}
			return uneditablefontcolor;
		}

		public virtual void SetStatusBar()
		{
			this.SetStatusBar("");
		}

		/// <summary>
		/// The switch has only a default branch, so every chart type shows the description in the
		/// child panel. Nothing happens without a status bar.
		/// </summary>
		public virtual void SetStatusBar(string description)
		{
			if (this.suiteStatusBar		!= null)
			{
				switch (CurrentChartType)
				{
					default:
						suiteStatusBar.UpdateCurrentChildPanel(description);
						break;
				}
			}
		}

		public virtual void ApplyFilter(int id)
		{
		}

		public virtual void ApplyFilter(bool showDeleted)
		{
		}

		public virtual void ApplyFilter(int id, bool showDeleted)
		{
		}

		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Pixel offset of the spacer column, set by SetSpacerLeft; it stays 0 until that column is
		/// found.
		/// </summary>
		public int spacerLeft = 0;

		public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

		/// <summary>
		/// SetInternalRowNumbers prefixes this with INTERNAL and appends 1 or 2 to name its
		/// numbering columns.
		/// </summary>
		public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";

		// Used to set the parent id for current row.
		public int CurrentParentID 
		{ 
			get 
			{ 
				return currentParentID; 				
			} 
			set 
			{ 
				currentParentID = value;
			} 
		}

		public string delimiter = ",";

		public int[] currentSelectedRowIndexes;

        /// <summary>
        /// Cleared by the first failure in SetInternalRowNumbers; nothing in this class sets it
        /// back to true.
        /// </summary>
        private bool shouldSetInternalRowNumbers = true;




		/// <summary>
		/// Names match exactly, case included: "Center" and "Right" map to their values, while
		/// "center", "" or anything else gives Left.
		/// </summary>
		public System.Windows.Forms.HorizontalAlignment GetHorizontalAlignmentFromName(string name)
		{
			System.Windows.Forms.HorizontalAlignment horizontalAlignment	= System.Windows.Forms.HorizontalAlignment.Left;
			switch (name)
			{
				case "Center":
					horizontalAlignment									= System.Windows.Forms.HorizontalAlignment.Center;
					break;
				case "Right":
					horizontalAlignment									= System.Windows.Forms.HorizontalAlignment.Right;
					break;
				default:
					horizontalAlignment									= System.Windows.Forms.HorizontalAlignment.Left;
					break;
			}

			return horizontalAlignment;
		}

		/// <summary>
		/// When IsAddRowPermitted refuses, the row-limit message is shown and the message method's
		/// return value becomes the result. For the limit test alone, call IsAddRowPermitted.
		/// </summary>
		public bool AddRowPermitted(int rowLimit)
		{
			bool rowAdded = IsAddRowPermitted(rowLimit);
			if (rowAdded == false)
			{
				rowAdded	= DisplayRowLimitExceededMessage();
			}
			return rowAdded;
		}

		/// <summary>
		/// Looks the name up through ChartTypes.Find, not through the chartTypesDataTable cache;
		/// the result is 0 when no type has that name.
		/// </summary>
		public int GetChartTypeID(string chartName)
		{
			int chartTypeID = 0;

			QuanoLix.easySuite.UpdateDAO.ChartTypes chartTypes	= new QuanoLix.easySuite.UpdateDAO.ChartTypes();

			System.Data.DataRow row = chartTypes.Find(chartName);
			if (row						!= null)
			{
				chartTypeID				= System.Convert.ToInt32(row[chartTypes.FIELD_CHARTTYPEID].ToString());
			}

			chartTypes							= null;
			row								= null;

			return chartTypeID;
		}





		private int currentParentID = 0;


		/// <summary>
		/// The text comes from the module configuration and is "" without one. The result is true
		/// whatever the user does.
		/// </summary>
		public bool DisplayRowLimitExceededMessage()
		{
			string rowLimitExceededMessage			= "";
			if (currentModule					!= null)
			{
				if (currentModule.moduleConfig_Module		!= null)
				{
					rowLimitExceededMessage						= currentModule.moduleConfig_Module.RowLimit_Message;
				}
			}

			string messageCaption = "Row Limit Exceeded";
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			commonFormFunctions.MsgBox(null, rowLimitExceededMessage, messageCaption, System.Windows.Forms.MessageBoxButtons.OK);
			commonFormFunctions = null;

			return true;
		}



        /// <summary>
        /// Set by the combo box column's constructor to its hidden drop-down list.
        /// </summary>
        public ComboBox _comboBox;

        public virtual DataGridColumnStyle getColumnStyle(string columnMappingName)
        {
            // getColumnStyle and GetColumnStyle do the same search: they return the first style
            // whose mapping name matches exactly, case included, or null.
            DataGridColumnStyle column = null;

            if (dgTableStyle != null)
            {
                foreach (DataGridColumnStyle tempColumn in dgTableStyle.GridColumnStyles)
                {
                    if (tempColumn.MappingName == columnMappingName)
                    {
                        column = tempColumn;
                        break;
                    }
                }
            }

            return column;
        }

        /// <summary>
        /// Looks up a row of the chart by its name column. The search text may use ? and * as single
        /// and multi character wildcards. The result is the first exact match on the name,
        /// else the first name that starts with or contains the text, else the first row the filter
        /// returned. Returns null when nothing matched or the filter failed.
        /// </summary>
        public DataRow FindDataRow(string findText)
        {
            DataRow foundDataRow = null;

            string filterText;
            string sortText;
            DataRow[] dataRows = null;

            filterText = findText;

            // The wildcard characters are translated for DataTable.Select, and single quotes are
            // removed because a quote would end the LIKE literal early and make Select throw.
            filterText = filterText.Replace("?", "_");
            filterText = filterText.Replace("*", "%");
            filterText = filterText.Replace("'", "");


            // A trailing % makes the filter a prefix match. For example "Cotton?" becomes
            // "Cotton_%". An empty search stays empty, so it only matches empty values.
            if (filterText.Length > 0)
            {
                if (filterText.Substring(filterText.Length - 1, 1) != "%")
                {
                    filterText = filterText + "%";
                }
            }

            // With the default COLUMNNAME_NAME, "Cotton" becomes (FABRICNAME LIKE 'Cotton%').
            filterText = "(" + COLUMNNAME_NAME + " LIKE '" + filterText + "')";

            sortText = "";
            if (CurrentDataView != null)
            {
                // Select runs on the whole table with the view's sort, so candidates come in the
                // order the user sees. The view's row filter is not applied, so rows it hides can
                // still be found.
                sortText = CurrentDataView.Sort;

                try
                {
                    dataRows = currentDataView.Table.Select(filterText, sortText);
                }
                catch (Exception exception)
                {
                    // Any Select error, such as a pattern it rejects, is logged and leaves
                    // dataRows null, so the method returns null.
                    errorLogger.LogError(MODULENAME, "FindDataRow(string findText)", exception.Message, exception.StackTrace, exception);
                }
            }

            if (dataRows != null)
            {
                // An exact name match, compared without regard to case, wins over rows sorted
                // ahead of it.
                foreach (DataRow dataRow in dataRows)
                {
                    if (dataRow[COLUMNNAME_NAME].ToString().ToLower() == findText.ToLower())
                    {
                        foundDataRow = dataRow;
                        break;
                    }
                }
                // Otherwise the first row whose name starts with the text (case ignored) or
                // contains it (case counted) is taken, and names shorter than the text are passed
                // over. These tests use findText as typed, so with * or ? in it they rarely match
                // and the first row is returned.
                foreach (DataRow dataRow in dataRows)
                {
                    if (foundDataRow != null)
                    {
                        break;
                    }

                    if (dataRow[COLUMNNAME_NAME].ToString().Length >= findText.Length)
                    {
                        if (dataRow[COLUMNNAME_NAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
                        {
                            foundDataRow = dataRow;
                            break;
                        }

                        if (dataRow[COLUMNNAME_NAME].ToString().IndexOf(findText) != -1)
                        {
                            foundDataRow = dataRow;
                            break;
                        }
                    }

                    if (dataRow[COLUMNNAME_NAME].ToString().Length >= findText.Length)
                    {
                        if (dataRow[COLUMNNAME_NAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
                        {
                            foundDataRow = dataRow;
                            break;
                        }

                        if (dataRow[COLUMNNAME_NAME].ToString().IndexOf(findText) != -1)
                        {
                            foundDataRow = dataRow;
                            break;
                        }
                    }
                }

                if (foundDataRow == null)
                {
                    if (dataRows.Length > 0)
                    {
                        foundDataRow = dataRows[0];
                    }
                }
            }

            return foundDataRow;
        }

        /// <summary>
        /// The row limit applies only in Trial mode and only to the CategoryItems and
        /// Fabrics charts. A limit of 0 means no limit. Because the test is "greater than",
        /// a table holding exactly rowLimit rows still permits one more add. With a limit of 10,
        /// the add is refused only once 11 rows exist.
        /// </summary>
        public bool IsAddRowPermitted(int rowLimit)
        {
            bool returnValue = true;

            // rowLimit here is the parameter, which hides the field of the same name.
            if (rowLimit != 0)
            {
                if (currentModule != null)
                {
                    if (currentModule.currentMode == easyModule.Mode.Trial)
                    {
                        if (currentChartType == ChartTypes.CategoryItems || currentChartType == ChartTypes.Fabrics)
                        {
                            if (dataTable != null)
                            {
                                if (dataTable.Rows.Count > rowLimit)
                                {
                                    returnValue = false;
                                }
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        public virtual void AddRow(string name, string websiteurl, string description) { }

		public void SetCursor(System.Windows.Forms.Cursor cursor)
		{
			// Only the MDI parent's cursor changes; without an MDI parent the call does nothing.
			if (mdiParent					!= null)
			{
				mdiParent.Cursor		= cursor;
			}
		}

		public void SetCursor(System.Windows.Forms.Cursor cursor, string currentProcessText)
		{
			if (mdiParent					!= null)
			{
				mdiParent.Cursor		= cursor;
			}

			// The process text goes to the status bar even when there is no MDI parent.
			if (suiteStatusBar				!= null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}

        public Form mdiParent;

		/// <summary>
		/// Applies the user's column settings of the chart type to the grid's table style, when
		/// the grid has handed its style over.
		/// </summary>
		public virtual bool SetUserColumns()
		{
			bool result = false;
			if (this.dgTableStyle != null)
			{
				result = SetUserColumns(this.dgTableStyle.GridColumnStyles);
			}
			return result;
		}

		public virtual DataView Load()
		{
			int chartid = 0;
			int chartindex = 0;
			CurrentDataView = Load(chartid, chartindex); 

			return CurrentDataView;
		}

		public virtual DataView Load(int chartindex)
		{
			int chartid = 0;
			CurrentDataView = Load(chartid, chartindex); 

			return CurrentDataView;
		}

		public virtual DataView Load(int chartid, int chartindex)
		{
			// SetChartTypeID runs first so the ID is resolved before the module call and the later
			// column steps. The chart index is stored both as CurrentChartIndex and as
			// CurrentGrandparentID.
			SetChartTypeID();
			CurrentChartID = chartid;
			CurrentChartIndex = chartindex;
			CurrentGrandparentID = chartindex;

			// The base getters return new empty tables; a controller overrides them to supply its
			// data.
			dataTable = GetDataTable();
			parentDataTable = GetParentDataTable();

			if (currentModule != null)
			{
				// This runs after dataTable is replaced and before the view is built, so the view
				// is made over the table as it stands after the module's call.
				currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
			}

			CurrentDataView = GetDataView();
			return CurrentDataView;

		}

		/// <summary>
		/// The view of the grid's table: rows flagged deleted are filtered out when the table has a
		/// deleted flag. Controllers whose grid needs another filter override this.
		/// </summary>
		public virtual DataView GetDataView()
		{
			// rowFilter is reset on each call and keeps the filter last used. With no dataTable,
			// CurrentDataView keeps its previous value.
			rowFilter = "";
			if (dataTable					!= null)
			{
				if (dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
				{
					rowFilter = "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				}
				// CurrentRows also leaves out rows removed with DataRow.Delete, apart from the
				// deleted-flag filter.
				CurrentDataView = new System.Data.DataView(dataTable, rowFilter, "", System.Data.DataViewRowState.CurrentRows);
			}
			return CurrentDataView;
		}

		public virtual DataTable GetDataTable()
		{
			System.Data.DataTable datatable = new System.Data.DataTable();
			return datatable;
		}

		public virtual DataTable GetParentDataTable()
		{
			System.Data.DataTable datatable = new System.Data.DataTable();
			return datatable;
		}

		/// <summary>
		/// Sets the Tools menu for the grid's current view.
		/// </summary>
		public virtual void EnableMenuItems_Tools()
		{
			EnableMenuItems_Tools(CurrentDataView);
		}

		public DataTable moduleManufacturersDataTable;

		public string rowFilter = "";

		public string sort = "";

		public const string EMPTYSTRING = "";

		public int pageHeaderRowsCount = 0;

		public double largeMultiplier = 1.5;

		public string COLUMNNAME_DESCRIPTION = "MANUFACTURERDESCRIPTION";

		public string COLUMNNAME_WEBSITEURL = "MANUFACTURERWEBSITEURL";

		// Used to set the grandparent id for current row.
		public int CurrentGrandparentID 
		{ 
			get 
			{ 
				return currentGrandparentID; 				
			} 
			set 
			{ 
				currentGrandparentID = value;
			} 
		}

		// Used to set the id of the current chart.
		public int CurrentChartID 
		{ 
			get 
			{ 
				return currentChartViewID; 				
			} 
			set 
			{ 
				currentChartViewID = value;
			} 
		}

		public string ParentTableName 
		{ 
			get 
			{ 
				return parentTableName; 				
			} 
			set 
			{ 
				parentTableName = value;
			}
		}

		// used to store the index of the current view
		public int CurrentChartIndex 
		{
			get 
			{ 
				return currentChartIndex; 
			} 
			set 
			{ 
				currentChartIndex = value;
			}
		}

		public void SetCurrentEditionType()
		{
			// Parses the name the same way InitializeVariables does, without its other steps; an
			// unknown name throws ArgumentException.
			currentEditionType = (IDatagridController.EditionType)Enum.Parse(typeof(IDatagridController.EditionType), currentEditionTypeName);
		}

		public virtual void InitializeColumnWidths()
		{
			// Builds the same four arrays as initializeColumnWidths, by the same rules.
			columns = new SystemUserDAO.Columns();
			System.Data.DataRow[] dataRows;

			if (columnsDataTable					== null)
			{
				columnsDataTable		= columns.LoadByChartType(currentChartTypeID);
			}
			dataRows				= columnsDataTable.Select("Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + currentChartTypeID + "");
			int rowCount			= 0;

			defaultColumnWidths		= new int[dataRows.Length];
			maximumColumnWidths		= new int[dataRows.Length];
			columnNames				= new string[dataRows.Length];
			readOnlyColumnIndexes	= new int[dataRows.Length];

			foreach (System.Data.DataRow dataRow in dataRows)
			{
				defaultColumnWidths[rowCount]	= System.Convert.ToInt32(dataRow[columns.FIELD_COLUMNWIDTH].ToString());
				maximumColumnWidths[rowCount]	= System.Convert.ToInt32(dataRow[columns.FIELD_COLUMNWIDTH].ToString());
				columnNames[rowCount]			= dataRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();
				readOnlyColumnIndexes[rowCount]	= rowCount;
				rowCount++;
			}
			dataRows = null;
		}

		public virtual DataGridColumnStyle GetColumnStyle(string columnMappingName)
		{
			DataGridColumnStyle columnStyle	= null;

			if (dgTableStyle					!= null)
			{
				foreach (DataGridColumnStyle gridcolumnstyle in dgTableStyle.GridColumnStyles)
				{
					if (gridcolumnstyle.MappingName			== columnMappingName)
					{
						columnStyle							= gridcolumnstyle;
						break;
					}
				}
			}

			return columnStyle;
		}

		public string GetDefaultFontName()
		{
			// Unlike the editable and uneditable fonts there is no fallback: the result is ""
			// without a module or preferences.
			string fontName = "";
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					fontName = currentModule.systemPreference.DefaultFontName;
				}
			}
			return fontName;
		}

		public decimal GetDefaultFontSize()
		{
			// The result is 0 without a module or preferences.
			decimal fontsize = 0;
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					fontsize = System.Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
				}
			}
			return fontsize;
		}

		private int currentGrandparentID = 0;

		private int currentChartViewID = 0;

		private string parentTableName = "";

		private int currentChartIndex = 0;



        public virtual void Add(int moduleid, string name) { }

        public virtual void Add(int moduleid, string name, string value, string imagefilename, string embeddedimage) { }

        public virtual DataTable Update(int keywordid, int moduleid, string name)
        {
            return dataTable;
        }

        public DataTable moduleItemKeywordsDataTable;

        public string COLUMNNAME_IMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";

        public string COLUMNNAME_EMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";

        public string COLUMNNAME_VALUE = "FABRICVALUE";

        /// <summary>
        /// Unlike SaveCategoryItemData, an empty cache does not mean nothing to do: the table is
        /// loaded by module and then saved. True is returned without saving only if that load gives
        /// null.
        /// </summary>
        public virtual bool SaveModuleItemKeywordData()
        {
            bool returnValue = false;

            if (moduleItemKeywordsDataTable == null)
            {
                QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.ModuleItemKeywords moduleItemKeywords = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.ModuleItemKeywords();
                moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModule(currentModule.currentModuleID);
                moduleItemKeywords = null;
            }

            if (moduleItemKeywordsDataTable != null)
            {
                QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.ModuleItemKeywords moduleItemKeywords = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.ModuleItemKeywords();
                returnValue = moduleItemKeywords.Save(moduleItemKeywordsDataTable);
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }



		/// <summary>
		/// The name of the line with this id, formatted for display; "" when there is none.
		/// </summary>
		public string GetLineName(int lineID)
		{
			string lineName = "";

			Lines lines = new Lines();
			// The lines table is loaded on every call; no cache field holds it.
			DataRow dataRow = lines.Find(lines.Load(), lineID);
			if (dataRow != null)
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				lineName = commonFormatFunctions.FormatStringForDisplay(dataRow[lines.FIELD_LINENAME].ToString());
				commonFormatFunctions = null;
			}
			lines = null;

			return lineName;
		}
	}
}
