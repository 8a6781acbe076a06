/*
 * Shows website categories in a Windows Forms tree and adds a category's websites only when that
 * category is first expanded. It also handles selection, drag and drop, deletes with undo records
 * and the module's menus. The parameterized constructors create an ITreeViewController and wire
 * the event handlers. Load and Reload pass each root category item to LoadCategoryItems, whose
 * addTreeNode creates or reuses nodes and gives a category with content an empty placeholder
 * child. treeView_AfterExpand swaps that placeholder for nodes from
 * GetWebsitesTreeNodeByCategoryItem and flags the row so the swap happens once. Node Tags hold
 * DataRows, and IDs recorded at mouse-down feed the drop.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Views.StatusBarView;
using SystemUserDAO = QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using ConfigDAO = QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO;
using TreeViewController = QuanoLix.easySuite.easyModules.easyWebsites.Controllers.TreeViewController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView
{
	/// <summary>
	/// A tree of website categories with their websites beneath. Every node's Tag holds the DataRow
	/// it was built from, and the row's table name, not the node depth, tells categories from
	/// websites. A category is filled with its websites only when it is first expanded.
	/// </summary>
	public class ITreeViewView : System.Windows.Forms.TreeView
	{
		#region private static

		/// <summary>
		/// Passed to errorLogger.LogError as the source name of each logged error.
		/// </summary>
		private const string MODULENAME = "ITreeViewView.cs";

		/// <summary>
		/// Windows message number for a key press; PreProcessMessage compares msg.Msg with it to
		/// catch the Delete key.
		/// </summary>
		private const int WM_KEYDOWN = 256;
		#endregion

		#region public static

		/// <summary>
		/// The explicit numbers are what OpenChart receives. treeView_DoubleClick passes 14 for a
		/// website and 19 for a category.
		/// </summary>
		public enum ChartTypes { CategoryItems = 9, Columns = 10, 
									 WebsiteChart = 14,
									 WebsitesChart = 15,
									 /// <summary>
									 /// AvailableWebsites is the type both parameterized
									 /// constructors start with. On that chart a double-click opens
									 /// a website or category chart, a drag sends a string payload
									 /// offering Copy, and treeView_DragDrop ignores drops. Any
									 /// other type sends an int payload and lets drops act.
									 /// </summary>
									 AvailableWebsites = 16,
									 Ratings = 17, Keywords = 18,
									 CategoryItemWebsitesChart = 19,}

		/// <summary>
		/// Returned by CurrentTreeNodeType; setCurrentIDs uses it to pick the ID field, either
		/// website ID or category item ID.
		/// </summary>
		public enum TreeNodeTypes { Category, Website }

        /// <summary>
        /// InitializeVariables parses currentEditionTypeName into this enum, so that name must be
        /// one of the three member names. mode_Pro holds the Pro member as a number, 2, for
        /// comparison with the module's mode.
        /// </summary>
        public enum EditionType { Trial, Standard, Pro };

		/// <summary>
		/// Performs the data access, lookups, cursor changes and undo bookkeeping for the view.
		/// Many methods check it for null first. Load and Reload call getCategoryID on it directly,
		/// so they require the controller that the parameterized constructors create.
		/// </summary>
		public TreeViewController.ITreeViewController treeViewController;

		public SystemUserDAO.Columns columns;
		public DataTable columnsDataTable;

		public SystemUserDAO.Categories categories;
		public DataTable categoriesDataTable;

		/// <summary>
		/// Category item rows for the website category, shared by the loaders. LoadCategoryItems
		/// reads it again only when it is null or has no columns. addTreeNode adopts a row's table
		/// when it is null and looks parents up in it. AddTreeNode appends copies to it, and the
		/// WebsitesAreAdded column is added to the table of an expanded category's row.
		/// </summary>
		public DataTable categoryItemsDataTable;
		/// <summary>
		/// Set by the full constructor; Reload clears it here and in the controller before
		/// rebuilding.
		/// </summary>
		public DataTable websitesDataTable;

		public DataTable moduleItemCategoryItemDataTable;

		/// <summary>
		/// Supplied by the full constructor and passed to the controller together with
		/// categoriesDataTable.
		/// </summary>
		public DataTable chartTypesDataTable;

		/// <summary>
		/// Module-to-category link rows for currentModule. GetWebsitesTreeNodeByCategoryItem loads
		/// them on first need and reuses them for every later category. Reload sets the field to
		/// null, so the next fill reads the links again.
		/// </summary>
		public DataTable moduleItemCategoryItemsDataTable;

		private ToolTip toolTip1;

		/// <summary>
		/// Written by setMouseButton on each mouse-down. treeView_Click skips selection and ID
		/// updates while it is Right, and MoveRow sets it to Left before calling that handler.
		/// </summary>
		public MouseButtons currentMouseButton;

		/// <summary>
		/// Property descriptors of TableName in dataSet, read by setDefaultSettings through the
		/// binding context.
		/// </summary>
		public PropertyDescriptorCollection pcol;     // Property Descriptor
		public DataSet dataSet;
		/// <summary>
		/// The table that SetAllowNew, SetAllowDelete and Save work on; the first two reach it
		/// through the binding context's currency manager.
		/// </summary>
		public DataTable dataTable;
		public DataTable parentDataTable;

		public DataGridTableStyle dgTableStyle;

		public DataGrid dataGrid;

		public SuiteStatusBar suiteStatusBar;

		/// <summary>
		/// These colors and the pens below are created by setDefaultSettings.
		/// </summary>
		private Color colorGray;
		private Color colorBlack;
		private Color colorWhite;

		private System.Drawing.Pen grayPen;
		private System.Drawing.Pen blackPen;
		private System.Drawing.Pen whitePen;

		/// <summary>
		/// Main form passed to the full constructor and on to the controller.
		/// </summary>
		public System.Windows.Forms.Form mdiParent;
		/// <summary>
		/// A second tree view that receives the drag IDs on mouse-down while this view is on the
		/// AvailableWebsites chart, so a drop into it can add the pressed website.
		/// </summary>
		public ITreeViewView currentChartsTreeViewView;

		/// <summary>
		/// Owning module; it receives menu states, chart opening requests and drag IDs. Handlers
		/// skip those calls when it is null, but GetWebsitesTreeNodeByCategoryItem reads its
		/// currentModuleID when it first loads link rows.
		/// </summary>
		public easyModule currentModule;

		public string currentEmbeddedImage = "";
		public string currentFilePath = "";

		/// <summary>
		/// Set by InitializeVariables from the controller. ResetImageList and SetTreeNodeImage ask
		/// the controller again instead of reading this field.
		/// </summary>
		public string programDirectory = "";

		/// <summary>
		/// Image list built by ResetImageList. Its first five entries are fixed; SetTreeNodeImage
		/// appends one keyed entry per custom image, and RemoveNodeImages takes those out again by
		/// key.
		/// </summary>
		public ImageList currentImageList;

		/// <summary>
		/// Index of the pressed node within its own parent's collection, set on a left mouse-down
		/// and used as the drag payload. While it is -1 no drag box is made. treeView_DragDrop
		/// passes it to MoveRow as a root index.
		/// </summary>
		public int nodeIndexUnderMouseToDrag = -1;
        public int nodeIndexUnderMouseToDrop = -1;
        /// <summary>
        /// Drag-size rectangle around the press point. treeView_MouseMove starts a drag only after
        /// the pointer leaves it; while it is still Rectangle.Empty, the default, no drag starts.
        /// </summary>
        public System.Drawing.Rectangle dragBoxFromMouseDown;

        /// <summary>
        /// Reset to the working area's origin before each drag.
        /// </summary>
        Point screenOffset = new Point();

		/// <summary>
		/// Website ID of the node pressed with the left button. A Copy drop passes it to AddRow as
		/// the website ID and then sets it to 0.
		/// </summary>
		public int currentDragID = 0;
		/// <summary>
		/// Parent ID taken from the same press, passed to AddRow as the category item ID.
		/// </summary>
		public int currentParentDragID = 0;

		#endregion

		#region variables

		/// <summary>
		/// IDs of the selected node, written by setCurrentIDs. A field keeps its old value when the
		/// row has no usable value for it.
		/// </summary>
		private int currentID = 0;
		private int currentParentID = 0;
		private int currentGrandparentID = 0;

		private string currentParentDisplayName = "";

		private bool currentShowDeleted = false;
		private string gridCaptionText = "";

		private bool allowAlternativeAdd = false;

		private string parentTableName = "";
		private string tableName = "";

		private DataViewRowState rowState;

		/// <summary>
		/// Snapshot of selected nodes taken by setCurrentSelectedTreeNodes. Because a tree has a
		/// single SelectedNode, it holds zero or one entry. That slot stays null when the selected
		/// node lies deeper than a root's direct children.
		/// </summary>
		public System.Windows.Forms.TreeNode[] currentSelectedTreeNodes;

		/// <summary>
		/// Chart this view belongs to; the parameterized constructors set AvailableWebsites. Its
		/// name goes into every undo header.
		/// </summary>
		private ITreeViewView.ChartTypes currentChartType;
		/// <summary>
		/// Compared in EnableMenuItems_Tools with the ID stored for "WebsiteChart" to decide the
		/// swatch menu entries.
		/// </summary>
		private int currentChartTypeID = 0;
		/// <summary>
		/// Written as the third field of the undo header.
		/// </summary>
		private int currentChartIndex = 0;

		private string currentChildIDFieldName = "";
		/// <summary>
		/// Column names read by setCurrentIDs. It overwrites CurrentIDFieldName from the node type
		/// on each call. The parent and grandparent names must be set from outside and are skipped
		/// while null or empty.
		/// </summary>
		private string currentIDFieldName = "";
		private string currentParentIDFieldName = "";
		private string currentGrandparentIDFieldName = "";

		private DataView currentDataView;
		/// <summary>
		/// Last row found through the "Websites" binding, returned by CurrentDataRow when the
		/// binding gives none.
		/// </summary>
		private DataRow currentDataRow;

		/// <summary>
		/// Written by the CurrentTreeNode setter and by SetCurrentRow; the CurrentTreeNode getter
		/// returns SelectedNode and does not read this field.
		/// </summary>
		private System.Windows.Forms.TreeNode currentTreeNode;
		private ITreeViewView.TreeNodeTypes currentTreeNodeType;

		public int spacerSwatchColumnIndex = 0;

		private int currentNodeIndex = 0;

		/// <summary>
		/// Expansion state saved by treeView_Click and put back by treeView_DoubleClick.
		/// </summary>
		private bool isCurrentNodeExpanded = false;

		public ErrorLogger errorLogger = new ErrorLogger();
		public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();
		public bool isCancellingProgress = false;

		public int previouslySelectedRowIndex = 0;

		public bool isLoading = false;

		public int spacerLeft = 0;

		public string rowFilter = "";
		public string sort = "";

		/// <summary>
		/// Set after PreProcessMessage performs a delete. The next Delete that reaches
		/// ProcessCmdKey is then consumed and the flag cleared, so one key press asks only once.
		/// </summary>
		public bool preProcessMessage = false;
		
		/// <summary>
		/// Formats names for display. Dispose sets it to null, and addTreeNode creates a new one
		/// when it finds it null.
		/// </summary>
		public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
		
		/// <summary>
		/// The Pro edition as a number, 2. The Columns and Column mappings tool entries are enabled
		/// only when the module's currentModeNumber equals it.
		/// </summary>
		public int mode_Pro = (int)EditionType.Pro;
		
		/// <summary>
		/// Checked by HandleMouseMove, which clears it, marks the view dirty and refreshes the
		/// menus on the next mouse move.
		/// </summary>
		public bool doResizeHeadingColumn = false;
        
        /// <summary>
        /// Passed to the controller's AddRowPermitted before each add.
        /// </summary>
        public int rowLimit = 10;
        
		/// <summary>
		/// Action numbers stored with each undo and redo entry. DeleteTreeNode records DeleteRow
		/// (3) and MoveRow records MoveRow (9).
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
        
        /// <summary>
        /// treeView_Click resets both flags to false.
        /// </summary>
        public bool IsAllExpanded = false;
        public bool IsAllCollapsed = false;

        /// <summary>
        /// Separates a row's data from its index in an undo entry; undoRedoDelimiter ends each
        /// entry and each header field. Example: "&lt;row data&gt;,2;" for a row at root position
        /// 2.
        /// </summary>
        public string delimiter = ",";
        public string undoRedoDelimiter = ";";
        
        public string foundTreeNodeNames = "";
        
        public int searchLoopCount = 0;
        public int maxSearchLoopCount = 1;

        private int currentEditionTypeNumber = 0;
        /// <summary>
        /// Starts as "Trial"; InitializeVariables parses it into currentEditionType, replacing
        /// whatever that field held.
        /// </summary>
        private string currentEditionTypeName = ITreeViewView.EditionType.Trial.ToString();
        private ITreeViewView.EditionType currentEditionType = ITreeViewView.EditionType.Trial;


        private bool isDirty = false;

		#endregion

		#region component designer generated public accessor methods
        /// <summary>
        /// Column names as the database uses them. Several generic names are aliases:
        /// COLUMNNAME_ID, COLUMNNAME_NAME and COLUMNNAME_DISPLAYNAME name website columns, and
        /// COLUMNNAME_PARENTID and COLUMNNAME_TYPEID both name CATEGORYITEMID.
        /// </summary>
        public string COLUMNNAME_ROWID = "ROWID";
        public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";
		public string COLUMNNAME_WEBSITEID = "WEBSITEID";
		public string COLUMNNAME_WEBSITENAME = "WEBSITENAME";
		public string COLUMNNAME_WEBSITEFILELOCATION = "WEBSITEFILELOCATION";
		public string COLUMNNAME_WEBSITEDESCRIPTION = "WEBSITEDESCRIPTION";
		public string COLUMNNAME_WEBSITEEMBEDDEDIMAGE = "WEBSITEEMBEDDEDIMAGE";
		public string COLUMNNAME_WEBSITELASTUPDATED = "WEBSITELASTUPDATED";
		public string COLUMNNAME_WEBSITEISDELETED = "WEBSITETYPEISDELETED";

		public string COLUMNNAME_WEBSITECATEGORYITEMID = "CATEGORYITEMID";
		public string COLUMNNAME_WEBSITERATINGID = "WEBSITERATINGID";
		public string COLUMNNAME_WEBSITECATEGORYITEMNAME = "WEBSITECATEGORYITEMNAME";
		public string COLUMNNAME_WEBSITERATINGEMBEDDEDIMAGE = "WEBSITERATINGEMBEDDEDIMAGE";

		public string COLUMNNAME_ID = "WEBSITEID";
		public string COLUMNNAME_NAME = "WEBSITENAME";
		public string COLUMNNAME_DISPLAYNAME = "WEBSITENAME";
		public string COLUMNNAME_FILENAME = "CATEGORYFILENAME";
		public string COLUMNNAME_DESCRIPTION = "WEBSITEDESCRIPTION";
		public string COLUMNNAME_FILELOCATION = "WEBSITEFILELOCATION";
		public string COLUMNNAME_ISDELETED = "WEBSITEISDELETED";

        public string COLUMNNAME_PARENTID = "CATEGORYITEMID";
		public string COLUMNNAME_TYPEID = "CATEGORYITEMID";

		public string COLUMNNAME_EMBEDDEDIMAGE = "WEBSITEEMBEDDEDIMAGE";
		public string COLUMNNAME_LASTUPDATED = "WEBSITELASTUPDATED";

		public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";
		public string COLUMNNAME_WIDTH = "COLUMNWIDTH";
		public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";

		public string COLUMNNAME_CATEGORYITEMID = "CATEGORYITEMID";
		public string COLUMNNAME_CATEGORYITEMNAME = "CATEGORYITEMNAME";

		public string COLUMNNAME_RATINGID = "RATINGID";
		public string COLUMNNAME_RATINGNAME = "RATINGNAME";
		public string COLUMNNAME_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";
		#endregion

		#region component designer generated public accessor properties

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

		public bool CurrentShowDeleted
		{
			get { return currentShowDeleted; }
			set { currentShowDeleted = value; }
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
		
		/// <summary>
		/// Prefers the current row of the "Websites" binding on currentDataView and caches it. When
		/// the binding yields nothing, the cached row is returned. An IndexOutOfRangeException from
		/// Current, as a binding over an empty list raises, gives null.
		/// </summary>
		public DataRow CurrentDataRow
		{
			set
			{
				currentDataRow = value;
			}
			get
			{
				DataRow dataRow = null;

				try
				{
					if(this.BindingContext != null)
					{
						CurrencyManager currencyManager;

						DataRowView dataRowView = null;

						currencyManager
							= (CurrencyManager)this.BindingContext[currentDataView, "Websites"];
						dataRowView = (DataRowView)currencyManager.Current;
						dataRow = dataRowView.Row;
						currentDataRow = dataRow;
					}

					if(dataRow == null)
					{
						dataRow = currentDataRow;
					}
				}
				catch(System.IndexOutOfRangeException ex)
				{
					string message = ex.Message;
					string stackTrace = ex.StackTrace;

					return null;
				}

				return dataRow;
			}
        }

        /// <summary>
        /// Reads the tree's SelectedNode. Assigning only stores the value in currentTreeNode and
        /// does not change the selection; to select a node, set SelectedNode or call SetCurrentRow.
        /// </summary>
        public TreeNode CurrentTreeNode
        {
            get
            {
                return this.SelectedNode;
            }
            set
            {
                this.currentTreeNode = value;
            }
        }

		/// <summary>
		/// Decided from the table name of the selected node's row, ignoring case. "categoryitem" is
		/// a category; everything else, including no selection, counts as a website.
		/// </summary>
		public ITreeViewView.TreeNodeTypes CurrentTreeNodeType
		{
			get
			{
				currentTreeNodeType = ITreeViewView.TreeNodeTypes.Website;

				if(CurrentTreeNode != null)
				{
					DataRow currentTreeNodeDataRow = (DataRow)CurrentTreeNode.Tag;
					if(currentTreeNodeDataRow != null)
					{
						string tableName = currentTreeNodeDataRow.Table.TableName.ToLower();
						if(tableName == "categoryitem")
						{
							currentTreeNodeType = ITreeViewView.TreeNodeTypes.Category;
						}
						else if(tableName == "website")
						{
							currentTreeNodeType = ITreeViewView.TreeNodeTypes.Website;
						}
					}
				}

				return currentTreeNodeType;
			}
			set
			{
				currentTreeNodeType = value;
			}
		}

		public bool IsCurrentNodeExpanded
		{
			get
			{
				return isCurrentNodeExpanded;
			}
			set
			{
				isCurrentNodeExpanded = value;
			}
		}

		public string GridCaptionText
		{
			get { return gridCaptionText; }
			set { gridCaptionText = value; }
		}

		/// <summary>
		/// Mirrors currentDataView.AllowNew. It reads false, and ignores writes, while no data view
		/// is set.
		/// </summary>
		public bool AllowNew
		{
			get
			{
				bool allowNew = false;
				if(currentDataView != null)
				{
					allowNew = currentDataView.AllowNew;
				}
				return allowNew;
			}
			set
			{
				if(currentDataView != null)
				{
					currentDataView.AllowNew = value;
				}
			}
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

		public DataViewRowState RowState
		{
			get { return rowState; }
			set { rowState = value; }
		}

		/// <summary>
		/// Written between a row's data and its index by getUndoData.
		/// </summary>
		protected string Delimiter
		{
			get { return delimiter; }
			set { delimiter = value; }
		}

		protected TreeNode[] CurrentSelectedTreeNodes
		{
			get { return currentSelectedTreeNodes; }
			set { currentSelectedTreeNodes = value; }
		}
		
		public ITreeViewView.ChartTypes CurrentChartType
		{
			get{ return currentChartType; }
			set{ currentChartType = value; }
		}

		public int CurrentChartTypeID
		{
			get{ return currentChartTypeID; }
			set{ currentChartTypeID = value; }
		}

		public int CurrentChartIndex
		{
			get{ return currentChartIndex; }
			set{ currentChartIndex = value; }
		}
		public int SpacerSwatchColumnIndex
		{
			get { return spacerSwatchColumnIndex; }
			set { spacerSwatchColumnIndex = value; }
		}

        public bool IsDirty
        {
            get
            {
                return this.isDirty;
            }
            set
            {
                this.isDirty = value;
            }
        }
        
        public int CurrentEditionTypeNumber
        {
        	get{ return currentEditionTypeNumber; }
        	set{ currentEditionTypeNumber = value; }
        }
        
        public string CurrentEditionTypeName
        {
        	get{ return currentEditionTypeName; }
        	set{ currentEditionTypeName = value; }
        }
        
        public ITreeViewView.EditionType CurrentEditionType
        {
        	get{ return currentEditionType; }
        	set{ currentEditionType = value; }
        }

		public int CurrentNodeIndex
		{
			get { return currentNodeIndex; }
			set { currentNodeIndex = value; }
		}

		#endregion

		#region component designer generated code

		/// <summary>
		/// Created in InitializeComponent and disposed together with the control.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region public methods
		/// <summary>
		/// Sets only HotTracking. No controller, handlers or image list exist afterwards, so Load
		/// and Reload cannot be used on a view built this way.
		/// </summary>
		public ITreeViewView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The controller must exist before InitializeTreeViewView runs. That method asks the
		/// controller to initialize its data table, takes its font, and lets ResetImageList read
		/// the image size and program directory from it.
		/// </summary>
		public ITreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			CurrentChartType = ChartTypes.AvailableWebsites;

			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;

			treeViewController = new TreeViewController.ITreeViewController(tableName, suitestatusbar, currentmodule);

            treeViewController.SetChartTypeID();

			InitializeTreeViewView();
			InitializeToolTip();
		}

		/// <summary>
		/// Stores the tables first, because the controller is created from categoriesDataTable and
		/// chartTypesDataTable; the remaining steps follow the shorter constructor.
		/// </summary>
		public ITreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule,
							 Form mdiparent,
							 DataTable categoriesdatatable, DataTable categoryitemsdatatable,
							 DataTable websitesdatatable, DataTable charttypesdatatable)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			CurrentChartType = ChartTypes.AvailableWebsites;

			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;

			mdiParent = mdiparent;

			categoriesDataTable = categoriesdatatable;
			categoryItemsDataTable = categoryitemsdatatable;
			websitesDataTable = websitesdatatable;
			chartTypesDataTable = charttypesdatatable;

			treeViewController = new TreeViewController.ITreeViewController(tableName, suitestatusbar, currentmodule, mdiParent, categoriesDataTable, chartTypesDataTable);

			treeViewController.SetChartTypeID();

			InitializeTreeViewView();
			InitializeToolTip();
		}


		/// <summary>
		/// Drops the references to the shared tables and the formatter before the base control is
		/// disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				commonFormatFunctions = null;
				
				columns = null;
				columnsDataTable = null;

				categoryItemsDataTable = null;

				categoriesDataTable = null;
				categoryItemsDataTable = null;
				chartTypesDataTable = null;
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Public so constructors and subclasses can call it; it only creates the components
		/// container and turns on hot tracking.
		/// </summary>
		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.HotTracking = true;
		}

		/// <summary>
		/// Builds the tree without clearing it first. For each root category item (parent ID 0,
		/// sorted by name), LoadCategoryItems adds that root's direct subcategories. The root
		/// itself is added through the parent lookup in addTreeNode or, when it has no
		/// subcategories, directly. A second call creates no duplicates, since addTreeNode reuses
		/// any node found by name and ID.
		/// </summary>
		public virtual void Load()
		{
			// Docking is turned off here, undoing the DockStyle.Fill set by
			// InitializeTreeViewView.
			this.Dock = DockStyle.None;
            
			// A fresh image list drops every custom image key left from earlier loads.
			ResetImageList();

			// Initialize variable values
			InitializeVariables();

            SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();

			// The website category is looked up by name; the loop below works on its item rows.
			int categoryID = treeViewController.getCategoryID("WEBSITES");
			categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);

			DataRow[] categoryItemDataRows = categoryItemsDataTable.Select(categoryItems.FIELD_CATEGORYITEMPARENTID + " = 0", categoryItems.FIELD_CATEGORYITEMNAME);
			if(categoryItemDataRows != null
				&& categoryItemDataRows.Length > 0)
			{
				foreach(DataRow categoryItemDataRow in categoryItemDataRows)
				{
					int categoryItemParentID = Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
					LoadCategoryItems(categoryItemParentID);
				}
			}

			// New rows are disallowed on the bound table and on the data view after loading.
			SetAllowNew(false);
		}

		/// <summary>
		/// The chart index is stored first, so undo headers written after loading carry it.
		/// </summary>
		public virtual void Load(int chartindex)
		{
			CurrentChartIndex = chartindex;
			Load();
		}

		/// <summary>
		/// Rebuilds from fresh data while keeping which root nodes were open. The expanded or
		/// selected roots are saved and the nodes removed. The cached category, link and website
		/// tables are set to null here and in the controller, so they are read again. The roots are
		/// then reloaded between BeginUpdate and EndUpdate, and expansion is restored by matching
		/// node text.
		/// </summary>
		public virtual void Reload()
		{
			if(treeViewController != null)
			{
				treeViewController.setCursor(Cursors.WaitCursor, "Loading tree ... ");
			}

			TreeNode[] expandedTreeNodes;
			expandedTreeNodes = GetExpandedTreeNodes();

			this.BeginUpdate();
            Nodes.Clear();
            // Mono's tree keeps a selected node taken away with its parent as SelectedNode, where
            // .NET's has none left once its nodes are cleared.
            SelectedNode = null;

			this.moduleItemCategoryItemsDataTable = null;

			this.categoryItemsDataTable = null;
			if(treeViewController != null)
			{
				treeViewController.categoryItemsDataTable = null;
			}

			this.websitesDataTable = null;
			if(treeViewController != null)
			{
				treeViewController.websitesDataTable = null;
			}

			SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();

			int categoryID = treeViewController.getCategoryID("WEBSITES");
			categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);

			// Convert(..., 'System.Int32') makes both comparisons numeric whatever the column
			// type, so only roots of the website category are loaded.
			DataRow[] categoryItemDataRows 
                = categoryItemsDataTable.Select("Convert("
                    + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID
                    + " and Convert(" 
                                + categoryItems.FIELD_CATEGORYITEMPARENTID 
                                + ", 'System.Int32') = 0", 
                                    categoryItems.FIELD_CATEGORYITEMNAME);
            
			if(categoryItemDataRows != null
				&& categoryItemDataRows.Length > 0)
			{
				foreach(DataRow categoryItemDataRow in categoryItemDataRows)
				{
					int categoryItemParentID = Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
					LoadCategoryItems(categoryItemParentID);
				}
			}
			this.EndUpdate();

			// Expanding a restored category raises treeView_AfterExpand for it.
			SetExpandedTreeNodes(expandedTreeNodes);

			if(treeViewController != null)
			{
				treeViewController.setCursor(Cursors.Default, "");
			}
		}

		/// <summary>
		/// Returns the root nodes that are expanded or selected, in tree order; deeper nodes are
		/// reached later through these roots' Nodes. The first pass fills a root-sized array, and
		/// the second copies the filled slots into an exact-size array. Example: with three roots,
		/// of which the first and third are open, the result has two entries.
		/// </summary>
		public TreeNode[] GetExpandedTreeNodes()
		{
			TreeNode[] treeNodes = null;

			if(Nodes != null)
			{
				TreeNode[] tmpTreeNodes = new TreeNode[Nodes.Count];
				int tmpCounter = 0;
				foreach(TreeNode treeNode in Nodes)
				{
					if(treeNode.IsExpanded
						|| treeNode.IsSelected)
					{
						tmpTreeNodes[tmpCounter] = treeNode;
						tmpCounter++;
					}
				}

                treeNodes = new TreeNode[tmpCounter];
				int treeNodesCounter = 0;
				foreach(TreeNode tmpTreeNode
					in tmpTreeNodes)
				{
					if(tmpTreeNode != null)
					{
						treeNodes[treeNodesCounter] = tmpTreeNode;
						treeNodesCounter++;
					}
				}
			}
			return treeNodes;
		}

		/// <summary>
		/// Takes each root now in the tree and looks for a saved node with the same text that was
		/// expanded. On a match it expands the live root and walks the saved node's children to
		/// reopen them by name. The array must not be null.
		/// </summary>
		public void SetExpandedTreeNodes(TreeNode[] treeNodes)
		{
            foreach(TreeNode treeNode in Nodes)
            {
				TreeNode currentTreeNode = treeNode;
				
                if(currentTreeNode.IsExpanded)
                {
                	currentTreeNode.Expand();
                }

				foreach(TreeNode tmpTreeNode in treeNodes)
				{
					if(tmpTreeNode != null)
					{
						if(tmpTreeNode.IsExpanded)
						{
							if(tmpTreeNode.Text == currentTreeNode.Text)
							{
								currentTreeNode.Expand();

								foreach(TreeNode childTreeNode in tmpTreeNode.Nodes)
								{
									SetExpandedTreeNodes(childTreeNode);
								}
							}

						}
					}
				}
            }
		}

		/// <summary>
		/// Walks a saved subtree two levels at a time. Each expanded saved node is reopened by its
		/// text through ExpandTreeNodes, with its selection state passed along so the match is
		/// selected again.
		/// </summary>
		public void SetExpandedTreeNodes(TreeNode treeNode)
		{
			if(treeNode != null)
			{
	            if(treeNode.IsExpanded)
	            {
	            	ExpandTreeNodes(treeNode.Text, treeNode.IsSelected);
	            }
	
				foreach(TreeNode childTreeNode in treeNode.Nodes)
				{
					if(childTreeNode != null)
		            {
		            	if(childTreeNode.IsExpanded)
		            	{
							ExpandTreeNodes(childTreeNode.Text, childTreeNode.IsSelected);
		            	}

						foreach(TreeNode grandChildTreeNode in childTreeNode.Nodes)
						{
							SetExpandedTreeNodes(grandChildTreeNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Expands the root nodes whose text appears in names; children are not searched.
		/// </summary>
		public void SetExpandedTreeNodes(string[] names)
		{
			foreach(TreeNode treeNode in Nodes)
			{
				foreach(string name in names)
				{
					if(treeNode.Text == name)
					{
						treeNode.Expand();
					}
				}
			}
		}

		/// <summary>
		/// Expands every root-level or child-level node whose text equals the name, selects it if
		/// asked, and opens its ancestors. Below the child level it hands over to the recursive
		/// overload. Text is the only key, so nodes with the same name all open. An empty or null
		/// name does nothing.
		/// </summary>
		public void ExpandTreeNodes(string treeNodeName, bool isSelected)
		{
			if(!string.IsNullOrEmpty(treeNodeName))
			{
				foreach(TreeNode treeNode in Nodes)
				{
					if(treeNode.Text == treeNodeName)
					{
						treeNode.Expand();

						if(isSelected)
						{
							SelectedNode = treeNode;
						}
						
						ExpandParentTreeNodes(treeNode);
					}
					else
					{
						foreach(TreeNode childTreeNode in treeNode.Nodes)
						{
							if(childTreeNode != null)
					        {
			            		if(childTreeNode.Text == treeNodeName)
				            	{
				            		childTreeNode.Expand();
				            		
									if(isSelected)
									{
										SelectedNode = childTreeNode;
									}

									ExpandParentTreeNodes(childTreeNode);
				            	}
					            ExpandTreeNodes(childTreeNode, treeNodeName, childTreeNode.IsSelected);
					     	}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Searches the children of the given node for the name, expands the node and each match,
		/// and selects the match if asked. It then repeats the search one level further down.
		/// </summary>
		public void ExpandTreeNodes(TreeNode treeNode, string treeNodeName, bool isSelected)
		{
			if(!string.IsNullOrEmpty(treeNodeName))
			{
				foreach(TreeNode childTreeNode in treeNode.Nodes)
				{
					if(childTreeNode.Text == treeNodeName)
					{
						treeNode.Expand();
						childTreeNode.Expand();
						if(isSelected)
						{
							SelectedNode = childTreeNode;
						}
					}
					
					foreach(TreeNode grandChildTreeNode in treeNode.Nodes)
					{
						ExpandTreeNodes(grandChildTreeNode, treeNodeName, grandChildTreeNode.IsSelected);
					}
				}
			}
		}

		/// <summary>
		/// Expands each ancestor from the parent up to the root so the node becomes reachable; a
		/// root node has nothing to expand.
		/// </summary>
		public void ExpandParentTreeNodes(TreeNode treeNode)
		{
			if(treeNode != null)
			{
				if(treeNode.Parent != null)
				{
					TreeNode parentTreeNode = treeNode.Parent;
					if(parentTreeNode != null)
					{
						do
						{
							parentTreeNode.Expand();
							
							parentTreeNode = parentTreeNode.Parent;
							
						}while(parentTreeNode != null);
					}
				}
			}
		}

		/// <summary>
		/// Loads without website children; websites are added when a category is expanded.
		/// </summary>
		public virtual void LoadCategoryItems(int categoryItemParentID)
		{
			try
			{
				bool addChildTreeNodes = false;
				LoadCategoryItems(categoryItemParentID, addChildTreeNodes);
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				string stackTrace = ex.StackTrace;
			}
		}

		/// <summary>
		/// Adds the category items whose parent is categoryItemParentID, ordered by parent ID and
		/// then name. When there are none, the item with that ID is added itself. Example: root 5
		/// with subcategories 7 and 9 adds 7 and 9, each placed under 5, which addTreeNode creates
		/// first if it is missing; root 5 with no subcategories adds just 5. An ID of 0 selects
		/// every root. An error ends the load without a message.
		/// </summary>
		public virtual void LoadCategoryItems(int categoryItemParentID, bool addChildTreeNodes)
		{
			try
			{
            	int categoryID = 0;
            	
            	if(treeViewController != null)
            	{
            		// Without a controller the category ID stays 0.
            		categoryID = treeViewController.getCategoryID("Websites");
            	}
            	
                QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems categoryItems
                    = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems();
                
				// The cached table is reused between calls; it is read again only when it is
				// missing or has no columns yet.
				if(categoryItemsDataTable == null
					|| categoryItemsDataTable.Columns.Count == 0)
				{
					categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
				}

				if(categoryItemsDataTable != null)
				{
					string sortOrder
						= categoryItems.FIELD_CATEGORYITEMPARENTID + "," + categoryItems.FIELD_CATEGORYITEMNAME;

		            DataRow[] categoryItemDataRows 
		            	= categoryItemsDataTable.Select(categoryItems.FIELD_CATEGORYITEMCATEGORYID + " = " + categoryID
		            								  + " AND "
		            								  + categoryItems.FIELD_CATEGORYITEMPARENTID + " = " + categoryItemParentID,
		            								  sortOrder);
		            
					if(categoryItemDataRows != null
						&& categoryItemDataRows.Length > 0)
					{
						foreach(DataRow categoryItemDataRow in categoryItemDataRows)
						{
						    addTreeNode(categoryItemDataRow, addChildTreeNodes);
						}
					}
					else
					{
			            DataRow[] rootCategoryItemDataRows 
			            	= categoryItemsDataTable.Select(categoryItems.FIELD_CATEGORYITEMCATEGORYID + " = " + categoryID
			            								  + " AND "
			            								  + categoryItems.FIELD_CATEGORYITEMID + " = " + categoryItemParentID,
			            								  sortOrder);
						if(rootCategoryItemDataRows != null
							&& rootCategoryItemDataRows.Length > 0)
						{
							foreach(DataRow rootCategoryItemDataRow in rootCategoryItemDataRows)
							{
							    addTreeNode(rootCategoryItemDataRow, addChildTreeNodes);
							}
						}
					}
				}
				categoryItems = null;
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				string stackTrace = ex.StackTrace;
			}
		}

		/// <summary>
		/// Creates the node for one category item row, or reuses the one already in the tree, and
		/// attaches it under its parent, creating missing ancestors on the way. It returns true
		/// whenever the placement step finishes without an exception, whether or not a node was
		/// attached. An exception before placement is logged and gives false.
		/// </summary>
		private bool addTreeNode(DataRow categoryItemDataRow, bool addChildTreeNodes)
		{
			bool rowValid = false;
			
			TreeNode currentTreeNode = null;
			
			if(commonFormatFunctions == null)
			{
				commonFormatFunctions = new CommonFormatFunctions();
			}

			if(categoryItemDataRow != null)
			{
				try
				{
					SystemUserDAO.CategoryItems categoryItems
						= new SystemUserDAO.CategoryItems();
					
					// The row's own table is adopted when none is cached, so the parent lookups
					// below have a table to search.
					if(this.categoryItemsDataTable == null)
					{
						this.categoryItemsDataTable = categoryItemDataRow.Table;
					}

					// The flag is read as text. "True" and "False" parse, while an empty value
					// throws FormatException, which the outer catch logs.
					bool categoryItemIsDeleted = Convert.ToBoolean(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMISDELETED].ToString());

					if(!categoryItemIsDeleted)
					{
						
						#region get category item data
						int categoryItemID = 0;
						if(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID] != null)
						{
							categoryItemID = Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
						}
						
						string categoryItemName = "";
						if(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME] != null)
						{
							categoryItemName = commonFormatFunctions
												.FormatStringForDisplay(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
						}
						
						string categoryItemDescription = "";
						if(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION] != null)
						{
							categoryItemDescription = commonFormatFunctions
												.FormatStringForDisplay(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION].ToString());
						}
						
						string categoryItemEmbeddedImage = "";
						if(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE] != null)
						{
							categoryItemEmbeddedImage = categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
						}

						string categoryItemImageFileName = "";
						if(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME] != null)
						{
							categoryItemImageFileName = categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
						}

						#endregion

						// Searches the whole tree by node name, then by upper-cased table name and
						// ID, so TABLE_NAME must be upper case to match. A node found here is
						// reused and does not get a second placeholder.
						currentTreeNode = GetTreeNode(Nodes, categoryItems.TABLE_NAME, categoryItemName, categoryItems.FIELD_CATEGORYITEMID, categoryItemID);
						
						if(currentTreeNode == null)
						{
							// Category nodes use the folder icons unless the row carries an image
							// of its own.
							currentTreeNode = CreateTreeNode(categoryItemDataRow, categoryItemName, categoryItemDescription, categoryItemEmbeddedImage, categoryItemImageFileName, true);

							if(addChildTreeNodes)
							{
								// When children are requested, the websites are added now and the
								// row is flagged, so a later expansion does not add them again.
								rowValid = AddWebsitesTreeNodeByCategoryItem(currentTreeNode, Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()));
							}
							else
							{
								// When children are not loaded now, a category with subcategories
								// or undeleted websites gets one placeholder child with empty text,
								// so the tree draws an expand button. treeView_AfterExpand removes
								// the first child before adding the real websites, so the
								// placeholder must be the first child added to this node.
								bool haveChildren = false;

                                // Direct subcategories of this item, compared as integers.
                                DataRow[] childCategoryItemRows
                                    = categoryItemsDataTable.Select("Convert("
									            		+ categoryItems.FIELD_CATEGORYITEMPARENTID
                                                        + ", 'System.Int32') = "
                                                        + categoryItemID
									            		);
                                
                                QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites
                                    websites
                                    = new SystemUserDAO.Websites();
                                
                                bool showDeleted = false;
                                
                                int websiteCount = 0;
                                // Runs one website query per new category node, only to count the
                                // websites; the table is dropped right after.
                                DataTable websitesDataTable = websites.LoadByCategoryItem(categoryItemID, showDeleted);
                                if(websitesDataTable != null)
                                {
                                    websiteCount = websitesDataTable.Rows.Count;
                                }
                                websitesDataTable = null;
				            	// Counts only websites that are not deleted, so a category holding
				            	// nothing but deleted websites shows no expand button.
				            	if((childCategoryItemRows != null
				            		&& childCategoryItemRows.Length > 0)
				            		|| websiteCount > 0)
				            	{
				            		haveChildren = true;
				            	}

								if(haveChildren)
								{
									string currentTreeNodeText = "";
									string currentTreeNodeToolTipText = "";
									string currentTreeNodeEmbeddedImage = "";
									string currentTreeNodeImageFileName = "";
									bool currentTreeNodeUseDefaultImage = true;

					                // The placeholder is built from the category's own row, so it
					                // has the Tag that SetNodeImages and RemoveNodeImages need.
					                // Its empty name never matches a lookup by a non-empty name.
					                TreeNode tmpTreeNode = CreateTreeNode(categoryItemDataRow,
					        		    								  currentTreeNodeText,
					        		    								  currentTreeNodeToolTipText,
					        		    								  currentTreeNodeEmbeddedImage,
					        		    								  currentTreeNodeImageFileName,
					        		    								  currentTreeNodeUseDefaultImage);

					                try
					                {
					            		if(tmpTreeNode != null)
						                {
											currentTreeNode.Nodes.Add(tmpTreeNode);
										}
					                }
									catch(Exception ex)
									{
										string message = ex.Message;
										string stackTrace = ex.StackTrace;

										rowValid = false;
									}
								}
							}
						}
					}
					else
					{
						// A deleted row gets no node but still counts as handled.
						rowValid = true;
					}

					try
					{
						// Convert.ToInt32 on a DBNull parent value throws InvalidCastException,
						// which the catch below turns into false.
						int categoryItemParentID = Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMPARENTID]);
						
			            // Parent 0 marks a root.
			            if(categoryItemParentID == 0)
			            {
			            	if(Nodes != null)
			            	{
				            	// A node already in the tree (found again by GetTreeNode) is not
				            	// placed a second time: the framework refuses a node in two places.
				            	if(currentTreeNode != null && currentTreeNode.TreeView == null)
					            {
									Nodes.Add(currentTreeNode);
								}
			            	}
						}
			            else
			            {
							string currentCategoryItemParentName = "";
							// The parent's display name is needed because GetTreeNode searches by
							// node name before it checks the ID.
							DataRow currentCategoryItemParentDataRow = categoryItems.Find(categoryItemsDataTable, categoryItemParentID);
							if(currentCategoryItemParentDataRow != null)
							{
								currentCategoryItemParentName
					            	= commonFormatFunctions
					            			.FormatStringForDisplay(currentCategoryItemParentDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
							}


							if(treeViewController != null)
							{
					            TreeNode currentCategoryItemParentTreeNode = GetTreeNode(Nodes, categoryItems.TABLE_NAME, currentCategoryItemParentName, categoryItems.FIELD_CATEGORYITEMID, categoryItemParentID);
					            
					            if(currentCategoryItemParentTreeNode != null)
					            {
					            	if(currentTreeNode != null && currentTreeNode.TreeView == null)
						            {
										currentCategoryItemParentTreeNode.Nodes.Add(currentTreeNode);
									}
					            }
					            else
					            {
					            	// The missing parent is added first, which recursively places
					            	// its own ancestors, and is then looked up again by ID through
					            	// the controller. Example: category 9 under 7 under root 5,
					            	// with none shown yet, adds 5 at the root, then 7 under 5,
					            	// then 9 under 7.
					            	addTreeNode(currentCategoryItemParentDataRow, addChildTreeNodes);
					            	currentCategoryItemParentTreeNode = treeViewController.FindTreeNode(Nodes, categoryItemParentID);
					            	
					            	if(currentCategoryItemParentTreeNode != null && currentCategoryItemParentTreeNode.Nodes != null)
					            	{
					            		if(currentTreeNode != null && currentTreeNode.TreeView == null)
						            	{
											currentCategoryItemParentTreeNode.Nodes.Add(currentTreeNode);
										}
					            	}
					            }
							}
			            }

						rowValid = true;
					}
					catch(Exception ex)
					{
						string message = ex.Message;
						string stackTrace = ex.StackTrace;

						rowValid = false;
					}
					categoryItems = null;
				}
				catch(Exception Ex)
				{
					errorLogger.LogError(MODULENAME, "addTreeNode(DataRow categoryItemDataRow)", Ex.Message, Ex.StackTrace, Ex);
				}
			}

			return rowValid;
		}

		/// <summary>
		/// A category's websites count as loaded only when its row has the WebsitesAreAdded column
		/// with the value 1. The column is added to the whole table on first use, so rows never
		/// expanded read it as empty, which counts as not loaded.
		/// </summary>
		public bool HaveWebsitesBeenAdded(TreeNode treeNode)
		{
			bool websitesAreAdded = false;
			
			if(treeNode != null)
			{
				DataRow nodeDataRow = (DataRow)treeNode.Tag;
				if(nodeDataRow != null
					&& nodeDataRow.Table.Columns.Contains("WebsitesAreAdded"))
				{
					if(!string.IsNullOrEmpty(nodeDataRow["WebsitesAreAdded"].ToString()))
					{
						if(Convert.ToInt32(nodeDataRow["WebsitesAreAdded"].ToString()) == 1)
						{
							websitesAreAdded = true;
						}
					}
				}
			}
			
			return websitesAreAdded;
		}
		
		/// <summary>
		/// Appends the category's website nodes after its current children and sets the row's
		/// WebsitesAreAdded column. The flag lives on the row, so any node tagged with the same
		/// row, the placeholder included, reads as loaded too. If the node has no row, the websites
		/// may already be attached when the cast fails; the result is then false and no flag is
		/// set.
		/// </summary>
		public bool AddWebsitesTreeNodeByCategoryItem(TreeNode treeNode, int categoryItemID)
		{
			bool websitesAreAdded = false;

			TreeNode[] websiteTreeNodes = GetWebsitesTreeNodeByCategoryItem(categoryItemID);

			DataRow nodeDataRow;
			
			try
			{
				if(websiteTreeNodes != null)
				{
					treeNode.Nodes.AddRange(websiteTreeNodes);
				}
				
				nodeDataRow = (DataRow)treeNode.Tag;
				if(!nodeDataRow.Table.Columns.Contains("WebsitesAreAdded"))
				{
					// Columns.Add with only a name creates a string column, so the 1 below is
					// stored as "1". HaveWebsitesBeenAdded parses it back to a number.
					nodeDataRow.Table.Columns.Add("WebsitesAreAdded");
				}
				
				// Set even when there were no websites or the lookup returned null, so an empty
				// category is not queried again on its next expansion.
				nodeDataRow["WebsitesAreAdded"] = 1;
				
				websitesAreAdded = true;
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				string stackTrace = ex.StackTrace;
				
				websitesAreAdded = false;
			}
			
			return websitesAreAdded;
		}
		
		/// <summary>
		/// Removes the children whose row table is WEBSITE and leaves subcategories in place.
		/// WebsitesAreAdded is not cleared, so HaveWebsitesBeenAdded still reports true afterwards.
		/// The result is true once the loop ends.
		/// </summary>
		public bool RemoveWebsitesTreeNodeByCategoryItem(TreeNode treeNode)
		{
			bool websitesAreRemoved = false;
			
			foreach(TreeNode childTreeNode in treeNode.Nodes)
			{
				if(childTreeNode != null)
				{
					DataRow nodeDataRow = (DataRow)childTreeNode.Tag;

					string tableName = nodeDataRow.Table.TableName;
					
					switch(tableName.ToUpper())
					{
						case "WEBSITE":
						{
							treeNode.Nodes.Remove(childTreeNode);
							break;
						}
					}
				}
			}
			
			websitesAreRemoved = true;
			
			return websitesAreRemoved;
		}
		
		/// <summary>
		/// True when GetTreeNode finds a node with that name, table and ID anywhere under the
		/// collection.
		/// </summary>
		public bool IsExistingTreeNode(TreeNodeCollection nodes, string tableName, string text, string idFieldName, int id)
		{
			bool isValid = false;
			
			TreeNode treeNode = GetTreeNode(nodes, tableName, text, idFieldName, id);
			
			if(treeNode != null)
			{
				isValid = true;
			}
			
			return isValid;
		}
		
		/// <summary>
		/// The same check over a plain array, looking only at its entries and skipping null slots.
		/// </summary>
		public bool IsExistingTreeNode(TreeNode[] nodes, string tableName, string text, string idFieldName, int id)
		{
			bool isValid = false;
			
			TreeNode treeNode = GetTreeNode(nodes, tableName, text, idFieldName, id);
			
			if(treeNode != null)
			{
				isValid = true;
			}
			
			return isValid;
		}
		
		/// <summary>
		/// TreeNodeCollection.Find matches node Name at every depth, and CreateTreeNode sets Name
		/// equal to Text. Nodes from AddRow(int, int, int) have no Name and are not found, and a
		/// node renamed by UpdateTreeNode is still found under its old text. Among the matches, the
		/// first whose upper-cased table name equals tableName and whose ID field converts to id is
		/// returned; otherwise the result is null.
		/// </summary>
		public TreeNode GetTreeNode(TreeNodeCollection nodes, string tableName, string text, string idFieldName, int id)
		{
			TreeNode retTreeNode = null;
			
			if(nodes != null)
			{
				bool searchAllChildren = true;
				
				TreeNode[] tmpTreeNodes = nodes.Find(text, searchAllChildren);
				if(tmpTreeNodes != null
					&& tmpTreeNodes.Length > 0)
				{
					foreach(TreeNode tmpTreeNode
						in tmpTreeNodes)
					{
						DataRow rowData = (DataRow)tmpTreeNode.Tag;
						
						if(rowData.Table.TableName.ToUpper() == tableName)
						{
							int rowID = Convert.ToInt32(rowData[idFieldName].ToString());
							if(rowID == id)
							{
								retTreeNode = tmpTreeNode;
								break;
							}
						 }
					}
				}
			}
			
			return retTreeNode;
		}
		
		/// <summary>
		/// Scans only the array's own entries, not their children, and skips null slots. As in the
		/// collection overload, the table name is compared upper-cased, so callers must pass it in
		/// upper case.
		/// </summary>
		public TreeNode GetTreeNode(TreeNode[] nodes, string tableName, string text, string idFieldName, int id)
		{
			TreeNode retTreeNode = null;
			
			if(nodes != null)
			{
				foreach(TreeNode tmpTreeNode in nodes)
				{
					if(tmpTreeNode != null)
					{
						DataRow rowData = (DataRow)tmpTreeNode.Tag;
						
						if(rowData.Table.TableName.ToUpper() == tableName)
						{
							int rowID = Convert.ToInt32(rowData[idFieldName].ToString());
							if(rowID == id)
							{
								retTreeNode = tmpTreeNode;
								break;
							}
						 }
					}
				}
			}
			
			return retTreeNode;
		}

		/// <summary>
		/// Builds the website nodes for one category item, sorted by website name. A website is left
		/// out when its own row is deleted, or when its link row for this module and category is
		/// deleted. Returns null when nothing qualifies or on any error, and callers treat null as
		/// having no websites.
		/// </summary>
		public virtual TreeNode[] GetWebsitesTreeNodeByCategoryItem(int categoryItemID)
		{
			TreeNode[] treeNodes = null;

			try
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				
				SystemUserDAO.Websites websites
					= new SystemUserDAO.Websites();

				SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems
					= new SystemUserDAO.ModuleItemCategoryItems();

				bool websiteIsDeleted = false;

				string sortOrder 
					= websites.FIELD_WEBSITENAME;

				// Websites of this category item, loaded with showDeleted false, then filtered
				// again below by the link's category item ID as an integer and sorted by website
				// name.
				DataTable moduleItemCategoryItemsDataTable 
					= websites.LoadByCategoryItem(categoryItemID, false);
				
				DataRow[] websiteDataRows 
					= moduleItemCategoryItemsDataTable.Select("Convert(" 
																+ websites.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID
																+ ", 'System.Int32') = "
															  	+ categoryItemID, sortOrder);

				if(websiteDataRows != null
					&& websiteDataRows.Length > 0)
				{
					// Sized to the number of matching rows. The counter advances only for websites
					// that are kept, so deleted ones leave trailing null slots, which
					// cleanTreeNode removes. Example: 5 rows with 2 deleted fill the first 3 slots
					// and end as 3 nodes.
					treeNodes = new System.Windows.Forms.TreeNode[websiteDataRows.Length];
					
					int treeNodeCounter = 0;

					// The link rows are read once per view for the current module. currentModule
					// must be set here; otherwise the exception makes the method return null.
					if(this.moduleItemCategoryItemsDataTable == null)
					{
						this.moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModule(currentModule.currentModuleID);
					}
					foreach(DataRow websiteDataRow in websiteDataRows)
					{
						// The website's own flag, read as text; a link row found below can still
						// exclude the website.
						websiteIsDeleted = Convert.ToBoolean(websiteDataRow[websites.FIELD_WEBSITEISDELETED].ToString());

						if(!websiteIsDeleted)
						{
							// The row's own link to this category, not the first one of the website there
							// (an earlier link may have been deleted).
							int moduleItemCategoryItemID = Convert.ToInt32(websiteDataRow[websites.FIELD_MODULEITEMCATEGORYITEMID].ToString());
							DataRow moduleItemCategoryItemDataRow = moduleItemCategoryItems.Find(this.moduleItemCategoryItemsDataTable, moduleItemCategoryItemID);
							if(moduleItemCategoryItemDataRow != null)
							{
								websiteIsDeleted = Convert.ToBoolean(moduleItemCategoryItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
							}
						}

						if(!websiteIsDeleted)
						{
							string websiteName 
								= commonFormatFunctions.FormatStringForDisplay(websiteDataRow[websites.FIELD_WEBSITENAME].ToString());
							string websiteDescription
								= commonFormatFunctions.FormatStringForDisplay(websiteDataRow[websites.FIELD_WEBSITEDESCRIPTION].ToString());
							string websiteEmbeddedImage
								= websiteDataRow[websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
							
							// The node starts with the default website icon. SetNodeImages, which
							// runs after expansion, reads the embedded image from the row and
							// replaces the icon.
							websiteEmbeddedImage = "";
							string websiteImageFileName = "";

							// false selects the website icons 3 and 4.
							TreeNode childTreeNode 
				                = CreateTreeNode(
				        		    websiteDataRow,
				        		    websiteName,
				        		    websiteDescription,
				        		    websiteEmbeddedImage,
				        		    websiteImageFileName,
								    false);

							try
							{
							    // A second website with the same name and ID is not stored. Its
							    // slot stays null, but the counter still advances.
							    if(!IsExistingTreeNode(treeNodes, websiteDataRow.Table.TableName, websiteName, websites.FIELD_WEBSITEID, 
					                Convert.ToInt32(websiteDataRow[websites.FIELD_WEBSITEID].ToString())))
								    treeNodes[treeNodeCounter] = childTreeNode;
							}
				            catch(Exception ex)
				            {
				                string message = ex.Message;
				                string stackTrace = ex.StackTrace;
				            }
							treeNodeCounter++;
						}
					}
				}
				commonFormatFunctions = null;

				websites = null;

				// Compacts the array; the result is null when no node was kept.
				treeNodes = cleanTreeNode(treeNodes);
				
				return treeNodes;
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				string stackTrace = ex.StackTrace;
				
				return null;
			}
		}

		/// <summary>
		/// Copies the non-null entries, in order, into an exact-size array. Example: [a, null, b,
		/// null, null] becomes [a, b]. Returns null for a null array or one holding no nodes, never
		/// an empty array.
		/// </summary>
		private TreeNode[] cleanTreeNode(TreeNode[] treeNodes)
		{
			TreeNode[] retTreeNodes = null;

			int numberOfCorrectRows = getTreeNodeCount(treeNodes);
			if(numberOfCorrectRows > 0)
			{
				retTreeNodes = new TreeNode[numberOfCorrectRows];
				int retTreeNodeRowCounter = 0;

				foreach(TreeNode treeNode in treeNodes)
				{
					if(treeNode != null)
					{
						retTreeNodes[retTreeNodeRowCounter] = treeNode;
						retTreeNodeRowCounter++;
					}
				}
			}
			return retTreeNodes;
		}

		/// <summary>
		/// Counts the non-null entries; 0 for a null array.
		/// </summary>
		private int getTreeNodeCount(TreeNode[] treeNodes)
		{
			int count = 0;
			
			if(treeNodes != null)
			{
				foreach(TreeNode treeNode in treeNodes)
				{
					if(treeNode != null)
					{
						count++;
					}
				}
			}
			
			return count;
		}

		/// <summary>
		/// Builds an unattached node whose Tag is the row and whose Name equals its text, so
		/// GetTreeNode can find it by key. The node is returned even if setting the image fails
		/// partway.
		/// </summary>
		public virtual TreeNode CreateTreeNode(DataRow dataRow, string text, string toolTipText, string embeddedImage, string imageFileName, bool useDefaultImage)
		{
			TreeNode treeNode = new TreeNode();
			try
			{
				treeNode.Text = text;
				treeNode.Name = text;
				treeNode.Tag = dataRow;
				treeNode.ToolTipText = toolTipText;

				treeNode = SetTreeNodeImage(treeNode, embeddedImage, imageFileName, useDefaultImage);

                return treeNode;
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				string stackTrace = ex.StackTrace;
				return treeNode;
			}
		}		

		/// <summary>
		/// Starts the node on its default folder or website indexes, then tries a custom picture. A
		/// non-empty embedded image is decoded; otherwise a non-blank file name is loaded, prefixed
		/// by the controller's program directory when it starts with "/". If the file cannot be
		/// read as an image, the name is tried through EncodeResource instead. Any picture obtained
		/// is appended to the image list under a new key and shown through ImageKey.
		/// </summary>
		public virtual TreeNode SetTreeNodeImage(TreeNode treeNode, string embeddedImage, string imageFileName, bool useDefaultImage)
		{
			try
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

				if(treeNode != null)
				{
					treeNode = SetDefaultTreeNodeImage(treeNode, useDefaultImage);
				}

				Image image = null;
                if(embeddedImage != "")
                {
                    image = commonFormFunctions.GetDecodedImage(embeddedImage);
                }
                else
                {
					if(imageFileName.Trim() != "")
					{
						string imageDirectory = "";
						if(treeViewController != null)
						{
							if(imageFileName.StartsWith("/"))
							{
								imageDirectory = treeViewController.programDirectory;
							}
						}

                        try
                        {
                            // A path not starting with "/" is used as given, so Image.FromFile
                            // resolves it against the working directory.
                            image = Image.FromFile(imageDirectory + imageFileName);
                        }
                        catch(System.ArgumentException ex)
                        {
                            embeddedImage = commonFormFunctions.EncodeResource(imageFileName, "System.Image");
                            image = commonFormFunctions.GetDecodedImage(embeddedImage);
                            errorLogger.LogError(MODULENAME, "SetTreeNodeImage()", ex.Message, ex.StackTrace, ex);
                        }
                        catch(System.NotSupportedException ex)
                        {
                            embeddedImage = commonFormFunctions.EncodeResource(imageFileName, "System.Image");
                            image = commonFormFunctions.GetDecodedImage(embeddedImage);
                            errorLogger.LogError(MODULENAME, "SetTreeNodeImage()", ex.Message, ex.StackTrace, ex);
                        }
                        catch(Exception ex)
                        {
                            errorLogger.LogError(MODULENAME, "SetTreeNodeImage()", ex.Message, ex.StackTrace, ex);
                        }
					}
                }
                
                if(image != null)
                {
                    try
                    {
                        if(currentImageList != null)
                        {
                            if(currentImageList.Images != null)
                            {
                                currentImageList.Images.Add(image);
                                // The key joins the node text and the new image's index, e.g.
                                // "News-6" for the seventh image, so repeated adds for the same
                                // node get distinct keys.
                                string key = treeNode.Text + "-" + (currentImageList.Images.Count-1);
                                currentImageList.Images.SetKeyName(currentImageList.Images.Count-1, key);
                                if(treeNode != null)
                                {
                                    treeNode.ImageKey = key;
                                    treeNode.SelectedImageKey = key;
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        string message = ex.Message;
                        string stackTrace = ex.StackTrace;
                        
                        // If adding the picture fails, the node regains its default indexes.
                        if(treeNode != null)
                        {
                            treeNode = SetDefaultTreeNodeImage(treeNode, useDefaultImage);
                        }
                    }
                }
				commonFormFunctions = null;
				return treeNode;
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				string stackTrace = ex.StackTrace;

				return treeNode;
			}
		}
		
		/// <summary>
		/// The indexes follow the order ResetImageList loads. 1 and 2 are the closed and open
		/// folder for categories; 3 and 4 are the hoop icon for websites. The second index of each
		/// pair is shown while the node is selected.
		/// </summary>
		public virtual TreeNode SetDefaultTreeNodeImage(TreeNode treeNode, bool useDefaultImage)
		{
			if(treeNode != null)
			{
				if(useDefaultImage)
				{
					treeNode.ImageIndex = 1;
					treeNode.SelectedImageIndex = 2;
				}
				else
				{
					treeNode.ImageIndex = 3;
					treeNode.SelectedImageIndex = 4;
				}
			}
			
			return treeNode;
		}

		/// <summary>
		/// Removes an appended image by index. Indexes up to 5, and indexes past the end, are left
		/// alone, so the five fixed images from ResetImageList stay. Removing shifts later images
		/// down, which is why nodes refer to custom images by key. The result is true whenever no
		/// exception occurs.
		/// </summary>
		public bool RemoveImageFromImageList(int imageIndex)
		{
			bool isSuccessful = false;
			
			if(!(imageIndex <= 5 || currentImageList.Images.Count <= imageIndex))
			{
				currentImageList.Images.RemoveAt(imageIndex);
			}
			isSuccessful = true;

			return isSuccessful;
		}

		/// <summary>
		/// Removes an image by key. An empty key does nothing, and a key not in the list leaves the
		/// list unchanged. The result is true whenever no exception occurs.
		/// </summary>
		public bool RemoveImageFromImageList(string imageKey)
		{
			bool isSuccessful = false;
			
			if(!string.IsNullOrEmpty(imageKey))
			{
				currentImageList.Images.RemoveByKey(imageKey);
			}
			isSuccessful = true;

			return isSuccessful;
		}

		/// <summary>
		/// For a category row, a copy of the matching columns is appended to
		/// categoryItemsDataTable, so later lookups by ID find it; the node itself keeps the
		/// original row. The node goes under the category node with categoryItemID, or at the root
		/// when there is none. Tables other than WEBSITE and CATEGORYITEM give a node with empty
		/// text.
		/// </summary>
		public virtual TreeNode AddTreeNode(DataRow dataRow, int categoryItemID)
		{
			TreeNode treeNode = null;

			if(dataRow != null)
			{
				string text = "";
				string toolTipText = "";
				string imageFileName = "";
				string embeddedImage = "";
				bool useDefaultImage = false;

				string treeNodeTableName = dataRow.Table.TableName;
				switch(treeNodeTableName.ToUpper())
				{
					case "WEBSITE":
						SystemUserDAO.Websites websites 
							= new SystemUserDAO.Websites();

						text = dataRow[websites.FIELD_WEBSITENAME].ToString();
						toolTipText = dataRow[websites.FIELD_WEBSITENAME].ToString();
						embeddedImage = dataRow[websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
						useDefaultImage = false;

						websites = null;

						break;
					case "CATEGORYITEM":
						SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();

						text = dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
						toolTipText = dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
						imageFileName = dataRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
						embeddedImage = dataRow[categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
						useDefaultImage = true;

						// categoryItemsDataTable must already be loaded here; columns the source
						// row lacks keep their defaults in the copy.
						DataRow newCategoryItemDataRow = categoryItemsDataTable.NewRow();
						foreach(DataColumn columnData
							in categoryItemsDataTable.Columns)
						{
							if(dataRow.Table.Columns.Contains(columnData.ColumnName))
							{
								newCategoryItemDataRow[columnData.ColumnName] = dataRow[columnData.ColumnName];
							}
						}

						categoryItemsDataTable.Rows.Add(newCategoryItemDataRow);

						categoryItems = null;

						break;
				}

				// The node is built before placement and is returned even when it is not attached.
				treeNode = CreateTreeNode(dataRow, text, toolTipText, embeddedImage, imageFileName, useDefaultImage);
				// The category node is found through the controller by table name and ID.
				TreeNode treeNodeCategoryItem = treeViewController.FindTreeNode(Nodes, "CATEGORYITEM", categoryItemID);
				if(treeNodeCategoryItem != null)
				{
					// A folder whose websites are not loaded yet (it holds the placeholder child)
					// shows the new one with the others when it is expanded.
					if(HaveWebsitesBeenAdded(treeNodeCategoryItem) || treeNodeCategoryItem.Nodes.Count == 0)
					{
						treeNodeCategoryItem.Nodes.Add(treeNode);
					}
				}
				else
				{
					this.Nodes.Add(treeNode);
				}

			}

			return treeNode;
		}

		/// <summary>
		/// Changes the text, Tag, tooltip and image, but not Name, so GetTreeNode and Find by key
		/// still use the old text. A custom image is appended as a new entry, and the previous one
		/// stays in the list.
		/// </summary>
		public virtual TreeNode UpdateTreeNode(TreeNode treeNode, DataRow dataRow, string text, string toolTipText, string embeddedImage, string imageFileName, bool useDefaultImage)
		{
			if(treeNode != null)
			{
				try
				{
					treeNode.Text = text;
					treeNode.Tag = dataRow;
					treeNode.ToolTipText = toolTipText;

					treeNode = SetTreeNodeImage(treeNode, embeddedImage, imageFileName, useDefaultImage); 
				}
				catch(Exception ex)
				{
					string message = ex.Message;
					string stackTrace = ex.StackTrace;
				}
			}

			return treeNode;
		}

		public virtual void treeView_Resize(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// After a Delete key-up, clears the selection and reselects a root at the position of the
		/// first node in the snapshot left by DeleteTreeNode, or at 0, then drops the snapshot.
		/// SetCurrentRow clamps a position past the end to the last root.
		/// </summary>
		public void treeView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				unselectAllRows();
				if(currentSelectedTreeNodes != null)
				{
					SetCurrentRow(currentSelectedTreeNodes.Length > 0 && currentSelectedTreeNodes[0] != null ? currentSelectedTreeNodes[0].Index : 0);
				}
				
				currentSelectedTreeNodes = null;
			}
			
		}

		/// <summary>
		/// Masks WParam with Keys.KeyCode so modifier bits do not hide the Delete key. Answering No
		/// consumes the key. Answering Yes deletes the selection and sets preProcessMessage before
		/// passing the message on, so the key processing that follows is swallowed. The base
		/// GetDeleteMessage gives an empty prompt, which subclasses override.
		/// </summary>
		public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
		{
			Keys KeyCode = (Keys)(int)msg.WParam & Keys.KeyCode;
			
			if(msg.Msg == WM_KEYDOWN && KeyCode == Keys.Delete)  //User pressed Delete
			{
				string message = GetDeleteMessage();
				
				if(MessageBox.Show(message, "Confirm delete", MessageBoxButtons.YesNo) == DialogResult.No)
				{
                    return true;
				}
				else
				{
					DeleteTreeNode();
			        preProcessMessage = true;
				}
			}
			
			return base.PreProcessMessage(ref msg);
		}

		/// <summary>
		/// Delete is routed to PreProcessMessage unless a delete has just run; in that case the
		/// flag is cleared and the key consumed. Other keys take the normal path.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if(keyData == Keys.Delete)
			{
				if(!preProcessMessage)
				{
					return PreProcessMessage(ref msg);
				}
				else
				{
					preProcessMessage = false;
					return true;
				}
			}
			else
			{
				return base.ProcessCmdKey (ref msg, keyData);
			}
		}

		/// <summary>
		/// Runs on each click. Unless the last press was the right button, it saves whether the
		/// node was open (for treeView_DoubleClick), selects the node under the mouse, reads its
		/// IDs and clears the expand-all and collapse-all flags. Menus are refreshed and the module
		/// activated in every case.
		/// </summary>
		public virtual void treeView_Click(object sender, System.EventArgs e)
		{
			if(currentMouseButton != MouseButtons.Right)
			{
				if(CurrentTreeNode != null)
				{
					this.IsCurrentNodeExpanded = CurrentTreeNode.IsExpanded;
				}
	
				SetCurrentRow();
				
				setCurrentIDs();

                IsAllExpanded = false;
                IsAllCollapsed = false;
			}
			
			EnableMenuItems();

			if(currentModule != null)
			{
				currentModule.EnableEditButtons();
				currentModule.Form_Activate(sender, e);
			}
		}

		/// <summary>
		/// On the AvailableWebsites chart, a website node opens its website chart by website ID, and a
		/// category node opens that category's websites chart by category ID. On other charts the
		/// swatch view opens. The expansion state saved on the preceding click is then put back, so
		/// a double-click opens a chart without also toggling the node.
		/// </summary>
		public virtual void treeView_DoubleClick(object sender, System.EventArgs e)
		{
			ITreeViewView iTreeViewView;
			// Only a sender of exactly the WebsiteTreeViewView type is used as the source tree;
			// any other sender, a subclass included, falls back to this view.
			if(sender.GetType() == System.Type.GetType("QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView.WebsiteTreeViewView"))
			{
				iTreeViewView = (ITreeViewView)sender;
			}
			else
			{
				iTreeViewView = this;
			}

			if(iTreeViewView != null)
			{
				System.Windows.Forms.TreeNode currentTreeNode = iTreeViewView.CurrentTreeNode;
				if(currentTreeNode != null)
				{
					// The branch follows this view's chart type, even when the node comes from the
					// sender.
					switch(this.currentChartType)
					{
						case ITreeViewView.ChartTypes.AvailableWebsites:
							
							DataRow rowData = (DataRow)currentTreeNode.Tag;
							
							string tableName = rowData.Table.TableName;
							switch(tableName.ToUpper())
							{
								case "WEBSITE":
								
									SystemUserDAO.Websites websites 
										= new SystemUserDAO.Websites();
									
									// Parsing the enum from its own number gives back
									// WebsiteChart, so chartTypeNumber is 14.
									int chartTypeNumber 
										= (int)System.Enum.Parse(typeof(ITreeViewView.ChartTypes), ((int)ITreeViewView.ChartTypes.WebsiteChart).ToString());
									
									if(currentModule != null)
									{
										currentModule.OpenChart(chartTypeNumber, Convert.ToInt32(rowData[websites.FIELD_WEBSITEID].ToString()));
									}
									websites = null;
									
									break;
								case "CATEGORYITEM":
					            	
									SystemUserDAO.CategoryItems
					                	categoryItems
					                	= new SystemUserDAO.CategoryItems();
									// 19 opens the websites chart of this category, with the
									// category item ID as the second argument.
									int chartIndex = (int)ITreeViewView.ChartTypes.CategoryItemWebsitesChart;
									if(currentModule != null)
									{
										currentModule.OpenChart(chartIndex, Convert.ToInt32(rowData[categoryItems.FIELD_CATEGORYITEMID].ToString()));
									}
									categoryItems = null;
					        		break;
							}
							break;
						default:
							
							if(currentModule != null)
							{
								currentModule.menuItemToolsViewSwatches_Click(sender, e);
							}
							
							break;
					}
				}
			}

			if(CurrentTreeNode != null)
			{
				if(IsCurrentNodeExpanded)
				{
					CurrentTreeNode.Expand();
				}
				else
				{
					CurrentTreeNode.Collapse();
				}
			}
		}

		/// <summary>
		/// Refreshes the menus and edit buttons whenever the tree gains focus.
		/// </summary>
		public virtual void treeView_GotFocus(object sender, System.EventArgs e)
		{
			EnableMenuItems();

			if(currentModule != null)
			{
				currentModule.EnableEditButtons();
			}
		}

		/// <summary>
		/// The node index and IDs are taken when the button is pressed, so a drag that starts later
		/// still carries the pressed node. Any press that includes the right button counts as a
		/// right click. On the AvailableWebsites chart the IDs are also copied to the linked charts
		/// view. They always go to the module, since a drop may land in another view.
		/// </summary>
		public virtual void treeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				bool isLeftButtonClicked = true;

				EnableMenuItems();

				setMouseButton(e);
		        // The right button in any combination counts as a right click, matching
		        // setMouseButton.
		        if((e != null) 
					&& ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right))
				{
					isLeftButtonClicked = false;
				}

				if(isLeftButtonClicked)
				{
					if(CurrentTreeNode != null)
					{
		                // The index within the node's own parent, not across the whole tree.
		                nodeIndexUnderMouseToDrag = CurrentTreeNode.Index;
					}

					if(CurrentChartType == ITreeViewView.ChartTypes.AvailableWebsites)
					{
						// The selection is set from the mouse position first, so the IDs copied
						// below belong to the node under the pointer.
						SetCurrentRow();

						currentDragID = CurrentID;
						currentParentDragID = CurrentParentID;
						if(currentChartsTreeViewView != null)
						{
							currentChartsTreeViewView.currentDragID = CurrentID;
							currentChartsTreeViewView.currentParentDragID = CurrentParentID;
						}
					}
					else
					{
						currentDragID = CurrentID;
						currentParentDragID = CurrentParentID;
					}
		
					if(currentModule != null)
					{
						currentModule.SetDragIDs(currentParentDragID, currentDragID);
					}
					
					
					if(nodeIndexUnderMouseToDrag != -1)
					{
						// The box is centred on the press point; with a drag size of 4 by 4 it
						// reaches 2 pixels in each direction.
						Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
						Point mouseDownPoint = this.PointToClient(new Point(e.X, e.Y));
						dragBoxFromMouseDown = new Rectangle(new Point(mouseDownPoint.X - (dragSize.Width / 2), mouseDownPoint.Y - (dragSize.Height / 2)), dragSize);
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "treeView_MouseDown()", ex.Message, ex.StackTrace, ex);
			}
		}

        /// <summary>
        /// The payload type encodes the kind of drag. The AvailableWebsites chart sends the node
        /// index as a string and offers Copy; other charts send it as an int and offer Move.
        /// treeView_DragOver maps the same types back to Copy and Move. DoDragDrop blocks until the
        /// drop ends, so the custom cursors are disposed only after it returns.
        /// </summary>
        private void treeView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			int headerRowIndex = GetCurrentRowIndex();

			int tableHeaderRowIndex = 0;
			
            // Only moves with the left button held can start a drag, and a drag begins once the
            // pointer is outside the box from mouse-down.
            if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left) 
			{
                // If the mouse moves outside the rectangle, start the drag.
                if (headerRowIndex != -1 || tableHeaderRowIndex == -1) 
                {
					Point clickPoint = this.PointToClient(new Point(e.X, e.Y));
					if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(clickPoint.X, clickPoint.Y))
					{
						if(treeViewController != null)
						{
							treeViewController.setCursors();
						}

						screenOffset = SystemInformation.WorkingArea.Location;

						DragDropEffects dropEffect;
						if(CurrentChartType == ITreeViewView.ChartTypes.AvailableWebsites)
						{
							dropEffect = this.DoDragDrop(Convert.ToString(nodeIndexUnderMouseToDrag), DragDropEffects.Copy);
						}
						else
						{
							dropEffect = this.DoDragDrop(nodeIndexUnderMouseToDrag, DragDropEffects.Move);
						}

						if(treeViewController != null)
						{
							if(treeViewController.myNormalCursor != null)
								treeViewController.myNormalCursor.Dispose();
							if(treeViewController.myNoDropCursor != null)
								treeViewController.myNoDropCursor.Dispose();
						}
					}
 	           }
            }
        }

		public virtual void treeView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Sends the index as an int while allowing both Copy and Move; treeView_DragOver answers
		/// Move for an int payload. The cursors are set up before, and disposed after, the blocking
		/// DoDragDrop call.
		/// </summary>
		private void DoTheDragDrop(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(treeViewController != null)
            {
                treeViewController.setCursors();
            }

			screenOffset = SystemInformation.WorkingArea.Location;

            DragDropEffects dropEffect = this.DoDragDrop(nodeIndexUnderMouseToDrag, DragDropEffects.Copy | DragDropEffects.Move);

			if(treeViewController != null)
			{
				if(treeViewController.myNormalCursor != null)
					treeViewController.myNormalCursor.Dispose();
				if(treeViewController.myNoDropCursor != null)
					treeViewController.myNoDropCursor.Dispose();
			}
        }

		/// <summary>
		/// Replaces the system cursors with the controller's: the normal one while Copy or Move is
		/// allowed, the no-drop one otherwise. Without a controller the default cursors stay.
		/// </summary>
		private void treeView_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
        {
			if(treeViewController != null)
			{
				// Use our own cursors.
				e.UseDefaultCursors=false;

				if((e.Effect & DragDropEffects.Copy) == DragDropEffects.Copy || ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move))
					Cursor.Current = treeViewController.myNormalCursor;
				else
					Cursor.Current = treeViewController.myNoDropCursor;	
			}
        }

		private void treeView_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
		}

		/// <summary>
		/// Maps the payload type back to an effect. A string gives Copy and refreshes the current
		/// IDs, an int gives Move, and anything else gives None.
		/// </summary>
		private void treeView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if((e.Data.GetDataPresent(typeof(string))))
			{
				e.Effect = DragDropEffects.Copy;
				
				setCurrentIDs();
			}
			else if(e.Data.GetDataPresent(typeof(int)))
			{
				e.Effect = DragDropEffects.Move;
			}
			else
				e.Effect = DragDropEffects.None;
		}

		
		/// <summary>
		/// Drops onto the AvailableWebsites chart are ignored, since that chart only acts as a
		/// source. A Copy adds the website recorded at mouse-down under the category recorded with
		/// it, then clears the drag ID. A Move reorders root nodes by index.
		/// </summary>
		public void treeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			int indexOfItemUnderMouseToDrop;
			
			if(e != null)
			{
				if(e.Data != null)
				{
					if(e.Data.GetDataPresent(typeof(string)) || e.Data.GetDataPresent(typeof(int)))
					{
						if(CurrentChartType != ITreeViewView.ChartTypes.AvailableWebsites)
						{
							if(e.Effect == System.Windows.Forms.DragDropEffects.Copy)
							{
				                // e.X and e.Y are screen coordinates; GetCurrentRowIndex converts
				                // them and gives -1 off any node. AddRow places the website by its
				                // category, not by this index.
				                indexOfItemUnderMouseToDrop = GetCurrentRowIndex(e.X, e.Y);
								AddRow(indexOfItemUnderMouseToDrop, currentParentDragID, currentDragID);
				                currentDragID = 0;
							}
							else if(e.Effect == System.Windows.Forms.DragDropEffects.Move)
							{
					            // Get the index of the item the mouse is below.
								nodeIndexUnderMouseToDrop = GetCurrentRowIndex(e.X, e.Y);
				                
				                int offset = 0;
				                
				                // MoveRow ignores the call when the target index is -1, so a drop
				                // below the last node moves nothing.
				                MoveRow(nodeIndexUnderMouseToDrag, nodeIndexUnderMouseToDrop + offset);
				            }
				        }
					}
				}
			}
		}
		
		public virtual void treeView_Scroll(object sender, System.EventArgs e)
		{
		}

		public virtual void treeView_EndEdit(object sender, System.EventArgs e)
		{
		}

		private void treeView_Dispose(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The tooltip waits one second (1000 ms) but is not bound to any control here; node
		/// tooltips come from ShowNodeToolTips. HandleMouseMove is added as a second MouseMove
		/// handler beside treeView_MouseMove.
		/// </summary>
		public void InitializeToolTip()
		{
			toolTip1 = new ToolTip();
			toolTip1.InitialDelay = 1000;	
			
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleMouseMove);
			
		}
		
		/// <summary>
		/// Sets fixed placement and tree options, wires all handlers, and assigns the controller's
		/// font and the module window's context menu, then builds the image list. Each call adds
		/// the handlers again, so it must run once per view. DockStyle.Fill overrides the fixed
		/// size until Load or resizeTreeViewView turns docking off.
		/// </summary>
		public void InitializeTreeViewView()
		{
			if(treeViewController != null)
			{
				treeViewController.InitializeDataTable();
			}

            this.Location = new System.Drawing.Point(100, 100);
			this.Name = "treeView";
			this.Size = new System.Drawing.Size(1008, 360);
			this.TabIndex = 0;
			this.ShowPlusMinus = true;
			this.ShowNodeToolTips = true;
			this.ShowLines = true;
			this.ShowRootLines = true;
			
			this.Dock = DockStyle.Fill;

			this.Padding = new Padding(5);
			
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyUp);
			this.Click += new System.EventHandler(this.treeView_Click);
			this.DoubleClick += new System.EventHandler(this.treeView_DoubleClick);
			this.GotFocus += new System.EventHandler(this.treeView_GotFocus);
			this.Resize += new System.EventHandler(this.treeView_Resize);
			this.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
			this.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCollapse);
			this.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeView_DrawNode);

			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseUp);
			this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.treeView_GiveFeedback);
			this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.treeView_QueryContinueDrag);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_DragDrop);
			
			this.AllowDrop = true;

			if(treeViewController != null)
			{
				this.Font = treeViewController.GetUneditableFont();
			}
			// A fresh table style is created for each view.
			dgTableStyle = new System.Windows.Forms.DataGridTableStyle();

			if(currentModule != null)
			{
				if(currentModule.mdiParent != null)
				{
					// The tree shares the context menu of the module's main window.
					this.ContextMenu = currentModule.mdiParent.ContextMenu;
				}
			}

			ResetImageList();
		}

		/// <summary>
		/// Prepares the category data in the controller, reads the program directory and parses the
		/// edition name; Enum.Parse throws for a name outside EditionType.
		/// </summary>
		public virtual void InitializeVariables()
		{
            if(treeViewController != null)
            {
				treeViewController.InitializeCategoryInfo();
			}
            
            if(treeViewController != null)
            {
            	programDirectory = treeViewController.GetProgramDirectory();
            }

			int rowLimitCount = 0;
			if(currentModule != null)
            {
            	if(currentModule.moduleConfig_Module != null)
            	{
            		rowLimitCount = currentModule.moduleConfig_Module.RowLimit_Trial_Favorites;
            	}
            }
            
            currentEditionType = (EditionType)Enum.Parse(typeof(EditionType), this.currentEditionTypeName);
		}

		/// <summary>
		/// Applies the flag to the DataView behind the binding of dataTable, and to currentDataView
		/// when one is set. The cast works because a DataTable's binding list is its default view.
		/// </summary>
		public void SetAllowNew(bool allowNew)
		{
			CurrencyManager cmDataView = null;

			if(this.BindingContext != null)
			{
				cmDataView 
					= (CurrencyManager)this.BindingContext[dataTable];
			}

			if(cmDataView != null)
			{
				((System.Data.DataView)cmDataView.List).AllowNew = allowNew;
			}
			cmDataView = null;

			if(currentDataView != null)
			{
				currentDataView.AllowNew = allowNew;
			}
		}

		/// <summary>
		/// Same as SetAllowNew, for deletion.
		/// </summary>
		public void SetAllowDelete(bool allowDelete)
		{
			CurrencyManager cmDataView = null;

			if(this.BindingContext != null)
			{
				cmDataView 
					= (CurrencyManager)this.BindingContext[dataTable];
			}

			if(cmDataView != null)
			{
				((System.Data.DataView)cmDataView.List).AllowDelete = allowDelete;
			}
			cmDataView = null;

			if(currentDataView != null)
			{
				currentDataView.AllowDelete = allowDelete;
			}
		}

		/// <summary>
		/// Creates the gray, black and white pens, stores the caption text, turns docking off, and
		/// reads the property descriptors of TableName in dataSet. When a binding context exists,
		/// dataSet must hold that table.
		/// </summary>
		public void setDefaultSettings(string titleText)
		{
			#region set colors to use
			colorGray = System.Drawing.Color.FromArgb(200, 200, 200);
			colorBlack = System.Drawing.Color.FromArgb(0, 0, 0);
			colorWhite = System.Drawing.Color.FromArgb(255, 255, 255);
			
			grayPen = new System.Drawing.Pen(colorGray);
			blackPen = new System.Drawing.Pen(colorBlack);
			whitePen = new System.Drawing.Pen(colorWhite);
			#endregion
			
			this.GridCaptionText = titleText;

			this.Dock = System.Windows.Forms.DockStyle.None;
			if(this.BindingContext != null)
			{
				pcol = this.BindingContext[dataSet, TableName].GetItemProperties();
			}

		}
		/// <summary>
		/// Sizes the snapshot by getNumberOfSelectedRows, which is 0 or 1, then scans the roots and
		/// their direct children for the selected node. Example: a selected website directly under
		/// a root fills the single slot, while a node two levels further down leaves it null.
		/// </summary>
		public virtual void setCurrentSelectedTreeNodes()
		{
			int numberOfSelectedRows = getNumberOfSelectedRows();
			currentSelectedTreeNodes = new TreeNode[numberOfSelectedRows];
			
			if(numberOfSelectedRows != 0)
			{
				if(currentSelectedTreeNodes.Length == 0)
				{
		            currentSelectedTreeNodes = new TreeNode[1];
				}

			    int i = 0;
			    if(Nodes != null)
			    {
			        for(int currentNodeIndex = 0; currentNodeIndex < Nodes.Count; currentNodeIndex++)
			        {
			            if(Nodes[currentNodeIndex].IsSelected)
			            {
							if(currentSelectedTreeNodes != null)
							{
				                if(i < currentSelectedTreeNodes.Length)
				                {
				                        currentSelectedTreeNodes[i] = Nodes[currentNodeIndex];
				                }
							}
			                i++;
			            }
			            
			            if(Nodes[currentNodeIndex].Nodes != null)
			            {
				            foreach(TreeNode childTreeNode in Nodes[currentNodeIndex].Nodes)
				            {
				            	if(childTreeNode.IsSelected)
				            	{
									if(currentSelectedTreeNodes != null)
									{
						                if(i < currentSelectedTreeNodes.Length)
						                {
						                        currentSelectedTreeNodes[i] = childTreeNode;
						                }
									}
					                i++;
				            	}
				            }
				        }
			        }
			    }
			}
		}

		

		/// <summary>
		/// Reselects each node saved in the snapshot, found by text through the controller; with
		/// one selection, the last assignment wins. The snapshot is cleared afterwards.
		/// </summary>
		public void resetCurrentSelectedTreeNodes()
		{
			unselectAllRows();

			if(currentSelectedTreeNodes != null)
			{
				for(int i = 0; i < currentSelectedTreeNodes.Length; i++)
				{
					if(treeViewController != null)
					{
						TreeNode treeNode = treeViewController.FindTreeNode(Nodes, currentSelectedTreeNodes[i].Text);
						SelectedNode = treeNode;
					}
				}
				currentSelectedTreeNodes = null;
			}
		}
		
		/// <summary>
		/// Turns docking off and places the tree at x 2 below top, leaving margins inside the
		/// container. Example: a container of 800 by 600 with top 30 gives location (2, 30) and
		/// size 794 by 568. Location and size are assigned only when they change.
		/// </summary>
		public virtual void resizeTreeViewView(int containerWidth, int containerHeight, int top)
		{
			this.Dock = System.Windows.Forms.DockStyle.None;
			
			Point location = new Point(2, top);
			if(this.Location != location)
			{
				this.Location = location;
			}

			Size size = new Size(containerWidth - 4 - this.Left, containerHeight - top - 2);
			if(this.Size != size)
			{
				this.Size = size;
			}
		}

		public virtual void resizeTreeViewView()
		{
		}

		/// <summary>
		/// Looks up a get_TreeViewViewRows method of any visibility, ignoring case, and invokes it
		/// without arguments as an Array. It keeps the items whose ToString ends with
		/// "TreeViewViewRelationshipRow" and returns an empty list when the view has no such
		/// method.
		/// </summary>
		public System.Collections.ArrayList getTreeViewViewRowsArray()
		{
			System.Collections.ArrayList treeViewViewRowsArray = new System.Collections.ArrayList();
			MethodInfo getTreeViewViewRowsMethodInfo = this.GetType().GetMethod ("get_TreeViewViewRows", System.Reflection.BindingFlags.IgnoreCase |  BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			
			if(getTreeViewViewRowsMethodInfo != null)
			{
				Array treeViewViewRows = (Array)getTreeViewViewRowsMethodInfo.Invoke(this, null);
				foreach(object treeViewViewRowObject in treeViewViewRows)
				{
					if(treeViewViewRowObject.ToString().EndsWith("TreeViewViewRelationshipRow"))
						treeViewViewRowsArray.Add(treeViewViewRowObject);
				}
			}
			return treeViewViewRowsArray;
		}

		/// <summary>
		/// Runs on every mouse move but acts only once after doResizeHeadingColumn is set.
		/// </summary>
		private void HandleMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(doResizeHeadingColumn)
			{
				doResizeHeadingColumn = false;
				isDirty = true;
				EnableMenuItems();
			}
		}

		/// <summary>
		/// Returns the selected node only when it is a root; otherwise null.
		/// </summary>
		public TreeNode GetCurrentTreeNode()
		{
			TreeNode treeNode = null;
			
			foreach(TreeNode tmpTreeNode in Nodes)
			{
			    if(tmpTreeNode.IsSelected)
			    {
			    	treeNode = tmpTreeNode;
                    break;
			    }
			}
	
			return treeNode;
		}


		/// <summary>
		/// The pointer's current position in the tree's client coordinates.
		/// </summary>
		public Point getMousePositionPoint()
		{
	        int x = Control.MousePosition.X;
	        int y = Control.MousePosition.Y;
	        Point mousePointCurrent = this.PointToClient(new Point(x,y));
	        
	        return mousePointCurrent;
		}

		/// <summary>
		/// Right takes precedence when several buttons are down; every other press, the middle
		/// button included, counts as Left.
		/// </summary>
		public void setMouseButton(System.Windows.Forms.MouseEventArgs e)
		{
	        if((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
			{
				currentMouseButton = System.Windows.Forms.MouseButtons.Right;
			}
			else
			{
				currentMouseButton = System.Windows.Forms.MouseButtons.Left;
			}
		}
		#region removing
		/// <summary>
		/// Deletes the root at rowIndex by selecting it and running DeleteTreeNode.
		/// </summary>
		public virtual void DeleteRow(int rowIndex)
		{
			unselectAllRows();
            SetCurrentRow(rowIndex);
			DeleteTreeNode();
		}

		/// <summary>
		/// Removes the nodes in the selection snapshot through the root collection and records an
		/// undo entry. The undo data is read first, while the rows are still in the tree, because
		/// getRowIndex finds a row's position by scanning the nodes. Afterwards the first root is
		/// selected and the menus refreshed.
		/// </summary>
		public virtual void DeleteTreeNode()
		{
			string undoData = this.getUndoDataForSelectedTreeNodes();

			this.setCurrentSelectedTreeNodes();
			
			if(CurrentSelectedTreeNodes != null)
			{
				for(int i = CurrentSelectedTreeNodes.Length - 1;
					i >= 0;
					i--)
				{
					TreeNode treeNode = CurrentSelectedTreeNodes[i];
					if(Nodes != null)
					{
						this.Nodes.Remove(treeNode);
					}
				}

				// An empty undo string, as for a row already marked Deleted, records nothing.
				if(undoData != "")
				{
					undoData = this.getUndoMetaData() + undoData;

					string redoData = undoData;

					if(treeViewController != null)
					{
						treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, redoData);
					}
				}

				this.IsDirty = true;

				if(Nodes != null)
				{
					if(Nodes.Count > 0)
					{
						this.SelectedNode = Nodes[0];
					}
				}
				this.EnableMenuItems();
			}
		}

		/// <summary>
		/// Removes one node from wherever it sits and records its undo entry the same way, reading
		/// the row's data before removal. The menus are refreshed even for a null node.
		/// </summary>
		public virtual void DeleteTreeNode(TreeNode treeNode)
		{
			if(treeNode != null)
			{
				DataRow dataRow 
					= (DataRow)treeNode.Tag;
					
				string undoData = this.getUndoData(dataRow);
			
				treeNode.Remove();

				if(undoData != "")
				{
					undoData = this.getUndoMetaData() + undoData;

					string redoData = undoData;
					
					if(treeViewController != null)
					{
						treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, redoData);
					}
				}

				this.IsDirty = true;

				if(Nodes != null)
				{
					if(Nodes.Count > 0)
					{
						SelectedNode = Nodes[0];
					}
				}
			}
			this.EnableMenuItems();
		}
		#endregion

		/// <summary>
		/// Returns a string of the necessary data required to undo the last change(s) in a delimited format.
		/// </summary>
		/// <remarks>
		/// The information recorded is the the last data inputted prior to the last change. To acheive this, the delimited
		/// string of data contains the index of the row which is to be edited.
		/// </remarks>
		public virtual string getUndoMetaData()
		{
			// Refreshing the snapshot always leaves a non-null array, so a header is produced on
			// every call.
			this.setCurrentSelectedTreeNodes();

			string undoMetaData = "";
			
			if(this.CurrentSelectedTreeNodes != null)
			{
				// The header reads count;chart type;chart index; — for example
				// "1;AvailableWebsites;0;" for one selected node on the AvailableWebsites chart at
				// index 0. With nothing selected the count is 0.
				undoMetaData = this.CurrentSelectedTreeNodes.Length.ToString() + this.undoRedoDelimiter
								+ this.CurrentChartType.ToString() + this.undoRedoDelimiter
								+ this.CurrentChartIndex.ToString() + this.undoRedoDelimiter;
			}
			
			return undoMetaData;
		}

		/// <summary>
		/// Returns a string of the necessary data required to undo the last change(s) in a delimited format.
		/// </summary>
		/// <remarks>
		/// The information recorded is the the last data inputted prior to the last change. To acheive this, the delimited
		/// string of data contains the index of the row which is to be edited.
		/// </remarks>
		public virtual string getUndoData(DataRow dataRow)
		{
			string undoData = "";
			
			if(dataRow != null)
			{
				if(dataRow.RowState != DataRowState.Deleted)
				{
					if(treeViewController != null)
					{
						// Without a controller the entry is only the index and ";", e.g. "2;".
						undoData = undoData + treeViewController.getDataFromRow(dataRow)
									+ Delimiter;
					}
					// getRowIndex gives a child row the position of its root and returns 0 when
					// the row is on neither level, so such rows are recorded at position 0.
					undoData = undoData + getRowIndex(dataRow)
								+ this.undoRedoDelimiter;
				}
			}
			
			return undoData;
		}

		/// <summary>
		/// Concatenates the entries of the snapshot's nodes from last to first; nodes without a row
		/// add nothing.
		/// </summary>
		public virtual string getUndoDataForSelectedTreeNodes()
		{
			string undoData = "";
			
			this.setCurrentSelectedTreeNodes();

			if(CurrentSelectedTreeNodes != null)
			{
				for(int i = CurrentSelectedTreeNodes.Length - 1;
					i >= 0;
					i--)
				{
					if(CurrentSelectedTreeNodes[i] != null)
					{
						if(CurrentSelectedTreeNodes[i].Tag != null)
						{
							DataRow tmpDataRow = (DataRow)CurrentSelectedTreeNodes[i].Tag;
							undoData = undoData + getUndoData(tmpDataRow);
						}
					}
				}
			}
			
			return undoData;
		}

		/// <summary>
		/// Hit-tests the pointer's current position, so it selects what is under the mouse now, not
		/// where a click started. A miss selects nothing but still refreshes the IDs and menus.
		/// </summary>
		public void SetCurrentRow()
        {
	        int x = Control.MousePosition.X;
	        int y = Control.MousePosition.Y;
	        Point mousePoint = this.PointToClient(new Point(x,y));
	        
	        TreeViewHitTestInfo hitTestInfo = HitTest(mousePoint.X, mousePoint.Y);

	        SetCurrentRow(hitTestInfo.Node);
		}

		/// <summary>
		/// Selects a root by position. A position past the end falls back to the last root through
		/// a second call; -1, or any position in an empty tree, selects nothing. Example: with
		/// three roots, 5 selects root 2. The IDs and menus are refreshed in every case.
		/// </summary>
		public void SetCurrentRow(int rowIndex)
		{
			if(rowIndex != -1)
			{
				if(rowIndex < Nodes.Count)
				{
					UnselectAllTreeNodes();
					try
					{
						if(SelectedNode == null)
						{
							SelectedNode = Nodes[rowIndex];
							currentTreeNode = Nodes[rowIndex];
							CurrentTreeNode = Nodes[rowIndex];
						}
						else if(SelectedNode.Index != rowIndex)
						{
							SelectedNode = Nodes[rowIndex];
							currentTreeNode = Nodes[rowIndex];
							CurrentTreeNode = Nodes[rowIndex];
						}
					}
					catch(Exception ex)
					{
						string message = ex.Message;
						string stackTrace = ex.StackTrace;
					}
				}
				else
				{
					SetCurrentRow(Nodes.Count - 1);
				}
			}

			setCurrentIDs();
			
			this.EnableMenuItems();
		}

		/// <summary>
		/// Resets every node's highlight colors and selects the given node; null only refreshes the
		/// IDs and menus.
		/// </summary>
		public void SetCurrentRow(TreeNode treeNode)
		{
			if(treeNode != null)
			{
				UnselectAllTreeNodes();
				try
				{
					SelectedNode = treeNode;
					currentTreeNode = treeNode;
					CurrentTreeNode = treeNode;
				}
				catch(Exception ex)
				{
					string message = ex.Message;
					string stackTrace = ex.StackTrace;
				}
			}

			setCurrentIDs();
			
			this.EnableMenuItems();
		}
		
		/// <summary>
		/// The previous selection is saved first and put back when no row matches. An invalid
		/// search text shows a message and is logged, then treated as no match. A match is selected
		/// by its website name.
		/// </summary>
		public void SetCurrentRow(string findText)
		{
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites websites
				= new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites();
			
			// Saving the selection before clearing it lets a failed search put it back.
			setCurrentSelectedTreeNodes();

            unselectAllRows();

            DataRow dataRow = null;

			try
			{
				if (treeViewController != null)
				{
					dataRow = treeViewController.FindDataRow(findText);
				}
			}
			catch(Exception ex)
			{
				string message  = "This is not a valid value for Find.";
				string caption  = "Find";
				if (treeViewController != null)
				{
					treeViewController.MsgBox(message, caption, System.Windows.Forms.MessageBoxButtons.OK);
				}
				errorLogger.LogError(MODULENAME, "SetCurrentRow(string findText)", ex.Message, ex.StackTrace, ex);
			}

			if(dataRow != null)
			{
				SetCurrentTreeNode(dataRow[websites.FIELD_WEBSITENAME].ToString());
				setCurrentIDs();
			}
			else
			{
				if(currentSelectedTreeNodes != null)
				{
					for(int i = 0; i < currentSelectedTreeNodes.Length; i++)
					{
						SelectedNode = CurrentSelectedTreeNodes[i];
					}
				}
			}
			
			this.EnableMenuItems();
			
			websites = null;
		}

		/// <summary>
		/// Delegates to the controller; null without one.
		/// </summary>
		public DataRow FindDataRow(string findText)
		{
			DataRow dataRow = null;
			if(treeViewController != null)
			{
				dataRow = treeViewController.FindDataRow(findText);
			}
			return dataRow;
		}

		/// <summary>
		/// Finds a node by text through the controller, then selects it, highlights it and scrolls
		/// it into view. Empty text only refreshes the IDs and menus.
		/// </summary>
		public void SetCurrentTreeNode(string text)
		{
			if(text != string.Empty)
			{
				if(treeViewController != null)
				{
					TreeNode treeNode = treeViewController.FindTreeNode(Nodes, text);
					if(treeNode != null)
					{
						SelectedNode = treeNode;
						SelectTreeNode(treeNode);
						SelectedNode.EnsureVisible();
					}
				}
			}

			setCurrentIDs();
			
			this.EnableMenuItems();
		}

		/// <summary>
		/// Resets all highlights and highlights the given node, without scrolling to it.
		/// </summary>
		public void SetCurrentTreeNode(TreeNode treeNode)
		{
			UnselectAllTreeNodes();
			SelectTreeNode(treeNode);

			setCurrentIDs();
			
			this.EnableMenuItems();
		}

		/// <summary>
		/// Clears the selection and resets back and fore colors to white and black on the root and
		/// child levels here, and on deeper levels through the node overload.
		/// </summary>
		public void UnselectAllTreeNodes()
		{
			SelectedNode = null;
			foreach(TreeNode treeNode in Nodes)
			{
				UnselectTreeNode(treeNode);

				foreach(TreeNode childTreeNode in treeNode.Nodes)
				{
					UnselectTreeNode(childTreeNode);
					UnselectAllTreeNodes(childTreeNode);
				}
			}			
		}

		/// <summary>
		/// Resets the colors of the node's descendants, recursing two levels at a time.
		/// </summary>
		public void UnselectAllTreeNodes(TreeNode treeNode)
		{
			SelectedNode = null;
			foreach(TreeNode childTreeNode in treeNode.Nodes)
			{
				UnselectTreeNode(childTreeNode);

				foreach(TreeNode grandChildTreeNode in childTreeNode.Nodes)
				{
					UnselectTreeNode(grandChildTreeNode);
					UnselectAllTreeNodes(grandChildTreeNode);
				}
			}			
		}

		/// <summary>
		/// Clears the tree's selection on every call, not only the node's colors.
		/// </summary>
		public void UnselectTreeNode(TreeNode treeNode)
		{
			SelectedNode = null;
			if(treeNode != null)
			{
				treeNode.BackColor = Color.FromKnownColor(KnownColor.White);
				treeNode.ForeColor = Color.FromKnownColor(KnownColor.Black);
			}			
		}

		/// <summary>
		/// Selects the node and paints it with the system highlight colors, which stay until an
		/// unselect resets them.
		/// </summary>
		public void SelectTreeNode(TreeNode treeNode)
		{
			SelectedNode = treeNode;

			if(SelectedNode != null)
			{
				SelectedNode.BackColor = Color.FromKnownColor(KnownColor.Highlight);
				SelectedNode.ForeColor = Color.FromKnownColor(KnownColor.HighlightText);
			}
		}

		/// <summary>
		/// The ID field follows the node type: website ID for website nodes, category item ID for
		/// category nodes. Parent and grandparent IDs are read only when their field names are set
		/// and exist in the row. Empty or non-numeric values keep the previous IDs, so an ID can
		/// carry over from an earlier selection.
		/// </summary>
		public void setCurrentIDs()
		{
			if(CurrentTreeNode != null)
			{
				System.Data.DataRow dataRow = (System.Data.DataRow)CurrentTreeNode.Tag;
				if(dataRow != null)
				{
					// The type comes from the row's table name, so a placeholder, which carries
					// its category's row, counts as a category.
					switch(CurrentTreeNodeType)
					{
						case ITreeViewView.TreeNodeTypes.Website:
				
							QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites
								websites 
								= new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites();
							CurrentIDFieldName = websites.FIELD_WEBSITEID;
							websites = null;
											
							break;
						case ITreeViewView.TreeNodeTypes.Category:

							QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems
								categoryItems 
								= new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems();
							CurrentIDFieldName = categoryItems.FIELD_CATEGORYITEMID;
							categoryItems = null;
							
							break;
					}

					if(CurrentIDFieldName != null)
					{
						if(CurrentIDFieldName != "")
						{
							if(dataRow.Table.Columns.Contains(CurrentIDFieldName))
							{
								if(dataRow[CurrentIDFieldName].ToString() != "")
								{
									// IsNumber rejects text that Convert.ToInt32 cannot parse, so
									// an ID such as "1.5", or one beyond Int32, leaves the
									// previous value in place.
									if(IsNumber(dataRow[CurrentIDFieldName].ToString()))
									{
										currentID = Convert.ToInt32(dataRow[CurrentIDFieldName].ToString());
									}
								}
							}
						}
					
						if(CurrentParentIDFieldName != null)
						{
							if(CurrentParentIDFieldName != "")
							{
								if(dataRow.Table.Columns.Contains(CurrentParentIDFieldName))
								{
									if(IsNumber(dataRow[CurrentParentIDFieldName].ToString()))
									{
										currentParentID = Convert.ToInt32(dataRow[CurrentParentIDFieldName].ToString());
									}
								}
							}
						}
						if(CurrentGrandparentIDFieldName != null)
						{
							if(CurrentGrandparentIDFieldName != "")
							{
								if(dataRow.Table.Columns.Contains(CurrentGrandparentIDFieldName))
								{
									if(IsNumber(dataRow[CurrentGrandparentIDFieldName].ToString()))
									{
										currentGrandparentID = Convert.ToInt32(dataRow[CurrentGrandparentIDFieldName].ToString());
									}
								}
							}
						}
					}
				}
				// The base SetStatusBar does nothing; subclasses can show the new IDs there.
				SetStatusBar();
			}
		}
		/// <summary>
		/// Returns CurrentNodeIndex as last assigned through its property.
		/// </summary>
		public int getRowIndex()
		{
			return CurrentNodeIndex;
		}

		/// <summary>
		/// Gives the position of the root that holds the row, either as its own Tag or as a direct
		/// child's. Example: a website row directly under the fourth root gives 3. Deeper rows,
		/// deleted rows, null and rows not found all give 0, the same as the first root.
		/// </summary>
		public int getRowIndex(DataRow dataRow)
		{
			int        rowIndex = 0;
			if(dataRow != null)
			{
				if(dataRow.RowState != DataRowState.Deleted)
				{
					if(Nodes != null)
					{
						for(int j = 0; j < Nodes.Count; j++)
						{
							DataRow tmpDataRow = (DataRow)Nodes[j].Tag;
							if(tmpDataRow == dataRow)
							{
								rowIndex = j;
								break;
							}
							
							if(Nodes[j].Nodes.Count > 0)
							{
								for(int jj = 0; jj < Nodes[j].Nodes.Count; jj++)
								{
									DataRow tmpChildDataRow = (DataRow)Nodes[j].Nodes[jj].Tag;
									if(tmpChildDataRow == dataRow)
									{
										rowIndex = j;
										break;
									}
								}
							}
						}
					}
				}
			}
			
			return rowIndex;
		}

		/// <summary>
		/// Matches rows by the controller's text form without the row index. It compares against
		/// CurrentDataView rows at positions 0 to Nodes.Count - 1, so the view needs at least as
		/// many rows as there are roots. No match, or no controller, gives 0.
		/// </summary>
		public int getRowIndex(DataRowView dataRow)
		{
			int rowIndex = 0;
			
			
			if(treeViewController != null)
			{
	            string dataFromDataRow
	                = treeViewController.getDataFromRowWithoutRowIndex(dataRow);

				if(Nodes != null)
				{
					for(int i = 0; i < Nodes.Count; i++)
					{
						if(currentDataView != null)
						{
							DataRowView dataRowView = CurrentDataView[i];
							string dataFromDataView
								= treeViewController.getDataFromRowWithoutRowIndex(dataRowView);
							
							if(dataFromDataRow == dataFromDataView)
							{
								rowIndex = i;
								break;
							 }
						}
					}
				}
			}
			return rowIndex;
		}
		
		/// <summary>
		/// 0 or 1, since the tree keeps a single SelectedNode.
		/// </summary>
		public int getNumberOfSelectedRows()
		{
			int numTemplates = 0;

			if(SelectedNode != null)
			{
				numTemplates++;
			}

			return numTemplates;
		}

		public int getNodeIndex()
		{
			return CurrentNodeIndex;
		}

		/// <summary>
		/// Position within the node's parent; 0 for null.
		/// </summary>
		public int getNodeIndex(TreeNode treeNode)
		{
			int nodeIndex = 0;
			
			if(treeNode != null)
			{
				nodeIndex = treeNode.Index;
			}
			
			return nodeIndex;
		}

		/// <summary>
		/// Counts roots equal to SelectedNode, so a selected child gives 0.
		/// </summary>
		public int getNumberOfSelectedNodes()
		{
			int numNodes = 0;

			if(Nodes != null)
			{
				for(int i = 0; i < Nodes.Count; i++)
				{
					if(SelectedNode == Nodes[i])
					{
						numNodes++;
					}
				}
			}

			return numNodes;
		}

		#region Move Row

		/// <summary>
		/// Moves a node by removing it and adding a copy of its row. The values are taken from
		/// CurrentDataRow before DeleteTreeNode runs. A new row with those values is appended to
		/// CurrentDataView's table and handed to AddRow(DataRow), which places it under its
		/// category. An undo entry is recorded, and the selection is set to the adjusted target
		/// twice, around a synthetic click. Equal indexes, or -1 on either side, do nothing.
		/// </summary>
		public void MoveRow(int rowIndexFrom, int rowIndexTo)
		{
			CommonConvertFunctions commonConvertFunctions
				= new CommonConvertFunctions();

			if(rowIndexFrom != -1 && rowIndexTo != -1)
			{
				if(rowIndexFrom != rowIndexTo)
				{
					// Move the row. 
					SetCurrentRow(rowIndexFrom);
					
					object[] currentDataRowObject = null;
					if(this.CurrentDataRow != null)
					{
						// ItemArray returns a new array of the values, so they survive the delete
						// that follows.
						currentDataRowObject = this.CurrentDataRow.ItemArray;
					}
					
					DeleteTreeNode();

					// Example of the adjustment: with four roots left after the delete, moving 1
					// to 3 raises the target to 4, which SetCurrentRow then clamps to the last
					// root, 3.
					int shiftedIndex = rowIndexTo;

					if(Nodes != null)
					{
						for(int i = 0; i < Nodes.Count; i++)
						{
							if(rowIndexFrom < rowIndexTo)
							{
								if(i >= shiftedIndex)
								{
									shiftedIndex++;
								}
							}
							else
							{
								if(i <= shiftedIndex)
								{
									shiftedIndex--;
								}
							}
						}
					}
					
					if(CurrentDataView != null)
					{
						DataRow newRowData = CurrentDataView.Table.NewRow();
						
						if(newRowData != null)
						{
							newRowData.ItemArray = currentDataRowObject;
	                        CurrentDataView.Table.Rows.Add(newRowData);
	
	                        AddRow(newRowData);
	                    }
					}
	                IsDirty = true;
	                
					EnableMenuItems();
				
	                string undoData = this.getUndoMetaData() + this.getUndoDataForSelectedTreeNodes();
	                
	                // The stored index becomes "from,to"; for example, with from 1 and to 3, "3;"
	                // turns into "1,3;".
	                undoData = undoData.Replace(rowIndexTo + this.undoRedoDelimiter,
	                							 rowIndexFrom + this.delimiter + rowIndexTo + this.undoRedoDelimiter);
	
	                string redoData = undoData;

					if(treeViewController != null)
					{
						treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_MoveRow, undoData, redoData);
					}

					unselectAllRows();
					
					if(rowIndexFrom < rowIndexTo)
					{
                		SetCurrentRow(shiftedIndex);
						unselectAllRows(shiftedIndex);
					}
					else
					{
                		SetCurrentRow(shiftedIndex);
						unselectAllRows(shiftedIndex);
					}
					unselectRow(rowIndexFrom);

					this.Refresh();
					
					// "fool" the system.
					currentMouseButton = MouseButtons.Left;
					// The button is set to Left first because treeView_Click skips its selection
					// step after a right press. Its own SetCurrentRow uses the live mouse
					// position, so the selection is set again right after.
					this.treeView_Click(new object(), new EventArgs());
					
					unselectAllRows();
					
					if(rowIndexFrom < rowIndexTo)
					{
                		SetCurrentRow(shiftedIndex);
						unselectAllRows(shiftedIndex);
					}
					else
					{
                		SetCurrentRow(shiftedIndex);
						unselectAllRows(shiftedIndex);
					}
					unselectRow(rowIndexFrom);

					this.Refresh();
				}
			}
			
			commonConvertFunctions = null;
		}

		/// <summary>
		/// Redraws column in target row.
		/// </summary>
		/// <param name="rowIndex">the index of the row to redraw.</param>
		public void RedrawRow(int rowIndex)
        {
		}
		#endregion

        /// <summary>
        /// Position of the node under the pointer within its parent, or 0 when there is none, so a
        /// miss reads the same as position 0.
        /// </summary>
        private int  GetCurrentRowIndex()
		{
	        int x = Control.MousePosition.X;
	        int y = Control.MousePosition.Y;
			int indexOfItemUnderMouseToDrag = 0;
	        Point point = this.PointToClient(new Point(x,y));
	        
	        TreeViewHitTestInfo hitTestInfo = HitTest(point.X, point.Y);
	        if(hitTestInfo.Node != null)
	        {
	        	indexOfItemUnderMouseToDrag = hitTestInfo.Node.Index;
	        }
	        return indexOfItemUnderMouseToDrag;
		}

		/// <summary>
		/// Drag coordinates arrive in screen terms and are converted here; -1 means the point lies
		/// on no node.
		/// </summary>
		private int GetCurrentRowIndex(int x, int y)
        {
			// Drag DropPoint
	        Point p = this.PointToClient(new Point(x,y));
	        
	        // Convert the point to client coordinates and hit 
	        // test the TreeView.
	        TreeViewHitTestInfo info = HitTest(p.X, p.Y);

	        return info.Node != null ? info.Node.Index : -1;
		}

		/// <summary>
		/// The framework raises DrawNode only when DrawMode is an owner-draw mode; when it runs, it
		/// reapplies the images of the drawn node's children.
		/// </summary>
		private void treeView_DrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
		{
	        SetNodeImages(e.Node.Nodes);
		}
		
		/// <summary>
		/// Children are loaded on demand. Subcategories are added first. Then, once per category
		/// row, the placeholder child from addTreeNode is removed and the websites are added. The
		/// WebsitesAreAdded flag on the row keeps later expansions of the same row from adding the
		/// websites again. Images are applied last, after the websites exist.
		/// </summary>
		private void treeView_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(treeViewController != null)
			{
				treeViewController.setCursor(Cursors.WaitCursor, "Expanding " + e.Node.Text);
			}

            // A node whose row is not a category item gives 0, and LoadCategoryItems(0) then goes
            // over the roots, reusing those already present.
            int categoryItemID
		    		= GetCategoryItemIDFromNode(e.Node);
			
			bool categoryItemsAreInfluencedSelected = false;
			// Subcategories are loaded without their websites. They are appended after the
			// placeholder, so the placeholder stays the first child and is the one removed below.
			LoadCategoryItems(categoryItemID, categoryItemsAreInfluencedSelected);
			if(!HaveWebsitesBeenAdded(e.Node))
			{
				if(e.Node.Nodes.Count > 0)
				{
					e.Node.FirstNode.Remove();
				}
				bool  returnValue = AddWebsitesTreeNodeByCategoryItem(e.Node, categoryItemID);
			}
	
			SetNodeImages(e.Node.Nodes);

			// The tree moves the rows below after this handler has drawn them (Mono), so it is
			// drawn again once the expansion is done.
			this.BeginInvoke(new MethodInvoker(this.Invalidate));

			if(treeViewController != null)
			{
				treeViewController.setCursor(Cursors.Default, "");
			}
		}

		/// <summary>
		/// Takes the custom images of the collapsed node's children out of the list by key and
		/// returns those children to the folder indexes, so each expansion starts from the
		/// defaults.
		/// </summary>
		private void treeView_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(treeViewController != null)
			{
				treeViewController.setCursor(Cursors.WaitCursor, "Collapsing " + e.Node.Text);
			}
			RemoveNodeImages(e.Node.Nodes);

			if(treeViewController != null)
			{
				treeViewController.setCursor(Cursors.Default, "");
			}
		}

		/// <summary>
		/// Only rows from a table named exactly "WEBSITE", matched case-sensitively here, get their
		/// embedded image; other rows get the folder icon again. Every call appends new images to
		/// the list, so expanding the same category again adds more. Each node must carry a Tag,
		/// since a null Tag throws.
		/// </summary>
		private void SetNodeImages(System.Windows.Forms.TreeNodeCollection nodes)
		{
			if(nodes != null)
			{
				bool useDefaultImage = true;
				for(int i = 0; i < nodes.Count; i++)
				{
					useDefaultImage = true;
					TreeNode treeNode = nodes[i];
					DataRow dataRow = null;
					string imageFileName = "";
					string embeddedImage = "";
					// The check is on the exact type name, so a node whose Tag is a subclass of
					// DataRow gets no image change.
					if(treeNode.Tag.GetType().FullName == "System.Data.DataRow")
					{
						dataRow = (DataRow)treeNode.Tag;
						if(dataRow.Table.TableName == "WEBSITE")
						{
							QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites websites
								= new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites();
	
							imageFileName = "";
							embeddedImage = dataRow[websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
							useDefaultImage = false;
							
							websites = null;
						}
					}
				
					// Placeholders and category rows get the folder icons again; website rows get
					// their embedded image.
					if(dataRow != null)
					{
						treeNode = SetTreeNodeImage(treeNode, embeddedImage, imageFileName, useDefaultImage);
					}
				}
			}
			this.Refresh();
		}

		/// <summary>
		/// Every node with a row gets the folder indexes 1 and 2 back, website nodes included. The
		/// key removed is the image key stored on the node.
		/// </summary>
		private void RemoveNodeImages(System.Windows.Forms.TreeNodeCollection nodes)
		{
			if(nodes != null)
			{
				bool useDefaultImage = true;
				for(int i = 0; i < nodes.Count; i++)
				{
					useDefaultImage = true;
					TreeNode treeNode = nodes[i];
					DataRow dataRow = null;
					string imageFileName = "";
					if(treeNode.Tag.GetType().FullName == "System.Data.DataRow")
					{
						dataRow = (DataRow)treeNode.Tag;
						if(dataRow.Table.TableName == "WEBSITE")
						{
							QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites websites
								= new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites();
	
							imageFileName = dataRow[websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
							useDefaultImage = false;
							
							websites = null;
						}
					}
				
					if(dataRow != null)
					{
						// Nodes still on plain indexes have an empty key, so nothing is removed
						// for them.
						string key = treeNode.ImageKey;
						bool removed = RemoveImageFromImageList(key);

						useDefaultImage = true;
						treeNode = SetDefaultTreeNodeImage(treeNode, useDefaultImage);

						this.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// Replaces the image list, so every key added by SetTreeNodeImage is gone afterwards. The
		/// load order fixes the indexes SetDefaultTreeNodeImage uses: 0 clear pixel, 1 closed
		/// folder, 2 open folder, 3 and 4 the same website icon twice, so websites look the same
		/// selected or not. With no program directory nothing is loaded; a missing picture gives a
		/// blank one.
		/// </summary>
		public void ResetImageList()
		{
			// The image size comes from the controller.
			Size imageSize = GetImageSize();
			
			currentImageList = new ImageList();
			currentImageList.ImageSize = imageSize;
			currentImageList.ColorDepth = ColorDepth.Depth32Bit;
			
			// The tree points at the new list before any images are added, so the fixed indexes
			// below apply to it.
			this.ImageList = currentImageList;
			
			string programDirectory = "";
			if(treeViewController != null)
			{
				programDirectory = treeViewController.GetProgramDirectory();
			}
			
			// The load order fixes the indexes SetDefaultTreeNodeImage uses; a picture missing from
			// the program's images folder is replaced by a blank one of the list's size, so the
			// indexes stay in place.
			if(!string.IsNullOrEmpty(programDirectory))
			{
				ImageList.Images.Add(loadImageOrBlank(programDirectory + "/images/clearpixel.gif", imageSize));
				ImageList.Images.Add(loadImageOrBlank(programDirectory + "/images/CLSDFOLD.ICO", imageSize));
				ImageList.Images.Add(loadImageOrBlank(programDirectory + "/images/OPENFOLD.ICO", imageSize));
				ImageList.Images.Add(loadImageOrBlank(programDirectory + "/images/ie.ico", imageSize));
				ImageList.Images.Add(loadImageOrBlank(programDirectory + "/images/ie.ico", imageSize));
			}
		}

		/// <summary>
		/// The picture in the file, or a blank (transparent) one of the given size when the file is
		/// missing or cannot be read.
		/// </summary>
		private System.Drawing.Image loadImageOrBlank(string fileName, Size imageSize)
		{
			System.Drawing.Image image = null;
			try
			{
				if(System.IO.File.Exists(fileName))
				{
					image = Image.FromFile(fileName);
				}
			}
			catch(Exception)
			{
				image = null;
			}
			if(image == null)
			{
				// Width and height are at least 1 because a Bitmap cannot be created with a zero
				// side.
				image = new Bitmap(Math.Max(1, imageSize.Width), Math.Max(1, imageSize.Height));
			}
			return image;
		}
		#endregion

		/// <summary>
		/// Adds only while the controller permits it under rowLimit. The website is found by ID and
		/// placed under the root category whose text equals its category item name. When no such
		/// node exists nothing is added, though IsDirty is still set.
		/// </summary>
		public virtual void AddRow(int rowIndex, int categoryItemID, int websiteID)
		{
			if(treeViewController != null)
			{
			    if(treeViewController.AddRowPermitted(Convert.ToInt32(rowLimit)))
			    {
					SystemUserDAO.Websites
						websites 
						= new SystemUserDAO.Websites();
					
			        DataRow dataRowNew = websites.Find(websiteID);
			        if(dataRowNew != null)
			        {
						// The node gets text and a Tag but no Name and no image, so name lookups
						// through GetTreeNode do not find it.
						TreeNode treeNode
							= new TreeNode();

						treeNode.Tag = dataRowNew;
						treeNode.Text = dataRowNew[websites.FIELD_WEBSITENAME].ToString();
						
						TreeNode treeNodeCategoryItem
							= treeViewController.FindTreeNode(
								Nodes,
								dataRowNew[websites.FIELD_CATEGORYITEMNAME].ToString());
						if(treeNodeCategoryItem != null)
						{
							Nodes[treeNodeCategoryItem.Index].Nodes.Add(treeNode);
						}
	
			            IsDirty = true;
			        }
			        EnableMenuItems();

					websites = null;
			    }
			}
		}

		/// <summary>
		/// Adds a website node for a new row. The controller supplies the website and category item
		/// IDs, the node shows the row's embedded image when there is one, and it goes under the
		/// category node found by table name and ID. The view is marked dirty even when no category
		/// node is found.
		/// </summary>
		public virtual void AddRow(DataRow dataRowNew)
		{
			if(dataRowNew != null)
			{
				if(treeViewController != null)
				{
				    if(treeViewController.AddRowPermitted(Convert.ToInt32(rowLimit)))
				    {
						SystemUserDAO.Websites
							websites 
							= new SystemUserDAO.Websites();
						
						int websiteID = treeViewController.GetWebsiteID(dataRowNew);
						int websiteCategoryItemID
							= treeViewController.GetWebsiteCategoryItemID(dataRowNew);
						string categoryItemName 
							= treeViewController.GetCategoryItemDisplayName(websiteCategoryItemID);
						
						string text = dataRowNew[websites.FIELD_WEBSITENAME].ToString();
						string toolTipText = dataRowNew[websites.FIELD_WEBSITENAME].ToString();
						string imageFileName = "";
						string embeddedImage = dataRowNew[websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
						
						TreeNode treeNode
							= CreateTreeNode(dataRowNew, text, toolTipText, embeddedImage, imageFileName, false);
						
						TreeNode treeNodeCategoryItem
							= treeViewController.FindTreeNode(
								Nodes,
								"CATEGORYITEM",
								websiteCategoryItemID);
						if(treeNodeCategoryItem != null)
						{
							if(Nodes != null)
							{
								Nodes[treeNodeCategoryItem.Index].Nodes.Add(treeNode);
							}
						}
			            IsDirty = true;

				        EnableMenuItems();

						websites = null;
					}
				}
			}
		}

		/// <summary>
		/// Finds the node by the given name, then rereads the website by ID and rewrites the node's
		/// text, tooltip and image from that row. Nothing happens when either lookup fails.
		/// </summary>
		public virtual void UpdateRow(int rowIndex, int websiteid, int categoryItemid,
								string name, string filelocation,
								string embeddedimage, string description)
		{
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites
				websites 
				= new SystemUserDAO.Websites();
			
			if(treeViewController != null)
			{
				TreeNode treeNode = treeViewController.FindTreeNode(Nodes, name);
				DataRow dataRow = null;
				
				if(treeNode != null)
				{
	        		dataRow = websites.Find(websiteid);
					
                    if(dataRow != null)
                    {
						string text = dataRow[websites.FIELD_WEBSITENAME].ToString();
						string toolTipText = dataRow[websites.FIELD_WEBSITENAME].ToString();
						string imageFileName= "";
						string currentTreeNodeEmbeddedImage = dataRow[websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
						bool useDefaultImage = false;
						
						UpdateTreeNode(treeNode, dataRow, text, toolTipText, currentTreeNodeEmbeddedImage, imageFileName, useDefaultImage);
                    }
	            }
			}

			websites = null;
		}

		/// <summary>
		/// Same as UpdateRow, but the node is found by website ID.
		/// </summary>
		public virtual void UpdateTreeNode(int rowIndex, int websiteid, int categoryItemid,
								string name, string filelocation,
								string embeddedimage, string description)
		{
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites
				websites 
				= new SystemUserDAO.Websites();
			
			if(treeViewController != null)
			{
				TreeNode treeNode = treeViewController.FindTreeNode(Nodes, websiteid);
				DataRow dataRow = null;
				
				if(treeNode != null)
				{
	        		dataRow = websites.Find(websiteid);
					
                    if(dataRow != null)
                    {
						string text = dataRow[websites.FIELD_WEBSITENAME].ToString();
						string toolTipText = dataRow[websites.FIELD_WEBSITENAME].ToString();
						string imageFileName= "";
						string currentTreeNodeEmbeddedImage = dataRow[websites.FIELD_WEBSITEEMBEDDEDIMAGE].ToString();
						bool useDefaultImage = false;
						
						UpdateTreeNode(treeNode, dataRow, text, toolTipText, currentTreeNodeEmbeddedImage, imageFileName, useDefaultImage);
                    }
	            }
			}

			websites = null;
		}

		#region view commands
		#region navigation
		public void ScrollToRow(int theRow)
		{
		}
		#endregion
		#region row selection
		/// <summary>
		/// Clamps the index to the last root and clears the selection when the selected node sits
		/// at that position within its parent, whether or not that node is a root.
		/// </summary>
		public void unselectRow(int rowIndex)
		{
			if(Nodes != null)
			{
				if(rowIndex >= Nodes.Count)
				{
					rowIndex = Nodes.Count - 1;
				}
			}

			if(SelectedNode != null)
			{
				if(SelectedNode.Index == rowIndex)
				{
					SelectedNode = null;
				}
			}
		}
		
		public void unselectAllRows()
		{
			SelectedNode = null;
		}

		/// <summary>
		/// Clears the selection unless the selected node's position equals rowIndex, which is
		/// clamped to the last root. Example: with the node at position 2 selected, rowIndex 2
		/// keeps it and rowIndex 1 clears it.
		/// </summary>
		public void unselectAllRows(int rowIndex)
		{
			if(Nodes != null)
			{
				if(rowIndex >= Nodes.Count)
				{
					rowIndex = Nodes.Count - 1;
				}
				
				for(int i = 0; i < Nodes.Count; i++)
				{
					if(i != rowIndex)
					{
						if(SelectedNode != null && SelectedNode.Index == i)
						{
							SelectedNode = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// The tree holds one selection, so the loop ends with the last root selected.
		/// </summary>
		public void selectAllRows()
		{
			if(Nodes != null)
			{
				for(int i = 0; i < Nodes.Count; i++)
				{
					this.SelectedNode = Nodes[i];
				}
			}
		}
		#endregion
	
		#region selected row colors
		public System.Drawing.Brush getBackBrush(string mappingName, int rowNum)
		{
			int columnNum = 0;
			Brush backBrush = getBackBrush(columnNum, rowNum);
			return backBrush;
		}

		/// <summary>
		/// Returns the highlight brush when the root at rowNum is the selected node, white
		/// otherwise. A new brush is returned on each call for the caller to dispose.
		/// </summary>
		public System.Drawing.Brush getBackBrush(int columnNum, int rowNum)
		{
			System.Drawing.Brush backBrush = new SolidBrush(SystemColors.Highlight);
			bool isColumnSelected = isSelected(rowNum, columnNum);
			if (isColumnSelected == false)
			{
				backBrush = new SolidBrush(Color.White);
			}
			return backBrush;
		}

		/// <summary>
		/// Looks only at the root at rowNum; an index past the end gives false.
		/// </summary>
		protected bool isSelected(int rowNum, int columnNum)
		{
            bool isSelected = false;
			if(Nodes != null)
			{
				if(rowNum < Nodes.Count)
				{
					if(SelectedNode == Nodes[rowNum])
					{
						isSelected = true;
					}
				}
			}
			return isSelected;
		}
		#endregion
		#endregion

		#region status bar commands
		/// <summary>
		/// Empty here; setCurrentIDs calls it after each ID update so subclasses can show the IDs.
		/// </summary>
		public virtual void SetStatusBar()
		{
		}

		public virtual void SetStatusBar(string description)
		{
			if(suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentChildPanel(description);
			}
		}

		public virtual void SetStatusBar_CurrentProcess(string description)
		{
			if(suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentProcessPanel(description);
			}
		}
		#endregion
		#region menu items commands
		/// <summary>
		/// Refreshes the File, Edit and Tools menus through the module, taking the File save state
		/// from IsDirty.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			EnableMenuItems_File(IsDirty);
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}

		/// <summary>
		/// Same, with the save state given by the caller.
		/// </summary>
		public virtual void EnableMenuItems(bool isDirty)
		{
			EnableMenuItems_File(isDirty);
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}
		/// <summary>
		/// Every File entry is enabled; only the dirty state varies.
		/// </summary>
		public virtual void EnableMenuItems_File(bool isDirty)
		{
			bool saveMenuItemEnabled = true;
			bool saveMenuItemIsDirty = isDirty;
			bool saveAsMenuItemEnabled = true;
			bool pageSetupMenuItemEnabled = true;
			bool printPreviewMenuItemEnabled = true;
			bool printMenuItemEnabled = true;
			bool exportMenuItemEnabled = true;
			bool refreshMenuItemEnabled = true;
			bool closeMenuItemEnabled = true;

			if(currentModule != null)
			{
				currentModule.EnableMenuItems_File(saveMenuItemEnabled, saveMenuItemIsDirty, saveAsMenuItemEnabled, pageSetupMenuItemEnabled, printPreviewMenuItemEnabled, printMenuItemEnabled, exportMenuItemEnabled, refreshMenuItemEnabled,closeMenuItemEnabled);
			}
		}

		/// <summary>
		/// Starts from fixed defaults, with Paste before and Select all always off. An empty bound
		/// table turns off the copy, paste, positioned add and find entries. The module can also
		/// turn Find off when no open chart supports it.
		/// </summary>
		public virtual void EnableMenuItems_Edit()
		{
			bool undoMenuItemEnabled = true;
			bool redoMenuItemEnabled = true;
			bool cutMenuItemEnabled = true;
			bool copyMenuItemEnabled = true;
			bool pasteMenuItemEnabled = true;
			bool pasteAfterMenuItemEnabled = true;
			bool pasteBeforeMenuItemEnabled = false;
			bool addMenuItemEnabled = true;
			bool addAfterMenuItemEnabled = true;
			bool addBeforeMenuItemEnabled = true;
			bool deleteMenuItemEnabled = true;
			bool findMenuItemEnabled = true;
			bool findNextMenuItemEnabled = true;
			bool selectAllMenuItemEnabled = false;
			
			if(CurrentDataView != null)
			{
				if(CurrentDataView.Table.Rows.Count == 0)
				{
					copyMenuItemEnabled = false;
					pasteMenuItemEnabled = false;
					pasteAfterMenuItemEnabled = false;
					addAfterMenuItemEnabled = false;
					addBeforeMenuItemEnabled = false;
					findMenuItemEnabled = false;
					findNextMenuItemEnabled = false;
					selectAllMenuItemEnabled = false;
				}
			}

			if(currentModule != null)
			{
				if(!currentModule.findReplaceEligibleOpenCharts())
				{
					findMenuItemEnabled = false;
					findNextMenuItemEnabled = false;
				}

				currentModule.EnableMenuItems_Edit(undoMenuItemEnabled, redoMenuItemEnabled, cutMenuItemEnabled, copyMenuItemEnabled, pasteMenuItemEnabled, pasteAfterMenuItemEnabled, pasteBeforeMenuItemEnabled, addMenuItemEnabled, addAfterMenuItemEnabled, addBeforeMenuItemEnabled, deleteMenuItemEnabled, findMenuItemEnabled, findNextMenuItemEnabled, selectAllMenuItemEnabled);
			}
		}
		/// <summary>
		/// The swatch view and spacer swatch entries are enabled only when this view's chart type
		/// ID equals the ID stored for "WebsiteChart". That lookup runs twice on each
		/// call.
		/// </summary>
		public virtual void EnableMenuItems_Tools()
		{
			EnableMenuItems_Tools_SystemTables();

			bool convertMenuItemEnabled = true;
			bool convertAllMenuItemEnabled = true;
			bool convertUndoMenuItemEnabled = true;
			bool convertUndoAllMenuItemEnabled = true;
			bool convertChartMenuItemEnabled = true;
			bool viewSwatchesMenuItemEnabled = true;
			bool addSpacerSwatchMenuItemEnabled = true;
			bool editSpacerSwatchMenuItemEnabled = true;
			bool importSpacerSwatchesMenuItemEnabled = true;
			bool exportSpacerSwatchesMenuItemEnabled = true;
			bool selectSwatchesMenuItemEnabled = true;

			// An empty bound table turns off the convert and select-swatches entries.
			if(CurrentDataView != null)
			{
				if(CurrentDataView.Table.Rows.Count == 0)
				{
					convertMenuItemEnabled = false;
					convertAllMenuItemEnabled = false;
					convertUndoMenuItemEnabled = false;
					convertUndoAllMenuItemEnabled = false;
					convertChartMenuItemEnabled = false;
					selectSwatchesMenuItemEnabled = false;
				}
			}


			if(this.CurrentChartTypeID == GetChartTypeID("WebsiteChart"))
            {
				viewSwatchesMenuItemEnabled = true;
            }
            else
            {
				viewSwatchesMenuItemEnabled = false;
            }
			
			if(this.CurrentChartTypeID == GetChartTypeID("WebsiteChart"))
            {
				addSpacerSwatchMenuItemEnabled = true;
				editSpacerSwatchMenuItemEnabled = true;
            }
            else
            {
				addSpacerSwatchMenuItemEnabled = false;
				editSpacerSwatchMenuItemEnabled = false;
            }
            
			if(currentModule != null)
			{
				currentModule.EnableMenuItems_Tools(convertMenuItemEnabled, convertAllMenuItemEnabled, convertUndoMenuItemEnabled, convertUndoAllMenuItemEnabled, convertChartMenuItemEnabled, viewSwatchesMenuItemEnabled, addSpacerSwatchMenuItemEnabled, editSpacerSwatchMenuItemEnabled, importSpacerSwatchesMenuItemEnabled, exportSpacerSwatchesMenuItemEnabled, selectSwatchesMenuItemEnabled);
			}
		}

		/// <summary>
		/// The column and column-mapping tools are enabled only in Pro mode (module mode number 2).
		/// </summary>
		public virtual void EnableMenuItems_Tools_SystemTables()
		{
			bool columnsMenuItemEnabled = false;
			bool columnMappingsMenuItemEnabled = false;

			if(currentModule != null)
			{			
				if(currentModule.currentModeNumber == mode_Pro)
				{
					columnsMenuItemEnabled = true;
					columnMappingsMenuItemEnabled = true;
				}
				currentModule.EnableMenuItems_Tools(columnsMenuItemEnabled, columnMappingsMenuItemEnabled);
			}
		}
		#endregion
		
		/// <summary>
		/// Looks the chart type up by name and returns its ID, or 0 when there is no such row. So
		/// while "WebsiteChart" is missing, a view whose chart type ID is 0 gets the swatch entries
		/// enabled.
		/// </summary>
		private int GetChartTypeID(string chartName)
		{
			int chartID = 0;
			
			QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO.ChartTypes chartTypes = new QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO.ChartTypes();

			DataRow chartTypeDataRow
				= chartTypes.Find(chartName);
				
			if(chartTypeDataRow != null)
			{
				chartID = Convert.ToInt32(chartTypeDataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
			}
			
			chartTypes = null;
			chartTypeDataRow = null;

			return chartID;
		}

		/// <summary>
		/// Returns the category item ID of a category node's row and 0 for any other row. The node
		/// must carry a row, since a null Tag throws.
		/// </summary>
		private int GetCategoryItemIDFromNode(TreeNode treeNode)
		{
			int categoryItemID = 0;
			
			if(treeNode != null)
			{
				QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems categoryItems
					= new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems();
				
				DataRow nodeDataRow = (DataRow)treeNode.Tag;
				
				if(nodeDataRow.Table.TableName.ToUpper() == "CATEGORYITEM")
				{
					categoryItemID = Convert.ToInt32(nodeDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
				}
				
				categoryItems = null;
				nodeDataRow = null;
			}
			
			return categoryItemID;
		}

		/// <summary>
		/// Filter hooks left empty for subclasses.
		/// </summary>
		public virtual void ApplyFilter(int id)
		{
		}

		public virtual void ApplyFilter(bool showDeleted)
		{
		}

		public virtual void ApplyFilter(int id, bool showDeleted)
		{
		}

		#region commands
		/// <summary>
		/// Saves dataTable through the controller; false without one.
		/// </summary>
		public virtual bool Save()
		{
			bool isSuccessful = false;
			
			if(treeViewController != null)
			{
				isSuccessful = treeViewController.Save(dataTable);
			}
			
			return isSuccessful;
		}		
		
		/// <summary>
		/// Returns the appropriate message to display when attempting to delete an item.
		/// </summary>
		public virtual string GetDeleteMessage()
		{
			return "";
		}
		#endregion
		
		/// <summary>
		/// True when Convert.ToInt32 accepts the text. "12" gives true, while "", "1.5" and values
		/// beyond Int32 give false. A null string converts to 0 and counts as a number.
		/// </summary>
		public bool IsNumber(string numberText)
		{
			try
			{
				int retVal = Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// None without a controller.
		/// </summary>
		public TreeViewController.ITreeViewController.ImageSizeType GetImageSizeType()
		{
			TreeViewController.ITreeViewController.ImageSizeType imageSizeType
				= TreeViewController.ITreeViewController.ImageSizeType.None;
			
			if(treeViewController != null)
			{
				imageSizeType = treeViewController.GetImageSizeType();
			}
			
			return imageSizeType;
		}
		
		/// <summary>
		/// 0 by 0 without a controller.
		/// </summary>
		public System.Drawing.Size GetImageSize()
		{
			System.Drawing.Size imageSize = new Size(0, 0);

			if(treeViewController != null)
			{
				imageSize = treeViewController.GetImageSize();
			}
			
			return imageSize;
		}

	}
}
