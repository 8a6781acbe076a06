/*
 * A Windows Forms tree control that lists category items as folder nodes and, under each one, the
 * sewing patterns linked to it. Each node keeps its source DataRow in Tag, and the type and ID of
 * a node are read from that row. A data constructor creates an ITreeViewController, wires the
 * event handlers and builds the image list. Load and Reload then fill the tree by passing category
 * rows through addTreeNode, which nests each category under its parent and attaches pattern nodes
 * found through the module-item link table. Selection, deletion with undo records, drag and drop,
 * per-node images and menu enabling all work on SelectedNode and the Current* fields, and they
 * report to currentModule when one is set.
 */
namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.TreeViewView
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.Reflection;

    using QuanoLix.easySuite.Controllers.Logger;
    using QuanoLix.easySuite.Controllers.CommonFunctions;

    using QuanoLix.easySuite.Views.ThreadedProgressView;
    using QuanoLix.easySuite.Views.StatusBarView;

	using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.TreeViewController;
	using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;
	using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.LinksView;
	using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
	using QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO;

	/// <summary>
	/// A subclassed TreeView whose many public fields and Current* properties act as state shared
	/// between the handlers below. A node's kind is decided from the table name of the DataRow in
	/// its Tag, not from its depth in the tree.
	/// </summary>
	public class ITreeViewView : System.Windows.Forms.TreeView
	{
		/// <summary>
		/// CurrentTreeNodeType derives one of these kinds from the selected node's Tag row and
		/// falls back to SewingPattern.
		/// </summary>
		public enum TreeNodeTypes
		{
			Category,
			SewingPattern,
		}	

		private const string MODULENAME = "ITreeViewView.cs";

        /// <summary>
        /// Column names are plain public strings, so they can be reassigned at run time. Several of
        /// them alias the same column; for example, COLUMNNAME_ID and COLUMNNAME_SEWINGPATTERNID
        /// both hold SEWINGPATTERNID.
        /// </summary>
        public string COLUMNNAME_ROWID = "ROWID";
        public string COLUMNNAME_ROWNUMBER = "ROWNUMBER";

        public string COLUMNNAME_SEWINGPATTERNID = "SEWINGPATTERNID";                
        public string COLUMNNAME_SEWINGPATTERNNUMBER = "SEWINGPATTERNNUMBER";
        public string COLUMNNAME_SEWINGPATTERNNAME = "SEWINGPATTERNNAME";
        public string COLUMNNAME_SEWINGPATTERNDESCRIPTION = "SEWINGPATTERNDESCRIPTION";
        public string COLUMNNAME_MODULEITEMIMAGEIMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";
        public string COLUMNNAME_MODULEITEMIMAGEEMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";
        public string COLUMNNAME_SEWINGPATTERNLASTUPDATED = "SEWINGPATTERNLASTUPDATED";
        public string COLUMNNAME_SEWINGPATTERNISDELETED = "SEWINGPATTERNTYPEISDELETED";

        public string COLUMNNAME_SEWINGPATTERNCATEGORYITEMID = "CATEGORYITEMID";
        public string COLUMNNAME_SEWINGPATTERNRATINGID = "SEWINGPATTERNRATINGID";

        public string COLUMNNAME_SEWINGPATTERNCATEGORYITEMNAME = "SEWINGPATTERNCATEGORYITEMNAME";
        public string COLUMNNAME_SEWINGPATTERNRATINGEMBEDDEDIMAGE = "SEWINGPATTERNRATINGEMBEDDEDIMAGE";


        /// <summary>
        /// COLUMNNAME_PARENTID and COLUMNNAME_TYPEID both resolve to CATEGORYITEMID, so in these
        /// generic names a pattern's parent is its category item.
        /// </summary>
        public string COLUMNNAME_ID = "SEWINGPATTERNID";                
        public string COLUMNNAME_NAME = "SEWINGPATTERNNAME";
        public string COLUMNNAME_DISPLAYNAME = "SEWINGPATTERNNAME";
        public string COLUMNNAME_FILENAME = "CATEGORYFILENAME";
        public string COLUMNNAME_DESCRIPTION = "SEWINGPATTERNDESCRIPTION";
        public string COLUMNNAME_NUMBER = "SEWINGPATTERNNUMBER";
        public string COLUMNNAME_ISDELETED = "SEWINGPATTERNISDELETED";

        public string COLUMNNAME_PARENTID = "CATEGORYITEMID";
        public string COLUMNNAME_TYPEID = "CATEGORYITEMID";
        public string COLUMNNAME_IMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";
        public string COLUMNNAME_EMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";
        public string COLUMNNAME_LASTUPDATED = "SEWINGPATTERNLASTUPDATED";

        public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";
        public string COLUMNNAME_WIDTH = "COLUMNWIDTH";
        public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";

        public string COLUMNNAME_CATEGORYITEMID = "CATEGORYITEMID";
        public string COLUMNNAME_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        public string COLUMNNAME_RATINGID = "RATINGID";
        public string COLUMNNAME_RATINGNAME = "RATINGNAME";
        public string COLUMNNAME_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";

        private IContainer components = null;

		/// <summary>
		/// Supplies the tables, lookups, undo list, cursors and image size. The parameterless
		/// constructor leaves it null, which is why most methods below check it before use.
		/// </summary>
		public ITreeViewController treeViewController;

        /// <summary>
        /// Logs exceptions from addTreeNode, SetTreeNodeImage, SetCurrentRow(string) and the
        /// mouse-down handler.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();
        public Boolean isCancellingProgress = false;

        public SystemUserDAO.Columns columns;
		public DataTable columnsDataTable;

        public SystemUserDAO.Categories categories;
		public DataTable categoriesDataTable;

        public DataTable categoryItemsDataTable;

		/// <summary>
		/// Caches filled on first use by GetSewingPatternsTreeNodeByCategoryItem. Reload sets them
		/// to null on both this view and the controller, so the next load queries them again.
		/// </summary>
		public DataTable sewingPatternsDataTable;
		public DataTable moduleItemCategoryItemDataTable;

		public DataTable chartTypesDataTable;

		private ToolTip toolTip1;

		public int previouslySelectedRowIndex = 0;
		public Boolean isLoading = false;

        public int spacerSwatchColumnIndex = 1;

		public int spacerLeft = 0;

		public string rowFilter = "";
		public string sort = "";

        /// <summary>
        /// Set by setMouseButton. treeView_Click skips the selection update when this is Right, and
        /// MoveRow forces it to Left before replaying a click.
        /// </summary>
        public MouseButtons currentMouseButton;
        /// <summary>
        /// Shared by PreProcessMessage and ProcessCmdKey. A Delete already handled in
        /// PreProcessMessage is swallowed once when the base class forwards it to ProcessCmdKey,
        /// and that pass clears the flag again.
        /// </summary>
        public Boolean preProcessMessage = false;

        /// <summary>
        /// Dispose sets this to null; addTreeNode creates a new one if it finds it null.
        /// </summary>
        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

		public PropertyDescriptorCollection pcol;

		public DataSet dataSet;
		public DataTable dataTable;
		public DataTable parentDataTable;
		public DataGridTableStyle dgTableStyle;
		public DataGrid dataGrid;
		public SuiteStatusBar suiteStatusBar;

		/// <summary>
		/// The colours and pens are created only in setDefaultSettings, so Dispose checks each pen
		/// for null.
		/// </summary>
		Color colorGray;
		Color colorBlack;
		Color colorWhite;
		Pen grayPen;
		Pen blackPen;
		Pen whitePen;

		/// <summary>
		/// Compared with currentModule.currentModeNumber in EnableMenuItems_Tools_SystemTables to
		/// turn on the system-table and manufacturer menu items.
		/// </summary>
		public int mode_Pro = 2;

		public Boolean doResizeHeadingColumn = false;

		/// <summary>
		/// Passed to treeViewController.AddRowPermitted before either AddRow overload inserts a
		/// node.
		/// </summary>
		public int rowLimit = 10;

		/// <summary>
		/// Action codes stored in the controller's undo list. This class records DeleteRow (3) from
		/// both DeleteTreeNode overloads and MoveRow (9) from MoveRow.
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

		public Boolean IsAllExpanded = false;
		public Boolean IsAllCollapsed = false;

		public Form mdiParent;
		public ITreeViewView currentChartsTreeViewView;
		public IDatagridView currentChartsDataGrid;
		public ILinksView currentChartsLinksView;
		public easyModule currentModule;
		public string currentEmbeddedImage;
		public string currentFilePath;
		public string programDirectory;

		/// <summary>
		/// Inside an undo record, delimiter separates a row's data from its root index, and
		/// undoRedoDelimiter ends each record and each metadata field.
		/// </summary>
		public string delimiter = ",";
		public string undoRedoDelimiter = ";";

		/// <summary>
		/// ResetImageList also assigns this list to the control's ImageList. Every node's
		/// ImageIndex and SelectedImageIndex point into it.
		/// </summary>
		public ImageList currentImageList;

        /// <summary>
        /// nodeIndexUnderMouseToDrag is the data DoTheDragDrop hands to DoDragDrop. screenOffset is
        /// set there from the working area's location.
        /// </summary>
        public int nodeIndexUnderMouseToDrag;
        public int nodeIndexUnderMouseToDrop;
        public Rectangle dragBoxFromMouseDown;
        private Point screenOffset;
        public int currentDragID;
        public int currentParentDragID;

        public string foundTreeNodeNames = "";
        public int searchLoopCount = 0;
        public int maxSearchLoopCount = 1;

		/// <summary>
		/// Compared with the ID found for "SewingPatternChart" in EnableMenuItems_Tools.
		/// GetChartTypeID returns 0 when that name is missing, so a view left at 0 also counts as a
		/// match in that case.
		/// </summary>
		private int currentChartTypeID = 0;

		/// <summary>
		/// Filled by setCurrentIDs from the selected node's row, and by treeView_ItemDrag from the
		/// first column of the dragged row.
		/// </summary>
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

        /// <summary>
        /// Changes only when CurrentParentIDFieldName names a numeric column of the selected row.
        /// treeView_ItemDrag passes it, with CurrentID, to currentModule.SetDragIDs.
        /// </summary>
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

        /// <summary>
        /// Read by setCurrentIDs. That method overwrites CurrentIDFieldName from the node type,
        /// while the parent and grandparent names are left to callers and skipped when empty.
        /// </summary>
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

		public string CurrentParentDisplayName	{get{return currentParentDisplayName;} set{currentParentDisplayName=value;}}

		public bool CurrentShowDeleted	{get{return currentShowDeleted;} set{currentShowDeleted=value;}}

		public DataView CurrentDataView	
		{
			get { return currentDataView;}
			set { currentDataView = value;}
		}

		/// <summary>
		/// Reads the current item of the "SewingPatterns" binding over currentDataView and caches
		/// its row in currentDataRow. When the binding has no current position, the
		/// IndexOutOfRangeException is swallowed and null is returned. When no BindingContext
		/// exists, the last cached row is returned instead.
		/// </summary>
		public DataRow CurrentDataRow	
		{
			get 
			{
				DataRow dataRow = null;
				
				if (BindingContext != null)
				{
                    DataRowView dataRowView = null;
                    CurrencyManager currencyManager = (CurrencyManager)this.BindingContext[currentDataView, "SewingPatterns"];
                    try
                    {
    					dataRowView = (DataRowView)currencyManager.Current;
                    }
                    catch (IndexOutOfRangeException exc)
                    {
                        String message = exc.Message;
                        String stackTrace = exc.StackTrace;
                        return null;
                    }
	
                    dataRow = dataRowView.Row;					

					currentDataRow = dataRow;
				}
				
				if (dataRow == null)
				{
					dataRow = currentDataRow;
				}

				return dataRow;				
			}

			set { currentDataRow = value;}
		}

		/// <summary>
		/// The getter always reports the control's SelectedNode. The setter only stores into
		/// currentTreeNode, which the getter does not read, so assigning this property does not
		/// change the selection.
		/// </summary>
		public TreeNode CurrentTreeNode	
		{
			get 
			{ 
				return SelectedNode;				
			}

			set { currentTreeNode = value;}
		}

		/// <summary>
		/// Recomputed on every read. It starts at SewingPattern and switches to Category when the
		/// selected node's Tag row comes from a table whose lower-cased name is "categoryitem".
		/// With no selection or a null Tag the result is SewingPattern, and any value set through
		/// the setter is overwritten by the next read.
		/// </summary>
		public TreeNodeTypes CurrentTreeNodeType	
		{
			get 
			{
				currentTreeNodeType = TreeNodeTypes.SewingPattern;

				if (CurrentTreeNode != null)
				{
					DataRow dataRow = (DataRow)CurrentTreeNode.Tag;

					if (dataRow != null)
					{
						string tableName = dataRow.Table.TableName.ToLower();

						if (tableName == "categoryitem")
						{				
							currentTreeNodeType = TreeNodeTypes.Category;
						}
						else if (tableName == "sewingPattern")
						{				
							currentTreeNodeType = TreeNodeTypes.SewingPattern;
						}
					}
				}

				return currentTreeNodeType;				
			}

			set { currentTreeNodeType = value;}
		}

		public Boolean IsCurrentNodeExpanded	
		{
			get 
			{ 
				return isCurrentNodeExpanded;				
			}

			set { isCurrentNodeExpanded = value;}
		}

		public String GridCaptionText	{get{return gridCaptionText;} set{gridCaptionText=value;}}
		
		/// <summary>
		/// Passes straight through to currentDataView. While no view is set, it reads as false and
		/// ignores writes.
		/// </summary>
		public Boolean AllowNew			
		{
			get { 
				Boolean allowNew = false;

				if (currentDataView != null)
				{
					allowNew = currentDataView.AllowNew;
				}

				return allowNew;
			}
			
			set {
				if (currentDataView != null)
				{
					currentDataView.AllowNew = value;
				}
			}
		}

		public Boolean AllowAlternativeAdd	{get{return allowAlternativeAdd;} set{allowAlternativeAdd=value;}}
		public String ParentTableName	{get{return parentTableName;} set{parentTableName=value;}}
		public String TableName			{get{return tableName;} set{tableName=value;}}

		public string RowFilter			{get { return rowFilter;}		set {rowFilter = value;}}
		public string Sort				{get { return sort;}			set {sort = value;}}
		public DataViewRowState RowState	{get { return rowState;}		set {rowState = value;}}

		protected string Delimiter		{get { return delimiter;}	set {delimiter = value;}}

		protected TreeNode[] CurrentSelectedTreeNodes	{get { return currentSelectedTreeNodes;}	set {currentSelectedTreeNodes = value;}}

        /// <summary>
        /// Both data constructors set this to AvailableSewingPatterns. treeView_DoubleClick opens
        /// charts only in that state, and getUndoMetaData writes the value by enum name.
        /// </summary>
        private ChartTypes currentChartType;

		public ChartTypes CurrentChartType		{get { return currentChartType;}	set {currentChartType = value;}}
		public int CurrentChartTypeID	{get { return currentChartTypeID;}	set {currentChartTypeID = value;}}
		public int CurrentChartIndex	{get { return currentChartIndex;}	set {currentChartIndex = value;}}

		public int SpacerSwatchColumnIndex	
		{
			get { return spacerSwatchColumnIndex;}	
			set { spacerSwatchColumnIndex = value;}
		}

		/// <summary>
		/// Set by deletes, adds, moves and HandleMouseMove. EnableMenuItems passes it to the File
		/// menu as the availability of Save.
		/// </summary>
		private bool isDirty = false;
		public bool IsDirty	
		{
			get { return isDirty;}			
			set { isDirty = value;}
		}

		private int currentEditionTypeNumber = 0;		
		public int CurrentEditionTypeNumber	
		{
			get { return currentEditionTypeNumber;}			
			set { currentEditionTypeNumber = value;}
		}

		private string currentEditionTypeName = "Trial";		
		public string CurrentEditionTypeName	
		{
			get { return currentEditionTypeName;}			
			set { currentEditionTypeName = value;}
		}

		private EditionType currentEditionType = EditionType.Trial;		
		public EditionType CurrentEditionType	
		{
			get { return currentEditionType;}			
			set { currentEditionType = value;}
		}

		public int CurrentNodeIndex
		{
			get { return currentNodeIndex;}
			set { currentNodeIndex = value;}
		}

        /// <summary>
        /// InitializeVariables parses currentEditionTypeName into this enum, so that string must be
        /// one of these member names; the default "Trial" is.
        /// </summary>
        public enum EditionType
        {
            Trial,
            Standard,
            Pro
        }

        /// <summary>
        /// The members have explicit numeric IDs. treeView_DoubleClick passes the number of
        /// SewingPattern (44) to currentModule.OpenChart.
        /// </summary>
        public enum ChartTypes
        {
            SewingPattern = 44,
            SewingPatterns = 45,
            CategoryItems = 9,
            Columns = 10,
            AvailableSewingPatterns = 46,
            Ratings = 17,
            Keywords = 18,

            CategoryItemSewingPatternsChart = 47,
            KeywordSewingPatternsChart = 48,

			Manufacturers = 3,
			MyInventorySewingPattern = 49,
			MyWishListSewingPattern = 50,
        }


		private int currentChartIndex = 0;

		private string currentChildIDFieldName = "";
		private string currentIDFieldName = "";
		private string currentParentIDFieldName = "";
		private string currentGrandparentIDFieldName = "";

		private int currentID = 0;
		private int currentParentID = 0;
		private int currentGrandparentID = 0;

		private string currentParentDisplayName = "";
		
		private bool currentShowDeleted = false;

		private DataView currentDataView = null;
		private DataRow currentDataRow = null;

		private TreeNode currentTreeNode = null;
		private TreeNodeTypes currentTreeNodeType = TreeNodeTypes.SewingPattern;

		private int currentNodeIndex = 0;
		private Boolean isCurrentNodeExpanded = false;

		private string gridCaptionText = null;

		private Boolean allowAlternativeAdd = false;

		private string parentTableName = "";
		private string tableName = "";

		private DataViewRowState rowState = DataViewRowState.Added | DataViewRowState.CurrentRows | DataViewRowState.ModifiedCurrent | DataViewRowState.OriginalRows;

		public TreeNode[] currentSelectedTreeNodes = null;

		/// <summary>
		/// Leaves treeViewController, currentModule and the image list unset. The null checks in
		/// most methods below cover an instance built this way.
		/// </summary>
		public ITreeViewView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Order matters here: the controller must exist before InitializeTreeViewView, which calls
		/// its InitializeDataTable, reads its font and builds the image list from its image size
		/// and program directory.
		/// </summary>
		public ITreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			InitializeComponent();
			
			CurrentChartType = ITreeViewView.ChartTypes.AvailableSewingPatterns;

			suiteStatusBar = suitestatusbar; 
			currentModule = currentmodule; 
			
			treeViewController = new ITreeViewController(tableName, suitestatusbar, currentmodule);
			treeViewController.SetChartTypeID();

			InitializeTreeViewView();				
			InitializeToolTip();
		}

		/// <summary>
		/// Same steps as the three-argument constructor, but it also keeps the MDI parent form and
		/// passes it to the controller.
		/// </summary>
		public ITreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
		{
			InitializeComponent();
			
			CurrentChartType = ITreeViewView.ChartTypes.AvailableSewingPatterns;

			suiteStatusBar = suitestatusbar; 
			currentModule = currentmodule; 
			mdiParent = mdiparent; 

			treeViewController = new ITreeViewController(tableName, suitestatusbar, currentmodule, mdiParent);
			treeViewController.SetChartTypeID();

			InitializeTreeViewView();
			InitializeToolTip();
		}

		/// <summary>
		/// Besides the designer components, only the references to shared tables and helpers are
		/// dropped, and the tooltip, pens and image list are disposed. The controller is left as
		/// it is.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
				if (toolTip1 != null)
				{
					toolTip1.Dispose();
				}
				if (grayPen != null) grayPen.Dispose();
				if (blackPen != null) blackPen.Dispose();
				if (whitePen != null) whitePen.Dispose();
				if (currentImageList != null)
				{
					currentImageList.Dispose();
				}
				commonFormatFunctions = null;
                columns = null;
                columnsDataTable = null;
                categoryItemsDataTable = null;
                categoriesDataTable = null;
                chartTypesDataTable = null;
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        public void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            HotTracking = true;
        }
		#endregion

		/// <summary>
		/// Turns docking off, although InitializeTreeViewView set it to Fill, so the owner must
		/// place the control, for example through resizeTreeViewView. InitializeVariables runs
		/// first so the controller's category info is set up before the tree is filled.
		/// </summary>
		public virtual void Load()
		{
			this.Dock = DockStyle.None;

			InitializeVariables();
			LoadCategoryItems();

			SetAllowNew(false);
		}

		/// <summary>
		/// Records which chart slot this view fills; getUndoMetaData writes CurrentChartIndex into
		/// every undo record.
		/// </summary>
		public virtual void Load(int chartindex)
		{
			CurrentChartIndex = chartindex;
			Load();
		}

		/// <summary>
		/// Drops only the view's references to these two tables. It leaves the controller's copies
		/// and moduleItemCategoryItemDataTable in place, and it always returns true.
		/// </summary>
		public Boolean ClearTables()
		{
			Boolean isCleared = false;
			
			sewingPatternsDataTable = null;
			categoryItemsDataTable = null;
			
			isCleared = true;

			return isCleared;
		}

		/// <summary>
		/// Remembers the expanded or selected roots, hides the control and suspends drawing, then
		/// clears the nodes and all three cached tables on both sides. It then rebuilds the tree,
		/// re-expands nodes by matching text and sorts.
		/// </summary>
		public virtual void Reload()
		{
			if (treeViewController != null)
			{
				treeViewController.setCursor(Cursors.WaitCursor, "Loading tree ... ");
			}

            // Captured before Nodes.Clear. The rebuilt nodes are new objects, so these old nodes
            // are later matched to them only by Text.
            TreeNode[] treeNodes = GetExpandedTreeNodes();
            
			Visible = false;			
			BeginUpdate();

            Nodes.Clear();
            // Mono's tree keeps a selected node taken away with its parent as SelectedNode, where
            // .NET's has none left once its nodes are cleared.
            SelectedNode = null;
            // Both the view's and the controller's references are cleared, so LoadCategoryItems
            // and GetSewingPatternsTreeNodeByCategoryItem fetch fresh rows instead of reusing the
            // caches.
            moduleItemCategoryItemDataTable = null;
            if (treeViewController != null)
            {
                treeViewController.moduleItemCategoryItemDataTable = null;
            }

            categoryItemsDataTable = null;
            if (treeViewController != null)
            {
                treeViewController.categoryItemsDataTable = null;
            }

            sewingPatternsDataTable = null;
            if (treeViewController != null)
            {
                treeViewController.sewingPatternsDataTable = null;
            }

            LoadCategoryItems();
			
			EndUpdate();	
									
			// Runs after EndUpdate, once the new nodes exist. base.Sort then orders the nodes by
			// text.
			SetExpandedTreeNodes(treeNodes);

			base.Sort();
			Visible = true;

			if (treeViewController != null)
			{
				treeViewController.setCursor(Cursors.Default, "");
			}
		}

		/// <summary>
		/// Looks at root nodes only. It fills a buffer the size of Nodes with the roots that are
		/// expanded or selected, then copies the first j of them into an array of exactly that
		/// size. For example, five roots with the second and fourth expanded give a two-element
		/// array in that order. An empty tree gives an empty array, not null.
		/// </summary>
		public TreeNode[] GetExpandedTreeNodes()
		{
			TreeNode[] userTreeNodes = null;

			if (Nodes != null)
			{
				TreeNode[] treeNodes = new TreeNode[Nodes.Count];
									
				int j = 0;
				foreach (TreeNode treeNode in Nodes)
				{
					if (treeNode.IsExpanded || treeNode.IsSelected)
					{
						treeNodes[j] = treeNode;						
						j++;
					}
				}

				userTreeNodes = new TreeNode[j];
				int k = 0;					
				foreach (TreeNode treeNode in treeNodes)
				{
					if (treeNode != null)
					{
						userTreeNodes[k] = treeNode;						
						k++;
					}
				}				
			}

			return userTreeNodes;
		}

		/// <summary>
		/// For each new root, checks every saved node that was expanded and has the same Text. On a
		/// match it expands the root and passes each of the saved node's children to the one-node
		/// overload, which expands matching names anywhere in the tree. Roots that share a text all
		/// expand. treeNodes must not be null.
		/// </summary>
		public void SetExpandedTreeNodes(TreeNode[] treeNodes)
		{
			foreach (TreeNode treeNode in Nodes)
			{
				if (treeNode.IsExpanded)
				{
					treeNode.Expand();
				}
			
				foreach (TreeNode userTreeNode in treeNodes)
				{
					if (userTreeNode != null)
					{
						if (userTreeNode.IsExpanded)
						{
							if (userTreeNode.Text == treeNode.Text)
							{
								treeNode.Expand();

								foreach (TreeNode childNode in userTreeNode.Nodes)
								{
									SetExpandedTreeNodes(childNode);
								}							
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks a saved subtree. Each expanded saved node, and each expanded child, is passed by
		/// Text to ExpandTreeNodes, which searches the live tree; grandchildren recurse back into
		/// this method.
		/// </summary>
		public void SetExpandedTreeNodes(TreeNode treeNode)
		{
			if (treeNode != null)
			{
				if (treeNode.IsExpanded)
				{
					ExpandTreeNodes(treeNode.Text, treeNode.IsSelected);
				}

				foreach (TreeNode childNode in treeNode.Nodes)
				{
					if (childNode != null)
					{
						if (childNode.IsExpanded)
						{
							ExpandTreeNodes(childNode.Text, childNode.IsSelected);
						}

						foreach (TreeNode treeNode1 in childNode.Nodes)
						{
							SetExpandedTreeNodes(treeNode1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Works at root level only: it expands every root whose Text equals any entry in names.
		/// </summary>
		public void SetExpandedTreeNodes(string[] names)
		{
			foreach (TreeNode treeNode in Nodes)
			{
				foreach (string name in names)
				{
					if (treeNode.Text == name)
					{
						treeNode.Expand();
					}
				}
			}
		}
        
		/// <summary>
		/// Searches the roots, then, under each root that does not match, its children and their
		/// subtrees. A matching root is expanded and, when isSelected is true, selected. A matching
		/// child is expanded but not selected here; deeper matches go through the three-argument
		/// overload with each child's own IsSelected. A null or empty name does nothing.
		/// </summary>
		public void ExpandTreeNodes(string treeNodeName, Boolean isSelected)
        {
            if (!string.IsNullOrEmpty(treeNodeName))
            {
                foreach (TreeNode treeNode in Nodes)
                {
                    if (treeNode.Text == treeNodeName)
                    {
                        treeNode.Expand();
						if (isSelected)
						{
							SelectedNode = treeNode;
						}
                    }
                    else
                    {
                        foreach (TreeNode childNode in treeNode.Nodes)
                        {
                            if (childNode.Text == treeNodeName)
                            {
                                childNode.Expand();
                            }
                            ExpandTreeNodes(childNode, treeNodeName, childNode.IsSelected);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Looks one level below treeNode. When a child's Text matches, the parent treeNode is
		/// expanded so the child shows, and the child becomes SelectedNode only if isSelected is
		/// true; callers pass treeNode's own IsSelected. Each grandchild is then searched in turn
		/// as the new parent.
		/// </summary>
		public void ExpandTreeNodes(TreeNode treeNode, string treeNodeName, Boolean isSelected)
        {
            if (!string.IsNullOrEmpty(treeNodeName))
            {
				foreach (TreeNode childNode in treeNode.Nodes)
				{
					if (childNode.Text == treeNodeName)
					{
						treeNode.Expand();
						if (isSelected)
						{
							SelectedNode = childNode;
						}
					}

					foreach (TreeNode grandchildNode in childNode.Nodes)
					{
						ExpandTreeNodes(grandchildNode, treeNodeName, grandchildNode.IsSelected);
					}
				}
            }
        }

		/// <summary>
		/// Rebuilds the image list first, so image indexes given during this load come after the
		/// base images ResetImageList adds. Any exception stops the load without a message and
		/// keeps the nodes already added.
		/// </summary>
		public virtual void LoadCategoryItems()
		{
			try
			{			
				ResetImageList();

				SystemUserDAO.CategoryItems categoryItemDAO = new SystemUserDAO.CategoryItems();

				if (treeViewController != null)
				{
					categoryItemsDataTable = treeViewController.GetCategoryItemsDataTable();						
				}
	
				if (categoryItemsDataTable != null)
				{	
					string fieldName = categoryItemDAO.FIELD_CATEGORYITEMNAME;
					
					// The empty filter keeps every row, and the second argument sorts them by
					// category name, so categories are added in name order.
					DataRow[] treeCategoryItemDataRows = categoryItemsDataTable.Select("", fieldName);
				
					if (treeCategoryItemDataRows != null)
					{
						foreach(DataRow categoryItemDataRow in treeCategoryItemDataRows)
						{
							addTreeNode(categoryItemDataRow);
						}
					}
				}

				categoryItemDAO = null;
			}
			catch(Exception exc)
			{
				string Message = exc.Message;
				string StackTrace = exc.StackTrace;
			}
		}
	
		/// <summary>
		/// Adds one category row as a node together with its pattern children. A deleted row counts
		/// as added and gets no node. A row already in the tree (same name, table and ID) is
		/// skipped and returns false. A parent ID of 0 puts the node at root; any other parent ID
		/// puts it under the parent's node, and a missing parent row is added first by recursion.
		/// Exceptions while building or attaching give false, and outer exceptions are logged.
		/// </summary>
		private Boolean addTreeNode(DataRow categoryItemDataRow)
		{
			Boolean isAdded = false;

			if (commonFormatFunctions == null)
			{
				commonFormatFunctions = new CommonFormatFunctions();
			}

			if (categoryItemDataRow != null)
			{
				try
				{
					SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();

					if (this.categoryItemsDataTable == null)
					{
						this.categoryItemsDataTable = categoryItemDataRow.Table;
					}
                    // The flag is converted through its string form, so the column must hold text
                    // such as "True" or "False". DBNull gives an empty string, which fails to
                    // convert and lands in the outer catch.
                    Boolean isDeleted = System.Convert.ToBoolean(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMISDELETED].ToString());

                    if (!isDeleted)
                    {                       
                        int categoryItemid = 0;
						if (categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME] != null)
						{
							categoryItemid = System.Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
						}
					
						string categoryItemName = "";
						if (categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME] != null)
						{
							categoryItemName = commonFormatFunctions.FormatStringForDisplay(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
						}
						
						string categoryItemDescription = "";
						if (categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION] != null)
						{
							categoryItemDescription = commonFormatFunctions.FormatStringForDisplay(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION].ToString());
						}
					
						string categoryItemEmbeddedImage = "";
						if (categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE] != null)
						{
							categoryItemEmbeddedImage = categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
						}
					
						string categoryItemImageFileName = "";
						if (categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME] != null)
						{
							categoryItemImageFileName = categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
						}
						
						// GetTreeNode matches on node Name, which CreateTreeNode sets to the
						// display text, and then confirms the table name and the ID.
						Boolean isExistingTreeNode = IsExistingTreeNode(Nodes, categoryItems.TABLE_NAME, categoryItemName, categoryItems.FIELD_CATEGORYITEMID, categoryItemid);
						
						if (!isExistingTreeNode)
						{
							TreeNode treeNodeCategoryItem = CreateTreeNode(categoryItemDataRow, categoryItemName, categoryItemDescription, categoryItemEmbeddedImage, categoryItemImageFileName, true);
                            // The pattern children are built and attached before the category node
                            // joins the tree.
                            TreeNode[] treeNodeSewingPatterns = GetSewingPatternsTreeNodeByCategoryItem(System.Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()));
								try
								{
									if (treeNodeSewingPatterns != null)
									{
										treeNodeCategoryItem.Nodes.AddRange(treeNodeSewingPatterns);
									}
		
									int parentid = System.Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMPARENTID]);
									
									if (parentid == 0)
									{
										if (Nodes != null)
										{
											Nodes.Add(treeNodeCategoryItem);
										}
									}
									else
									{
										string parentdisplayname = "";						
										// The parent's display name is needed because GetTreeNode
										// first finds candidate nodes by Name, which holds the
										// formatted display text.
										DataRow parentDataRow = categoryItems.Find(categoryItemsDataTable, parentid);
										if (parentDataRow != null)
										{
											parentdisplayname = commonFormatFunctions.FormatStringForDisplay(parentDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
										}
					
										if (treeViewController != null)
										{
											TreeNode parenttreeNode = GetTreeNode(Nodes, categoryItems.TABLE_NAME, parentdisplayname, categoryItems.FIELD_CATEGORYITEMID, parentid);
					
											if (parenttreeNode != null)
											{								
												parenttreeNode.Nodes.Add(treeNodeCategoryItem);
											}
											else
											{
												// The recursive call adds the missing parent, and
												// through it any missing ancestors, before the
												// lookup is tried again.
												addTreeNode(parentDataRow);

												parenttreeNode = GetTreeNode(Nodes, categoryItems.TABLE_NAME, parentdisplayname, categoryItems.FIELD_CATEGORYITEMID, parentid);
												if (parenttreeNode != null)
												{								
													if (parenttreeNode.Nodes != null)
													{
														parenttreeNode.Nodes.Add(treeNodeCategoryItem);
													}
												}
											}
										}
									}
									isAdded = true;
								}
								catch(Exception exc)
								{
									string message = exc.Message;	
									string stackTrace = exc.StackTrace;	
									isAdded = false;
								}
                        }
					}
                    else
                    {
                        isAdded = true;
                    }

					categoryItems = null;
				}
				catch(Exception exc)
				{
					errorLogger.LogError(MODULENAME, "addTreeNode(DataRow categoryItemDataRow)", exc.Message, exc.StackTrace, exc);
				}
			}			
		
			return isAdded;
		}

		/// <summary>
		/// A thin wrapper over GetTreeNode: true when a node with this name, table and ID exists in
		/// nodes.
		/// </summary>
		public Boolean IsExistingTreeNode(TreeNodeCollection nodes, String tableName, String text, string idFieldName, int id)
		{
			Boolean isExistingTreeNode = false;

			TreeNode treeNode = GetTreeNode(nodes, tableName, text, idFieldName, id);

			if (treeNode != null)
			{
				isExistingTreeNode = true;
			}

			return isExistingTreeNode;
		}

		/// <summary>
		/// Finds candidates whose Name equals text, then returns the first one whose Tag row has an
		/// upper-cased table name equal to tableName and whose idFieldName value converts to id.
		/// tableName must therefore be upper-case to match. Each candidate's Tag must be a DataRow
		/// with that column, or the cast or the lookup throws to the caller.
		/// </summary>
		public TreeNode GetTreeNode(TreeNodeCollection nodes, String tableName, string text, string idFieldName, int id)
		{
			TreeNode treeNode = null;

			if (nodes != null)
			{				
				// This value is Find's searchAllChildren argument, so the search covers every
				// level of the tree, not only the roots.
				Boolean isRootOnly = true;				
				TreeNode[] treeNodes = nodes.Find(text, isRootOnly);
				
				if (treeNodes != null && treeNodes.Length > 0)
				{					
					foreach (TreeNode node in treeNodes)
					{
						DataRow tagDataRow = (DataRow)node.Tag;

						if (tagDataRow.Table.TableName.ToUpper() == tableName)
						{
							int foundid = System.Convert.ToInt32(tagDataRow[idFieldName].ToString());
							if (foundid == id)
							{
								treeNode = node;
								break;
							}
						}
					}
				}
			}

			return treeNode;
		}

		/// <summary>
		/// Builds the pattern nodes for one category. It selects the category's non-deleted link
		/// rows from the module's link table, looks up each linked pattern by ID, and skips deleted
		/// patterns and names already used. Each node gets a tooltip of manufacturer name plus
		/// pattern number. The array is sized for all link rows and then passed through the
		/// controller's CleanTreeNode. Any exception returns null, which addTreeNode treats as no
		/// children.
		/// </summary>
		public virtual TreeNode[] GetSewingPatternsTreeNodeByCategoryItem(int categoryItemID)
		{
			TreeNode[] treeNodes = null;

			try
			{	
				string dataRowFilter = "";
			
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

				// Unlike most methods, this one uses treeViewController without a null check.
				// Without a controller the exception is caught below and null is returned.
				string categoryItemDisplayName = treeViewController.GetCategoryItemDisplayName(categoryItemID);
			
				SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();
				SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItemDAO = new SystemUserDAO.ModuleItemCategoryItems();	

				Boolean sewingPatternIsDeleted = false;
				// Both tables are cached on the view and loaded once. The link table is limited to
				// currentModule's ID.
				if (moduleItemCategoryItemDataTable == null)
				{
					moduleItemCategoryItemDataTable = moduleItemCategoryItemDAO.LoadByModule(currentModule.currentModuleID);
				}

				if (sewingPatternsDataTable == null)
				{
					sewingPatternsDataTable = sewingPatternDAO.Load();
				}

				// The columns are converted inside the filter so that text-typed columns still
				// compare as numbers and booleans. For category 7 this gives Convert(<category
				// column>, 'System.Int32') = 7 AND Convert(<deleted column>, 'System.Boolean') =
				// False, because false concatenates as "False".
				dataRowFilter = "Convert(" + moduleItemCategoryItemDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryItemID + 
												" AND Convert(" + moduleItemCategoryItemDAO.FIELD_MODULEITEMCATEGORYITEMISDELETED + ", 'System.Boolean') = " + false;					
			
				DataRow[] moduleItemCategoryItemDataRows = moduleItemCategoryItemDataTable.Select(dataRowFilter);

				if (moduleItemCategoryItemDataRows != null && moduleItemCategoryItemDataRows.Length > 0)
				{
					treeNodes = new TreeNode[moduleItemCategoryItemDataRows.Length];

					Int32 j = 0;
					foreach (DataRow dataRow in moduleItemCategoryItemDataRows)
					{
						int moduleItemid = System.Convert.ToInt32(dataRow[moduleItemCategoryItemDAO.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString());
						
						dataRowFilter = "Convert(" + sewingPatternDAO.FIELD_SEWINGPATTERNID + ", 'System.Int32') = " + moduleItemid;
					
						DataRow[] sewingPatternDataRows = sewingPatternsDataTable.Select(dataRowFilter);

						if (sewingPatternDataRows != null && sewingPatternDataRows.Length > 0)
						{
							DataRow sewingPatternDataRow = sewingPatternDataRows[0];

							sewingPatternIsDeleted = System.Convert.ToBoolean(sewingPatternDataRow[sewingPatternDAO.FIELD_SEWINGPATTERNISDELETED].ToString());
							if (!sewingPatternIsDeleted)
							{
								String text = commonFormatFunctions.FormatStringForDisplay(sewingPatternDataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString());
								
								String manufacturerName = commonFormatFunctions.FormatStringForDisplay(sewingPatternDataRow[sewingPatternDAO.FIELD_MANUFACTURERNAME].ToString());
								// The controller is asked for the manufacturer only when the row's
								// own manufacturer name formats to an empty string.
								if (string.IsNullOrEmpty(manufacturerName))
									manufacturerName = treeViewController.GetManufacturerName(System.Convert.ToInt32(sewingPatternDataRow[sewingPatternDAO.FIELD_SEWINGPATTERNMANUFACTURERID].ToString()));
								String toolTipText = manufacturerName + " " + commonFormatFunctions.FormatStringForDisplay(sewingPatternDataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNUMBER].ToString().Trim());
								
                                String embeddedImage = sewingPatternDataRow[sewingPatternDAO.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();                                                                
                                // With the embedded image blanked, SetTreeNodeImage takes its
                                // image-file branch for every pattern node built here.
                                embeddedImage = "";

								String imageFileName = sewingPatternDataRow[sewingPatternDAO.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
		

								TreeNode treeNode = CreateTreeNode(sewingPatternDataRow, text, toolTipText, embeddedImage, imageFileName, false);

								// Duplicates are checked by display text within the array built so
								// far. Only unique names take a slot, so trailing slots can remain
								// null.
								TreeNode existingtreeNode = treeViewController.FindTreeNode(treeNodes, text);
								if (existingtreeNode == null)
								{
									try
									{
										treeNodes[j] = treeNode;
									}
									catch (Exception exc)
									{
										string message = exc.Message;
										string stackTrace = exc.StackTrace;
									}								
									j++;
								}
							}
						}
					}
				}

				commonFormatFunctions = null;
				sewingPatternDAO = null;
				moduleItemCategoryItemDAO = null;

                // Without a controller, cleanTreeNode returns null and the category gets no
                // pattern children.
                treeNodes = cleanTreeNode(treeNodes);

				return treeNodes;
			}
			catch(Exception exc)
			{
				string message = exc.Message;
				string stackTrace = exc.StackTrace;
				return null;
			}
		}

        private TreeNode[] cleanTreeNode(TreeNode[] treeNodes)
        {
            TreeNode[] cleanedUpTreeNodes = null;

            if (treeViewController != null)
            {
                cleanedUpTreeNodes = treeViewController.CleanTreeNode(treeNodes);
            }

            return cleanedUpTreeNodes;
        }

        /// <summary>
        /// Counts the slots that are not null; treeNodes itself must not be null.
        /// </summary>
        private int getTreeNodeCount(TreeNode[] treeNodes)
        {
            int treeNodeCount = 0;

            foreach (TreeNode treeNode in treeNodes)
            {
                if (treeNode != null)
                {
                    treeNodeCount += 1;
                }
            }

            return treeNodeCount;
        }

        /// <summary>
        /// Name gets the same text as Text, because GetTreeNode matches on Name through Nodes.Find.
        /// Tag carries the source row for all later type and ID lookups. If setting the image
        /// throws, the node is still returned with whatever was already set.
        /// </summary>
        public virtual TreeNode CreateTreeNode(DataRow dataRow, String text, string toolTipText, String embeddedImage, String imageFileName, Boolean useDefaultImage)
		{
			TreeNode newTreeNode = new TreeNode();

			try
			{
				newTreeNode.Text = text;
				newTreeNode.Name = text;
				newTreeNode.Tag = dataRow;
				newTreeNode.ToolTipText = toolTipText;
				newTreeNode = SetTreeNodeImage(newTreeNode, embeddedImage, imageFileName, useDefaultImage);

				return newTreeNode;
			}
			catch(Exception exc)
			{
				string Message = exc.Message;
				string StackTrace = exc.StackTrace;

				return newTreeNode;
			}
		}

		/// <summary>
		/// Starts from the default folder or pattern image, then tries an embedded image string
		/// before an image file. A loaded image is appended to currentImageList, and the node
		/// points at the last index. For example, after the five base images from ResetImageList,
		/// the first loaded image gets index 5 and the next one 6. If adding the image fails, the
		/// node falls back to its default image; other failures leave the node as it was.
		/// </summary>
		public virtual TreeNode SetTreeNodeImage(TreeNode treeNode, String embeddedImage, String imageFileName, Boolean useDefaultImage)
		{
			try
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
								
				if (treeNode != null)
				{
					treeNode = SetDefaultTreeNodeImage(treeNode, useDefaultImage);
				}

				Image image = null;

				if (embeddedImage != "")
				{
					image = commonFormFunctions.GetDecodedImage(embeddedImage);
				}
				else if (imageFileName.Trim() != "")
				{
					string imageDirectory = "";

					if (treeViewController != null)
					{
						// A full path to an existing file (as on Unix) is used as it is.
						if (imageFileName.StartsWith("/") && !System.IO.File.Exists(imageFileName))
						{
							// The program directory is prefixed only to names that start with "/"
							// and do not exist as given. Names without a leading "/" go to
							// Image.FromFile unchanged and resolve against the current working
							// directory.
							imageDirectory = treeViewController.programDirectory;
						}
					}
					try 
					{		
						if (!string.IsNullOrEmpty(imageDirectory))
						{
							image = Image.FromFile(imageDirectory + imageFileName);
						}
						else
						{
							image = Image.FromFile(imageFileName);
						}

					}
					catch (System.ArgumentException exc)
					{
						// When the file cannot be read as an image, the code tries EncodeResource
						// and then GetDecodedImage on the same file name, and logs the original
						// exception. If that also throws, the outer catch returns the node
						// unchanged.
						embeddedImage = commonFormFunctions.EncodeResource(imageFileName, "System.Image");
						image = commonFormFunctions.GetDecodedImage(embeddedImage);

						errorLogger.LogError(MODULENAME, "SetTreeNodeImage()", exc.Message, exc.StackTrace, exc);
					}
					catch (System.NotSupportedException exc)
					{
						embeddedImage = commonFormFunctions.EncodeResource(imageFileName, "System.Image");
						image = commonFormFunctions.GetDecodedImage(embeddedImage);

						errorLogger.LogError(MODULENAME, "SetTreeNodeImage()", exc.Message, exc.StackTrace, exc);
					}
					catch (Exception exc)
					{
						errorLogger.LogError(MODULENAME, "SetTreeNodeImage()", exc.Message, exc.StackTrace, exc);
					}
				}
				
				if (image != null)
				{
					try
					{
						if (currentImageList != null)
						{
							if (currentImageList.Images != null)
							{
								currentImageList.Images.Add(image);
	
								if (treeNode != null)
								{
									// The new image is the last entry, so Count - 1 is its index
									// for both the normal and the selected display.
									treeNode.ImageIndex = currentImageList.Images.Count - 1;
									treeNode.SelectedImageIndex = currentImageList.Images.Count - 1;
								}

								// Processes pending window messages after each added image, so
								// other queued events, repaints among them, run in the middle of a
								// load.
								Application.DoEvents();
							}
						}
					}
					catch(Exception exc)
					{
						string Message = exc.Message;
						string StackTrace = exc.StackTrace;

						if (treeNode != null)
						{
							treeNode = SetDefaultTreeNodeImage(treeNode, useDefaultImage);
							
						}
					}
				}

				commonFormFunctions = null;

				return treeNode;
			}
			catch(Exception exc)
			{
				string Message = exc.Message;
				string StackTrace = exc.StackTrace;

				return treeNode;
			}
		}

		/// <summary>
		/// The indexes follow the order in which ResetImageList adds its base images. 1 and 2 are
		/// the closed and open folder icons used for categories, 3 and 4 are the two copies of the
		/// module icon used for patterns, and 0 is the clear pixel.
		/// </summary>
		public virtual TreeNode SetDefaultTreeNodeImage(TreeNode treeNode, Boolean useDefaultImage)
		{			
			if (treeNode != null)
			{
				if (useDefaultImage)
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
		/// Leaves indexes 0 to 5, and any index at or past Count, in place and removes anything
		/// else; it returns true either way. Removing an entry shifts every later image down by one
		/// position.
		/// </summary>
		public Boolean RemoveImageFromImageList(int imageIndex)
		{
			Boolean isRemoved = false;
			
			if (!(imageIndex <= 5 || currentImageList.Images.Count <= imageIndex))
			{
				currentImageList.Images.RemoveAt(imageIndex);
			}

			isRemoved = true;
			
			return isRemoved;
		}

		/// <summary>
		/// Builds a node from a pattern or category row, chosen by the upper-cased table name; rows
		/// from other tables get empty text. The node goes under the category node the controller
		/// finds for categoryItemID, or at root when none is found.
		/// </summary>
		public virtual TreeNode AddTreeNode(DataRow dataRow, int categoryItemID)
		{
			TreeNode treeNode = null;
			String text = "", toolTipText = "", embeddedImage = "", imageFileName = "";
            Boolean useDefaultImage = false; 
			
			if (dataRow != null)
			{
				switch (dataRow.Table.TableName.ToUpper())
				{
					case "SEWINGPATTERN":
						SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();
						text = dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						toolTipText = dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						imageFileName = dataRow[sewingPatternDAO.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
						embeddedImage = dataRow[sewingPatternDAO.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
						useDefaultImage = false;
						sewingPatternDAO = null;
						break;

					case "CATEGORYITEM":
						SystemUserDAO.CategoryItems categoryItemDAO = new SystemUserDAO.CategoryItems();
						text = dataRow[categoryItemDAO.FIELD_CATEGORYITEMNAME].ToString();
						toolTipText = dataRow[categoryItemDAO.FIELD_CATEGORYITEMNAME].ToString();
						imageFileName = dataRow[categoryItemDAO.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
						embeddedImage = dataRow[categoryItemDAO.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
						useDefaultImage = true;
						categoryItemDAO = null;
						break;

					default:
						break;
				}
				
				treeNode = CreateTreeNode(dataRow, text, toolTipText, embeddedImage, imageFileName, useDefaultImage);

				TreeNode parentTreeNode = treeViewController.FindTreeNode(Nodes, "CATEGORYITEM", categoryItemID);

				if (parentTreeNode != null)
				{
					int parentNodeIndex = parentTreeNode.Index;
					if (Nodes[parentNodeIndex] == null)
					{
						for (int i = parentNodeIndex ; i >= 0;  i--)
						{
							if (Nodes[i] != null)
							{
								parentNodeIndex = i;
								break;
							}
						}
					}
					
					if (Nodes[parentNodeIndex] != null)
					{
						Nodes[parentNodeIndex].Nodes.Add(treeNode);
					}
					else
					{
						Nodes.Add(treeNode);
					}
				}
				else
				{
					Nodes.Add(treeNode);
				}
			}
			
			return treeNode;
		}

		/// <summary>
		/// Rewrites Text, Tag and ToolTipText but not Name, so Nodes.Find lookups keep using the
		/// name given at creation. Reapplying the image appends a new entry to the image list
		/// whenever an image loads.
		/// </summary>
		public virtual TreeNode UpdateTreeNode(TreeNode treeNode, DataRow dataRow, String text, string toolTipText, String embeddedImage, String imageFileName, Boolean useDefaultImage)
		{
			if (treeNode != null)
			{
				try
				{
					treeNode.Text = text;					
					treeNode.Tag = dataRow;
					treeNode.ToolTipText = toolTipText;
					treeNode = SetTreeNodeImage(treeNode, embeddedImage, imageFileName, useDefaultImage);
				}
				catch(Exception exc)
				{
					string Message = exc.Message;
					string StackTrace = exc.StackTrace;
				}
			}

			return treeNode;
		}

		public virtual void treeView_Resize(object sender, System.EventArgs e)
		{
		} 

		/// <summary>
		/// After a Delete key release, clears the selection and reselects by the index of the first
		/// remembered selected node, then forgets the remembered selection.
		/// </summary>
		public void treeView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete) 
			{
				unselectAllRows();

				if (currentSelectedTreeNodes != null && currentSelectedTreeNodes.Length > 0 && currentSelectedTreeNodes[0] != null)
				{
					SetCurrentRow(currentSelectedTreeNodes[0].Index);
				}
                
				currentSelectedTreeNodes = null;
			}
		}

        /// <summary>
        /// The Win32 key-down message number; only key-down messages for Delete are intercepted.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// On a key-down Delete it asks for confirmation using GetDeleteMessage's text. Answering
        /// No returns true, so the key counts as handled and nothing is deleted. Answering Yes
        /// deletes the selected node and then lets the base class process the message. Other
        /// messages go straight to the base implementation.
        /// </summary>
        public override Boolean PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
			// The key code is taken from WParam and masked with Keys.KeyCode, so modifier bits do
			// not hide Delete.
			Keys keyData = (Keys)(int)msg.WParam & Keys.KeyCode; 

            if (msg.Msg == WM_KEYDOWN && keyData == Keys.Delete)
            {  
				String deleteMessage = GetDeleteMessage();

				if (MessageBox.Show(deleteMessage, "Confirm delete", MessageBoxButtons.YesNo) == DialogResult.No)
				{
					return true;
				}

                DeleteTreeNode();
                // Set before the base call below, which hands the key to ProcessCmdKey. There the
                // flag makes the same Delete be swallowed and cleared instead of running this
                // method again.
                preProcessMessage = true;
            }
            else if (msg.Msg == WM_KEYDOWN && keyData == Keys.Delete)
            {
                preProcessMessage = false;
				MessageBox.Show("Deleting is not allowed in the Available SewingPatterns panel.", "Deleting Not Allowed", MessageBoxButtons.OK);
                return false;
            }

            return base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Routes Delete. When the module reports a panel-options click, the key goes to the links
        /// view, else to the data grid, else it is swallowed. Otherwise the key runs this view's
        /// PreProcessMessage, unless that method already handled it and set the flag. Other keys
        /// use the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                Boolean isPanelOptionsClick = false;
                if (currentModule != null)
                {
                    isPanelOptionsClick = currentModule.IsPanelOptionsClick();
                }

                if (isPanelOptionsClick)
                {
                    if (currentChartsLinksView != null)
                    {
                        return currentChartsLinksView.PreProcessMessage(ref msg);
                    }
                    else if (currentChartsDataGrid != null)
                    {
                        return currentChartsDataGrid.PreProcessMessage(ref msg);
                    }
                    else
                    {
                        preProcessMessage = false;
                        return true;
                    }
                }
                else
                {
                    if (!preProcessMessage)
                    {
                        return PreProcessMessage(ref msg);
                    }
                    else
                    {
                        preProcessMessage = false;
                        return true;
                    }
                }
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// SetCurrentRow with no arguments hit-tests the mouse position at this moment, not the
        /// event arguments, and IDs are refreshed after it. A right click, as recorded in
        /// currentMouseButton, leaves selection and IDs unchanged. Menus and the module's edit
        /// buttons update in both cases.
        /// </summary>
        public virtual void treeView_Click(object sender, System.EventArgs e)
		{
			if (currentMouseButton != MouseButtons.Right)
			{
				if (CurrentTreeNode != null)
				{
					// Saved before the click changes the selection. treeView_DoubleClick uses it
					// to put the node back into the expanded or collapsed state it had, undoing
					// the toggle a double-click makes.
					IsCurrentNodeExpanded = CurrentTreeNode.IsExpanded;
				}
				
				SetCurrentRow();
				setCurrentIDs();

				IsAllExpanded = false;
				IsAllCollapsed = false;
			}
			
			EnableMenuItems();

			if (currentModule != null)
			{
				currentModule.EnableEditButtons();
				currentModule.Form_Activate(sender, e);
			}
		}

		/// <summary>
		/// In the available-patterns panel, a pattern node opens the SewingPattern chart for its
		/// ID, and a category node opens chart type 19 for its ID. In any other chart type the
		/// handler asks the module to show swatches. The node's saved expand state is restored
		/// afterwards.
		/// </summary>
		public virtual void treeView_DoubleClick(object sender, System.EventArgs e)
		{
			ITreeViewView treeViewView;

			// sender is used only when its runtime type is exactly the named subclass. For any
			// other sender, this base class included, the view itself is used.
			if(sender.GetType() == System.Type.GetType("QuanoLix.easySuite.easyModules.easySewingPatterns.Views.TreeViewView.SewingPatternTreeViewView"))
			{
				treeViewView = ((ITreeViewView)sender);
			}
			else
			{
				treeViewView = this;
			}

			if (treeViewView != null)
			{
				TreeNode treeNode = treeViewView.CurrentTreeNode;
				
				if (treeNode != null)
				{
					switch(currentChartType)
					{
						case ITreeViewView.ChartTypes.AvailableSewingPatterns:
							DataRow dataRow = (DataRow)treeNode.Tag;
							string tableName = dataRow.Table.TableName;
							
							switch (tableName.ToUpper())
							{
								case "SEWINGPATTERN":
									SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();
									// Parsing the number's string back into the enum gives
									// ChartTypes.SewingPattern again, so chartType is 44.
									int chartType = (int) Enum.Parse(typeof(ITreeViewView.ChartTypes), ((int)ITreeViewView.ChartTypes.SewingPattern).ToString());

									if(currentModule != null)
									{
										currentModule.OpenChart(chartType, System.Convert.ToInt32(dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNID].ToString()));
									}
									sewingPatternDAO = null;
									break;
								
								case "CATEGORYITEM":
									SystemUserDAO.CategoryItems categoryItemDAO = new SystemUserDAO.CategoryItems();
									int chartType2 = 19;

									if(currentModule != null)
									{
										currentModule.OpenChart(chartType2, System.Convert.ToInt32(dataRow[categoryItemDAO.FIELD_CATEGORYITEMID].ToString()));
									}
									categoryItemDAO = null;
									break;
							}
							
							break;

						default:
							if (currentModule != null)
							{
								currentModule.menuItemToolsViewSwatches_Click(sender, e);
							}
							break;
					}
				}
			}

			if (CurrentTreeNode != null)
			{
				if (IsCurrentNodeExpanded)
				{
					CurrentTreeNode.Expand();
				}
				else
				{
					CurrentTreeNode.Collapse();
				}
			}
		}

        public virtual void treeView_GotFocus(System.Object sender, System.EventArgs e)
        {
			EnableMenuItems();

			if (currentModule != null)
			{
				currentModule.EnableEditButtons();
			}
        }


        #region Mouse Events
        
        public virtual void treeView_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {

            try
            {
            }
            catch (Exception exc)
            {
                errorLogger.LogError(MODULENAME, "treeView_MouseDown()", exc.Message, exc.StackTrace, exc);
            }
        }

        public virtual void treeView_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// A left drag selects the dragged node, takes its row's first column as CurrentID, reports
        /// the parent and current IDs to the module and starts a Move. A right drag starts a Copy
        /// without touching selection or IDs.
        /// </summary>
        private void treeView_ItemDrag(System.Object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
			if (e.Button == MouseButtons.Left)
			{
				//Set the drag node and initiate the DragDrop
                SelectedNode = (TreeNode)e.Item;
				DataRow dataRow = (DataRow)SelectedNode.Tag;

				if (dataRow != null)
				{
					// The first column must convert to an integer, or the drag fails here.
					CurrentID = System.Convert.ToInt32(dataRow[0].ToString());
				}

				if (currentModule != null)
				{
					currentModule.SetDragIDs(CurrentParentID, CurrentID);
				}

                DoDragDrop(e.Item, DragDropEffects.Move);
			}
			else if (e.Button == MouseButtons.Right)
			{
				DoDragDrop(e.Item, DragDropEffects.Copy);
			}
        }

        /// <summary>
        /// Accepts whatever effect the source allows, so both the Move from a left drag and the
        /// Copy from a right drag are taken as offered.
        /// </summary>
        private void treeView_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Drags the int in nodeIndexUnderMouseToDrag using the controller's custom cursors, then
        /// disposes both cursors when the drag ends; setCursors must create them again before the
        /// next drag.
        /// </summary>
        private void DoTheDragDrop(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (treeViewController != null)
            {
                treeViewController.setCursors();
            }

            screenOffset = System.Windows.Forms.SystemInformation.WorkingArea.Location;
            DragDropEffects dragdropeffects = DoDragDrop(nodeIndexUnderMouseToDrag, DragDropEffects.Copy | DragDropEffects.Move);

            if (treeViewController != null)
            {
                if (treeViewController.myNormalCursor != null)
                    treeViewController.myNormalCursor.Dispose();

                if (treeViewController.myNoDropCursor != null)
                    treeViewController.myNoDropCursor.Dispose();
            }
        }

        /// <summary>
        /// Shows the controller's normal cursor while the effect includes Copy or Move, and its
        /// no-drop cursor otherwise. Without a controller the default cursors stay.
        /// </summary>
        private void treeView_GiveFeedback(System.Object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
        {
            if (treeViewController != null)
            {
                e.UseDefaultCursors = false;

                if ((e.Effect & DragDropEffects.Copy) == DragDropEffects.Copy || (e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
                    Cursor.Current = treeViewController.myNormalCursor;
                else
                    Cursor.Current = treeViewController.myNoDropCursor;
            }
        }

        /// <summary>
        /// Selecting the node under the pointer on each drag-over marks the drop target. e.X and
        /// e.Y are screen coordinates, hence the PointToClient call.
        /// </summary>
        private void treeView_DragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
			Point mousePoint = this.PointToClient(new Point(e.X, e.Y));

			// Set the node to the node at mousePoint
			SelectedNode = this.GetNodeAt(mousePoint); 
        }

        private void treeView_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
			// Point where the mouse is when the mouse button gets released
			Point mousePoint = this.PointToClient(new Point(e.X, e.Y));

			// The node at the release point
			TreeNode nodeAtMousePoint = this.GetNodeAt(mousePoint);           

			// The node that is being dragged (held in the DataObject that is sent with the DragDropEventArgs)
			TreeNode treeNodeDropped = (TreeNode)e.Data.GetData(typeof(TreeNode));

			// A drop onto empty space, onto the dragged node itself or onto one of its descendants
			// is ignored; the descendant check keeps a node from moving inside its own subtree.
			// Only the TreeView nodes change here, and the data tables are not touched.
			if (nodeAtMousePoint != null && !(treeNodeDropped.Equals (nodeAtMousePoint) || ContainsNode(treeNodeDropped, nodeAtMousePoint)))
			{
				if (e.Effect == DragDropEffects.Move)
				{
					treeNodeDropped.Remove(); // remove it from it's current location
					nodeAtMousePoint.Nodes.Add(treeNodeDropped); // add it to the new location
				}
				else if (e.Effect == DragDropEffects.Copy)
				{
					// Clone also copies the node's child nodes.
					nodeAtMousePoint.Nodes.Add((TreeNode)treeNodeDropped.Clone());
				}

				// Ensure the new node is expanded
				nodeAtMousePoint.Expand();
			}                
        }

        // Determine whether one node is a parent or ancestor of a second node.
        private bool ContainsNode(TreeNode node1, TreeNode node2)
        {
			// Check the parent node of the second node.
			if (node2.Parent == null) return false;
            if (node2.Parent.Equals(node1)) return true;

			// If the parent node is not null or equal to the first node, 
			// call the ContainsNode method recursively using the parent of 
			// the second node.
			return ContainsNode(node1, node2.Parent);
        }

		public virtual void treeView_Scroll(System.Object sender, System.EventArgs e)
        {
			SetNodeImages(Nodes);
		}

		public virtual void treeView_EndEdit(System.Object sender, System.EventArgs e)
		{
		}

		private void treeView_Dispose(System.Object sender, System.EventArgs e)
		{
		}

		#endregion

		
		#region Initialize
		/// <summary>
		/// toolTip1 is created but not attached to any control here. Node tooltips come from
		/// ShowNodeToolTips and each node's ToolTipText, and the MouseMove hook drives
		/// HandleMouseMove.
		/// </summary>
		public void InitializeToolTip()
		{
			toolTip1 = new ToolTip();
			toolTip1.InitialDelay = 1000;
			
			MouseMove += new MouseEventHandler(HandleMouseMove);
		}

		/// <summary>
		/// Sets a fixed size and location first, then docks to Fill, which overrides them until
		/// Load or resizeTreeViewView set Dock back to None. Every handler is attached here, so a
		/// second call would subscribe each one twice.
		/// </summary>
		public void InitializeTreeViewView()
		{			
			if (treeViewController != null)
			{
				treeViewController.InitializeDataTable();
			}

			this.Location = new System.Drawing.Point(100, 100);
			this.Name = "treeView";
			this.Size = new System.Drawing.Size(1008, 360);
			this.TabIndex = 0;
			
			ShowPlusMinus			= true;
			ShowNodeToolTips 		= true;
			ShowLines				= true;
			ShowRootLines 			= true;
			
			this.Dock				= System.Windows.Forms.DockStyle.Fill;
			Padding					= new Padding(5);
			KeyUp					+= new System.Windows.Forms.KeyEventHandler (treeView_KeyUp);
			Click					+= new System.EventHandler(treeView_Click);
			DoubleClick				+= new System.EventHandler(treeView_DoubleClick);
			GotFocus				+= new System.EventHandler (treeView_GotFocus);
			Resize					+= new System.EventHandler (treeView_Resize);

			AfterExpand				+= new System.Windows.Forms.TreeViewEventHandler (treeView_AfterExpand);
			AfterCollapse			+= new System.Windows.Forms.TreeViewEventHandler (treeView_AfterCollapse);

			DrawNode					+= new System.Windows.Forms.DrawTreeNodeEventHandler(treeView_DrawNode);
			
			MouseDown				+= new System.Windows.Forms.MouseEventHandler (treeView_MouseDown);		
            MouseUp					+= new System.Windows.Forms.MouseEventHandler (treeView_MouseUp);
            ItemDrag				+= new System.Windows.Forms.ItemDragEventHandler (treeView_ItemDrag);
            DragEnter 				+= new System.Windows.Forms.DragEventHandler (treeView_DragEnter);
            DragOver				+= new System.Windows.Forms.DragEventHandler(treeView_DragOver);
            DragDrop				+= new System.Windows.Forms.DragEventHandler(treeView_DragDrop);

			AllowDrop				= true;
			
			if (treeViewController != null)
			{
				Font					= treeViewController.GetUneditableFont();
			}
			
			dgTableStyle				= new DataGridTableStyle();

			if (currentModule != null)
			{
                this.ContextMenu = currentModule.ContextMenu;
			}
			
			// Built last, so the image size and program directory come from the controller created
			// before this call.
			ResetImageList();
		}

		public virtual void InitializeVariables()
		{
			if (treeViewController != null)
			{
				treeViewController.InitializeCategoryInfo();
			}

			if (treeViewController != null)
			{
				programDirectory	= treeViewController.GetProgramDirectory();
			}
						
			int treeViewRowLimit = 0;
			if (currentModule != null)
			{
				if (currentModule.moduleConfig_Module != null)
				{
					treeViewRowLimit = currentModule.moduleConfig_Module.RowLimit_Trial_Favorites;
				}
			}

            // Enum.Parse without ignoreCase throws for a string that is not an EditionType member
            // name, so CurrentEditionTypeName must hold one before Load.
            currentEditionType = (EditionType) Enum.Parse(typeof(EditionType), currentEditionTypeName);
		}

		/// <summary>
		/// Applies the flag to the DataView behind this control's binding for dataTable, because a
		/// DataTable's CurrencyManager lists its DataView, and also to currentDataView.
		/// </summary>
		public void SetAllowNew(Boolean allowNew)
		{
			CurrencyManager currencyManager = null;

			if (BindingContext != null)
			{
				currencyManager = (CurrencyManager)this.BindingContext[dataTable];
			}

			if (currencyManager != null)
			{
				((DataView)(currencyManager.List)).AllowNew = allowNew;
			}
			
			currencyManager = null;

			if (currentDataView != null)
			{
				currentDataView.AllowNew = allowNew;
			}
		}

		/// <summary>
		/// Works like SetAllowNew, but for AllowDelete.
		/// </summary>
		public void SetAllowDelete(Boolean allowDelete)
		{
			CurrencyManager currencyManager = null;

			if (BindingContext != null)
			{
				currencyManager = (CurrencyManager)this.BindingContext[dataTable];
			}

			if (currencyManager != null)
			{
				((DataView)(currencyManager.List)).AllowDelete = allowDelete;
			}
			
			currencyManager = null;

			if (currentDataView != null)
			{
				currentDataView.AllowDelete = allowDelete;
			}
		}


		/// <summary>
		/// Creates the pens that Dispose releases. pcol receives the property descriptors of the
		/// TableName member of dataSet through the binding context.
		/// </summary>
		public void setDefaultSettings(string titleText)
		{
			colorGray = Color.FromArgb(200, 200, 200);
			colorBlack = Color.FromArgb(0, 0, 0);
			colorWhite = Color.FromArgb(255, 255, 255);

			grayPen = new Pen(colorGray);
			blackPen = new Pen(colorBlack);
			whitePen = new Pen(colorWhite);


			GridCaptionText = titleText;

			this.Dock = DockStyle.None;

			if (this.BindingContext != null)
			{
				pcol = this.BindingContext[dataSet, TableName].GetItemProperties();
			}
		}
		#endregion
		
		/// <summary>
		/// getNumberOfSelectedRows returns 0 or 1, so the array has at most one slot. The scan over
		/// roots and their direct children fills it with the first selected node it meets. Nodes
		/// below the second level are not scanned, so a selected grandchild leaves the single slot
		/// null.
		/// </summary>
		public virtual void setCurrentSelectedTreeNodes()
		{
			int numberOfSelectedRows = getNumberOfSelectedRows();			
			currentSelectedTreeNodes = new TreeNode[numberOfSelectedRows];

			if (numberOfSelectedRows > 0)
			{
				if (currentSelectedTreeNodes.Length == 0)
				{
					currentSelectedTreeNodes = new TreeNode[1];
				}

				int i = 0;

				if (Nodes != null)
				{
					for (int j = 0; j < Nodes.Count; j ++)
					{
						if (Nodes[j].IsSelected)
						{
							if (currentSelectedTreeNodes != null)
							{
								if (i < currentSelectedTreeNodes.Length)
								{
									currentSelectedTreeNodes[i] = Nodes[j];
								}
							}
							i++;
						}

						if (Nodes[j].Nodes != null)
						{
							foreach (TreeNode treeNode in Nodes[j].Nodes)
							{
								if (treeNode.IsSelected)
								{
									if (currentSelectedTreeNodes != null)
									{
										if (i < currentSelectedTreeNodes.Length)
										{
											currentSelectedTreeNodes[i] = treeNode;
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
		/// Reselects the remembered nodes by Text through the controller. SelectedNode holds one
		/// node, so the last one found wins. Every slot must be non-null.
		/// </summary>
		public void resetCurrentSelectedTreeNodes()
		{
			unselectAllRows();

			if (currentSelectedTreeNodes != null)
			{
				for (int i = 0; i < currentSelectedTreeNodes.Length; i++)
				{					
					if (treeViewController != null)
					{
						TreeNode treeNode = treeViewController.FindTreeNode(Nodes, currentSelectedTreeNodes[i].Text);					
						SelectedNode = treeNode;
					}
				}

				currentSelectedTreeNodes = null;
			}
		}

		/// <summary>
		/// Places the control at x 2, y top and fills the container minus margins. For example, a
		/// container of 800 by 600 with top 30 gives a size of 794 by 568, because Left is 2 after
		/// the move: 800 - 4 - 2 and 600 - 30 - 2.
		/// </summary>
		public virtual void resizeTreeViewView(int containerWidth, int containerHeight, int top)
		{			
			Dock = DockStyle.None;
			Point point = new Point(2, top);

			if (Location != point)
			{
				Location = point;
			}

            Size size = new Size(containerWidth - 4 - this.Left, containerHeight - top - 2);

			if (Size != size)
			{
				Size = size;
			}
		}

		public virtual void resizeTreeViewView()
		{
		}

		/// <summary>
		/// Finds a get_TreeViewViewRows method by reflection (case-insensitive, any visibility,
		/// inherited statics included), invokes it, and keeps the items whose ToString ends with
		/// "TreeViewViewRelationshipRow". The result is an empty list when no such method exists,
		/// and the method must return an Array.
		/// </summary>
		public System.Collections.ArrayList getTreeViewViewRowsArray()
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();

			MethodInfo methodInfo = this.GetType().GetMethod("get_TreeViewViewRows", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);

			if (methodInfo != null)
			{
				System.Array treeViewViewRows = (System.Array)methodInfo.Invoke(this, null);

				foreach (object treeViewViewRow in treeViewViewRows)
				{
					if (treeViewViewRow.ToString().EndsWith("TreeViewViewRelationshipRow"))
						arrayList.Add(treeViewViewRow);
				}
			}

			return arrayList;
		}

		/// <summary>
		/// doResizeHeadingColumn works as a one-shot flag. The first mouse move after it is set
		/// marks the view dirty and refreshes the menus, which turns Save on.
		/// </summary>
		private void HandleMouseMove(object sender, MouseEventArgs e)
		{
			if (doResizeHeadingColumn)
			{
				doResizeHeadingColumn = false;
				
				isDirty = true;
				EnableMenuItems();
			}
		}

		/// <summary>
		/// Checks root nodes only, so a selected child gives null; CurrentTreeNode covers every
		/// level.
		/// </summary>
		public TreeNode GetCurrentTreeNode()
		{
			TreeNode treeNode = null;

			foreach (TreeNode node in Nodes)
			{
				if (node.IsSelected)
				{
					treeNode = node;
					break;
				}
			}

			return treeNode;
		}

		public Point getMousePositionPoint()
		{
			int x;
			int y;

			x = Control.MousePosition.X;
			y = Control.MousePosition.Y;

			Point point = this.PointToClient(new Point(x, y));

			return point;
		}

		/// <summary>
		/// Any press that includes the right button counts as Right. Everything else, the middle
		/// button included, is recorded as Left.
		/// </summary>
		public void setMouseButton(MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
			{
				currentMouseButton = MouseButtons.Right;
			}
			else
			{
				currentMouseButton = MouseButtons.Left;
			}
		}

		/// <summary>
		/// rowIndex is a root index. SetCurrentRow clamps it to the last root before DeleteTreeNode
		/// removes the selection.
		/// </summary>
		public virtual void DeleteRow(int rowIndex)
		{
			unselectAllRows();
			SetCurrentRow(rowIndex);
			DeleteTreeNode();
		}

		/// <summary>
		/// Undo data is captured before removal, while the nodes' rows are still reachable. Then
		/// the selected node is removed, the action is recorded with its metadata in front, the
		/// view is marked dirty and the first root is selected. Only nodes leave the tree; the
		/// DataRows stay in their tables.
		/// </summary>
		public virtual void DeleteTreeNode()
		{
			String undoData = getUndoDataForSelectedTreeNodes();

			setCurrentSelectedTreeNodes();
			if (CurrentSelectedTreeNodes != null)
			{
				int cursorCount = CurrentSelectedTreeNodes.Length;

				for (int i = cursorCount - 1; i >= 0; i--)
				{
					TreeNode currentTreeNode = CurrentSelectedTreeNodes[i];

					if (Nodes != null)
					{
						currentTreeNode.Remove();
					}
				}
				if (undoData != "")
				{
					// getUndoMetaData reads the selection again, so its leading count reflects the
					// tree after the removal.
					undoData = getUndoMetaData() + undoData;
					String undoRedoData = undoData;
					if (treeViewController != null)
					{
						treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, undoRedoData);
					}
				}

				IsDirty = true;

				if (Nodes != null)
				{
					if (Nodes.Count > 0)
					{
						SelectedNode = Nodes[0];
					}
				}				
				EnableMenuItems();
			}
		}

		/// <summary>
		/// Removes the given node rather than the selection. Its undo record holds only this node's
		/// row, while the count in the metadata still comes from the current selection.
		/// </summary>
		public virtual void DeleteTreeNode(TreeNode treeNode)
		{
			if (treeNode != null)
			{
				DataRow dataRow = (DataRow)treeNode.Tag;
				String undoData = getUndoData(dataRow);
				
				treeNode.Remove();

				if (undoData != "")
				{
					undoData = getUndoMetaData() + undoData;
					String undoRedoData = undoData;
					if (treeViewController != null)
					{
						treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, undoRedoData);
					}
				}

				IsDirty = true;

				if (Nodes != null)
				{
					if (Nodes.Count > 0)
					{
						SelectedNode = Nodes[0];
					}
				}				
				EnableMenuItems();
			}
		}

		/// <summary>
		/// The format is count;chartType;chartIndex; with the chart type written as its enum name.
		/// For example, one selected node in AvailableSewingPatterns at chart index 0 gives
		/// "1;AvailableSewingPatterns;0;".
		/// </summary>
		public virtual String getUndoMetaData()
		{
			setCurrentSelectedTreeNodes();
			string undoData = "";

			if (CurrentSelectedTreeNodes != null)
			{
				undoData = CurrentSelectedTreeNodes.Length + undoRedoDelimiter + 
							System.Convert.ToString(CurrentChartType) + undoRedoDelimiter + 
							System.Convert.ToString(CurrentChartIndex) + undoRedoDelimiter;
			}
            
			return undoData;
		}

		/// <summary>
		/// Produces the controller's row data, then the delimiter, then the row's root index and
		/// the undo separator. For example, a row under the fourth root gives "&lt;row
		/// data&gt;,3;". Null and deleted rows give an empty string.
		/// </summary>
		public virtual String getUndoData(DataRow dataRow)
		{
			String undoData = "";

			if (dataRow != null)
			{
				if (dataRow.RowState != DataRowState.Deleted)
				{	
					if (treeViewController != null)
					{
						undoData = undoData + treeViewController.getDataFromRow(dataRow) + Delimiter;
					}

					undoData += getRowIndex(dataRow) + undoRedoDelimiter;
				}
			}

			return undoData;
		}

		/// <summary>
		/// Walks the selection from last to first and joins each node's record; nodes without a Tag
		/// are skipped.
		/// </summary>
		public virtual String getUndoDataForSelectedTreeNodes()
		{
			String undoData = "";

			setCurrentSelectedTreeNodes();

			if (CurrentSelectedTreeNodes != null)
			{
				for (int i = CurrentSelectedTreeNodes.Length - 1; i >= 0; i--)
				{				
					if (CurrentSelectedTreeNodes[i] != null)
					{
						if (CurrentSelectedTreeNodes[i].Tag != null)
						{
							DataRow dataRow = (DataRow)CurrentSelectedTreeNodes[i].Tag;
							undoData += getUndoData(dataRow);
						}
					}
				}
			}

			return undoData;
		}

		/// <summary>
		/// Hit-tests where the pointer is now, not where an event happened. A miss passes null,
		/// which leaves the selection alone but still refreshes IDs and menus.
		/// </summary>
		public void SetCurrentRow()
		{
			int x = Control.MousePosition.X;
			int y = Control.MousePosition.Y;

			Point point = this.PointToClient(new Point(x, y));

			TreeViewHitTestInfo treeViewHitTestInfo = HitTest(point.X, point.Y);

			SetCurrentRow(treeViewHitTestInfo.Node);
		}

		/// <summary>
		/// Indexes root nodes only. -1 changes nothing. An index past the end is clamped by calling
		/// this method again with the last index; with no roots that call gets -1 and stops. The
		/// selection is reassigned only when it differs.
		/// </summary>
		public void SetCurrentRow(int rowIndex)
		{
			if (rowIndex != -1)
			{
				if (rowIndex < Nodes.Count)
				{
					UnselectAllTreeNodes();

					try
					{
						if (SelectedNode == null || SelectedNode.Index != rowIndex)
						{
							SelectedNode = Nodes[rowIndex];
							currentTreeNode = Nodes[rowIndex];
							CurrentTreeNode = Nodes[rowIndex];
						}
					}
					catch (Exception exc)
					{
						string message = exc.Message;
						string stackTrace = exc.StackTrace;
					}
				}
				else
				{
					SetCurrentRow(Nodes.Count - 1);
				}
			}

			setCurrentIDs();
			EnableMenuItems();
		}

		public void SetCurrentRow(TreeNode treeNode)
		{
			if (treeNode != null)
			{
				UnselectAllTreeNodes();

				try
				{
					SelectedNode = treeNode;
					currentTreeNode = treeNode;
					CurrentTreeNode = treeNode;
				}
				catch (Exception exc)
				{
					string message = exc.Message;
					string stackTrace = exc.StackTrace;
				}
			}

			setCurrentIDs();
			EnableMenuItems();
		}

		/// <summary>
		/// Remembers the selection, clears it and asks the controller for a row matching findText.
		/// A hit selects the node whose text equals the row's pattern name; a miss restores the
		/// remembered selection. A failing lookup shows a message box and is logged.
		/// </summary>
		public void SetCurrentRow(string findText)
		{
			SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();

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
			catch (Exception exc)
			{
				string message = "This is not a valid value for Find.";
				string caption = "Find";

				if (treeViewController != null)
				{
					treeViewController.MsgBox(message, caption, MessageBoxButtons.OK);
				}

				errorLogger.LogError(MODULENAME, "SetCurrentRow(string findText)", exc.Message, exc.StackTrace, exc);
			}

			if (dataRow != null)
			{
				SetCurrentTreeNode(dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString());
				setCurrentIDs();
			}
			else if (currentSelectedTreeNodes != null)
			{
				for (int i = 0; i < currentSelectedTreeNodes.Length; i++)
				{
					SelectedNode = CurrentSelectedTreeNodes[i];
				}
			}

			EnableMenuItems();

			sewingPatternDAO = null;
		}

		public DataRow FindDataRow(string findText)
		{
			DataRow dataRow = null;

			if (treeViewController != null)
			{
				dataRow = treeViewController.FindDataRow(findText);
			}

			return dataRow;
		}

		/// <summary>
		/// Finds the node by text through the controller, selects and highlights it and scrolls it
		/// into view. Empty text only refreshes IDs and menus.
		/// </summary>
		public void SetCurrentTreeNode(string text)
		{
			if (text != string.Empty)
			{
				if (treeViewController != null)
				{
					TreeNode treeNode = treeViewController.FindTreeNode(Nodes, text);

					if (treeNode != null)
					{
						SelectedNode = treeNode;
						SelectTreeNode(treeNode);
						SelectedNode.EnsureVisible();
					}
				}
			}

			setCurrentIDs();
			EnableMenuItems();
		}

		public void SetCurrentTreeNode(TreeNode treeNode)
		{
			UnselectAllTreeNodes();
			SelectTreeNode(treeNode);

			setCurrentIDs();
			EnableMenuItems();
		}

		/// <summary>
		/// Clears SelectedNode and resets the colours of every node, at every level through the
		/// one-node overload, to black on white.
		/// </summary>
		public void UnselectAllTreeNodes()
		{
			SelectedNode = null;

			foreach (TreeNode treeNode in Nodes)
			{
				UnselectTreeNode(treeNode);

				foreach (TreeNode childNode in treeNode.Nodes)
				{
					UnselectTreeNode(childNode);
					UnselectAllTreeNodes(childNode);
				}
			}
		}

		public void UnselectAllTreeNodes(TreeNode treeNode)
		{
			SelectedNode = null;

			foreach (TreeNode childNode in treeNode.Nodes)
			{
				UnselectTreeNode(childNode);

				foreach (TreeNode grandchildNode in childNode.Nodes)
				{
					UnselectTreeNode(grandchildNode);
					UnselectAllTreeNodes(grandchildNode);
				}
			}
		}

		public void UnselectTreeNode(TreeNode treeNode)
		{
			SelectedNode = null;

			if (treeNode != null)
			{
				// The colours are set on the node itself, so they stay until SelectTreeNode or
				// another unselect changes them.
				treeNode.BackColor = Color.FromKnownColor(KnownColor.White);
				treeNode.ForeColor = Color.FromKnownColor(KnownColor.Black);
			}
		}

		/// <summary>
		/// Sets the node's own back and fore colours to the system highlight pair; they stay until
		/// an unselect method resets them.
		/// </summary>
		public void SelectTreeNode(TreeNode treeNode)
		{
			SelectedNode = treeNode;

			if (SelectedNode != null)
			{
				SelectedNode.BackColor = Color.FromKnownColor(KnownColor.Highlight);
				SelectedNode.ForeColor = Color.FromKnownColor(KnownColor.HighlightText);
			}
		}

		/// <summary>
		/// Picks the ID column from the node type: the pattern ID or the category item ID. It then
		/// copies the ID, parent ID and grandparent ID from the selected node's row when each
		/// column exists and holds an integer; a value that fails keeps the previous ID.
		/// SetStatusBar runs whenever a node is selected.
		/// </summary>
		public virtual void setCurrentIDs()
		{
			if (CurrentTreeNode != null)
			{
				DataRow dataRow = (DataRow)CurrentTreeNode.Tag;

				if (dataRow != null)
				{
					switch (CurrentTreeNodeType)
					{
						case TreeNodeTypes.SewingPattern:
							SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();
							CurrentIDFieldName = sewingPatternDAO.FIELD_SEWINGPATTERNID;
							sewingPatternDAO = null;
							break;

						case TreeNodeTypes.Category:
							SystemUserDAO.CategoryItems categoryItemDAO = new SystemUserDAO.CategoryItems();
							CurrentIDFieldName = categoryItemDAO.FIELD_CATEGORYITEMID;
							categoryItemDAO = null;
							break;
					}

					if (!string.IsNullOrEmpty(CurrentIDFieldName))
					{
						if (dataRow.Table.Columns.Contains(CurrentIDFieldName))
						{
							if (dataRow[CurrentIDFieldName].ToString() != "")
							{
								if (IsNumber(dataRow[CurrentIDFieldName].ToString()))
								{
									currentID = System.Convert.ToInt32(dataRow[CurrentIDFieldName].ToString());
								}
							}
						}

						if (!string.IsNullOrEmpty(CurrentParentIDFieldName))
						{
							if (dataRow.Table.Columns.Contains(CurrentParentIDFieldName))
							{
								if (IsNumber(dataRow[CurrentParentIDFieldName].ToString()))
								{
									currentParentID = System.Convert.ToInt32(dataRow[CurrentParentIDFieldName].ToString());
								}
							}
						}

						if (!string.IsNullOrEmpty(CurrentGrandparentIDFieldName))
						{
							if (dataRow.Table.Columns.Contains(CurrentGrandparentIDFieldName))
							{
								if (IsNumber(dataRow[CurrentGrandparentIDFieldName].ToString()))
								{
									currentGrandparentID = System.Convert.ToInt32(dataRow[CurrentGrandparentIDFieldName].ToString());
								}
							}
						}
					}
				}

				SetStatusBar();
			}
		}

		public int getRowIndex()
		{
			int rowIndex = 0;

			rowIndex = CurrentNodeIndex;

			return rowIndex;
		}

		/// <summary>
		/// Returns the root index of the node whose Tag is this exact row object, or of the root
		/// whose direct child holds it, and 0 when none does. The comparison is by object
		/// reference, not by value.
		/// </summary>
		public int getRowIndex(DataRow dataRow)
		{
			int rowIndex = 0;

			if (dataRow != null)
			{
				if (dataRow.RowState != DataRowState.Deleted)
				{
					if (Nodes != null)
					{
						for (int i = 0; i < Nodes.Count; i++)
						{
							DataRow tagDataRow = (DataRow)Nodes[i].Tag;

							if (tagDataRow == dataRow)
							{
								rowIndex = i;
								break;
							}

							if (Nodes[i].Nodes.Count > 0)
							{
								for (int j = 0; j < Nodes[i].Nodes.Count; j++)
								{
									DataRow childDataRow = (DataRow)Nodes[i].Nodes[j].Tag;

									if (childDataRow == dataRow)
									{
										rowIndex = i;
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
		/// Compares the controller's text form of the row, without its row index, with the view row
		/// at each position from 0 to Nodes.Count - 1. It returns the first equal position, or 0.
		/// currentDataView must have at least as many rows as there are roots, or indexing past its
		/// end throws.
		/// </summary>
		public int getRowIndex(DataRowView dataRow)
		{
			int rowIndex = 0;

			if (treeViewController != null)
			{
				string rowData = treeViewController.getDataFromRowWithoutRowIndex(dataRow);

				if (Nodes != null)
				{
					for (int i = 0; i < Nodes.Count; i++)
					{
						if (currentDataView != null)
						{
							DataRowView dataRowView = CurrentDataView[i];
							string viewRowData = treeViewController.getDataFromRowWithoutRowIndex(dataRowView);

							if (rowData == viewRowData)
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
		/// A TreeView has at most one SelectedNode, so this returns 0 or 1.
		/// </summary>
		public int getNumberOfSelectedRows()
		{
			int numberOfSelectedRows = 0;

			if (SelectedNode != null)
			{
				numberOfSelectedRows++;
			}

			return numberOfSelectedRows;
		}

		public int getNodeIndex()
		{
			return CurrentNodeIndex;
		}

		public int getNodeIndex(TreeNode treeNode)
		{
			int nodeIndex = 0;

			if (treeNode != null)
			{
				nodeIndex = treeNode.Index;
			}

			return nodeIndex;
		}

		/// <summary>
		/// Returns 1 only when the selected node is a root; a selected child gives 0.
		/// </summary>
		public int getNumberOfSelectedNodes()
		{
			int numberOfSelectedNodes = 0;

			if (Nodes != null)
			{
				for (int i = 0; i < Nodes.Count; i++)
				{
					if (SelectedNode == Nodes[i])
					{
						numberOfSelectedNodes++;
					}
				}
			}

			return numberOfSelectedNodes;
		}

		/// <summary>
		/// Deletes the node at root index rowIndexFrom, adds a copy of its row values to
		/// currentDataView's table and inserts a node for it through AddRow, which puts it under
		/// its category rather than at rowIndexTo. newRowIndex only decides what is selected
		/// afterwards.
		/// </summary>
		public void MoveRow(int rowIndexFrom, int rowIndexTo)
		{
			CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

			if (rowIndexFrom != -1 && rowIndexTo != -1)
			{
				if (rowIndexFrom != rowIndexTo)
				{
					SetCurrentRow(rowIndexFrom);

					object[] itemArray = null;
					// The values are copied before DeleteTreeNode, because this copy is what gets
					// added again.
					if (CurrentDataRow != null)
					{
						itemArray = CurrentDataRow.ItemArray;
					}

					DeleteTreeNode();

					// Example with 5 roots, where the delete leaves 4. Moving 1 to 2 walks
					// newRowIndex up to 6, which SetCurrentRow clamps to root 3. Moving 3 to 2
					// brings it down to 1.
					int newRowIndex = rowIndexTo;

					if (Nodes != null)
					{
						for (int i = 0; i < Nodes.Count; i++)
						{
							if (rowIndexFrom < rowIndexTo)
							{
								if (i < newRowIndex)
								{
									newRowIndex++;
								}
							}
							else
							{
								if (i > newRowIndex)
								{
									newRowIndex--;
								}
							}
						}
					}

					if (CurrentDataView != null)
					{
						DataRow dataRow = CurrentDataView.Table.NewRow();

						if (dataRow != null)
						{
							dataRow.ItemArray = itemArray;
							CurrentDataView.Table.Rows.Add(dataRow);
							AddRow(dataRow);
						}
					}

					IsDirty = true;
					EnableMenuItems();

					string undoData = getUndoMetaData() + getUndoDataForSelectedTreeNodes();
					// Every "<to>;" in the record becomes "<from>,<to>;". For example, moving 1 to
					// 2 turns "...,2;" into "...,1,2;".
					undoData = undoData.Replace(rowIndexTo + undoRedoDelimiter, rowIndexFrom + delimiter + rowIndexTo + undoRedoDelimiter);
					string redoData = undoData;

					if (treeViewController != null)
					{
						treeViewController.AddToUndoRedoList(undoRedo_ActionIndex_MoveRow, undoData, redoData);
					}

					unselectAllRows();
					SetCurrentRow(newRowIndex);
					unselectAllRows(newRowIndex);
					unselectRow(rowIndexFrom);
					this.Refresh();

					// Forces a left-button state and replays a click so that treeView_Click runs
					// its selection path, which hit-tests the real mouse position. The selection
					// steps are then repeated to settle on newRowIndex.
					currentMouseButton = MouseButtons.Left;
					treeView_Click(new object(), new EventArgs());

					unselectAllRows();
					SetCurrentRow(newRowIndex);
					unselectAllRows(newRowIndex);
					unselectRow(rowIndexFrom);
					this.Refresh();
				}
			}

			commonConvertFunctions = null;
		}

		public void RedrawRow(int rowIndex)
		{
		}

		/// <summary>
		/// Returns the position among its siblings of the node under the pointer, or 0 when there
		/// is none.
		/// </summary>
		private int GetCurrentRowIndex()
		{
			int x;
			int y;
			int rowIndex = 0;
            
			x = Control.MousePosition.X;
			y = Control.MousePosition.Y;

			Point point = this.PointToClient(new Point(x, y));

			TreeViewHitTestInfo treeViewHitTestInfo = HitTest(point.X, point.Y);

			if (treeViewHitTestInfo.Node != null)
			{
				rowIndex = treeViewHitTestInfo.Node.Index;
			}

			return rowIndex;
		}

		/// <summary>
		/// Takes screen coordinates. A point over no node leaves Node null, and reading its Index
		/// then throws.
		/// </summary>
		private int GetCurrentRowIndex(int x, int y)
		{
			Point point = this.PointToClient(new Point(x, y));
			TreeViewHitTestInfo treeViewHitTestInfo = HitTest(point.X, point.Y);

			int rowIndex = treeViewHitTestInfo.Node.Index;

			return rowIndex;
		}

		private void treeView_DrawNode(System.Object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
		{
			SetNodeImages(e.Node.Nodes);
		}
		/// <summary>
		/// Expanding loads images for the node's children, and collapsing, in the next handler,
		/// removes them again.
		/// </summary>
		private void treeView_AfterExpand(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			SetNodeImages(e.Node.Nodes);
		}

		private void treeView_AfterCollapse(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			RemoveNodeImages(e.Node.Nodes);
		}

		/// <summary>
		/// For each node whose Tag is a DataRow, pattern rows (table name exactly "SEWINGPATTERN")
		/// get their file or embedded image, and other rows get the folder images. The control
		/// refreshes after every node. A node whose Tag is null throws at GetType.
		/// </summary>
		private void SetNodeImages(TreeNodeCollection nodes)
		{
			if (nodes != null)
			{
				bool useDefaultImage = true;
				
				for (int i = 0; i < nodes.Count; i++)
				{
					useDefaultImage = true;
					
					TreeNode treeNode = nodes[i];
					DataRow tagDataRow = null;
					
					String embeddedImage = "";
					String imageFileName = "";

					// Compares the exact type name, so a Tag holding a subclass of DataRow is
					// skipped.
					if (treeNode.Tag.GetType().FullName == "System.Data.DataRow")
					{
						tagDataRow = (DataRow)treeNode.Tag;
					
						SystemUserDAO.SewingPatterns sewingPatterns = new SystemUserDAO.SewingPatterns();

						if (tagDataRow.Table.TableName == "SEWINGPATTERN")
						{
							imageFileName = tagDataRow[sewingPatterns.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
							embeddedImage = tagDataRow[sewingPatterns.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
							useDefaultImage = false;
						}						
						
						sewingPatterns = null;
					}
						
					if (tagDataRow != null)
					{
						treeNode = SetTreeNodeImage(treeNode, embeddedImage, imageFileName, useDefaultImage);

						Refresh ();
					}
				}
			}
		}

		/// <summary>
		/// Removes each tagged node's image from the list, within RemoveImageFromImageList's range
		/// rule, and resets the node to the pattern default images 3 and 4 whatever its table.
		/// </summary>
		private void RemoveNodeImages(TreeNodeCollection nodes)
		{
			if (nodes != null)
			{
				bool useDefaultImage = true;
				
				for (int i = 0; i < nodes.Count; i++)
				{
					useDefaultImage = true;
					
					TreeNode treeNode = nodes[i];
					DataRow tagDataRow = null;
					
					String embeddedImage = "";
					String imageFileName = "";

					if (treeNode.Tag.GetType().FullName == "System.Data.DataRow")
					{
						tagDataRow = (DataRow)treeNode.Tag;
					
						SystemUserDAO.SewingPatterns sewingPatterns = new SystemUserDAO.SewingPatterns();

						if (tagDataRow.Table.TableName == "SEWINGPATTERN")
						{
							imageFileName = tagDataRow[sewingPatterns.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
							embeddedImage = tagDataRow[sewingPatterns.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
							useDefaultImage = false;
						}						
						
						sewingPatterns = null;
					}

					if (tagDataRow != null)
					{
						Boolean isRemoved = RemoveImageFromImageList(treeNode.ImageIndex);
						
						useDefaultImage = false;
	                    
						treeNode = SetDefaultTreeNodeImage(treeNode, useDefaultImage);
						
						Refresh ();
					}
				}
			}
		}

        /// <summary>
        /// Replaces the control's image list with a new 32-bit one sized by the controller,
        /// disposes the old list, and loads five base images from the program directory's images
        /// folder: 0 clear pixel, 1 closed folder, 2 open folder, 3 and 4 the module icon. With no
        /// controller or directory the list stays empty, and a missing file throws from
        /// Image.FromFile.
        /// </summary>
        public void ResetImageList()
        {
            Size size = GetImageSize();

            System.Windows.Forms.ImageList oldImageList = currentImageList;
            currentImageList = new System.Windows.Forms.ImageList();
            currentImageList.ImageSize = size;
            currentImageList.ColorDepth = ColorDepth.Depth32Bit;

            // Assigned before the old list is disposed, so the control never holds a disposed
            // list.
            ImageList = currentImageList;
            if (oldImageList != null)
            {
                oldImageList.Dispose();
            }

			string workingDirectory = "";
			if (treeViewController != null)
			{
				workingDirectory = treeViewController.GetProgramDirectory();
			}
			
			Image image = null;

			if (!string.IsNullOrEmpty(workingDirectory))
			{
				image = Image.FromFile(workingDirectory + @"/images/clearpixel.gif");
				if (image != null)
				{
					// A Bitmap copy is added so that the loaded image, and the lock on its file,
					// can be released at once.
					ImageList.Images.Add(new Bitmap(image));
					image.Dispose();
				}

				image = Image.FromFile(workingDirectory + "/images/CLSDFOLD.ICO");
				if (image != null)
				{
					ImageList.Images.Add(new Bitmap(image));
					image.Dispose();
				}

				image = Image.FromFile(workingDirectory + "/images/OPENFOLD.ICO");
				if (image != null)
				{
					ImageList.Images.Add(new Bitmap(image));
					image.Dispose();
				}

				image = Image.FromFile(workingDirectory + "/images/easySewingPatterns.ico");
				if (image != null)
				{
					ImageList.Images.Add(new Bitmap(image));
					image.Dispose();
				}

				image = Image.FromFile(workingDirectory + "/images/easySewingPatterns.ico");
				if (image != null)
				{
					ImageList.Images.Add(new Bitmap(image));
					image.Dispose();
				}
			}
        }

        public virtual void AddRow(int rowIndex, int manufacturerid, string name, string url, string description, int ratingid)
		{
		}
		
		/// <summary>
		/// Puts the pattern under the root whose text equals the row's manufacturer name, not its
		/// category. The node is created without an image, and IsDirty is set even when no such
		/// root exists.
		/// </summary>
		public virtual void AddRow(int rowIndex, int categoryItemID, int sewingPatternID)
		{
			if (treeViewController != null)
			{
				if (treeViewController.AddRowPermitted(System.Convert.ToInt32(rowLimit)))
				{
					SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();
					DataRow dataRow = sewingPatternDAO.Find(sewingPatternID);
				
					if (dataRow != null)
					{
						TreeNode treeNode = new TreeNode();
	
						treeNode.Tag = dataRow;
						treeNode.Text = dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						TreeNode categoryTreeNode = treeViewController.FindTreeNode(Nodes, dataRow[sewingPatternDAO.FIELD_MANUFACTURERNAME].ToString());

						if (categoryTreeNode != null)
						{
							Nodes[categoryTreeNode.Index].Nodes.Add(treeNode);	
						}
						IsDirty = true;
					}
					EnableMenuItems();

					sewingPatternDAO = null;
				}
			}
		}
		
		/// <summary>
		/// Checks the row limit, builds a pattern node from the row and adds it under the root at
		/// the index of the category node the controller finds for the row's category ID. With no
		/// matching category the node is not added, but IsDirty is still set.
		/// </summary>
		public virtual void AddRow(DataRow dataRowNew)
		{
			if (dataRowNew != null)
			{
				if (treeViewController != null)
				{
					if (treeViewController.AddRowPermitted(System.Convert.ToInt32(rowLimit)))
					{	
						SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();

						int sewingPatternid = treeViewController.GetSewingPatternID(dataRowNew);
						int categoryItemID = treeViewController.GetSewingPatternCategoryItemID(dataRowNew);
						string categoryItemDisplayName = treeViewController.GetCategoryItemDisplayName(categoryItemID);
					
						string text = dataRowNew[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						string toolTipText = dataRowNew[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						string imageFileName = dataRowNew[sewingPatternDAO.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
						string embeddedImage = dataRowNew[sewingPatternDAO.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
						TreeNode treeNode = CreateTreeNode(dataRowNew, text, toolTipText, embeddedImage, imageFileName, false);
						
						TreeNode categoryTreeNode = treeViewController.FindTreeNode(Nodes, "CATEGORYITEM", categoryItemID);

						if (categoryTreeNode != null)
						{
							if (Nodes != null)
							{
								Nodes[categoryTreeNode.Index].Nodes.Add(treeNode);	
							}
						}

						IsDirty = true;
						EnableMenuItems();

						sewingPatternDAO = null;
					}
				}
			}
		}
		
		/// <summary>
		/// Only name and sewingPatternid are used. The node is found by name, then the pattern row
		/// is reloaded by ID and the node is rewritten from it.
		/// </summary>
		public virtual void UpdateRow(int rowIndex, int sewingPatternid, int categoryItemid, 
            string name, string url, string imagefilename, string embeddedimage, string description)
		{
			SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();

			if (treeViewController != null)
			{
				TreeNode treeNode = treeViewController.FindTreeNode(Nodes, name);
				DataRow dataRow = null;
					
				if (treeNode != null)
				{
					dataRow = sewingPatternDAO.Find(sewingPatternid);
					if (dataRow != null)
					{
						string text = dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						string toolTipText = dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						string embeddedImage = dataRow[sewingPatternDAO.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
						string imageFilename = dataRow[sewingPatternDAO.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
						Boolean useDefaultImage = false;
						UpdateTreeNode(treeNode, dataRow, text, toolTipText, embeddedImage, imageFilename, useDefaultImage);
					}
				}
			}

			sewingPatternDAO = null;
		}

		/// <summary>
		/// Works like UpdateRow, but finds the node through the controller by pattern ID instead of
		/// by name.
		/// </summary>
		public virtual void UpdateTreeNode(int rowIndex, int sewingPatternid, int categoryItemid, 
            string name, string url, string imagefilename, string embeddedimage, string description)
		{
			SystemUserDAO.SewingPatterns sewingPatternDAO = new SystemUserDAO.SewingPatterns();
			
			if (treeViewController != null)
			{
				TreeNode treeNode = treeViewController.FindTreeNode(Nodes, sewingPatternid);
				DataRow dataRow = null;
					
				if (treeNode != null)
				{
					dataRow = sewingPatternDAO.Find(sewingPatternid);
					if (dataRow != null)
					{
						string text = dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						string toolTipText = dataRow[sewingPatternDAO.FIELD_SEWINGPATTERNNAME].ToString();
						string embeddedImage = dataRow[sewingPatternDAO.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();
						string imageFilename = dataRow[sewingPatternDAO.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
						Boolean useDefaultImage = false;
						UpdateTreeNode(treeNode, dataRow, text, toolTipText, embeddedImage, imageFilename, useDefaultImage);
					}
				}
			}

			sewingPatternDAO = null;
		}

		public void ScrollToRow(int theRow)
		{
		}

		/// <summary>
		/// Clamps rowIndex to the last root, then clears the selection only when the selected
		/// node's sibling index equals it.
		/// </summary>
		public void unselectRow(int rowIndex)
		{
			if (Nodes != null)
			{
				if (rowIndex >= Nodes.Count)
				{
					rowIndex = Nodes.Count - 1;
				}
			}

			if (SelectedNode != null)
			{
				if (SelectedNode.Index == rowIndex)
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
		/// Reads SelectedNode.Index for every index other than rowIndex (clamped to the last root).
		/// It therefore needs a selected node at rowIndex whenever there are other roots, and it
		/// keeps that selection.
		/// </summary>
		public void unselectAllRows(int rowIndex)
		{
			if (Nodes != null)
			{
				if (rowIndex >= Nodes.Count)
				{
					rowIndex = Nodes.Count - 1;
				}

				for (int i = 0; i < Nodes.Count; i ++)
				{
					if (i != rowIndex)
					{
						if (SelectedNode.Index == i)
						{
							SelectedNode = null;	
						}
					}
				}
			}
		}        

		/// <summary>
		/// SelectedNode holds a single node, so this ends with only the last root selected.
		/// </summary>
		public void selectAllRows()
		{
			if (Nodes != null)
			{
				for (int i = 0; i < Nodes.Count; i ++)
				{
					SelectedNode = Nodes[i];
				}
			}
		}
		
		public System.Drawing.Brush getBackBrush(string mappingName, int rowNum)
		{
			int columnNum = 0;

			System.Drawing.Brush b = getBackBrush(columnNum, rowNum);

			return b;
		}

		/// <summary>
		/// Returns a new highlight brush when the root at rowNum is selected, and a white one
		/// otherwise. The caller owns the returned brush and must dispose it.
		/// </summary>
		public System.Drawing.Brush getBackBrush(int columnNum, int rowNum)
		{
			System.Drawing.Brush b = new System.Drawing.SolidBrush(SystemColors.Highlight);
			Boolean isItemSelected = isSelected(rowNum, columnNum);

			if (!isItemSelected)
			{
				b.Dispose();
				b = new System.Drawing.SolidBrush(Color.White);
			}

			return b;
		}

		protected Boolean isSelected(int rowNum, int columnNum)
		{
			Boolean isSelected = false;

			if (Nodes != null)
			{
				if (rowNum < Nodes.Count)
				{
					if (SelectedNode == Nodes[rowNum])
					{
						isSelected = true;
					}
				}
			}

			return isSelected;
		}

		/// <summary>
		/// Empty here. setCurrentIDs calls it after each ID refresh, which makes it the place where
		/// a subclass can show the selection.
		/// </summary>
		public virtual void SetStatusBar()
		{
		}

		/// <summary>
		/// Pushes File, Edit and Tools availability to the module, in that order; Save follows
		/// IsDirty.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			EnableMenuItems_File(IsDirty);
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}

		public virtual void EnableMenuItems(Boolean isDirty)
		{
			EnableMenuItems_File(isDirty);
			EnableMenuItems_Edit();
			EnableMenuItems_Tools();
		}

		public virtual void EnableMenuItems_File(Boolean isDirty)
		{
			Boolean menuItemFileOpenAvailable = true;
			Boolean menuItemFileSaveAvailable = isDirty;
			Boolean menuItemFileSaveAsAvailable = true;
			Boolean menuItemFileSaveAllAvailable = true;
			Boolean menuItemFilePreviewAvailable = true;
			Boolean menuItemFilePrintAvailable = true;
			Boolean menuItemFileCloseAvailable = true;
			Boolean menuItemFileCloseAllAvailable = true;
			Boolean menuItemFileExitAvailable = true;
		
			if (currentModule != null)
			{
				currentModule.EnableMenuItems_File(menuItemFileOpenAvailable, 
													menuItemFileSaveAvailable, 
													menuItemFileSaveAsAvailable, 
													menuItemFileSaveAllAvailable, 
													menuItemFilePreviewAvailable, 
													menuItemFilePrintAvailable, 
													menuItemFileCloseAvailable, 
													menuItemFileCloseAllAvailable, 
													menuItemFileExitAvailable);
			}
		}

		/// <summary>
		/// Most items start on. Items that depend on content are turned off when currentDataView's
		/// table is empty, and Find and Replace are turned off when the module has no eligible open
		/// chart. Find Again and Insert File stay off in every case.
		/// </summary>
		public virtual void EnableMenuItems_Edit()
		{
			Boolean isGridFocused = true;
			
			Boolean menuItemEditUndoAvailable = true;
			Boolean menuItemEditRedoAvailable = true;
			Boolean menuItemEditCutAvailable = true;
			Boolean menuItemEditCopyAvailable = true;
			Boolean menuItemEditPasteAvailable = true;
			Boolean menuItemEditFindAvailable = true;
			Boolean menuItemEditFindAgainAvailable = false;
			Boolean menuItemEditReplaceAvailable = true;
			Boolean menuItemEditDeleteAvailable = true;
			Boolean menuItemEditSelectAllAvailable = true;
			Boolean menuItemEditUnselectAllAvailable = true;
			Boolean menuItemEditInsertAvailable = true;
			Boolean menuItemEditInsertFileAvailable = false;
			
			if (CurrentDataView != null)
			{
				if (CurrentDataView.Table.Rows.Count == 0)
				{						
					menuItemEditCutAvailable = false;
					menuItemEditCopyAvailable = false;
					menuItemEditPasteAvailable = false;
					menuItemEditSelectAllAvailable = false;
					menuItemEditUnselectAllAvailable = false;
					menuItemEditFindAvailable = false;
					menuItemEditReplaceAvailable = false;
					menuItemEditInsertFileAvailable = false;
				}
			}
			
			if (currentModule != null)
			{
				if (!currentModule.findReplaceEligibleOpenCharts())
				{
					menuItemEditFindAvailable = false;
					menuItemEditReplaceAvailable = false;
				}

				// The argument order differs from the variable order above: Find Again comes
				// before Delete, and Find and Replace come near the end. The list must match the
				// module's signature position by position.
				currentModule.EnableMenuItems_Edit(isGridFocused,
													menuItemEditUndoAvailable, 
													menuItemEditRedoAvailable, 
													menuItemEditCutAvailable, 
													menuItemEditCopyAvailable, 
													menuItemEditPasteAvailable, 
													menuItemEditFindAgainAvailable,
													menuItemEditDeleteAvailable,
													menuItemEditSelectAllAvailable,
													menuItemEditUnselectAllAvailable,
													menuItemEditInsertAvailable,
													menuItemEditFindAvailable,
													menuItemEditReplaceAvailable,
													menuItemEditInsertFileAvailable);
			}
		}

		/// <summary>
		/// Swatches, Bullseye and the general chart view depend only on whether CurrentChartTypeID
		/// equals the ID stored for "SewingPatternChart"; this overrides the empty-table check for
		/// those three. Each call looks the chart type up twice.
		/// </summary>
		public virtual void EnableMenuItems_Tools()
		{
			EnableMenuItems_Tools_SystemTables();	
						
			Boolean menuItemToolsViewChartsColumnsAvailable = true;
			Boolean menuItemToolsViewChartsCategorysAvailable = true;
			Boolean menuItemToolsViewChartsCategoryItemsAvailable = true;
			Boolean menuItemToolsViewChartsRatingsAvailable = true;
			Boolean menuItemToolsViewChartsKeywordsAvailable = true;
			Boolean menuItemToolsViewChartsSwatchesAvailable = true;
			Boolean menuItemToolsViewChartsBullseyeAvailable = true;
			Boolean menuItemToolsViewChartsAvailable = true;
			Boolean menuItemToolsCategorysAvailable = true;
			Boolean menuItemToolsCategoryItemsAvailable = true;
			Boolean menuItemToolsColumnsAvailable = true;
			
			if (CurrentDataView != null)
			{
				if (CurrentDataView.Table.Rows.Count == 0)
				{						
					menuItemToolsViewChartsColumnsAvailable = false;
					menuItemToolsViewChartsCategorysAvailable = false;
					menuItemToolsViewChartsCategoryItemsAvailable = false;
					menuItemToolsViewChartsRatingsAvailable = false;
					menuItemToolsViewChartsKeywordsAvailable = false;
					menuItemToolsViewChartsSwatchesAvailable = false;
					menuItemToolsViewChartsBullseyeAvailable = false;
					menuItemToolsViewChartsAvailable = false;
					menuItemToolsColumnsAvailable = false;
				}
			}

			if (CurrentChartTypeID == GetChartTypeID("SewingPatternChart"))
			{
				menuItemToolsViewChartsSwatchesAvailable = true;
			}
			else
			{
				menuItemToolsViewChartsSwatchesAvailable = false;
			}

			if (CurrentChartTypeID == GetChartTypeID("SewingPatternChart"))
			{
				menuItemToolsViewChartsBullseyeAvailable = true;
				menuItemToolsViewChartsAvailable = true;
			}
			else
			{
				menuItemToolsViewChartsBullseyeAvailable = false;
				menuItemToolsViewChartsAvailable = false;
			}

			if (currentModule != null)
			{
				currentModule.EnableMenuItems_Tools(menuItemToolsViewChartsColumnsAvailable, 
													menuItemToolsViewChartsCategorysAvailable, 
													menuItemToolsViewChartsCategoryItemsAvailable, 
													menuItemToolsViewChartsRatingsAvailable, 
													menuItemToolsViewChartsKeywordsAvailable, 
													menuItemToolsViewChartsSwatchesAvailable, 
													menuItemToolsViewChartsBullseyeAvailable, 
													menuItemToolsViewChartsAvailable, 
													menuItemToolsCategorysAvailable, 
													menuItemToolsCategoryItemsAvailable, 
													menuItemToolsColumnsAvailable);
			}
		}

		/// <summary>
		/// System tables and manufacturers are on only while the module's mode equals mode_Pro,
		/// which is 2.
		/// </summary>
		public virtual void EnableMenuItems_Tools_SystemTables()
		{
			Boolean menuItemToolsSystemTablesAvailable = false;
			Boolean menuItemToolsManufacturersAvailable = false;
			
			if (currentModule != null)
			{
				if (currentModule.currentModeNumber == mode_Pro)
				{
					menuItemToolsSystemTablesAvailable = true;
					menuItemToolsManufacturersAvailable = true;
				}

				currentModule.EnableMenuItems_Tools(menuItemToolsSystemTablesAvailable, 
													menuItemToolsManufacturersAvailable);
			}
		}

		/// <summary>
		/// Looks the chart name up through the chart type DAO and returns its ID, or 0 when no row
		/// is found.
		/// </summary>
		private int GetChartTypeID(string chartName)
		{ 
			int chartTypeID = 0;

			QuanoLix.easySuite.UpdateDAO.ChartTypes chartTypeDAO = new QuanoLix.easySuite.UpdateDAO.ChartTypes();
			DataRow chartTypeDataRow = chartTypeDAO.Find(chartName);
			
			if (chartTypeDataRow != null)
			{
				chartTypeID = System.Convert.ToInt32(chartTypeDataRow[chartTypeDAO.FIELD_CHARTTYPEID].ToString());
			}

			chartTypeDAO = null;
			chartTypeDataRow = null;
			
			return chartTypeID;
		}

		public virtual void ApplyFilter(int id)
		{
		}

		public virtual void ApplyFilter(Boolean showDeleted)
		{
		}
		public virtual void ApplyFilter(int id, Boolean showDeleted)
		{
		}
				

		/// <summary>
		/// Passes dataTable to the controller but returns false whatever the save did.
		/// </summary>
		public virtual Boolean Save()
        {
			Boolean isSaved = false;
			
			if (treeViewController != null)
			{
				treeViewController.Save(dataTable);
			}

			return isSaved;
		}

		/// <summary>
		/// Empty here, so PreProcessMessage's confirmation box shows no text unless a subclass
		/// overrides this method.
		/// </summary>
		public virtual string GetDeleteMessage()
		{
			string deleteMessage = "";

			return deleteMessage;
		}

		/// <summary>
		/// True when Convert.ToInt32 accepts the text. Null counts as a number, because
		/// Convert.ToInt32 turns a null string into 0. Values outside the Int32 range give false.
		/// </summary>
		public Boolean IsNumber(string numberText)
		{
			try
			{
				System.Convert.ToInt32(numberText);
				return true;
			}
			catch { return false; }
		}

		public ITreeViewController.ImageSizeType GetImageSizeType()
		{
			ITreeViewController.ImageSizeType imageSizeType = ITreeViewController.ImageSizeType.Unknown;

			if (treeViewController != null)
			{
				imageSizeType = treeViewController.GetImageSizeType();
			}

			return imageSizeType;
		}

		/// <summary>
		/// Without a controller this returns 0 by 0, and ResetImageList applies that size to the
		/// new list.
		/// </summary>
		public Size GetImageSize()
		{
			Size imageSize = new System.Drawing.Size(0,0);

			if (treeViewController != null)
			{
				imageSize = treeViewController.GetImageSize();
			}

			return imageSize;
		}

	}
}
