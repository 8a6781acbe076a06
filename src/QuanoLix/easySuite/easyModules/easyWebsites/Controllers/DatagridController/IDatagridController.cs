/*
 * Base controller for a Windows Forms DataGrid showing website, category and column-layout data.
 * It keeps the grid's DataTable, the DataView filtered and sorted over it, the DataGridTableStyle,
 * and a large block of printing and paging state, mostly as public fields that subclasses and
 * callers read and write directly. Column layout comes from a columns table keyed by a chart-type
 * ID: SetChartTypeID resolves that ID from the ChartTypes name, initializeColumnWidths,
 * SetUserColumns and GetHorizontalAlignment read rows for it, and SaveColumnData writes the grid's
 * current headers, widths and alignments back. Row helpers renumber, clone, serialize and search
 * the current view, while license and trial checks on the easyModule control row adds and menu
 * states. Many insert, match, print and page methods are virtual and here do nothing or return a
 * fixed value, so a subclass override supplies their behavior.
 */
namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Drawing.Text;
	using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
	using QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO;
	using QuanoLix.easySuite.Views.StatusBarView;
	using QuanoLix.easySuite.Views.ThreadedProgressView;
	using QuanoLix.easySuite.Controllers.Logger;
	using QuanoLix.easySuite.Controllers.CommonFunctions;
	using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;

	public class IDatagridController
	{

		#region Member Variables
		/// <summary>
		/// Passed to ErrorLogger.LogError in the catch blocks of FindDataRow and
		/// SetInternalRowNumbers, so each logged error carries the name of its source.
		/// </summary>
		private const string MODULENAME = "IDatagridController.cs";
		/// <summary>
		/// 256 is the Windows key-down message number, hexadecimal 0x100.
		/// </summary>
		private const int WM_KEYDOWN = 256;
		
		public ErrorLogger errorLogger = new ErrorLogger();
		public SystemUserDAO.Columns columns;
		public SystemUserDAO.Categories categories;
		public SystemUserDAO.CategoryItems categoryItems;
		public ChartTypes chartTypes;
		public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();
				
		/// <summary>
		/// Unlike isLoading, which the read-only checks read, this cancel flag is not read by any
		/// method here.
		/// </summary>
		public bool isCancellingProgress = false;
		public int previouslySelectedRowIndex = 0;
		/// <summary>
		/// While true, both rejectReadOnlyColumnChange overloads accept every change. Set it while
		/// tables are being filled so that loading data raises no "cannot be edited" messages.
		/// </summary>
		public bool isLoading = false;

		public DataTable columnsDataTable;
		public DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;
		public DataTable chartTypesDataTable;
		public DataTable moduleKeywordsDataTable;
		public DataTable moduleItemKeywordsDataTable;
		public DataTable moduleRatingsDataTable;
		/// <summary>
		/// rowFilter and sort are read only by Reload when it builds a new DataView, so changing
		/// them through RowFilter or Sort has no effect until Reload runs again.
		/// </summary>
		public string rowFilter = "";
		public string sort = "";
		public int spacerLeft = 0;

		public MouseButtons currentMouseButton;
		public bool preProcessMessage = false;
		public int currentColumnIndex = 0;
		/// <summary>
		/// Compared with currentModule.currentModeNumber in EnableMenuItems_Tools_SystemTables. The
		/// value 2 is the same number as EditionType.Pro.
		/// </summary>
		public int mode_Pro = 2;
		public bool doResizeHeadingColumn = false;
		/// <summary>
		/// Default cap of 10 stays in place until SetRowLimit copies the module's configured value.
		/// IsAddRowPermitted treats a limit of 0 as no limit.
		/// </summary>
		public int rowLimit = 10;
		public int pageHeaderRowsCount = 0;
		public int firstColumnOfPage = 0;
		public int firstRowOfPage = 0;

		private int currentID = 0;
		private int currentParentID = 0;
		private int currentGrandparentID = 0;
		private string currentParentDisplayName;

		private bool currentShowDeleted = false;
		private string gridCaptionText;
		private bool allowAlternativeAdd = false;

		private string parentTableName;
		private string tableName;
		

		/// <summary>
		/// currentChartType holds the enum member, and currentChartTypeID holds the numeric ID that
		/// SetChartTypeID looks up for that member's name. The column filters and
		/// EnableMenuItems_Tools use the ID, not the enum number.
		/// </summary>
		private ChartTypes currentChartType;
		private int currentChartIndex = 0;
		private DataViewRowState rowState;

		/// <summary>
		/// Public field with a protected property wrapper, CurrentSelectedRowIndexes. It stays null
		/// until something assigns it.
		/// </summary>
		public int[] currentSelectedRowIndexes = null;

		public PropertyDescriptorCollection pcol;
		public DataSet dataSet;
		public DataTable dataTable;
		public DataTable parentDataTable;
		public DataGridTableStyle dgTableStyle;
		public DataGrid dataGrid;
		public SuiteStatusBar suiteStatusBar;
		private string currentChildIDFieldName;
		private string currentIDFieldName;
		private string currentParentIDFieldName;
		private string currentGrandparentIDFieldName;
		
		private DataView currentDataView = null;
		/// <summary>
		/// Reference row for rejectReadOnlyColumnChange. While it is null, both overloads let every
		/// change through.
		/// </summary>
		private DataRow currentDataRow = null;

		public Form mdiParent;
		public easyModule currentModule;
		public string currentEmbeddedImage;
		public string currentFilePath;
		public string programDirectory;

		public int rowIndexUnderMouseToDrag;
		public int rowIndexUnderMouseToDrop;
		public Rectangle dragBoxFromMouseDown = Rectangle.Empty;
		public int currentDragID;
		public int currentParentDragID;

		public int spacerSwatchColumnIndex = 0;
		/// <summary>
		/// Column names are kept as instance strings, not constants, so each instance and subclass
		/// reads them through fields. ROWID is renumbered by SetRowIDs and ResetRowIDs, and
		/// ROWNUMBER forms part of the INTERNALROWNUMBER1 and INTERNALROWNUMBER2 names used by
		/// SetInternalRowNumbers.
		/// </summary>
		public string COLUMNNAME_ROWID = "ROWID";
		public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";
		public string COLUMNNAME_WEBSITEID = "WEBSITEID";
		public string COLUMNNAME_WEBSITECATEGORYITEMID = "WEBSITECATEGORYITEMID";
		public string COLUMNNAME_CATEGORYITEMDISPLAYNAME = "CATEGORYITEMDISPLAYNAME";
		public string COLUMNNAME_WEBSITEURL = "WEBSITEURL";
		public string COLUMNNAME_WEBSITENAME = "WEBSITENAME";
		public string COLUMNNAME_WEBSITEDESCRIPTION = "WEBSITEDESCRIPTION";
		public string COLUMNNAME_WEBSITERATINGID = "WEBSITERATINGID";
		public string COLUMNNAME_IMAGEFILENAME = "WEBSITEIMAGEFILENAME";
		public string COLUMNNAME_EMBEDDEDIMAGE = "WEBSITEEMBEDDEDIMAGE";
		public string COLUMNNAME_WEBSITELASTUPDATED = "WEBSITELASTUPDATED";
		public string COLUMNNAME_WEBSITEISDELETED = "WEBSITEISDELETED";
		public string COLUMNNAME_WEBSITERATING = "WEBSITERATING";
		public string COLUMNNAME_WEBSITEIMAGEFILENAME = "WEBSITEIMAGEFILENAME";
		public string COLUMNNAME_WEBSITEEMBEDDEDIMAGE = "WEBSITEEMBEDDEDIMAGE";

		/// <summary>
		/// Generic names used by the shared helpers: addRowNumbers writes COLUMNNAME_ID, and
		/// ResetRowIDs and GetDeletedRowCount read COLUMNNAME_ISDELETED. Here they resolve to the
		/// same website columns as the specific names above, for example COLUMNNAME_ID and
		/// COLUMNNAME_WEBSITEID are both WEBSITEID. Changing one alias without the other splits
		/// code that now targets a single column.
		/// </summary>
		public string COLUMNNAME_ID = "WEBSITEID";
		public string COLUMNNAME_NAME = "WEBSITENAME";
		public string COLUMNNAME_VALUE = "WEBSITEVALUE";
		public string COLUMNNAME_DESCRIPTION = "WEBSITEDESCRIPTION";
		public string COLUMNNAME_DISPLAYNAME = "WEBSITEDISPLAYNAME";
		public string COLUMNNAME_ISDELETED = "WEBSITEISDELETED";
		public string COLUMNNAME_LASTUPDATED = "LASTUPDATED";

		/// <summary>
		/// Rating column names. COLUMNNAME_RATINGLASTUPDATED and COLUMNNAME_LASTUPDATED share the
		/// value LASTUPDATED.
		/// </summary>
		public string COLUMNNAME_RATINGID = "RATINGID";
		public string COLUMNNAME_RATINGNAME = "RATINGNAME";
		public string COLUMNNAME_RATINGVALUE = "RATINGVALUE";
		public string COLUMNNAME_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
		public string COLUMNNAME_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";
		public string COLUMNNAME_RATINGISDELETED = "RATINGISDELETED";
		public string COLUMNNAME_RATINGLASTUPDATED = "LASTUPDATED";

		/// <summary>
		/// The parent-level generic names point at category columns. COLUMNNAME_TYPEID and
		/// COLUMNNAME_CATEGORYITEMID share the value CATEGORYITEMID.
		/// </summary>
		public string COLUMNNAME_PARENTID = "CATEGORYID";
		public string COLUMNNAME_TYPEID = "CATEGORYITEMID";
		public string COLUMNNAME_PARENTIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
		public string COLUMNNAME_PARENTEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
		public string COLUMNNAME_PARENTLASTUPDATED = "CATEGORYITEMLASTUPDATED";

		public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";
		public string COLUMNNAME_WIDTH = "COLUMNWIDTH";
		public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";

		public string COLUMNNAME_CATEGORYITEMID = "CATEGORYITEMID";
		public string COLUMNNAME_CATEGORYITEMNAME = "CATEGORYITEMNAME";

		public string COLUMNNAME_SPACERSWATCH = "SPACERSWATCH";

		private int currentChartTypeID = 0;

		// printing variables
		public PageSetupDialog pageSetupDialog;
		public PrintPreviewDialog printPreviewDialog;
		public PrintDialog printDialog;
		public PrinterSettings printerSettings;

		/// <summary>
		/// Filled by initializeColumnWidths with one entry per column row of the current chart
		/// type. All four arrays use the same index order, so index i in one array refers to the
		/// same column in the others.
		/// </summary>
		public int[] defaultColumnWidths;
		public int[] maximumColumnWidths;
		public string[] columnNames;
		public int[] readOnlyColumnIndexes;
		public string[,] pageHeaderRows;

		public string largeFontSize;
		public string mediumLargeFontSize;
		public string mediumFontSize;
		public string smallFontSize;

		public double largeMultiplier = 1.5;
		public double mediumLargeMultiplier = 1.2;
		public double mediumMultiplier = 1.1;
		public double smallMultiplier = 0.75;

		public int[] arrFirstColumnOfPage;
		public int[] arrFirstRowOfPage;
		public int currentPageWide = 0;
		public float currentLineHeight = 0;
		public int startPage = 0;
		public int endPage = 0;
		public int currentPage = 999;
		public float lineHeight = 0;
		public float currentY = 0;
		public float footerHeight = 0;
		public float pageBottomYPos = 0;
		public float yPos = 0;
		public string fontName;
		public decimal fontSize;
		public float topMargin;
		public float leftMargin;
		public float rightMargin;
		public float linesPerPage = 0;
		public int totalNumberOfPages = 0;
		public bool printThisPage = true;
		public string firstPages = "";
		public int nextRow = 0;
		public bool hasMorePages = false;
		public string[,] arrPageHeaderRows;

		/// <summary>
		/// getDataFromRow appends this delimiter after every value, the last one included.
		/// undoRedoDelimiter is a separate separator value.
		/// </summary>
		public string delimiter = ",";
		public string undoRedoDelimiter = ";";

		/// <summary>
		/// Action codes 0 through 9, each distinct, so a stored undo or redo entry can be
		/// identified by its index.
		/// </summary>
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

		private bool printSourceMatchHeading = false;
		private bool isDirty = false;
		private int currentEditionTypeNumber = 0;
		/// <summary>
		/// InitializeVariables parses this name into currentEditionType with Enum.Parse. The name
		/// must exactly match an EditionType member, case included, or the parse throws.
		/// </summary>
		private string currentEditionTypeName = "Trial";
		private EditionType currentEditionType = EditionType.Trial;


		public ComboBox _comboBox;
		public CheckBox _checkBox;
		public TextBox _textBox;
		#endregion

		#region Properties

		public int CurrentID
		{
			get
			{
				return currentID;
			}
			set
			{
				currentID = value;
			}
		}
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
		public string CurrentChildIDFieldName
		{
			get
			{
				return currentChildIDFieldName;
			}
			set
			{
				currentChildIDFieldName = value;
			}
		}
		public string CurrentIDFieldName
		{
			get
			{
				return currentIDFieldName;
			}
			set
			{
				currentIDFieldName = value;
			}
		}
		public string CurrentParentIDFieldName
		{
			get
			{
				return currentParentIDFieldName;
			}
			set
			{
				currentParentIDFieldName = value;
			}
		}
		public string CurrentGrandparentIDFieldName
		{
			get
			{
				return currentGrandparentIDFieldName;
			}
			set
			{
				currentGrandparentIDFieldName = value;
			}
		}
		public string CurrentParentDisplayName
		{
			get
			{
				return currentParentDisplayName;
			}
			set
			{
				currentParentDisplayName = value;
			}
		}
		public bool CurrentShowDeleted
		{
			get
			{
				return currentShowDeleted;
			}
			set
			{
				currentShowDeleted = value;
			}
		}

		public DataView CurrentDataView
		{
			get
			{
				return currentDataView;
			}
			set
			{
				currentDataView = value;	
			}
		}
		public string GridCaptionText
		{
			get
			{
				return gridCaptionText;
			}
			set
			{
				gridCaptionText = value;
			}
		}
		/// <summary>
		/// Forwards straight to currentDataView with no null check, so a view must be assigned
		/// through Reload or CurrentDataView before this is read or set. A value set here is lost
		/// when Reload replaces the view with a new DataView.
		/// </summary>
		public bool AllowNew
		{
			get
			{
				return currentDataView.AllowNew;
			}
			set
			{
				currentDataView.AllowNew = value;
			}
		}
		public bool AllowAlternativeAdd
		{
			get
			{
				return allowAlternativeAdd;
			}
			set
			{
				allowAlternativeAdd = value;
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
		public string TableName
		{
			get
			{
				return tableName;
			}
			set
			{
				tableName = value;
			}
		}
		/// <summary>
		/// Stores the filter only. Reload applies it when it next builds the view.
		/// </summary>
		public string RowFilter
		{
			get
			{
				return rowFilter;
			}
			set
			{
				rowFilter = value;
			}
		}
		public string Sort
		{
			get
			{
				return sort;
			}
			set
			{
				sort = value;
			}
		}
		public DataViewRowState RowState
		{
			get
			{
				return rowState;
			}
			set
			{
				rowState = value;
			}
		}
		protected string Delimiter
		{
			get
			{
				return delimiter;
			}
			set
			{
				delimiter = value;
			}
		}
		/// <summary>
		/// Protected wrapper over the public currentSelectedRowIndexes field, so both expose the
		/// same array reference.
		/// </summary>
		protected int[] CurrentSelectedRowIndexes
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
		

		public ChartTypes CurrentChartType
		{
			get
			{
				return currentChartType;
			}
			set
			{
				currentChartType = value;
			}
		}
		/// <summary>
		/// SetChartTypeID resolves an ID only while this is 0. After changing CurrentChartType, set
		/// this back to 0 first or the old ID stays in use.
		/// </summary>
		public int CurrentChartTypeID
		{
			get
			{
				return currentChartTypeID;
			}
			set
			{
				currentChartTypeID = value;
			}
		}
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
		public int SpacerSwatchColumnIndex
		{
			get
			{
				return spacerSwatchColumnIndex;
			}
			set
			{
				spacerSwatchColumnIndex = value;
			}
		}
		public bool PrintSourceMatchHeading
		{
			get
			{
				return printSourceMatchHeading;
			}
			set
			{
				printSourceMatchHeading = value;
			}
		}
		public bool IsDirty
		{
			get
			{
				return isDirty;
			}
			set
			{
				isDirty = value;
			}
		}
		public int CurrentEditionTypeNumber
		{
			get
			{
				return currentEditionTypeNumber;
			}
			set
			{
				currentEditionTypeNumber = value;
			}
		}
		public string CurrentEditionTypeName
		{
			get
			{
				return currentEditionTypeName;
			}
			set
			{
				currentEditionTypeName = value;
			}
		}
		public EditionType CurrentEditionType
		{
			get
			{
				return currentEditionType;
			}
			set
			{
				currentEditionType = value;
			}
		}
		#endregion

		#region Enumerations
		/// <summary>
		/// SetChartTypeID looks up a chart-types row by these member names, for example
		/// "WebsitesChart". The IDs it stores in currentChartTypeID come from that table, not from
		/// the numbers written here.
		/// </summary>
		public enum ChartTypes
		{
			CategoryItems = 9,
			Columns = 10,	
			WebsiteChart = 14,
			WebsitesChart = 15,
			AvailableWebsites = 16,
			Ratings = 17,
			Keywords = 18,
			CategoryItemWebsitesChart = 19
		}

		/// <summary>
		/// Parsed by name from currentEditionTypeName, so the member names must match the stored
		/// text exactly.
		/// </summary>
		public enum EditionType
		{
			Trial = 0,
			Standard = 1,
			Pro = 2
		}
		#endregion


		#region Constructors
		/// <summary>
		/// Leaves every field at its initializer. currentChartType then holds 0, which is not a
		/// member, so a later SetChartTypeID would look up the name "0".
		/// </summary>
		public IDatagridController()
		{
		}
		/// <summary>
		/// Uses one table name for both the table and the parent table, then fixes the chart type
		/// to WebsitesChart.
		/// </summary>
		public IDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			ParentTableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = IDatagridController.ChartTypes.WebsitesChart;
			// Must follow the CurrentChartType assignment, because SetChartTypeID finds the ID by
			// the current chart type's name.
			SetChartTypeID();
		}
		#endregion

		#region Common Functions

		/// <summary>
		/// Rebuilds the view over dataTable with the stored filter and sort, showing current rows
		/// only. If dataTable is null, the previous view is kept, and settings made on the old
		/// view, such as AllowNew, do not carry over to the new one.
		/// </summary>
		public virtual void Reload()
		{
			if(this.dataTable != null)
			{
				this.currentDataView = new DataView(this.dataTable, this.rowFilter, this.sort, DataViewRowState.CurrentRows);
			}
		}
		/// <summary>
		/// Order of steps: load categories, set the program path and row limit from the module,
		/// parse the edition name, then build the column arrays. The parse throws if
		/// currentEditionTypeName is not exactly Trial, Standard or Pro.
		/// </summary>
		public virtual void InitializeVariables()
		{
			InitializeCategoryInfo();
			SetProgramDirectory();
			SetRowLimit();
			currentEditionType = (EditionType) Enum.Parse(typeof(EditionType), currentEditionTypeName);
			initializeColumnWidths();
		}
		/// <summary>
		/// Leaves programDirectory unchanged when there is no module or no system config.
		/// </summary>
		public void SetProgramDirectory()
		{
			if(currentModule != null)
			{
				if(currentModule.systemConfig_System != null)
				{
					programDirectory = currentModule.systemConfig_System.Directory_Program;
				}
			}
		}
		/// <summary>
		/// Copies the configured trial row limit. Without a module or module config, the default of
		/// 10 stays.
		/// </summary>
		public void SetRowLimit()
		{
			if(currentModule != null)
			{
				if(currentModule.moduleConfig_Module != null)
				{
					rowLimit = currentModule.moduleConfig_Module.RowLimit_Trial_Favorites;
				}
			}
		}
		/// <summary>
		/// Loads categories once. Later calls do nothing while categories is non-null.
		/// </summary>
		public virtual void InitializeCategoryInfo()
		{
			if(categories == null)
			{
				categories = new Categories();
				categoriesDataTable = categories.Load();
			}
		}
		/// <summary>
		/// Creates a new Columns object on each call, but loads columnsDataTable only when it is
		/// null, so an earlier load is reused even after the chart type ID changes. Example: 3
		/// matching rows with widths 40, 90, 120 give defaultColumnWidths and maximumColumnWidths
		/// both {40,90,120}, and readOnlyColumnIndexes {0,1,2}.
		/// </summary>
		public virtual void initializeColumnWidths()
		{
			columns = new Columns();
			if(columnsDataTable == null)
			{
				columnsDataTable = columns.LoadByChartType(currentChartTypeID);
			}
			// The chart-type column is converted to Int32 so the comparison is numeric whatever
			// type the column is stored as.
			DataRow[] dataRows = columnsDataTable.Select("Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + currentChartTypeID);
			int spacerLeft = 0;

			defaultColumnWidths = new int[dataRows.Length];
			maximumColumnWidths = new int[dataRows.Length];
			columnNames = new string[dataRows.Length];
			readOnlyColumnIndexes = new int[dataRows.Length];
			foreach(DataRow dataRow in dataRows)
			{
				defaultColumnWidths[spacerLeft] = System.Convert.ToInt32(dataRow[columns.FIELD_COLUMNWIDTH].ToString());
				maximumColumnWidths[spacerLeft] = System.Convert.ToInt32(dataRow[columns.FIELD_COLUMNWIDTH].ToString());
				columnNames[spacerLeft] = dataRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();
				// Each slot holds its own position, so every listed column index appears once.
				readOnlyColumnIndexes[spacerLeft] = spacerLeft; 
				spacerLeft++;
			}
			dataRows = null;
		}
		/// <summary>
		/// DataSet.Tables.Add throws if dataTable already belongs to another DataSet, so call this
		/// only for a table that has no DataSet yet.
		/// </summary>
		private void InitializeDataSet()
		{
			dataSet = new DataSet();
			dataSet.Tables.Add(dataTable);
		}
		/// <summary>
		/// Writes 1, 2, 3 and so on into COLUMNNAME_ID in table order. The column is unlocked first
		/// and locked again afterwards, so it stays read-only for grid edits. Returns true even
		/// when dataTable is null.
		/// </summary>
		public virtual bool addRowNumbers()
		{
			int i = 1;

			setColumnReadOnly(this.COLUMNNAME_ID, false);
			if(dataTable != null)
			{
				foreach(DataRow dataRow in dataTable.Rows)
				{
					dataRow[COLUMNNAME_ID] = i;
					i++;
				}
			}
			setColumnReadOnly(this.COLUMNNAME_ID, true);
			return true;
		}
		#endregion


		#region Insert/Update/Delete Methods
		public virtual void Add(int moduleid, string name, string value, int parentid, string imagefilename, string embeddedimage)
		{
		}
		public virtual void Add(int charttypeid, string mappingname, string name, int width, string alignment)
		{
		}
		public virtual void Add(int moduleid, string name)
		{
		}
		public virtual void Add(int moduleid, string name, string value, string imagefilename, string embeddedimage)
		{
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
		public virtual void Delete(int id)
		{
		}
		#endregion
		
		/// <summary>
		/// Uses reflection to look up a method named get_DataGridRows on the runtime type, with any
		/// visibility, static or instance, ignoring case. It keeps only the elements whose ToString
		/// ends in "DataGridRelationshipRow". Returns null when no such method exists.
		/// </summary>
		public ArrayList getDataGridRowsArray()
		{
			MethodInfo methodInfo = this.GetType().GetMethod("get_DataGridRows",
				BindingFlags.Static | BindingFlags.IgnoreCase |  BindingFlags.Public | BindingFlags.NonPublic | 
				BindingFlags.Instance | BindingFlags.FlattenHierarchy);
			if(methodInfo != null )
			{

				Array dataGridRows = (Array) methodInfo.Invoke(this, null);
				ArrayList dataGridRowsArray = new ArrayList();
				foreach (object val in dataGridRows)
					if (val.ToString().EndsWith("DataGridRelationshipRow"))
						dataGridRowsArray.Add(val);

				return dataGridRowsArray;
			}
			else
			{
				return null;
			}
		}

		#region Combo Box Functions
		/// <summary>
		/// Loads categoryItemsDataTable on the first call and caches it. Example: for a category
		/// whose items are 4 "A" and 7 "B", the result rows are (0,""), (4,"A"), (7,"B").
		/// </summary>
		public DataTable getCategoryComboBoxTable(int categoryID)
		{
			SystemUserDAO.CategoryItems categoryItems = new CategoryItems();
			DataRow[] dataRows;
			DataTable categoryTable;
			int spacerLeft;

			if(categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.Load();
			}
			dataRows = this.categoryItemsDataTable.Select("Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID);

			categoryTable = new DataTable("");
			categoryTable.Columns.Add(new DataColumn("ID", typeof(System.Int32)));
			categoryTable.Columns.Add(new DataColumn("Name", typeof(string)));
			// A leading 0 with an empty name gives a combo box bound to this table an empty choice
			// ahead of the real items.
			categoryTable.Rows.Add(new object[] {System.Convert.ToInt32(0), ""});
			for(spacerLeft = 0; spacerLeft < dataRows.Length; spacerLeft++)
			{
				categoryTable.Rows.Add(new object[] {System.Convert.ToInt32(dataRows[spacerLeft][categoryItems.FIELD_CATEGORYITEMID].ToString()), dataRows[spacerLeft][categoryItems.FIELD_CATEGORYITEMNAME].ToString()});
			}
			categoryItems = null;
			return categoryTable;
		}
		#endregion

		#region Handle Datagrid Columns
		/// <summary>
		/// Loads the column rows for CurrentChartTypeID when none are cached, then applies the rows
		/// for currentChartTypeID through the overload below.
		/// </summary>
		public virtual bool SetUserColumns()
		{
			bool returnValue = false;
			if(columns == null)
			{
				columns = new Columns();
			}
			if(columnsDataTable == null)
			{
				columnsDataTable = columns.LoadByChartType(this.CurrentChartTypeID);
			}
			DataRow[] dataRows = columnsDataTable.Select("Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + currentChartTypeID);
			returnValue = SetUserColumns(dataRows);
			return returnValue;
		}

		/// <summary>
		/// For each row, copies the header text, width and alignment onto the grid column style
		/// with the same mapping name, and sets the caption of the matching data column. Rows with
		/// an empty mapping name, a null dgTableStyle or no matching style are skipped. A width
		/// that fails Convert.ToInt32 throws.
		/// </summary>
		public virtual bool SetUserColumns(DataRow[] dataRows)
		{
			bool returnValue = false;
			string mappingName = "";
			string name = "";
			int width = 0;
			string columnAlignment = "";
			HorizontalAlignment horizontalAlignment;

			if(columns == null)
			{
				columns = new Columns();
			}
			foreach(DataRow dataRow in dataRows)
			{
				mappingName = dataRow[columns.FIELD_COLUMNMAPPINGNAME].ToString();
				name = dataRow[columns.FIELD_COLUMNNAME].ToString();
				width = System.Convert.ToInt32(dataRow[columns.FIELD_COLUMNWIDTH].ToString());
				columnAlignment = dataRow[columns.FIELD_COLUMNALIGNMENT].ToString();

				if(mappingName != "")
				{
					if(dgTableStyle != null)
					{
						if(dgTableStyle.GridColumnStyles[mappingName] != null)
						{
							horizontalAlignment = GetHorizontalAlignmentFromName(columnAlignment);
							if(dgTableStyle != null)
							{
								dgTableStyle.GridColumnStyles[mappingName].HeaderText = name;
								dgTableStyle.GridColumnStyles[mappingName].Width = width;
								dgTableStyle.GridColumnStyles[mappingName].Alignment = horizontalAlignment;
							}
							if(dataTable != null)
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
		/// Copies each grid column style's header, width and alignment back into the
		/// columnsDataTable row found by mapping name, then saves that table. Returns false when
		/// columns is null; otherwise returns the result of Save.
		/// </summary>
		public virtual bool SaveColumnData()
		{
			bool returnValue = false;
			if(dgTableStyle != null)
			{
				if(dgTableStyle.GridColumnStyles != null)
				{
					for(int spacerLeft = 0; spacerLeft < dgTableStyle.GridColumnStyles.Count; spacerLeft++)
					{
						DataRow dataRow = columns.Find(this.columnsDataTable, dgTableStyle.GridColumnStyles[spacerLeft].MappingName);
						if(dataRow != null)
						{
							dataRow[this.columns.FIELD_COLUMNNAME] = dgTableStyle.GridColumnStyles[spacerLeft].HeaderText;
							dataRow[this.columns.FIELD_COLUMNWIDTH] = dgTableStyle.GridColumnStyles[spacerLeft].Width;
							dataRow[this.columns.FIELD_COLUMNALIGNMENT] = dgTableStyle.GridColumnStyles[spacerLeft].Alignment;
						}
					}
				}
			}
			if(this.columns != null)
			{
				returnValue = this.columns.Save(this.columnsDataTable);
			}

			return returnValue;
		}

		/// <summary>
		/// Sums the widths of all grid column styles. Returns 0 without a table style.
		/// </summary>
		public int getAllColumnWidths()
		{
			int tableWidth = 0;
			if(dgTableStyle != null)
			{
				GridColumnStylesCollection gridColumnStyles = dgTableStyle.GridColumnStyles;
				for(int spacerLeft = 0; spacerLeft < gridColumnStyles.Count; spacerLeft++)
				{
					tableWidth += gridColumnStyles[spacerLeft].Width;
				}
			}
			return tableWidth;
		}
		/// <summary>
		/// Sums widths from column 0 through lastColumnIndex inclusive, ignoring indexes past the
		/// end. Example: widths 50, 80, 120 give 130 for index 1 and 250 for index 5. A negative
		/// index gives 0.
		/// </summary>
		public int getColumnWidths(int lastColumnIndex)
		{
			int tableWidth = 0;
			if(dgTableStyle != null)
			{
				GridColumnStylesCollection gridcolumnstyles = dgTableStyle.GridColumnStyles;
				if(gridcolumnstyles.Count > 0)
				{
					for(int spacerLeft = 0; spacerLeft <= lastColumnIndex; spacerLeft++)
					{
						if(spacerLeft < gridcolumnstyles.Count)
						{
							tableWidth += gridcolumnstyles[spacerLeft].Width;
						}
					}
				}
			}
			return tableWidth;
		}
		#endregion

		#region Handle Read-Only Columns
		/// <summary>
		/// Returns true and shows "This field cannot be edited." at the first column where e.Row
		/// and currentDataRow differ under the object != operator. Detached rows, loading, and a
		/// null currentDataRow all return false. The loop bound comes from dataTable, which must be
		/// non-null here.
		/// </summary>
		public bool rejectReadOnlyColumnChange(DataRowChangeEventArgs e)
		{
			DataRow oldDataRow;
			string errorString;
			if(e.Row.RowState != DataRowState.Detached)
			{
				if(!isLoading)
				{
					oldDataRow = currentDataRow;
					if(oldDataRow != null)
					{
						for(int spacerLeft = 0; spacerLeft < this.dataTable.Columns.Count; spacerLeft++)
						{
							if(oldDataRow[spacerLeft] != e.Row[spacerLeft])
							{
								errorString = "This field cannot be edited.";
								MsgBox(errorString, "", MessageBoxButtons.OK);
								return true;
							}
						}
					}
				}
			}			
			return false;
		}
		/// <summary>
		/// Same check for column-change events, with an added null guard on dataTable.
		/// </summary>
		public bool rejectReadOnlyColumnChange(DataColumnChangeEventArgs e)
		{
			DataRow oldDataRow;
			string errorString;
			if(e.Row.RowState != DataRowState.Detached)
			{
				if(!isLoading)
				{
					oldDataRow = currentDataRow;
					if(oldDataRow != null && this.dataTable != null)
					{
						for(int spacerLeft = 0; spacerLeft < this.dataTable.Columns.Count; spacerLeft++)
						{
							if(oldDataRow[spacerLeft] != e.Row[spacerLeft])
							{
								errorString = "This field cannot be edited.";
								MsgBox(errorString, "", MessageBoxButtons.OK);
								return true;
							}
						}
					}
				}
			}			
			return false;
		}
		/// <summary>
		/// Matches names exactly, case included. The result is 0 both for the first column and for
		/// a name that is absent.
		/// </summary>
		public int getColumnIndexByName(string columnName)
		{
			int columnIndex = 0;
			if(dataTable != null)
			{
				for(int spacerLeft = 0; spacerLeft < dataTable.Columns.Count; spacerLeft++)
				{
					if(dataTable.Columns[spacerLeft].ColumnName == columnName)
					{
						columnIndex = spacerLeft;
						break;	
					}
				}
			}
			return columnIndex;
		}
		/// <summary>
		/// Skips expression columns, because those are computed, and setting ReadOnly false on one
		/// throws. Columns already in the requested state are left alone.
		/// </summary>
		public virtual void setAllColumnsReadOnly(bool blnReadOnly)
		{
			if(dataTable != null)
			{
				for(int spacerLeft = 0; spacerLeft < dataTable.Columns.Count; spacerLeft++)
				{
					if(dataTable.Columns[spacerLeft].ReadOnly != blnReadOnly)
					{
						if(dataTable.Columns[spacerLeft].Expression == "")
						{
							dataTable.Columns[spacerLeft].ReadOnly = blnReadOnly;
						}
					}
				}
			}
		}
		/// <summary>
		/// Same expression-column guard for a single column chosen by position. An index outside
		/// the column range throws.
		/// </summary>
		public virtual void setColumnReadOnly(int columnIndex, bool blnReadOnly)
		{
			if(dataTable != null)
			{
				if(dataTable.Columns[columnIndex].ReadOnly != blnReadOnly)
				{
					if(dataTable.Columns[columnIndex].Expression == "")
					{
						dataTable.Columns[columnIndex].ReadOnly = blnReadOnly;
					}
				}
			}
		}
		/// <summary>
		/// Same guard by name. A name not in the table gives a null column and fails.
		/// </summary>
		public virtual void setColumnReadOnly(string columnName, bool blnReadOnly)
		{
			if(dataTable != null)
			{
				if(dataTable.Columns[columnName].ReadOnly != blnReadOnly)
				{
					if(dataTable.Columns[columnName].Expression == "")
					{
						dataTable.Columns[columnName].ReadOnly = blnReadOnly;
					}
				}
			}
		}
		
		/// <summary>
		/// Case-insensitive version of getColumnIndexByName. It also returns 0 when no column
		/// matches.
		/// </summary>
		public int GetColumnNumberAtRow(string mappingName)
		{
			int columnNumber = 0;
			if(dataTable != null)
			{
				for(int spacerLeft = 0; spacerLeft < dataTable.Columns.Count; spacerLeft++)
				{
					if(dataTable.Columns[spacerLeft].ColumnName.ToString().ToLower() == mappingName.ToLower())
					{
						columnNumber = spacerLeft;
						break;
					}
				}
			}
			return columnNumber;
		}

		/// <summary>
		/// Negative indexes count as read-only. An index past the styles, or a null table style,
		/// counts as editable.
		/// </summary>
		public bool IsColumnReadOnly(int columnNumber)
		{
			bool isReadOnly = false;
			if(columnNumber < 0)
			{
				isReadOnly = true;
			}
			else if(dgTableStyle != null)
			{
				if(columnNumber < dgTableStyle.GridColumnStyles.Count)
				{
					isReadOnly = dgTableStyle.GridColumnStyles[columnNumber].ReadOnly;
				}
			}
			return isReadOnly;
		}
		/// <summary>
		/// The styles collection returns null for an unknown name, so an unknown column counts as
		/// editable.
		/// </summary>
		public bool IsColumnReadOnly(string mappingName)
		{
			bool isReadOnly = false;
			if(dgTableStyle != null)
			{
				if(dgTableStyle.GridColumnStyles[mappingName] != null)
				{
					isReadOnly = dgTableStyle.GridColumnStyles[mappingName].ReadOnly;
				}
			}
			return isReadOnly;
		}
		#endregion

		#region Get Data From Rows Methods
		/// <summary>
		/// rowIndex is a position in the filtered and sorted view, not in the table. It must be
		/// below the view's Count.
		/// </summary>
		public DataRow GetDataFromRow(int rowIndex)
		{
			DataRow selectedRow = null;

			if(CurrentDataView != null)
			{
				selectedRow = CurrentDataView[rowIndex].Row;
			}
			return selectedRow;
		}
		/// <summary>
		/// Joins the row's values with the delimiter after each value. Example: values 3 and "x"
		/// with "," give "3,x,". A null row, a deleted row or a null dataTable gives "". The loop
		/// runs over dataTable's columns but reads only as many values as the given row holds.
		/// </summary>
		public String getDataFromRow(DataRow dataRow)
		{
			int spacerLeft;
			string dataFromRow = "";
			if(dataRow != null)
			{
				if(dataRow.RowState != DataRowState.Deleted)
				{
					if(dataTable != null)
					{
						for(spacerLeft = 0; spacerLeft < dataTable.Columns.Count; spacerLeft++)
						{
							if(dataRow.ItemArray.Length > spacerLeft)
							{
								dataFromRow = dataFromRow + dataRow[spacerLeft].ToString() + delimiter;
							}
						}
					}
				}
			}
			return dataFromRow;
		}
		/// <summary>
		/// Unwraps the view row and serializes it through the DataRow overload.
		/// </summary>
		public String getDataFromRow(DataRowView dataRowView)
		{
			string dataFromRow = getDataFromRow(dataRowView.Row);
			return dataFromRow;
		}
		/// <summary>
		/// Returns exactly what getDataFromRow returns for the same row.
		/// </summary>
		public String getDataFromRowWithoutRowIndex(DataRow dataRow)
		{
			string dataFromRow = getDataFromRow(dataRow);
			return dataFromRow;
		}
		public String getDataFromRowWithoutRowIndex(DataRowView dataRowView)
		{
			string dataFromRow = getDataFromRow(dataRowView);
			return dataFromRow;
		}
		#endregion

		#region Find/Search Methods
		/// <summary>
		/// Searches only rows whose category item equals CurrentParentID, in the current view's
		/// sort order. The candidates come from LIKE matches on URL or name, and the best one is
		/// picked in four passes. Returns null when there is no view or the Select throws, and
		/// throws if findText is null.
		/// </summary>
		public DataRow FindDataRow(string findText)
		{
			DataRow returnRow = null;
			Websites websites = new Websites();
			string filterString = findText;

			// Turns the user's ? and * into the LIKE characters _ and %, and removes single quotes
			// so they cannot end the quoted literal. Example: "ab'c*" becomes "abc%", and "news"
			// becomes "news%" from the step below.
			filterString = filterString.Replace(new string('?', 1), new string('_', 1));
			filterString = filterString.Replace(new string('*', 1), new string('%', 1));
			filterString = filterString.Replace(new string('\'', 1), "");

			// A pattern that does not already end in % gets one added, so the LIKE match becomes a
			// prefix match. Empty text stays empty.
			if(filterString.Length > 0)
			{
				if(filterString.Substring(filterString.Length - 1, 1) != "%")
				{
					filterString += "%";
				}
			}

			string selectString = "Convert(" + websites.FIELD_CATEGORYITEMID + ", 'System.Int32') = " + CurrentParentID + 
				" And (" + 
				websites.FIELD_WEBSITEURL + " LIKE '" + filterString + "' " + 
				" Or " + 
				websites.FIELD_WEBSITENAME + " LIKE '" + filterString + "'" + 
				")";
			string sortString = "";
			DataRow[] dataRows = null;
			if(CurrentDataView != null)
			{
				sortString = CurrentDataView.Sort;
				try
				{
					// Selects from the view's table, not from the view itself, so the view's own
					// row filter does not apply; only selectString narrows the rows.
					dataRows = currentDataView.Table.Select(selectString, sortString);
				}
				catch(Exception e)
				{
					errorLogger.LogError(MODULENAME, "FindDataRow(string findText)", e.Message, e.StackTrace, e);
				}
			}
			if(dataRows != null)
			{
				// Pass one: a case-insensitive exact match on the name or the URL.
				foreach(DataRow tempRow in dataRows)
				{
					if(tempRow[websites.FIELD_WEBSITENAME].ToString().ToLower() == findText.ToLower() || tempRow[websites.FIELD_WEBSITEURL].ToString().ToLower() == findText.ToLower())
					{
						returnRow = tempRow;
						break;
					}
				}
				// Pass two: the name starts with findText, ignoring case. The name must be at
				// least as long as findText so Substring cannot overrun.
				foreach(DataRow tempRow in dataRows)
				{
					if(returnRow != null)
					{
						break;
					}
					if(tempRow[websites.FIELD_WEBSITENAME].ToString().Length >= findText.Length)
					{
						if(tempRow[websites.FIELD_WEBSITENAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
						{
							returnRow = tempRow;
							break;
						}
					}
				}
				// Pass three: the name contains findText, compared case-sensitively through
				// IndexOf, followed by the same prefix and contains tests again.
				foreach(DataRow tempRow in dataRows)
				{
					if(returnRow != null)
					{
						break;
					}
					if(tempRow[websites.FIELD_WEBSITENAME].ToString().Length >= findText.Length)
					{
						if(tempRow[websites.FIELD_WEBSITENAME].ToString().IndexOf(findText) != -1)
						{
							returnRow = tempRow;
							break;
						}
					}
					if(tempRow[websites.FIELD_WEBSITENAME].ToString().Length >= findText.Length)
					{
						if(tempRow[websites.FIELD_WEBSITENAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
						{
							returnRow = tempRow;
							break;
						}
						if(tempRow[websites.FIELD_WEBSITENAME].ToString().IndexOf(findText) != -1)
						{
							returnRow = tempRow;
							break;
						}
					}
				}
				// Falls back to the first LIKE match in sort order, so any non-empty result
				// returns some row.
				if(returnRow == null)
				{
					if(dataRows.Length > 0)
					{
						returnRow = dataRows[0];
					}
				}
			}
			websites = null;
			return returnRow;
		}
		#endregion


		#region Set Row Methods
		public void AddRowToChart()
		{
		}
		/// <summary>
		/// Numbers ROWID 1 to n in table order, deleted and filtered rows included, briefly lifting
		/// the read-only flag to do so.
		/// </summary>
		public virtual void SetRowIDs()
		{
			if(dataTable != null)
			{
				dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = false;
				for(int spacerLeft = 0; spacerLeft < dataTable.Rows.Count; spacerLeft++)
				{
					DataRow dataRow = dataTable.Rows[spacerLeft];
					dataRow[COLUMNNAME_ROWID] = spacerLeft + 1;
				}
				dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = true;
			}
		}
		/// <summary>
		/// Writes 1, 2, 3 and so on, in view order, into INTERNALROWNUMBER1, or into
		/// INTERNALROWNUMBER2 when the view is sorted ascending on the first. Writing to the column
		/// the view sorts by would move rows while the loop walks them by index. Returns the suffix
		/// it used, "1" or "2". Deleted rows are skipped and do not use up a number.
		/// </summary>
		public virtual string SetInternalRowNumbers()
		{
			string internalRowNumberText = "1";
			if(CurrentDataView != null)
			{
				// Example: with Sort "INTERNALROWNUMBER1 ASC", the suffix becomes "2", so numbers
				// go to INTERNALROWNUMBER2. Any other sort keeps "1".
				if(CurrentDataView.Sort == "INTERNAL" + COLUMNNAME_ROWNUMBER + internalRowNumberText + " ASC")
				{
					internalRowNumberText = "2";
				}
				if(CurrentDataView.Table != null)
				{
					if(CurrentDataView.Table.Columns.Contains("INTERNAL" + COLUMNNAME_ROWNUMBER + internalRowNumberText))
					{

						int newIndex = 1;
						for(int spacerLeft = 0; spacerLeft < CurrentDataView.Count; spacerLeft++)
						{
							DataRow tempDataRow = CurrentDataView[spacerLeft].Row;
							try
							{
								if(tempDataRow.RowState != DataRowState.Deleted)
								{
									CurrentDataView[spacerLeft][("INTERNAL" + COLUMNNAME_ROWNUMBER + internalRowNumberText)] = newIndex;
									newIndex++;
								}
							}
							catch(Exception e)
							{
								errorLogger.LogError(MODULENAME, "SetInternalRowNumbers()", e.Message, e.StackTrace, e);
							}
						}
					}
				}
			}
			return internalRowNumberText;
		}
		/// <summary>
		/// Renumbers ROWID in view order for rows not flagged deleted, so flagged rows keep their
		/// old IDs and do not use up a number. Only values that differ are written.
		/// </summary>
		public virtual void ResetRowIDs()
		{
			if(CurrentDataView != null)
			{
				CurrentDataView.Table.Columns[COLUMNNAME_ROWID].ReadOnly = false;
				int spacerLeft = 1;
				foreach(DataRowView tempDataRowView in CurrentDataView)
				{
					// Treats both "false" in any case and "0" as not deleted, so the flag works
					// whether it is stored as a boolean or a number.
					if(tempDataRowView[COLUMNNAME_ISDELETED].ToString().ToLower() == "false" || tempDataRowView[COLUMNNAME_ISDELETED].ToString() == "0")
					{
						if(System.Convert.ToInt32(tempDataRowView[COLUMNNAME_ROWID]) != spacerLeft)
						{
							tempDataRowView[COLUMNNAME_ROWID] = spacerLeft;
						}
						spacerLeft++;
					}
				}
				CurrentDataView.Table.Columns[COLUMNNAME_ROWID].ReadOnly = true;
			}
		}
		/// <summary>
		/// rowIndex here is a table position, not a view position, and it must be within the
		/// table's rows. The result is a new detached row holding copied values; it is not added to
		/// the table. Returns null when there is no view.
		/// </summary>
		public virtual DataRow CloneRow(int rowIndex)
		{
			DataRow returnRow = null;
			if(currentDataView != null)
			{
				DataRow currentDataRow = CurrentDataView.Table.Rows[rowIndex];
				returnRow = CurrentDataView.Table.NewRow();
				if(currentDataRow != null)
				{
					for(int spacerLeft = 0; spacerLeft < currentDataRow.Table.Columns.Count; spacerLeft++)
					{
						returnRow[spacerLeft] = currentDataRow[spacerLeft];
					}
				}
			}
			return returnRow;
		}
		/// <summary>
		/// Linear search by exact mapping name. Returns null without a table style or a match.
		/// </summary>
		public virtual DataGridColumnStyle getColumnStyle(string columnMappingName)
		{
			DataGridColumnStyle returnColumnStyle = null;
			if(dgTableStyle != null)
			{
				foreach(DataGridColumnStyle tempColumnStyle in dgTableStyle.GridColumnStyles)
				{
					if(tempColumnStyle.MappingName == columnMappingName)
					{
						returnColumnStyle = tempColumnStyle;
						break;
					}
				}
			}
			return returnColumnStyle;
		}
		#endregion

		#region Match Methods
		/// <summary>
		/// Match methods are virtual and do nothing here. Only an override in a subclass gives them
		/// an effect.
		/// </summary>
		public virtual void AddMatch(int matchthreadid)
		{
		}
		public virtual void AddMatch(int rowIndex, int matchthreadid)
		{
		}
		public virtual void AddMatch(int rowIndex, int matchthreadid, int matchbrandid)
		{
		}
		public virtual void RemoveMatch()
		{
		}
		public virtual void RemoveMatch(int rowIndex)
		{
		}
		public virtual void SetMatch(int rowIndex, int threadid)
		{
		}
		public virtual void SetMatch(int rowIndex, int threadid, int brandid)
		{
		}
		#endregion
		
		#region Horizontal and String Alignment
		/// <summary>
		/// For WebsitesChart, the chart ID comes from the chart-types row named "Websites", not
		/// from CurrentChartTypeID. Any failure, such as a missing row, a null columns table or a
		/// quote in mappingName breaking the filter, falls back to Left.
		/// </summary>
		public HorizontalAlignment GetHorizontalAlignment(string mappingName)
		{
			int chartTypeID;
			string mappingNames;
			ConfigDAO.ChartTypes chartTypes;
			DataRow dataRow;
			HorizontalAlignment horizontalAlignment;
			string columnsFilter;
			DataRow[] dataRows;
			try
			{
				chartTypeID = 0;
				mappingNames = "";
				if(currentChartType == ChartTypes.WebsitesChart)
				{
					chartTypes = new ConfigDAO.ChartTypes();
					if(chartTypesDataTable == null)
					{
						chartTypesDataTable = chartTypes.Load();
					}
					dataRow = chartTypes.Find(chartTypesDataTable, "Websites");
					chartTypeID = System.Convert.ToInt32(dataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
					chartTypes = null;
				}
				else
				{
					chartTypeID = CurrentChartTypeID;
				}
				horizontalAlignment = HorizontalAlignment.Left;
				if(columns == null)
				{
					columns = new Columns();
				}
				// Filters on both the chart type and the exact mapping name. Only the first
				// matching row's alignment is used.
				columnsFilter = "Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + chartTypeID + 
					" and " + columns.FIELD_COLUMNMAPPINGNAME + " = '" + mappingName + "'";
				dataRows = columnsDataTable.Select(columnsFilter);
				if(dataRows.Length > 0)
				{
					mappingNames = dataRows[0][columns.FIELD_COLUMNALIGNMENT].ToString();
					horizontalAlignment = GetHorizontalAlignmentFromName(mappingNames);
				}
				return horizontalAlignment;
			}
			catch(Exception)
			{
				return HorizontalAlignment.Left;
			}
		}
		/// <summary>
		/// Case-sensitive: only "Center" and "Right" map to those alignments. Anything else,
		/// including "" and "center", gives Left.
		/// </summary>
		public HorizontalAlignment GetHorizontalAlignmentFromName(string name)
		{
			HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
			switch(name)
			{
				case "Center":
					horizontalAlignment = HorizontalAlignment.Center;
					break;
				case "Right":
					horizontalAlignment = HorizontalAlignment.Right;
					break;
				default:
					horizontalAlignment = HorizontalAlignment.Left;
					break;
			}
			return horizontalAlignment;
		}
		/// <summary>
		/// Maps Left to Near, Right to Far and Center to Center, for drawing text with a
		/// StringFormat.
		/// </summary>
		public StringAlignment getStringAlignment(HorizontalAlignment horizontalAlignment)
		{
			StringAlignment stringAlignment = StringAlignment.Near;
			switch(horizontalAlignment)
			{
				case HorizontalAlignment.Left:
					stringAlignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Right:
					stringAlignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Center:
					stringAlignment = StringAlignment.Center;
					break;
			}
			return stringAlignment;
		}
		/// <summary>
		/// Same mapping as getStringAlignment, applied to the configured alignment of a column
		/// looked up by mapping name.
		/// </summary>
		public StringAlignment GetStringAlignment(string mappingName)
		{
			StringAlignment stringAlignment = StringAlignment.Near;
			switch(GetHorizontalAlignment(mappingName))
			{
				case HorizontalAlignment.Left:
					stringAlignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Right:
					stringAlignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Center:
					stringAlignment = StringAlignment.Center;
					break;
			}
			return stringAlignment;
		}
		#endregion

		#region Get Fonts and Colors
		/// <summary>
		/// Builds the font from the name, size and style in system preferences. Returns null when
		/// the module or its preferences are missing, so callers must handle a null font.
		/// </summary>
		public Font GetEditableFont()
		{
			Font editableFont = null;
			CommonFormatFunctions commonFormatFunctions;
			if(currentModule != null)
			{
				if(currentModule.systemPreference != null)
				{
					commonFormatFunctions = new CommonFormatFunctions();
					editableFont = new Font(currentModule.systemPreference.EditableFontName, (float) System.Convert.ToDecimal(currentModule.systemPreference.EditableFontSize), commonFormatFunctions.CFontStyle(currentModule.systemPreference.EditableFontStyle));
					commonFormatFunctions = null;
				}
			}
			return editableFont;
		}
		/// <summary>
		/// Same as GetEditableFont, using the uneditable preference values.
		/// </summary>
		public Font GetUneditableFont()
		{
			Font uneditableFont = null;
			CommonFormatFunctions commonFormatFunctions;
			if(currentModule != null)
			{
				if(currentModule.systemPreference != null)
				{
					commonFormatFunctions = new CommonFormatFunctions();
					uneditableFont = new Font(currentModule.systemPreference.UneditableFontName, (float) System.Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize), commonFormatFunctions.CFontStyle(currentModule.systemPreference.UneditableFontStyle));
					commonFormatFunctions = null;
				}
			}
			return uneditableFont;
		}
		/// <summary>
		/// Returns the default, empty Color when the module or its preferences are missing.
		/// </summary>
		public Color GetEditableFontColor()
		{
			Color editablecolor = new Color();
			CommonFormatFunctions commonFormatFunctions;
			if(currentModule != null)
			{
				if(currentModule.systemPreference != null)
				{
					commonFormatFunctions = new CommonFormatFunctions();
					editablecolor = commonFormatFunctions.CFontColor(currentModule.systemPreference.EditableFontColor);
					commonFormatFunctions = null;
				}
			}
			return editablecolor;
		}
		public Color GetUneditableFontColor()
		{
			Color uneditablecolor = new Color();
			CommonFormatFunctions commonFormatFunctions;
			if(currentModule != null)
			{
				if(currentModule.systemPreference != null)
				{
					commonFormatFunctions = new CommonFormatFunctions();
					uneditablecolor = commonFormatFunctions.CFontColor(currentModule.systemPreference.UneditableFontColor);
					commonFormatFunctions = null;
				}
			}
			return uneditablecolor;
		}
		#endregion

		
		/// <summary>
		/// Reads the website's category item ID only when the row's table has that column. A null
		/// row or a missing column gives 0.
		/// </summary>
		public int GetCategoryItemID(DataRow dataRow)
		{
			int returnValue = 0;
			Websites wesites;
			if(dataRow != null)
			{
				wesites = new Websites();
				foreach(DataColumn tempColumn in dataRow.Table.Columns)
				{
					if(tempColumn.ColumnName == wesites.FIELD_WEBSITECATEGORYITEMID)
					{
						returnValue = System.Convert.ToInt32(dataRow[wesites.FIELD_WEBSITECATEGORYITEMID].ToString());
						break;
					}
				}
				wesites = null;
			}
			return returnValue;
		}
		/// <summary>
		/// Runs only while currentChartTypeID is 0, and caches chartTypesDataTable on first use. If
		/// no row has the enum's name, the ID stays 0, and later calls try the lookup again.
		/// </summary>
		public void SetChartTypeID()
		{
			if(currentChartTypeID == 0)
			{
				ConfigDAO.ChartTypes chartTypes = new ConfigDAO.ChartTypes();
				if(chartTypesDataTable == null)
				{
					chartTypesDataTable = chartTypes.Load();
				}
				DataRow dataRow = chartTypes.Find(chartTypesDataTable, this.currentChartType.ToString());
				if(dataRow != null)
				{
					currentChartTypeID = System.Convert.ToInt32(dataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
				}
				chartTypes = null;
				dataRow = null;
			}

		}
		/// <summary>
		/// Key, relationship and expression setup are virtual and do nothing here.
		/// </summary>
		public virtual void CreateUniqueKeys()
		{

		}
		public virtual void CreateRelationships()
		{
		}
		public virtual void CreateExpressions()
		{
		}


		#region Preference/License Enforcement Methods
		/// <summary>
		/// Shows the row-limit message when IsAddRowPermitted refuses, and returns the message
		/// method's result in that case.
		/// </summary>
		public bool AddRowPermitted(int rowLimit)
		{
			bool returnValue = false;
			returnValue = IsAddRowPermitted(rowLimit);
			if(returnValue == false)
			{
				returnValue = DisplayRowLimitExceededMessage();
			}
			return returnValue;
		}
		/// <summary>
		/// Refuses only in trial mode, for CategoryItems or WebsitesChart, when the table's row
		/// count is above the limit. Example: with rowLimit 10, a table of 10 rows is still
		/// permitted and 11 rows is not. A limit of 0, no module or no table permits the add.
		/// </summary>
		public bool IsAddRowPermitted(int rowLimit)
		{
			bool returnValue = true;
			if(rowLimit != 0)
			{
				if(currentModule != null)
				{
					if(currentModule.currentMode == easyModule.Mode.Trial)
					{
						if(this.currentChartType == ChartTypes.CategoryItems || this.currentChartType == ChartTypes.WebsitesChart)
						{
							if(this.dataTable != null)
							{
								if(this.dataTable.Rows.Count > rowLimit)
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
		/// The message text comes from the module config. It is empty when there is no config, and
		/// the caption is fixed. Returns true.
		/// </summary>
		public bool DisplayRowLimitExceededMessage()
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			string messageFormatString = "";
			if(currentModule != null)
			{
				if(currentModule.moduleConfig_Module != null)
				{
					messageFormatString = this.currentModule.moduleConfig_Module.RowLimit_Message;
				}
			}
			string captionFormatString = "Row Limit Exceeded";
			commonFormFunctions.MsgBox(null, messageFormatString, captionFormatString, MessageBoxButtons.OK);
			commonFormFunctions = null;
			return true;
		}		
		#endregion

		#region Enable Menu Items
		/// <summary>
		/// Updates the File, Edit and Tools menus in that order. The Edit and Tools steps replace
		/// the controller's current view with the one passed in.
		/// </summary>
		public virtual void EnableMenuItems(DataView currentDataView)
		{
			this.EnableMenuItems_File(this.IsDirty);
			this.EnableMenuItems_Edit(currentDataView);
			this.EnableMenuItems_Tools(currentDataView);
		}
		public virtual void EnableMenuItems(DataView currentDataView, bool isDirty)
		{
			this.EnableMenuItems_File(this.IsDirty);
			this.EnableMenuItems_Edit(currentDataView);
			this.EnableMenuItems_Tools(currentDataView);
		}
		/// <summary>
		/// Only Save depends on the dirty flag. Every other File item is enabled.
		/// </summary>
		public virtual void EnableMenuItems_File(bool isDirty)
		{
			bool openValue = true;
			bool saveValue = isDirty;
			bool saveAsValue = true;
			bool importValue = true;
			bool exportValue = true;
			bool printSetupValue = true;
			bool printPreviewValue = true;
			bool printValue = true;
			bool exitValue = true;
			if(currentModule != null)
			{
				currentModule.EnableMenuItems_File(openValue, saveValue, saveAsValue, importValue, exportValue, printSetupValue, printPreviewValue, printValue, exitValue);
			}
		}
		/// <summary>
		/// An empty view disables copy, paste, delete, add new, find, replace and go to. Undo,
		/// redo, cut, select all and find next stay enabled.
		/// </summary>
		public virtual void EnableMenuItems_Edit(DataView currentdataview)
		{
			bool undoValue = true;
			bool redoValue = true;
			bool cutValue = true;
			bool copyValue = true;
			bool pasteValue = true;
			bool deleteValue = true;
			bool objectValue = false;
			bool selectAllValue = true;
			bool addNewValue = true;
			bool findValue = true;
			bool findNextValue = true;
			bool replaceValue = true;
			bool goToValue = true;
			bool goToObjectValue = false;

			// Overwrites the controller's currentDataView field, so later row methods work on this
			// view.
			currentDataView = currentdataview;
			if(this.currentDataView != null)
			{
				if(this.currentDataView.Count == 0)
				{
					copyValue = false;
					pasteValue = false;
					deleteValue = false;
					addNewValue = false;
					findValue = false;
					replaceValue = false;
					goToValue = false;
					goToObjectValue = false;
				}
			}
			if(currentModule != null)
			{
				// Replace and Go To are also disabled when the module reports no chart eligible
				// for find and replace.
				if(!currentModule.findReplaceEligibleOpenCharts())
				{
					replaceValue = false;
					goToValue = false;
				}
				currentModule.EnableMenuItems_Edit(undoValue, redoValue, cutValue, copyValue, pasteValue, deleteValue, objectValue, selectAllValue, addNewValue, findValue, findNextValue, replaceValue, goToValue, goToObjectValue);
			}
		}
		/// <summary>
		/// Starts from all tools enabled. An empty view disables the row-level tools, then the
		/// chart type ID adjusts them further. The later branches can re-enable items an empty view
		/// turned off. Example: an empty view with ID 7 ends with attach files enabled again.
		/// </summary>
		public virtual void EnableMenuItems_Tools(DataView currentDataView)
		{
			// Sends the Pro-only image and swatch settings first. The full call at the end then
			// sends its own values for those items.
			EnableMenuItems_Tools_SystemTables();
			bool attachFilesValue = true;
			bool detachFileValue = true;
			bool customImageValue = true;
			bool matchThreadValue = true;
			bool matchBrandValue = true;
			bool unmatchThreadValue = true;
			bool unmatchBrandValue = true;
			bool matchIDValue = true;
			bool unmatchIDValue = true;
			bool blockthreadValue = true;
			bool pictureClipValue = true;
			bool colorSwatchValue = true;
			bool optionsValue = true;
			bool customizeValue = true;

			this.CurrentDataView = currentDataView;
			if(this.CurrentDataView != null)
			{
				if(this.CurrentDataView.Count == 0)
				{
					attachFilesValue = false;
					detachFileValue = false;
					customImageValue = false;
					matchThreadValue = false;
					matchBrandValue = false;
					unmatchThreadValue = false;
					unmatchBrandValue = false;
					matchIDValue = false;
					unmatchIDValue = false;
					blockthreadValue = false;
					pictureClipValue = false;
				}
			}
			// ID 0 means SetChartTypeID found no chart row. Unmatch-ID is set enabled in that case
			// even for an empty view.
			if(currentChartTypeID == 0)
			{
				unmatchBrandValue = false;
				matchIDValue = false;
				unmatchIDValue = true;
				blockthreadValue = false;
				pictureClipValue = false;
			}
			else
			{
				// IDs 2, 5 and 6 switch off the file, image and match tools but keep the
				// unmatch-ID, block, picture-clip and swatch settings.
				if(currentChartTypeID == 2 ||
					currentChartTypeID == 5 ||
					currentChartTypeID == 6)
				{
					attachFilesValue = false;
					detachFileValue = false;
					customImageValue = false;
					matchThreadValue = false;
					matchBrandValue = false;
					unmatchThreadValue = false;
					unmatchBrandValue = false;
					matchIDValue = false;
				}
				else
				{
					// ID 7 turns the file, image, thread and brand match tools back on and leaves
					// brand unmatch and match-ID off.
					if(currentChartTypeID == 7)
					{
						attachFilesValue = true;
						detachFileValue = true;
						customImageValue = true;
						matchThreadValue = true;
						matchBrandValue = true;
						unmatchThreadValue = true;
						unmatchBrandValue = false;
						matchIDValue = false;
					}
				}
			}
			if(currentModule != null)
			{
				currentModule.EnableMenuItems_Tools(attachFilesValue, detachFileValue, customImageValue, matchThreadValue, matchBrandValue, unmatchThreadValue, unmatchBrandValue, matchIDValue, unmatchIDValue, blockthreadValue, pictureClipValue, colorSwatchValue, optionsValue, customizeValue);
			}
		}
		/// <summary>
		/// Calls the module only in Pro mode. In any other mode nothing is sent, so the module
		/// keeps whatever state it had for these items.
		/// </summary>
		public virtual void EnableMenuItems_Tools_SystemTables()
		{
			bool customImageValue = false;
			bool pictureClipValue = false;
			bool colorSwatchValue = false;
			if(this.currentModule != null)
			{
				if(this.currentModule.currentModeNumber == this.mode_Pro)
				{
					customImageValue = true;
					pictureClipValue = true;
					colorSwatchValue = true;
					currentModule.EnableMenuItems_Tools(customImageValue, pictureClipValue, colorSwatchValue);
				}
			}
		}

		#endregion
		#region Other Methods
		/// <summary>
		/// Finds the chart-type row by name through the DAO's own lookup rather than the cached
		/// chartTypesDataTable. Returns 0 when the name is not found.
		/// </summary>
		private int GetChartTypeID(string chartName)
		{
			int returnint = 0;
			ConfigDAO.ChartTypes chartTypes = new ConfigDAO.ChartTypes();
			DataRow dataRow = chartTypes.Find(chartName);
			if(dataRow != null)
			{
				returnint = System.Convert.ToInt32(dataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
			}
			chartTypes = null;
			dataRow = null;
			return returnint;
		}
		#endregion

		
		#region Virtual Functions
		/// <summary>
		/// Virtual save that reports success without doing anything.
		/// </summary>
		public virtual bool Save()
		{
			return true;
		}
		#endregion


		#region Common Functions
		/// <summary>
		/// Accepts anything Convert.ToInt32 can parse, such as "42". "12.5" and "3000000000", which
		/// overflows, return false. A null string counts as a number, because Convert.ToInt32
		/// returns 0 for null.
		/// </summary>
		public bool isNumber(string numberText)
		{
			try
			{
				int spacerLeft = System.Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false; 
			}
		}
		/// <summary>
		/// Shows the box with no owner window and returns the button the user pressed.
		/// </summary>
		public DialogResult DisplayMessage(string message, string caption)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			DialogResult dialogResult = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.OK);
			commonFormFunctions = null;
			return dialogResult;
		}
		/// <summary>
		/// Owns the box by mdiParent so it opens over the main window, and discards the result.
		/// </summary>
		public void MsgBox(string message, string caption, MessageBoxButtons buttons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			commonFormFunctions.MsgBox(this.mdiParent, message, caption, buttons);
			commonFormFunctions = null;
		}
		/// <summary>
		/// Case-insensitive: "true" and "1" give true, and every other text, including "yes" and
		/// "", gives false. A null string throws on ToLower.
		/// </summary>
		public bool ConvertStringToBoolean(string booleanString)
		{
			bool errorBoolean = false;
			if(booleanString.ToLower() == "true")
			{
				errorBoolean = true;
			}
			else
			{
				if(booleanString.ToLower() == "false")
				{
					errorBoolean = false;
				}
				else
				{
					if(booleanString.ToLower() == "1")
					{
						errorBoolean = true;
					}
					else
					{
						if(booleanString.ToLower() == "0")
						{
							errorBoolean = false;
						}
					}
				}
			}
			return errorBoolean;
		}
		/// <summary>
		/// Returns lower-case "true" or "false", unlike bool.ToString, which gives "True" and
		/// "False".
		/// </summary>
		public string ConvertBooleanToString(bool boolean)
		{
			string errorString = "false";
			if(boolean == true)
			{
				errorString = "true";
			}
			else
			{
				if(boolean == false)
				{
					errorString = "false";
				}
			}
			return errorString;
		}
		/// <summary>
		/// Outside the special edition every brand is eligible. In the special edition (the first
		/// commit named it Evaluation mode) the brand must appear in the license's special edition
		/// comma list. Commas are added to both ends so that id 1 does not
		/// match inside "11".
		/// </summary>
		public bool isBrandEligible(int brandID)
		{
			// With no module, the result is false. A missing or empty license table also leaves it
			// false in the special edition.
			bool returnValue = false;
			if(currentModule != null)
			{
				if(currentModule.currentMode == easyModule.Mode.SpecialEdition)
				{
					Licenses licenses = new Licenses();
					DataTable dataTable = licenses.Load(currentModule.currentModuleID);
					if(dataTable != null)
					{
						if(dataTable.Rows.Count > 0)
						{
							// The license table is read fresh on every call, and only its first
							// row is used. Example: the list "3,11" becomes ",3,11,", which
							// contains ",11," and ",3,".
							string specialEditionIDs = "," + dataTable.Rows[0][licenses.FIELD_LICENSESPECIALEDITIONIDLIST].ToString() + ",";
							dataTable = null;
							licenses = null;
							if(specialEditionIDs.IndexOf("," + brandID + ",") != -1)
							{
								returnValue = true;
							}
						}
					}
				}
				else
				{
					returnValue = true;
				}
			}
			return returnValue;
		}
		/// <summary>
		/// Reads the name from the first license row whatever the current mode is. Returns "" with
		/// no module or no license row.
		/// </summary>
		public string getSpecialEditionName()
		{
			string returnValue = "";
			if(currentModule != null)
			{
				Licenses licenses = new Licenses();
				DataTable dataTable = licenses.Load(currentModule.currentModuleID);
				if(dataTable != null)
				{
					if(dataTable.Rows.Count > 0)
					{
						returnValue = dataTable.Rows[0][licenses.FIELD_LICENSESPECIALEDITIONNAME].ToString();
					}
				}
				dataTable = null;
				licenses = null;
			}
			return returnValue;
		}
		/// <summary>
		/// Counts rows that are really deleted, which appear only when the view's row-state filter
		/// includes deleted rows, plus modified rows whose deleted flag converts to true. Example:
		/// a newly added row flagged deleted is in state Added, so it is not counted.
		/// </summary>
		public int GetDeletedRowCount()
		{
			int returnValue = 0;
			CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
			if(CurrentDataView != null)
			{
				for(int spacerLeft = 0; spacerLeft < CurrentDataView.Count; spacerLeft++)
				{
					DataRow dataRow = CurrentDataView[spacerLeft].Row;
					if(dataRow.RowState == DataRowState.Deleted)
					{
						returnValue++;
					}
					else if(dataRow.RowState == DataRowState.Modified)
					{
						if(commonConvertFunctions.ConvertStringToBoolean(dataRow[COLUMNNAME_ISDELETED].ToString()))
						{
							returnValue++;
						}
					}
				}
			}
			commonConvertFunctions = null;

			return returnValue;
		}
		#endregion

		
		#region Print Methods
		/// <summary>
		/// The print writers are virtual and do nothing here, so a subclass decides what each
		/// header, column, border and footer draws on the page.
		/// </summary>
		public virtual void InitializePrinting(PrintPageEventArgs e)
		{
		}
		public virtual void WriteFirstPageHeader(PrintPageEventArgs e)
		{
		}
		public virtual void WriteHeader(string embeddedImageText, Image currentImage, PrintPageEventArgs e)
		{
		}
		public virtual void WriteEmbeddedImage(string embeddedImageText, Image currentimage, PrintPageEventArgs e)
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
		public virtual void WriteFooter(int pageNumber, PrintPageEventArgs e)
		{
		}
		#endregion

		#region Font Methods
		/// <summary>
		/// Regular-style shortcut for the overload below.
		/// </summary>
		public virtual Font SetPrintFont(string fontname, decimal fontsize)
		{
			return SetPrintFont(fontname, fontsize, FontStyle.Regular);
		}
		/// <summary>
		/// Converts the decimal size to float for the Font constructor. The caller owns the
		/// returned Font and should dispose it.
		/// </summary>
		public virtual Font SetPrintFont(string fontname, decimal fontsize, FontStyle fontstyle)
		{
			Font printFont = new Font(fontname, (float) fontsize, fontstyle);
			return printFont;
		}

		#endregion


		#region Page Methods
		/// <summary>
		/// Page-layout hooks are virtual stubs that do nothing, return 0 or return null.
		/// </summary>
		public virtual void SetFirstPages()
		{
		}
		public  virtual void SetColumns(DataView dataView, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, Graphics graphics)
		{
		}
		public void AddTableStyle()
		{
		}
		public virtual int GetNumberOfPrintableColumns(GridColumnStylesCollection gridColumnStyles)
		{
			int returnint = 0;
			return returnint;
		}
		public virtual int[] InitializeFirstColumnOfPages(GridColumnStylesCollection gridColumnStyles)
		{
			return null;
		}

		public virtual int GetMaxColumnTextWidth(int columnIndex, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, DataView dataView, Graphics graphics)
		{
			int returnint = 0;
			return returnint;
		}
		public virtual void SetCurrentY()
		{
		}
		public virtual void IncrementCurrentY()
		{
		}
		#endregion


		/// <summary>
		/// Matches the exact enum names "Bold", "Italic", "Regular", "Strikeout" and "Underline".
		/// Anything else, including a combined "Bold, Italic", stays at FontStyle value 0, which is
		/// Regular.
		/// </summary>
		public virtual FontStyle CFontStyle(string fontStyleText)
		{
			FontStyle cFontStyle = new FontStyle();
			if(fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Bold))
			{
				cFontStyle = System.Drawing.FontStyle.Bold;
			}
			if(fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Italic))
			{
				cFontStyle = System.Drawing.FontStyle.Italic;
			}
			if(fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Regular))
			{
				cFontStyle = System.Drawing.FontStyle.Regular;
			}
			if(fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Strikeout))
			{
				cFontStyle = System.Drawing.FontStyle.Strikeout;
			}
			if(fontStyleText == System.Convert.ToString(System.Drawing.FontStyle.Underline))
			{
				cFontStyle = System.Drawing.FontStyle.Underline;
			}
			return cFontStyle;
		}
		/// <summary>
		/// Returns null here. A subclass override decides how an image is produced from the
		/// resource text.
		/// </summary>
		public virtual Image GetDecodedImage(string resource)
		{
			Image returnImage = null;
			return returnImage;
		}
		/// <summary>
		/// Header-printing hook with no body. A subclass override decides what is printed.
		/// </summary>
		public virtual void PrintHeaderInfo(GridColumnStylesCollection gridColumnStyles, string embeddedImage, Image currentImage, 
			object sender, PrintPageEventArgs e)
		{
		}
	}
}
