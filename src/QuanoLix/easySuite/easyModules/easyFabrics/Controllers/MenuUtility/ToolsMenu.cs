/*
 * Builds the fabrics module's Tools menu, its two toolbar buttons and its context menu, and routes
 * their clicks to the open charts, the available fabrics tree and the system table windows. A
 * constructor stores the parent menu, toolbar and collaborators, then creates the handler and
 * reads the default window placement from the module's preferences. CreateMenuItems must run
 * before CreateContextMenuItems and CreateToolBarButtons, because only InitializeComponent, which
 * it calls, creates the item fields. Main menu items, context items and toolbar buttons share
 * click handlers. Most handlers check the matching main menu item, act through the
 * OpenChartsManager or the tree panel, then have the module recompute which items are enabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.SortView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility
{
	/// <summary>
	/// The Tools Menu controller is responsible for the menu interactions for
	/// adding, editing and deleting categories and fabrics, working with
	/// the rows and columns of the current chart, and modifying the Systems Tables.  
	/// </summary>
	public class ToolsMenu : easySuite.easyModules.Controllers.MenuUtility.IToolsMenu
	{
		/// <summary>
		/// Supplies the images for the owner-drawn items. InitializeComponent creates it inside the
		/// components container and fills it with SetImages before any item asks for an image by
		/// key.
		/// </summary>
		public MenuImage _moduleMenuImages;
		
		
		#region Class Variables
		//holds reference to controller which holds all menu item handling methods
		public MenuUtility_Handler moduleHandler = null;
		/// <summary>
		/// Its preferences give the default window placement, and the fabric handlers call its
		/// OpenChart, ReloadAvailablePanel and CloseDeletedCharts. Only the constructors that take
		/// an OpenChartsManager set it, copying the manager's module.
		/// </summary>
		public easyModule currentModule = null;
		/// <summary>
		/// Gives the chart in front (currentChart), the list of open charts and the module whose
		/// EnableMenuItems runs after each action. When it is null, most handlers skip their work
		/// and the module is not asked to re-enable anything.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController.OpenChartsManager openChartsManager = null;
		/// <summary>
		/// Holds the last Customize Columns form. Each click creates a new one, shows it modally
		/// and disposes it when the using block ends.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Views.CustomizeColumnsView.CustomizeColumnsForm customizeColumns = null;
		/// <summary>
		/// Holds the last Sort form, created and disposed per click in the same way as
		/// customizeColumns.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Views.SortView.SortForm sortForm = null;
		/// <summary>
		/// Kept between clicks so that a Move Rows window that is still visible is brought to the
		/// front instead of opened a second time.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Views.MoveRowView.MoveRowForm moveRow = null;
		/// <summary>
		/// Gives the tree of available fabrics, whose selected node the fabric and view handlers
		/// read. It also gives the info panel whose Add, Edit and Delete button handlers the
		/// category items call. Only the six-argument constructor sets it.
		/// </summary>
		public QuanoLix.easySuite.easyModules.easyFabrics.Views.PanelView.AvailableFabricsPanelView availableFabricsPanelView = null;
        #endregion
        
        
        #region controls
		//menu items
		public System.Windows.Forms.MenuItem menuItemToolsAddCategory;
		public System.Windows.Forms.MenuItem menuItemToolsEditCategory;
		public System.Windows.Forms.MenuItem menuItemToolsDeleteCategory;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator1;
		public System.Windows.Forms.MenuItem menuItemToolsAddFabric;
		public System.Windows.Forms.MenuItem menuItemToolsEditFabric;
		public System.Windows.Forms.MenuItem menuItemToolsDeleteFabric;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator2;
		public System.Windows.Forms.MenuItem menuItemToolsMoveRow;
		public System.Windows.Forms.MenuItem menuItemToolsDeleteRow;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator4;
		public System.Windows.Forms.MenuItem menuItemToolsReorderColorStops;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator5;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator6;
        public System.Windows.Forms.MenuItem menuItemToolsCustomizeColumns;
        public System.Windows.Forms.MenuItem menuItemToolsHideColumn;
		public System.Windows.Forms.MenuItem menuItemToolsSort;
        public System.Windows.Forms.MenuItem menuItemToolsSeparator8;
		/// <summary>
		/// Parent of the seven system table items plus one separator. SetCheckedStatus finds it by
		/// its text "System &amp;Tables", so that text and the search string must stay the same.
		/// </summary>
		public System.Windows.Forms.MenuItem menuItemToolsSystemTables;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesCategoryItems;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesRatings;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesKeywords;
        public System.Windows.Forms.MenuItem menuItemToolsSystemTablesColumns;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesManufacturers;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesFabrics;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesLines;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesSeparator1;
	
		//toolbar buttons
		public System.Windows.Forms.ToolBarButton toolBarButtonToolsDeleteRow; 
		/// <summary>
		/// toolBar_ButtonClick tells the two buttons apart only by the Tag strings set in
		/// InitializeComponent, not by reference.
		/// </summary>
		public System.Windows.Forms.ToolBarButton toolBarButtonToolsMoveRow;

		
		//context menu items
		public System.Windows.Forms.MenuItem contextMenuItemToolsAddCategory;
		/// <summary>
		/// Context items call the same handlers as the main menu items. Those handlers test the
		/// main menu item's availability, so a context click acts only while the matching main menu
		/// item is enabled and visible.
		/// </summary>
		public System.Windows.Forms.MenuItem contextMenuItemToolsEditCategory;
		public System.Windows.Forms.MenuItem contextMenuItemToolsDeleteCategory;
		public System.Windows.Forms.MenuItem contextMenuItemToolsSeparator1;
		public System.Windows.Forms.MenuItem contextMenuItemToolsAddFabric;
		public System.Windows.Forms.MenuItem contextMenuItemToolsEditFabric;
		public System.Windows.Forms.MenuItem contextMenuItemToolsDeleteFabric;
		/// <summary>
		/// The two view items have no main menu counterpart, and their handlers run without any
		/// availability check.
		/// </summary>
		public System.Windows.Forms.MenuItem contextMenuItemToolsViewCategoryItemFabrics;
		public System.Windows.Forms.MenuItem contextMenuItemToolsViewKeywordFabrics;
		public System.Windows.Forms.MenuItem contextMenuItemToolsSeparator2;
        public System.Windows.Forms.MenuItem contextMenuItemToolsDeleteRow;
        public System.Windows.Forms.MenuItem contextMenuItemToolsSeparator3;
        public System.Windows.Forms.MenuItem contextMenuItemToolsReorderColorStops;
        public System.Windows.Forms.MenuItem contextMenuItemToolsCustomizeColumns;
        public System.Windows.Forms.MenuItem contextMenuItemToolsHideColumn;
		public System.Windows.Forms.MenuItem contextMenuItemToolsSort;
        public System.Windows.Forms.MenuItem contextMenuItemToolsSeparator4;
        public System.Windows.Forms.MenuItem contextMenuItemToolsMoveRow;
        public System.Windows.Forms.MenuItem contextMenuItemToolsSeparator5;
		public System.Windows.Forms.MenuItem contextMenuItemToolsSeparator6;
        #endregion

        #region constructors
		/// <summary>
		/// InitializeHandler runs while currentModule is still null. The handler therefore gets no
		/// module, and SetDefaultWindowSettings leaves the default window fields unchanged.
		/// </summary>
		public ToolsMenu()
		{
			InitializeHandler();
			SetDefaultWindowSettings();
			// SetClickEvents attaches handlers only while this flag is false.
			methodsPreviouslyAppended = false;
		}

		/// <summary>
		/// Like the parameterless constructor, but it also keeps the parent menu, which
		/// SetCheckedStatus searches, and the toolbar, whose ButtonClick CreateToolBarButtons
		/// subscribes to.
		/// </summary>
		public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar)
		{
			InitializeHandler();
			SetDefaultWindowSettings();
			this.parentMenuItem = parentMenuItem;
			parentToolBar = parenttoolbar;
			methodsPreviouslyAppended = false;
		}

		/// <summary>
		/// Here InitializeHandler and SetDefaultWindowSettings run after currentModule is
		/// assigned. Both see the module taken from the charts manager, so the handler and the
		/// default window fields come from that module.
		/// </summary>
		public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, 
			OpenChartsManager openchartsmanager)
		{
			this.parentMenuItem = parentMenuItem;
			parentToolBar = parenttoolbar;
			openChartsManager = openchartsmanager;
			if (openChartsManager != null)
			{
				currentModule = openChartsManager.currentModule;
			}
			InitializeHandler();
			SetDefaultWindowSettings();
			methodsPreviouslyAppended = false;
		}

		/// <summary>
		/// The only constructor here that stores the tree panel, which the category, fabric and
		/// view handlers read. It is also the only one that assigns mdiParent, which
		/// isMenuItemAvailable needs before any item counts as available.
		/// </summary>
		public ToolsMenu(MenuItem parentMenuItem, 
			ToolBar parenttoolbar, 
			OpenChartsManager openchartsmanager,
			AvailableFabricsPanelView availablefabricspanelview,
			System.Windows.Forms.Form mdiparent,
			SuiteStatusBar suitestatusbar)
		{
			this.parentMenuItem = parentMenuItem;
			parentToolBar = parenttoolbar;
			openChartsManager = openchartsmanager;
			if (openChartsManager != null)
			{
				currentModule = openChartsManager.currentModule;
			}
			availableFabricsPanelView = availablefabricspanelview;
			mdiParent = mdiparent;
			// The status bar is used together with mdiParent when msgBox first builds its handler.
			suiteStatusBar = suitestatusbar;
			InitializeHandler();
			SetDefaultWindowSettings();
			methodsPreviouslyAppended = false;
		}
		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Creates every menu item, toolbar button and context item and sets its text, image key,
		/// owner drawing and index. The item fields stay null until this runs, which is why the
		/// Create methods and the enabling calls depend on it having run. Text "-" turns an item
		/// into a separator line.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToolsMenu));
			this.menuItemToolsAddCategory = new System.Windows.Forms.MenuItem();
			this.menuItemToolsEditCategory = new System.Windows.Forms.MenuItem();
			this.menuItemToolsDeleteCategory = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsAddFabric = new System.Windows.Forms.MenuItem();
			this.menuItemToolsEditFabric = new System.Windows.Forms.MenuItem();
			this.menuItemToolsDeleteFabric = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsMoveRow = new System.Windows.Forms.MenuItem();
			this.menuItemToolsDeleteRow = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator4 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsReorderColorStops = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator5 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator6 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsCustomizeColumns = new System.Windows.Forms.MenuItem();
			this.menuItemToolsHideColumn = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSort = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator8 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTables = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesCategoryItems = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesRatings = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesKeywords = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesColumns = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesManufacturers = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesFabrics = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesLines = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesSeparator1 = new System.Windows.Forms.MenuItem();
			this.toolBarButtonToolsDeleteRow = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsMoveRow = new System.Windows.Forms.ToolBarButton();
			this.contextMenuItemToolsAddCategory = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsEditCategory = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsDeleteCategory = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator1 = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsAddFabric = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsEditFabric = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsDeleteFabric = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsViewCategoryItemFabrics = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsViewKeywordFabrics = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator3 = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsDeleteRow = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator4 = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsReorderColorStops = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator5 = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsMoveRow = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator6 = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsCustomizeColumns = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsHideColumn = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSort = new System.Windows.Forms.MenuItem();
			this._moduleMenuImages = new QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib.MenuImage(this.components);
			//Create images for menu items
			_moduleMenuImages.SetImages();
			// 
			// menuItemToolsAddCategory
			// 
			this.menuItemToolsAddCategory.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsAddCategory, "66");
			this.menuItemToolsAddCategory.OwnerDraw = true;
			this.menuItemToolsAddCategory.Text = "&Add Category";
			// 
			// menuItemToolsEditCategory
			// 
			this.menuItemToolsEditCategory.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsEditCategory, "67");
			this.menuItemToolsEditCategory.OwnerDraw = true;
			this.menuItemToolsEditCategory.Text = "&Edit Category";
			// 
			// menuItemToolsDeleteCategory
			// 
			this.menuItemToolsDeleteCategory.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteCategory, "15");
			this.menuItemToolsDeleteCategory.OwnerDraw = true;
			this.menuItemToolsDeleteCategory.Text = "&Delete Category";
			// 
			// menuItemToolsSeparator1
			// 
			this.menuItemToolsSeparator1.Index = 10;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator1, null);
			this.menuItemToolsSeparator1.OwnerDraw = true;
			this.menuItemToolsSeparator1.Text = "-";
			// 
			// menuItemToolsAddFabric
			// 
			this.menuItemToolsAddFabric.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsAddFabric, "66");
			this.menuItemToolsAddFabric.OwnerDraw = true;
			this.menuItemToolsAddFabric.Text = "&Add Fabric";
			// 
			// menuItemToolsEditFabric
			// 
			this.menuItemToolsEditFabric.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsEditFabric, "67");
			this.menuItemToolsEditFabric.OwnerDraw = true;
			this.menuItemToolsEditFabric.Text = "&Edit Fabric";
			// 
			// menuItemToolsDeleteFabric
			// 
			this.menuItemToolsDeleteFabric.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteFabric, "15");
			this.menuItemToolsDeleteFabric.OwnerDraw = true;
			this.menuItemToolsDeleteFabric.Text = "&Delete Fabric";
			// 
			// menuItemToolsSeparator2
			// 
			this.menuItemToolsSeparator2.Index = 10;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator2, null);
			this.menuItemToolsSeparator2.OwnerDraw = true;
			this.menuItemToolsSeparator2.Text = "-";
			// 
			// menuItemToolsDeleteRow
			// 
			this.menuItemToolsDeleteRow.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteRow, "15");
			this.menuItemToolsDeleteRow.OwnerDraw = true;
			this.menuItemToolsDeleteRow.Text = "&Delete Row";
			// 
			// menuItemToolsReorderColorStops
			// 
			this.menuItemToolsReorderColorStops.Index = 9;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsReorderColorStops, null);
			this.menuItemToolsReorderColorStops.OwnerDraw = true;
			this.menuItemToolsReorderColorStops.Text = "Re&order Rows";
			// 
			// menuItemToolsSeparator4
			// 
			this.menuItemToolsSeparator4.Index = 10;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator4, null);
			this.menuItemToolsSeparator4.OwnerDraw = true;
			this.menuItemToolsSeparator4.Text = "-";
			// 
			// menuItemToolsMoveRow
			// 
			this.menuItemToolsMoveRow.Index = 11;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsMoveRow, "65");
			this.menuItemToolsMoveRow.OwnerDraw = true;
			this.menuItemToolsMoveRow.Text = "Move Rows";
			// 
			// menuItemToolsSeparator8
			// 
			this.menuItemToolsSeparator8.Index = 12;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator8, null);
			this.menuItemToolsSeparator8.OwnerDraw = true;
			this.menuItemToolsSeparator8.Text = "-";
			// 
			// menuItemToolsCustomizeColumns
			// 
			this.menuItemToolsCustomizeColumns.Index = 13;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsCustomizeColumns, null);
			this.menuItemToolsCustomizeColumns.OwnerDraw = true;
			this.menuItemToolsCustomizeColumns.Text = "C&ustomize Columns...";
			// 
			// menuItemToolsHideColumn
			// 
			this.menuItemToolsHideColumn.Index = 13;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsHideColumn, null);
			this.menuItemToolsHideColumn.OwnerDraw = true;
			this.menuItemToolsHideColumn.Text = "&Hide Column...";
			// 
			// menuItemToolsSort
			// 
			this.menuItemToolsSort.Index = 13;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSort, null);
			this.menuItemToolsSort.OwnerDraw = true;
			this.menuItemToolsSort.Text = "Sort...";
			// 
			// menuItemToolsSeparator5
			// 
			this.menuItemToolsSeparator5.Index = 14;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator5, null);
			this.menuItemToolsSeparator5.OwnerDraw = true;
			this.menuItemToolsSeparator5.Text = "-";
			// 
			// menuItemToolsSeparator6
			// 
			this.menuItemToolsSeparator6.Index = 17;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator6, null);
			this.menuItemToolsSeparator6.OwnerDraw = true;
			this.menuItemToolsSeparator6.Text = "-";
			// 
			// menuItemToolsSystemTables
			// 
			this.menuItemToolsSystemTables.Index = 20;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTables, null);
			this.menuItemToolsSystemTables.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {this.menuItemToolsSystemTablesManufacturers,
				this.menuItemToolsSystemTablesLines,
				this.menuItemToolsSystemTablesFabrics,
				this.menuItemToolsSystemTablesSeparator1,
				this.menuItemToolsSystemTablesCategoryItems,
				this.menuItemToolsSystemTablesRatings,
				this.menuItemToolsSystemTablesKeywords,
				this.menuItemToolsSystemTablesColumns});
			this.menuItemToolsSystemTables.OwnerDraw = true;
			this.menuItemToolsSystemTables.Text = "System &Tables";
			// 
			// menuItemToolsSystemTablesManufacturers
			// 
			this.menuItemToolsSystemTablesManufacturers.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesManufacturers, null);
			this.menuItemToolsSystemTablesManufacturers.OwnerDraw = true;
			this.menuItemToolsSystemTablesManufacturers.Text = "&Manufacturers";
			// 
			// menuItemToolsSystemTablesLines
			// 
			this.menuItemToolsSystemTablesLines.Index = 1;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesLines, null);
			this.menuItemToolsSystemTablesLines.OwnerDraw = true;
			this.menuItemToolsSystemTablesLines.Text = "&Lines";
			// 
			// menuItemToolsSystemTablesFabrics
			// 
			this.menuItemToolsSystemTablesFabrics.Index = 2;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesFabrics, null);
			this.menuItemToolsSystemTablesFabrics.OwnerDraw = true;
			this.menuItemToolsSystemTablesFabrics.Text = "&Fabrics";
			// 
			// menuItemToolsSystemTablesSeparator1
			// 
			this.menuItemToolsSystemTablesSeparator1.Index = 3;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesSeparator1, null);
			this.menuItemToolsSystemTablesSeparator1.OwnerDraw = true;
			this.menuItemToolsSystemTablesSeparator1.Text = "-";
			// 
			// menuItemToolsSystemTablesCategoryItems
			// 
			this.menuItemToolsSystemTablesCategoryItems.Index = 4;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesCategoryItems, null);
			this.menuItemToolsSystemTablesCategoryItems.OwnerDraw = true;
			this.menuItemToolsSystemTablesCategoryItems.Text = "&Categories";
			// 
			// menuItemToolsSystemTablesRatings
			// 
			this.menuItemToolsSystemTablesRatings.Index = 5;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesRatings, null);
			this.menuItemToolsSystemTablesRatings.OwnerDraw = true;
			this.menuItemToolsSystemTablesRatings.Text = "&Ratings";
			// 
			// menuItemToolsSystemTablesKeywords
			// 
			this.menuItemToolsSystemTablesKeywords.Index = 6;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesKeywords, null);
			this.menuItemToolsSystemTablesKeywords.OwnerDraw = true;
			this.menuItemToolsSystemTablesKeywords.Text = "&Keywords";
			// 
			// menuItemToolsSystemTablesColumns
			// 
			this.menuItemToolsSystemTablesColumns.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesColumns, null);
			this.menuItemToolsSystemTablesColumns.OwnerDraw = true;
			this.menuItemToolsSystemTablesColumns.Text = "Columns";
			// 
			// toolBarButtonToolsDeleteRow
			// 
			this.toolBarButtonToolsDeleteRow.ImageIndex = 15;
			this.toolBarButtonToolsDeleteRow.Tag = "ToolsDeleteRow";
			this.toolBarButtonToolsDeleteRow.ToolTipText = "Delete Row";
			// 
			// toolBarButtonToolsMoveRow
			// 
			this.toolBarButtonToolsMoveRow.ImageIndex = 65;
			this.toolBarButtonToolsMoveRow.Tag = "ToolsMoveRow";
			this.toolBarButtonToolsMoveRow.ToolTipText = "Move Rows";
			// 
			// contextMenuItemToolsAddCategory
			// 
			this.contextMenuItemToolsAddCategory.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsAddCategory, "66");
			this.contextMenuItemToolsAddCategory.OwnerDraw = true;
			this.contextMenuItemToolsAddCategory.Text = "&Add Category";
			// 
			// contextMenuItemToolsEditCategory
			// 
			this.contextMenuItemToolsEditCategory.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsEditCategory, "67");
			this.contextMenuItemToolsEditCategory.OwnerDraw = true;
			this.contextMenuItemToolsEditCategory.Text = "&Edit Category";
			// 
			// contextMenuItemToolsDeleteCategory
			// 
			this.contextMenuItemToolsDeleteCategory.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteCategory, "15");
			this.contextMenuItemToolsDeleteCategory.OwnerDraw = true;
			this.contextMenuItemToolsDeleteCategory.Text = "&Delete Category";
			// 
			// contextMenuItemToolsSeparator1
			// 
			this.contextMenuItemToolsSeparator1.Index = 10;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator1, null);
			this.contextMenuItemToolsSeparator1.OwnerDraw = true;
			this.contextMenuItemToolsSeparator1.Text = "-";
			// 
			// contextMenuItemToolsAddFabric
			// 
			this.contextMenuItemToolsAddFabric.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsAddFabric, "66");
			this.contextMenuItemToolsAddFabric.OwnerDraw = true;
			this.contextMenuItemToolsAddFabric.Text = "&Add Fabric";
			// 
			// contextMenuItemToolsEditFabric
			// 
			this.contextMenuItemToolsEditFabric.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsEditFabric, "67");
			this.contextMenuItemToolsEditFabric.OwnerDraw = true;
			this.contextMenuItemToolsEditFabric.Text = "&Edit Fabric";
			// 
			// contextMenuItemToolsDeleteFabric
			// 
			this.contextMenuItemToolsDeleteFabric.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteFabric, "15");
			this.contextMenuItemToolsDeleteFabric.OwnerDraw = true;
			this.contextMenuItemToolsDeleteFabric.Text = "&Delete Fabric";
			// 
			// contextMenuItemToolsSeparator2
			// 
			this.contextMenuItemToolsSeparator2.Index = 10;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator2, null);
			this.contextMenuItemToolsSeparator2.OwnerDraw = true;
			this.contextMenuItemToolsSeparator2.Text = "-";
			// 
			// contextMenuItemToolsViewCategoryItemFabrics
			// 
			this.contextMenuItemToolsViewCategoryItemFabrics.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewCategoryItemFabrics, null);
			this.contextMenuItemToolsViewCategoryItemFabrics.OwnerDraw = true;
			this.contextMenuItemToolsViewCategoryItemFabrics.Text = "&View Fabrics By Category";
			// 
			// contextMenuItemToolsViewKeywordFabrics
			// 
			this.contextMenuItemToolsViewKeywordFabrics.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewKeywordFabrics, null);
			this.contextMenuItemToolsViewKeywordFabrics.OwnerDraw = true;
			this.contextMenuItemToolsViewKeywordFabrics.Text = "&View Fabrics By Keyword";
			// 
			// contextMenuItemToolsSeparator3
			// 
			this.contextMenuItemToolsSeparator3.Index = 10;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator3, null);
			this.contextMenuItemToolsSeparator3.OwnerDraw = true;
			this.contextMenuItemToolsSeparator3.Text = "-";
			// 
			// contextMenuItemToolsDeleteRow
			// 
			this.contextMenuItemToolsDeleteRow.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteRow, "15");
			this.contextMenuItemToolsDeleteRow.OwnerDraw = true;
			this.contextMenuItemToolsDeleteRow.Text = "Delete Row";
			// 
			// contextMenuItemToolsSeparator4
			// 
			this.contextMenuItemToolsSeparator4.Index = 8;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator4, null);
			this.contextMenuItemToolsSeparator4.OwnerDraw = true;
			this.contextMenuItemToolsSeparator4.Text = "-";
			// 
			// contextMenuItemToolsReorderColorStops
			// 
			this.contextMenuItemToolsReorderColorStops.Index = 9;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsReorderColorStops, null);
			this.contextMenuItemToolsReorderColorStops.OwnerDraw = true;
			this.contextMenuItemToolsReorderColorStops.Text = "Reorder Rows";
			// 
			// contextMenuItemToolsCustomizeColumns
			// 
			this.contextMenuItemToolsCustomizeColumns.Index = 13;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsCustomizeColumns, null);
			this.contextMenuItemToolsCustomizeColumns.OwnerDraw = true;
			this.contextMenuItemToolsCustomizeColumns.Text = "Customize Columns...";
			// 
			// contextMenuItemToolsHideColumn
			// 
			this.contextMenuItemToolsHideColumn.Index = 13;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsHideColumn, null);
			this.contextMenuItemToolsHideColumn.OwnerDraw = true;
			this.contextMenuItemToolsHideColumn.Text = "Hide Columns...";
			// 
			// contextMenuItemToolsSort
			// 
			this.contextMenuItemToolsSort.Index = 13;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSort, null);
			this.contextMenuItemToolsSort.OwnerDraw = true;
			this.contextMenuItemToolsSort.Text = "Sort...";
			// 
			// contextMenuItemToolsSeparator5
			// 
			this.contextMenuItemToolsSeparator5.Index = 10;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator5, null);
			this.contextMenuItemToolsSeparator5.OwnerDraw = true;
			this.contextMenuItemToolsSeparator5.Text = "-";
			// 
			// contextMenuItemToolsMoveRow
			// 
			this.contextMenuItemToolsMoveRow.Index = 11;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsMoveRow, "65");
			this.contextMenuItemToolsMoveRow.OwnerDraw = true;
			this.contextMenuItemToolsMoveRow.Text = "Move Rows";
			// 
			// contextMenuItemToolsSeparator6
			// 
			this.contextMenuItemToolsSeparator6.Index = 3;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator6, null);
			this.contextMenuItemToolsSeparator6.OwnerDraw = true;
			this.contextMenuItemToolsSeparator6.Text = "-";

			
		}
		#endregion
	
		#region initialize & default settings
		/// <summary>
		/// Creates the menu handler for the current module.
		/// </summary>
		public override void InitializeHandler()
		{
			// The handler receives only the module, taken as it is at this point. msgBox builds a
			// separate handler that also gets the parent form and status bar.
			moduleHandler = new MenuUtility_Handler(currentModule);
		}

		/// <summary>
		/// Creates the menu item array for this window's menuItems property and
		/// sets the click events for those menu items.
		/// </summary>
		public override void CreateMenuItems()
		{
			//creates all menu items, toolbar buttons and context menu items
			InitializeComponent();

			// Eighteen top-level items go into menuItems. The system table items are not listed
			// because they come in with menuItemToolsSystemTables as its submenu.
			menuItems = new MenuItem[] {menuItemToolsAddCategory,
										  menuItemToolsEditCategory,
										  menuItemToolsDeleteCategory,
										  menuItemToolsSeparator1,
										  menuItemToolsAddFabric,
										  menuItemToolsEditFabric,
										  menuItemToolsDeleteFabric,
										  menuItemToolsSeparator2,
										  menuItemToolsDeleteRow,
										  menuItemToolsReorderColorStops,
										  menuItemToolsSeparator4,
										  menuItemToolsMoveRow,
										  menuItemToolsSeparator8,
										  menuItemToolsCustomizeColumns,
		                                  menuItemToolsHideColumn,
										  menuItemToolsSort,
										  menuItemToolsSeparator5,
										  menuItemToolsSystemTables};

			//event handlers for the menu item click events
			SetClickEvents();	
		}

		/// <summary>
		/// Creates the toolbar button array for this window's toolBarButtons property 
		/// and sets the click events for those buttons.
		/// </summary>
		public override void CreateToolBarButtons()
		{
			// Uses the button fields, so CreateMenuItems (through InitializeComponent) must have
			// run first, or the array holds nulls.
			toolBarButtons = new ToolBarButton[] {
													 toolBarButtonToolsDeleteRow,
													 toolBarButtonToolsMoveRow
				                                     };
			//set default toolbar properties for this window	
			int toolbarButtonWidth = 50;
			int toolbarButtonHeight = 0;
			if(moduleHandler != null)
			{
				moduleHandler.SetToolBarSize(toolbarButtonWidth, toolbarButtonHeight, parentToolBar);
			}
				
			if(parentToolBar != null)
			{
				// Each call adds another subscription. Calling this twice would make every button
				// click run its action twice, so it belongs to one setup pass per toolbar.
				parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			}
		}

		/// <summary>
		/// Creates the menu item array for this window's contextMenuItems 
		/// property.
		/// </summary>
		public override void CreateContextMenuItems()
		{	
			// Nineteen context items. Like the toolbar array, it needs the fields that
			// InitializeComponent creates, so it must follow CreateMenuItems.
			contextMenuItems  = new MenuItem[] {	contextMenuItemToolsAddCategory,  
													contextMenuItemToolsEditCategory,
													contextMenuItemToolsDeleteCategory,
													contextMenuItemToolsSeparator1,
													contextMenuItemToolsAddFabric,
													contextMenuItemToolsEditFabric,
													contextMenuItemToolsDeleteFabric,
													contextMenuItemToolsViewCategoryItemFabrics,
													contextMenuItemToolsViewKeywordFabrics,
													contextMenuItemToolsSeparator2,
													contextMenuItemToolsDeleteRow,
													contextMenuItemToolsSeparator4,
													contextMenuItemToolsReorderColorStops,
													contextMenuItemToolsSeparator5,
													contextMenuItemToolsMoveRow,
													contextMenuItemToolsSeparator6,
													contextMenuItemToolsCustomizeColumns,
                                                    contextMenuItemToolsHideColumn,
													contextMenuItemToolsSort
			                                      } ;
		}

		/// <summary>
		/// Sets the click event hanlders for the menu items.
		/// </summary>
		public override void SetClickEvents()
		{
			// Each field is tested for null, so a call before InitializeComponent attaches nothing
			// instead of failing. While the flag stays false, a second call attaches every handler
			// again, and one click would then run its action twice.
			if(!methodsPreviouslyAppended)
			{
				if(menuItemToolsAddCategory != null)
					menuItemToolsAddCategory.Click += new EventHandler(this.menuItemToolsAddCategory_Click);

				if(menuItemToolsEditCategory != null)
					menuItemToolsEditCategory.Click += new EventHandler(this.menuItemToolsEditCategory_Click);

				if(menuItemToolsDeleteCategory != null)
					menuItemToolsDeleteCategory.Click += new EventHandler(this.menuItemToolsDeleteCategory_Click);

				if(menuItemToolsAddFabric != null)
					menuItemToolsAddFabric.Click += new EventHandler(this.menuItemToolsAddFabric_Click);

				if(menuItemToolsEditFabric != null)
					menuItemToolsEditFabric.Click += new EventHandler(this.menuItemToolsEditFabric_Click);

				if(menuItemToolsDeleteFabric != null)
					menuItemToolsDeleteFabric.Click += new EventHandler(this.menuItemToolsDeleteFabric_Click);

				if(menuItemToolsDeleteRow != null)
					menuItemToolsDeleteRow.Click += new EventHandler(this.menuItemToolsDeleteRow_Click);

				if(menuItemToolsReorderColorStops != null)
					menuItemToolsReorderColorStops.Click += new EventHandler(this.menuItemToolsReorderColorStops_Click);

				if(menuItemToolsMoveRow != null)
					menuItemToolsMoveRow.Click += new EventHandler(this.menuItemToolsMoveRow_Click);

				if(menuItemToolsCustomizeColumns != null)
					menuItemToolsCustomizeColumns.Click += new EventHandler(this.menuItemToolsCustomizeColumns_Click);

                if (menuItemToolsHideColumn != null)
                    menuItemToolsHideColumn.Click += new EventHandler(this.menuItemToolsHideColumn_Click);

                if (menuItemToolsSort != null)
                    menuItemToolsSort.Click += new EventHandler(this.menuItemToolsSort_Click);


				// Separators and the System Tables parent get no handler; only the seven table
				// items do.
				if(menuItemToolsSystemTablesCategoryItems != null)
					menuItemToolsSystemTablesCategoryItems.Click += new EventHandler(this.menuItemToolsSystemTablesCategoryItems_Click);

				if(menuItemToolsSystemTablesRatings != null)
					menuItemToolsSystemTablesRatings.Click += new EventHandler(this.menuItemToolsSystemTablesRatings_Click);

				if(menuItemToolsSystemTablesKeywords != null)
					menuItemToolsSystemTablesKeywords.Click += new EventHandler(this.menuItemToolsSystemTablesKeywords_Click); 

                if (menuItemToolsSystemTablesColumns != null)
                    menuItemToolsSystemTablesColumns.Click += new EventHandler(this.menuItemToolsSystemTablesColumns_Click);

				if(menuItemToolsSystemTablesManufacturers != null)
					menuItemToolsSystemTablesManufacturers.Click += new EventHandler(this.menuItemToolsSystemTablesManufacturers_Click);

				if(menuItemToolsSystemTablesFabrics != null)
					menuItemToolsSystemTablesFabrics.Click += new EventHandler(this.menuItemToolsSystemTablesFabrics_Click);

				if(menuItemToolsSystemTablesLines != null)
					menuItemToolsSystemTablesLines.Click += new EventHandler(this.menuItemToolsSystemTablesLines_Click);


				
				// The context items are wired to the main menu methods, so both entry points share
				// one code path and one availability rule.
				if (contextMenuItemToolsAddCategory != null)
					contextMenuItemToolsAddCategory.Click += new EventHandler(this.menuItemToolsAddCategory_Click);

				if (contextMenuItemToolsEditCategory != null)
					contextMenuItemToolsEditCategory.Click += new EventHandler(this.menuItemToolsEditCategory_Click);

				if (contextMenuItemToolsDeleteCategory != null)
					contextMenuItemToolsDeleteCategory.Click += new EventHandler(this.menuItemToolsDeleteCategory_Click);

				if (contextMenuItemToolsAddFabric != null)
					contextMenuItemToolsAddFabric.Click += 
						new EventHandler(this.menuItemToolsAddFabric_Click);

				if (contextMenuItemToolsEditFabric != null)
					contextMenuItemToolsEditFabric.Click += 
						new EventHandler(this.menuItemToolsEditFabric_Click);

				if (contextMenuItemToolsDeleteFabric != null)
					contextMenuItemToolsDeleteFabric.Click += 
						new EventHandler(this.menuItemToolsDeleteFabric_Click);

				if (contextMenuItemToolsViewCategoryItemFabrics != null)
					contextMenuItemToolsViewCategoryItemFabrics.Click += new EventHandler(this.menuItemToolsViewCategoryItemFabrics_Click);

				if (contextMenuItemToolsViewKeywordFabrics != null)
					contextMenuItemToolsViewKeywordFabrics.Click += new EventHandler(this.menuItemToolsViewKeywordFabrics_Click);

				if (contextMenuItemToolsDeleteRow != null)
					contextMenuItemToolsDeleteRow.Click += new EventHandler(this.menuItemToolsDeleteRow_Click);

				if (contextMenuItemToolsReorderColorStops != null)
					contextMenuItemToolsReorderColorStops.Click += new EventHandler(this.menuItemToolsReorderColorStops_Click);

				if (contextMenuItemToolsMoveRow != null)
					contextMenuItemToolsMoveRow.Click += new EventHandler(this.menuItemToolsMoveRow_Click);

				if (contextMenuItemToolsCustomizeColumns != null)
					contextMenuItemToolsCustomizeColumns.Click += new EventHandler(this.menuItemToolsCustomizeColumns_Click);

                if (contextMenuItemToolsHideColumn != null)
                    contextMenuItemToolsHideColumn.Click += new EventHandler(this.menuItemToolsHideColumn_Click);

                if (contextMenuItemToolsSort != null)
                    contextMenuItemToolsSort.Click += new EventHandler(this.menuItemToolsSort_Click);
			}
		}

		

		/// <summary>
		/// Set/change all properties values to the defaults for where the chart window
		/// should be located and the size of the window.
		/// </summary>
		public override void SetDefaultWindowSettings()
		{

			// If the module or its preferences are missing, the three default window fields keep
			// their values. The OpenChart calls in this class that take a window location, size
			// and state pass these fields.
			if(currentModule != null)
			{
				if(currentModule.modulePreference != null)
				{
					defaultWindowLocation = currentModule.modulePreference.NewChart_Window_Location;
					defaultWindowSize = currentModule.modulePreference.NewChart_Window_Size;
					defaultWindowState = currentModule.modulePreference.NewChart_Window_WindowState;
				}
			} 
	
		}
		#endregion
		
		#region event handlers
		/// <summary>
		/// Opens the edit window to AddCategory that 
		/// allows users to add a new Category.
		/// </summary>
		public void menuItemToolsAddCategory_Click(object sender, System.EventArgs e)
		{
			// Every click handler first repaints the parent form of the chart in front, before any
			// check.
			mdiParentRefresh();
			// The main menu item is tested even when the click came from the context menu, since
			// both share this handler.
			if(isMenuItemAvailable(menuItemToolsAddCategory) == true)
			{
				if (availableFabricsPanelView != null)
				{
					if (availableFabricsPanelView.currentInfoPanelView != null)
					{
						// Passes the original sender and event args on to the info panel's own Add
						// button handler, so the panel decides what is added.
						availableFabricsPanelView.currentInfoPanelView.buttonAdd_Click(sender, e);
					}
				}
				// Runs only when the item was available, so a refused click leaves the enabled
				// states as they were.
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the edit window to UpdateCategory for
		/// the selected Category.
		/// </summary>
		public void menuItemToolsEditCategory_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsEditCategory) == true)
			{
				// Without the tree panel or an info panel, an available click only recomputes the
				// enabled items.
				if (availableFabricsPanelView != null)
				{
					if (availableFabricsPanelView.currentInfoPanelView != null)
					{
						availableFabricsPanelView.currentInfoPanelView.buttonEdit_Click(sender, e);
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the edit window to DeleteCategory for
		/// the selected Category.
		/// </summary>
		public void menuItemToolsDeleteCategory_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsDeleteCategory) == true)
			{
				if (availableFabricsPanelView != null)
				{
					if (availableFabricsPanelView.currentInfoPanelView != null)
					{
						availableFabricsPanelView.currentInfoPanelView.buttonDelete_Click(sender, e);
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens a new fabric chart, placed in the category item selected in the tree when there
		/// is one.
		/// </summary>
		public void menuItemToolsAddFabric_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsAddFabric) == true)
			{
				if (openChartsManager != null)
				{
					// The fabric chart type is passed to OpenChart as its int value.
					int fabricTypeID = (int)IChartView.ChartTypes.Fabric;
					int categoryItemID = 0;
					DataRow row = getSelectedTreeRow();
					// Only the row's table name is upper-cased before the comparison, so a table
					// named CategoryItem matches as well as CATEGORYITEM.
					if (row != null && row.Table.TableName.ToUpper() == "CATEGORYITEM")
					{
						CategoryItems cTable = new CategoryItems();
						// The cell is converted through its text, so it must hold a whole number.
						categoryItemID = Convert.ToInt32(row[cTable.FIELD_CATEGORYITEMID].ToString());
						cTable = null;
					}

					// With no category item selected, or one whose id is 0, the chart opens
					// without a category. A selected category item with id 12 goes to the overload
					// that receives 12.
					if (categoryItemID == 0)
					{
						openChartsManager.OpenChart(fabricTypeID, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					else
					{
						openChartsManager.OpenChart(fabricTypeID, "", categoryItemID, defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens, or switches to, the chart of the fabric selected in the tree.
		/// </summary>
		public void menuItemToolsEditFabric_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsEditFabric) == true)
			{
				DataRow currentRow = getSelectedTreeRow();
				// Supplies the table name and field names used to recognise and read a FABRIC row.
				// Only the row's table name is upper-cased, so a match needs TABLE_NAME to be
				// upper case.
				Fabrics qTable = new Fabrics();
				// An inventory or wish-list chart edits its selected entry in its links view.
				if (isEntryChartCurrent())
				{
					openChartsManager.currentChart.currentLinksView.OpenAddEditItem("Edit");
				}
				// Only a node whose row belongs to the FABRIC table is opened. Category and
				// other nodes are ignored.
				else if (currentRow != null && currentRow.Table.TableName.ToUpper() == qTable.TABLE_NAME)
				{
					int fabricTypeID = (int)IChartView.ChartTypes.Fabric;
					// The fabric id is read through its text and must be a whole number.
					int fabricId = Convert.ToInt32(currentRow[qTable.FIELD_FABRICID].ToString());

					// A nonzero index switches to the chart that is already open instead of
					// opening a second copy of the same fabric.
					int chartIndex = isOpenChart(fabricTypeID, fabricId);
					if (chartIndex != 0)
					{
						if (openChartsManager != null)
						{
							openChartsManager.SwitchToChart(chartIndex);
						}
					}
					else if (currentModule != null)
					{
						// With no open copy, the module opens the chart by fabric id, without the
						// default window settings.
						currentModule.OpenChart(fabricTypeID, fabricId);
					}
				}
				qTable = null;
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Deletes the fabric selected in the tree after a confirmation. The panel is reloaded
		/// and any open chart of that fabric is closed.
		/// </summary>
		public void menuItemToolsDeleteFabric_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsDeleteFabric) == true)
			{
				DataRow currentRow = getSelectedTreeRow();
				Fabrics qTable = new Fabrics();
				// An inventory or wish-list chart deletes its selected entry in its links view.
				if (isEntryChartCurrent())
				{
					// The links view supplies its own confirmation text. Only Yes deletes the
					// entry whose id is the links view's CurrentID.
					if (new CommonFormFunctions().MsgBox(null, openChartsManager.currentChart.currentLinksView.GetDeleteMessage(), "Confirm Delete",
						System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						openChartsManager.currentChart.currentLinksView.Delete(openChartsManager.currentChart.currentLinksView.CurrentID);
						// The chart is flagged dirty so that the removal gets saved.
						openChartsManager.currentChart.setAllDirtyFlag(true);
					}
				}
				else if (currentRow != null && currentRow.Table.TableName.ToUpper() == qTable.TABLE_NAME)
				{
					string fabricName = currentRow[qTable.FIELD_FABRICNAME].ToString();
					CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
					// The question names the fabric from the row. A fabric named Denim gives "Are
					// you sure you want to delete the Denim fabric?".
					string title = "Are you sure you want to delete the " + fabricName + " fabric?";
					System.Windows.Forms.DialogResult result = commonFormFunctions.MsgBox(null, title, "Confirm Delete",
						System.Windows.Forms.MessageBoxButtons.YesNo);
					if (result == DialogResult.Yes)
					{
						int fabricId = Convert.ToInt32(currentRow[qTable.FIELD_FABRICID].ToString());
						// The fabric is loaded so the deletion flag can be saved.
						DataTable table = qTable.Load(fabricId);
						// Remove and Save work on the table just loaded for this one fabric id.
						qTable.Remove(table, fabricId);
						qTable.Save(table);

						if (currentModule != null)
						{
							// Runs only after Save returns, so the panel is reloaded and the
							// charts are closed after the deletion is stored. Nothing here runs
							// when No is chosen.
							currentModule.ReloadAvailablePanel();
							currentModule.CloseDeletedCharts(fabricId);
						}
					}
				}
				qTable = null;
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the chart of the fabrics filed under a category item, the one selected in the tree
		/// when there is one.
		/// </summary>
		public void menuItemToolsViewCategoryItemFabrics_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			// No isMenuItemAvailable check here, so the click acts whenever a charts manager
			// exists, even without an mdiParent.
			if (openChartsManager != null)
			{
				int chartTypeID = (int)IChartView.ChartTypes.CategoryItemFabricsChart;
				DataRow row = getSelectedTreeRow();
				if (row != null && row.Table.TableName.ToUpper() == "CATEGORYITEM")
				{
					CategoryItems cTable = new CategoryItems();
					int categoryItemID = Convert.ToInt32(row[cTable.FIELD_CATEGORYITEMID].ToString());
					// Opened by id, as a double click in the tree does, so the chart shows this
					// category item.
					openChartsManager.OpenChart(chartTypeID, categoryItemID, defaultWindowLocation, defaultWindowSize, defaultWindowState);
					cTable = null;
				}
				else
				{
					// Without a selected category item, the file-name overload is called with "",
					// as the first four system tables do.
					openChartsManager.OpenChart(chartTypeID, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				}
			}
			moduleEnableMenuItems();
		}

		/// <summary>
		/// Opens the chart of the fabrics filed under a keyword.
		/// </summary>
		public void menuItemToolsViewKeywordFabrics_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if (openChartsManager != null)
			{
				// The keyword chart is opened by id (the file-name variant does not build it); 0 is
				// no keyword chosen yet.
				int chartTypeID = (int)IChartView.ChartTypes.KeywordFabricsChart;
				openChartsManager.OpenChart(chartTypeID, 0);
			}
			// Runs whether or not a charts manager exists.
			moduleEnableMenuItems();
		}

		/// <summary>
		/// True when the chart in front is an inventory or wish-list chart, whose entries Edit and
		/// Delete Fabric act on.
		/// </summary>
		private bool isEntryChartCurrent()
		{
			// All three objects are tested before the type, so a caller can use
			// currentChart.currentLinksView right after a true result.
			return (openChartsManager != null && openChartsManager.currentChart != null && openChartsManager.currentChart.currentLinksView != null
				&& (openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.MyInventoryFabric
					|| openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.MyWishListFabric));
		}

		/// <summary>
		/// The row of the node selected in the available fabrics tree, or null.
		/// </summary>
		private DataRow getSelectedTreeRow()
		{
			DataRow row = null;
			if (availableFabricsPanelView != null &&
				availableFabricsPanelView.currentTreeViewView != null &&
				availableFabricsPanelView.currentTreeViewView.CurrentTreeNode != null)
			{
				// "as" gives null when the node's Tag is not a DataRow, for example a node tagged
				// with a string.
				row = availableFabricsPanelView.currentTreeViewView.CurrentTreeNode.Tag as DataRow;
				// A row without a Table counts as no selection, so callers can read
				// row.Table.TableName after their null check.
				if (row != null && row.Table == null)
				{
					row = null;
				}
			}
			return row;
		}

		/// <summary>
		/// Cell/ Row(s) are deleted.
		/// Remove selected rows.
		/// </summary>
		public void menuItemToolsDeleteRow_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemToolsDeleteRow) == true)
			{
				if (openChartsManager != null && 
					openChartsManager.currentChart != null &&
					openChartsManager.currentChart.currentGrid != null)
				{
					CommonFormFunctions commonFormFunctions = 
						new CommonFormFunctions();
					string title = 
						openChartsManager.currentChart.currentGrid.GetDeleteMessage();
						string caption = "Confirm Delete";
						System.Windows.Forms.DialogResult result;
						result = commonFormFunctions.MsgBox(null, title, caption,
							System.Windows.Forms.MessageBoxButtons.YesNo);
					if (result == DialogResult.Yes)
					{
						// Only Yes calls DeleteRow; No leaves the grid untouched.
						openChartsManager.currentChart.currentGrid.DeleteRow();
					}
			}
				moduleEnableMenuItems();
			}
		}

		/// <summary>
		/// Re-orders the id column for the currently selected chart.
		/// </summary>
		public void menuItemToolsReorderColorStops_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemToolsReorderColorStops) == true)
			{
                if (openChartsManager != null )
				{
					// With no chart open, a message explains why nothing happened. A chart without
					// a grid is skipped without a message.
					if (openChartsManager.currentChart == null)
					{
						string message = "You must have a chart opened to use Reorder Rows.";
						string caption = "Reorder Rows";
						msgBox(message, caption, System.Windows.Forms.MessageBoxButtons.OK);
					}
					else if (openChartsManager.currentChart.currentGrid != null)
					{
						openChartsManager.currentChart.currentGrid.ResetRowIDs();
						// Renumbering changes the rows, so the chart is marked dirty so that the
						// new ids count as unsaved changes.
						openChartsManager.currentChart.setAllDirtyFlag(true);
					}
				}
				moduleEnableMenuItems();  
			} 
		}

		/// <summary>
		/// Opens a new form window where users can move rows 
		/// from one position to another.
		/// </summary>
		public void menuItemToolsMoveRow_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemToolsMoveRow) == true)
			{	
                if (openChartsManager != null )
				{
					if (openChartsManager.currentChart == null)
					{
						string message = "You must have a chart opened to use Move Rows.";
						string caption = "Move Rows";
						msgBox(message, caption, System.Windows.Forms.MessageBoxButtons.OK);
					}
					else if (moveRow == null)
					{
						moveRow = new MoveRowForm(openChartsManager, this.mdiParent);
						moveRow.Show(this.mdiParent);
					}
					else if (moveRow.IsDisposed == true)
					{
						// A disposed form is replaced by a new one shown modally. The using block
						// disposes it when the dialog closes, so the next click takes this
						// IsDisposed branch again.
						using(moveRow =  
								  new MoveRowForm(openChartsManager, mdiParent))
						{
							moveRow.ShowDialog(mdiParent);

						}
					}
					else if (moveRow.Visible == false)
					{
						// A hidden but undisposed form is also replaced by a new modal one rather
						// than shown again.
						using(moveRow =  
								  new MoveRowForm(openChartsManager, mdiParent))
						{
							moveRow.ShowDialog(mdiParent);

						}
					}
					else
					{
						// A form that is still visible is focused and raised, so the user keeps
						// the window already open.
						moveRow.Focus();
						moveRow.BringToFront();
					}
				}
				moduleEnableMenuItems();  
			} 
		}

        /// <summary>
        /// Open a optional window where users can select which columns to hide 
        /// and show.
        /// </summary>
        public void menuItemToolsCustomizeColumns_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemToolsCustomizeColumns) == true)
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart == null)
                    {
                        string message = "You must have a chart opened to use Customize Columns.";
                        string caption = "Customize Columns";
                        msgBox(message, caption, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        // Shown modally for the chart in front. The using block disposes the form
                        // when the dialog closes, and the field keeps the disposed instance.
                        using (customizeColumns =
                                  new CustomizeColumnsForm(openChartsManager.currentChart,
                                                           mdiParent))
                        {
                            customizeColumns.ShowDialog();
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Hide the currently selected column
        /// </summary>
        public void menuItemToolsHideColumn_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemToolsHideColumn) == true)
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart == null)
                    {
                        string message = "You must have a chart opened to use the Hide Column feature.";
                        string caption = "Hide Column";
                        msgBox(message, caption, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else if (openChartsManager.currentChart.currentGrid != null)
                    {
                        // currentColumnIndex picks the column style. With index 2 and five styles
                        // the third style's width becomes 0, while -1 or 5 leaves every column
                        // unchanged.
                        int dgColumnIndex =
                            openChartsManager.currentChart.currentGrid.currentColumnIndex;
                        if (openChartsManager.currentChart.currentGrid.dgTableStyle != null)
                        {
                            if (openChartsManager.currentChart.currentGrid.dgTableStyle.
                                    GridColumnStyles !=
                                null)
                            {
                                if (dgColumnIndex >= 0 &&
                                    openChartsManager.currentChart.currentGrid.dgTableStyle.
                                        GridColumnStyles.Count >
                                    dgColumnIndex)
                                {
                                    DataGridColumnStyle gridColumnStyle =
                                        openChartsManager.currentChart.currentGrid.dgTableStyle.
                                            GridColumnStyles[dgColumnIndex];
                                    // A width of 0 hides the column while its style stays in the
                                    // table style.
                                    gridColumnStyle.Width = 0;
                                }
                            }
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Open a optional window where users can select which columns to sort 
        /// by and order.
        /// </summary>
        public void menuItemToolsSort_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemToolsSort) == true)
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart == null)
                    {
                        string message = "You must have a chart opened to use Sort.";
                        string caption = "Sort";
                        msgBox(message, caption, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        // Unlike Customize Columns, the sort form also receives the module, and it
                        // is likewise disposed when the dialog closes.
                        using (sortForm =
                                  new SortForm(openChartsManager.currentChart,
                                               mdiParent,
                                               currentModule))
                        {
                            sortForm.ShowDialog();
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }

		/// <summary>
		/// Opens the edit window to System Options where
		/// users can view and edt the Categories.
		/// </summary>
		public void menuItemToolsSystemTablesCategoryItems_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsSystemTablesCategoryItems) == true)
			{
				// The item's check mark records whether this table window is open. Unchecked opens
				// it; checked closes it by chart type.
				if (!menuItemToolsSystemTablesCategoryItems.Checked)
				{
					// Parsing the number's text back into ChartTypes gives the same value as the
					// plain cast. A value of 4 becomes "4" and parses back to 4.
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.CategoryItems).ToString());
					if(openChartsManager != null)
					{
						openChartsManager.OpenChart(chartTypeID, "", 
							defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					if(menuItemToolsSystemTablesCategoryItems != null)
					{
						// The check is set right after OpenChart is called, and also when no
						// charts manager exists to open anything.
						menuItemToolsSystemTablesCategoryItems.Checked = true;
					}
				}
				else
				{
					if (openChartsManager != null)
					{
						openChartsManager.CloseChart(IChartView.ChartTypes.CategoryItems);
					}
					if(menuItemToolsSystemTablesCategoryItems != null)
					{
						menuItemToolsSystemTablesCategoryItems.Checked = false;
					}
				}
				if (this.currentModule != null)
				{
					if (this.currentModule.mdiParent != null)
					{
						// After the toggle the module's parent form is repainted, in addition to
						// the chart parent repaint at the start.
						this.currentModule.mdiParent.Refresh();
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the edit window to System Options where 
		/// users can view and edit the Ratings.
		/// </summary>
		public void menuItemToolsSystemTablesRatings_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsSystemTablesRatings) == true)
			{
				// Same toggle as the Categories item, for the Ratings table.
				if (!menuItemToolsSystemTablesRatings.Checked)
				{
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Ratings).ToString());
					if(openChartsManager != null)
					{
						openChartsManager.OpenChart(chartTypeID, "", 
							defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}	
					if(menuItemToolsSystemTablesRatings != null)
					{
						menuItemToolsSystemTablesRatings.Checked = true;
					}
				}
				else
				{
					if (openChartsManager != null)
					{
						openChartsManager.CloseChart(IChartView.ChartTypes.Ratings);
					}	
					if(menuItemToolsSystemTablesRatings != null)
					{
						menuItemToolsSystemTablesRatings.Checked = false;
					}
				}
				if (this.currentModule != null)
				{
					if (this.currentModule.mdiParent != null)
					{
						this.currentModule.mdiParent.Refresh();
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the edit window to System Options where 
		/// users can view and edit the Keywords.
		/// </summary>
		public void menuItemToolsSystemTablesKeywords_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsSystemTablesKeywords) == true)
			{
				// Same toggle for the Keywords table.
				if (!menuItemToolsSystemTablesKeywords.Checked)
				{
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Keywords).ToString());
					if(openChartsManager != null)
					{
						openChartsManager.OpenChart(chartTypeID, "", 
							defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}	
					if(menuItemToolsSystemTablesKeywords != null)
					{
						menuItemToolsSystemTablesKeywords.Checked = true;
					}
				}
				else
				{
					if (openChartsManager != null)
					{
						openChartsManager.CloseChart(IChartView.ChartTypes.Keywords);
					}
					if(menuItemToolsSystemTablesKeywords != null)
					{
						menuItemToolsSystemTablesKeywords.Checked = false;
					}
				}
				if (this.currentModule != null)
				{
					if (this.currentModule.mdiParent != null)
					{
						this.currentModule.mdiParent.Refresh();
					}
				}
				moduleEnableMenuItems(); 
			}
		}


        /// <summary>
        /// Opens the edit window to System Options where 
        /// users can view and edit the Columns.
        /// </summary>
        public void menuItemToolsSystemTablesColumns_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemToolsSystemTablesColumns) == true)
            {
                // The Columns item also has an EnableMenuItems overload that leaves its enabled
                // state untouched.
                if (!menuItemToolsSystemTablesColumns.Checked)
                {
                    int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
                        ((int)IChartView.ChartTypes.Columns).ToString());
                    if (openChartsManager != null)
                    {
                        openChartsManager.OpenChart(chartTypeID, "",
                            defaultWindowLocation, defaultWindowSize, defaultWindowState);
                    }
                    if (menuItemToolsSystemTablesColumns != null)
                    {
                        menuItemToolsSystemTablesColumns.Checked = true;
                    }
                }
                else
                {
                    if (openChartsManager != null)
                    {
                        openChartsManager.CloseChart(IChartView.ChartTypes.Columns);
                    }
                    if (menuItemToolsSystemTablesColumns != null)
                    {
                        menuItemToolsSystemTablesColumns.Checked = false;
                    }
                }
                if (this.currentModule != null)
                {
                    if (this.currentModule.mdiParent != null)
                    {
                        this.currentModule.mdiParent.Refresh();
                    }
                }
                moduleEnableMenuItems();
            }
        }

		/// <summary>
		/// Opens the edit window to  System Options where 
		/// users can view and edit the Manufacturers.
		/// </summary>
		public void menuItemToolsSystemTablesManufacturers_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsSystemTablesManufacturers) == true)
			{
				if (!menuItemToolsSystemTablesManufacturers.Checked)
				{
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Manufacturers).ToString());
					if(openChartsManager != null)
					{
						// Manufacturers, Fabrics and Lines open through the id overload with 0.
						// Categories, Ratings, Keywords and Columns pass an empty file name.
						openChartsManager.OpenChart(chartTypeID, 0,
							defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					if(menuItemToolsSystemTablesManufacturers != null)
					{
						menuItemToolsSystemTablesManufacturers.Checked = true;
					}
				}
				else
				{
					if (openChartsManager != null)
					{
						openChartsManager.CloseChart(IChartView.ChartTypes.Manufacturers);
					}
					if(menuItemToolsSystemTablesManufacturers != null)
					{
						menuItemToolsSystemTablesManufacturers.Checked = false;
					}
				}
				if (this.currentModule != null)
				{
					if (this.currentModule.mdiParent != null)
					{
						this.currentModule.mdiParent.Refresh();
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the edit window to System Options where
		/// users can view and edt the Fabrics.
		/// </summary>
		/// <summary>
		/// Opens the Fabrics system table (every fabric in a grid), or closes it when it is open.
		/// </summary>
		public void menuItemToolsSystemTablesFabrics_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsSystemTablesFabrics) == true)
			{
				if (!menuItemToolsSystemTablesFabrics.Checked)
				{
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Fabrics).ToString());
					if(openChartsManager != null)
					{
						// Opened by id 0, like Manufacturers and Lines.
						openChartsManager.OpenChart(chartTypeID, 0,
							defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					if(menuItemToolsSystemTablesFabrics != null)
					{
						menuItemToolsSystemTablesFabrics.Checked = true;
					}
				}
				else
				{
					if (openChartsManager != null)
					{
						openChartsManager.CloseChart(IChartView.ChartTypes.Fabrics);
					}
					if(menuItemToolsSystemTablesFabrics != null)
					{
						menuItemToolsSystemTablesFabrics.Checked = false;
					}
				}
				if (this.currentModule != null)
				{
					if (this.currentModule.mdiParent != null)
					{
						this.currentModule.mdiParent.Refresh();
					}
				}	
				moduleEnableMenuItems();
			}
		}
		/// <summary>
		/// Opens the Lines system table (the manufacturers' fabric lines), or closes it when it is
		/// open.
		/// </summary>
		public void menuItemToolsSystemTablesLines_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsSystemTablesLines) == true)
			{
				if (!menuItemToolsSystemTablesLines.Checked)
				{
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Lines).ToString());
					if(openChartsManager != null)
					{
						openChartsManager.OpenChart(chartTypeID, 0,
							defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					if(menuItemToolsSystemTablesLines != null)
					{
						menuItemToolsSystemTablesLines.Checked = true;
					}
				}
				else
				{
					if (openChartsManager != null)
					{
						openChartsManager.CloseChart(IChartView.ChartTypes.Lines);
					}
					if(menuItemToolsSystemTablesLines != null)
					{
						// Checked is the only state these toggles read, so it has to match the
						// window. SetCheckedStatus lets other code set it when the window state
						// changes elsewhere.
						menuItemToolsSystemTablesLines.Checked = false;
					}
				}
				if (this.currentModule != null)
				{
					if (this.currentModule.mdiParent != null)
					{
						this.currentModule.mdiParent.Refresh();
					}
				}	
				moduleEnableMenuItems();
			}
		}
		#endregion
		
		#region toolbar methods
		/// <summary>
		/// Handles the updating for toolbar buttons when one is clicked.
		/// If the button is enabled then call the click method for the
		/// passed in button.
		/// </summary>
		public override void toolBar_ButtonClick(Object sender, 
			ToolBarButtonClickEventArgs e)
		{
			if (e != null)
			{
				if (e.Button != null)
				{
					if (e.Button.Tag != null)
					{
						// The Tag strings set in InitializeComponent choose the action. A null or
						// unknown Tag does nothing.
						switch (e.Button.Tag.ToString())
						{
							case "ToolsMoveRow":
								// The toolbar is passed as sender, and the menu handler still
								// tests the main menu item, so a disabled Move Rows item also
								// blocks the button.
								menuItemToolsMoveRow_Click(sender, new EventArgs());
							break;
							case "ToolsDeleteRow":
								menuItemToolsDeleteRow_Click(sender, new EventArgs());
							break;
							default:
							break;
						}
					} //end tag != null
				} //end button != null 
			} //end event args are not null
		}
		#endregion

		#region enable button/menu item methods
		/// <summary>
		/// Enables or disables every item of the menu: the category and fabric items, the row and
		/// column tools and the System Tables submenu.
		/// </summary>
		public override void EnableMenuItems( bool enableToolsAddCategory,
			bool enableToolsEditCategory,
			bool enableToolsDeleteCategory,
			bool enableToolsAddFabric,
			bool enableToolsEditFabric,
			bool enableToolsDeleteFabric,
			bool enableToolsViewCategoryItemFabrics,
			bool enableToolsViewKeywordFabrics,
			bool enableToolsDeleteRow,
			bool enableToolsReorderColorStops,
			bool enableToolsMoveRow,
			bool enableToolsCustomizeColumns,
			bool enableToolsHideColumn,
			bool enableToolsSort,
			bool enableToolsSystemTablesCategoryItems,
			bool enableToolsSystemTablesRatings,
			bool enableToolsSystemTablesKeywords,
			bool enableToolsSystemTablesColumns,
			bool enableToolsSystemTablesManufacturers,
			bool enableToolsSystemTablesLines,
			bool enableToolsSystemTablesFabrics)
		{
			// First the fourteen-flag overload for menu, toolbar and context items, then the
			// seven-flag overload for System Tables. Together they cover all twenty-one flags.
			EnableMenuItems(enableToolsAddCategory, enableToolsEditCategory, enableToolsDeleteCategory,
				enableToolsAddFabric, enableToolsEditFabric, enableToolsDeleteFabric,
				enableToolsViewCategoryItemFabrics, enableToolsViewKeywordFabrics,
				enableToolsDeleteRow, enableToolsReorderColorStops, enableToolsMoveRow,
				enableToolsCustomizeColumns, enableToolsHideColumn, enableToolsSort);
			EnableMenuItems(enableToolsSystemTablesCategoryItems, enableToolsSystemTablesRatings, enableToolsSystemTablesKeywords,
				enableToolsSystemTablesColumns, enableToolsSystemTablesManufacturers, enableToolsSystemTablesLines,
				enableToolsSystemTablesFabrics);
		}

		/// <summary>
		/// Enables or disables the System Tables submenu only.
		/// </summary>
		public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems,
			bool enableToolsSystemTablesRatings,
			bool enableToolsSystemTablesKeywords,
			bool enableToolsSystemTablesColumns,
			bool enableToolsSystemTablesManufacturers,
			bool enableToolsSystemTablesLines,
			bool enableToolsSystemTablesFabrics)
		{
			if(moduleHandler != null)
			{
				// Only main menu items change here, since the system tables have no toolbar
				// buttons or context items. With no handler, nothing changes.
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesManufacturers, enableToolsSystemTablesManufacturers);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesLines, enableToolsSystemTablesLines);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesFabrics, enableToolsSystemTablesFabrics);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
			}
		}

		/// <summary>
		/// The System Tables submenu without the Columns item, which keeps its state.
		/// </summary>
		public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems,
			bool enableToolsSystemTablesRatings,
			bool enableToolsSystemTablesKeywords,
			bool enableToolsSystemTablesManufacturers,
			bool enableToolsSystemTablesLines,
			bool enableToolsSystemTablesFabrics)
		{
			// Reads the Columns item's current Enabled value, false when the item does not exist
			// yet, and passes it back unchanged. A disabled Columns item stays disabled.
			bool enableToolsSystemTablesColumns = (menuItemToolsSystemTablesColumns != null) && menuItemToolsSystemTablesColumns.Enabled;
			EnableMenuItems(enableToolsSystemTablesCategoryItems, enableToolsSystemTablesRatings, enableToolsSystemTablesKeywords,
				enableToolsSystemTablesColumns, enableToolsSystemTablesManufacturers, enableToolsSystemTablesLines,
				enableToolsSystemTablesFabrics);
		}

		/// <summary>
		/// Enables or disables everything except the System Tables submenu.
		/// </summary>
		public override void EnableMenuItems( bool enableToolsAddCategory,
			bool enableToolsEditCategory,
			bool enableToolsDeleteCategory,
			bool enableToolsAddFabric,
			bool enableToolsEditFabric,
			bool enableToolsDeleteFabric,
			bool enableToolsViewCategoryItemFabrics,
			bool enableToolsViewKeywordFabrics,
			bool enableToolsDeleteRow,
			bool enableToolsReorderColorStops,
			bool enableToolsMoveRow,
			bool enableToolsCustomizeColumns,
			bool enableToolsHideColumn,
			bool enableToolsSort)
		{
			if(moduleHandler != null)
			{
				//enable menu items
				moduleHandler.EnableMenuItem(menuItemToolsAddCategory, enableToolsAddCategory);
				moduleHandler.EnableMenuItem(menuItemToolsEditCategory, enableToolsEditCategory);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteCategory, enableToolsDeleteCategory);
				moduleHandler.EnableMenuItem(menuItemToolsAddFabric, enableToolsAddFabric);
				moduleHandler.EnableMenuItem(menuItemToolsEditFabric, enableToolsEditFabric);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteFabric, enableToolsDeleteFabric);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableMenuItem(menuItemToolsReorderColorStops, enableToolsReorderColorStops);
				moduleHandler.EnableMenuItem(menuItemToolsMoveRow, enableToolsMoveRow);
				moduleHandler.EnableMenuItem(menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableMenuItem(menuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableMenuItem(menuItemToolsSort, enableToolsSort);
						
				//enable toolbar buttons
				moduleHandler.EnableToolbarButton(toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsMoveRow, enableToolsMoveRow);

				//enable context menu items
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsAddCategory, enableToolsAddCategory);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsEditCategory, enableToolsEditCategory);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsAddFabric, enableToolsAddFabric);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsEditFabric, enableToolsEditFabric);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteFabric, enableToolsDeleteFabric);
				// The two view flags reach only these context items, because the main menu has no
				// matching items.
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsViewCategoryItemFabrics, enableToolsViewCategoryItemFabrics);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsViewKeywordFabrics, enableToolsViewKeywordFabrics);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsMoveRow, enableToolsMoveRow);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsSort, enableToolsSort);
			}
		}

		/// <summary>
		/// Places a checkmark next to the specified menu item if the boolean 
		/// is true, and removes the checkmark if the Boolean is false.
		/// </summary>
		/// <remarks>
		/// The menu item is searched for among this menu's items and then among
		/// the children of the System Tables menu item.
		/// </remarks>
		/// <param name="menuItemText">The name of the menu item using & signs to indicate the accelerator key.</param> 
		/// <param name="isChecked">Place a checkmark next to the menu item true for check, false to remove checkmark</param>
		public override void SetCheckedStatus(string menuItemText, bool isChecked)
		{
			if (moduleHandler != null)
			{
				// The first search covers the top-level Tools items. For a system table item such
				// as "&Ratings" it finds nothing, and the second search under "System &Tables"
				// finds it.
				MenuItem menuItem = 
					moduleHandler.FindMenuItem(this.parentMenuItem, menuItemText);
				if (menuItem == null)
				{
					//search children of System Tables
					MenuItem systemTableMenuChildren = 
						moduleHandler.FindMenuItem(this.parentMenuItem, "System &Tables");
					if (systemTableMenuChildren != null)
					{
						menuItem = moduleHandler.FindMenuItem(systemTableMenuChildren, menuItemText);
					}
				}
				// Text found nowhere leaves every check mark as it was.
				if (menuItem != null)
				{
					menuItem.Checked = isChecked;
				}	
			}
		}
		#endregion

		#region private methods
		private DialogResult msgBox(string message, string caption, 
			System.Windows.Forms.MessageBoxButtons messageBoxButtons)
		{
			// Built once, on first use, from mdiParent, suiteStatusBar and currentModule as they
			// are then. Later changes to those fields do not reach it.
			if(handler == null)
			{
				handler = 
					new MenuUtility_Handler(this.mdiParent, this.suiteStatusBar, this.currentModule);
			}
			DialogResult result = 
				handler.MsgBox(this.mdiParent, message, caption, messageBoxButtons);
			return result;
		}

		private IDatagridView getCurrentGrid()
		{
			// The current chart's grid, or null when no chart or no grid is in front.
			IDatagridView currentGrid = null;
			bool currentGridFound = false;
			if (openChartsManager != null)
			{
				if (openChartsManager.currentChart != null)
				{
					if (openChartsManager.currentChart.currentGrid != null)
					{
						currentGridFound = true;

					}
				}
			}
			if (currentGridFound == true)
			{
				currentGrid = openChartsManager.currentChart.currentGrid;
			}
			return currentGrid;
		}

		/// <summary>
		/// Repaints the parent form of the chart in front, if there is one. Every click handler
		/// here calls it first.
		/// </summary>
		private void mdiParentRefresh()
		{
			if (openChartsManager != null && 
				openChartsManager.currentChart != null)
			{
				if (openChartsManager.currentChart.mdiParent != null)
				{
					openChartsManager.currentChart.mdiParent.Refresh();
				}
			}
		}

		/// <summary>
		/// The module is read from the charts manager at call time rather than from currentModule,
		/// so nothing is re-enabled when no manager was passed in.
		/// </summary>
		private void moduleEnableMenuItems()
		{
			if (openChartsManager != null)
			{	
				if	(openChartsManager.currentModule != null)
				{
					openChartsManager.currentModule.EnableMenuItems();
				}
			}
		}

		/// <summary>
		/// Is the menu item not null, enabled and visible.
		/// </summary>
		/// <param name="menuItem"></param>
		/// <returns></returns>
		private bool isMenuItemAvailable(System.Windows.Forms.MenuItem menuItem)
		{
			bool menuItemIsAvailable = false;
			if (menuItem != null)
			{
				if (menuItem.Enabled == true && 
					menuItem.Visible == true)
				{
					// With mdiParent null no item is available, so every handler that checks does
					// nothing.
					if (mdiParent != null)
					{
						if (mdiParent.Tag.ToString() != null && 
							mdiParent.Tag.ToString() != "")
						{
							// The parent's Tag must hold this module's id as text. A Tag of "3"
							// passes only when easyFabricsModuleID is 3, and a parent tagged with
							// another number refuses every item.
							if(Convert.ToInt32(mdiParent.Tag.ToString()) ==
								this.easyFabricsModuleID)
							{
								menuItemIsAvailable = true;
							}
						}
					}
				}
			}
			return menuItemIsAvailable;
		}

		/// <summary>
		/// Returns 0 if there is not a chart opened for this ID and chart type.
		/// Returns index of the opened chart if there is one.
		/// </summary>
		/// <param name="chartTypeID"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private int isOpenChart(int chartTypeID, int id)
		{
			int chartIndex = 0;
			if (openChartsManager != null)
			{
				// The first undisposed chart with the same type id and record id wins. Disposed
				// entries still in the list are skipped.
				foreach (IChartView thisChart in openChartsManager.openedCharts)
				{
					if (thisChart != null)
					{
						if(thisChart.CurrentChartTypeID == chartTypeID &&
							thisChart.currentID == id && 
							thisChart.IsDisposed == false)
						{
							chartIndex = thisChart.currentChartIndex;
							break;
						}
					}
				} //end for each
			}//end openChartsManager != null
			// 0 when nothing matches, which EditFabric treats as not open.
			return chartIndex;
		}
		#endregion
	}
}
