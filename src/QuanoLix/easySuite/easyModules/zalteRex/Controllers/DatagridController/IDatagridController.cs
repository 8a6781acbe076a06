/*
 * Shared state and helpers for the zalteRex data-grid controllers: it holds the grid's DataTable,
 * current DataView, DataGridTableStyle, per-chart column settings and print layout fields, and
 * builds column, row, lookup and menu helpers on top of them. The constructor sets the chart type
 * to Projects and resolves its numeric ID from the chart types table. InitializeVariables then
 * loads categories, reads the program directory and row limit from the module, parses the edition
 * name and sizes the column arrays from the Columns rows of that chart type. Column settings move
 * from the Columns table into the table style through SetUserColumns and back through
 * SaveColumnData, so both need dgTableStyle assigned and share the cached columnsDataTable. Most
 * Add, Update, match and printing methods are empty or return a fixed value here and only do work
 * when a subclass overrides them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Security.Cryptography;
using System.Collections;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedProgressView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController
{
    #region Class IDatagridController
    /// <summary>
    /// This class has all the methods for working with a data grid.
    /// </summary>
    public class IDatagridController
    {
        #region Fields

        /// <summary>
        /// Passed as the source name to errorLogger.LogError by FindDataRow and
        /// SetInternalRowNumbers, so logged errors can be traced to this class.
        /// </summary>
        private const string MODULENAME = "IDatagridController.cs";

        #region Constants
        private const int WM_KEYDOWN = 0x100;
        #endregion

        #region Controllers

        /// <summary>
        /// FindDataRow and SetInternalRowNumbers send caught exceptions here and then carry on, so
        /// a failure is recorded instead of being raised to the caller.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Created by a field initializer, so every controller instance gets its own progress form,
        /// whichever constructor is used.
        /// </summary>
        public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();

        #endregion

        #region Data Access Objects

        /// <summary>
        /// The Columns DAO and its table are a cache shared by both column-width initializers,
        /// SetUserColumns and SaveColumnData. The initializers replace the DAO each time they run,
        /// but the table is loaded only while it is null, so it keeps the rows of the chart type
        /// that was current at the first load. Set columnsDataTable to null to reload after the
        /// chart type changes.
        /// </summary>
        public QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Columns columns;
        public DataTable columnsDataTable;
        /// <summary>
        /// InitializeCategoryInfo fills this table with categories.Load(), while GetCategoryID
        /// fills it with LoadByModule only when it is still null. Whichever of the two runs first
        /// decides which rows the later lookups search.
        /// </summary>
        public QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Categories categories;
        public DataTable categoriesDataTable;
        public QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.CategoryItems categoryItems;
        /// <summary>
        /// Filled on first use by GetCategoryItemID with the current module's category items and
        /// then reused for every later name lookup.
        /// </summary>
        public DataTable categoryItemsDataTable;
        /// <summary>
        /// AddModuleItemToCategoryItem loads this table on first use and adds new links to it in
        /// memory. The links reach storage only through SaveModuleItemCategoryItemData, which
        /// treats a null table as nothing to save.
        /// </summary>
        public DataTable moduleItemCategoryItemsDataTable;
        public DataTable manufacturersDataTable;
        public ChartTypes chartTypes;
        /// <summary>
        /// Cached by SetChartTypeID, which loads it once and then resolves chart type names against
        /// it.
        /// </summary>
        public DataTable chartTypesDataTable;
        public DataTable moduleKeywordsDataTable;
        public DataTable moduleItemKeywordsDataTable;
        public DataTable moduleRatingsDataTable;

        #endregion

        #region Control

        public bool isCancellingProgress = false;

        public int previouslySelectedRowIndex = 0;

        public bool isLoading = false;

        /// <summary>
        /// Reload passes both strings straight to the DataView it builds; an empty filter keeps
        /// every current row, and an empty sort leaves the rows in table order.
        /// </summary>
        public string rowFilter = "";
        public string sort = "";

        public bool preProcessMessage = false;

        public int currentColumnIndex = 0;
        /// <summary>
        /// Compared with currentModule.currentModeNumber in EnableMenuItems_Tools_SystemTables. The
        /// value 2 equals EditionType.Pro.
        /// </summary>
        public int mode_Pro = 2;

        public bool doResizeHeadingColumn = false;

        public int spacerLeft = 0;

        /// <summary>
        /// Default limit used until SetRowLimit copies the module's RowLimit_Trial_Favorites over
        /// it. IsAddRowPermitted takes the limit as a parameter and does not read this field.
        /// </summary>
        public int rowLimit = 10;

        #endregion

        #region Printing
        public MouseButtons currentMouseButton;

        public PropertyDescriptorCollection pcol = null;

        /// <summary>
        /// Built by InitializeDataSet around dataTable. A DataTable can belong to only one DataSet
        /// at a time, so that call throws if dataTable already sits in another set.
        /// </summary>
        public DataSet dataSet;
        /// <summary>
        /// The category item a project added in the grid is filed under.
        /// </summary>
        public readonly string DEFAULTCATEGORYITEMNAME = "My Projects";

        /// <summary>
        /// The table the grid shows. Reload, SetRowIDs, SetUserColumns, GetColumnNumberAtRow,
        /// getDataFromRow and IsAddRowPermitted all work on it, and each of them does nothing or
        /// returns a default while it is null.
        /// </summary>
        public DataTable dataTable;
        public DataTable parentDataTable;

        /// <summary>
        /// Holds the grid's column styles. SetUserColumns, SaveColumnData, IsColumnReadOnly and
        /// getColumnStyle skip their work while it is null, so it has to be assigned before column
        /// settings can be applied or saved.
        /// </summary>
        public DataGridTableStyle dgTableStyle;

        public DataGrid dataGrid;
        public SuiteStatusBar suiteStatusBar;
        public Form mdiParent;
        public easyModule currentModule;
        public string currentEmbeddedImage;
        public string currentFilePath;
        public string programDirectory;

        public int rowIndexUnderMouseToDrag;
        public int rowIndexUnderMouseToDrop;

        public Rectangle dragBoxFromMouseDown = Rectangle.Empty;

        public int currentDragID = 0;
        public int currentParentDragID = 0;

        public PageSetupDialog pageSetupDialog;
        public PrintPreviewDialog printPreviewDialog;
        public PrintDialog printDialog;

        public PrinterSettings printerSettings;

        /// <summary>
        /// The four column arrays are sized and filled together by the column-width initializers,
        /// with one slot per Columns row of the current chart type and in the order Select returns
        /// those rows.
        /// </summary>
        public int[] defaultColumnWidths;

        public int[] maximumColumnWidths;

        public string[] columnNames;

        public int[] readOnlyColumnIndexes;

        public string[,] pageHeaderRows;
        public int pageHeaderRowsCount = 0;

        public string largeFontSize;
        public string mediumLargeFontSize;
        public string mediumFontSize;
        public string smallFontSize;

        public int[] arrFirstColumnOfPage;
        public int[] arrFirstRowOfPage;

        public int firstColumnOfPage = 0;
        public int firstRowOfPage = 0;

        public int currentPageWide = 0;

        public double largeMultiplier = 1.5;
        public double mediumLargeMultiplier = 1.2;
        public double mediumMultiplier = 1.1;
        public double smallMultiplier = 0.75;

        public float currentLineHeight = 0;

        public int startPage = 0;
        public int endPage = 0;

        public int currentPage = 999;
        public float lineHeight = 0;
        public float currentY = 0;
        public float footerHeight = 0;
        public float pageBottomYPos = 0;
        public float yPos = 0;
        public float linesPerPage = 0;
        public int totalNumberOfPages = 0;
        public bool printThisPage = true;

        public string fontName;
        public decimal fontSize;

        public float topMargin = 0;
        public float leftMargin = 0;
        public float rightMargin = 0;

        public string firstPages = "";

        public int nextRow = 0;
        public bool hasMorePages = false;

        public string[,] arrPageHeaderRows;
        #endregion

        #region Editing Controls

        public ComboBox _comboBox;
        public CheckBox _checkBox;
        public TextBox _textBox;

        #endregion

        #region Property Fields

        private int currentID;
        private int currentParentID;
        private int currentGrandparentID;
        private string currentParentDisplayName;
        private bool currentShowDeleted;
        private string gridCaptionText;
        private bool allowAlternativeAdd;
        private string parentTableName;
        private string tableName;
        private DataViewRowState rowState;
        public int[] currentSelectedRowIndexes;
        private ChartTypes currentChartType;
        private int currentChartIndex;
        private string currentChildIDFieldName;
        private string currentIDFieldName;
        private string currentParentIDFieldName;
        private string currentGrandparentIDFieldName;
        private DataView currentDataView;
        private DataRow currentDataRow;
        public int spacerSwatchColumnIndex;
        /// <summary>
        /// Zero means no ID has been resolved yet. SetChartTypeID looks the ID up only while it is
        /// zero, and EnableMenuItems_Tools treats zero as having no chart type.
        /// </summary>
        private int currentChartTypeID = 0;
        private bool printSourceMatchHeading = false;
        /// <summary>
        /// Drives only the Save As menu item, through EnableMenuItems and EnableMenuItems_File.
        /// </summary>
        private bool isDirty = false;
        private int currentEditionTypeNumber = 0;
        /// <summary>
        /// Parsed into currentEditionType by SetCurrentEditionType and InitializeVariables.
        /// Enum.Parse matches names case-sensitively and throws ArgumentException for text that is
        /// not Trial, Standard or Pro.
        /// </summary>
        private string currentEditionTypeName = "Trial";
        private EditionType currentEditionType = EditionType.Trial;

        #endregion

        public int undoRedo_ActionIndex_Text = 0;
        public int undoRedo_ActionIndex_AddRow = 1;
        public int undoRedo_ActionIndex_AddMatch = 2;
        public int undoRedo_ActionIndex_DeleteRow = 3;
        public int undoRedo_ActionIndex_RemoveMatch = 4;
        public int undoRedo_ActionIndex_RemoveMatches = 5;
        public int undoRedo_ActionIndex_ClearRows = 6;
        public int undoRedo_ActionIndex_Convert = 7;
        public int undoRedo_ActionIndex_Accept = 8;
        public int undoRedo_ActionIndex_MoveRow = 9;

        /// <summary>
        /// getDataFromRow appends this after every column value, including the last. The protected
        /// Delimiter property reads and writes the same field.
        /// </summary>
        public string delimiter = ",";
        public string undoRedoDelimiter = ";";

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public IDatagridController() { }

        /// <summary>
        /// Table name and parent table name both start as the same value. The chart type is set to
        /// Projects before SetChartTypeID runs, and because currentChartTypeID is still 0 at this
        /// point, the lookup always happens here and fills in the ID of the row named Projects.
        /// </summary>
        public IDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.ParentTableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;

            this.CurrentChartType = ChartTypes.Projects;
            SetChartTypeID();
        }
        #endregion

        #region Setters

        /// <summary>
        /// Converts the stored edition name to the enum, for example "Pro" to EditionType.Pro (2).
        /// An unknown or differently cased name throws instead of falling back to Trial.
        /// </summary>
        public void SetCurrentEditionType()
        {
            currentEditionType = (EditionType)System.Enum.Parse(typeof(EditionType), currentEditionTypeName);
        }

        /// <summary>
        /// Leaves programDirectory unchanged, and null if it was never set, when the module or its
        /// system configuration is missing.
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
        /// Keeps the default of 10 when the module or its module configuration is missing.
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

        #endregion

        #region Initializers

        /// <summary>
        /// The order of calls matters only in that the last step reads currentChartTypeID, so the
        /// ID must already be resolved, as the main constructor does. Otherwise the column arrays
        /// come out empty. This calls the lower-case initializeColumnWidths, which gives the same
        /// arrays as InitializeColumnWidths.
        /// </summary>
        public virtual void InitializeVariables()
        {
            InitializeCategoryInfo();
            SetProgramDirectory();
            SetRowLimit();

            currentEditionType = (EditionType)System.Enum.Parse(typeof(EditionType), currentEditionTypeName);

            initializeColumnWidths();
        }


        /// <summary>
        /// Fills the column arrays from the cached Columns rows of the current chart type. For
        /// three rows with widths 100, 60 and 200, defaultColumnWidths and maximumColumnWidths both
        /// become [100, 60, 200], and readOnlyColumnIndexes becomes [0, 1, 2]. An empty or
        /// non-numeric width makes Convert.ToInt32 throw.
        /// </summary>
        public virtual void InitializeColumnWidths()
        {
            System.Data.DataRow[] dataRows;
            System.Data.DataRow dataRow;
            int x = 0;

            columns = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Columns();
            if (columnsDataTable == null)
            {
                columnsDataTable = columns.LoadByChartType(currentChartTypeID);
            }
            // Convert in the filter compares the chart type column as an integer whatever type it
            // is stored as. The filter also keeps only this chart type even if the cached table
            // holds rows for others.
            dataRows = columnsDataTable.Select("Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + currentChartTypeID);

            x = 0;
            defaultColumnWidths = new int[dataRows.Length];
            maximumColumnWidths = new int[dataRows.Length];
            columnNames = new string[dataRows.Length];
            readOnlyColumnIndexes = new int[dataRows.Length];

           
            foreach (System.Data.DataRow tempdataRow in dataRows)
            {
                dataRow = tempdataRow;

                defaultColumnWidths[x] = Convert.ToInt32(dataRow[columns.FIELD_COLUMNWIDTH].ToString());
                maximumColumnWidths[x] = Convert.ToInt32(dataRow[columns.FIELD_COLUMNWIDTH].ToString());
                columnNames[x] = dataRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();

                // Each index is written in turn, so the array always holds 0 to n-1 in order.
                readOnlyColumnIndexes[x] = x;

                x++;
            }

            dataRows = null;
        }

        /// <summary>
        /// The guard tests the DAO, not the table, so the table is loaded at most once for each DAO
        /// instance. Once it is filled here, GetCategoryID skips its own module-filtered load.
        /// </summary>
        public virtual void InitializeCategoryInfo()
        {
            if (categories == null)
            {
                categories = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Categories();
                categoriesDataTable = categories.Load();
            }
        }

        /// <summary>
        /// Same result as InitializeCategoryInfo's sibling InitializeColumnWidths: each Columns row
        /// of the chart type gives one width, stored as both the default and the maximum, plus its
        /// mapping name and its own index.
        /// </summary>
        public virtual void initializeColumnWidths()
        {
            System.Data.DataRow[] selectedRows;
            int index = 0;

            columns = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Columns();
            if (columnsDataTable == null)
            {
                columnsDataTable = columns.LoadByChartType(currentChartTypeID);
            }
            selectedRows = columnsDataTable.Select("Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + currentChartTypeID);

            defaultColumnWidths = new int[selectedRows.Length];
            maximumColumnWidths = new int[selectedRows.Length];
            columnNames = new string[selectedRows.Length];
            readOnlyColumnIndexes = new int[selectedRows.Length];

            foreach (System.Data.DataRow columnRow in selectedRows)
            {
                int width = Convert.ToInt32(columnRow[columns.FIELD_COLUMNWIDTH].ToString());

                defaultColumnWidths[index] = width;
                maximumColumnWidths[index] = width;
                columnNames[index] = columnRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();
                readOnlyColumnIndexes[index] = index;

                index++;
            }

            selectedRows = null;
        }

        /// <summary>
        /// Wraps dataTable in a new DataSet. Tables.Add throws when dataTable is null or already
        /// belongs to another DataSet.
        /// </summary>
        private void InitializeDataSet()
        {
            dataSet = new DataSet();
            dataSet.Tables.Add(dataTable);
        }

        #endregion

        #region Accessors
        #region DataRow
        public DataRow CurrentDataRow
        {
            get { return currentDataRow; }
            set { currentDataRow = value; }
        }

        #endregion

        #region DataView
        public DataView CurrentDataView
        {
            get { return currentDataView; }
            set { currentDataView = value; }
        }
        #endregion

        #region ID
        public int CurrentID
        {
            get { return currentID; }
            set { currentID = value; }
        }
        public int CurrentParentID
        {
            get { return currentParentID; }
            set { currentParentID = value; }
        }
        public int CurrentGrandparentID
        {
            get { return currentGrandparentID; }
            set { currentGrandparentID = value; }
        }
        public string CurrentChildIDFieldName
        {
            get { return currentChildIDFieldName; }
            set { currentChildIDFieldName = value; }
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
        public string CurrentParentDisplayName
        {
            get { return currentParentDisplayName; }
            set { currentParentDisplayName = value; }
        }
        #endregion

        #region Properties
        public string GridCaptionText
        {
            get { return gridCaptionText; }
            set { gridCaptionText = value; }
        }

        public bool CurrentShowDeleted
        {
            get { return currentShowDeleted; }
            set { currentShowDeleted = value; }
        }

        /// <summary>
        /// Reads and writes go straight to the current DataView with no null check, so a view must
        /// be assigned, for example by Reload, before this property is used.
        /// </summary>
        public bool AllowNew
        {
            get { return currentDataView.AllowNew; }
            set { currentDataView.AllowNew = value; }
        }
        public bool AllowAlternativeAdd
        {
            get { return allowAlternativeAdd; }
            set { allowAlternativeAdd = value; }
        }
        public string ParentTableName
        {
            get { return parentTableName; }
            set { parentTableName = value; }
        }
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        public string RowFilter
        {
            get { return rowFilter; }
            set { rowFilter = value; }
        }
        public string Sort
        {
            get { return sort; }
            set { sort = value; }
        }
        /// <summary>
        /// Reload builds its view with DataViewRowState.CurrentRows and does not read this value.
        /// </summary>
        public DataViewRowState RowState
        {
            get { return rowState; }
            set { rowState = value; }
        }
        protected string Delimiter
        {
            get { return delimiter; }
            set { delimiter = value; }
        }
        protected int[] CurrentSelectedRowIndexes
        {
            get { return currentSelectedRowIndexes; }
            set { currentSelectedRowIndexes = value; }
        }
        /// <summary>
        /// Setting the chart type does not change CurrentChartTypeID. SetChartTypeID resolves a new
        /// ID only while the ID is zero, so the ID has to be reset to 0 before calling it again.
        /// </summary>
        public ChartTypes CurrentChartType
        {
            get { return currentChartType; }
            set { currentChartType = value; }
        }
        public int CurrentChartTypeID
        {
            get { return currentChartTypeID; }
            set { currentChartTypeID = value; }
        }

        public int CurrentChartIndex
        {
            get { return currentChartIndex; }
            set { currentChartIndex = value; }
        }

        public int SpacerSwatchColumnIndex
        {
            get { return spacerSwatchColumnIndex; }
            set { spacerSwatchColumnIndex = value; }
        }

        #endregion

        #region Printing

        public bool PrintSourceMatchHeading
        {
            get { return printSourceMatchHeading; }
            set { printSourceMatchHeading = value; }
        }

        #endregion

        #region Control

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public int CurrentEditionTypeNumber
        {
            get { return currentEditionTypeNumber; }
            set { currentEditionTypeNumber = value; }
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

        #endregion
        #endregion

        /// <summary>
        /// This method rebuilds the current data view from the data table.
        /// </summary>
        public virtual void Reload()
        {
            // When dataTable is null the previous view is kept. Otherwise a new DataView replaces
            // the old one, so anything still holding the old view does not see the new filter or
            // sort. Rows marked deleted in the table are left out by CurrentRows.
            if (dataTable != null)
            {
                currentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }
        }

        /// <summary>
        /// Only the MDI parent's cursor changes; nothing happens when there is no parent.
        /// </summary>
        public void SetCursor(Cursor cursor)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
        }

        /// <summary>
        /// Same as the one-argument form, and also writes the text to the status bar's
        /// current-process panel when a status bar is set.
        /// </summary>
        public void SetCursor(Cursor cursor, string currentProcessText)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
            }
        }

        #region Virtual methods

        /// <summary>
        /// Base versions of the add and update hooks. The void forms do nothing, the bool form
        /// returns false and the Update forms return dataTable unchanged, so callers get a result
        /// only from a subclass override.
        /// </summary>
        public virtual void Add(int moduleid, string name, string value, int parentid, string imagefilename, string embeddedimage) { }
        public virtual void Add(int charttypeid, string mappingname, string name, int width, string alignment) { }
        public virtual void Add(int moduleid, string name) { }
        public virtual void Add(int moduleid, string name, string value, string imagefilename, string embeddedimage) { }
        public virtual void Add(int lineManufacturerID, string lineName, string lineDescription, int parentID) { }

        public virtual bool Add(int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            return false;
        }

        public virtual DataTable Update(int ratingid, int moduleid, string name, string value, int parentid, string imagefilename, string embeddedimage)
        {
            return dataTable;
        }
        public virtual DataTable Update(int columnid, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            return dataTable;
        }
        public virtual DataTable Update(int keywordid, int moduleid, string name)
        {
            return dataTable;
        }

        /// <summary>
        /// Does nothing here; removal happens only in an override.
        /// </summary>
        public virtual void Delete(int id) { }

        #endregion

        #region COLUMNS

        /// <summary>
        /// ROWID is the column SetRowIDs and ResetRowIDs renumber. The other names are the column
        /// names of the projects grid.
        /// </summary>
        public string COLUMNNAME_ROWID = "ROWID";
        public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";
        public string COLUMNNAME_PROJECTID = "PROJECTID";
        public string COLUMNNAME_PROJECTCATEGORYITEMID = "PROJECTCATEGORYITEMID";
        public string COLUMNNAME_PROJECTNUMBER = "PROJECTNUMBER";
        public string COLUMNNAME_PROJECTNAME = "PROJECTNAME";
        public string COLUMNNAME_PROJECTDESCRIPTION = "PROJECTDESCRIPTION";
        public string COLUMNNAME_PROJECTRATINGID = "PROJECTRATINGID";
        public string COLUMNNAME_IMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";
        public string COLUMNNAME_EMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";
        public string COLUMNNAME_PROJECTLASTUPDATED = "PROJECTLASTUPDATED";
        public string COLUMNNAME_PROJECTISDELETED = "PROJECTISDELETED";
        public string COLUMNNAME_MODULEITEMIMAGEIMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";
        public string COLUMNNAME_MODULEITEMIMAGEEMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";

        /// <summary>
        /// The generic names point at the project columns, so ResetRowIDs and GetDeletedRowCount
        /// read PROJECTISDELETED through COLUMNNAME_ISDELETED.
        /// </summary>
        public string COLUMNNAME_ID = "PROJECTID";
        public string COLUMNNAME_NAME = "PROJECTNAME";
        public string COLUMNNAME_VALUE = "PROJECTVALUE";
        public string COLUMNNAME_DESCRIPTION = "PROJECTDESCRIPTION";
        public string COLUMNNAME_DISPLAYNAME = "PROJECTDISPLAYNAME";
        public string COLUMNNAME_ISDELETED = "PROJECTISDELETED";
        public string COLUMNNAME_LASTUPDATED = "LASTUPDATED";
        public string COLUMNNAME_WEBSITEURL = "WEBSITEURL";

        public string COLUMNNAME_RATINGID = "RATINGID";
        public string COLUMNNAME_RATINGNAME = "RATINGNAME";
        public string COLUMNNAME_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";

        /// <summary>
        /// A row's parent is its category: the parent ID maps to CATEGORYID and the type ID to the
        /// same CATEGORYITEMID column as COLUMNNAME_CATEGORYITEMID.
        /// </summary>
        public string COLUMNNAME_PARENTID = "CATEGORYID";
        public string COLUMNNAME_TYPEID = "CATEGORYITEMID";

        public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";
        public string COLUMNNAME_WIDTH = "COLUMNWIDTH";
        public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";

        public string COLUMNNAME_CATEGORYITEMID = "CATEGORYITEMID";
        public string COLUMNNAME_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public string COLUMNNAME_SPACERSWATCH = "SPACERSWATCH";
        #endregion
        #region Methods
        #region Data Convertors


        /// <summary>
        /// Loads the Columns rows on first use, selects those of the current chart type and applies
        /// them through the overload that takes rows. It returns that overload's result, which is
        /// always true.
        /// </summary>
        public virtual bool SetUserColumns()
        {
            bool returnValue = false;

            DataRow[] dataRows;

            if (columns == null)
            {
                columns = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Columns();
            }

            if (columnsDataTable == null)
            {
                columnsDataTable = columns.LoadByChartType(CurrentChartTypeID);
            }
            dataRows = columnsDataTable.Select("Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + currentChartTypeID);

            returnValue = SetUserColumns(dataRows);

            return returnValue;
        }

        /// <summary>
        /// Copies each Columns row's header text, width and alignment onto the grid column style
        /// with the same mapping name, and sets the header text as the data table column's caption.
        /// Rows with an empty mapping name, or with no matching style, are skipped. When the grid
        /// has a style for a mapping name, dataTable must also have a column of that name. The
        /// result is always true.
        /// </summary>
        public virtual bool SetUserColumns(DataRow[] dataRows)
        {
            bool returnValue = false;

            DataRow dataRow;
            string mappingName;
            string name;
            int width;
            string alignment;
            HorizontalAlignment horizontalAlignment;

            if (columns == null)
            {
                columns = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Columns();
            }

            foreach (DataRow tempdataRow in dataRows)
            {
                dataRow = tempdataRow;

                mappingName = dataRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();
                name = dataRow[columns.FIELD_COLUMNNAME].ToString();
                // An empty or non-numeric width throws here, before the row is applied.
                width = Convert.ToInt32(dataRow[columns.FIELD_COLUMNWIDTH].ToString());
                alignment = dataRow[columns.FIELD_COLUMNALIGNMENT].ToString();

                if (mappingName != "")
                {
                    if (dgTableStyle != null)
                    {
                        if (dgTableStyle.GridColumnStyles[mappingName] != null)
                        {
                            // Text other than "Center" or "Right" gives Left; for example "Right"
                            // gives Right and "right" gives Left.
                            horizontalAlignment = GetHorizontalAlignmentFromName(alignment);

                            if (dgTableStyle != null)
                            {
                                dgTableStyle.GridColumnStyles[mappingName].HeaderText = name;
                                dgTableStyle.GridColumnStyles[mappingName].Width = width;
                                dgTableStyle.GridColumnStyles[mappingName].Alignment = horizontalAlignment;
                            }

                            if (dataTable != null)
                            {
                                dataTable.Columns[mappingName].Caption = name;
                            }
                        }
                    }
                }
            }

            returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Reverses SetUserColumns: each column style's header text, width and alignment are
        /// written into the Columns row found by its mapping name, and then the whole cached table
        /// is saved. Styles with no Columns row are skipped. The columns DAO and columnsDataTable
        /// must already be loaded. The result is the DAO's Save result, or false when there is no
        /// DAO.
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
        /// Matches column names case-insensitively. For columns ROWID and PROJECTNAME,
        /// "projectname" gives 1. A missing name or a null table also gives 0, the same as the
        /// first column.
        /// </summary>
        public int GetColumnNumberAtRow(string mappingName)
        {
            int columnIndex = 0;

            if (dataTable != null)
            {
                for (int x = 0; x < dataTable.Columns.Count; x++)
                {
                    if (dataTable.Columns[x].ColumnName.ToString().ToLower() == mappingName.ToLower())
                    {
                        columnIndex = x;
                        break;
                    }
                }
            }

            return columnIndex;
        }

        /// <summary>
        /// A negative index always counts as read-only. An index past the last style, or a missing
        /// table style, counts as editable.
        /// </summary>
        public bool IsColumnReadOnly(int columnNumber)
        {
            bool returnValue = false;

            if (columnNumber < 0)
            {
                returnValue = true;
            }
            else
            {
                if (dgTableStyle != null)
                {
                    if (columnNumber < dgTableStyle.GridColumnStyles.Count)
                    {
                        returnValue = dgTableStyle.GridColumnStyles[columnNumber].ReadOnly;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns false when there is no table style or no style with that mapping name.
        /// </summary>
        public bool IsColumnReadOnly(string mappingName)
        {
            bool returnValue = false;

            if (dgTableStyle != null)
            {
                if (dgTableStyle.GridColumnStyles[mappingName] != null)
                {
                    returnValue = dgTableStyle.GridColumnStyles[mappingName].ReadOnly;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// The index is a position in the current view, so it follows the view's sort and filter,
        /// not table order. It returns null only when there is no view; an out-of-range index
        /// throws from the DataView.
        /// </summary>
        public DataRow GetDataFromRow(int rowIndex)
        {
            DataRow returnValue = null;
            if (CurrentDataView != null)
            {
                returnValue = CurrentDataView[rowIndex].Row;
            }

            return returnValue;
        }

        /// <summary>
        /// Joins every column value with the delimiter after each one. A row holding 1, "Quilt" and
        /// an empty value gives "1,Quilt,,". The column count comes from dataTable, capped by the
        /// row's own length. The result is empty for a null row, a Deleted row or a missing
        /// dataTable.
        /// </summary>
        public string getDataFromRow(DataRow dataRow)
        {
            int x;
            string value = "";

            if (dataRow != null)
            {
                if (dataRow.RowState != DataRowState.Deleted)
                {
                    if (dataTable != null)
                    {
                        for (x = 0; x < dataTable.Columns.Count; x++)
                        {
                            if (dataRow.ItemArray.Length > x)
                            {
                                value = value + dataRow[x].ToString() + delimiter;
                            }
                        }
                    }
                }
            }

            return value;
        }

        public string getDataFromRow(DataRowView dataRowView)
        {
            return getDataFromRow(dataRowView.Row);
        }

        /// <summary>
        /// Same text as getDataFromRow; nothing is removed.
        /// </summary>
        public string getDataFromRowWithoutRowIndex(DataRow dataRow)
        {
            return getDataFromRow(dataRow);
        }

        public string getDataFromRowWithoutRowIndex(DataRowView dataRowView)
        {
            return getDataFromRow(dataRowView);
        }

        /// <summary>
        /// Looks up a project by number or name. The search text may use ? and * as single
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

            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Projects projects = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Projects();

            filterText = findText;

            // "?" becomes "_" and "*" becomes "%", and single quotes are dropped so they cannot
            // close the quoted pattern. DataTable.Select refuses a wildcard in the middle of a
            // pattern such as "a*b"; that exception is caught below, dataRows stays null and the
            // method returns null.
            filterText = filterText.Replace("?", "_");
            filterText = filterText.Replace("*", "%");
            filterText = filterText.Replace("'", "");


            // A trailing "%" is added unless one is already there, so the filter is a prefix
            // match: "Qui" becomes PROJECTNAME LIKE 'Qui%'. Empty find text gives LIKE '', which
            // matches only empty names.
            if (filterText.Length > 0)
            {
                if (filterText.Substring(filterText.Length - 1, 1) != "%")
                {
                    filterText = filterText + "%";
                }
            }

            filterText = "(" + projects.FIELD_PROJECTNAME + " LIKE '" + filterText + "')";

            sortText = "";
            // The search runs only when a current view exists. It filters the view's whole
            // underlying table, so rows hidden by the view's own filter can still be found, but it
            // uses the view's sort order.
            if (CurrentDataView != null)
            {
                sortText = CurrentDataView.Sort;

                try
                {
                    dataRows = currentDataView.Table.Select(filterText, sortText);
                }
                catch (Exception exception)
                {
                    errorLogger.LogError(MODULENAME, "FindDataRow(string findText)", exception.Message, exception.StackTrace, exception);
                }
            }

            if (dataRows != null)
            {
                foreach (DataRow dataRow in dataRows)
                {
                    // Each row goes through every test before the next row is tried, so the first
                    // row in sort order that passes any test is returned, even when an exact match
                    // comes later. Because the LIKE filter already returns names that start with
                    // the text, the first row returned usually wins.
                    if (dataRow[projects.FIELD_PROJECTNAME].ToString().ToLower() == findText.ToLower())
                    {
                        foundDataRow = dataRow;
                        break;
                    }

                    if (dataRow[projects.FIELD_PROJECTNAME].ToString().Length >= findText.Length)
                    {
                        if (dataRow[projects.FIELD_PROJECTNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
                        {
                            foundDataRow = dataRow;
                            break;
                        }

                        // This contains test is case-sensitive, unlike the exact and prefix tests
                        // above.
                        if (dataRow[projects.FIELD_PROJECTNAME].ToString().IndexOf(findText) != -1)
                        {
                            foundDataRow = dataRow;
                            break;
                        }
                    }

                    if (dataRow[projects.FIELD_PROJECTNAME].ToString().Length >= findText.Length)
                    {
                        if (dataRow[projects.FIELD_PROJECTNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
                        {
                            foundDataRow = dataRow;
                            break;
                        }

                        if (dataRow[projects.FIELD_PROJECTNAME].ToString().IndexOf(findText) != -1)
                        {
                            foundDataRow = dataRow;
                            break;
                        }
                    }
                }

                // When no test passed, for example when findText still holds "*" and so never
                // equals a name, the first filtered row is returned.
                if (foundDataRow == null)
                {
                    if (dataRows.Length > 0)
                    {
                        foundDataRow = dataRows[0];
                    }
                }
            }

            projects = null;

            return foundDataRow;
        }

        #endregion

        #region Row Methods

        public void AddRowToChart()
        {

        }

        /// <summary>
        /// Numbers rows 1 to n in table order, not view order. The ROWID column is unlocked only
        /// while it is written and locked again afterwards. The table must have a ROWID column, and
        /// a row in the Deleted state cannot be written.
        /// </summary>
        public virtual void SetRowIDs()
        {
            DataRow dataRow;

            if (dataTable != null)
            {
                dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = false;

                for (int x = 0; x < dataTable.Rows.Count; x++)
                {
                    dataRow = dataTable.Rows[x];
                    dataRow[COLUMNNAME_ROWID] = x + 1;
                }

                dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = true;
            }
        }

        /// <summary>
        /// Writes 1, 2, 3 and so on, in view order, into INTERNALROWNUMBER1, or into
        /// INTERNALROWNUMBER2 when the view is sorted ascending on the first column. Writing the
        /// column the view is sorted by would move rows while the loop walks the view by index. It
        /// returns the suffix it chose, for example "2" for sort "INTERNALROWNUMBER1 ASC". Nothing
        /// is written if that column is missing.
        /// </summary>
        public virtual string SetInternalRowNumbers()
        {
            string columnSuffix = "1";
            int rowNumber;
            DataRow dataRow;

            if (CurrentDataView != null)
            {
                if (CurrentDataView.Sort == "INTERNAL" + COLUMNNAME_ROWNUMBER + columnSuffix + " ASC")
                {
                    columnSuffix = "2";
                }

                if (CurrentDataView.Table != null)
                {
                    if (CurrentDataView.Table.Columns.Contains("INTERNAL" + COLUMNNAME_ROWNUMBER + columnSuffix))
                    {
                        rowNumber = 1;

                        for (int x = 0; x < CurrentDataView.Count; x++)
                        {
                            dataRow = CurrentDataView[x].Row;

                            // A row that throws is logged and skipped without using up a number,
                            // and the loop goes on.
                            try
                            {
                                if (dataRow.RowState != DataRowState.Deleted)
                                {
                                    CurrentDataView[x]["INTERNAL" + COLUMNNAME_ROWNUMBER + columnSuffix] = rowNumber;
                                    rowNumber++;
                                }
                            }
                            catch (Exception exception)
                            {
                                errorLogger.LogError(MODULENAME, "SetInternalRowNumbers()", exception.Message, exception.StackTrace, exception);
                            }
                        }
                    }
                }
            }

            return columnSuffix;
        }

        /// <summary>
        /// Renumbers ROWID from 1, in view order, over the rows whose deleted flag reads "false"
        /// (any case) or "0". Rows with flags false, true, false get 1, their old value, and 2.
        /// Flagged or empty-flag rows keep their old ROWID. A null ROWID makes Convert.ToInt32
        /// throw.
        /// </summary>
        public virtual void ResetRowIDs()
        {
            int rowID;

            if (CurrentDataView != null)
            {
                CurrentDataView.Table.Columns[COLUMNNAME_ROWID].ReadOnly = false;

                rowID = 1;
                foreach (DataRowView dataRowView in CurrentDataView)
                {
                    if (dataRowView[COLUMNNAME_ISDELETED].ToString().ToLower() == "false" || dataRowView[COLUMNNAME_ISDELETED].ToString() == "0")
                    {
                        // Only rows whose ROWID differs are written, so rows already numbered
                        // correctly are not edited.
                        if (Convert.ToInt32(dataRowView[COLUMNNAME_ROWID]) != rowID)
                        {
                            dataRowView[COLUMNNAME_ROWID] = rowID;
                        }
                        rowID++;
                    }
                }

                CurrentDataView.Table.Columns[COLUMNNAME_ROWID].ReadOnly = true;
            }
        }

        /// <summary>
        /// Linear, case-sensitive search by mapping name; returns null when there is no table style
        /// or no match.
        /// </summary>
        public virtual DataGridColumnStyle getColumnStyle(string columnMappingName)
        {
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
        /// Match hooks do nothing in this class; only an override adds, removes or sets matches.
        /// </summary>
        public virtual void AddMatch(int matchthreadid) { }

        public virtual void AddMatch(int rowIndex, int matchthreadid) { }

        public virtual void AddMatch(int rowIndex, int matchthreadid, int matchbrandid) { }

        public virtual void RemoveMatch() { }

        public virtual void RemoveMatch(int rowIndex) { }

        public virtual void SetMatch(int rowIndex, int threadid) { }

        public virtual void SetMatch(int rowIndex, int threadid, int brandid) { }
        #endregion
        #region HorizontalAlignment


        /// <summary>
        /// A switch on a null name also reaches the default, so null gives Left.
        /// </summary>
        public HorizontalAlignment GetHorizontalAlignmentFromName(string name)
        {
            HorizontalAlignment alignment = HorizontalAlignment.Left;

            switch (name)
            {
                case "Center":
                    alignment = HorizontalAlignment.Center;
                    break;
                case "Right":
                    alignment = HorizontalAlignment.Right;
                    break;
                default:
                    alignment = HorizontalAlignment.Left;
                    break;
            }

            return alignment;
        }
        #endregion

        #region Font

        /// <summary>
        /// Builds a new Font from the module's editable-font preferences. The size text is parsed
        /// with Convert.ToDecimal and then cast to float, so non-numeric text throws. It returns
        /// null when the module or its preferences are missing.
        /// </summary>
        public Font GetEditableFont()
        {
            Font returnValue = null;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();

                    returnValue = new Font(currentModule.systemPreference.EditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.EditableFontSize), common.CFontStyle(currentModule.systemPreference.EditableFontStyle));
                    common = null;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Same as GetEditableFont but uses the uneditable-font preferences.
        /// </summary>
        public Font GetUneditableFont()
        {
            Font returnValue = null;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();
                    returnValue = new Font(currentModule.systemPreference.UneditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize), common.CFontStyle(currentModule.systemPreference.UneditableFontStyle));
                    common = null;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns an empty Color when the module or its preferences are missing; otherwise the
        /// preference text is converted by CommonFormatFunctions.
        /// </summary>
        public Color GetEditableFontColor()
        {
            Color returnValue = new Color();

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();
                    returnValue = common.CFontColor(currentModule.systemPreference.EditableFontColor);
                    common = null;
                }
            }
            return returnValue;
        }

        public Color GetUneditableFontColor()
        {
            Color returnValue = new Color();

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();
                    returnValue = common.CFontColor(currentModule.systemPreference.UneditableFontColor);
                    common = null;
                }
            }
            return returnValue;
        }

        #endregion

        #region Categories

        /// <summary>
        /// Returns 0 when no category has that name. When the category table is still null it is
        /// loaded for the current module, which requires currentModule to be set.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;

            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Categories categories = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Categories();
            System.Data.DataRow dataRow;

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
        /// Reads the category item ID only when the row's table has a column with exactly the
        /// MyInventory project category item field name; any other row gives 0. An empty value in
        /// that column makes Convert.ToInt32 throw.
        /// </summary>
        public int GetCategoryItemID(DataRow dataRow)
        {
            int categoryItemID = 0;
            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.MyInventoryProjects myInventoryProjects = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.MyInventoryProjects();

            foreach (DataColumn dataColumn in dataRow.Table.Columns)
            {
                if (dataColumn.ColumnName == myInventoryProjects.FIELD_MYINVENTORYPROJECTCATEGORYITEMID)
                {
                    categoryItemID = Convert.ToInt32(dataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTCATEGORYITEMID].ToString());
                    break;
                }
            }
            myInventoryProjects = null;

            return categoryItemID;
        }

        /// <summary>
        /// Looks the name up in the category items cache, loading the current module's items on
        /// first use, and returns 0 when there is no match.
        /// </summary>
        public int GetCategoryItemID(string categoryItemName)
        {
            int categoryItemID = 0;

            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.CategoryItems();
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
        #endregion

        #region User Methods

        /// <summary>
        /// Adding the same link twice is harmless: an existing module item and category item pair
        /// returns true with no new row. New links go into the cached table only, so
        /// SaveModuleItemCategoryItemData must run to store them. currentModule must be set.
        /// </summary>
        public bool AddModuleItemToCategoryItem(int moduleItemID, int categoryItemID)
        {
            bool returnValue = false;
            QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.ModuleItemCategoryItems();
            DataRow dataRow;

            if (moduleItemCategoryItemsDataTable == null)
            {
                moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModule(currentModule.currentModuleID);
            }

            dataRow = moduleItemCategoryItems.Find(moduleItemCategoryItemsDataTable, moduleItemID, categoryItemID);
            if (dataRow == null)
            {
                returnValue = moduleItemCategoryItems.Add(moduleItemCategoryItemsDataTable, categoryItemID, currentModule.currentModuleID, moduleItemID);
            }
            else
            {
                returnValue = true;
            }
            moduleItemCategoryItems = null;

            return returnValue;

        }


        /// <summary>
        /// Resolves the chart type's numeric ID by its enum name; Projects is looked up as
        /// "Projects", not by its enum value 45. When no row matches, the ID stays 0 and the next
        /// call tries again. A chart type that was never set holds 0, which names no member, so the
        /// lookup text is "0".
        /// </summary>
        public void SetChartTypeID()
        {
            DataRow dataRow;

            if (currentChartTypeID == 0)
            {
                QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO.ChartTypes chartTypes = new QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO.ChartTypes();
                if (chartTypesDataTable == null)
                    chartTypesDataTable = chartTypes.Load();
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
        /// When the limit is reached the message box is shown, and the method returns the message
        /// method's result, which is true. So the result is true in every case, and the refusal
        /// shows only as the message.
        /// </summary>
        public bool AddRowPermitted(int rowLimit)
        {
            bool returnValue = IsAddRowPermitted(rowLimit);

            if (!returnValue)
            {
                returnValue = DisplayRowLimitExceededMessage();
            }

            return returnValue;
        }

        /// <summary>
        /// The row limit applies only in Trial mode and only to the CategoryItems and
        /// Projects charts. A limit of 0 means no limit. Because the test is "greater than",
        /// a table holding exactly rowLimit rows still permits one more add. With a limit of 10,
        /// the add is refused only once 11 rows exist.
        /// </summary>
        public bool IsAddRowPermitted(int rowLimit)
        {
            bool returnValue = true;

            if (rowLimit != 0)
            {
                if (currentModule != null)
                {
                    // The check uses the module's current mode, not this controller's
                    // currentEditionType.
                    if (currentModule.currentMode == easyModule.Mode.Trial)
                    {
                        if (currentChartType == ChartTypes.CategoryItems || currentChartType == ChartTypes.Projects)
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

        /// <summary>
        /// Shows the module's configured row-limit text, or an empty message when no configuration
        /// is present, in an OK box with no owner window. It always returns true.
        /// </summary>
        public bool DisplayRowLimitExceededMessage()
        {
            CommonFormFunctions common = new CommonFormFunctions();
            string message = "";
            string title;

            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    message = currentModule.moduleConfig_Module.RowLimit_Message;
                }
            }

            title = "Row Limit Exceeded";

            common.MsgBox(null, message, title, MessageBoxButtons.OK);
            common = null;

            return true;
        }

        /// <summary>
        /// File items depend on IsDirty, while Edit and Tools items depend on the view. The Edit
        /// and Tools steps also store the passed view as CurrentDataView.
        /// </summary>
        public virtual void EnableMenuItems(DataView currentDataView)
        {
            EnableMenuItems_File(this.IsDirty);
            EnableMenuItems_Edit(currentDataView);
            EnableMenuItems_Tools(currentDataView);
        }

        /// <summary>
        /// Only Save As follows the dirty flag; every other File item is always enabled. Nothing
        /// changes when there is no module.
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

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_File(save, saveAs, export, print, printPreview, pageSetup, properties, close, exit);
            }
        }

        /// <summary>
        /// An empty view turns off delete, undelete, edit, cut, copy and the find items, while
        /// undo, redo, add, paste and attach stay on. Find is also turned off when the module
        /// reports no charts eligible for find and replace. Paste Special and Remove Swatch are
        /// always off.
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
                if (currentModule.findReplaceEligibleOpenCharts() == false)
                {
                    find = false;
                    findNext = false;
                }

                currentModule.EnableMenuItems_Edit(undo, redo, addRow, editRow, deleteRow, undeleteRow, pasteSpecial, attachSwatch, cut, copy, paste, find, findNext, removeSwatch);
            }
        }

        /// <summary>
        /// Does nothing; the overload that takes a view sets the Tools items.
        /// </summary>
        public virtual void EnableMenuItems_Tools()
        {

        }

        /// <summary>
        /// The system-table items are set first. An empty view turns most tools off. The chart type
        /// ID checks then run, so their settings win over the empty-view ones. Accept, Convert and
        /// Leave Chart are always on.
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

            if (CurrentChartTypeID == 0)
            {
                editColumns = false;
                editEmbellishments = false;
                editGarmentPanels = false;
                // Options is forced on here even when the empty-view step turned it off.
                options = true;
                sortCategoryItems = false;
            }
            else
            {
                // For IDs 2, 5 and 6 the find, replace, list and column tools are off, while
                // Options, Edit Garment Panels and Sort Category Items keep the empty-view result.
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
                    if (CurrentChartTypeID == 7)
                    {
                        // For ID 7 the find, replace and list tools are turned back on even for an
                        // empty view; the column and embellishment editors stay off.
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
                currentModule.EnableMenuItems_Tools(findInAll, replaceInAll, advanced, excludedList, fabricList, acceptedAndRejected, editColumns, editEmbellishments, options, editGarmentPanels, sortCategoryItems, accept, convert, leaveChart);
            }
        }

        /// <summary>
        /// The module is called only in the mode whose number equals mode_Pro, and then all three
        /// items are enabled. In any other mode the module is not called at all, so the items keep
        /// whatever state they already had.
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
        /// Unlike SetChartTypeID, this does not use the cached chart types table and does not
        /// change the current ID; it returns 0 when no chart type has that name.
        /// </summary>
        private int GetChartTypeID(string chartName)
        {
            int charttypeid = 0;

            QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO.ChartTypes chartTypes = new QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO.ChartTypes();
            System.Data.DataRow dataRow = chartTypes.Find(chartName);

            if (dataRow != null)
            {
                charttypeid = Convert.ToInt32(dataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
            }

            chartTypes = null;
            dataRow = null;

            return charttypeid;
        }
        #endregion

        #region Load and Save Methods

        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// A null table means no links were loaded or added, so there is nothing to store and the
        /// result is true.
        /// </summary>
        public virtual bool SaveModuleItemCategoryItemData()
        {
            bool returnValue = false;

            if (moduleItemCategoryItemsDataTable != null)
            {
                QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.ModuleItemCategoryItems();
                returnValue = moduleItemCategoryItems.Save(moduleItemCategoryItemsDataTable);
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }

        #endregion

        #region Numbers

        public virtual DataRow Find(int lineID, string projectName)
        {
            return null;
        }

        /// <summary>
        /// "12" and " 12 " give true; "1.5", "" and values past the Int32 range give false.
        /// Convert.ToInt32 turns a null string into 0, so null also gives true.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Common Message Method

        /// <summary>
        /// Shows the message with no owner window and returns the button the user chose.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption)
        {
            CommonFormFunctions common = new CommonFormFunctions();
            DialogResult returnValue = common.MsgBox(null, message, caption, MessageBoxButtons.OK);
            common = null;
            return returnValue;
        }

        /// <summary>
        /// Unlike DisplayMessage, this uses mdiParent as the owner and drops the result.
        /// </summary>
        public void MsgBox(string message, string caption, MessageBoxButtons buttons)
        {
            CommonFormFunctions common = new CommonFormFunctions();
            common.MsgBox(mdiParent, message, caption, buttons);
            common = null;
        }
        #endregion

        #region Common Methods

        /// <summary>
        /// "TRUE" and "1" give true, and any other text, including "yes", gives false. A null
        /// string throws when ToLower is called on it.
        /// </summary>
        public bool ConvertStringToBoolean(string booleanString)
        {
            bool returnValue = false;

            if (booleanString.ToLower() == "true")
            {
                returnValue = true;
            }
            else if (booleanString.ToLower() == "false")
            {
                returnValue = false;
            }
            else if (booleanString.ToLower() == "1")
            {
                returnValue = true;
            }
            else if (booleanString.ToLower() == "0")
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Always returns lower-case "true" or "false".
        /// </summary>
        public string ConvertBooleanToString(bool boolean)
        {
            string returnValue = "false";

            if (boolean == true)
            {
                returnValue = "true";
            }
            else if (boolean == false)
            {
                returnValue = "false";
            }

            return returnValue;
        }

        /// <summary>
        /// Counts rows in the current view that are either in the Deleted state or modified and
        /// flagged deleted, as judged by CommonConvertFunctions. Rows added or unchanged with the
        /// flag set are not counted. Deleted-state rows appear only if the view's row state filter
        /// includes them; a view built by Reload with CurrentRows has none.
        /// </summary>
        public int GetDeletedRowCount()
        {
            int returnValue = 0;
            CommonConvertFunctions common = new CommonConvertFunctions();
            DataRow dataRow;

            if (CurrentDataView != null)
            {
                for (int x = 0; x < CurrentDataView.Count; x++)
                {
                    dataRow = CurrentDataView[x].Row;

                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        returnValue++;
                    }
                    else
                    {
                        if (dataRow.RowState == DataRowState.Modified)
                        {
                            if (common.ConvertStringToBoolean(dataRow[COLUMNNAME_ISDELETED].ToString()))
                            {
                                returnValue++;
                            }
                        }
                    }

                }
            }
            common = null;

            return returnValue;
        }
        #endregion

        #region Printing
        #region Headers

        /// <summary>
        /// The printing steps from here on are empty in this class, and each does nothing unless a
        /// subclass overrides it.
        /// </summary>
        public virtual void InitializePrinting(PrintPageEventArgs e)
        {

        }

        public virtual void WriteFirstPageHeader(PrintPageEventArgs e)
        {

        }

        public virtual void WriteHeader(string embeddedImageText, System.Drawing.Image currentImage, PrintPageEventArgs e)
        {

        }

        public virtual void WriteEmbeddedImage(string embeddedImageText, System.Drawing.Image currentimage, PrintPageEventArgs e)
        {

        }

        public virtual void WriteImage(PrintPageEventArgs e)
        {

        }


        public virtual void WriteColumnHeadingRow(bool printSourceMatchHeading, GridColumnStylesCollection gridColumnStyles, PrintPageEventArgs e)
        {

        }

        public virtual void WriteMultiColumnHeadingRow(GridColumnStylesCollection gridColumnStyles, PrintPageEventArgs e)
        {

        }

        public virtual void WriteTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e)
        {

        }

        public virtual void WriteTextLine(string text, string fontName, decimal fontSize, FontStyle fontStyle, StringFormat stringFormat, PrintPageEventArgs e, Rectangle rect, int pageWidth, SizeF layoutArea)
        {

        }

        #endregion

        #region Columns

        public virtual void WriteDropDownColumn(int numberValue, string mappingName, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {

        }

        public virtual void WriteTextColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {

        }

        public virtual void WriteColorColumn(Brush brush, Pen pen, Rectangle rectangle, PrintPageEventArgs e)
        {

        }

        public virtual void WriteColorColumn(Brush[] brush, Pen pen, Rectangle rectangle, PrintPageEventArgs e)
        {

        }

        public virtual void WriteCheckBoxColumn(string text, Font font, Rectangle rectangle, Brush foreBrush, StringFormat stringFormat, PrintPageEventArgs e)
        {

        }

        public virtual void WriteBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {

        }

        public virtual void WriteAbovelineColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {

        }

        public virtual void WriteUnderlineColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {

        }

        public virtual void WriteLeftBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {

        }

        public virtual void WriteRightBorderColumn(Rectangle rectangle, Pen pen, PrintPageEventArgs e)
        {

        }
        #endregion

        #region Footer

        public virtual void WriteFooter(int pageNumber, PrintPageEventArgs e)
        {

        }
        #endregion

        #region Other methods

        /// <summary>
        /// Returns a new regular-style Font. Font is IDisposable, and each call makes a new
        /// instance.
        /// </summary>
        public virtual Font SetPrintFont(string fontname, decimal fontsize)
        {
            return SetPrintFont(fontname, fontsize, FontStyle.Regular);
        }

        public virtual Font SetPrintFont(string fontname, decimal fontsize, FontStyle fontstyle)
        {
            // The decimal size is cast to float, so 10.5 becomes 10.5f; a size of zero or less
            // makes the Font constructor throw.
            return new Font(fontname, (float)fontsize, fontstyle);
        }

        public virtual void SetFirstPages()
        {

        }

        public virtual void SetColumns(DataView dataView, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, System.Drawing.Graphics graphics)
        {

        }


        #endregion


        #region methods moved from DatagridController

        public void AddTableStyle()
        {

        }

        /// <summary>
        /// Base layout answers: no printable columns and no page column array, until a subclass
        /// supplies them.
        /// </summary>
        public virtual int GetNumberOfPrintableColumns(GridColumnStylesCollection gridColumnStyles)
        {

            return 0;
        }

        public virtual int[] InitializeFirstColumnOfPages(GridColumnStylesCollection gridColumnStyles)
        {

            return null;
        }


        public virtual int GetMaxColumnTextWidth(int columnIndex, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, DataView dataView, System.Drawing.Graphics graphics)
        {
            return 0;
        }

        public virtual void SetCurrentY()
        {

        }

        public virtual void IncrementCurrentY()
        {

        }

        /// <summary>
        /// Matches the whole text against one FontStyle name, case-sensitively, such as "Bold" or
        /// "Italic". Combined text like "Bold, Italic", or any other text, gives Regular.
        /// </summary>
        public virtual System.Drawing.FontStyle CFontStyle(string fontStyleText)
        {
            System.Drawing.FontStyle returnValue = System.Drawing.FontStyle.Regular;

            if (fontStyleText == Convert.ToString(System.Drawing.FontStyle.Bold))
            {
                returnValue = System.Drawing.FontStyle.Bold;
            }
            if (fontStyleText == Convert.ToString(System.Drawing.FontStyle.Italic))
            {
                returnValue = System.Drawing.FontStyle.Italic;
            }
            if (fontStyleText == Convert.ToString(System.Drawing.FontStyle.Regular))
            {
                returnValue = System.Drawing.FontStyle.Regular;
            }
            if (fontStyleText == Convert.ToString(System.Drawing.FontStyle.Strikeout))
            {
                returnValue = System.Drawing.FontStyle.Strikeout;
            }
            if (fontStyleText == Convert.ToString(System.Drawing.FontStyle.Underline))
            {
                returnValue = System.Drawing.FontStyle.Underline;
            }

            return returnValue;
        }


        /// <summary>
        /// Gives no image here; decoding happens only in an override.
        /// </summary>
        public virtual System.Drawing.Image GetDecodedImage(string resource)
        {
            return null;
        }

        public virtual void PrintHeaderInfo(GridColumnStylesCollection gridColumnStyles, string embeddedImage, System.Drawing.Image currentImage, object sender, PrintPageEventArgs e)
        {

        }

        #endregion
        #endregion

        #region Un-categorized Methods

        /// <summary>
        /// Returns an empty name when the module or its preferences are missing.
        /// </summary>
        public string GetDefaultFontName()
        {
            string returnValue = "";

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    returnValue = currentModule.systemPreference.DefaultFontName;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns 0 when the module or its preferences are missing; non-numeric preference text
        /// makes Convert.ToDecimal throw.
        /// </summary>
        public decimal GetDefaultFontSize()
        {
            decimal returnValue = new Decimal(0);

            if (currentModule != null)
            {

                if (currentModule.systemPreference != null)
                {
                    returnValue = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            return returnValue;
        }

        #endregion

        /// <summary>
        /// Row add and delete do nothing here and take effect only in a subclass.
        /// </summary>
        public virtual void AddRow(string name, string websiteurl, string description) { }

        public virtual void DeleteRow(int id) { }

        public virtual void SetHeaderInfo()
        {

        }

        /// <summary>
        /// The filter hook does nothing here; Reload is what applies rowFilter and sort.
        /// </summary>
        public virtual void ApplyFilter(bool showDeleted)
        {

        }

        /// <summary>
        /// The base message is empty; each grid type supplies its own confirmation text.
        /// </summary>
        public virtual string GetDeleteMessage()
        {
            return "";
        }

        #region StatusBar

        /// <summary>
        /// Clears the status bar's child panel by writing an empty description.
        /// </summary>
        public virtual void SetStatusBar()
        {
            SetStatusBar("");
        }

        public virtual void SetStatusBar(string description)
        {
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentChildPanel(description);
            }
        }
        #endregion
        #endregion

        #region Enumerations

        /// <summary>
        /// The numbers are fixed and not contiguous. SetChartTypeID finds CurrentChartTypeID by the
        /// member's name in the chart types table, so these numbers are not the IDs it stores.
        /// </summary>
        public enum ChartTypes
        {
            Project = 44,
            Projects = 45,
            CategoryItems = 9,
            Columns = 10,
            AvailableProjects = 46,
            Ratings = 17,
            Keywords = 18,
            CategoryItemProjectsChart = 47,
            KeywordProjectsChart = 48,
            Manufacturers = 3,
            MyInventoryProject = 49,
            MyWishListProject = 50
        }
        
        /// <summary>
        /// Trial is 0, Standard 1 and Pro 2; mode_Pro holds the same value as Pro.
        /// </summary>
        public enum EditionType
        {
            Trial = 0,
            Standard = 1,
            Pro = 2
        }

        #endregion
    
        /// <summary>
        /// Base add for a named project: it returns false until a subclass adds the row.
        /// </summary>
        public virtual bool Add(string name, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            return false;
        }

        /// <summary>
        /// Base update: returns dataTable unchanged.
        /// </summary>
        public virtual DataTable Update(int projectID, string name, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            return dataTable;
        }

        /// <summary>
        /// Base name lookup: it always returns null here.
        /// </summary>
        public virtual DataRow Find(string name)
        {
            return null;
        }
    }
    #endregion
}
