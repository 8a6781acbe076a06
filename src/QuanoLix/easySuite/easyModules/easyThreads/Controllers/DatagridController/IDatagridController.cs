/*
 * Provides the shared base for controllers that bind thread, brand, category and chart data to a
 * Windows Forms DataGrid. It holds the working DataTable, the DataView built over it, the grid's
 * table style and the owning module, and it declares many virtual members that are empty here,
 * covering loading, adding, matching, deleting, printing and filtering. Loading starts in Load,
 * which resolves the chart type ID, fetches tables through the virtual getters, lets the module
 * record unsaved data and then calls GetDataView, which runs InitializeVariables before building a
 * filtered view. Column headers, widths and alignments come from the column table for the current
 * chart type, and SaveColumnData writes them back. The other helpers look up threads, brands and
 * categories through the data-access classes, switch column read-only flags around programmatic
 * writes, parse colour and number text, and enable menu items by chart type and row count.
 */
#region "Imports"
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using CommonConfigDAO = QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController 
{
	/// <summary>
	/// Nearly every helper checks currentModule, dgTableStyle, dataTable or CurrentDataView for
	/// null and then does nothing or returns a default. The parameterless constructor can therefore
	/// build an instance whose fields are filled in later, but helpers called before that point
	/// return empty results and do not fail.
	/// </summary>
	public class IDatagridController
	{
		#region "Constants"
		private const string MODULENAME = "IDatagridController.cs";
		private const int WM_KEYDOWN = 0x100;
		/// <summary>
		/// SetChartTypeID turns the current member into its name (for example ThreadSetThreads) and
		/// looks that name up in the chart-type table, so each name here must match a row there.
		/// The numbers listed in this enum are not what ends up in CurrentChartTypeID; that ID is
		/// the one stored in the chart-type table.
		/// </summary>
		public enum ChartTypes { DesignChart = 0, Inventory = 1, Favorites = 2, Manufacturers=3, Brands=4, Threads=5, ThreadSets=6, ThreadSetThreads=7, Categories=8, CategoryItems=9, Columns=10, MatchingThread = 11, AvailableThreads = 12, Variegated = 13 }
		/// <summary>
		/// SetCurrentEditionType parses currentEditionTypeName against these names, so that string
		/// must spell one of them exactly, with the same letter case.
		/// </summary>
		public enum EditionType { Trial = 0, Standard = 1, Pro = 2 }
		#endregion

		#region "Instances"
		/// <summary>
		/// Receives the exceptions caught in GetCategoryItemID, FindDataRow, SetInternalRowNumbers
		/// and GetDataRow, each tagged with MODULENAME and the signature of the method that caught
		/// it.
		/// </summary>
		public ErrorLogger errorLogger = new ErrorLogger();
		public CommonConfigDAO.ConvertOptionSelection convertOptionSelection;
		public bool isCancellingProgress = false;
		public SystemUserDAO.Columns columns;
		public DataTable columnsDataTable;
		public SystemUserDAO.Categories categories;
		public DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;
		public DataTable brandsDataTable;
		public DataTable threadsDataTable;
		public DataTable chartTypesDataTable;
		public DataTable moduleManufacturersDataTable;
		public MouseButtons currentMouseButton;
		public DatagridPrintController dataGridPrint;
		public PropertyDescriptorCollection pcol;
		/// <summary>
		/// These three arrays run in parallel and are filled by SetRedGreenBlue: index i of each
		/// belongs to the i-th slash-separated colour entry. A channel that fails to parse keeps
		/// the array default of 0.
		/// </summary>
		public int[] m_arrRed;
		public int[] m_arrGreen;
		public int[] m_arrBlue;

		public int previouslySelectedRowIndex = 0;
		public bool m_blnDisplayInventoryMessage = false;
		#endregion

		#region "Controls"
		public bool isLoading = false;
		public int spacerLeft = 0;
		public DataSet dataSet;
		/// <summary>
		/// Working table for most helpers here, including row numbering, read-only switching,
		/// column lookup and the row-limit check. Load assigns it from GetDataTable, and the base
		/// GetDataView then replaces it with the thread rows it loads.
		/// </summary>
		public System.Data.DataTable dataTable;
		public DataTable parentDataTable;
		/// <summary>
		/// Filter text used whenever a view is built. The base GetDataView sets it to hide rows
		/// flagged as deleted, and Reload reuses whatever value it currently holds together with
		/// sort.
		/// </summary>
		public string rowFilter = "";
		public string sort = "";
		/// <summary>
		/// Column styles of the grid. Width sums, the spacer offset, read-only checks, style lookup
		/// and SaveColumnData all read from it, and each of them treats a null style as having no
		/// columns.
		/// </summary>
		public DataGridTableStyle dgTableStyle;
		public DataGrid dataGrid;
		public SuiteStatusBar suiteStatusBar;

		public Form mdiParent;
		public IDatagridController currentChartViewsDatagridController;
		public bool preProcessMessage = false;
		#endregion

		#region "Functions"
		public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
		#endregion

		#region "Variables"
		public const string EMPTYSTRING = "";
		/// <summary>
		/// Compared with the module's currentModeNumber in EnableMenuItems_Tools_SystemTables; only
		/// an equal value turns on the system-table submenus.
		/// </summary>
		public int mode_Pro = 2;
		public bool doResizeHeadingColumn = false;
		/// <summary>
		/// Starts at 10 and is replaced by SetRowLimit with the module's trial design-chart limit.
		/// IsAddRowPermitted treats a limit of 0 as no limit at all.
		/// </summary>
		public int rowLimit = 10;
		public easyModule currentModule;
		public string currentEmbeddedImage;
		public System.Drawing.Image currentImage;
		public string currentFilePath;
		public string programDirectory;
		public int rowIndexUnderMouseToDrag;
		public int rowIndexUnderMouseToDrop;
		public System.Drawing.Rectangle dragBoxFromMouseDown;
		public int currentDragID;
		public int currentParentDragID;
		/// <summary>
		/// These four arrays run in parallel and are rebuilt by InitializeColumnWidths. Each has
		/// one entry per column row of the current chart type, in the order the column table
		/// returns them.
		/// </summary>
		public int[] defaultColumnWidths;
		public int[] maximumColumnWidths;
		public string[] columnNames;
		public int[] readOnlyColumnIndexes;
		public int currentColumnIndex = 0;
		#endregion

		#region "Printing Variables"
		public PageSetupDialog pageSetupDialog;
		public PrintPreviewDialog printPreviewDialog;
		public PrintDialog printDialog;
		public PrinterSettings printerSettings;
		public string[,] pageHeaderRows;
		public int[] arrFirstColumnOfPage;
		public int[] arrFirstRowOfPage;
		public float topMargin;
		public float leftMargin;
		public float rightMargin;
		public string[,] arrPageHeaderRows;
		public int pageHeaderRowsCount = 0;
		public int firstColumnOfPage = 0;
		public int firstRowOfPage = 0;
		public int currentPageWide = 0;
		public double largeMultiplier = 1.5;
		public double mediumLargeMultiplier = 1.2;
		public double mediumMultiplier = 1.1;
		public double smallMultiplier = 0.75;
		public float currentLineHeight = 0f;
		public int startPage = 0;
		public int endPage = 0;
		public int currentPage = 999;
		public float lineHeight = 0f;
		public float currentY = 0f;
		public float footerHeight = 0f;
		public float pageBottomYPos = 0f;
		public float yPos = 0f;
		public float linesPerPage = 0f;
		public int totalNumberOfPages = 0;
		public bool printThisPage = true;
		public string firstPages = "";
		public int nextRow = 0;
		public bool hasMorePages = false;
		#endregion

		#region "Undo Redo Action Indexes"
		/// <summary>
		/// Numbered action codes for undo and redo. AddToUndoRedoList passes whatever action number
		/// it receives to the module unchanged, together with the undo and redo text.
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
		#endregion

		#region "Column Info"
		/// <summary>
		/// Column names that the helpers look up in dataTable by text. ROWID is written by
		/// SetRowIDs and ResetRowIDs, COLUMNNAME_ID by AddRowNumbers, ROWNUMBER forms part of the
		/// internal sort column names in SetInternalRowNumbers, and ISDELETED is read by
		/// GetDeletedRowCount.
		/// </summary>
		public string COLUMNNAME_ROWID = "ROWID";
		public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";
		public string COLUMNNAME_THREADID = "THREADID";
		public string COLUMNNAME_THREADTYPEID = "THREADTYPEID";
		public string COLUMNNAME_THREADBRANDDISPLAYNAME = "BRANDDISPLAYNAME";
		public string COLUMNNAME_THREADSWATCH = "THREADSWATCH";
		public string COLUMNNAME_THREADCOLOR = "THREADCOLOR";
		public string COLUMNNAME_THREADNAME = "THREADNAME";
		public string COLUMNNAME_THREADRED = "THREADRED";
		public string COLUMNNAME_THREADGREEN = "THREADGREEN";
		public string COLUMNNAME_THREADBLUE = "THREADBLUE";
		public string COLUMNNAME_THREADCOLORFAMILYID = "COLORFAMILYID";
		public string COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
		public string COLUMNNAME_THREADISVARIEGATED = "ISVARIEGATED";
		public string COLUMNNAME_SPACERSWATCH = "SPACERSWATCH";
		public string COLUMNNAME_MATCHTHREADID = "MATCHTHREADID";
		public string COLUMNNAME_MATCHTHREADTYPEID = "MATCHTHREADTYPEID";
		public string COLUMNNAME_MATCHBRANDID = "MATCHTHREADTYPEID";
		public string COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME = "MATCHTYPEDISPLAYNAME";
		public string COLUMNNAME_MATCHSWATCH = "MATCHSWATCH";
		public string COLUMNNAME_MATCHTHREADCOLOR = "MATCHCOLOR";
		public string COLUMNNAME_MATCHTHREADNAME = "MATCHNAME";
		public string COLUMNNAME_MATCHCOLORFAMILYID = "MATCHCOLORFAMILYID";
		public string COLUMNNAME_MATCHCOLORFAMILYDISPLAYNAME = "MATCHCOLORFAMILYDISPLAYNAME";
		public string COLUMNNAME_ISININVENTORY = "ISININVENTORY";
		public string COLUMNNAME_INVENTORYAMOUNT = "INVENTORYAMOUNT";
		public string COLUMNNAME_INVENTORYLOCATION = "INVENTORYLOCATION";
		public string COLUMNNAME_INVENTORYNOTES = "INVENTORYNOTES";
		public string COLUMNNAME_ID = "MANUFACTURERID";
		public string COLUMNNAME_NAME = "MANUFACTURERNAME";
		public string COLUMNNAME_DISPLAYNAME = "MANUFACTURERDISPLAYNAME";
		public string COLUMNNAME_FILENAME = "MANUFACTURERFILENAME";
		public string COLUMNNAME_DESCRIPTION = "MANUFACTURERDESCRIPTION";
		public string COLUMNNAME_WEBSITEURL = "MANUFACTURERWEBSITEURL";
		public string COLUMNNAME_ISDELETED = "MANUFACTURERISDELETED";
		public string COLUMNNAME_PARENTID = "BRANDMANUFACTURERID";
		public string COLUMNNAME_PARENTNAME = "MANUFACTURERNAME";
		public string COLUMNNAME_TYPEID = "BRANDTYPEID";
		public string COLUMNNAME_WEIGHTID = "BRANDWEIGHTID";
		public string COLUMNNAME_SPOOLSIZEID = "BRANDSPOOLID";
		public string COLUMNNAME_ISINCLUDED = "BRANDISINCLUDED";
		public string COLUMNNAME_IMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
		public string COLUMNNAME_EMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
		public string COLUMNNAME_LASTUPDATED = "CATEGORYITEMLASTUPDATED";
		public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";
		public string COLUMNNAME_WIDTH = "COLUMNWIDTH";
		public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";
		public string COLUMNNAME_BRANDID = "THREADBRANDID";
		public string COLUMNNAME_BRANDDISPLAYNAME = "BRANDDISPLAYNAME";
		public string COLUMNNAME_THREADSETTHREADAMOUNT = "AMOUNT";
		public string COLUMNNAME_THREADSETTHREADLOCATION = "LOCATION";
		public string COLUMNNAME_COLORID = "COLORID";
		public string COLUMNNAME_COLORSWATCH = "ColorSwatch";
		public string COLUMNNAME_COLORCOLORFAMILYID = "COLORCOLORFAMILYID";
		public string COLUMNNAME_COLORCOLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
		public string COLUMNNAME_COLORRED = "COLORRED";
		public string COLUMNNAME_COLORGREEN = "COLORGREEN";
		public string COLUMNNAME_COLORBLUE = "COLORBLUE";
		public string COLUMNNAME_MATCHTHREADPERCENTAGEMATCH = "PERCENTAGEMATCH";
		#endregion

		#region "Cursors and Images"
		private Cursor myNoDropCursor;
		private Cursor myNormalCursor;
		private string imagesDirectory = "images/";
		private string noDropCursorFileName = "NODROP01.CUR";
		private string normalCursorFileName = "DRAGMOVE.CUR";
		#endregion

		#region "Properties"
		private int currentID = 0;
		// Used to set the currentID for current row.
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
		private int currentParentID = 0;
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
		private int currentGrandparentID = 0;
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
		private int currentChartViewID = 0;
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
		/// <summary>
		/// A value of 0 means the ID has not been resolved yet. SetChartTypeID looks the ID up only
		/// while it is 0, so if the ID must follow a later change of CurrentChartType, reset it to
		/// 0 first.
		/// </summary>
		private int currentChartTypeID = 0;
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
		private string currentParentDisplayName = "";
		// Used to set the name of the display for current row.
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
		private bool currentShowDeleted = false;
		// Used to set the 'Show Deleted' option in the drop down menu.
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
		private string gridCaptionText = "";
		// used to store the grid heading text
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
		/// Passes straight through to CurrentDataView: it reads false and ignores writes while no
		/// view exists. Because Load and Reload create a new DataView each time, set this again
		/// after each rebuild.
		/// </summary>
		public bool AllowNew 
		{ 
			get 
			{ 
				bool allowNew = false;
				if (currentDataView != null)
				{
					allowNew = currentDataView.AllowNew;
				}
				return allowNew; 				
			} 
			set 
			{ if (currentDataView != null)
			  {
				  currentDataView.AllowNew = value; 
			  }
			}
		}
		private bool allowAlternativeAdd = false;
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
		private string parentTableName = "";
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
		private string tableName = "";
		// used to store the name of the table to load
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
		private DataViewRowState rowState;
		// used to set the data state of the view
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
		/// <summary>
		/// GetDataFromRow appends this separator after every column value; the protected Delimiter
		/// property exposes the same field.
		/// </summary>
		public string delimiter = ",";
		public string undoRedoDelimiter = ";";
		// used in data conversion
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
		public int[] currentSelectedRowIndexes;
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
		private ChartTypes currentChartType;
		// used to store the current type of the view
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
		private int currentChartIndex = 0;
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
		public int spacerSwatchColumnIndex;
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
		private DataView currentDataView;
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
		private string currentChildIDFieldName = "";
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

		private string currentIDFieldName = "";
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
		private string currentParentIDFieldName = "";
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
		private string currentGrandparentIDFieldName = "";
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
		private bool printSourceMatchHeading = false;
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
		private bool isDirty;
		// used to set and get form status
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
		private int currentEditionTypeNumber = 0;
		public int CurrentEditionTypeNumber
		{
			get { return currentEditionTypeNumber; }
			set { currentEditionTypeNumber = value; }
		}
		private string currentEditionTypeName = "Trial";
		public string CurrentEditionTypeName
		{
			get { return currentEditionTypeName; }
			set { currentEditionTypeName = value; }
		}
		private IDatagridController.EditionType currentEditionType = EditionType.Trial;
		public IDatagridController.EditionType CurrentEditionType
		{
			get { return currentEditionType; }
			set { currentEditionType = value; }
		}
		#endregion

		#region "Constructors"
		public IDatagridController()
		{
		}
		/// <summary>
		/// TableName and ParentTableName start out as the same name. The chart type is set before
		/// SetChartTypeID runs, because that lookup reads currentChartType. In the reverse order
		/// the ID would be resolved from the default DesignChart and then kept, since
		/// SetChartTypeID resolves only while the ID is 0.
		/// </summary>
		public IDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			ParentTableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = IDatagridController.ChartTypes.ThreadSetThreads;
			SetChartTypeID();
		}
		#endregion

		#region "Data Functions"
		/// <summary>
		/// Forwards with chart ID 0. The base two-argument overload does nothing and returns false,
		/// so a true result can only come from an override of that overload.
		/// </summary>
		public virtual bool LoadData(int chartindex) 
		{
			bool blnResult = false;

			int chartid = 0;
			blnResult = LoadData(chartid, chartindex);

			return blnResult; 
		}
		public virtual bool LoadData(int chartid, int chartindex) 
		{
			bool blnResult = false;

			return blnResult; 
		}
		/// <summary>
		/// The parameterless overload and the one-argument overload both go through Load(chartid,
		/// chartindex), passing 0 for any value they leave out, and both also keep the result in
		/// CurrentDataView.
		/// </summary>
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
		/// <summary>
		/// The steps run in a fixed order. First it resolves the chart type ID and records the IDs,
		/// with the chart index doubling as the grandparent ID. Then it fetches the table and the
		/// parent table through the virtual getters, lets the module record unsaved data for this
		/// chart type, and finally builds the view. For example, Load(0, 3) leaves CurrentChartID
		/// at 0 and both CurrentChartIndex and CurrentGrandparentID at 3.
		/// </summary>
		public virtual DataView Load(int chartid, int chartindex)
		{
			SetChartTypeID();
			CurrentChartID = chartid;
			CurrentChartIndex = chartindex;
			CurrentGrandparentID = chartindex;

			dataTable = GetDataTable();
			parentDataTable = GetParentDataTable();

			// Skipped when the controller was built without a module; in that case no unsaved-data
			// bookkeeping takes place for this chart.
			if (currentModule != null)
			{
				currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
			}

			CurrentDataView = GetDataView();
			return CurrentDataView;

		}

		/// <summary>
		/// InitializeVariables runs first, so category data, the program directory, the row limit,
		/// the edition and the column widths are in place. The base version then loads the threads
		/// of the module's default brand, using brand 0 when there is no module or preference. That
		/// replaces the dataTable Load fetched, and the rows are wrapped in a view of current rows.
		/// </summary>
		public virtual DataView GetDataView()
		{
			SetChartTypeID();
			
			InitializeVariables();

			SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
			int brandID = 0;
			if (currentModule		!= null)
			{
				if (currentModule.modulePreference	!= null)
				{
					brandID = currentModule.modulePreference.DefaultBrandID;
				}
			}
			dataTable = threads.LoadByBrand(brandID, true, true);
			if (dataTable					!= null)
			{
				if (dataTable.Columns.Contains(threads.FIELD_THREADISDELETED))
				{
					// Concatenating false produces the text False, so the filter reads
					// Convert(<deleted field>, 'System.Boolean') = False and hides rows marked
					// deleted. When the column is absent, rowFilter keeps its earlier value.
					rowFilter = "Convert(" + threads.FIELD_THREADISDELETED + ", 'System.Boolean') = " + false + "";
				}
			}
		
			// The view is built here with an empty sort, whereas Reload applies the sort field.
			CurrentDataView = new System.Data.DataView(dataTable, rowFilter, "", System.Data.DataViewRowState.CurrentRows);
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
		/// Rebuilds the view from the existing dataTable with the current rowFilter and sort,
		/// without going back to the database. With no table it returns an empty DataView rather
		/// than null, so callers always receive a view object.
		/// </summary>
		public virtual DataView Reload()
		{
			if (dataTable == null)
			{
				CurrentDataView = new System.Data.DataView();
			}
			else
			{
				CurrentDataView = new System.Data.DataView(dataTable, rowFilter, sort, System.Data.DataViewRowState.CurrentRows);
			}

			return CurrentDataView;
		}
		#endregion
		
		#region "Initialization Functions"
		/// <summary>
		/// The order matters: column widths come last because they depend on currentChartTypeID,
		/// which GetDataView resolves before calling this. SetCurrentEditionType throws if
		/// currentEditionTypeName does not name an EditionType member.
		/// </summary>
		public virtual void InitializeVariables()
		{
			InitializeCategoryInfo();
			SetProgramDirectory();
			SetRowLimit();
			SetCurrentEditionType();

			InitializeColumnWidths();
		}
		public virtual void InitializeVariables(int currentID)
		{
		}
		/// <summary>
		/// Leaves programDirectory unchanged when the module or its system configuration is
		/// missing, and returns the field's value in either case.
		/// </summary>
		public string SetProgramDirectory()
		{
			if (currentModule					!= null)
			{
				if (currentModule.systemConfig_System			!= null)
				{
					programDirectory		= currentModule.systemConfig_System.Directory_Program;
				}
			}
			return programDirectory;
		}
		/// <summary>
		/// Reads the trial design-chart limit from the module configuration and keeps the previous
		/// value when the module or configuration is absent. The result later feeds AddRow through
		/// AddRowPermitted.
		/// </summary>
		public int SetRowLimit()
		{
			if (currentModule					!= null)
			{
				if (currentModule.moduleConfig_Module			!= null)
				{
					rowLimit					= currentModule.moduleConfig_Module.RowLimit_Trial_DesignCharts;
				}
			}
			return rowLimit;
		}
		/// <summary>
		/// Enum.Parse is case-sensitive in this form. The default name Trial therefore maps to
		/// EditionType.Trial, while a lower-case trial would raise an ArgumentException.
		/// </summary>
		public void SetCurrentEditionType()
		{
			currentEditionType = (IDatagridController.EditionType)Enum.Parse(typeof(IDatagridController.EditionType), currentEditionTypeName);
		}
		/// <summary>
		/// The loaded table stays in categoriesDataTable for the controller's lifetime; setting
		/// categories back to null makes the next call load it again.
		/// </summary>
		public virtual void InitializeCategoryInfo()
		{
			// Initialize all category information, if it wasn't initialized before.
			if (categories == null)
			{
				categories = new SystemUserDAO.Categories();
				categoriesDataTable = categories.Load();
			}
		}
		/// <summary>
		/// columnsDataTable is loaded only once, but the Select still filters by
		/// currentChartTypeID, so a cached table that holds other chart types yields only this
		/// chart's rows. For two rows of widths 40 and 120 mapped to A and B, both width arrays
		/// become [40, 120], columnNames becomes [A, B] and readOnlyColumnIndexes becomes [0, 1]. A
		/// width that is not an integer string makes Convert.ToInt32 throw.
		/// </summary>
		public virtual void InitializeColumnWidths()
		{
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
		public virtual void InitializePrinting(PrintPageEventArgs e)
		{
		}
		public void InitializePreferences()
		{
		}
		/// <summary>
		/// Builds each cursor path by plain concatenation of programDirectory, images/ and the file
		/// name. SetProgramDirectory must have filled programDirectory first, or the path is
		/// relative to the working directory.
		/// </summary>
		private void setCursors()
		{
			myNormalCursor					= new Cursor(programDirectory + imagesDirectory + normalCursorFileName);
			myNoDropCursor					= new Cursor(programDirectory + imagesDirectory + noDropCursorFileName);
		}
		#endregion
		
		#region "General Functions"
		public void SetCursor(System.Windows.Forms.Cursor cursor)
		{
			if (mdiParent					!= null)
			{
				mdiParent.Cursor		= cursor;
			}
		}
		/// <summary>
		/// Each target is handled on its own: the cursor goes to mdiParent and the text goes to the
		/// status bar's process panel, and either one may be missing.
		/// </summary>
		public void SetCursor(System.Windows.Forms.Cursor cursor, string currentProcessText)
		{
			if (mdiParent					!= null)
			{
				mdiParent.Cursor		= cursor;
			}

			if (suiteStatusBar				!= null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
			}
		}

		/// <summary>
		/// Numbers rows 1, 2, 3 and so on in dataTable.Rows order, counting only rows whose table
		/// has the COLUMNNAME_ID column; with three rows the values become 1, 2 and 3.
		/// SetColumnReadOnly quietly skips a missing or computed column, so unlocking and relocking
		/// around the loop is harmless when the column is absent.
		/// </summary>
		public virtual bool AddRowNumbers()
		{
			int RowNumber = 1;

			// Must set this value, or the row number updating will fail
			// and add rows and delete rows with mess up
			SetColumnReadOnly(this.COLUMNNAME_ID, false);

			if (dataTable != null)
			{
				foreach(System.Data.DataRow row in dataTable.Rows)
				{
					if (row.Table.Columns.Contains(this.COLUMNNAME_ID))
					{
						row[this.COLUMNNAME_ID] = RowNumber;
						RowNumber++;	
					}
				}
			}

			// Must reset this column to readonly
			SetColumnReadOnly(this.COLUMNNAME_ID, true);

			return true;

		}

		/// <summary>
		/// Adds up the widths of the styles placed before the one mapped to SpacerSwatch. With
		/// widths 40 and 120 ahead of it, spacerLeft becomes 160. If no such style exists,
		/// spacerLeft keeps its previous value.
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
		/// For an inventory thread, each inventory row of that thread goes to the module in turn,
		/// with its own inventory thread ID and inventory ID, and both are reset to 0 before the
		/// next row. For a non-inventory thread the module is called once with both IDs at 0. Each
		/// call's result overwrites result, and the method returns nothing.
		/// </summary>
		public void DeleteInventoryThread(int brandid, int threadid, bool isininventory)
		{
			bool result								= false;
			SystemUserDAO.Threads threads			= new SystemUserDAO.Threads();
			SystemUserDAO.InventoryThreads inventoryThreads = new SystemUserDAO.InventoryThreads();
			CommonConvertFunctions commonConvertFunctions	= new CommonConvertFunctions();
			int inventoryThreadID					= 0;
			int inventoryThreadInventoryID			= 0;

			if (isininventory)
			{
				System.Data.DataRow[] rows					= inventoryThreads.FindByThread(threadid, false);

				foreach (System.Data.DataRow datarow in rows)
				{
					inventoryThreadID						= System.Convert.ToInt32(datarow[inventoryThreads.FIELD_INVENTORYTHREADID].ToString());
					inventoryThreadInventoryID				= System.Convert.ToInt32(datarow[inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID].ToString());

					if (currentModule					!= null)
					{
						result							= currentModule.DeleteThreadInOpenCharts(brandid, threadid, isininventory, inventoryThreadID, inventoryThreadInventoryID);
					}

					inventoryThreadID						= 0;
					inventoryThreadInventoryID				= 0;
				}
			}
			else
			{
				if (currentModule					!= null)
				{
					result							= currentModule.DeleteThreadInOpenCharts(brandid, threadid, isininventory, inventoryThreadID, inventoryThreadInventoryID);
				}
			}

			threads									= null;
			inventoryThreads						= null;
		}
		public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			if (currentModule != null)
			{
				currentModule.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
			}
		}

		/// <summary>
		/// Returns 0 when the name is not found, and also when the lookup or the conversion throws,
		/// after logging the error. Callers cannot tell these cases apart from a stored ID of 0.
		/// </summary>
		public int GetCategoryItemID(string categoryItemName)
		{
			try
			{
                int id                      = 0;
                SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
                System.Data.DataRow categoryItemDataRow = categoryItems.Find(categoryItemName);
				if (categoryItemDataRow		!= null)
				{
					id						= System.Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
				}
				categoryItems				= null;

				return id;
			}
			catch (Exception e)
			{
				errorLogger.LogError(MODULENAME, "GetCategoryItemID(string categoryItemName)", e.Message, e.StackTrace, e);
                return 0;
			}
		}		
		/// <summary>
		/// The full category item list is loaded once and cached in categoryItemsDataTable. Later
		/// calls only filter the cached rows by category ID, so items added elsewhere after the
		/// first call do not appear until that field is cleared.
		/// </summary>
		public DataTable GetCategoryComboBoxTable(int categoryID)
		{
			SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
			if (categoryItemsDataTable	== null)
			{
				categoryItemsDataTable	= categoryItems.Load();
				// Marks the newly loaded rows as unchanged before the module receives them, so
				// they reach UpdateUnsavedData with Unchanged row state.
				categoryItemsDataTable.AcceptChanges();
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
			// The blank first entry with ID 0 lets a combo box show no selection, and the item
			// rows follow it. For a category with two items the result has three rows, the first
			// being (0, empty).
			dtFavoriteItemList.Rows.Add(new object[]{Convert.ToInt32(0), ""});

			for (int i = 0; i < rows.Length; i++)
			{
				dtFavoriteItemList.Rows.Add(new object[]{Convert.ToInt32(rows[i][categoryItems.FIELD_CATEGORYITEMID].ToString()), rows[i][categoryItems.FIELD_CATEGORYITEMNAME].ToString()});
			}
			categoryItems				= null;
			
			return dtFavoriteItemList;
		}
		/// <summary>
		/// Creates the column DAO and loads the column table only when they are missing, selects
		/// the rows for the current chart type ID, and hands them to the overload that applies
		/// them.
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
		/// Reads field names from this.columns, so that field must be set first; the other overload
		/// ensures this. For each row with a non-empty mapping name, the matching grid style gets
		/// the header text, width and alignment, and a dataTable column of the same name gets the
		/// header as its caption. Rows without a matching style or column are skipped, and the
		/// method returns true whenever the loop completes.
		/// </summary>
		public virtual bool SetUserColumns(System.Data.DataRow[] dataRows, System.Windows.Forms.GridColumnStylesCollection gridColumnStyles) 
		{
			bool result = false;
			foreach (System.Data.DataRow dataRow in dataRows)
			{
				string mappingName			= dataRow[this.columns.FIELD_COLUMNMAPPINGNAME].ToString();
				string headerText			= dataRow[this.columns.FIELD_COLUMNNAME].ToString();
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


			result = true;
			
			return result;
		}
		
		#region "Column Widths"
		/// <summary>
		/// Copies each grid style's header, width and alignment back into its row of
		/// columnsDataTable, matched by mapping name, and then saves the whole table; styles with
		/// no row are skipped. It needs columns and columnsDataTable to be set, as
		/// InitializeColumnWidths does, and returns false when there is no table style.
		/// </summary>
		public virtual bool SaveColumnData()
		{
			bool result = false;

			if (dgTableStyle					!= null)
			{
				if (dgTableStyle.GridColumnStyles	!= null)
				{
					for (int i = 0; i < dgTableStyle.GridColumnStyles.Count; i++)
					{
						System.Data.DataRow dataRow		= columns.Find(columnsDataTable, dgTableStyle.GridColumnStyles[i].MappingName);
						if (dataRow						!= null)
						{
							dataRow[columns.FIELD_COLUMNNAME]			= dgTableStyle.GridColumnStyles[i].HeaderText;
							dataRow[columns.FIELD_COLUMNWIDTH]			= dgTableStyle.GridColumnStyles[i].Width;
							dataRow[columns.FIELD_COLUMNALIGNMENT]		= dgTableStyle.GridColumnStyles[i].Alignment;
						}
					}

					result							= columns.Save(columnsDataTable);
				}
			}

			return result;
		}
		/// <summary>
		/// Adds up the width of every column style and returns 0 when there is no table style.
		/// </summary>
		public int GetAllColumnWidths()
		{
			int width = 0;

			if (dgTableStyle					!= null)
			{
				System.Windows.Forms.GridColumnStylesCollection gridColumnStyles = dgTableStyle.GridColumnStyles;
				for (int columnIndex = 0; columnIndex < gridColumnStyles.Count; columnIndex++)
				{
					width						= width + gridColumnStyles[columnIndex].Width;
				}
			}

			return width;
		}
		/// <summary>
		/// The sum includes the column at lastColumnIndex: with widths 40, 120 and 60, an argument
		/// of 1 gives 160. An index at or beyond the style count makes the collection indexer
		/// throw.
		/// </summary>
		public int GetColumnWidths(int lastColumnIndex)
		{
			int width = 0;

			if (dgTableStyle					!= null)
			{
				System.Windows.Forms.GridColumnStylesCollection gridColumnStyles = dgTableStyle.GridColumnStyles;
				for (int columnIndex = 0; columnIndex <= lastColumnIndex; columnIndex++)
				{
					 width						= width + gridColumnStyles[columnIndex].Width;
				}
			}

			return width;
		}
		#endregion

		/// <summary>
		/// Compares names exactly, with case. A name that is not found returns 0, which cannot be
		/// told apart from a match on the first column.
		/// </summary>
		public int GetColumnIndexByName(string columnName)
		{
			int columnIndex = 0;

			if (dataTable						!= null)
			{
				for (int columnCount = 0; columnCount < dataTable.Columns.Count; columnCount++)
				{
					if (dataTable.Columns[columnCount].ColumnName == columnName)
					{
						columnIndex			= columnCount;
						break;
					}
				}
			}

			return columnIndex;
		}
		/// <summary>
		/// rowIndex is a position in the view, after filtering and sorting, not in the table; it
		/// must be below CurrentDataView.Count or the indexer throws.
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
		/// Walks the columns by position up to the table's column count and writes a delimiter
		/// after every value, including the last. A row with values 5, Red and 255 gives
		/// "5,Red,255,". Null and deleted rows give an empty string.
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
		/// Both overloads return exactly what GetDataFromRow returns, with every column included.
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
		/// Searches rows of the brand held in CurrentParentID for a thread whose color or name
		/// matches the text, using the view's current sort order. It returns the best candidate by
		/// the rules in the loop below, or null when nothing matches or the select fails.
		/// </summary>
		public System.Data.DataRow FindDataRow(string findText)
		{
			System.Data.DataRow resultRow					= null;

			SystemUserDAO.Threads threads					= new SystemUserDAO.Threads();

			string newFindString							= findText;
			// Converts the user's wildcards into LIKE syntax and removes single quotes so they
			// cannot end the string literal. The pattern is then wrapped in percent signs: "red*"
			// becomes "red%" and then "%red%", and "blue" becomes "%blue%".
			newFindString								= newFindString.Replace("?", "_");
			newFindString								= newFindString.Replace("*", "%");
			newFindString								= newFindString.Replace("'", "");

			if (newFindString.Length > 0)
			{
				if (newFindString.Substring(0, 1)		!= "%")
				{
					newFindString							= "%" + newFindString;
				}
				if (newFindString.Substring(newFindString.Length - 1, 1)		!= "%")
				{
					newFindString							= newFindString + "%";
				}
			}

			string filterText								= "Convert(" + threads.FIELD_THREADBRANDID + ", 'System.Int32') = " + CurrentParentID 
                + " And (" + threads.FIELD_THREADCOLOR + " LIKE '" + newFindString + "'  Or " + threads.FIELD_THREADNAME + " LIKE '" + newFindString + "')";

			string sortText									= "";
			if (CurrentDataView						!= null)  
			{
				sortText									= CurrentDataView.Sort;
			}
			System.Data.DataRow[] rows						= null;
			// A malformed filter or sort makes Select throw. The error is logged, rows stays null,
			// and the method returns null.
			try 
			{
				if (this.currentDataView					!= null)  
				{
					rows									= this.currentDataView.Table.Select(filterText, sortText);
				}
			}
			catch (Exception e) 
			{
				errorLogger.LogError(MODULENAME, "FindDataRow(string findText)", e.Message, e.StackTrace, e);
			}
			
			if (rows								!= null)
			{
				// Rows are tested one at a time, and the first row that passes any test is taken.
				// The tests are an exact case-insensitive match on color or name, a
				// case-insensitive prefix of color, a case-sensitive substring of color, and then
				// the same prefix and substring tests on name. So for "RED", a row whose color
				// starts with "Red" wins when it comes before a row named exactly "RED".
				foreach (System.Data.DataRow row in rows)
				{
					if ((row[threads.FIELD_THREADCOLOR].ToString().ToLower() == findText.ToLower()) 
						|| (row[threads.FIELD_THREADNAME].ToString().ToLower() == findText.ToLower())) 
					{
						resultRow							= row;
						break;
					}

					if (row[threads.FIELD_THREADCOLOR].ToString().Length >= findText.Length)
					{
                        if (row[threads.FIELD_THREADCOLOR].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
						{
							resultRow							= row;
							break;
						}
						else if (row[threads.FIELD_THREADCOLOR].ToString().IndexOf(findText) != -1)
						{
							resultRow							= row;
							break;
						}
					}

					if (row[threads.FIELD_THREADNAME].ToString().Length >= findText.Length)
					{
						string columnText = row[threads.FIELD_THREADNAME].ToString().Substring(0, findText.Length).ToLower();
						if (row[threads.FIELD_THREADNAME].ToString().Substring(0, findText.Length).ToLower() == findText.ToLower())
						{
							resultRow							= row;
							break;
						}
						else if (row[threads.FIELD_THREADNAME].ToString().IndexOf(findText) != -1)
						{
							resultRow							= row;
							break;
						}
					}
				}

				// When the LIKE filter found rows but none passed the tests above, the first row
				// in sort order is used.
				if (resultRow							== null)
				{
					if (rows.Length							> 0)
					{
						resultRow							= rows[0];
					}
				}
			}

			threads										= null;

			return resultRow;
		}
		public void AddRowToChart()
		{
		}

        /// <summary>
        /// Writes 1 to n into ROWID in dataTable.Rows order and unlocks the column only for the
        /// duration of the loop. The ROWID column must exist, or the column indexer fails.
        /// </summary>
        public virtual void SetRowIDs()
        {
            if (dataTable       != null)
            {
                dataTable.Columns[COLUMNNAME_ROWID].ReadOnly   = false;

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                	System.Data.DataRow dataRow           = dataTable.Rows[i];
                    dataRow[COLUMNNAME_ROWID]           = (i + 1);                    
                }
                
                dataTable.Columns[COLUMNNAME_ROWID].ReadOnly   = true;
            }
        }

        private bool shouldSetInternalRowNumbers = true;
		/// <summary>
		/// Writes running numbers into one of two internal columns, INTERNALROWNUMBER1 or
		/// INTERNALROWNUMBER2. It picks the one the view is not currently sorted on, so writing the
		/// numbers does not reorder the view while it is being walked. When the sort is
		/// "INTERNALROWNUMBER1 ASC", the numbers go into column 2 and "2" is returned; otherwise
		/// column 1 is used and "1" is returned.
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
					if (CurrentDataView.Table.Columns.Contains("INTERNAL" + COLUMNNAME_ROWNUMBER + sortColumnNumber))
					{
						for (int i = 0; i < CurrentDataView.Count; i++)
						{
							System.Data.DataRow row						= CurrentDataView[i].Row;
							try
							{
								if(row.RowState	!= DataRowState.Deleted)
								{
									CurrentDataView[i]["INTERNAL" + COLUMNNAME_ROWNUMBER + sortColumnNumber]	= rowCount;
									rowCount++;
								}
							}
							catch (Exception e)
							{
								errorLogger.LogError(MODULENAME, "SetInternalRowNumbers()", e.Message, e.StackTrace, e);
								shouldSetInternalRowNumbers	= false;
								// After the first failure the method disables itself for the life
								// of the controller and reports "0", telling the caller that no
								// internal column was filled.
								sortColumnNumber = "0";
								break;
							}
						}
					}
				}
			}
			return sortColumnNumber;
		}

        /// <summary>
        /// Renumbers ROWID 1, 2, 3 in view order while skipping deleted rows. A row whose ID is
        /// already correct is left untouched; for a view holding IDs 1, 3, 4, only the last two
        /// rows are rewritten, as 2 and 3.
        /// </summary>
        public virtual void ResetRowIDs()
        {
            if (CurrentDataView != null)
            {
                CurrentDataView.Table.Columns[COLUMNNAME_ROWID].ReadOnly   = false;
                int rowCount = 1;
                for (int i = 0; i < CurrentDataView.Count; i++)
                {
                    System.Data.DataRow row                         = CurrentDataView[i].Row;
                    if (row.RowState != DataRowState.Deleted)
                    {
                        if (System.Convert.ToInt32(row[COLUMNNAME_ROWID]) != rowCount)
                        {
                            row[COLUMNNAME_ROWID]		            = rowCount;
                        }
                        rowCount++;
                    }
                }
                CurrentDataView.Table.Columns[COLUMNNAME_ROWID].ReadOnly   = true;
            }
        }

        /// <summary>
        /// The limit check comes first. The thread and brand IDs are read from whichever known ID
        /// columns the row carries and passed to the virtual AddRow(brandid, threadid). On design
        /// charts and favorites, the row's match is then attached to the newly added row. The
        /// options panel buttons are refreshed even when the add was not allowed.
        /// </summary>
        public virtual void AddRow(System.Data.DataRow dataRowNew)
		{
			if (AddRowPermitted(System.Convert.ToInt32(rowLimit)))
			{
				int threadid				= GetThreadID(dataRowNew);
				int brandid					= GetThreadBrandID(dataRowNew);

				AddRow(brandid, threadid);
				if ((currentChartType == ChartTypes.DesignChart) || (currentChartType == ChartTypes.Favorites))
				{
					// Insta-match
					int matchThreadID			= GetMatchThreadID(dataRowNew);
					int matchThreadBrandID		= GetMatchThreadBrandID(dataRowNew);
					int rowIndex				= 0;
					if (this.CurrentDataView	!= null)
					{
						// Assumes the row just added appears last in the view; with 5 rows visible
						// after the add, the match goes to index 4.
						rowIndex					= this.CurrentDataView.Count - 1;
					}
					AddMatch(rowIndex, matchThreadID, matchThreadBrandID);
				}

				IsDirty						= true;
				EnableMenuItems();
			}

			if (currentModule					!= null)
			{
				currentModule.EnableOptionsPanelButtons();
			}
		}
		public virtual void AddRow(int threadid)
		{
		}
		public virtual void AddRow(int brandid, int threadid)
		{
		}
		public virtual void AddRow(string name, string websiteurl, string description)
		{
		}
		public virtual void AddRow(int manufacturerid, string name, string displayname,    int typeid, int weightid, int spoolsizeid, string description)
		{
		}
		public virtual void AddRow(int brandid, string name, string displayname,    string description)
		{
		}
		public virtual void AddRow(string name, int parentid, string description)
		{
		}
		public virtual void AddRow(int categoryid, string name, string description, int parentid, string imagefilename, string embeddedimage)
		{
		}
		public virtual void AddRow(int chartid, string mappingname, string name, int width, string alignment)
		{
		}
		public virtual void AddRow(int brandid, string name, string color, int colorfamilyid, int red, int green, int blue, string swatch, bool isvariegated)
		{
		}
		public virtual void AddRow(int threadid, int colorfamilyid, int red, int green, int blue, string swatch)
		{
		}
		public virtual void AddRow(int brandid, int threadid, string amount, string location, string notes)
		{
		}
		public virtual void AddRow(int brandid, int threadid, string threadname, string threadcolor, string threadswatch, int colorfamilyid, bool isininventory, string amount, string location, string notes)
		{
		}
        public virtual void UpdateRow(int threadid, int brandid, string name, string color, int colorfamilyid, int red, int green, int blue, string swatch, bool isvariegated)
		{
		}
		public virtual void UpdateRow(int variegatedid, int threadid, int colorfamilyid, int red, int green, int blue, string swatch)
		{
		}
		public virtual void UpdateRow(int threadsetid, int brandid, string name, string displayname,    string description)
		{
		}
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
		public virtual void SetMatch(int threadid)
		{
		}
		public virtual void SetMatch(int threadid, int brandid)
		{
		}
		public virtual void SetMatch(int rownumber, int threadid, int brandid)
		{
		}
		public virtual void SetMatch(int designChartThreadID, int threadID, int brandID, int matchthreadid, int matchbrandid, int previousMatchThreadID)
		{
		}
		/// <summary>
		/// rowIndex counts positions in the table, not the view. The copy is a detached new row
		/// with every column value copied, and the caller must add it to a table itself.
		/// </summary>
		public virtual System.Data.DataRow CloneRow(int rowIndex)
		{
			System.Data.DataRow newRow			= null;
			if (CurrentDataView != null)
			{
				System.Data.DataRow row		= CurrentDataView.Table.Rows[rowIndex];
				newRow						= CurrentDataView.Table.NewRow();
				for (int i = 0; i < row.Table.Columns.Count; i++)
				{
					newRow[i]					= row[i];
				}
			}
			return newRow;
		}

		/// <summary>
		/// Changes the flag only when it differs and the column has no Expression. Computed columns
		/// are left read-only because ADO.NET does not let them become writable. An index outside
		/// the column range makes the indexer throw.
		/// </summary>
		public virtual void SetColumnReadOnly(int columnIndex, bool blnReadOnly)
		{
			if (dataTable				!= null)
			{
				if (dataTable.Columns[columnIndex].ReadOnly != blnReadOnly)
				{
					if (dataTable.Columns[columnIndex].Expression == "")
					{
						dataTable.Columns[columnIndex].ReadOnly		= blnReadOnly;
					}
				}
			}
		}
		public virtual void SetColumnReadOnly(string columnName, bool blnReadOnly)
		{
			if (dataTable				!= null)
			{
				if (dataTable.Columns.Contains(columnName))
				{
					if (dataTable.Columns[columnName].ReadOnly != blnReadOnly)
					{
						if (dataTable.Columns[columnName].Expression == "")
						{
							dataTable.Columns[columnName].ReadOnly		= blnReadOnly;
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies the same rule to every column: only columns whose flag differs and that have no
		/// Expression are switched.
		/// </summary>
		public virtual void SetAllColumnsReadOnly(bool blnReadOnly)
		{
			if (dataTable				!= null)
			{
				for (int i = 0; i < dataTable.Columns.Count; i++)
				{
					if (dataTable.Columns[i].ReadOnly != blnReadOnly)
					{
						if (dataTable.Columns[i].Expression == "")
						{
							dataTable.Columns[i].ReadOnly		= blnReadOnly;
						}
					}
				}
			}
		}

		public void updateInventory()
		{

		}

		public void updateIsIncluded()
		{

		}

		public void updateIsVariegated()
		{
		}
		public void updateSwatch()
		{
		}
		public virtual void SetHeaderInfo()
		{
		}
		/// <summary>
		/// Fills the three channel arrays from text such as "10,20,30" (one colour) or
		/// "10,20,30/40,50,60" (several). An empty string or ",," stands for a single white entry
		/// of 255, 255, 255.
		/// </summary>
		public void SetRedGreenBlue(string redGreenBlueValues)
		{
			string pipeString = ",";
			char[] pipeChar = pipeString.ToCharArray();

			string slashString = "/";  
			char[] slashChar = slashString.ToCharArray();

			if ((redGreenBlueValues == "") || (redGreenBlueValues == ",,"))
			{
				m_arrRed								= new int[1];
				m_arrGreen								= new int[1];
				m_arrBlue								= new int[1];
				this.m_arrRed[0]						= System.Convert.ToInt32(255);
				this.m_arrGreen[0]						= System.Convert.ToInt32(255);
				this.m_arrBlue[0]						= System.Convert.ToInt32(255);
			}
			else
			{
				// The slash branch is taken only when a slash appears after the first character; a
				// string that begins with a slash goes to the single-colour branch.
				// "10,20,30/40,50,60" gives red [10, 40], green [20, 50] and blue [30, 60].
				if (redGreenBlueValues.IndexOf(slashString) > 0)
				{
					string[] arrString = redGreenBlueValues.Split(slashChar);
					m_arrRed							= new int[arrString.Length];
					m_arrGreen							= new int[arrString.Length];
					m_arrBlue							= new int[arrString.Length];
					for (int i = 0; i < arrString.Length; i++)
					{
						string[] arrRGB					= null;
						// A count of 3 keeps any extra commas in the last part. "1,2,3,4" splits
						// into "1", "2" and "3,4", and because "3,4" is not a number, blue stays
						// 0.
						arrRGB							= arrString[i].Split(pipeChar, 3);
						if (arrRGB.Length > 0)
						{
							if (string.IsNullOrEmpty(arrRGB[0]) == false)
							{
								if (isNumber(arrRGB[0]) == true)
								{
									this.m_arrRed[i]			= System.Convert.ToInt32(arrRGB[0]);
								}
							}
						}
						if (arrRGB.Length > 1)
						{
							if (string.IsNullOrEmpty(arrRGB[0]) == false)
							{
								if (isNumber(arrRGB[1]) == true)
								{
									this.m_arrGreen[i]			= System.Convert.ToInt32(arrRGB[1]);
								}
							}
						}
						if (arrRGB.Length > 2)
						{
							if (string.IsNullOrEmpty(arrRGB[0]) == false)
							{
								if (isNumber(arrRGB[2]) == true)
								{
									this.m_arrBlue[i]			= System.Convert.ToInt32(arrRGB[2]);
								}
							}
						}
					}
				}
				else
				{
					// Single-colour branch: each of the three parts is converted only when it is
					// non-empty and numeric. "10,,30" gives red 10, green 0 and blue 30.
					m_arrRed								= new int[1];
					m_arrGreen								= new int[1];
					m_arrBlue								= new int[1];
					string[] arrString = redGreenBlueValues.Split(pipeChar, 3);

					if (arrString.Length > 0)
					{
						if (string.IsNullOrEmpty(arrString[0]) == false)
						{
							if (isNumber(arrString[0]) == true)
							{
								this.m_arrRed[0]					= System.Convert.ToInt32(arrString[0]);
							}
						}
					}
					if (arrString.Length > 1)
					{
						if (string.IsNullOrEmpty(arrString[1]) == false)
						{
							if (isNumber(arrString[1]) == true)
							{
								this.m_arrGreen[0]					= System.Convert.ToInt32(arrString[1]);
							}
						}
					}
					if (arrString.Length > 2)
					{
						if (string.IsNullOrEmpty(arrString[2]) == false)
						{
							if (isNumber(arrString[2]) == true)
							{
								this.m_arrBlue[0]					= System.Convert.ToInt32(arrString[2]);
							}
						}
					}
				}
			}
		}
		public string ConvertGridToXML(bool breakOutSwatch)
		{
			string rowItems = "";

			return rowItems;
		}
		/// <summary>
		/// Returns the first style whose mapping name equals the argument exactly, with case, or
		/// null when there is no table style or no match.
		/// </summary>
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

		public virtual void SetData_IsInInventory(System.Data.DataRow dataRow, int currentChartTypeID, easyModule currentModule, string isInInventoryColumnName, string brandIDColumnName, string threadIDColumnName, string matchBrandIDColumnName, string matchThreadIDColumnName)
		{
		}
		public virtual void SetData_IsIncluded(System.Data.DataRow dataRow, string isIncludedColumnName, string brandIDColumnName, bool isChecked)
		{
		}
		public virtual void SetData_IsVariegated(System.Data.DataRow dataRow, string isVariegatedColumnName, string threadIDColumnName, string colorFamilyIDColumnName, string threadRedColumnName, string threadGreenColumnName, string threadBlueColumnName, bool isChecked)
		{
		}
		public virtual void SetData_IsDeleted(System.Data.DataRow dataRow, string isDeletedColumnName)
		{
		}
		/// <summary>
		/// Chooses the font by the column's read-only flag in the grid style: read-only columns get
		/// the uneditable font and all others the editable one. Either font is null when the module
		/// or its system preferences are missing.
		/// </summary>
		public System.Drawing.Font GetColumnFont(string mappingName)
		{
			System.Drawing.Font currentFont = null;

			int columnNumber = this.GetColumnNumberAtRow(mappingName);
			bool blnReadOnly  =this.IsColumnReadOnly(mappingName);
			if (blnReadOnly == true)
			{
				currentFont = GetUneditableFont();
			}
			else
			{
				currentFont = GetEditableFont();
			}

			return currentFont;
		}
		/// <summary>
		/// Matches column names without regard to case. A name that is not found returns 0, the
		/// same result as a match on the first column.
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
		/// A negative number counts as read-only. A number past the last style, or a missing table
		/// style, counts as editable.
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
		/// Unknown mapping names, or a missing table style, count as editable.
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
		#region "Header Alignments"
		/// <summary>
		/// For the Threads chart type, the ID of the row named "Threads" is used in place of the
		/// current ID; every other type uses CurrentChartTypeID. The alignment comes from the first
		/// matching column row and is Left when there is no row, no column table or any exception.
		/// </summary>
		public System.Windows.Forms.HorizontalAlignment GetHorizontalAlignment(string mappingName)
		{
			try
			{
				int chartTypeID						= 0;
				string tableName					= "";
				if (currentChartType				== ChartTypes.Threads)
				{
					CommonConfigDAO.ChartTypes chartTypes	= new CommonConfigDAO.ChartTypes();
					if (this.chartTypesDataTable			== null)
					{
						this.chartTypesDataTable				= chartTypes.Load();
					}
					System.Data.DataRow chartDataRow		= chartTypes.Find(this.chartTypesDataTable, "Threads");
					chartTypeID							= System.Convert.ToInt32(chartDataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
					chartTypes								= null;
				}
				else
				{
					chartTypeID							= this.CurrentChartTypeID;
				}

				System.Windows.Forms.HorizontalAlignment horizontalAlignment = System.Windows.Forms.HorizontalAlignment.Left;

				if (columns				== null)
				{
					columns					= new SystemUserDAO.Columns();
				}

				tableName				= columns.TABLE_NAME;
				if (currentChartType		== ChartTypes.DesignChart)
				{
					tableName				= "CHART_" + this.CurrentChartIndex + tableName;
				}

				// A mapping name that contains a single quote breaks this expression; Select then
				// throws, and the catch below returns Left.
				string rowFilter		= "Convert(" + columns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + chartTypeID + " and " + columns.FIELD_COLUMNMAPPINGNAME + " = '" + mappingName + "'";

				if (columnsDataTable		!= null)
				{
					System.Data.DataRow[] dataRows = this.columnsDataTable.Select(rowFilter);
					if (dataRows.Length > 0)
					{
						string alignmentString	= dataRows[0][columns.FIELD_COLUMNALIGNMENT].ToString();
						horizontalAlignment	= GetHorizontalAlignmentFromName(alignmentString);
					}
				}
				
				return horizontalAlignment;
			}
			catch (Exception e)
			{
				string message				= e.Message;
				return System.Windows.Forms.HorizontalAlignment.Left;
			}
		}
		/// <summary>
		/// Only the exact strings "Center" and "Right" select those alignments. Every other value,
		/// including "center", "Left" and the empty string, gives Left.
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
		#endregion
		#region "StringAlignments"
		/// <summary>
		/// Maps Left to Near, Right to Far and Center to Center; any value not listed stays Near.
		/// </summary>
		public virtual System.Drawing.StringAlignment GetStringAlignment(System.Windows.Forms.HorizontalAlignment horizontalAlignment)
		{
			System.Drawing.StringAlignment stringAlignment = System.Drawing.StringAlignment.Near;
			switch (horizontalAlignment)
			{
				case System.Windows.Forms.HorizontalAlignment.Left:
					stringAlignment				= System.Drawing.StringAlignment.Near;
					break;
				case System.Windows.Forms.HorizontalAlignment.Right:
					stringAlignment				= System.Drawing.StringAlignment.Far;
					break;
				case System.Windows.Forms.HorizontalAlignment.Center:
					stringAlignment				= System.Drawing.StringAlignment.Center;
					break;
			}
			return stringAlignment;
		}
		public System.Drawing.StringAlignment GetStringAlignment(string mappingName)
		{
			System.Drawing.StringAlignment stringAlignment = System.Drawing.StringAlignment.Near;
			switch (this.GetHorizontalAlignment(mappingName))
			{
				case System.Windows.Forms.HorizontalAlignment.Left:
					stringAlignment				= System.Drawing.StringAlignment.Near;
					break;
				case System.Windows.Forms.HorizontalAlignment.Right:
					stringAlignment				= System.Drawing.StringAlignment.Far;
					break;
				case System.Windows.Forms.HorizontalAlignment.Center:
					stringAlignment				= System.Drawing.StringAlignment.Center;
					break;
			}
			return stringAlignment;
		}

		/// <summary>
		/// Empty text and text that is not an integer give 255, and integers are clamped to 0 to
		/// 255. For example, "300" gives 255, "-5" gives 0, "128" gives 128, and "1.5" gives 255
		/// because IsNumber accepts integers only.
		/// </summary>
		public virtual int GetRGBValue(string rgbValue)
		{
			int RGB = 255;
			if (rgbValue == "")
			{
				RGB = 255;
			}
			else if (this.IsNumber(rgbValue) == true)
			{
				RGB = System.Convert.ToInt32(rgbValue);
				if (RGB > 255)
				{
					RGB = 255;
				}
				if (RGB < 0)
				{
					RGB = 0;
				}
			}
			return RGB;
		}

		/// <summary>
		/// Scales a fraction to a percentage with two decimals. With a period as the decimal
		/// separator, "0.5" becomes 50.0, padded to "50.00%"; "0.1234" becomes "12.34%"; and "1"
		/// becomes "100.00%". Non-numeric or empty text is returned unchanged.
		/// </summary>
		public virtual string GetPercentageFormat(string columnValueText)
		{
			if (string.IsNullOrEmpty(columnValueText) == false)
			{
				if (isNumber(columnValueText) == true)
				{
					columnValueText			= System.Convert.ToString(Math.Round(System.Convert.ToDecimal(columnValueText) * 100m, 2));
					if (columnValueText.IndexOf(".") == -1)
					{
						columnValueText		= columnValueText + ".00";
					}
					else if (columnValueText.IndexOf(".") == columnValueText.Length - 2)
					{
						columnValueText		= columnValueText + "0";
					}
					columnValueText			= columnValueText + "%";
				}
			}
			return columnValueText;
		}
		/// <summary>
		/// Produces the same result as GetPercentageFormat for every input.
		/// </summary>
		public virtual string SetPercentageFormat(string columnValueText)
		{
			if (string.IsNullOrEmpty(columnValueText) == false)
			{
				if (isNumber(columnValueText) == true)
				{
					columnValueText			= System.Convert.ToString(Math.Round(System.Convert.ToDecimal(columnValueText) * 100m, 2));
					if (columnValueText.IndexOf(".") == -1)
					{
						columnValueText		= columnValueText + ".00";
					}
					else if (columnValueText.IndexOf(".") == columnValueText.Length - 2)
					{
						columnValueText		= columnValueText + "0";
					}
					columnValueText			= columnValueText + "%";
				}
			}
			return columnValueText;
		}

		/// <summary>
		/// Uses mdiParent as the owner window, which may be null.
		/// </summary>
		public void MsgBox(string message, string caption, System.Windows.Forms.MessageBoxButtons buttons)
		{
			MsgBox(mdiParent, message, caption, buttons);
		}
		public void MsgBox(System.Windows.Forms.IWin32Window window, string message, string caption, System.Windows.Forms.MessageBoxButtons buttons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			commonFormFunctions.MsgBox(window, message, caption, buttons);
			commonFormFunctions = null;
		}

		/// <summary>
		/// When adding is not permitted, it shows the configured limit message and returns the
		/// value that DisplayRowLimitExceededMessage returns.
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
		/// The limit applies only in trial mode, only on design charts and favorites, and only when
		/// rowLimit is not 0. The comparison is strictly greater: with a limit of 10, a table of 10
		/// rows still allows an add, and one of 11 rows does not.
		/// </summary>
		public bool IsAddRowPermitted(int rowLimit)
		{
			bool rowAdded							= true;
			if (rowLimit							!= 0)
			{
				if (currentModule					!= null)
				{
					if (currentModule.currentMode		== easyModule.Mode.Trial)
					{
						if ((this.currentChartType == IDatagridController.ChartTypes.DesignChart) || (currentChartType == IDatagridController.ChartTypes.Favorites))
						{
							if (dataTable				!= null)
							{
								if (dataTable.Rows.Count		> rowLimit)
								{
									rowAdded						= false;
								}
							}
						}
					}
				}
			}

			return rowAdded;
		}
		/// <summary>
		/// The text comes from the module configuration and is empty when that configuration is
		/// missing. The box has no owner window, and the method returns true once the box closes.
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
		public DialogResult DisplayMessage(string message, string caption)
		{
			DialogResult dialoResult;
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			dialoResult = commonFormFunctions.MsgBox(null, message, caption, System.Windows.Forms.MessageBoxButtons.OK);
			commonFormFunctions = null;

			return dialoResult;
		}
		#endregion
		#endregion
		#region "UpdateColumn"
		/// <summary>
		/// Used for programmatically updating a DataRow's column value.
		/// </summary>
		public bool UpdateColumn(System.Data.DataRow dataRow, string columnName, string columnValue)
		{
			// Makes a read-only column writable only for this write and then restores the flag. A
			// null row returns false; a missing column writes nothing but still returns true.
			bool result = false;
			if (dataRow				!= null)
			{
				if (dataRow.Table.Columns.Contains(columnName))
				{
					bool blnReadOnlyBeginning = dataRow.Table.Columns[columnName].ReadOnly;
					if (blnReadOnlyBeginning == true)
					{
						dataRow.Table.Columns[columnName].ReadOnly = false;
					}
					// The branch depends on the type of the value currently in the cell, not on
					// the column's declared type. A DBNull cell therefore takes the string branch,
					// and non-numeric text meant for an Int32 cell is dropped without a write.
					if ((dataRow[columnName].GetType()) == System.Type.GetType("System.Int32"))
					{
						if (this.IsNumber(columnValue) == true)
						{
							dataRow[columnName]	= System.Convert.ToInt32(columnValue);
						}
					}
					else if ((dataRow[columnName].GetType()) == System.Type.GetType("System.Boolean"))
					{
						dataRow[columnName]		= ConvertStringToBoolean(columnValue);
					}
					else
					{
						dataRow[columnName]		= columnValue;
					}
					if (blnReadOnlyBeginning == true)
					{
						dataRow.Table.Columns[columnName].ReadOnly = true;
					}
				}
				result				= true;
			}

			return result;
		}
		#endregion
		
		#region "Menu Items"
		#region "EnableMenuItems"
		/// <summary>
		/// Both overloads refresh the three menus in the same way and use the IsDirty property as
		/// the dirty flag.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			EnableMenuItems_File(this.IsDirty);
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}
		public virtual void EnableMenuItems(bool isDirty)
		{
			EnableMenuItems_File(this.IsDirty);
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}
		/// <summary>
		/// Save follows the dirty flag; all other File entries are always enabled. Nothing happens
		/// when the module or its file menu utility is missing.
		/// </summary>
		public virtual void EnableMenuItems_File(bool isDirty)
		{
			bool suitePublishEnabled	= true;
			bool saveEnabled			= isDirty;
			bool saveAsEnabled			= true;
			bool revertEnabled			= true;
			bool printSetupEnabled		= true;
			bool printPreviewEnabled	= true;
			bool printEnabled			= true;
			bool closeEnabled			= true;
			bool closeAllEnabled		= true;

			if (currentModule != null)
			{
				if (currentModule.fileMenuUtility != null)
				{
					currentModule.fileMenuUtility.EnableMenuItems(suitePublishEnabled, saveEnabled, saveAsEnabled, revertEnabled, 
						printSetupEnabled, printPreviewEnabled, printEnabled, closeEnabled, closeAllEnabled);
				}
			}
		}
		#region "EnableEditMenuItems"
		/// <summary>
		/// Starts with most entries enabled, turns off the row-based ones when the table has no
		/// rows, and then adjusts paste and find using module state before passing all the flags to
		/// the module's edit menu.
		/// </summary>
		public virtual void EnableMenuItems_Edit()
		{
			bool undoEnabled			= true;
			bool redoEnabled			= true;
			bool cutInventoryEnabled	= true;
			bool cutEnabled				= true;
			bool copyEnabled			= true;
			bool pasteEnabled			= true;
			bool pasteInventoryEnabled	= false;
			bool insertRowEnabled		= true;
			bool addRowEnabled			= true;
			bool removeRowEnabled		= true;
			bool clearRoWEnabled		= true;
			bool findEnabled			= true;
			bool findNextEnabled		= true;
			bool replaceEnabled			= false;

			if (CurrentDataView		!= null)
			{
				if (CurrentDataView.Table.Rows.Count == 0)
				{
					cutEnabled							= false;
					copyEnabled							= false;
					pasteEnabled						= false;
					addRowEnabled						= false;
					removeRowEnabled					= false;
					findEnabled							= false;
					findNextEnabled						= false;
					replaceEnabled						= false;
				}
			}

			if (currentModule != null)
			{
				if (currentModule.editMenuUtility != null)
				{

					// Clipboard contents decide paste last, overriding the empty-table rule: an
					// empty chart with two rows on the clipboard still has paste enabled, while an
					// empty clipboard array leaves paste as set before.
					if (currentModule.editMenuUtility.clipboardDataRows == null)
					{
						pasteEnabled		= false;
					}
					else
					{
						if (currentModule.editMenuUtility.clipboardDataRows.Length > 0)
						{
							pasteEnabled		= true;
						}			
					}

					if (currentModule.findReplaceEligibleOpenCharts() == false)
					{
						findEnabled					= false;
						findNextEnabled				= false;
					}

					currentModule.editMenuUtility.EnableMenuItems(undoEnabled, redoEnabled, cutInventoryEnabled, cutEnabled, copyEnabled, 
						pasteEnabled, pasteInventoryEnabled, insertRowEnabled, addRowEnabled, removeRowEnabled, clearRoWEnabled, 
						findEnabled, findNextEnabled, replaceEnabled);
				}
			}
		}
		#endregion
		#region "EnableToolsMenuItems"
		/// <summary>
		/// The empty-table flags are set first, and the chart-type rules below then override some
		/// of them. Align and border depend only on chart type, so they end up enabled on an empty
		/// design chart; underline and the left and right borders keep their earlier values.
		/// </summary>
		public virtual void EnableMenuItems_Tools()
		{
			EnableMenuItems_Tools_SystemTables();

			bool alignEnabled			= true;
			bool snippitEnabled			= true;
			bool snippetEnabled			= true;
			bool hueManipulatorEnabled	= true;
			bool borderEnabled			= true;
			bool toolsOptionsEnabled	= true;
			bool zoomEnabled			= true;
			bool abovelineEnabled		= true;
			bool leftBorderEnabled		= true;
			bool rightBorderEnabled		= true;
			bool underlineEnabled		= true;

			if (CurrentDataView		!= null)
			{
				if (CurrentDataView.Table.Rows.Count == 0)
				{
					alignEnabled			= false;
					snippitEnabled			= false;
					snippetEnabled			= false;
					hueManipulatorEnabled	= false;
					borderEnabled			= false;
					toolsOptionsEnabled		= false;
					zoomEnabled				= false;
					abovelineEnabled		= false;
					underlineEnabled		= false;
				}
			}
				
			// Each comparison calls GetChartTypeID, which looks the chart type name up again; the
			// names must match rows in the chart-type table or they resolve to 0.
			if (CurrentChartTypeID == GetChartTypeID("DesignChart") || CurrentChartTypeID == GetChartTypeID("Favorites"))
			{
				alignEnabled			= true; 
				borderEnabled			= true;
			}
			else
			{
				alignEnabled			= false; 
				borderEnabled			= false;
			}

			// Snippit is enabled on available threads, favorites, inventory and design charts.
			// Snippet is enabled on those chart types and also on matching threads.
			if (CurrentChartTypeID == GetChartTypeID("AvailableThreads") || CurrentChartTypeID == GetChartTypeID("Favorites") 
				|| CurrentChartTypeID == GetChartTypeID("Inventory") || CurrentChartTypeID == GetChartTypeID("DesignChart"))
			{
				snippitEnabled			= true;
				snippetEnabled			= true;
			}
			else
			{
				snippitEnabled			= false;
				if (CurrentChartTypeID == GetChartTypeID("MatchingThread"))
				{
					snippetEnabled		= true;
				}
				else
				{
					snippetEnabled		= false;
				}
			}

			if (CurrentChartTypeID == GetChartTypeID("MatchingThread"))
			{
				hueManipulatorEnabled	= true;
			}
			else
			{
				hueManipulatorEnabled	= false;
			}
			if (CurrentChartTypeID == GetChartTypeID("AvailableThreads") || CurrentChartTypeID == GetChartTypeID("MatchingThread"))
			{
				toolsOptionsEnabled	= false;
			}
			else
			{
				toolsOptionsEnabled	= true;
			}

			if (CurrentChartTypeID == GetChartTypeID("Favorites") || CurrentChartTypeID == GetChartTypeID("Inventory") || CurrentChartTypeID == GetChartTypeID("DesignChart"))
			{
				zoomEnabled								= true;
				abovelineEnabled						= true;
			}
			else
			{
				zoomEnabled								= false;
				abovelineEnabled						= false;
			}

			if (currentModule != null)
			{
				if (currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(alignEnabled, snippitEnabled, snippetEnabled, hueManipulatorEnabled, 
						borderEnabled, toolsOptionsEnabled, zoomEnabled, abovelineEnabled, leftBorderEnabled, rightBorderEnabled, underlineEnabled);
				}
			}
		}
		/// <summary>
		/// All four system-table submenus are turned on together only when the module's mode number
		/// equals mode_Pro; otherwise all four are off.
		/// </summary>
		public virtual void EnableMenuItems_Tools_SystemTables()
		{
			bool threadSetsSubmenu			= false;
			bool categoriesSubmenu			= false;
			bool columnSubmenu				= false;
			bool manufacturersSubmenu		= false;

			if (currentModule != null)
			{
				if (currentModule.currentModeNumber == this.mode_Pro)
				{
					threadSetsSubmenu		= true;
					categoriesSubmenu		= true;
					columnSubmenu			= true;
					manufacturersSubmenu	= true;

				}
				if (currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(threadSetsSubmenu, categoriesSubmenu, columnSubmenu, manufacturersSubmenu);
				}
			}
		}
		#endregion
		#endregion
		#endregion

		/// <summary>
		/// Finds the chart type by name through the data-access class and returns 0 when no row
		/// matches.
		/// </summary>
		public int GetChartTypeID(string chartName)
		{
			int chartTypeID = 0;

			CommonConfigDAO.ChartTypes chartTypes	= new CommonConfigDAO.ChartTypes();

			System.Data.DataRow row = chartTypes.Find(chartName);
			if (row						!= null)
			{
				chartTypeID				= System.Convert.ToInt32(row[chartTypes.FIELD_CHARTTYPEID].ToString());
			}

			chartTypes							= null;
			row								= null;

			return chartTypeID;
		}

		/// <summary>
		/// The base version stores nothing and reports true.
		/// </summary>
		public virtual bool Save()
		{
			bool hasUnsavedData = true;

			return hasUnsavedData;
		}

		public virtual System.Data.DataTable SetData()
		{
			return dataTable;
		}

		/// <summary>
		/// Checks to see if passed in string is a number.
		/// </summary>
		/// <param name="numberText">The text in string format.</param>
		/// <returns>True if the text can be converted to an integer or a decimal; otherwise false.</returns>
		public bool isNumber(string numberText)
		{
			// Accepts any text that converts to an Int32 or, failing that, to a decimal, so "12.5"
			// passes here while IsNumber rejects it. Conversion follows the current culture.
			try 
			{
				int newnumber					= System.Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				try 
				{
					decimal newnumber			= System.Convert.ToDecimal(numberText);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Recognises "true" and "1" as true, in any case; every other string, including "yes",
		/// gives false. A null argument throws on ToLower.
		/// </summary>
		public bool ConvertStringToBoolean(string booleanString)
		{
			bool boolean = false;
			if (booleanString.ToLower() == "true")
			{
				boolean = true;
			}
			else if (booleanString.ToLower() == "false")
			{
				boolean = false;
			}
			else if (booleanString.ToLower() == "1")
			{
				boolean = true;
			}
			else if (booleanString.ToLower() == "0")
			{
				boolean = false;
			}
			return boolean;
		}
		/// <summary>
		/// Returns the lower-case text "true" or "false", which ConvertStringToBoolean reads back
		/// to the same value.
		/// </summary>
		public string ConvertBooleanToString(bool boolean)
		{
			string booleanString = "false";
			if (boolean == true)
			{
				booleanString = "true";
			}
			else if (boolean == false)
			{
				booleanString = "false";
			}
			return booleanString;
		}
		
		/// <summary>
		/// Without a module, no brand is eligible. Outside special-edition mode every brand is
		/// eligible. In special-edition mode the license's ID list is wrapped in commas so only
		/// whole IDs match: the list "4,9,12" becomes ",4,9,12,", brand 9 matches ",9,", and brand
		/// 1 does not match the 1 inside 12.
		/// </summary>
		public bool isBrandEligible(int brandID)
		{
			bool isBrandEligible = false;
			if (currentModule != null)
			{
				if (currentModule.currentMode == easyModule.Mode.SpecialEdition)
				{
					Licenses licenses = new Licenses();
					System.Data.DataTable dataTable = licenses.Load(currentModule.currentModuleID);
					string specialEditionIDList = "," + dataTable.Rows[0][licenses.FIELD_LICENSESPECIALEDITIONIDLIST].ToString() + ",";
					dataTable = null;
					licenses = null;

					if (specialEditionIDList.IndexOf("," + brandID + ",") != -1)
					{
						isBrandEligible = true;
					}
				}
				else
				{
					isBrandEligible = true;
				}
			}
			return isBrandEligible;
		}

		/// <summary>
		/// Reads the name from the first license row of the current module and returns an empty
		/// string when there is no module or no license row.
		/// </summary>
		public string getSpecialEditionName()
		{
			string specialEditionName = "";
			if (currentModule != null)
			{
				Licenses licenses = new Licenses();
				System.Data.DataTable dataTable = licenses.Load(currentModule.currentModuleID);
				if (dataTable != null)
				{
					if (dataTable.Rows.Count > 0)
					{
						specialEditionName = dataTable.Rows[0][licenses.FIELD_LICENSESPECIALEDITIONNAME].ToString();
					}
				}
				dataTable = null;
				licenses = null;
			}
			return specialEditionName;
		}

		public virtual string GetDeleteMessage()
		{
			string deleteMessage = "";
			return deleteMessage;
		}

		/// <summary>
		/// Counts rows that are in the Deleted state, plus modified rows whose COLUMNNAME_ISDELETED
		/// value converts to true, so rows that were only flagged as deleted are counted too.
		/// </summary>
		public int GetDeletedRowCount()
		{
			int deletedRowCount					= 0;
			CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
			if (CurrentDataView					!= null)
			{
				for (int i = 0; i < CurrentDataView.Count; i++)
				{
					System.Data.DataRow datarow  = CurrentDataView[i].Row;
					if (datarow.RowState		== DataRowState.Deleted)
					{
						deletedRowCount				= deletedRowCount + 1;
					}
					else if (datarow.RowState	== DataRowState.Modified)
					{
						if (commonConvertFunctions.ConvertStringToBoolean(datarow[this.COLUMNNAME_ISDELETED].ToString()) == true)
						{
							deletedRowCount				= deletedRowCount + 1;
						}
					}
				}
			}
			commonConvertFunctions					= null;

			return deletedRowCount;
		}

		/// <summary>
		/// Looks up both threads' colours and hands old and new RGB to the module. A thread that is
		/// not found contributes 0, 0, 0.
		/// </summary>
		public void ChangeImageColor(int oldThreadID, int newThreadID)
		{
			int[] oldRedGreenBlue = GetThreadRGBValues(oldThreadID);
			int[] newRedGreenBlue = GetThreadRGBValues(newThreadID);

			if (currentModule != null)
			{
				currentModule.ChangeCurrentImageColor(oldRedGreenBlue[0], oldRedGreenBlue[1], oldRedGreenBlue[2], 
					newRedGreenBlue[0], newRedGreenBlue[1], newRedGreenBlue[2]);
			}
		}

		#region "GetThread"
		public System.Data.DataRow GetThreadDataRow(int threadid)
		{
			SystemUserDAO.Threads threads						= new SystemUserDAO.Threads();
			System.Data.DataRow dataRow							= threads.Find(threadid);

			threads												= null;
			return dataRow;
		}
		/// <summary>
		/// Builds the text from the thread row of CurrentID, giving "Finding matches for
		/// &lt;brand&gt; &lt;color&gt; &lt;name&gt; ... ", and returns an empty string when that
		/// thread is not found.
		/// </summary>
		public string GetProgressMessage(int threadid)
		{
			string message										= "";

			DataRow dataRow							= GetThreadDataRow(CurrentID);
			SystemUserDAO.Threads threads			= new SystemUserDAO.Threads();
			if (dataRow							!= null)
			{
				message									= "Finding matches for " + dataRow[threads.FIELD_BRANDNAME].ToString() + " " + dataRow[threads.FIELD_THREADCOLOR].ToString() 
					+ " " + dataRow[threads.FIELD_THREADNAME].ToString() + " ... ";
			}

			threads								= null;
			return message;
		}
		/// <summary>
		/// The thread table is loaded on first use and reused afterwards; thread ID 0, or a thread
		/// that is not found, gives brand 0.
		/// </summary>
		public int GetBrandID(int threadid)
		{
			int brandID											= 0;
			if (threadid										!= 0)
			{
				SystemUserDAO.Threads threads					= new SystemUserDAO.Threads();
				if (threadsDataTable							== null)
				{
					threadsDataTable							= threads.Load();
				}
				System.Data.DataRow dataRow						= threads.Find(threadsDataTable, threadid);
				if (dataRow										!= null)
				{
					brandID										= System.Convert.ToInt32(dataRow[threads.FIELD_THREADBRANDID].ToString());
				}
				threads											= null;
				dataRow											= null;
			}
			return brandID;
		}
		/// <summary>
		/// When the cached brand table lacks the ID, it reloads the table once and tries again, so
		/// a brand added after the first load can still be found. Brand 0 returns an empty string
		/// without any lookup.
		/// </summary>
		public string GetBrandDisplayName(int brandID)
		{
			string brandDisplayName								= "";
			if (brandID											!= 0)
			{
				SystemUserDAO.Brands brands						= new SystemUserDAO.Brands();
				if (brandsDataTable								== null)
				{
					brandsDataTable								= brands.Load();
				}
				System.Data.DataRow dataRow						= brands.Find(brandsDataTable, brandID);
				if (dataRow										!= null)
				{
					brandDisplayName							= dataRow[brands.FIELD_BRANDDISPLAYNAME].ToString();
				}
				else
				{
					brandsDataTable								= brands.Load();
					dataRow										= brands.Find(brandsDataTable, brandID);
					if (dataRow									!= null)
					{
						brandDisplayName						= dataRow[brands.FIELD_BRANDDISPLAYNAME].ToString();
					}
				}
				brands											= null;
				dataRow											= null;
			}
			return brandDisplayName;
		}
		/// <summary>
		/// Uses the same cached thread table as GetBrandID and GetThreadRGBValues; thread ID 0, or
		/// a thread that is not found, returns an empty string.
		/// </summary>
		public string GetThreadName(int threadID)
		{
			string threadName									= "";
			if (threadID										!= 0)
			{
				SystemUserDAO.Threads threads					= new SystemUserDAO.Threads();
				if (threadsDataTable							== null)
				{
					threadsDataTable							= threads.Load();
				}
				System.Data.DataRow dataRow						= null;
				if (threadsDataTable							!= null)
				{
					dataRow										= threads.Find(threadsDataTable, threadID);
					if (dataRow									!= null)
					{
						threadName								= dataRow[threads.FIELD_THREADNAME].ToString();
					}
				}
				threads											= null;
				dataRow											= null;
			}
			return threadName;
		}
		/// <summary>
		/// Always returns a three-element array of red, green and blue, left as zeros for thread ID
		/// 0 or a thread that is not found.
		/// </summary>
		public int[] GetThreadRGBValues(int threadID)
		{
			int[] redGreenBlue									= new int[3];
			redGreenBlue[0]										= 0;
			redGreenBlue[1]										= 0;
			redGreenBlue[2]										= 0;
			if (threadID										!= 0)
			{
				SystemUserDAO.Threads threads					= new SystemUserDAO.Threads();
				if (threadsDataTable							== null)
				{
					threadsDataTable							= threads.Load();
				}
				System.Data.DataRow dataRow						= threads.Find(threadsDataTable, threadID);
				if (dataRow										!= null)
				{
					int red										= System.Convert.ToInt32(dataRow[threads.FIELD_RED].ToString());
					int green									= System.Convert.ToInt32(dataRow[threads.FIELD_GREEN].ToString());
					int blue									= System.Convert.ToInt32(dataRow[threads.FIELD_BLUE].ToString());
					redGreenBlue[0]								= red;
					redGreenBlue[1]								= green;
					redGreenBlue[2]								= blue;
				}
				threads											= null;
				dataRow											= null;
			}
			return redGreenBlue;
		}
		/// <summary>
		/// Probes the row's table for known thread-ID columns in a fixed order: inventory,
		/// favorites, design chart, thread set and then the thread table. The first non-zero value
		/// wins, so a row whose earlier column holds 0 falls through to the next one. The result is
		/// 0 when no column applies.
		/// </summary>
		public int GetThreadID(System.Data.DataRow dataRow)
		{
			int threadID										= 0;

			SystemUserDAO.InventoryThreads inventoryThreads		= new SystemUserDAO.InventoryThreads();
			if (dataRow											!= null)
			{
				foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
				{
					if (dataColumn.ColumnName					== inventoryThreads.FIELD_INVENTORYTHREADTHREADID)
					{
						threadID								= System.Convert.ToInt32(dataRow[inventoryThreads.FIELD_INVENTORYTHREADTHREADID].ToString());
						break;
					}
				}
			}
			inventoryThreads									= null;

			if (threadID										== 0)
			{
				SystemUserDAO.FavoriteThreads favoriteThreads	= new SystemUserDAO.FavoriteThreads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== favoriteThreads.FIELD_FAVORITETHREADTHREADID)
						{
							threadID							= System.Convert.ToInt32(dataRow[favoriteThreads.FIELD_FAVORITETHREADTHREADID].ToString());
							break;
						}
					}
				}
				favoriteThreads									= null;
			}

			if (threadID										== 0)
			{
				SystemUserDAO.DesignChartThreads designChartThreads = new SystemUserDAO.DesignChartThreads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== designChartThreads.FIELD_DESIGNCHARTTHREADTHREADID)
						{
							threadID							= System.Convert.ToInt32(dataRow[designChartThreads.FIELD_DESIGNCHARTTHREADTHREADID].ToString());
							break;
						}
					}
				}
				designChartThreads								= null;
			}

			if (threadID										== 0)
			{
				SystemUserDAO.ThreadSetThreads threadSetThreads	= new SystemUserDAO.ThreadSetThreads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== threadSetThreads.FIELD_THREADSETTHREADTHREADID)
						{
							threadID							= System.Convert.ToInt32(dataRow[threadSetThreads.FIELD_THREADSETTHREADTHREADID].ToString());
							break;
						}
					}
				}
				threadSetThreads								= null;
			}

			if (threadID										== 0)
			{
				SystemUserDAO.Threads threads					= new SystemUserDAO.Threads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== threads.FIELD_THREADID)
						{
							threadID							= System.Convert.ToInt32(dataRow[threads.FIELD_THREADID].ToString());
							break;
						}
					}
				}
				threads											= null;
			}

			return threadID;
		}
		/// <summary>
		/// Applies the same probing order and the same first-non-zero rule as GetThreadID, reading
		/// the brand ID columns instead.
		/// </summary>
		public int GetThreadBrandID(System.Data.DataRow dataRow)
		{
			int brandID											= 0;

			SystemUserDAO.InventoryThreads inventoryThreads		= new SystemUserDAO.InventoryThreads();
			if (dataRow											!= null)
			{
				foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
				{
					if (dataColumn.ColumnName					== inventoryThreads.FIELD_INVENTORYTHREADBRANDID)
					{
						brandID									= System.Convert.ToInt32(dataRow[inventoryThreads.FIELD_INVENTORYTHREADBRANDID].ToString());
						break;
					}
				}
			}
			inventoryThreads									= null;

			if (brandID											== 0)
			{
				SystemUserDAO.FavoriteThreads favoriteThreads	= new SystemUserDAO.FavoriteThreads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== favoriteThreads.FIELD_FAVORITETHREADBRANDID)
						{
							brandID								= System.Convert.ToInt32(dataRow[favoriteThreads.FIELD_FAVORITETHREADBRANDID].ToString());
							break;
						}
					}
				}
				favoriteThreads									= null;
			}

			if (brandID											== 0)
			{
				SystemUserDAO.DesignChartThreads designChartThreads = new SystemUserDAO.DesignChartThreads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== designChartThreads.FIELD_DESIGNCHARTTHREADBRANDID)
						{
							brandID								= System.Convert.ToInt32(dataRow[designChartThreads.FIELD_DESIGNCHARTTHREADBRANDID].ToString());
							break;
						}
					}
				}
				designChartThreads								= null;
			}

			if (brandID											== 0)
			{
				SystemUserDAO.ThreadSetThreads threadSetThreads	= new SystemUserDAO.ThreadSetThreads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== threadSetThreads.FIELD_THREADSETTHREADBRANDID)
						{
							brandID								= System.Convert.ToInt32(dataRow[threadSetThreads.FIELD_THREADSETTHREADBRANDID].ToString());
							break;
						}
					}
				}
				threadSetThreads								= null;
			}

			if (brandID											== 0)
			{
				SystemUserDAO.Threads threads					= new SystemUserDAO.Threads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== threads.FIELD_THREADBRANDID)
						{
							brandID								= System.Convert.ToInt32(dataRow[threads.FIELD_THREADBRANDID].ToString());
							break;
						}
					}
				}
				threads											= null;
			}

			return brandID;
		}
		/// <summary>
		/// Checks the favorites match column first and then the design chart one. Rows from other
		/// tables give 0, which AddRow then passes on as the match ID.
		/// </summary>
		public int GetMatchThreadID(System.Data.DataRow dataRow)
		{
			int matchThreadID									= 0;

			SystemUserDAO.FavoriteThreads favoriteThreads		= new SystemUserDAO.FavoriteThreads();
			if (dataRow											!= null)
			{
				foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
				{
					if (dataColumn.ColumnName					== favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID)
					{
						matchThreadID							= System.Convert.ToInt32(dataRow[favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID].ToString());
						break;
					}
				}
			}
			favoriteThreads										= null;

			if (matchThreadID									== 0)
			{
				SystemUserDAO.DesignChartThreads designChartThreads = new SystemUserDAO.DesignChartThreads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== designChartThreads.FIELD_DESIGNCHARTTHREADMATCHTHREADID)
						{
							matchThreadID						= System.Convert.ToInt32(dataRow[designChartThreads.FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString());
							break;
						}
					}
				}
				designChartThreads								= null;
			}

			return matchThreadID;
		}
		/// <summary>
		/// Applies the same order and the same first-non-zero rule to the match brand columns.
		/// </summary>
		public int GetMatchThreadBrandID(System.Data.DataRow dataRow)
		{
			int matchBrandID									= 0;

			SystemUserDAO.FavoriteThreads favoriteThreads		= new SystemUserDAO.FavoriteThreads();
			if (dataRow											!= null)
			{
				foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
				{
					if (dataColumn.ColumnName					== favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID)
					{
						matchBrandID							= System.Convert.ToInt32(dataRow[favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID].ToString());
						break;
					}
				}
			}
			favoriteThreads										= null;

			if (matchBrandID									== 0)
			{
				SystemUserDAO.DesignChartThreads designChartThreads = new SystemUserDAO.DesignChartThreads();
				if (dataRow										!= null)
				{
					foreach (System.Data.DataColumn dataColumn in dataRow.Table.Columns)
					{
						if (dataColumn.ColumnName				== designChartThreads.FIELD_DESIGNCHARTTHREADMATCHBRANDID)
						{
							matchBrandID						= System.Convert.ToInt32(dataRow[designChartThreads.FIELD_DESIGNCHARTTHREADMATCHBRANDID].ToString());
							break;
						}
					}
				}
				designChartThreads								= null;
			}

			return matchBrandID;
		}
		#endregion

		#region "Convert Functions"
		/// <summary>
		/// Both DBNull and an empty string become nullText, while a null reference becomes an empty
		/// string, so the two kinds of null do not give the same result.
		/// </summary>
		public virtual string GetText(object val, string nullText)
		{
			if (val					== DBNull.Value)
			{
				return nullText;
			}
			if (val					!= null)
			{
				if (val.ToString()		== "")
				{
					return nullText;
				}
				else
				{
					return val.ToString();
				}
			}
			return string.Empty;  
		}

		/// <summary>
		/// Each item must be a DataRowView and is compared by its second column, exactly and with
		/// case. Empty text or no match selects index 0.
		/// </summary>
		public virtual int GetSelectedIndex(System.Windows.Forms.ComboBox combobox, string text)
		{
			int selectedIndex					= 0;

			if (text					!= "")
			{
				if (combobox				!= null)
				{
					for (int i = 0; i < combobox.Items.Count; i++)
					{
						System.Data.DataRowView dataRowView	= (System.Data.DataRowView) combobox.Items[i];
						string findText		= dataRowView[1].ToString();

						if (findText			== text)
						{
							selectedIndex			= i;
							break;
						}
					}
				}
			}

			return selectedIndex;
		}

		/// <summary>
		/// Accepts integer text only, in the current culture. A null string converts to 0 and so
		/// counts as a number.
		/// </summary>
		public bool IsNumber(string numberText)
		{
			try
			{
				int newnumber					= System.Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Clamps a colour channel to the range 0 to 255: -3 becomes 0 and 300 becomes 255.
		/// </summary>
		public virtual int SetColorValue(int color)
		{
			if (color				< 0)
			{
				color					= 0;
			}
			else if (color			> 255)
			{
				color					= 255;
			}
			return color;
		}
		#endregion

		#region "Printing Functions"
		public virtual void WriteEmbeddedImage(string embeddedImageText, System.Drawing.Image currentimage, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteImage(System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void writeColumnHeadingRow(bool printSourceMatchHeading, System.Windows.Forms.GridColumnStylesCollection gridColumnStyles, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteColumnHeadingRow(bool printSourceMatchHeading, System.Windows.Forms.GridColumnStylesCollection gridColumnStyles, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteMultiColumnHeadingRow(System.Windows.Forms.GridColumnStylesCollection gridColumnStyles, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteTextLine(string text, string fontName, decimal fontSize, System.Drawing.FontStyle fontStyle, System.Drawing.StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteTextLine(string text, string fontName, decimal fontSize, System.Drawing.FontStyle fontStyle, System.Drawing.StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Rectangle rect, int pageWidth, System.Drawing.SizeF layoutArea)
		{
		}
		public virtual void WriteDropDownColumn(int numberValue, string mappingName, System.Drawing.Font font, System.Drawing.Rectangle rectangle, System.Drawing.Brush foreBrush, System.Drawing.StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteTextColumn(string text, System.Drawing.Font font, System.Drawing.Rectangle rectangle, System.Drawing.Brush foreBrush, System.Drawing.StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteColorColumn(System.Drawing.Brush brush, System.Drawing.Pen pen, System.Drawing.Rectangle rectangle, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteColorColumn(System.Drawing.Brush[] brush, System.Drawing.Pen pen, System.Drawing.Rectangle rectangle, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteCheckBoxColumn(string text, System.Drawing.Font font, System.Drawing.Rectangle rectangle, System.Drawing.Brush foreBrush, System.Drawing.StringFormat stringFormat, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteBorderColumn(System.Drawing.Rectangle rectangle, System.Drawing.Pen pen, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteAbovelineColumn(System.Drawing.Rectangle rectangle, System.Drawing.Pen pen, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteUnderlineColumn(System.Drawing.Rectangle rectangle, System.Drawing.Pen pen, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteLeftBorderColumn(System.Drawing.Rectangle rectangle, System.Drawing.Pen pen, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteRightBorderColumn(System.Drawing.Rectangle rectangle, System.Drawing.Pen pen, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		public virtual void WriteFooter(int pageNumber, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		/// <summary>
		/// The decimal size is cast to float; the overload without a style uses Regular.
		/// </summary>
		public virtual System.Drawing.Font SetPrintFont(string fontname, decimal fontsize)
		{
			return this.SetPrintFont(fontname, fontsize, FontStyle.Regular);
		}
		public virtual System.Drawing.Font SetPrintFont(string fontname, decimal fontsize, System.Drawing.FontStyle fontstyle)
		{
			return new  Font(fontname, (float)fontsize, fontstyle);
		}
		public virtual void SetFirstPages()
		{
		}
		public virtual void SetColumns(DataView dataView, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, Graphics graphics)
		{
		}
		public void AddTableStyle()
		{
		}
		public virtual int GetNumberOfPrintableColumns(GridColumnStylesCollection gridColumnStyles)
		{
			int numberOfPrintableColumns			= 0;

			return numberOfPrintableColumns;
		}
		public virtual void InitializeFirstColumnOfPages(GridColumnStylesCollection gridColumnStyles)
		{
		}
		public virtual int GetMaxColumnTextWidth(int columnIndex, GridColumnStylesCollection gridColumnStyles, ChartTypes currentChartType, DataView dataView, Graphics graphics)
		{
			int maxWidth							= 0;

			return maxWidth;
		}
		public virtual void SetCurrentY()
		{
		}
		public virtual void IncrementCurrentY()
		{
		}
		/// <summary>
		/// Compares the text with the enum member names, so only "Bold", "Italic", "Regular",
		/// "Strikeout" and "Underline" are recognised, exactly and with case. Any other text,
		/// including combinations, gives Regular.
		/// </summary>
		public virtual System.Drawing.FontStyle CFontStyle(string fontStyleText)
		{
			System.Drawing.FontStyle fontStyle		= System.Drawing.FontStyle.Regular;
			if (fontStyleText						== System.Convert.ToString(FontStyle.Bold))
			{
				fontStyle							= System.Drawing.FontStyle.Bold;
			}
			if (fontStyleText						== System.Convert.ToString(FontStyle.Italic))
			{
				fontStyle							= System.Drawing.FontStyle.Italic;
			}
			if (fontStyleText						== System.Convert.ToString(FontStyle.Regular))
			{
				fontStyle							= System.Drawing.FontStyle.Regular;
			}
			if (fontStyleText						== System.Convert.ToString(FontStyle.Strikeout))
			{
				fontStyle							= System.Drawing.FontStyle.Strikeout;
			}
			if (fontStyleText						== System.Convert.ToString(FontStyle.Underline))
			{
				fontStyle							= System.Drawing.FontStyle.Underline;
			}
			return fontStyle;
		}

		public virtual System.Drawing.Image GetDecodedImage(string resource)
		{
			System.Drawing.Image image				= null;
			
			return image;
		}
		
		public virtual void PrintHeaderInfo(System.Windows.Forms.GridColumnStylesCollection gridColumnStyles, string embeddedImage, System.Drawing.Image currentImage, object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}
		
		public virtual bool UpdateInventoryInOpenCharts(System.Data.DataRow dataRow, bool addToInventory)
		{
			bool result							= false;
			
			return result;
		}
		#endregion
		#region "System Preferences"
		#region "Getter Functions"
		// Get System Preference values
		public System.Drawing.Font GetEditableFont()
		{
			// Each preference falls back on its own: an empty name, a size of 0 or less, or an
			// empty style uses the built-in name, 8.25 points or Regular respectively. Without a
			// module or system preferences the font is null, so callers must handle null.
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
		/// <summary>
		/// Follows the same fallback rules as GetEditableFont, using the uneditable preferences.
		/// </summary>
		public System.Drawing.Font GetUneditableFont()
		{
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
		/// <summary>
		/// Without a module or preferences, both colour getters return default(Color), which is
		/// Color.Empty rather than black.
		/// </summary>
		public System.Drawing.Color GetEditableFontColor()
		{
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
		public string GetFriendlyFullProgramName()
		{
			string programName = "";
			if (currentModule != null)
			{
				if (currentModule.systemConfig_System != null)
				{
					programName = currentModule.systemConfig_System.ProgramName;
				}
			}
			return programName;
		}
		public string GetDefaultFontName()
		{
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
		/// <summary>
		/// Returns 0 when no preferences are available, a value that a Font constructor would
		/// reject.
		/// </summary>
		public decimal GetDefaultFontSize()
		{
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
		public string GetDefaultMargins()
		{
			string margins = "";
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					margins = currentModule.systemPreference.Margins;
				}
			}
			return margins;
		}
		#endregion
		#endregion
		#region "Status Bar"
		public virtual void SetStatusBar()
		{
			this.SetStatusBar("");
		}
		/// <summary>
		/// Every chart type takes the same path for now and writes the text to the child panel; a
		/// missing status bar makes the call do nothing.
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
		#endregion

		#region "Create Relationship"
		/// <summary>
		/// Resolves the ID only while it is 0, by looking up the name of currentChartType, for
		/// example "Favorites", in the chart-type table, which is cached in chartTypesDataTable. If
		/// the name is not found, the ID stays 0, and the next call tries again.
		/// </summary>
		public void SetChartTypeID()
		{
			if (currentChartTypeID		== 0)
			{

				CommonConfigDAO.ChartTypes chartTypes	= new CommonConfigDAO.ChartTypes();
				if (this.chartTypesDataTable			== null)
				{
					this.chartTypesDataTable				= chartTypes.Load();
				}
				System.Data.DataRow chartDataRow		= chartTypes.Find(this.chartTypesDataTable, Convert.ToString(currentChartType));
				if (chartDataRow					!= null)
				{
					currentChartTypeID					= System.Convert.ToInt32(chartDataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
				}
				chartTypes							= null;
				chartDataRow							= null;
			}
		}
		public virtual void CreateUniqueKeys()
		{
		}
		public virtual void CreateRelationships()
		{
		}
		/// <summary>
		/// Creates the relation without constraints, so child rows may hold keys that have no
		/// parent. The datatable argument must belong to a DataSet, and a relation name already
		/// present in that set makes Add throw.
		/// </summary>
		public virtual void CreateRelation(System.Data.DataTable datatable, string name, System.Data.DataColumn parentDataColumn, System.Data.DataColumn childDataColumn)
		{
			string relationName = name;
			if ((parentDataColumn != null) && (childDataColumn != null))
			{
				if ((parentDataColumn.Table != null) && (childDataColumn.Table != null))
				{
					System.Data.DataRelation dataRelation = new DataRelation(relationName, parentDataColumn, childDataColumn, false);
					datatable.DataSet.Relations.Add(dataRelation);
				}
			}
		}
		public virtual void CreateExpressions()
		{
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
		#endregion

		#region "Data Rows"
		/// <summary>
		/// Indexes dataTable.Rows directly, not the view. An index at or beyond the row count
		/// returns null. A negative index passes the count check, throws inside the try, and is
		/// logged before null is returned.
		/// </summary>
		public System.Data.DataRow GetDataRow(int rowIndex)
		{
			System.Data.DataRow dataRow = null;
			if (dataTable != null)
			{
				if ((dataTable.Rows.Count > 0) && (dataTable.Rows.Count > rowIndex))
				{
					try
					{
						dataRow = dataTable.Rows[rowIndex];
					}
					catch (Exception e)
					{
						errorLogger.LogError(MODULENAME, "GetDataRow(int rowIndex)", e.Message + Environment.NewLine + "rowIndex = " + rowIndex, e.StackTrace, e);
						return null;
					}
				}
			}
			return dataRow;
		}
		/// <summary>
		/// Saves the INVENTORYTHREAD table of the DataSet that dataTable belongs to, so dataTable
		/// must sit in a DataSet that contains a table of that name.
		/// </summary>
		public virtual bool SaveInventoryData()
		{
			bool result = false;
			SystemUserDAO.InventoryThreads inventoryThreads = new SystemUserDAO.InventoryThreads();
			inventoryThreads.currentDataTable = dataTable.DataSet.Tables["INVENTORYTHREAD"];
			result = inventoryThreads.Save();
			inventoryThreads = null;
			return result;
		}
		#endregion
	}
}
