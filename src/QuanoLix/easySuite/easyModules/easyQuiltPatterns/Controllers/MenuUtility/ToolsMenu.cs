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
using QuanoLix.easySuite.easyModules.easyQuiltPatterns;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.SortView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.BackupRecoveryView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.MenuUtility
{
	/// <summary>
	/// The Tools Menu controller is responsible for the menu interactions for
	/// adding, editing and deleting categories and quilt patterns, working with
	/// the rows and columns of the current chart, and modifying the Systems Tables.  
	/// </summary>
	public class ToolsMenu : easySuite.easyModules.Controllers.MenuUtility.IToolsMenu
	{
		/// <summary>
		/// The menu images are created inside InitializeComponent and tied to its components
		/// container, so they exist only after CreateMenuItems.
		/// </summary>
		public MenuImage _moduleMenuImages;
		
		
		#region Class Variables
		//holds reference to controller which holds all menu item handling methods
		public MenuUtility_Handler moduleHandler = null;
		public easyModule currentModule = null;
		public QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.OpenChartsController.OpenChartsManager openChartsManager = null;
		public QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.CustomizeColumnsView.CustomizeColumnsForm customizeColumns = null;
		public QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.SortView.SortForm sortForm = null;
		public QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.MoveRowView.MoveRowForm moveRow = null;
		public QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.BackupRecoveryView.BackupRecoveryForm backupRecoverForm = null;
		public QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.PanelView.AvailableQuiltPatternsPanelView availableQuiltPatternsPanelView = null;
        #endregion
        
        
        #region controls
		//menu items
		public System.Windows.Forms.MenuItem menuItemToolsAddCategory;
		public System.Windows.Forms.MenuItem menuItemToolsEditCategory;
		public System.Windows.Forms.MenuItem menuItemToolsDeleteCategory;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator1;
		public System.Windows.Forms.MenuItem menuItemToolsAddQuiltPattern;
		public System.Windows.Forms.MenuItem menuItemToolsEditQuiltPattern;
		public System.Windows.Forms.MenuItem menuItemToolsDeleteQuiltPattern;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator2;
		public System.Windows.Forms.MenuItem menuItemToolsMoveRow;
		public System.Windows.Forms.MenuItem menuItemToolsDeleteRow;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator4;
		public System.Windows.Forms.MenuItem menuItemToolsReorderColorStops;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator5;
		public System.Windows.Forms.MenuItem menuItemToolsBackupRecover;
		public System.Windows.Forms.MenuItem menuItemToolsSeparator6;
        public System.Windows.Forms.MenuItem menuItemToolsCustomizeColumns;
        public System.Windows.Forms.MenuItem menuItemToolsHideColumn;
		public System.Windows.Forms.MenuItem menuItemToolsSort;
        public System.Windows.Forms.MenuItem menuItemToolsSeparator8;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTables;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesCategoryItems;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesRatings;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesKeywords;
        public System.Windows.Forms.MenuItem menuItemToolsSystemTablesColumns;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesManufacturers;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesQuiltPatterns;
		public System.Windows.Forms.MenuItem menuItemToolsSystemTablesSeparator1;
	
		//toolbar buttons
		public System.Windows.Forms.ToolBarButton toolBarButtonToolsDeleteRow; 
		public System.Windows.Forms.ToolBarButton toolBarButtonToolsMoveRow;

		
		//context menu items
		public System.Windows.Forms.MenuItem contextMenuItemToolsAddCategory;
		public System.Windows.Forms.MenuItem contextMenuItemToolsEditCategory;
		public System.Windows.Forms.MenuItem contextMenuItemToolsDeleteCategory;
		public System.Windows.Forms.MenuItem contextMenuItemToolsSeparator1;
		public System.Windows.Forms.MenuItem contextMenuItemToolsAddQuiltPattern;
		public System.Windows.Forms.MenuItem contextMenuItemToolsEditQuiltPattern;
		public System.Windows.Forms.MenuItem contextMenuItemToolsDeleteQuiltPattern;
		public System.Windows.Forms.MenuItem contextMenuItemToolsViewCategoryItemQuiltPatterns;
		public System.Windows.Forms.MenuItem contextMenuItemToolsViewKeywordQuiltPatterns;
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
		/// No parent menu, toolbar or charts manager is set by this constructor. Handlers that
		/// check those references for null will take no action.
		/// </summary>
		public ToolsMenu()
		{
			InitializeHandler();
			SetDefaultWindowSettings();
			methodsPreviouslyAppended = false;
		}

		/// <summary>
		/// Without a charts manager, currentModule stays null. Handlers guarded on
		/// openChartsManager then skip their work but still run their availability checks.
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
		/// This constructor assigns the fields before calling InitializeHandler and
		/// SetDefaultWindowSettings. The handler is therefore built with the module taken from the
		/// charts manager, and the window defaults come from that module's preferences.
		/// </summary>
		public ToolsMenu(MenuItem parentMenuItem, 
			ToolBar parenttoolbar, 
			OpenChartsManager openchartsmanager,
			AvailableQuiltPatternsPanelView availablequiltPatternspanelview,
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
			availableQuiltPatternsPanelView = availablequiltPatternspanelview;
			mdiParent = mdiparent;
			suiteStatusBar = suitestatusbar;
			InitializeHandler();
			SetDefaultWindowSettings();
			methodsPreviouslyAppended = false;
		}
		#endregion
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToolsMenu));
			this.menuItemToolsAddCategory = new System.Windows.Forms.MenuItem();
			this.menuItemToolsEditCategory = new System.Windows.Forms.MenuItem();
			this.menuItemToolsDeleteCategory = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsAddQuiltPattern = new System.Windows.Forms.MenuItem();
			this.menuItemToolsEditQuiltPattern = new System.Windows.Forms.MenuItem();
			this.menuItemToolsDeleteQuiltPattern = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsMoveRow = new System.Windows.Forms.MenuItem();
			this.menuItemToolsDeleteRow = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator4 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsReorderColorStops = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator5 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsBackupRecover = new System.Windows.Forms.MenuItem();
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
			this.menuItemToolsSystemTablesQuiltPatterns = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesSeparator1 = new System.Windows.Forms.MenuItem();
			this.toolBarButtonToolsDeleteRow = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsMoveRow = new System.Windows.Forms.ToolBarButton();
			this.contextMenuItemToolsAddCategory = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsEditCategory = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsDeleteCategory = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator1 = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsAddQuiltPattern = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsEditQuiltPattern = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsDeleteQuiltPattern = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsViewCategoryItemQuiltPatterns = new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsViewKeywordQuiltPatterns = new System.Windows.Forms.MenuItem();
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
			// menuItemToolsAddQuiltPattern
			// 
			this.menuItemToolsAddQuiltPattern.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsAddQuiltPattern, "66");
			this.menuItemToolsAddQuiltPattern.OwnerDraw = true;
			this.menuItemToolsAddQuiltPattern.Text = "&Add QuiltPattern";
			// 
			// menuItemToolsEditQuiltPattern
			// 
			this.menuItemToolsEditQuiltPattern.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsEditQuiltPattern, "67");
			this.menuItemToolsEditQuiltPattern.OwnerDraw = true;
			this.menuItemToolsEditQuiltPattern.Text = "&Edit QuiltPattern";
			// 
			// menuItemToolsDeleteQuiltPattern
			// 
			this.menuItemToolsDeleteQuiltPattern.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteQuiltPattern, "15");
			this.menuItemToolsDeleteQuiltPattern.OwnerDraw = true;
			this.menuItemToolsDeleteQuiltPattern.Text = "&Delete QuiltPattern";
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
			// menuItemToolsBackupRecover
			// 
			this.menuItemToolsBackupRecover.Index = 18;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsBackupRecover, null);
			this.menuItemToolsBackupRecover.OwnerDraw = true;
			this.menuItemToolsBackupRecover.Text = "&Backup/Recover...";
			// 
			// menuItemToolsSystemTables
			// 
			this.menuItemToolsSystemTables.Index = 20;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTables, null);
			this.menuItemToolsSystemTables.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {this.menuItemToolsSystemTablesManufacturers,
				this.menuItemToolsSystemTablesQuiltPatterns,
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
			// menuItemToolsSystemTablesQuiltPatterns
			// 
			this.menuItemToolsSystemTablesQuiltPatterns.Index = 1;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesQuiltPatterns, null);
			this.menuItemToolsSystemTablesQuiltPatterns.OwnerDraw = true;
			this.menuItemToolsSystemTablesQuiltPatterns.Text = "&QuiltPatterns";
			// 
			// menuItemToolsSystemTablesSeparator1
			// 
			this.menuItemToolsSystemTablesSeparator1.Index = 2;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesSeparator1, null);
			this.menuItemToolsSystemTablesSeparator1.OwnerDraw = true;
			this.menuItemToolsSystemTablesSeparator1.Text = "-";
			// 
			// menuItemToolsSystemTablesCategoryItems
			// 
			this.menuItemToolsSystemTablesCategoryItems.Index = 3;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesCategoryItems, null);
			this.menuItemToolsSystemTablesCategoryItems.OwnerDraw = true;
			this.menuItemToolsSystemTablesCategoryItems.Text = "&Categories";
			// 
			// menuItemToolsSystemTablesRatings
			// 
			this.menuItemToolsSystemTablesRatings.Index = 4;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesRatings, null);
			this.menuItemToolsSystemTablesRatings.OwnerDraw = true;
			this.menuItemToolsSystemTablesRatings.Text = "&Ratings";
			// 
			// menuItemToolsSystemTablesKeywords
			// 
			this.menuItemToolsSystemTablesKeywords.Index = 5;
			this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesKeywords, null);
			this.menuItemToolsSystemTablesKeywords.OwnerDraw = true;
			this.menuItemToolsSystemTablesKeywords.Text = "&Keywords";
			// 
			// menuItemToolsSystemTablesColumns
			// 
			this.menuItemToolsSystemTablesColumns.Index = 6;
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
			this.toolBarButtonToolsMoveRow.ToolTipText = "Move Thread";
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
			// contextMenuItemToolsAddQuiltPattern
			// 
			this.contextMenuItemToolsAddQuiltPattern.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsAddQuiltPattern, "66");
			this.contextMenuItemToolsAddQuiltPattern.OwnerDraw = true;
			this.contextMenuItemToolsAddQuiltPattern.Text = "&Add QuiltPattern";
			// 
			// contextMenuItemToolsEditQuiltPattern
			// 
			this.contextMenuItemToolsEditQuiltPattern.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsEditQuiltPattern, "67");
			this.contextMenuItemToolsEditQuiltPattern.OwnerDraw = true;
			this.contextMenuItemToolsEditQuiltPattern.Text = "&Edit QuiltPattern";
			// 
			// contextMenuItemToolsDeleteQuiltPattern
			// 
			this.contextMenuItemToolsDeleteQuiltPattern.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteQuiltPattern, "15");
			this.contextMenuItemToolsDeleteQuiltPattern.OwnerDraw = true;
			this.contextMenuItemToolsDeleteQuiltPattern.Text = "&Delete QuiltPattern";
			// 
			// contextMenuItemToolsSeparator2
			// 
			this.contextMenuItemToolsSeparator2.Index = 10;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator2, null);
			this.contextMenuItemToolsSeparator2.OwnerDraw = true;
			this.contextMenuItemToolsSeparator2.Text = "-";
			// 
			// contextMenuItemToolsViewCategoryItemQuiltPatterns
			// 
			this.contextMenuItemToolsViewCategoryItemQuiltPatterns.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewCategoryItemQuiltPatterns, null);
			this.contextMenuItemToolsViewCategoryItemQuiltPatterns.OwnerDraw = true;
			this.contextMenuItemToolsViewCategoryItemQuiltPatterns.Text = "&View QuiltPatterns By Category";
			// 
			// contextMenuItemToolsViewKeywordQuiltPatterns
			// 
			this.contextMenuItemToolsViewKeywordQuiltPatterns.Index = 7;
			this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewKeywordQuiltPatterns, null);
			this.contextMenuItemToolsViewKeywordQuiltPatterns.OwnerDraw = true;
			this.contextMenuItemToolsViewKeywordQuiltPatterns.Text = "&View QuiltPatterns By Keyword";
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
			// The handler is built from whatever currentModule holds at the time of the call. A
			// module assigned later does not reach the handler unless this method runs again.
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

			// This array is what the menu exposes. The System Tables entry carries its own
			// children, which InitializeComponent added, so those children are not listed here.
			menuItems = new MenuItem[] {menuItemToolsAddCategory,
										  menuItemToolsEditCategory,
										  menuItemToolsDeleteCategory,
										  menuItemToolsSeparator1,
										  menuItemToolsAddQuiltPattern,
										  menuItemToolsEditQuiltPattern,
										  menuItemToolsDeleteQuiltPattern,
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
										  menuItemToolsBackupRecover,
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
			// The toolbar array holds only these two buttons. Their Tag strings are what
			// toolBar_ButtonClick switches on.
			toolBarButtons = new ToolBarButton[] {
													 toolBarButtonToolsDeleteRow,
													 toolBarButtonToolsMoveRow
				                                     };
			//set default toolbar properties for this window	
			int toolbarButtonWidth = 50;
			int toolbarButtonHeight = 0;
			if(moduleHandler != null)
			{
				// The toolbar size is applied only when a handler exists; 50 is the button width
				// passed in.
				moduleHandler.SetToolBarSize(toolbarButtonWidth, toolbarButtonHeight, parentToolBar);
			}
				
			if(parentToolBar != null)
			{
				// Each call subscribes toolBar_ButtonClick to the parent toolbar once more, so the
				// number of calls decides how many times a button click is handled.
				parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			}
		}

		/// <summary>
		/// Creates the menu item array for this window's contextMenuItems 
		/// property.
		/// </summary>
		public override void CreateContextMenuItems()
		{	
			// This array defines the context menu contents. Items created in InitializeComponent
			// but left out of it still get their enable state set, but they are not placed in the
			// context menu.
			contextMenuItems  = new MenuItem[] {	contextMenuItemToolsAddCategory,  
													contextMenuItemToolsEditCategory,
													contextMenuItemToolsDeleteCategory,
													contextMenuItemToolsSeparator1,
													contextMenuItemToolsAddQuiltPattern,
													contextMenuItemToolsEditQuiltPattern,
													contextMenuItemToolsDeleteQuiltPattern,
													contextMenuItemToolsViewKeywordQuiltPatterns,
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
			// Every constructor sets this flag to false. The guard keeps a repeat call from adding
			// the same delegate to an item's Click event again, which would make one click run its
			// handler twice.
			if(!methodsPreviouslyAppended)
			{
				if(menuItemToolsAddCategory != null)
					menuItemToolsAddCategory.Click += new EventHandler(this.menuItemToolsAddCategory_Click);

				if(menuItemToolsEditCategory != null)
					menuItemToolsEditCategory.Click += new EventHandler(this.menuItemToolsEditCategory_Click);

				if(menuItemToolsDeleteCategory != null)
					menuItemToolsDeleteCategory.Click += new EventHandler(this.menuItemToolsDeleteCategory_Click);

				if(menuItemToolsAddQuiltPattern != null)
					menuItemToolsAddQuiltPattern.Click += new EventHandler(this.menuItemToolsAddQuiltPattern_Click);

				if(menuItemToolsEditQuiltPattern != null)
					menuItemToolsEditQuiltPattern.Click += new EventHandler(this.menuItemToolsEditQuiltPattern_Click);

				if(menuItemToolsDeleteQuiltPattern != null)
					menuItemToolsDeleteQuiltPattern.Click += new EventHandler(this.menuItemToolsDeleteQuiltPattern_Click);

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

				if(menuItemToolsBackupRecover != null)
					menuItemToolsBackupRecover.Click += new EventHandler(this.menuItemToolsBackupRecover_Click);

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

				if(menuItemToolsSystemTablesQuiltPatterns != null)
					menuItemToolsSystemTablesQuiltPatterns.Click += new EventHandler(this.menuItemToolsSystemTablesQuiltPatterns_Click);


				
				// The context items reuse the main menu handlers. Each handler tests the main menu
				// item with isMenuItemAvailable, not the context item, so a context click only
				// acts while the matching main item is enabled and visible.
				if (contextMenuItemToolsAddCategory != null)
					contextMenuItemToolsAddCategory.Click += new EventHandler(this.menuItemToolsAddCategory_Click);

				if (contextMenuItemToolsEditCategory != null)
					contextMenuItemToolsEditCategory.Click += new EventHandler(this.menuItemToolsEditCategory_Click);

				if (contextMenuItemToolsDeleteCategory != null)
					contextMenuItemToolsDeleteCategory.Click += new EventHandler(this.menuItemToolsDeleteCategory_Click);

				if (contextMenuItemToolsAddQuiltPattern != null)
					contextMenuItemToolsAddQuiltPattern.Click += 
						new EventHandler(this.menuItemToolsAddQuiltPattern_Click);

				if (contextMenuItemToolsEditQuiltPattern != null)
					contextMenuItemToolsEditQuiltPattern.Click += 
						new EventHandler(this.menuItemToolsEditQuiltPattern_Click);

				if (contextMenuItemToolsDeleteQuiltPattern != null)
					contextMenuItemToolsDeleteQuiltPattern.Click += 
						new EventHandler(this.menuItemToolsDeleteQuiltPattern_Click);

				if (contextMenuItemToolsViewKeywordQuiltPatterns != null)
					contextMenuItemToolsViewKeywordQuiltPatterns.Click += new EventHandler(this.menuItemToolsViewKeywordQuiltPatterns_Click);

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

			// The default location, size and state are copied only when both the module and its
			// preferences exist. Otherwise the fields keep their prior values, and these are what
			// the OpenChart calls use.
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
			// The chart's parent is refreshed before the availability check, so it happens even
			// when the click is then ignored.
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsAddCategory) == true)
			{
				// Category actions are forwarded to the current info panel's buttons, so they
				// behave exactly as the panel's Add button does.
				if (availableQuiltPatternsPanelView != null)
				{
					if (availableQuiltPatternsPanelView.currentInfoPanelView != null)
					{
						availableQuiltPatternsPanelView.currentInfoPanelView.buttonAdd_Click(sender, e);
					}
				}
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
				if (availableQuiltPatternsPanelView != null)
				{
					if (availableQuiltPatternsPanelView.currentInfoPanelView != null)
					{
						// Edit Category forwards to the info panel's Edit button.
						availableQuiltPatternsPanelView.currentInfoPanelView.buttonEdit_Click(sender, e);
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
				if (availableQuiltPatternsPanelView != null)
				{
					if (availableQuiltPatternsPanelView.currentInfoPanelView != null)
					{
						// Delete Category forwards to the info panel's Delete button, which owns
						// any prompt.
						availableQuiltPatternsPanelView.currentInfoPanelView.buttonDelete_Click(sender, e);
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the edit window to AddQuiltPattern that 
		/// allows users to add a new QuiltPattern.
		/// </summary>
		public void menuItemToolsAddQuiltPattern_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsAddQuiltPattern) == true)
			{	
				if (openChartsManager != null)
				{
					// Matches, ColorStops and Patenes charts route Add to the chart's links view.
					// Every other chart type, and no chart open, opens a new default chart, seeded
					// with the selected category when there is one.
					bool saveChartFirst = false;

					// Parsing the integer string of Default returns Default itself. The result
					// always equals (int)IChartView.ChartTypes.Default.
					int quiltPatternTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Default).ToString());
					switch((openChartsManager.currentChart != null) ? openChartsManager.currentChart.CurrentChartTypeID : quiltPatternTypeID)
					{
						case (int)IChartView.ChartTypes.Matches:					
							saveChartFirst = true;
							break;
						case (int)IChartView.ChartTypes.ColorStops:
							saveChartFirst = true;
							break;
						case (int)IChartView.ChartTypes.Patenes:
							saveChartFirst = true;
							break;
						default:
							break;
					}
					if (saveChartFirst == false)
					{
					// A zero ID means that no category was selected. The chart is then opened
					// without a category.
					int categoryItemID = 0;
					CategoryItems cTable = new CategoryItems();
					if (availableQuiltPatternsPanelView != null)
					{
						if (availableQuiltPatternsPanelView.currentTreeViewView != null)
						{
							TreeNode node = 
								availableQuiltPatternsPanelView.currentTreeViewView.GetCurrentTreeNode();
							if (node != null)
							{
								DataRow row = (DataRow) node.Tag;
								if (row != null)
								{
									string tableName = row.Table.TableName;
									// The ID is read only when the selected node's row comes from
									// the CATEGORYITEM table; the comparison ignores case. Nodes
									// from any other table leave the ID at 0.
									if (tableName.ToUpper() == "CATEGORYITEM")
									{
										// The field value is converted through its string form, so
										// a non-numeric value would throw here.
										categoryItemID = Convert.ToInt32(row[cTable.FIELD_CATEGORYITEMID].ToString());
									}
								}
							}
							// Both OpenChart calls sit inside the tree-view null check. If no tree
							// view exists, Add opens nothing for these chart types.
							if (categoryItemID == 0)
							{
								openChartsManager.OpenChart(quiltPatternTypeID, "", 
									defaultWindowLocation, 
									defaultWindowSize, 
									defaultWindowState);
							}
							else
							{
								openChartsManager.OpenChart(quiltPatternTypeID, "", categoryItemID, 
									defaultWindowLocation, 
									defaultWindowSize,
									defaultWindowState);
							}
						}

					}
					}
					else
					{
						// For link-style charts, "Add" asks the links view to open its own
						// add/edit window instead of a new chart.
						openChartsManager.currentChart.currentLinksView.OpenAddEditItem("Add");
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens or switches to the quiltPattern that 
		/// is selected in the Treeview that is a table
		/// quiltpattern.
		/// </summary>
		public void menuItemToolsEditQuiltPattern_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsEditQuiltPattern) == true)
			{	
				if (openChartsManager != null)
				{
					// The same three chart types as in Add send Edit to the links view. Otherwise
					// the quilt pattern selected in the tree is opened or brought forward.
					bool saveChartFirst = false;
					int quiltPatternTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Default).ToString());
					switch((openChartsManager.currentChart != null) ? openChartsManager.currentChart.CurrentChartTypeID : quiltPatternTypeID)
					{	
						case (int)IChartView.ChartTypes.Matches:
							saveChartFirst = true;
							break;
						case (int)IChartView.ChartTypes.ColorStops:
							saveChartFirst = true;
							break;
						case (int)IChartView.ChartTypes.Patenes:
							saveChartFirst = true;
							break;
						default:
							break;
					}
					if (saveChartFirst == false)
					{
						if(availableQuiltPatternsPanelView != null)
						{
							if (availableQuiltPatternsPanelView.currentTreeViewView != null)
							{
								if (availableQuiltPatternsPanelView.currentTreeViewView.CurrentTreeNode != null)
								{
									DataRow currentRow = 
										(DataRow) availableQuiltPatternsPanelView.currentTreeViewView.CurrentTreeNode.Tag;

									if (currentRow != null)
									{
										if (currentRow.Table != null)
										{
											// Only a node whose row belongs to the QUILTPATTERN
											// table, compared without case, is opened. Category
											// and other nodes are ignored.
											if(currentRow.Table.TableName.ToUpper() == "QUILTPATTERN")
											{
											QuiltPatterns qTable = new QuiltPatterns();
											quiltPatternTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
												((int)IChartView.ChartTypes.Default).ToString());
										
											int quiltPatternId = 
												Convert.ToInt32(currentRow[qTable.FIELD_QUILTPATTERNID].ToString());

											//is chart already opened
											int chartIndex = isOpenChart(quiltPatternTypeID, 
												quiltPatternId);
											// A nonzero index switches to the chart that is
											// already open instead of opening a second copy of the
											// same pattern.
											if (chartIndex != 0)
											{
												if (openChartsManager != null)
												{
													openChartsManager.SwitchToChart(chartIndex);
												}
											}
											else
											{
												
												if (availableQuiltPatternsPanelView != null)
												{
													if (availableQuiltPatternsPanelView.currentModule != null)
													{
														//no other chart was opened containing quiltPattern ID
														availableQuiltPatternsPanelView.currentModule.OpenChart(quiltPatternTypeID, 
															Convert.ToInt32(currentRow[qTable.FIELD_QUILTPATTERNID].ToString()));
													}
												}
											} //end is quiltPattern already open
											qTable = null;
												}
										} //end table != null
									}//end row != null

								} //end current quiltPattern selected != null

							}//end current tree view != null

						}
					}

					else
					{
						// "Edit" makes the links view edit its selected item.
						openChartsManager.currentChart.currentLinksView.OpenAddEditItem("Edit");
					}
				}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the delete window to DeleteQuiltPattern for
		/// the selected QuiltPattern.
		/// </summary>
		/// <remarks>
		/// After the successful save of the changes, any open charts that
		/// contain the deleted quiltPattern are closed.
		/// </remarks>
		public void menuItemToolsDeleteQuiltPattern_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsDeleteQuiltPattern) == true)
			{
				if (openChartsManager != null)
				{
					bool saveChartFirst = false;
					int quiltPatternTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Default).ToString());
					switch((openChartsManager.currentChart != null) ? openChartsManager.currentChart.CurrentChartTypeID : quiltPatternTypeID)
					{	
						case (int)IChartView.ChartTypes.Matches:
							saveChartFirst = true;
							break;
						case (int)IChartView.ChartTypes.ColorStops:
							saveChartFirst = true;
							break;
						case (int)IChartView.ChartTypes.Patenes:
							saveChartFirst = true;
							break;
						default:
							break;
					}
					if (saveChartFirst == false)
					{
				if (availableQuiltPatternsPanelView != null &&
							availableQuiltPatternsPanelView.currentTreeViewView != null &&
							availableQuiltPatternsPanelView.currentTreeViewView.CurrentTreeNode != null)
						{
							DataRow currentRow = 
								(DataRow) availableQuiltPatternsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
							// Only rows from the QUILTPATTERN table can be deleted here. Other
							// selections fall through silently, with no prompt.
							if (currentRow != null && currentRow.Table != null && 
								currentRow.Table.TableName.ToUpper() == "QUILTPATTERN")
							{
								QuiltPatterns qTable = new QuiltPatterns();
								string quiltPatternName = 
									currentRow[qTable.FIELD_QUILTPATTERNNAME].ToString();
								CommonFormFunctions commonFormFunctions = 
									new CommonFormFunctions();
								// The pattern name is read from the row so the user confirms the
								// exact pattern being removed.
								string title = "Are you sure you want to delete the " + 
									quiltPatternName +  " quiltPattern?";
								string caption = "Confirm Delete";
								System.Windows.Forms.DialogResult result;
								result = commonFormFunctions.MsgBox(null, title, caption,
									System.Windows.Forms.MessageBoxButtons.YesNo);
								// Any answer other than Yes leaves the data untouched.
								if (result == DialogResult.Yes)
								{
									//delete quiltPattern
									int quiltPatternId = 
										Convert.ToInt32(currentRow[qTable.FIELD_QUILTPATTERNID].ToString());
									//load QuiltPattern so the changes can be saved
									DataTable table = qTable.Load(quiltPatternId);
									//This will remove the quiltPattern from the DB.
									qTable.Remove(quiltPatternId);
									
									//update db - save changes
									qTable.Save(table);

									// The panel is reloaded first so the tree no longer lists the
									// pattern. Then every chart showing the deleted ID is closed.
									if (currentModule != null)
									{
										currentModule.ReloadAvailablePanel();
										currentModule.CloseDeletedCharts(quiltPatternId);
									}
									qTable = null;
								}
							}
							}
						}
					else
					{
						// For link-style charts, deletion goes to the links view, which handles
						// its own selection.
						openChartsManager.currentChart.currentLinksView.Delete();
					}
						
					}
				moduleEnableMenuItems(); 
			}
		}

		/// <summary>
		/// Opens the chart of the quilt patterns given a keyword.
		/// </summary>
		public void menuItemToolsViewKeywordQuiltPatterns_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if (openChartsManager != null)
			{
				// The keyword chart is opened by id (the file-name variant does not build it); 0 is
				// no keyword chosen yet, as easyFabrics' does.
				openChartsManager.OpenChart((int)IChartView.ChartTypes.KeywordQuiltPatternsChart, 0);
			}
			moduleEnableMenuItems();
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
					// The grid supplies the prompt text, so its wording can reflect how many rows
					// are selected.
					string title = 
						openChartsManager.currentChart.currentGrid.GetDeleteMessage();
						string caption = "Confirm Delete";
						System.Windows.Forms.DialogResult result;
						result = commonFormFunctions.MsgBox(null, title, caption,
							System.Windows.Forms.MessageBoxButtons.YesNo);
					if (result == DialogResult.Yes)
					{
						// Rows are removed only after a Yes answer.
						openChartsManager.currentChart.currentGrid.DeleteRow();
					}
			}
				// The menus are re-enabled whether or not rows were deleted, so a change in
				// selection is reflected.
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
					// Without an open chart the user is told why nothing happened, instead of the
					// click being ignored.
					if (openChartsManager.currentChart == null)
					{
						string message = "You must have a chart opened to use Reorder Rows.";
						string caption = "Reorder Rows";
						msgBox(message, caption, System.Windows.Forms.MessageBoxButtons.OK);
					}
					else if (openChartsManager.currentChart.currentGrid != null)
					{
						// Row IDs are renumbered in the grid first. The chart is then flagged
						// dirty so the new numbering gets saved.
						openChartsManager.currentChart.currentGrid.ResetRowIDs();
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
						// Once the earlier form has been disposed, a new one is shown modally. The
						// using block disposes it when it closes.
						using(moveRow =  
								  new MoveRowForm(openChartsManager, mdiParent))
						{
							moveRow.ShowDialog(mdiParent);

						}
					}
					else if (moveRow.Visible == false)
					{
						using(moveRow =  
								  new MoveRowForm(openChartsManager, mdiParent))
						{
							moveRow.ShowDialog(mdiParent);

						}
					}
					else
					{
						// A form that is already visible is only focused and raised, so the user
						// never gets two Move Rows windows.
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
                        // The modal form is disposed when the using block ends, but the field
                        // still refers to it afterwards.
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
                        // The grid's current column index selects the style to hide.
                        int dgColumnIndex =
                            openChartsManager.currentChart.currentGrid.currentColumnIndex;
                        if (openChartsManager.currentChart.currentGrid.dgTableStyle != null)
                        {
                            if (openChartsManager.currentChart.currentGrid.dgTableStyle.
                                    GridColumnStyles !=
                                null)
                            {
                                // The index must lie within the column style collection. A
                                // negative index or one past the end hides nothing.
                                if (dgColumnIndex >= 0 &&
                                    openChartsManager.currentChart.currentGrid.dgTableStyle.
                                        GridColumnStyles.Count >
                                    dgColumnIndex)
                                {
                                    DataGridColumnStyle gridColumnStyle =
                                        openChartsManager.currentChart.currentGrid.dgTableStyle.
                                            GridColumnStyles[dgColumnIndex];
                                    // A width of 0 hides the column while leaving it in the table
                                    // style, so the Customize Columns form can show it again.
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
                        // The module is passed to the Sort form along with the chart and parent
                        // window.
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
		/// Open a optional window for users can backup/export the data
		/// and recover any data backups. 
		/// </summary>
		public void menuItemToolsBackupRecover_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemToolsBackupRecover) == true)
			{								
				// Backup/Recover does not depend on an open chart. The form is modal and is
				// disposed when it closes.
				using(backupRecoverForm = 
						  new BackupRecoveryForm(mdiParent, currentModule))
				{
					backupRecoverForm.ShowDialog();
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
				// The item's check mark works as a toggle. Unchecked opens the Categories chart
				// and checks the item; checked closes it and clears the mark.
				if (!menuItemToolsSystemTablesCategoryItems.Checked)
				{
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.CategoryItem).ToString());
					if(openChartsManager != null)
					{
						openChartsManager.OpenChart(chartTypeID, "", 
							defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					if(menuItemToolsSystemTablesCategoryItems != null)
					{
						menuItemToolsSystemTablesCategoryItems.Checked = true;
					}
				}
				else
				{
					if (openChartsManager != null)
					{
						// The chart is closed by type, so any open Categories chart closes no
						// matter how it was opened.
						openChartsManager.CloseChart(IChartView.ChartTypes.CategoryItem);
					}
					if(menuItemToolsSystemTablesCategoryItems != null)
					{
						menuItemToolsSystemTablesCategoryItems.Checked = false;
					}
				}
				// The module's parent window is refreshed after the toggle so that opening or
				// closing the chart is redrawn.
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
		/// users can view and edit the Ratings.
		/// </summary>
		public void menuItemToolsSystemTablesRatings_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsSystemTablesRatings) == true)
			{
				// The check mark here follows the same toggle rule as Categories, for the Ratings
				// chart.
				if (!menuItemToolsSystemTablesRatings.Checked)
				{
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Rating).ToString());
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
						openChartsManager.CloseChart(IChartView.ChartTypes.Rating);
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
				// This toggle follows the same rule as Categories, for the Keywords chart.
				if (!menuItemToolsSystemTablesKeywords.Checked)
				{
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.Keyword).ToString());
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
						openChartsManager.CloseChart(IChartView.ChartTypes.Keyword);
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
                // This toggle works like the others, but EnableMenuItems always hides and disables
                // this item.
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
						((int)IChartView.ChartTypes.Manufacturer).ToString());
					if(openChartsManager != null)
					{
						// Unlike the other system tables, this OpenChart call passes 0 instead of
						// an empty string as its second argument.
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
						openChartsManager.CloseChart(IChartView.ChartTypes.Manufacturer);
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
		/// users can view and edt the QuiltPatterns.
		/// </summary>
		public void menuItemToolsSystemTablesQuiltPatterns_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			if(isMenuItemAvailable(menuItemToolsSystemTablesQuiltPatterns) == true)
			{
				if (!menuItemToolsSystemTablesQuiltPatterns.Checked)
				{
					// The table is the grid of all quilt patterns (QuiltPatternsChart); the
					// QuiltPattern type is the form of one pattern, which id 0 would open blank.
					int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes),
						((int)IChartView.ChartTypes.QuiltPatternsChart).ToString());
					if(openChartsManager != null)
					{
						// This call also passes 0, like Manufacturers.
						openChartsManager.OpenChart(chartTypeID, 0,
							defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					if(menuItemToolsSystemTablesQuiltPatterns != null)
					{
						menuItemToolsSystemTablesQuiltPatterns.Checked = true;
					}
				}
				else
				{
					if (openChartsManager != null)
					{
						openChartsManager.CloseChart(IChartView.ChartTypes.QuiltPatternsChart);
					}
					if(menuItemToolsSystemTablesQuiltPatterns != null)
					{
						menuItemToolsSystemTablesQuiltPatterns.Checked = false;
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
						// Dispatch is by the Tag strings assigned in InitializeComponent. Renaming
						// a Tag there without changing the matching case here makes the button do
						// nothing.
						switch (e.Button.Tag.ToString())
						{
							// The toolbar goes through the same handler as the menu, so the
							// availability check on menuItemToolsDeleteRow also governs the
							// toolbar button.
							case "ToolsMoveRow":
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
		/// Enables or disables the menu items for this chart window.
		/// </summary>
		/// <param name="enableToolsAddCategory">Enable the menu option to add a new record to the Category Table.</param>
		/// <param name="enableToolsEditCategory">Enable the menu option to edit the selected Category Table row.</param>
		/// <param name="enableToolsDeleteCategory">Enable the menu option to delete the selected Category Table row.</param>
		/// <param name="enableToolsAddQuiltPattern">Enable the menu option to add a new record to the QuiltPattern Table.</param>
		/// <param name="enableToolsEditQuiltPattern">Enable the menu option to edit the selected QuiltPattern Table row.</param>
		/// <param name="enableToolsDeleteQuiltPattern">Enable the menu option to delete the selected QuiltPattern Table row.</param>
		/// <param name="enableToolsViewCategoryItemQuiltPatterns">Enable the menu option to view all the quiltPatterns that are associated with this category.</param>
		/// <param name="enableToolsViewKeywordQuiltPatterns">Enable the menu option to view all the quiltPatterns that are associated with this keyword.</param>
		/// <param name="enableToolsDeleteRow">Enable the menu option to delete the selected chart's grid row.</param>
		/// <param name="enableToolsReorderColorStops">Enable the menu option to reorder the ID column.</param>
		/// <param name="enableToolsMoveRow">Enable the menu option to open the move row form.</param>
        /// <param name="enableToolsCustomizeColumns">Enable the menu option to open the Customize Columns window.</param>
        /// <param name="enableToolsHideColumn">Enable the menu option to hide the selected column.</param>
		/// <param name="enableToolsSort">Enable the menu option to open the Sort window.</param>
		/// <param name="enableToolsSystemTablesCategoryItems">Enable the menu option to open the Category System Table form.</param>
		/// <param name="enableToolsSystemTablesRatings">Enable the menu option to open the Rating System Table form.</param>
		/// <param name="enableToolsSystemTablesKeywords">Enable the menu option to open the Keyword System Table form.</param>
		/// <param name="enableToolsSystemTablesColumns">Enable the menu option to open the Columns System Table form.</param>
		/// <param name="enableToolsSystemTablesManufacturers">Enable the menu option to open the Manufacturer System Table form.</param>
		/// <param name="enableToolsSystemTablesQuiltPatterns">Enable the menu option to open the QuiltPattern System Table form.</param>
		public override void EnableMenuItems( bool enableToolsAddCategory,
			bool enableToolsEditCategory,
			bool enableToolsDeleteCategory,
			bool enableToolsAddQuiltPattern,
			bool enableToolsEditQuiltPattern,
			bool enableToolsDeleteQuiltPattern,
			bool enableToolsViewCategoryItemQuiltPatterns,
			bool enableToolsViewKeywordQuiltPatterns,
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
			bool enableToolsSystemTablesQuiltPatterns)
		{
		// Every change of enable state goes through the handler. With no handler, no item, button
		// or context entry changes.
		if(moduleHandler != null)
			{
				//enable menu items
				moduleHandler.EnableMenuItem(menuItemToolsAddCategory, enableToolsAddCategory);
				moduleHandler.EnableMenuItem(menuItemToolsEditCategory, enableToolsEditCategory);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteCategory, enableToolsDeleteCategory);
				moduleHandler.EnableMenuItem(menuItemToolsAddQuiltPattern, enableToolsAddQuiltPattern);
				moduleHandler.EnableMenuItem(menuItemToolsEditQuiltPattern, enableToolsEditQuiltPattern);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteQuiltPattern, enableToolsDeleteQuiltPattern);
				 moduleHandler.EnableMenuItem(menuItemToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableMenuItem(menuItemToolsReorderColorStops, enableToolsReorderColorStops);
				moduleHandler.EnableMenuItem(menuItemToolsMoveRow, enableToolsMoveRow);
				moduleHandler.EnableMenuItem(menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableMenuItem(menuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableMenuItem(menuItemToolsSort, enableToolsSort);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesManufacturers, enableToolsSystemTablesManufacturers);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesQuiltPatterns, enableToolsSystemTablesQuiltPatterns);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
						
				//enable toolbar buttons
				moduleHandler.EnableToolbarButton(toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsMoveRow, enableToolsMoveRow);

				//enable context menu items
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsAddCategory, enableToolsAddCategory);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsEditCategory, enableToolsEditCategory);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsAddQuiltPattern, enableToolsAddQuiltPattern);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsEditQuiltPattern, enableToolsEditQuiltPattern);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteQuiltPattern, enableToolsDeleteQuiltPattern);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsViewKeywordQuiltPatterns, enableToolsViewKeywordQuiltPatterns);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				// Only the Reorder context item has a null check here; every other call passes the
				// field straight to the handler.
				if(contextMenuItemToolsReorderColorStops != null)
				{
					moduleHandler.EnableContextMenuItem( contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
				}
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsMoveRow, enableToolsMoveRow);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsSort, enableToolsSort);

				//This hides the system column menu item from users, but we can't automatically remove it
				//from the database file because it could cause errors in charts that are referencing it.
				//The DBA would have to run a script to remove this column value from all of these types of data
				//tables. Since it would be easier to just leave it we will just hide it from the user.
				if(menuItemToolsSystemTablesColumns != null)
				{
					// The Columns system table item is always hidden and disabled, whatever the
					// caller passes.
					menuItemToolsSystemTablesColumns.Visible = false;
					enableToolsSystemTablesColumns = false;
					moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
				}
			}
		}

		/// <summary>
		/// Enables or disables the menu items for this chart window.
		/// </summary>
		/// <param name="enableToolsDeleteRow">Enable the menu option to delete the selected chart's grid row.</param>
		/// <param name="enableToolsReorderColorStops">Enable the menu option to reorder the ID column.</param>
		/// <param name="enableToolsMoveRow">Enable the menu option to open the move row form.</param>
		/// <param name="enableToolsCustomizeColumns">Enable the menu option to open the Customize Columns window.</param>
        /// <param name="enableToolsHideColumn">Enable the menu option to hide the selected column.</param>
		/// <param name="enableToolsSort">Enable the menu option to open the Sort window.</param>
		/// <param name="enableToolsSystemTablesCategoryItems">Enable the menu option to open the Category System Table form.</param>
		/// <param name="enableToolsSystemTablesRatings">Enable the menu option to open the Rating System Table form.</param>
		/// <param name="enableToolsSystemTablesKeywords">Enable the menu option to open the Keyword System Table form.</param>
		/// <param name="enableToolsSystemTablesColumns">Enable the menu option to open the Columns System Table form.</param>
		/// <param name="enableToolsSystemTablesManufacturers">Enable the menu option to open the Manufacturer System Table form.</param>
		/// <param name="enableToolsSystemTablesQuiltPatterns">Enable the menu option to open the QuiltPattern System Table form.</param>
		public override void EnableMenuItems( bool enableToolsDeleteRow,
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
			bool enableToolsSystemTablesQuiltPatterns)
		{
			
		// This overload leaves the category and quilt pattern items unchanged and sets only the
		// row, column and system table items.
		if(moduleHandler != null)
			{
				if (currentModule != null)
				{
					// When a module is present, the Manufacturers flag from the caller is
					// replaced. The item is enabled only in Edit mode.
					if (currentModule.currentMode == easyModule.Mode.Edit)
					{
						enableToolsSystemTablesManufacturers = true;
					}
					else
					{
						enableToolsSystemTablesManufacturers = false; 
					}
				}

				moduleHandler.EnableMenuItem(menuItemToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableMenuItem(menuItemToolsReorderColorStops, enableToolsReorderColorStops);
				moduleHandler.EnableMenuItem(menuItemToolsMoveRow, enableToolsMoveRow);
				moduleHandler.EnableMenuItem(menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableMenuItem(menuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableMenuItem(menuItemToolsSort, enableToolsSort);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesManufacturers, enableToolsSystemTablesManufacturers);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesQuiltPatterns, enableToolsSystemTablesQuiltPatterns);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
                moduleHandler.EnableMenuItem(menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
						
				//enable toolbar buttons
				moduleHandler.EnableToolbarButton(toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsMoveRow, enableToolsMoveRow);

				//enable context menu items
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				if(contextMenuItemToolsReorderColorStops != null)
				{
					moduleHandler.EnableContextMenuItem( contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
				}
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsMoveRow, enableToolsMoveRow);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsSort, enableToolsSort);

				//This hides the system column menu item from users, but we can't automatically remove it
				//from the database file because it could cause errors in charts that are referencing it.
				//The DBA would have to run a script to remove this column value from all of these types of data
				//tables. Since it would be easier to just leave it we will just hide it from the user.
				if(menuItemToolsSystemTablesColumns != null)
				{
					menuItemToolsSystemTablesColumns.Visible = false;
					enableToolsSystemTablesColumns = false;
					moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
				}
			}
		}

		/// <summary>
		/// Enables or disables the menu items for this chart window.
		/// </summary>
		/// <param name="enableToolsSystemTablesCategoryItems">Enable the menu option to open the Category System Table form.</param>
		/// <param name="enableToolsSystemTablesRatings">Enable the menu option to open the Rating System Table form.</param>
		/// <param name="enableToolsSystemTablesKeywords">Enable the menu option to open the Keyword System Table form.</param>
		/// <param name="enableToolsSystemTablesManufacturers">Enable the menu option to open the Manufacturer System Table form.</param>
		/// <param name="enableToolsSystemTablesQuiltPatterns">Enable the menu option to open the QuiltPattern System Table form.</param>
		public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems,
			bool enableToolsSystemTablesRatings,
			bool enableToolsSystemTablesKeywords,
			bool enableToolsSystemTablesManufacturers,
			bool enableToolsSystemTablesQuiltPatterns)
		{
			// This overload changes only the System Tables submenu. Rows, columns, toolbar and
			// context items keep their current state.
			if(moduleHandler != null)
			{
				if (currentModule != null)
				{
					if (currentModule.currentMode == easyModule.Mode.Edit)
					{
						enableToolsSystemTablesManufacturers = true;
					}
					else
					{
						enableToolsSystemTablesManufacturers = false; 
					}
				}
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesManufacturers, enableToolsSystemTablesManufacturers);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesQuiltPatterns, enableToolsSystemTablesQuiltPatterns);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
				

				//This hides the system column menu item from users, but we can't automatically remove it
				//from the database file because it could cause errors in charts that are referencing it.
				//The DBA would have to run a script to remove this column value from all of these types of data
				//tables. Since it would be easier to just leave it we will just hide it from the user.
				if(menuItemToolsSystemTablesColumns != null)
				{
					menuItemToolsSystemTablesColumns.Visible = false;
					// This overload has no Columns parameter, so a local false is used to keep the
					// item disabled.
					bool enableToolsSystemTablesColumns = false;
					moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
				}
			}
		}

		/// <summary>
		/// Enables or disables the menu items for this chart window.
		/// </summary>
		/// <param name="enableToolsSystemTablesCategoryItems">Enable the menu option to open the Category System Table form.</param>
		/// <param name="enableToolsSystemTablesRatings">Enable the menu option to open the Rating System Table form.</param>
		/// <param name="enableToolsSystemTablesKeywords">Enable the menu option to open the Keyword System Table form.</param>
		/// <param name="enableToolsSystemTablesColumns">Enable the menu option to open the Columns System Table form.</param>
		/// <param name="enableToolsSystemTablesManufacturers">Enable the menu option to open the Manufacturer System Table form.</param>
		/// <param name="enableToolsSystemTablesQuiltPatterns">Enable the menu option to open the QuiltPattern System Table form.</param>
		public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems,
			bool enableToolsSystemTablesRatings,
			bool enableToolsSystemTablesKeywords,
			bool enableToolsSystemTablesColumns,
			bool enableToolsSystemTablesManufacturers,
			bool enableToolsSystemTablesQuiltPatterns)
		{
			// Like the five-argument overload, this one ignores the caller's Columns value and
			// replaces Manufacturers in Edit mode.
			if(moduleHandler != null)
			{
				if (currentModule != null)
				{
					if (currentModule.currentMode == easyModule.Mode.Edit)
					{
						enableToolsSystemTablesManufacturers = true;
					}
					else
					{
						enableToolsSystemTablesManufacturers = false; 
					}
				}

				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesManufacturers, enableToolsSystemTablesManufacturers);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesQuiltPatterns, enableToolsSystemTablesQuiltPatterns);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);

				//This hides the system column menu item from users, but we can't automatically remove it
				//from the database file because it could cause errors in charts that are referencing it.
				//The DBA would have to run a script to remove this column value from all of these types of data
				//tables. Since it would be easier to just leave it we will just hide it from the user.
				if(menuItemToolsSystemTablesColumns != null)
				{
					menuItemToolsSystemTablesColumns.Visible = false;
					enableToolsSystemTablesColumns = false;
					moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
				}
			}
		}

		/// <summary>
		/// Enables or disables the menu items for this chart window.
		/// </summary>
		/// <param name="enableToolsAddCategory">Enable the menu option to add a new record to the Category Table.</param>
		/// <param name="enableToolsEditCategory">Enable the menu option to edit the selected Category Table row.</param>
		/// <param name="enableToolsDeleteCategory">Enable the menu option to delete the selected Category Table row.</param>
		/// <param name="enableToolsAddQuiltPattern">Enable the menu option to add a new record to the QuiltPattern Table.</param>
		/// <param name="enableToolsEditQuiltPattern">Enable the menu option to edit the selected QuiltPattern Table row.</param>
		/// <param name="enableToolsDeleteQuiltPattern">Enable the menu option to delete the selected QuiltPattern Table row.</param>
		/// <param name="enableToolsViewCategoryItemQuiltPatterns">Enable the menu option to view all the quiltPatterns that are associated with this category.</param>
		/// <param name="enableToolsViewKeywordQuiltPatterns">Enable the menu option to view all the quiltPatterns that are associated with this keyword.</param>
		/// <param name="enableToolsDeleteRow">Enable the menu option to delete the selected chart's grid row.</param>
		/// <param name="enableToolsReorderColorStops">Enable the menu option to reorder the ID column.</param>
		/// <param name="enableToolsMoveRow">Enable the menu option to open the move row form.</param>
		/// <param name="enableToolsCustomizeColumns">Enable the menu option to open the Customize Columns window.</param>
        /// <param name="enableToolsHideColumn">Enable the menu option to hide the selected column.</param>
		/// <param name="enableToolsSort">Enable the menu option to open the Sort window.</param>
		public override void EnableMenuItems( bool enableToolsAddCategory,
			bool enableToolsEditCategory,
			bool enableToolsDeleteCategory,
			bool enableToolsAddQuiltPattern,
			bool enableToolsEditQuiltPattern,
			bool enableToolsDeleteQuiltPattern,
			bool enableToolsViewCategoryItemQuiltPatterns,
			bool enableToolsViewKeywordQuiltPatterns,
			bool enableToolsDeleteRow,
			bool enableToolsReorderColorStops,
			bool enableToolsMoveRow,
			bool enableToolsCustomizeColumns,
			bool enableToolsHideColumn,
			bool enableToolsSort)
		{
			// This overload covers everything except the System Tables submenu, and it leaves the
			// Columns item's visibility unchanged.
			if(moduleHandler != null)
			{
				//enable menu items
				moduleHandler.EnableMenuItem(menuItemToolsAddCategory, enableToolsAddCategory);
				moduleHandler.EnableMenuItem(menuItemToolsEditCategory, enableToolsEditCategory);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteCategory, enableToolsDeleteCategory);
				moduleHandler.EnableMenuItem(menuItemToolsAddQuiltPattern, enableToolsAddQuiltPattern);
				moduleHandler.EnableMenuItem(menuItemToolsEditQuiltPattern, enableToolsEditQuiltPattern);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteQuiltPattern, enableToolsDeleteQuiltPattern);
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
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsAddQuiltPattern, enableToolsAddQuiltPattern);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsEditQuiltPattern, enableToolsEditQuiltPattern);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteQuiltPattern, enableToolsDeleteQuiltPattern);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsViewKeywordQuiltPatterns, enableToolsViewKeywordQuiltPatterns);
				moduleHandler.EnableContextMenuItem( contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				// This overload makes no null check before the Reorder context item, unlike the
				// others.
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
				// The text must match the item's Text including the & accelerator, for example
				// "System &Tables".
				MenuItem menuItem = 
					moduleHandler.FindMenuItem(this.parentMenuItem, menuItemText);
				// Items not found at the top level are looked for one level down, under System
				// Tables. Deeper nesting is not searched.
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
				// Unknown text leaves every check mark unchanged, with no error.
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
			// The message handler is created on first use with the parent window, status bar and
			// module, then reused.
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
			// The current chart's grid is preferred. The available panel's grid is the fallback,
			// and the result is null when neither exists.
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
			else
			{
				//grid not found yet
				//look for grid on available panel
				if (availableQuiltPatternsPanelView != null)
				{
					currentGrid = availableQuiltPatternsPanelView.currentGrid;
				}
			}
			return currentGrid;
		}

		private void mdiParentRefresh()
		{
			// Only the parent window of the current chart is refreshed; with no chart open this
			// does nothing.
			if (openChartsManager != null && 
				openChartsManager.currentChart != null)
			{
				if (openChartsManager.currentChart.mdiParent != null)
				{
					openChartsManager.currentChart.mdiParent.Refresh();
				}
			}
		}

		private void moduleEnableMenuItems()
		{
			// After each action, the module recomputes which items apply to the new state.
			if (openChartsManager != null)
			{	
				if	(openChartsManager.currentModule != null)
				{
					// Every handler calls this even when its action was cancelled, so menus always
					// reflect the latest selection.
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
			// The result starts false and becomes true only when every check passes. These are:
			// the item exists, is enabled and visible, the MDI parent is set, and the parent's Tag
			// matches this module.
			bool menuItemIsAvailable = false;
			if (menuItem != null)
			{
				if (menuItem.Enabled == true && 
					menuItem.Visible == true)
				{
					if (mdiParent != null)
					{
						// The action runs only when the MDI parent's Tag converts to this module's
						// ID. A click that reaches this menu while the parent window belongs to
						// another module therefore does nothing and returns false.
						if (mdiParent.Tag.ToString() != null && 
							mdiParent.Tag.ToString() != "")
						{
							if(Convert.ToInt32(mdiParent.Tag.ToString()) ==
								this.easyQuiltPatternsModuleID)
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
				// Disposed charts are skipped so a closed window is never switched to. The first
				// live match wins.
				foreach (IChartView thisChart in openChartsManager.openedCharts)
				{
					if (thisChart != null)
					{
						if(thisChart.CurrentChartTypeID == chartTypeID &&
							thisChart.currentID == id && 
							thisChart.IsDisposed == false)
						{
							// The chart's own index is returned, not its position in the
							// openedCharts list.
							chartIndex = thisChart.currentChartIndex;
							break;
						}
					}
				} //end for each
			}//end openChartsManager != null
			return chartIndex;
		}
		#endregion
	}
}
