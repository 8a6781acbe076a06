using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ConvertView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ViewSwatchesView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.SortView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ImportThreadSetView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules.easyThreads.Views.MasterChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ShoppingListView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.BackupRecoveryView;


namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility
{
	//############################################################
	/// <summary>
	/// This class contains all the functions the Tools Menu does.
	/// </summary>
	public class ToolsMenu : IToolsMenu
	{
		#region Class Variables

		#region MODULE
			private const string			MODULENAME			= "ToolsMenu.cs";
		#endregion

		#region VIEW VARIABLES
			public	MenuImage				_moduleMenuImages;

			public	MenuUtility_Handler		moduleHandler;

			public	OpenChartsManager		openChartsManager;

			public  CustomizeColumnsForm	customizeColumnsForm;

			public	ConvertOptionsView		convertOptionsView;

			public	ViewSwatches			viewSwatches;

			public	SortForm				sortForm;

			public	MoveRowForm				moveThreads;

			public	MasterChart				masterThreadChart;

			public	ShoppingListChart		shoppingListChart;

			public	BackupRecoveryForm		backupRecover;

			public	ImportThreadSetForm		importThreadSetForm;

			private DataTable				brandsDataTable;

			private string					includedBrandsIDList;

			public	AvailableThreadsPanelView	availableThreadsPanelView;

			public  easyModule					currentModule;

		#endregion
		#region Menu Controls

			public MenuItem menuItemToolsConvert = null;
			public MenuItem menuItemToolsShowMatches = null;
			public MenuItem menuItemToolsViewSwatches = null;
			public MenuItem menuItemToolsSeparator1 = null;
			public MenuItem menuItemToolsAccept = null;
			public MenuItem menuItemToolsSeparator2 = null;
			public MenuItem menuItemToolsRemoveMatch = null;
			public MenuItem menuItemToolsSeparator3 = null;
			public MenuItem menuItemToolsMoveThreads = null;
			public MenuItem menuItemToolsDeleteRow = null;
			public MenuItem menuItemToolsSeparator4 = null;
			public MenuItem menuItemToolsReorderColorStops = null;
			public MenuItem menuItemToolsSeparator5 = null;
			public MenuItem menuItemToolsBackupRecover = null;
			public MenuItem menuItemToolsImportIntoInventory = null;
			public MenuItem menuItemToolsImportIntoMyFavorites = null;
			public MenuItem menuItemToolsSeparator6 = null;
			public MenuItem menuItemToolsCreateMasterThreadChart = null;
			public MenuItem menuItemToolsCreateShoppingList = null;
			public MenuItem menuItemToolsSeparator7 = null;
			public MenuItem menuItemToolsCustomizeColumns = null;
			public MenuItem menuItemToolsHideColumn = null;
			public MenuItem menuItemToolsSort = null;
			public MenuItem menuItemToolsSeparator8 = null;

			public MenuItem menuItemToolsSystemTables = null;
			public MenuItem menuItemToolsSystemTablesManufacturers = null;
			public MenuItem menuItemToolsSystemTablesSeparator1 = null;
			public MenuItem menuItemToolsSystemTablesThreadSets = null;
			public MenuItem menuItemToolsSystemTablesThreadSetThreads = null;
			public MenuItem menuItemToolsSystemTablesSeparator2 = null;
			public MenuItem menuItemToolsSystemTablesThreadTypes = null;
			public MenuItem menuItemToolsSystemTablesThreads = null;
			public MenuItem menuItemToolsSystemTablesSeparator3 = null;
			public MenuItem menuItemToolsSystemTablesCategories = null;
			public MenuItem menuItemToolsSystemTablesCategoryItems = null;
			public MenuItem menuItemToolsSystemTablesColumns = null;

		#endregion
		#region ToolBar Controls

			public System.Windows.Forms.ToolBarButton toolBarButtonToolsConvert = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsShowMatches = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsViewSwatches = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsSeparator1 = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsAccept = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsSeparator2 = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsRemoveMatch = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsSeparator3 = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsDeleteRow = null;
			public System.Windows.Forms.ToolBarButton toolBarButtonToolsMoveThreads = null;

		#endregion
		#region Context Menu Controls

			public MenuItem contextMenuItemToolsConvert = null;
			public MenuItem contextMenuItemToolsShowMatches = null;
			public MenuItem contextMenuItemToolsViewSwatches = null;
			public MenuItem contextMenuItemToolsSeparator1 = null;
			public MenuItem contextMenuItemToolsAccept = null;
			public MenuItem contextMenuItemToolsSeparator2 = null;
			public MenuItem contextMenuItemToolsRemoveMatch = null;
			public MenuItem contextMenuItemToolsDeleteRow = null;
			public MenuItem contextMenuItemToolsSeparator3 = null;
			public MenuItem contextMenuItemToolsReorderColorStops = null;
			public MenuItem contextMenuItemToolsCustomizeColumns = null;
			public MenuItem contextMenuItemToolsHideColumn = null;
			public MenuItem contextMenuItemToolsSort = null;
			public MenuItem contextMenuItemToolsSeparator4 = null;
			public MenuItem contextMenuItemToolsMoveThreads = null;
			public MenuItem contextMenuItemToolsSeparator5 = null;

		#endregion

		#region ERROR LOGGER
            public				ErrorLogger			errorLogger				= new ErrorLogger();
        #endregion

			private string					delimiter			= ",";

		#endregion

		#region Constructor / Destructor

		public ToolsMenu()
		{
			// This constructor has no parent form or status bar yet, so the handler is created
			// with those as null.
			InitializeHandler();

			SetDefaultWindowSettings();

			methodsPreviouslyAppended = false;
		} // END ToolsMenu()

		public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar)
			: this()
		{	
			// These are set after this() has already built the handler, so the handler never gets
			// them.
			this.parentMenuItem = parentMenuItem;
			parentToolBar = parenttoolbar;

			methodsPreviouslyAppended = false;
		} // END ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar)

		public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager)
			: this(parentMenuItem, parenttoolbar)
		{	
			openChartsManager = openchartsmanager;

			if (openChartsManager != null)
			{
				// The module comes from the charts manager, and the handler is built again with it.
				// Without a manager, currentModule stays null, and the handler and the INVENTORY
				// check see null.
				currentModule = openChartsManager.currentModule;
				InitializeHandler();
			} // END if (openChartsManager != null)

			methodsPreviouslyAppended = false;
		} // END ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager)

		public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, AvailableThreadsPanelView availablethreadspanelview,
						 Form mdiparent, SuiteStatusBar suitestatusbar)
		{	
			// The fields are assigned before InitializeHandler so the handler is built with the
			// real parent form, status bar and module.
			this.parentMenuItem = parentMenuItem;
			parentToolBar = parenttoolbar;

			openChartsManager = openchartsmanager;

			if (openChartsManager != null)
			{
				currentModule = openChartsManager.currentModule;
			} // END if (openChartsManager != null)

			availableThreadsPanelView = availablethreadspanelview;
			mdiParent		= mdiparent;
			suiteStatusBar	= suitestatusbar;

			InitializeHandler();

			SetDefaultWindowSettings();

			methodsPreviouslyAppended = false;
		} // END ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, AvailableThreadsPanelView availablethreadspanelview)

		#endregion

		#region Other FUNCTIONS

		/// <summary>
		/// This function does the Initialization of the Component
		/// </summary>
		private void InitializeComponent()
		{	
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToolsMenu));
			
			this.menuItemToolsConvert							= new System.Windows.Forms.MenuItem();
			this.menuItemToolsShowMatches						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsViewSwatches						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator1						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsAccept							= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator2						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsRemoveMatch						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator3						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsMoveThreads						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsDeleteRow							= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator4						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsReorderColorStops					= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator5						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsBackupRecover						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsImportIntoInventory				= new System.Windows.Forms.MenuItem();
			this.menuItemToolsImportIntoMyFavorites				= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator6						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsCreateMasterThreadChart			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsCreateShoppingList				= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator7						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsCustomizeColumns					= new System.Windows.Forms.MenuItem();
			this.menuItemToolsHideColumn						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSort								= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator8						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTables						= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesManufacturers			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesSeparator1			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesThreadSets			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesThreadSetThreads		= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesSeparator2			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesThreadTypes			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesThreads				= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesSeparator3			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesCategories			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesCategoryItems			= new System.Windows.Forms.MenuItem();
			this.menuItemToolsSystemTablesColumns				= new System.Windows.Forms.MenuItem();

			this.toolBarButtonToolsConvert						= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsShowMatches					= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsViewSwatches					= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsSeparator1					= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsAccept						= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsSeparator2					= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsRemoveMatch					= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsSeparator3					= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsDeleteRow					= new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonToolsMoveThreads					= new System.Windows.Forms.ToolBarButton();

			this.contextMenuItemToolsConvert					= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsShowMatches				= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsViewSwatches				= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator1					= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsAccept						= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator2					= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsRemoveMatch				= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsDeleteRow					= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator3					= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsReorderColorStops			= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator4					= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsMoveThreads				= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSeparator5					= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsCustomizeColumns			= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsHideColumn					= new System.Windows.Forms.MenuItem();
			this.contextMenuItemToolsSort						= new System.Windows.Forms.MenuItem();

			// Create the ImageList object and load the icon images.
			_moduleMenuImages						= new MenuImage(components);
			_moduleMenuImages.SetImages();
			
			// 
			// menuItemToolsConvert
			// 
			this.menuItemToolsConvert.Index						= 0;
			_moduleMenuImages.SetMenuImage(menuItemToolsConvert, "16");
			this.menuItemToolsConvert.OwnerDraw					= true;
			this.menuItemToolsConvert.Text						= "&Convert...";
			// 
			// menuItemToolsShowMatches
			// 
			this.menuItemToolsShowMatches.Index					= 1;
			_moduleMenuImages.SetMenuImage(menuItemToolsShowMatches, "17");
			this.menuItemToolsShowMatches.OwnerDraw				= true;
			this.menuItemToolsShowMatches.Text					= "&Show Matches...";
			// 
			// menuItemToolsViewSwatches
			// 
			this.menuItemToolsViewSwatches.Index				= 2;
			_moduleMenuImages.SetMenuImage(menuItemToolsViewSwatches, "18");
			this.menuItemToolsViewSwatches.OwnerDraw			= true;
			this.menuItemToolsViewSwatches.Text					= "&View Swatches...";
			// 
			// menuItemToolsSeparator1
			// 
			this.menuItemToolsSeparator1.Index					= 3;
			_moduleMenuImages.SetMenuImage(menuItemToolsSeparator1, null);
			this.menuItemToolsSeparator1.OwnerDraw				= true;
			this.menuItemToolsSeparator1.Text                   = "-";
			// 
			// menuItemToolsAccept
			// 
			this.menuItemToolsAccept.Index						= 4;
			_moduleMenuImages.SetMenuImage(menuItemToolsAccept, "19");
			this.menuItemToolsAccept.OwnerDraw					= true;
			this.menuItemToolsAccept.Text						= "&Accept Match";
			// 
			// menuItemToolsSeparator2
			// 
			this.menuItemToolsSeparator2.Index					= 5;
			_moduleMenuImages.SetMenuImage(menuItemToolsSeparator2, null);
			this.menuItemToolsSeparator2.OwnerDraw				= true;
			this.menuItemToolsSeparator2.Text					= "-";
			// 
			// menuItemToolsRemoveMatch
			// 
			this.menuItemToolsRemoveMatch.Index					= 6;
			_moduleMenuImages.SetMenuImage(menuItemToolsRemoveMatch, "23");
			this.menuItemToolsRemoveMatch.OwnerDraw				= true;
			this.menuItemToolsRemoveMatch.Text					= "&Remove Match";
			// 
			// menuItemToolsDeleteRow
			// 
			this.menuItemToolsDeleteRow.Index					= 7;
			_moduleMenuImages.SetMenuImage(menuItemToolsDeleteRow, "15");
			this.menuItemToolsDeleteRow.OwnerDraw				= true;
			this.menuItemToolsDeleteRow.Text					= "&Delete Row";
			// 
			// menuItemToolsSeparator3
			// 
			this.menuItemToolsSeparator3.Index					= 8;
			_moduleMenuImages.SetMenuImage(menuItemToolsSeparator3, null);
			this.menuItemToolsSeparator3.OwnerDraw				= true;
			this.menuItemToolsSeparator3.Text					= "-";
			// 
			// menuItemToolsReorderColorStops
			// 
			this.menuItemToolsReorderColorStops.Index			= 9;
			_moduleMenuImages.SetMenuImage(menuItemToolsReorderColorStops, null);
			this.menuItemToolsReorderColorStops.OwnerDraw		= true;
			this.menuItemToolsReorderColorStops.Text			= "Re&order Color Stops";
			// 
			// menuItemToolsSeparator4
			// 
			this.menuItemToolsSeparator4.Index					= 10;
			_moduleMenuImages.SetMenuImage(menuItemToolsSeparator4, null);
			this.menuItemToolsSeparator4.OwnerDraw				= true;
			this.menuItemToolsSeparator4.Text                   = "-";
			// 
			// menuItemToolsMoveThreads
			// 
			this.menuItemToolsMoveThreads.Index					= 11;
			_moduleMenuImages.SetMenuImage(menuItemToolsMoveThreads, "65");
			this.menuItemToolsMoveThreads.OwnerDraw				= true;
			this.menuItemToolsMoveThreads.Text					= "Move Threads";
			// 
			// menuItemToolsSeparator8
			// 
			this.menuItemToolsSeparator8.Index					= 12;
			_moduleMenuImages.SetMenuImage(menuItemToolsSeparator8, null);
			this.menuItemToolsSeparator8.OwnerDraw				= true;
			this.menuItemToolsSeparator8.Text                   = "-";
			// 
			// menuItemToolsCustomizeColumns
			// 
			this.menuItemToolsCustomizeColumns.Index			= 13;
			_moduleMenuImages.SetMenuImage(menuItemToolsCustomizeColumns, null);
			this.menuItemToolsCustomizeColumns.OwnerDraw		= true;
			this.menuItemToolsCustomizeColumns.Text				= "C&ustomize Columns...";
			// 
			// menuItemToolsHideColumn
			// 
			this.menuItemToolsHideColumn.Index					= 13;
			_moduleMenuImages.SetMenuImage(menuItemToolsHideColumn, null);
			this.menuItemToolsHideColumn.OwnerDraw				= true;
			this.menuItemToolsHideColumn.Text					= "&Hide Column...";
			// 
			// menuItemSort
			// 
			this.menuItemToolsSort.Index						= 13;
			_moduleMenuImages.SetMenuImage(menuItemToolsSort, null);
			this.menuItemToolsSort.OwnerDraw					= true;
			this.menuItemToolsSort.Text							= "Sort...";
			// 
			// menuItemToolsSeparator5
			// 
			this.menuItemToolsSeparator5.Index					= 14;
			_moduleMenuImages.SetMenuImage(menuItemToolsSeparator5, null);
			this.menuItemToolsSeparator5.OwnerDraw				= true;
			this.menuItemToolsSeparator5.Text					= "-";
			// 
			// menuItemToolsCreateMasterThreadChart
			// 
			this.menuItemToolsCreateMasterThreadChart.Index		= 15;
			_moduleMenuImages.SetMenuImage(menuItemToolsCreateMasterThreadChart, null);
			this.menuItemToolsCreateMasterThreadChart.OwnerDraw = true;
			this.menuItemToolsCreateMasterThreadChart.Text		= "Create &Master Thread Chart";
			// 
			// menuItemToolsCreateShoppingList
			// 
			this.menuItemToolsCreateShoppingList.Index			= 16;
			_moduleMenuImages.SetMenuImage(menuItemToolsCreateShoppingList, null);
			this.menuItemToolsCreateShoppingList.OwnerDraw		= true;
			this.menuItemToolsCreateShoppingList.Text			= "Create Shopping &List";
			// 
			// menuItemToolsSeparator6
			// 
			this.menuItemToolsSeparator6.Index					= 17;
			_moduleMenuImages.SetMenuImage(menuItemToolsSeparator6, null);
			this.menuItemToolsSeparator6.OwnerDraw				= true;
			this.menuItemToolsSeparator6.Text					= "-";
			// 
			// menuItemToolsBackupRecover
			// 
			this.menuItemToolsBackupRecover.Index				= 18;
			_moduleMenuImages.SetMenuImage(menuItemToolsBackupRecover, null);
			this.menuItemToolsBackupRecover.OwnerDraw			= true;
			this.menuItemToolsBackupRecover.Text				= "&Backup/Recover...";
			// 
			// menuItemToolsImportIntoInventory
			// 
			this.menuItemToolsImportIntoInventory.Index			= 18;
			_moduleMenuImages.SetMenuImage(menuItemToolsImportIntoInventory, null);
			this.menuItemToolsImportIntoInventory.OwnerDraw		= true;
			this.menuItemToolsImportIntoInventory.Text			= "&Import Into Inventory...";
			// 
			// menuItemToolsImportIntoMyFavorites
			// 
			this.menuItemToolsImportIntoMyFavorites.Index		= 18;
			_moduleMenuImages.SetMenuImage(menuItemToolsImportIntoMyFavorites, null);
			this.menuItemToolsImportIntoMyFavorites.OwnerDraw	= true;
			this.menuItemToolsImportIntoMyFavorites.Text		= "Import Into My &Favorites...";
			// 
			// menuItemToolsSeparator7
			// 
			this.menuItemToolsSeparator7.Index					= 19;
			_moduleMenuImages.SetMenuImage(menuItemToolsSeparator7, null);
			this.menuItemToolsSeparator7.OwnerDraw				= true;
			this.menuItemToolsSeparator7.Text					= "-";
			// 
			// menuItemToolsSystemTables
			// 
			this.menuItemToolsSystemTables.Index				= 20;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTables, null);
			this.menuItemToolsSystemTables.MenuItems.AddRange(new MenuItem[]{	menuItemToolsSystemTablesManufacturers,
																				menuItemToolsSystemTablesSeparator1,
																				menuItemToolsSystemTablesThreadTypes,
																				menuItemToolsSystemTablesThreads,
																				menuItemToolsSystemTablesSeparator2,
																				menuItemToolsSystemTablesThreadSets,
																				menuItemToolsSystemTablesThreadSetThreads,
																				menuItemToolsSystemTablesSeparator3,
																				menuItemToolsSystemTablesCategories,
																				menuItemToolsSystemTablesCategoryItems,
																				menuItemToolsSystemTablesColumns});
			this.menuItemToolsSystemTables.OwnerDraw			= true;
			this.menuItemToolsSystemTables.Text					= "System &Tables";
			// 
			// menuItemToolsSystemTablesManufacturers
			// 
			this.menuItemToolsSystemTablesManufacturers.Index			= 0;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesManufacturers, null);
			this.menuItemToolsSystemTablesManufacturers.OwnerDraw	= true;
			this.menuItemToolsSystemTablesManufacturers.Text			= "&Manufacturers";
			// 
			// menuItemToolsSystemTablesSeparator1
			// 
			this.menuItemToolsSystemTablesSeparator1.Index				= 1;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesSeparator1, null);
			this.menuItemToolsSystemTablesSeparator1.OwnerDraw	= true;
			this.menuItemToolsSystemTablesSeparator1.Text				= "-";
			// 
			// menuItemToolsSystemTablesThreadTypes
			// 
			this.menuItemToolsSystemTablesThreadTypes.Index			= 2;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesThreadTypes, null);
			this.menuItemToolsSystemTablesThreadTypes.OwnerDraw	= true;
			this.menuItemToolsSystemTablesThreadTypes.Text				= "&Brands";
			// 
			// menuItemToolsSystemTablesThreads
			// 
			this.menuItemToolsSystemTablesThreads.Index			= 3;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesThreads, null);
			this.menuItemToolsSystemTablesThreads.OwnerDraw	= true;
			this.menuItemToolsSystemTablesThreads.Text					= "&Threads";
			// 
			// menuItemToolsSystemTablesSeparator2
			// 
			this.menuItemToolsSystemTablesSeparator2.Index				= 4;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesSeparator2, null);
			this.menuItemToolsSystemTablesSeparator2.OwnerDraw	= true;
			this.menuItemToolsSystemTablesSeparator2.Text				= "-";
			// 
			// menuItemToolsSystemTablesThreadSets
			// 
			this.menuItemToolsSystemTablesThreadSets.Index			= 5;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesThreadSets, null);
			this.menuItemToolsSystemTablesThreadSets.OwnerDraw	= true;
			this.menuItemToolsSystemTablesThreadSets.Text				= "Thread &Sets";
			// 
			// menuItemToolsSystemTablesThreadSetThreads
			// 
			this.menuItemToolsSystemTablesThreadSetThreads.Index	= 6;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesThreadSetThreads, null);
			this.menuItemToolsSystemTablesThreadSetThreads.OwnerDraw	= true;
			this.menuItemToolsSystemTablesThreadSetThreads.Text			= "T&hread Set Threads";
			// 
			// menuItemToolsSystemTablesSeparator3
			// 
			this.menuItemToolsSystemTablesSeparator3.Index				= 7;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesSeparator3, null);
			this.menuItemToolsSystemTablesSeparator3.OwnerDraw	= true;
			this.menuItemToolsSystemTablesSeparator3.Text				= "-";
			// 
			// menuItemToolsSystemTablesCategories
			// 
			this.menuItemToolsSystemTablesCategories.Index			= 8;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesCategories, null);
			this.menuItemToolsSystemTablesCategories.OwnerDraw	= true;
			this.menuItemToolsSystemTablesCategories.Text				= "&Categories";
			// 
			// menuItemToolsSystemTablesCategoryItems
			// 
			this.menuItemToolsSystemTablesCategoryItems.Index		= 9;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesCategoryItems, null);
			this.menuItemToolsSystemTablesCategoryItems.OwnerDraw	= true;
			this.menuItemToolsSystemTablesCategoryItems.Text			= "Category &Items";
			// 
			// menuItemToolsSystemTablesColumns
			// 
			this.menuItemToolsSystemTablesColumns.Index				= 10;
			_moduleMenuImages.SetMenuImage(menuItemToolsSystemTablesColumns, null);
			this.menuItemToolsSystemTablesColumns.OwnerDraw			= true;
			this.menuItemToolsSystemTablesColumns.Text				= "Columns";

			//************************************************************
			// Tool Bar Buttons
			//************************************************************
			// 
			// toolBarButtonToolsConvert
			// 
			this.toolBarButtonToolsConvert.ImageIndex			= 16;
			this.toolBarButtonToolsConvert.Tag					= "ToolsConvert";
			this.toolBarButtonToolsConvert.ToolTipText        	= "Convert";
			// 
			// toolBarButtonToolsShowMatches
			// 
			this.toolBarButtonToolsShowMatches.ImageIndex		= 17;
			this.toolBarButtonToolsShowMatches.Tag				= "ToolsShowMatches";
			this.toolBarButtonToolsShowMatches.ToolTipText      = "Show Matches";
			// 
			// toolBarButtonToolsViewSwatches
			// 
			this.toolBarButtonToolsViewSwatches.ImageIndex		= 18;
			this.toolBarButtonToolsViewSwatches.Tag				= "ToolsViewSwatches";
			this.toolBarButtonToolsViewSwatches.ToolTipText		= "View Swatches";
			// 
			// toolBarButtonToolsSeparator1
			// 
			this.toolBarButtonToolsSeparator1.ImageIndex		= 20;
			this.toolBarButtonToolsSeparator1.Tag				= "-1";
			this.toolBarButtonToolsSeparator1.Style				= System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonToolsAccept
			// 
			this.toolBarButtonToolsAccept.ImageIndex			= 19;
			this.toolBarButtonToolsAccept.Tag					= "ToolsAcceptMatch";
			this.toolBarButtonToolsAccept.ToolTipText			= "Accept Match";
			// 
			// toolBarButtonToolsRemoveMatch
			// 
			this.toolBarButtonToolsRemoveMatch.ImageIndex   	= 23;
			this.toolBarButtonToolsRemoveMatch.Tag			= "ToolsRemoveMatch";
			this.toolBarButtonToolsRemoveMatch.ToolTipText		= "Remove Match";
			// 
			// toolBarButtonToolsDeleteRow
			// 
			this.toolBarButtonToolsDeleteRow.ImageIndex			= 15;
			this.toolBarButtonToolsDeleteRow.Tag				= "ToolsDeleteRow";
			this.toolBarButtonToolsDeleteRow.ToolTipText        = "Delete Row";
			// 
			// toolBarButtonToolsSeparator3
			// 
			this.toolBarButtonToolsSeparator3.ImageIndex		= 20;
			this.toolBarButtonToolsSeparator3.Tag				= "-3";
			this.toolBarButtonToolsSeparator3.Style				= System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonToolsMoveThreads
			// 
			this.toolBarButtonToolsMoveThreads.ImageIndex		= 65;
			this.toolBarButtonToolsMoveThreads.Tag				= "ToolsMoveThreads";
			this.toolBarButtonToolsMoveThreads.ToolTipText		= "Move Thread";
			
			//************************************************************
			// Context Menu Items
			//************************************************************
			// 
			// contextMenuItemToolsConvert
			// 
			this.contextMenuItemToolsConvert.Index				= 0;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsConvert, "16");
			this.contextMenuItemToolsConvert.OwnerDraw			= true;
			this.contextMenuItemToolsConvert.Text				= "Convert...";
			// 
			// contextMenuItemToolsShowMatches
			// 
			this.contextMenuItemToolsShowMatches.Index			= 1;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsShowMatches, "17");
			this.contextMenuItemToolsShowMatches.OwnerDraw		= true;
			this.contextMenuItemToolsShowMatches.Text			= "Show Matches...";
			// 
			// contextMenuItemToolsViewSwatches
			// 
			this.contextMenuItemToolsViewSwatches.Index			= 2;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsViewSwatches, "18");
			this.contextMenuItemToolsViewSwatches.OwnerDraw		= true;
			this.contextMenuItemToolsViewSwatches.Text			= "View Swatches...";
			// 
			// contextMenuItemToolsSeparator1
			// 
			this.contextMenuItemToolsSeparator1.Index			= 3;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsSeparator1, null);
			this.contextMenuItemToolsSeparator1.OwnerDraw		= true;
			this.contextMenuItemToolsSeparator1.Text			= "-";
			// 
			// contextMenuItemToolsAccept
			// 
			this.contextMenuItemToolsAccept.Index				= 4;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsAccept, "19");
			this.contextMenuItemToolsAccept.OwnerDraw			= true;
			this.contextMenuItemToolsAccept.Text				= "Accept Match";
			// 
			// contextMenuItemToolsSeparator2
			// 
			this.contextMenuItemToolsSeparator2.Index			= 5;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsSeparator2, null);
			this.contextMenuItemToolsSeparator2.OwnerDraw		= true;
			this.contextMenuItemToolsSeparator2.Text			= "-";
			// 
			// contextMenuItemToolsRemoveMatch
			// 
			this.contextMenuItemToolsRemoveMatch.Index			= 6;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsRemoveMatch, "23");
			this.contextMenuItemToolsRemoveMatch.OwnerDraw		= true;
			this.contextMenuItemToolsRemoveMatch.Text			= "Remove Match";
			// 
			// contextMenuItemToolsDeleteRow
			// 
			this.contextMenuItemToolsDeleteRow.Index			= 7;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsDeleteRow, "15");
			this.contextMenuItemToolsDeleteRow.OwnerDraw		= true;
			this.contextMenuItemToolsDeleteRow.Text				= "Delete Row";
			// 
			// contextMenuItemToolsSeparator3
			// 
			this.contextMenuItemToolsSeparator3.Index			= 8;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsSeparator3, null);
			this.contextMenuItemToolsSeparator3.OwnerDraw		= true;
			this.contextMenuItemToolsSeparator3.Text			= "-";
			// 
			// contextMenuItemToolsReorderColorStops
			// 
			this.contextMenuItemToolsReorderColorStops.Index	= 9;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsReorderColorStops, null);
			this.contextMenuItemToolsReorderColorStops.OwnerDraw = true;
			this.contextMenuItemToolsReorderColorStops.Text		= "Reorder Color Stops";
			// 
			// contextMenuItemToolsCustomizeColumns
			// 
			this.contextMenuItemToolsCustomizeColumns.Index		= 13;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsCustomizeColumns, null);
			this.contextMenuItemToolsCustomizeColumns.OwnerDraw	= true;
			this.contextMenuItemToolsCustomizeColumns.Text		= "Customize Columns...";
			// 
			// contextMenuItemToolsHideColumn
			// 
			this.contextMenuItemToolsHideColumn.Index			= 13  ;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsHideColumn, null);
			this.contextMenuItemToolsHideColumn.OwnerDraw		= true;
			this.contextMenuItemToolsHideColumn.Text			= "&Hide Column...";
			// 
			// contextMenuItemSort
			// 
			this.contextMenuItemToolsSort.Index					= 13;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsSort, null);
			this.contextMenuItemToolsSort.OwnerDraw				= true;
			this.contextMenuItemToolsSort.Text					= "Sort...";
			// 
			// contextMenuItemToolsSeparator4
			// 
			this.contextMenuItemToolsSeparator4.Index			= 10;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsSeparator4, null);
			this.contextMenuItemToolsSeparator4.OwnerDraw		= true;
			this.contextMenuItemToolsSeparator4.Text			= "-";
			// 
			// contextMenuItemToolsMoveThreads
			// 
			this.contextMenuItemToolsMoveThreads.Index			= 11;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsMoveThreads, "65");
			this.contextMenuItemToolsMoveThreads.OwnerDraw		= true;
			this.contextMenuItemToolsMoveThreads.Text			= "Move Threads";
			// 
			// contextMenuItemToolsSeparator5
			// 
			this.contextMenuItemToolsSeparator5.Index			= 3;
			_moduleMenuImages.SetMenuImage(contextMenuItemToolsSeparator5, null);
			this.contextMenuItemToolsSeparator5.OwnerDraw		= true;
			this.contextMenuItemToolsSeparator5.Text			= "-";

		} // END private void InitalizeComponent() 
		
		/// <summary>
		/// This sub initializes the Menu Utitilty handler object
		/// </summary>
		public override void InitializeHandler()
		{
			// The handler is built from the fields as they are at this moment. Later changes to
			// mdiParent or suiteStatusBar do not reach it.
			moduleHandler	= new MenuUtility_Handler(mdiParent, suiteStatusBar, currentModule);
		} // END public override void InitializeHandler()

		/// <summary>
		/// This function sets the default window settings
		/// </summary>
		public override void SetDefaultWindowSettings()
		{
			// The result of Load is not checked. The window defaults come from whatever the
			// Preference object holds after the call.
			Preference preference = new Preference();
			bool result = preference.Load();
			defaultWindowLocation = preference.NewChart_Window_Location;
			defaultWindowSize = preference.NewChart_Window_Size;
			defaultWindowState = preference.NewChart_Window_WindowState;

			preference = null;
		} // END public override sub SetDefaultWindowSettings()

		/// <summary>
		/// This sub populates the menuItem array and calls the function
		/// to set the onclick events.
		/// </summary>
		public override void CreateMenuItems()
		{
			// The controls must exist before the array is built. Otherwise every entry would be
			// null and SetClickEvents would skip them all.
			InitializeComponent();
			
			// This array sets the order of the Tools menu, and the Index values set in
			// InitializeComponent do not decide it. Separator2 is left out of the menu.
			menuItems = new MenuItem[]{	menuItemToolsConvert,
										menuItemToolsShowMatches,
										menuItemToolsViewSwatches,
										menuItemToolsSeparator1,				
										menuItemToolsAccept,
										menuItemToolsRemoveMatch,
										menuItemToolsDeleteRow,
										menuItemToolsSeparator3,	
										menuItemToolsReorderColorStops,
										menuItemToolsSeparator4,				
										menuItemToolsMoveThreads,				
										menuItemToolsSeparator8,				
										menuItemToolsCustomizeColumns,
										menuItemToolsHideColumn,
										menuItemToolsSort,
										menuItemToolsSeparator5,				
										menuItemToolsCreateMasterThreadChart, 
										menuItemToolsCreateShoppingList, 
										menuItemToolsSeparator6,
										menuItemToolsBackupRecover,
										menuItemToolsImportIntoInventory,
										menuItemToolsImportIntoMyFavorites,
										menuItemToolsSeparator7,
										menuItemToolsSystemTables};	


			// Click handlers are attached before nulls are removed, and only to items that exist.
			// Each null check skips a missing control.
			this.SetClickEvents();

			if (moduleHandler != null)
			{
				// Null entries are removed so the parent menu receives only real items.
				this.menuItems = moduleHandler.ClearNullsFromArray_MenuItems(menuItems);
			} // END if (moduleHandler != null)

			handler = null;
		} // END private sub CreateMenuItems()

		/// <summary>
		/// This sub populates the toolBarButton array and calls the function
		/// to set the onclick events.
		/// </summary>
		public override void CreateToolBarButtons()
		{
			toolBarButtons = new ToolBarButton[]{	toolBarButtonToolsConvert,				
												toolBarButtonToolsShowMatches,
												toolBarButtonToolsViewSwatches,
												toolBarButtonToolsSeparator1,
												toolBarButtonToolsAccept,
												toolBarButtonToolsRemoveMatch,
												toolBarButtonToolsDeleteRow,
												toolBarButtonToolsSeparator3,				
												toolBarButtonToolsMoveThreads};


			int buttonWidth = 15;
			int buttonHeight = 7;

			if (moduleHandler != null)
			{
				// The buttons are 15 by 7. This size is applied to the whole parent toolbar, not
				// only to these buttons.
				moduleHandler.SetToolBarSize(buttonWidth,buttonHeight,parentToolBar);

				// Add the eventhandler ButtonClick to the toolbar
				if (parentToolBar != null)
				{
					// Each call adds another ButtonClick subscription, so this method must run
					// only once per toolbar. Otherwise every button action would run twice.
					parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
				} // END if (parentToolBar != null
				
				toolBarButtons = moduleHandler.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
			} // END if (moduleHandler != null)

		} // END private sub CreateToolBarButtons()

		/// <summary>
		/// This sub populates the contextMenuItem array and calls the function
		/// to set the onclick events.
		/// </summary>
		public override void CreateContextMenuItems()
		{
			// This array sets the order of the context menu. Its Index values do not decide that
			// order.
			this.contextMenuItems = new MenuItem[]{	contextMenuItemToolsConvert,
													contextMenuItemToolsShowMatches,
													contextMenuItemToolsViewSwatches,
											   			contextMenuItemToolsSeparator1,				
											   			contextMenuItemToolsAccept, 
											   			contextMenuItemToolsSeparator2,				
											   			contextMenuItemToolsRemoveMatch,
											   			contextMenuItemToolsDeleteRow,
											   			contextMenuItemToolsSeparator3,				
											   			contextMenuItemToolsReorderColorStops,
											   			contextMenuItemToolsSeparator4,		
											   			contextMenuItemToolsMoveThreads,
											   			contextMenuItemToolsSeparator5,			
											   			contextMenuItemToolsCustomizeColumns, 
											   			contextMenuItemToolsHideColumn,		
											   			contextMenuItemToolsSort};		
		} // END private void CreateContextMenuItems()
		
		/// <summary>
		/// This sub sets the onclick event handlers for each menu item
		/// </summary>
		public override void SetClickEvents()
		{
			// The guard keeps handlers from being attached twice. Since += stacks delegates, a
			// second attachment would run each action twice.
			if (methodsPreviouslyAppended == false)
			{
				//***************************************************
				// Menu Item Click Events
				//***************************************************
				if (menuItemToolsConvert != null)
				{
					menuItemToolsConvert.Click += new System.EventHandler(this.menuItemToolsConvert_Click);
				} // END if (menuItemToolsConvert != null)

				if (menuItemToolsShowMatches != null)
				{
					menuItemToolsShowMatches.Click += new System.EventHandler(this.menuItemToolsShowMatches_Click);
				} // END if (menuItemToolsShowMatches != null)

				if (menuItemToolsViewSwatches != null)
				{
					menuItemToolsViewSwatches.Click += new System.EventHandler(this.menuItemToolsViewSwatches_Click);
				} // END if (menuItemToolsViewSwatches != null)

				if (menuItemToolsAccept != null)
				{
					menuItemToolsAccept.Click += new System.EventHandler(this.menuItemToolsAccept_Click);
				} // END if (menuItemToolsAccept != null)

				if (menuItemToolsRemoveMatch != null)
				{
					menuItemToolsRemoveMatch.Click += new System.EventHandler(this.menuItemToolsRemoveMatch_Click);
				} // END if (menuItemToolsRemoveMatch != null)

				if (menuItemToolsDeleteRow != null)
				{
					menuItemToolsDeleteRow.Click += new System.EventHandler(this.menuItemToolsDeleteRow_Click);
				} // END if (menuItemToolsDeleteRow != null)

				if (menuItemToolsReorderColorStops != null)
				{
					menuItemToolsReorderColorStops.Click += new System.EventHandler(this.menuItemToolsReorderColorStops_Click);
				} // END if (menuItemToolsReorderColorStops != null)

				if (menuItemToolsMoveThreads != null)
				{
					menuItemToolsMoveThreads.Click += new System.EventHandler(this.menuItemToolsMoveThreads_Click);
				} // END if (menuItemToolsMoveThreads != null)	

				if (menuItemToolsCustomizeColumns != null)
				{
					menuItemToolsCustomizeColumns.Click += new System.EventHandler(this.menuItemToolsCustomizeColumns_Click);
				} // END if (menuItemToolsCustomizeColumns != null)

				if (menuItemToolsHideColumn != null)
				{
					menuItemToolsHideColumn.Click += new System.EventHandler(this.menuItemToolsHideColumn_Click);
				} // END if (menuItemToolsHideColumn != null)

				if (menuItemToolsSort != null)
				{
					menuItemToolsSort.Click += new System.EventHandler(this.menuItemToolsSort_Click);
				} // END if (menuItemToolsSort != null)

				if (menuItemToolsCreateMasterThreadChart != null)
				{
					menuItemToolsCreateMasterThreadChart.Click += new System.EventHandler(this.menuItemToolsCreateMasterThreadChart_Click);		
				} // END if (menuItemToolsCreateMasterThreadChart != null)

				if (menuItemToolsCreateShoppingList != null)
				{
					menuItemToolsCreateShoppingList.Click += new System.EventHandler(this.menuItemToolsCreateShoppingList_Click);
				} // END if (menuItemToolsCreateShoppingList != null)

				if (menuItemToolsBackupRecover != null)
				{
					menuItemToolsBackupRecover.Click += new System.EventHandler(this.menuItemToolsBackupRecover_Click);
				} // END if (menuItemToolsBackupRecover != null)

				if (menuItemToolsImportIntoInventory != null)
				{
					menuItemToolsImportIntoInventory.Click += new System.EventHandler(this.menuItemToolsImportIntoInventory_Click);
				} // END if (menuItemToolsImportIntoInventory != null)

				if (menuItemToolsImportIntoMyFavorites != null)
				{
					menuItemToolsImportIntoMyFavorites.Click += new System.EventHandler(this.menuItemToolsImportIntoMyFavorites_Click);
				} // END if (menuItemToolsImportIntoMyFavorites != null)

				//***************************************************
				// System Tables
				//***************************************************
				if (menuItemToolsSystemTablesManufacturers != null)
				{
					menuItemToolsSystemTablesManufacturers.Click += new System.EventHandler(this.menuItemToolsSystemTablesManufacturers_Click);
				} // END if (menuItemToolsSystemTablesManufacturers != null)

				if (menuItemToolsSystemTablesThreadSets != null)
				{
					menuItemToolsSystemTablesThreadSets.Click += new System.EventHandler(this.menuItemToolsSystemTablesThreadSets_Click);
				} // END if (menuItemToolsSystemTablesThreadSets != null)

				if (menuItemToolsSystemTablesThreadSetThreads != null)
				{
					menuItemToolsSystemTablesThreadSetThreads.Click += new System.EventHandler(this.menuItemToolsSystemTablesThreadSetThreads_Click);
				} // END if (menuItemToolsSystemTablesThreadSetThreads != null)

				if (menuItemToolsSystemTablesThreadTypes != null)
				{
					menuItemToolsSystemTablesThreadTypes.Click += new System.EventHandler(this.menuItemToolsSystemTablesThreadTypes_Click);
				} // END if (menuItemToolsSystemTablesThreadTypes != null)

				if (menuItemToolsSystemTablesThreads != null)
				{
					menuItemToolsSystemTablesThreads.Click += new System.EventHandler(this.menuItemToolsSystemTablesThreads_Click);
				} // END if (menuItemToolsSystemTablesThreads != null)

				if (menuItemToolsSystemTablesCategories != null)
				{
					menuItemToolsSystemTablesCategories.Click += new System.EventHandler(this.menuItemToolsSystemTablesCategories_Click);
				} // END if (menuItemToolsSystemTablesCategories != null)

				if (menuItemToolsSystemTablesCategoryItems != null)
				{
					menuItemToolsSystemTablesCategoryItems.Click += new System.EventHandler(this.menuItemToolsSystemTablesCategoryItems_Click);
				} // END if (menuItemToolsSystemTablesCategoryItems != null)

				if (menuItemToolsSystemTablesColumns != null)
				{
					menuItemToolsSystemTablesColumns.Click += new System.EventHandler(this.menuItemToolsSystemTablesColumns_Click);
				} // END if (menuItemToolsSystemTablesColumns != null)

				//***************************************************
				// Context Menu Item Click Events
				//***************************************************
				if (contextMenuItemToolsConvert != null)
				{
					// The context menu items share their main-menu handlers. Those handlers check
					// the main-menu item's state, not the context item's.
					contextMenuItemToolsConvert.Click += new System.EventHandler(this.menuItemToolsConvert_Click);
				} // END if (contextMenuItemToolsConvert != null)

				if (contextMenuItemToolsShowMatches != null)
				{
					contextMenuItemToolsShowMatches.Click += new System.EventHandler(this.menuItemToolsShowMatches_Click);
				} // END if (contextMenuItemToolsShowMatches != null)

				if (contextMenuItemToolsViewSwatches != null)
				{
					contextMenuItemToolsViewSwatches.Click += new System.EventHandler(this.menuItemToolsViewSwatches_Click);
				} // END if (contextMenuItemToolsViewSwatches != null)

				if (contextMenuItemToolsAccept != null)
				{
					contextMenuItemToolsAccept.Click += new System.EventHandler(this.menuItemToolsAccept_Click);
				} // END if (contextMenuItemToolsAccept != null)

				if (contextMenuItemToolsRemoveMatch != null)
				{
					contextMenuItemToolsRemoveMatch.Click += new System.EventHandler(this.menuItemToolsRemoveMatch_Click);
				} // END if (contextMenuItemToolsRemoveMatch != null)

				if (contextMenuItemToolsDeleteRow != null)
				{
					contextMenuItemToolsDeleteRow.Click += new System.EventHandler(this.menuItemToolsDeleteRow_Click);
				} // END if (contextMenuItemToolsDeleteRow != null)

				if (contextMenuItemToolsReorderColorStops != null)
				{
					contextMenuItemToolsReorderColorStops.Click += new System.EventHandler(this.menuItemToolsReorderColorStops_Click); 
				} // END if (contextMenuItemToolsReorderColorStops != null)

				if (contextMenuItemToolsMoveThreads != null)
				{
					contextMenuItemToolsMoveThreads.Click += new System.EventHandler(this.menuItemToolsMoveThreads_Click);
				} // END if (contextMenuItemToolsMoveThreads != null)

				if (contextMenuItemToolsCustomizeColumns != null)
				{
					contextMenuItemToolsCustomizeColumns.Click += new System.EventHandler(this.menuItemToolsCustomizeColumns_Click);			
				} // END if (contextMenuItemToolsCustomizeColumns != null)

				if (contextMenuItemToolsHideColumn != null)
				{
					contextMenuItemToolsHideColumn.Click += new System.EventHandler(this.menuItemToolsHideColumn_Click);				
				} // END if (contextMenuItemToolsHideColumn != null)

				if (contextMenuItemToolsSort != null)
				{
					contextMenuItemToolsSort.Click += new System.EventHandler(this.menuItemToolsSort_Click);				
				} // END if (contextMenuItemToolsSort != null)
			} // END if (methodsPreviouslyAppended == false)
		} // END private void SetClickEvents()
		
		#region VIEW FUNCTIONS
		
		/// <summary>
		///		This function opens the 'Convert' form.
		/// </summary>
		public void menuItemToolsConvert_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	

			if (isMenuItemAvailable(menuItemToolsConvert))
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView == null)
					{
						string message = "You must have a chart opened to use Convert.";
						string caption = "Convert";
						msgBox(message,caption,MessageBoxButtons.OK);
					} // END if (openChartsManager.currentChartView == null)
					else
					{
						try
						{
							if (moduleHandler != null)
							{
								moduleHandler.setCursor(Cursors.WaitCursor, "Opening Convert Option Selections Form ...");
							} // END if (moduleHandler != null)

							if (convertOptionsView == null || convertOptionsView.IsDisposed)
							{
								if (openChartsManager != null)
								{
									if (openChartsManager.currentChartView != null)
									{
										convertOptionsView		= new QuanoLix.easySuite.easyModules.easyThreads.Views.ConvertView.ConvertOptionsView(openChartsManager.currentChartView.currentDatagridView, mdiParent);
										convertOptionsView.Show(mdiParent);
										// The reference is kept after Show, so a later click
										// focuses the Convert form already open.
									} // END if (openChartsManager.currentChartView != null)
								} // END if (openChartsManager != null)
							} // END if (convertOptionsView == null)
							else
							{
								convertOptionsView.Focus();
								convertOptionsView.BringToFront();
							} // END if-else (convertOptionsView == null)

							if (moduleHandler != null)
							{
								moduleHandler.setCursor(Cursors.Default, "");
							} // END if (moduleHandler != null)

						} // END try
						catch (System.Exception ex)
						{
							// The exception is logged, the wait cursor is reset and the user is told.
							errorLogger.LogError(MODULENAME, "menuItemToolsConvert_Click(object sender, System.EventArgs e)",ex.Message, ex.StackTrace, ex);

							if (moduleHandler != null)
							{
								moduleHandler.setCursor(Cursors.Default, "");
							} // END if (moduleHandler != null)

							msgBox("The Convert form could not be opened.", "Convert", MessageBoxButtons.OK);
						} // END catch (System.Exception ex)

					} // END if-else (openChartsManager.currentChartView == null)
						
					moduleEnableMenuItems();
				} // END if (openChartsManager != null)
			} // END if (isMenuItemAvailable(menuItemToolsConvert))
		} // END menuItemToolsConvert_Click
		
		/// <summary>
		///		This function opens the Show Matches current chart.
		/// </summary>
		public void menuItemToolsShowMatches_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsShowMatches))
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentModule != null)
					{
						bool valueFound = false;
						bool panelOptionsClick = openChartsManager.currentModule.IsPanelOptionsClick();

						// The sender's type decides whether a chart is needed. Menu and toolbar
						// clicks open the matches chart directly; other senders go through the
						// checks below.
						if (sender.GetType() == System.Type.GetType("System.Windows.Forms.MenuItem"))
						{
							valueFound = true;
						} // END if (sender.GetType() == System.Type.GetType("System.Windows.Forms.MenuItem"))
						else if (sender.GetType() == System.Type.GetType("System.Windows.Forms.ToolBar"))
						{
							valueFound = true;
						} // END if (sender.GetType() == System.Type.GetType("System.Windows.Forms.ToolBar"))
						else if (panelOptionsClick == true)
						{
							if (openChartsManager.currentChartView != null)
							{
								if (openChartsManager.currentChartView.currentDatagridView != null)
								{
									openChartsManager.currentChartView.currentDatagridView.Refresh();
								} // END if (openChartsManager.currentChartView.currentDatagridView != null)
							} // END if (openChartsManager.currentChartView != null)

							valueFound = true;
						} // END if-else (panelOptionsClick == true)
						else
						{
							if (openChartsManager.currentChartView != null)
							{
								valueFound = true;
							} // END if (openChartsManager.currentChartView != null)
							else
							{
								string message = "You must have a chart opened to use Show Matches.";
								string caption = "Show Matches";
								msgBox(message,caption,MessageBoxButtons.OK);	
								valueFound = false;
							} // END if-else (openChartsManager.currentChartView != null)
						} // END if-else (sender.GetType() == System.Type.GetType("System.Windows.Forms.MenuItem"))
							
						if (valueFound == true)
						{
							// Parsing the enum's own name gives back the same value, so index is
							// just the integer value of Matches.
							int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.MatchingThread.ToString());
							// The empty string and the default window settings from the NewChart
							// preferences are passed for every chart opened from this menu.
							openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);

							if (openChartsManager.currentChartView != null)
							{
								openChartsManager.currentChartView.BringToFront();
							} // END if (openChartsManager.currentChartView != null)
						} // END if (valueFound == true)
					} // END if (openChartsManager.currentModule != null)

					moduleEnableMenuItems();
				} // END if (openChartsManager != null)
			} // END if (isMenuItemAvailable(menuItemToolsShowMatches))
		} // END menuItemToolsShowMatches_Click
		
		/// <summary>
		///		This function opens the View Swatches form.
		/// </summary>
		public void menuItemToolsViewSwatches_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsViewSwatches))
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentModule != null)
					{	
						bool valueFound = false;
						bool panelOptionsClick = openChartsManager.currentModule.IsPanelOptionsClick();
							
						// A null sender never sets valueFound, so nothing opens and only the
						// cursor is reset.
						if (sender != null)
						{
							if (sender.GetType() == System.Type.GetType("System.Windows.Forms.MenuItem"))
							{
								valueFound = true;
							} // END if (sender.GetType() == System.Type.GetType("System.Windows.Forms.MenuItem"))
							else if (sender.GetType() == System.Type.GetType("System.Windows.Forms.ToolBar"))
							{
								valueFound = true;
							} // END if (sender.GetType() == System.Type.GetType("System.Windows.Forms.ToolBar"))
							else if (panelOptionsClick == true)
							{
								valueFound = true;
							} // END if-else (panelOptionsClick == true)
							else if (sender.GetType() == System.Type.GetType("QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.DesignChartDatagridView") ||
									sender.GetType() == System.Type.GetType("QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.InventoryDatagridView") ||
									sender.GetType() == System.Type.GetType("QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.FavoriteDatagridView") ||
									sender.GetType() == System.Type.GetType("QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.ThreadDatagridView") ||
									sender.GetType() == System.Type.GetType("QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.ThreadSetThreadDatagridView"))
							{
								valueFound = true;
							} // END if-else (panelOptionsClick == true)
						} // END if (sender != null)
							
						if (valueFound == true)
						{
							if (moduleHandler != null)
							{
								moduleHandler.setCursor(Cursors.WaitCursor, "Opening View Swatches Form ...");
							} // END if (moduleHandler != null)

							if (viewSwatches == null)
							{
								bool doSaveWork = false;
								IDatagridView sourceCurrentDatagridView = null;
								IDatagridView targetCurrentDatagridView = null;

								// For panel clicks, or when no chart is open, the swatches show
								// the panel grid as the source and get no target grid.
								if (panelOptionsClick == true || openChartsManager.currentChartView == null)
								{
									if (availableThreadsPanelView != null)
									{
										sourceCurrentDatagridView		= availableThreadsPanelView.currentDatagridView;
									} // END if (availableThreadsPanelView != null)

									targetCurrentDatagridView = null;
								} // END if (panelOptionsClick == true || openChartsManager.currentChartView == null)
								else
								{
									if (openChartsManager.currentChartView != null)
									{
										sourceCurrentDatagridView		= openChartsManager.currentChartView.currentDatagridView;
										targetCurrentDatagridView		= openChartsManager.currentChartView.currentDatagridView;

										// In a Matches chart, the child grid is the swatch source
										// and the main grid is the target. doSaveWork is set only
										// in this case.
										if (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.MatchingThread)
										{
											sourceCurrentDatagridView	= openChartsManager.currentChartView.currentChildDatagridView;
											doSaveWork					= true;
										} // END if (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Matches) // Inventory by Brand ... displaying Matches
										else
										{
											if (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Inventory || 
												openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Threads ||
												openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.ThreadSetThreads)
											{
												// Inventory, Threads and ThreadSetThreads charts act
												// as source only, so there is no target grid to
												// write matches into.
												targetCurrentDatagridView = null;
											} // END if (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Inventory || 
										} // END if-else (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Matches) // Inventory by Brand ... displaying Matches
									} // END if (openChartsManager.currentChartView != null)
								} // END if-else (panelOptionsClick == true)

								// using disposes the form when the block ends. viewSwatches is
								// then set back to null below, so the next click builds a new
								// form.
								using(viewSwatches = new ViewSwatches(sourceCurrentDatagridView, targetCurrentDatagridView, doSaveWork, mdiParent))
								{
									if (moduleHandler != null)
									{
										moduleHandler.setCursor(Cursors.Default, "");
									} // END if (moduleHandler != null)

									// The dialog is shown only over a live chart. With no chart at
									// all, the form is built and disposed without being shown.
									if (openChartsManager.currentChartView != null)
									{
										if (openChartsManager.currentChartView.IsDisposed == false)
										{
											viewSwatches.ShowDialog(openChartsManager.currentChartView);

											if (viewSwatches.acceptedMatch == true)
											{
												if (openChartsManager != null)
												{
													if (openChartsManager.currentChartView != null)
													{
														// After a match is accepted, the current chart is
														// closed.
														openChartsManager.currentChartView.Close();
													} // END if (openChartsManager.currentChartView != null)
												} // END if (openChartsManager != null)
											} // END if (viewSwatches.acceptedMatch == true)
										} // END if (openChartsManager.currentChartView.IsDisposed == false)
										else
										{
											string message = "You must have a chart opened to use View Swatches.";
											string caption = "View Swatches";
											msgBox(message,caption,MessageBoxButtons.OK);	

										} // END if-else (openChartsManager.currentChartView.IsDisposed == false)
									} // END if (openChartsManager.currentChartView != null)
								} // END using(viewSwatches = new ViewSwatches(...))

							} // END if (viewSwatches == null)
							else
							{
								string message = "You must have a chart opened to use View Swatches.";
								string caption = "View Swatches";
								msgBox(message,caption,MessageBoxButtons.OK);	
							} // END if-else (viewSwatches == null)

							viewSwatches = null;
						} // END if (valueFound == true)

						if (moduleHandler != null)
						{
							moduleHandler.setCursor(Cursors.Default, "");
						} // END if (moduleHandler != null)
					} // END if (openChartsManager.currentModule != null)
					else
					{
						string message = "You must have a chart opened to use View Swatches.";
						string caption = "View Swatches";
						msgBox(message,caption,MessageBoxButtons.OK);	
					} // END if-else (openChartsManager.currentModule != null)

					moduleEnableMenuItems();
				} // END if (openChartsManager != null)
			} // END if (isMenuItemAvailable(menuItemToolsViewSwatches))
		} // END menuItemToolsViewSwatches_Click

		/// <summary>
		///		This function accepts the current match.
		/// </summary>
		public void menuItemToolsAccept_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsAccept))
			{
				// Accept Match to the grid
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView != null)
					{
						// The toolbar or menu sender and its event args are passed on unchanged to
						// the chart's own Accept Match button handler.
						openChartsManager.currentChartView.buttonAcceptMatch_Click(sender, e);
					} // END if (openChartsManager.currentChartView != null)
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsAccept))
		} // END menuItemToolsAccept_Click
		
		/// <summary>
		///		This function removes the match.
		/// </summary>
		public void menuItemToolsRemoveMatch_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsRemoveMatch))
			{
				// Remove Match from the selected row
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView != null)
					{
						if (openChartsManager.currentChartView.currentDatagridView != null)
						{
							// With no grid, nothing happens, and the menu states are still
							// refreshed below.
							openChartsManager.currentChartView.currentDatagridView.RemoveMatch();
						} // END if (openChartsManager.currentChartView.currentDatagridView != null)
					} // END if (openChartsManager.currentChartView != null)
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsRemoveMatch))
		} // END menuItemToolsRemoveMatch_Click
		
		/// <summary>
		///		This function removes the selected row.
		/// </summary>
		public void menuItemToolsDeleteRow_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsDeleteRow))
			{
				if (openChartsManager != null)
				{
		            if (openChartsManager.currentChartView != null)
		            {
			            if (openChartsManager.currentChartView.currentDatagridView != null)
			            {
							CommonFormFunctions commonFunctions = new CommonFormFunctions();
							string message = openChartsManager.currentChartView.currentDatagridView.GetDeleteMessage();
							string caption = "Confirm Delete";
							// Rows are deleted only on Yes. The confirmation text comes from the
							// grid, so it can describe what is selected.
							DialogResult result = commonFunctions.MsgBox(null, message, caption, MessageBoxButtons.YesNo);

							if (result == DialogResult.Yes)
							{
								openChartsManager.currentChartView.currentDatagridView.DeleteSelectedRows();
							} // END if (result == DialogResult.Yes)

							commonFunctions = null;
			            } // END if (openChartsManager.currentChartView.currentDatagridView != null)
		            } // END if (openChartsManager.currentChartView != null)
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsDeleteRow))
		} // END menuItemToolsDeleteRow_Click

		/// <summary>
		///		This function Reorders the Color Stops.
		/// </summary>
		public void menuItemToolsReorderColorStops_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsReorderColorStops))
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView == null)
					{
						string message = "You must have a chart opened to use Reorder Color Stops.";
						string caption = "Reorder Color Stops";
						msgBox(message,caption,MessageBoxButtons.OK);
					} // END if (openChartsManager.currentChartView == null)
					else
					{
						if (openChartsManager.currentChartView.currentDatagridView != null)
						{
							openChartsManager.currentChartView.currentDatagridView.ResetRowIDs();
							// Every row gets a new ID, so all rows are marked dirty and all of
							// them get saved.
							openChartsManager.currentChartView.SetAllDirtyFlag(true);
						} // END if (openChartsManager.currentChartView.currentDatagridView != null)
					} // END if-else (openChartsManager.currentChartView == null)
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsReorderColorStops))
		} // END menuItemToolsReorderColorStops_Click
		
		/// <summary>
		///		This function Moves Threads;
		/// </summary>
		public void menuItemToolsMoveThreads_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsMoveThreads))
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView == null)
					{
						string message = "You must have a chart opened to use Move Threads.";
						string caption = "Move Threads";
						msgBox(message,caption,MessageBoxButtons.OK);
					} // END if (openChartsManager.currentChartView == null)
					else
					{
						if (moveThreads == null)
						{
							// The first window is opened modeless with Show. Later new windows,
							// made after the old one was disposed or hidden, open modally with
							// ShowDialog.
							moveThreads = new MoveRowForm(openChartsManager, mdiParent);
							moveThreads.Show(mdiParent);
						} // END if (moveThreads == null)
						else
						{
							if (moveThreads.IsDisposed == true)
							{
								moveThreads = new MoveRowForm(openChartsManager, mdiParent);
								moveThreads.ShowDialog(mdiParent);
							} // END if (moveThreads.IsDisposed == true)
							else
							{
								if (moveThreads.Visible == false)
								{
									moveThreads = new MoveRowForm(openChartsManager, mdiParent);
									moveThreads.ShowDialog(mdiParent);
								} // END if (moveThreads.Visible == false)
								else
								{
									// A window that is still visible is only brought forward, so
									// there is never a second modeless Move Threads window.
									moveThreads.Focus();
									moveThreads.BringToFront();
								} // END if (moveThreads.Visible == false)
							} // END if-else (moveThreads.IsDisposed == true)
						} // END if-else (moveThreads == null)
					} // END if-else (openChartsManager.currentChartView == null)
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsMoveThreads))
		} // END menuItemToolsMoveThreads_Click

		/// <summary>
		///		This function displays the 'Customize Columns' form.
		/// </summary>
		public void menuItemToolsCustomizeColumns_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsCustomizeColumns))
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView == null)
					{
						string message = "You must have a chart opened to use Customize Columns.";
						string caption = "Customize Columns";
						msgBox(message,caption,MessageBoxButtons.OK);
					} // END if (openChartsManager.currentChartView == null)
					else
					{
						using(customizeColumnsForm = new CustomizeColumnsForm(openChartsManager.currentChartView, mdiParent))
						{
							customizeColumnsForm.ShowDialog();
						} // END using(customizeColumnsForm = new CustomizeColumnsForm(openChartsManager.currentChartView, mdiParent))
					} // END if-else (openChartsManager.currentChartView == null)
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsCustomizeColumns))
		} // END menuItemToolsCustomizeColumns_Click
		
		/// <summary>
		///		This function hides the currently selected column.
		/// </summary>
		public void menuItemToolsHideColumn_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();
			
			if (isMenuItemAvailable(menuItemToolsHideColumn))
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView == null)
					{
						string message = "You must have a chart opened to use the Hide Column feature.";
						string caption = "Hide Column";
						msgBox(message,caption,MessageBoxButtons.OK);
					} // END if (openChartsManager.currentChartView == null)
					else
					{
						if (openChartsManager.currentChartView.currentDatagridView != null)
						{
							int columnNumber		= openChartsManager.currentChartView.currentDatagridView.currentColumnIndex;

							// A negative index means no column is selected, so nothing is hidden.
							if (columnNumber >= 0)
							{
								DataGridColumnStyle dataGridColumnStyle = openChartsManager.currentChartView.currentDatagridView.dgTableStyle.GridColumnStyles[columnNumber];

								// A width of 0 hides the column but keeps its style in
								// GridColumnStyles, so it can be shown again by setting its width.
								dataGridColumnStyle.Width	= 0;
							} // END if (columnNumber >= 0)
						} // END if (openChartsManager.currentChartView.currentDatagridView != null)
					} // END if-else (openChartsManager.currentChartView == null)
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsHideColumn))
		} // END menuItemToolsHideColumn_Click

		/// <summary>
		///		This function shows the sort form.
		/// </summary>
		public void menuItemToolsSort_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSort))
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView == null)
					{
						string message = "You must have a chart opened to use Sort.";
						string caption = "Sort";
						msgBox(message,caption,MessageBoxButtons.OK);
					} // END if (openChartsManager.currentChartView == null)
					else
					{
						// The sort dialog gets the current chart and runs modally. It is disposed
						// as soon as it closes.
						using(sortForm = new SortForm(openChartsManager.currentChartView, mdiParent, currentModule))
						{
							sortForm.ShowDialog();
						} // END using(sortForm = new SortForm(openChartsManager.currentChartView))
					} // END if-else (openChartsManager.currentChartView == null)
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsSort))
		} // END menuItemToolsSort_Click

		/// <summary>
		///		This function opens the Create Master Chart form.
		/// </summary>
		public void menuItemToolsCreateMasterThreadChart_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsCreateMasterThreadChart))
			{
				// The master chart dialog works without an open chart, so nothing here checks for
				// one.
				using(masterThreadChart = new MasterChart(openChartsManager, mdiParent, currentModule))
				{
					masterThreadChart.ShowDialog();
				} // END using(masterThreadChart = new MasterChart(openChartsManager))

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsCreateMasterThreadChart))
		} // END menuItemToolsCreateMasterThreadChart_Click

		/// <summary>
		///		This function opens the Create Shopping List form.
		/// </summary>
		public void menuItemToolsCreateShoppingList_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsCreateShoppingList))
			{
				using(shoppingListChart = new ShoppingListChart(openChartsManager, mdiParent, currentModule))
				{
					shoppingListChart.ShowDialog();
				} // END using(shoppingListChart = new ShoppingListChart(openChartsManager))

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsCreateShoppingList))
		} // END menuItemToolsCreateShoppingList_Click
		
		/// <summary>
		///		This function opens the Backup Recovery Form.
		/// </summary>
		public void menuItemToolsBackupRecover_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsBackupRecover))
			{
				// Backup and recovery get only the parent form and module, not the charts manager.
				using(backupRecover = new BackupRecoveryForm(mdiParent, currentModule))
				{
					backupRecover.ShowDialog();
				} // END using(backupRecover = new BackupRestoreForm(openChartsManager))
				
				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsBackupRecover))
		} // END menuItemToolsBackupRecover_Click

		/// <summary>
		///		This function opens the Import Thread Set Form.
		/// </summary>
		public void menuItemToolsImportIntoInventory_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsImportIntoInventory))
			{
				bool result = false;

				if (availableThreadsPanelView != null)
				{
					BrandUnsavedDataManager		brandUnsavedDataManager		= new BrandUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsPanelView.currentDatagridView, availableThreadsPanelView.currentInfoPanelView);
					ThreadSetUnsavedDataManager threadSetUnsavedDataManager	= new ThreadSetUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsPanelView.currentDatagridView, availableThreadsPanelView.currentInfoPanelView);
					// false sends processImportThreadSet down the inventory path.
					bool isMyFavoritesOpen										= false;

					using(importThreadSetForm = new ImportThreadSetForm(mdiParent, brandUnsavedDataManager, threadSetUnsavedDataManager, isMyFavoritesOpen))
					{
						if (openChartsManager != null)
						{
							IChartView chartView		= null;

							if (openChartsManager.currentChartView != null)
							{
								if (openChartsManager.currentChartView.IsDisposed == false)
								{
									chartView			= openChartsManager.currentChartView;
								} // END if (openChartsManager.currentChartView.IsDisposed == false)
							} // END if (openChartsManager.currentChartView != null)

							DialogResult dialogResult	= importThreadSetForm.ShowDialog(mdiParent);
							// The returned result is not used here. Menu states are refreshed
							// below whether or not the import worked.
							result						= processImportThreadSet(dialogResult, isMyFavoritesOpen);
						} // END if (openChartsManager != null)
					} // END using(importThreadSetForm = new ImportThreadSetForm(mdiParent))
				} // END if (availableThreadsPanelView != null)
				
				if (openChartsManager != null)
				{
					if (openChartsManager.currentModule != null)
					{
						// The module refresh runs here and again in moduleEnableMenuItems, so the
						// menus reflect the import on both paths.
						openChartsManager.currentModule.EnableMenuItems();
					} // END if (openChartsManager.currentModule != null)
				} // END if (openChartsManager != null)
				
				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsImportIntoInventory))
		} // END menuItemToolsImportIntoInventory_Click

		/// <summary>
		///	This function initiate the process of adding brand/threadset to My Favorites List.
		/// </summary>
		public void menuItemToolsImportIntoMyFavorites_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsImportIntoMyFavorites))
			{
				bool result = false;

				if (availableThreadsPanelView != null)
				{
					BrandUnsavedDataManager brandUnsavedDataManager				= new BrandUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsPanelView.currentDatagridView, availableThreadsPanelView.currentInfoPanelView);
					ThreadSetUnsavedDataManager threadSetUnsavedDataManager		= new ThreadSetUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsPanelView.currentDatagridView, availableThreadsPanelView.currentInfoPanelView);
					// true sends processImportThreadSet down the favorites path.
					bool isMyFavoritesOpen										= true;

					using(importThreadSetForm = new ImportThreadSetForm(mdiParent, brandUnsavedDataManager, threadSetUnsavedDataManager, isMyFavoritesOpen))
					{
						if (openChartsManager != null)
						{
							IChartView chartView		= null;

							if (openChartsManager.currentChartView != null)
							{
								if (openChartsManager.currentChartView.IsDisposed == false)
								{
									chartView			= openChartsManager.currentChartView;
								} // END if (openChartsManager.currentChartView.IsDisposed == false)
							} // END if (openChartsManager.currentChartView != null)

							DialogResult dialogResult	= importThreadSetForm.ShowDialog(mdiParent);
							result						= processImportThreadSet(dialogResult, isMyFavoritesOpen);
						} // END if (openChartsManager != null)
					} // END using(importThreadSetForm = new ImportThreadSetForm(mdiParent))
				} // END if (availableThreadsPanelView != null)
				
				if (openChartsManager != null)
				{
					if (openChartsManager.currentModule != null)
					{
						openChartsManager.currentModule.EnableMenuItems();
					} // END if (openChartsManager.currentModule != null)
				} // END if (openChartsManager != null)
				
				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsImportIntoMyFavorites))
		} // END menuItemToolsImportIntoMyFavorites_Click

		/// <summary>
		///		This function opens the 'Manufacturers' Chart.
		/// </summary>
		public void menuItemToolsSystemTablesManufacturers_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSystemTablesManufacturers))
			{
				// This refreshes the parent form directly, so mdiParent must not be null when this
				// handler runs.
				mdiParent.Refresh();
				int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.Manufacturers.ToString());	// 3 = threadbrands
				if (openChartsManager != null)
				{
					openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsSystemTablesManufacturers))
		} // END menuItemToolsSystemTablesManufacturers_Click

		/// <summary>
		///		This function opens the 'Thread Sets' Chart.
		/// </summary>
		public void menuItemToolsSystemTablesThreadSets_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSystemTablesThreadSets))
			{
				int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.ThreadSets.ToString());	// 6 = threadsets
				if (openChartsManager != null)
				{
					openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsSystemTablesThreadSets))
		} // END menuItemToolsSystemTablesThreadSets_Click
		
		/// <summary>
		///		This function opens the 'Thread Set Threads' Chart.
		/// </summary>
		public void menuItemToolsSystemTablesThreadSetThreads_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSystemTablesThreadSetThreads))
			{
				int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.ThreadSetThreads.ToString());	// 7 = threadsetthreads
				if (openChartsManager != null)
				{
					openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsSystemTablesThreadSetThreads))
		} // END menuItemToolsSystemTablesThreadSetThreads_Click

		/// <summary>
		///		This function opens the 'Thread Brands' Chart.
		/// </summary>
		public void menuItemToolsSystemTablesThreadTypes_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSystemTablesThreadTypes))
			{
				int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.Brands.ToString());	// 4 = threadbrands
				if (openChartsManager != null)
				{
					openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsSystemTablesThreadTypes))
		} // END menuItemToolsSystemTablesThreadTypes_Click

		/// <summary>
		///		This function opens the 'Threads' list
		/// </summary>
		public void menuItemToolsSystemTablesThreads_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSystemTablesThreads))
			{
				int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.Threads.ToString());	// 5 = threads
				if (openChartsManager != null)
				{
					openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();	
			} // END if (isMenuItemAvailable(menuItemToolsSystemTablesThreads))
		} // END menuItemToolsSystemTablesThreads_Click

		/// <summary>
		///		This function opens the 'Categories' list
		/// </summary>
		public void menuItemToolsSystemTablesCategories_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSystemTablesCategories))
			{
				int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.Categories.ToString());	// 8 = categories
				if (openChartsManager != null)
				{
					openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsSystemTablesCategories))
		} // END menuItemToolsSystemTablesCategories_Click
		
		/// <summary>
		///		This function opens the 'Category Items' list
		/// </summary>
		public void menuItemToolsSystemTablesCategoryItems_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSystemTablesCategoryItems))
			{
				int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.CategoryItems.ToString());	// 9 = categoryitems
				if (openChartsManager != null)
				{
					openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsSystemTablesCategoryItems))
		} // END menuItemToolsSystemTablesCategoryItems_Click

		/// <summary>
		///		This function opens the 'Columns' list
		/// </summary>
		public void menuItemToolsSystemTablesColumns_Click(object sender, System.EventArgs e)
		{
			mdiParentRefresh();	
			
			if (isMenuItemAvailable(menuItemToolsSystemTablesColumns))
			{
				int index = (int)Enum.Parse(typeof(IChartView.ChartTypes),IChartView.ChartTypes.Columns.ToString());	// 10 = system columns
				if (openChartsManager != null)
				{
					openChartsManager.OpenChart(index, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
				} // END if (openChartsManager != null)

				moduleEnableMenuItems();
			} // END if (isMenuItemAvailable(menuItemToolsSystemTablesColumns))
		} // END menuItemToolsSystemTablesColumns_Click
		#endregion

		/// <summary>
		///		This function calls the correct sub based on the Toolbar Action.
		/// </summary>
		public override void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e != null)
			{
				if (e.Button != null)
				{
					if (e.Button.Tag != null)
					{
						// Only tags with a case do anything. Separator tags such as "-1" are
						// ignored.
						switch (e.Button.Tag.ToString())
						{
							#region VIEW OPERATIONS
							case "ToolsConvert":
								// The toolbar passes itself as sender. Handlers that check the
								// sender type treat a ToolBar like a menu click.
								this.menuItemToolsConvert_Click(sender, new System.EventArgs());
								break;
							case "ToolsShowMatches":
								this.menuItemToolsShowMatches_Click(sender, new System.EventArgs());
								break;
							case "ToolsViewSwatches":
								this.menuItemToolsViewSwatches_Click(sender, new System.EventArgs());
								break;
							case "ToolsAcceptMatch":
								this.menuItemToolsAccept_Click(sender, new System.EventArgs());
								break;
							case "ToolsRemoveMatch":
								this.menuItemToolsRemoveMatch_Click(sender, new System.EventArgs());
								break;
							case "ToolsDeleteRow":
								this.menuItemToolsDeleteRow_Click(sender, new System.EventArgs());
								break;
							case "ToolsMoveThreads":
								this.menuItemToolsMoveThreads_Click(sender, new System.EventArgs());
								break;
							#endregion
						} // END switch (e.Button.Tag.ToString())
					} // END if (e.Button.Tag != null)
				} // END if (e.Button != null)
			} // END if (e != null)
		} // END public override void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)

		#region USER MENU SETTINGS
		
		/// <summary>
		///		This method sets the Enabled and Disabled state for items for the module. It should
		///		be implemented to handle all menuItems and toolBarButtons.
		/// </summary>
		public override void EnableMenuItems(	bool enableToolsConvert, bool enableToolsShowMatches, bool enableToolsViewSwatches, bool enableToolsAccept,
												bool enableToolsRemoveMatch, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads,
												bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesManufacturers,
												bool enableToolsSystemTablesThreadBrands, bool enableToolsSystemTablesThreadSets, bool enableToolsSystemTablesThreadSetThreads,
												bool enableToolsSystemTablesCategories, bool enableToolsSystemTablesCategoryItems,
												bool enableToolsSystemTablesColumns)
		{
			// Import Into My Favorites is enabled only in the working mode (the trial's), whatever the caller
			// passes for the other items.
			bool enableToolsImportIntoMyFavorites = false;

			if (currentModule != null)
			{
				if (currentModule.currentMode == easyModule.Mode.Trial)
				{
					enableToolsImportIntoMyFavorites = true;
				} // END if (currentModule.currentMode == easyModule.Mode.Trial)
			} // END if (currentModule != null)

			if (moduleHandler != null)
			{
				moduleHandler.EnableMenuItem(menuItemToolsConvert, enableToolsConvert);
				moduleHandler.EnableMenuItem(menuItemToolsShowMatches, enableToolsShowMatches);
				moduleHandler.EnableMenuItem(menuItemToolsViewSwatches, enableToolsViewSwatches);
				moduleHandler.EnableMenuItem(menuItemToolsAccept, enableToolsAccept);
				moduleHandler.EnableMenuItem(menuItemToolsRemoveMatch, enableToolsRemoveMatch);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableMenuItem(menuItemToolsReorderColorStops, enableToolsReorderColorStops);
				moduleHandler.EnableMenuItem(menuItemToolsMoveThreads, enableToolsMoveThreads);
				moduleHandler.EnableMenuItem(menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableMenuItem(menuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableMenuItem(menuItemToolsImportIntoMyFavorites, enableToolsImportIntoMyFavorites);
				moduleHandler.EnableMenuItem(menuItemToolsSort, enableToolsSort);

				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesManufacturers, enableToolsSystemTablesManufacturers);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesThreadTypes, enableToolsSystemTablesThreadBrands);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesThreadSets, enableToolsSystemTablesThreadSets);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesThreadSetThreads, enableToolsSystemTablesThreadSetThreads);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategories, enableToolsSystemTablesCategories);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);

				moduleHandler.EnableToolbarButton(toolBarButtonToolsConvert, enableToolsConvert);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsShowMatches, enableToolsShowMatches);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsViewSwatches, enableToolsViewSwatches);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsAccept, enableToolsAccept);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsRemoveMatch, enableToolsRemoveMatch);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsMoveThreads, enableToolsMoveThreads);

				moduleHandler.EnableContextMenuItem(contextMenuItemToolsConvert, enableToolsConvert);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsShowMatches, enableToolsShowMatches);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsViewSwatches, enableToolsViewSwatches);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsAccept, enableToolsAccept);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsRemoveMatch, enableToolsRemoveMatch);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsMoveThreads, enableToolsMoveThreads);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsSort, enableToolsSort);
			} // END if (moduleHandler != null)

			try
			{
				if (menuItemToolsSystemTablesCategories != null)
				{
					menuItemToolsSystemTablesCategories.Visible		= false;
				} // END if (menuItemToolsSystemTablesCategories != null)

				// Categories and Columns are always hidden and disabled after the caller's values
				// have been applied, so the caller's values for these two have no lasting effect.
				enableToolsSystemTablesCategories					= false;

				if (moduleHandler != null)
				{
					moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategories, enableToolsSystemTablesCategories);
				} // END if (moduleHandler != null)

				if (menuItemToolsSystemTablesColumns != null)
				{
					menuItemToolsSystemTablesColumns.Visible		= false;
				} // END if (menuItemToolsSystemTablesColumns != null)

				enableToolsSystemTablesColumns						= false;

				if (moduleHandler != null)
				{
					moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
				} // END if (moduleHandler != null)
			} // END try
			catch (System.Exception ex)
			{
				// Any exception from hiding these two items is caught and not logged or rethrown.
				string message		= ex.Message;
				string stackTrace	= ex.StackTrace;
			} // END catch (System.Exception ex)
		} // END public override void EnableMenuItems(	bool enableToolsConvert, bool enableToolsShowMatches, bool enableToolsViewSwatches, bool enableToolsAccept,
		  //												bool enableToolsRemoveMatch, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads,
		  //												bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesManufacturers,
		  //												bool enableToolsSystemTablesThreadBrands, bool enableToolsSystemTablesThreadSets, bool enableToolsSystemTablesThreadSetThreads,
		  //												bool enableToolsSystemTablesCategories, bool enableToolsSystemTablesCategoryItems,
		  //												bool enableToolsSystemTablesColumns)

		
		/// <summary>
		///		This method is used to Enable the View menu items. It should
		///		be implemented to handle all menu items and toolBarButtons.
		/// </summary>
		public override void EnableMenuItems(	bool enableToolsConvert, bool enableToolsShowMatches, bool enableToolsViewSwatches, bool enableToolsAccept,
												bool enableToolsRemoveMatch, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads,
												bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
		{
			bool enableToolsImportIntoMyFavorites = false;

			if (currentModule != null)
			{
				if (currentModule.currentMode == easyModule.Mode.Trial)
				{
					enableToolsImportIntoMyFavorites = true;
				} // END if (currentModule.currentMode == easyModule.Mode.Trial)
			} // END if (currentModule != null)

			if (moduleHandler != null)
			{
				moduleHandler.EnableMenuItem(menuItemToolsConvert, enableToolsConvert);
				moduleHandler.EnableMenuItem(menuItemToolsShowMatches, enableToolsShowMatches);
				moduleHandler.EnableMenuItem(menuItemToolsViewSwatches, enableToolsViewSwatches);
				moduleHandler.EnableMenuItem(menuItemToolsAccept, enableToolsAccept);
				moduleHandler.EnableMenuItem(menuItemToolsRemoveMatch, enableToolsRemoveMatch);
				moduleHandler.EnableMenuItem(menuItemToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableMenuItem(menuItemToolsReorderColorStops, enableToolsReorderColorStops);
				moduleHandler.EnableMenuItem(menuItemToolsMoveThreads, enableToolsMoveThreads);
				moduleHandler.EnableMenuItem(menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableMenuItem(menuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableMenuItem(menuItemToolsImportIntoMyFavorites, enableToolsImportIntoMyFavorites);
				moduleHandler.EnableMenuItem(menuItemToolsSort, enableToolsSort);

				moduleHandler.EnableToolbarButton(toolBarButtonToolsConvert, enableToolsConvert);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsShowMatches, enableToolsShowMatches);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsViewSwatches, enableToolsViewSwatches);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsAccept, enableToolsAccept);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsRemoveMatch, enableToolsRemoveMatch);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableToolbarButton(toolBarButtonToolsMoveThreads, enableToolsMoveThreads);

				moduleHandler.EnableContextMenuItem(contextMenuItemToolsConvert, enableToolsConvert);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsShowMatches, enableToolsShowMatches);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsViewSwatches, enableToolsViewSwatches);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsAccept, enableToolsAccept);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsRemoveMatch, enableToolsRemoveMatch);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsMoveThreads, enableToolsMoveThreads);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsHideColumn, enableToolsHideColumn);
				moduleHandler.EnableContextMenuItem(contextMenuItemToolsSort, enableToolsSort);
			} // END if (moduleHandler != null)
		} // END public override void EnableMenuItems(	bool enableToolsConvert, bool enableToolsShowMatches, bool enableToolsViewSwatches, bool enableToolsAccept,
		  //												bool enableToolsRemoveMatch, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads,
		  //												bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)

		/// <summary>
		///		This method is used to Set the System Tables menu items.
		/// </summary>
		public override void EnableMenuItems(	bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesThreadBrands,
												bool enableToolsSystemTablesThreadSets, bool enableToolsSystemTablesThreadSetThreads,
												bool enableToolsSystemTablesCategories, bool enableToolsSystemTablesCategoryItems,
												bool enableToolsSystemTablesColumns)
		{
			if (moduleHandler != null)
			{
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesManufacturers, enableToolsSystemTablesManufacturers);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesThreadTypes, enableToolsSystemTablesThreadBrands);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesThreadSets, enableToolsSystemTablesThreadSets);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesThreadSetThreads, enableToolsSystemTablesThreadSetThreads);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategories, enableToolsSystemTablesCategories);
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);

				// This overload also forces Categories and Columns hidden and disabled, the same
				// as the full overload.
				if (menuItemToolsSystemTablesCategories != null)
				{
				menuItemToolsSystemTablesCategories.Visible		= false;
				} // END if (menuItemToolsSystemTablesCategories != null)

				enableToolsSystemTablesCategories				= false;
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesCategories, enableToolsSystemTablesCategories);

				if (menuItemToolsSystemTablesColumns != null)
				{
				menuItemToolsSystemTablesColumns.Visible			= false;
				} // END if (menuItemToolsSystemTablesColumns != null)
				enableToolsSystemTablesColumns					= false;
				moduleHandler.EnableMenuItem(menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
			} // END if (moduleHandler != null)
		} // END public override void EnableMenuItems(	bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesThreadBrands,
		  //												bool enableToolsSystemTablesThreadSets, bool enableToolsSystemTablesThreadSetThreads,
		  //												bool enableToolsSystemTablesCategories, bool enableToolsSystemTablesCategoryItems,
		  //												bool enableToolsSystemTablesColumns)

		/// <summary>
		///		This object sets the Checked state for the given menuItemText.
		/// </summary>
		public override void SetCheckedStatus(string menuItemText, bool isChecked)
		{
			// Mark checkbox as Checked
			MenuItem foundMenuItem;
			if (moduleHandler != null)
			{
				// The item is found by its text under parentMenuItem. If no item matches, nothing
				// is changed.
				foundMenuItem = moduleHandler.FindMenuItem(this.parentMenuItem, menuItemText);
				if (foundMenuItem != null)
				{
					foundMenuItem.Checked = isChecked;
				} // END if (foundMenuItem != null)
			} // END if (moduleHandler != null)
		} // END public override void SetCheckedStatus(string menuItemText, bool isChecked)
		
		#endregion

		private int getInventoryListID()
		{
			// If the inventory chart is open but has no info panel, this stays 0 and 0 is returned
			// as the list ID.
			int		inventoryListID		= 0;		

			bool foundOpenInventory		= false;

			if (openChartsManager != null)
			{
				// Only the first inventory chart in openedCharts is used.
				foreach(IChartView openChart in openChartsManager.openedCharts)
				{
					if (openChart != null)
					{
						if (openChart.currentChartType	== IChartView.ChartTypes.Inventory)
						{
							if (openChart.currentInfoPanelView != null)
							{
								inventoryListID	= openChart.currentInfoPanelView.currentID;
							} // END if (openChart.currentInfoPanelView != null)
							
							foundOpenInventory		= true;
							break;
						} // END if (openChart.currentChartType	== IChartView.ChartTypes.Inventory)
					} // END if (openChart != null)
				} // END foreach(IChartView openChart in openChartsManager.openedCharts)
			} // END if (openChartsManager != null)

			if (foundOpenInventory == false)
			{
				Inventories inventories		= new Inventories();
				DataTable currentTable		= inventories.Load();

				// With no inventory lists stored, one is created and then looked up by its fixed
				// name. If that lookup fails, the ID stays 0.
				if (currentTable.Rows.Count == 0)
				{
					// Create New One to Use
					inventories.Add("New Inventory List", "", "", System.DateTime.Now, "", "");
					// The new list is saved, so the threads added to it have a list to belong to.
					inventories.Save();
					DataRow inventoryList	= inventories.Find("New Inventory List");

					if (inventoryList != null)
					{
						// The ID is read as text and converted to int. The column name comes from
						// the Inventories object.
						inventoryListID = System.Convert.ToInt32(inventoryList[inventories.FIELD_INVENTORYID].ToString());
					} // END if (inventoryList != null)
				} // END if (currentTable.Rows.Count == 0)
				else
				{
					// Use the First Available
					inventoryListID = System.Convert.ToInt32(inventories.currentDataTable.Rows[0][inventories.FIELD_INVENTORYID].ToString());
				} // END if-else (currentTable.Rows.Count == 0)

				// Clean up
				inventories		= null;
				currentTable	= null;
			} // END if (foundOpenInventory == false)

			return inventoryListID;
		} // END private int getInventoryListID()

		/// <summary>
		///		This sub adds a match to or updates the match in the inventory.
		///		Parameters:
		///		- listID	- int - The inventory list ID.
		///		- brandID	- int - The brand ID.
		///		- threadSetID	- int - The threadset ID. If this is 0, only the brandID is used for processing.
		/// </summary>
		private bool addThreadsToInventory(int listID, int brandID, int threadSetID)
		{
			bool addedInventory			= false;

			DataTable currentTable		= null;
			DataRow[] foundRows			= null;
			string threadIDStr			= "";
			string brandIDStr			= "";
			
			// A thread set ID of 0 means "import the whole brand". Any other value imports only
			// that set's threads and ignores brandID.
			if (threadSetID == 0)
			{
				Threads threads			= new Threads();
				currentTable			= threads.LoadByBrand(brandID);

				if (availableThreadsPanelView != null)
				{
					ThreadUnsavedDataManager threadUnsavedDataManager	= new ThreadUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsPanelView.currentDatagridView, availableThreadsPanelView.currentInfoPanelView);
					// Unsaved edits from the available-threads panel are merged into the freshly
					// loaded table before rows are selected, so the import includes them.
					threadUnsavedDataManager.UpdateUnsavedData(threads.currentDataTable);

					// Convert in the Select filter compares the brand column as Int32 whatever
					// type the column is stored as. The int brandID is appended to the filter as
					// text.
					foundRows				= currentTable.Select("Convert(" + threads.FIELD_THREADBRANDID + ", 'System.Int32') = " + brandID);
					threadIDStr				= threads.FIELD_THREADID;
					brandIDStr				= threads.FIELD_THREADBRANDID;
				} // END if (availableThreadsPanelView != null)

				threads					= null;
			} // END if (threadSetID == 0)
			else
			{
				ThreadSetThreads tsThreads		= new ThreadSetThreads();
				currentTable					= tsThreads.LoadByThreadSet(threadSetID);

				if (availableThreadsPanelView != null)
				{
					ThreadSetThreadUnsavedDataManager threadSetThreadUnsavedDataManager	= new ThreadSetThreadUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsPanelView.currentDatagridView, availableThreadsPanelView.currentInfoPanelView);
					threadSetThreadUnsavedDataManager.UpdateUnsavedData(tsThreads.currentDataTable);

					// This filter repeats the set restriction on the table loaded by thread set,
					// with the ID converted to Int32 to compare it as a number.
					foundRows						= currentTable.Select("Convert(" + tsThreads.FIELD_THREADSETTHREADTHREADSETID + ", 'System.Int32') = " + threadSetID);
					threadIDStr						= tsThreads.FIELD_THREADSETTHREADTHREADID;
					brandIDStr						= tsThreads.FIELD_THREADSETTHREADBRANDID;
				} // END if (availableThreadsPanelView != null)

				tsThreads						= null;
			} // END if-else (threadSetID == 0)

			if (currentTable != null)
			{
				// foundRows stays null when the panel view is null. The row-level overload then
				// returns false without importing.
				addedInventory					= addThreadsToInventory(foundRows, listID, threadIDStr, brandIDStr);
			} // END if (currentTable != null)

			// Clean Up
			currentTable	= null;
			foundRows		= null;

			return addedInventory;
		} // END private bool addThreadsToInventory(int listID, int brandID, int threadSetID)

		/// <summary>
		///		This sub adds the given thread rows to the inventory.
		///		Parameters:
		///		- dataRows	- DataRow[] - The thread rows to add
		///		- listID	- int - The inventory list ID
		///		- threadIDFieldName	- string - The name of the thread ID column
		///		- brandIDFieldName	- string - The name of the brand ID column
		/// </summary>
		private bool addThreadsToInventory(DataRow[] dataRows, int listID, string threadIDFieldName, string brandIDFieldName)
		{
			bool addedInventory				= false;
			bool foundOpenInventory			= false;

			if (dataRows != null)
			{
				#region ADD TO INVENTORY

				// An empty selection counts as success, so an empty brand or set reports true
				// without opening any progress.
				if (dataRows.Length == 0)
				{
					addedInventory			= true;
				} // END if (dataRows.Length == 0)
				else
				{
					// Declarations
					InventoryThreads inventoryThreads		= new InventoryThreads();
					Threads threads							= new Threads();

					// Load the System Brands
					addedInventory							= loadBrands();

					// Check to see if there is an Inventory opened, if so, get the openedTable from the Grid
					foundOpenInventory						= isInventoryOpen();
					
					// Initialize Grid
					IDatagridView currentDatagridView		= getCurrentGrid();

					if (currentDatagridView == null)
					{
						if (availableThreadsPanelView != null)
						{
							if (availableThreadsPanelView.currentDatagridView != null)
							{
								currentDatagridView			= availableThreadsPanelView.currentDatagridView;
							} // END if (availableThreadsPanelView.currentDatagridView != null)
						} // END if (availableThreadsPanelView != null)
					} // END if (currentDatagridView == null)

					if (currentDatagridView != null)
					{
						// Inform the user of the process
						if (currentDatagridView.threadedProgressView == null)
						{
							currentDatagridView.threadedProgressView	= new ThreadedProgressViewForm();
						} // END if (currentDatagridView.threadedProgressView == null)

						if (currentDatagridView.threadedProgressView != null)
						{
							if (dataRows != null)
							{
								// The progress maximum is twice the row count, so 40 threads give
								// a range of 0 to 80. The loop reports one step per thread, and
								// the save message adds another step.
								currentDatagridView.threadedProgressView.OpenProgress(0, 1, dataRows.Length * 2, "Importing into inventory ... ");
								// OpenProgress and InitializeProgress get the same range and text
								// so the bar starts from the same state it was opened with.
								currentDatagridView.threadedProgressView.InitializeProgress(0, 1, dataRows.Length * 2, "Importing into inventory ... ");
							} // END if (dataRows != null)
						} // END if (currentDatagridView.threadedProgressView != null)

						//Initialize the InventoryThreads
						if (foundOpenInventory == true)
						{
							// When the inventory chart is open, its grid's DataTable is edited in
							// place. Added rows then appear in the open chart, and saving is left
							// to that chart.
							inventoryThreads.currentDataTable	= currentDatagridView.dataTable;
						} // END if (foundOpenInventory == true)
						else
						{
							// Update InventoryThreads with the ListID
							inventoryThreads.currentDataTable = inventoryThreads.LoadByInventory(listID);
						} // END if-else (foundOpenInventory == true)

						int counter = 1;
						foreach(DataRow dataRow in dataRows)
						{
							if (currentDatagridView.threadedProgressView != null)
							{
								// UpdateProgress returns the cancel state, so each progress
								// message also asks whether the user has stopped the import.
								currentDatagridView.isCancellingProgress		= currentDatagridView.threadedProgressView.UpdateProgress("Importing " + dataRow[threads.FIELD_BRANDNAME].ToString() + 
																								" " + dataRow[threads.FIELD_THREADCOLOR].ToString() + " " +
																								dataRow[threads.FIELD_THREADNAME].ToString() + "\nThread " + counter + " of " + dataRows.Length);
							} // END if (currentDatagridView.threadedProgressView != null)

							// On cancel, the loop stops at the current thread. Threads already
							// added stay in the table.
							if (currentDatagridView.isCancellingProgress == false)
							{
								// The ID columns are read as text and converted. A row with an
								// empty or non-numeric ID throws a FormatException here.
								int threadID			= System.Convert.ToInt32(dataRow[threadIDFieldName].ToString());
								int brandID				= System.Convert.ToInt32(dataRow[brandIDFieldName].ToString());
								
								addedInventory			= setIncludedBrand(brandID);
								// The return value is overwritten by each call. After the loop it
								// holds only the result of the last step.
								addedInventory			= inventoryThreads.Add(listID, brandID, threadID, foundOpenInventory);

								// Open charts are updated one thread at a time, but only when the
								// inventory is open, because only then was the row added to a
								// grid's table.
								if (foundOpenInventory == true)
								{
									DataRow[] foundRow	= inventoryThreads.FindByInventory(listID, threadID);

									if (foundRow != null)
									{
										if (foundRow.Length > 0)
										{
											if (openChartsManager != null)
											{
												// The same found row is pushed both to the open
												// charts and to the available-threads panel so both
												// views show the new inventory entry.
												addedInventory = openChartsManager.UpdateInventoryInOpenCharts(foundRow[0], true);
												addedInventory = openChartsManager.UpdateInventoryInAvailableThreads(foundRow[0], true);
											} // END if (openChartsManager != null)
										} // END if (foundRow.Length > 0)
									} // END if (foundRow != null)
								} // END if (foundOpenInventory == true)

								counter++;
							} // END if (currentDatagridView.isCancellingProgress == false)
							else
							{
								break;
							} // END if-else (currentDatagridView.isCancellingProgress == false)
						} // END foreach(DataRow dataRow in dataRows)

						// The save runs only if the import was not cancelled and the inventory is
						// closed. A cancelled import into a closed inventory leaves its added rows
						// unsaved.
						if (currentDatagridView.isCancellingProgress == false)
						{
							if (foundOpenInventory == false)
							{
								// Save
								currentDatagridView.isCancellingProgress		= currentDatagridView.threadedProgressView.UpdateProgress("Saving My Inventory . . . ");
								addedInventory									= inventoryThreads.Save();
							} // END if (foundOpenInventory == false)
						} // END if (currentDatagridView.isCancellingProgress == false)

						if (currentDatagridView.threadedProgressView != null)
						{
							currentDatagridView.threadedProgressView.CloseProgress();
							// The progress form is cleared from the grid after closing. The next
							// import checks for null and creates a new one.
							currentDatagridView.threadedProgressView	= null;
						} // END if (currentDatagridView.threadedProgressView != null)
					} // END if (currentDatagridView != null)

					// Clean Up
					inventoryThreads	= null;
					threads				= null;
				} // END if-else (dataRows.Length == 0)

				#endregion
			} // END if (dataRows != null)

			return addedInventory;
		} // END private bool addThreadsToInventory(Datatable, int listID, string threadIDFieldName, string brandIDFieldName)

		/// <summary>
		///		This function gets a list ID for a new or existing My Favorites list.  If a My Favorites list is open, then
		///		that list ID is returned.  Otherwise the first My Favorites list is returned.  If there are no
		///		My Favorites lists, then a new one is created and that ID is returned.
		/// </summary>
		private int getMyFavoritesListID()
		{
			int		myFavoritesListID	= 0;		

			bool foundOpenFavorites			= false;

			if (openChartsManager != null)
			{
				foreach(IChartView openChart in openChartsManager.openedCharts)
				{
					if (openChart != null)
					{
						// This follows the same rules as getInventoryListID: the open favorites
						// chart first, then the first stored list, then a new list.
						if (openChart.currentChartType	== IChartView.ChartTypes.Favorites)
						{
							if (openChart.currentInfoPanelView != null)
							{
								myFavoritesListID	= openChart.currentInfoPanelView.currentID;
							} // END if (openChart.currentInfoPanelView != null)
							
							foundOpenFavorites		= true;
							break;
						} // END if (openChart.currentChartType	== IChartView.ChartTypes.Favorites)
					} // END if (openChart != null)
				} // END foreach(IChartView openChart in openChartsManager.openedCharts)
			} // END if (openChartsManager != null)

			if (foundOpenFavorites == false)
			{
				Favorites favorites			= new Favorites();
				DataTable currentTable		= favorites.Load();

				if (currentTable.Rows.Count == 0)
				{
					// Create New One to Use
					favorites.Add("New My Favorites List", "", "", System.DateTime.Now, "", "");
					// The new list is saved, so the threads added to it have a list to belong to.
					favorites.Save();
					// The new list is found again by the name it was just given, because Add does
					// not hand back an ID here.
					DataRow myFavoritesList	= favorites.Find("New My Favorites List");

					if (myFavoritesList != null)
					{
						myFavoritesListID = System.Convert.ToInt32(myFavoritesList[favorites.FIELD_FAVORITEID].ToString());
					} // END if (myFavoritesList != null)
				} // END if (currentTable.Rows.Count == 0)
				else
				{
					// Use the First Available
					myFavoritesListID = System.Convert.ToInt32(favorites.currentDataTable.Rows[0][favorites.FIELD_FAVORITEID].ToString());
				} // END if-else (currentTable.Rows.Count == 0)

				// Clean up
				favorites		= null;
				currentTable	= null;
			} // END if (foundOpenFavorites == false)

			return myFavoritesListID;
		} // END private int getMyFavoritesListID()

		/// <summary>
		///		This sub adds a match to or updates the match in myFavorites.
		///		Parameters:
		///		- listID	- int - The listID
		///		- brandID	- int - The brandID
		///		- threadSetID	- int - The threadSetID
		/// </summary>
		private bool addThreadsToMyFavorites(int listID, int brandID, int threadSetID)
		{
			bool addedMyFavorites			= false;
			
			DataTable currentTable			= null;
			DataRow[] foundRows				= null;
			string threadIDStr				= "";
			string brandIDStr				= "";
			
			if (threadSetID == 0)
			{
				Threads threads				= new Threads();
				currentTable				= threads.LoadByBrand(brandID);

				if (availableThreadsPanelView != null)
				{
					ThreadUnsavedDataManager threadUnsavedDataManager	= new ThreadUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsPanelView.currentDatagridView, availableThreadsPanelView.currentInfoPanelView);
					threadUnsavedDataManager.UpdateUnsavedData(threads.currentDataTable);
				
					foundRows					= currentTable.Select("Convert(" + threads.FIELD_THREADBRANDID + ", 'System.Int32') = " + brandID);
					threadIDStr					= threads.FIELD_THREADID;
					brandIDStr					= threads.FIELD_THREADBRANDID;
				} // END if (availableThreadsPanelView != null)

				threads						= null;
			} // END if (threadSetID == 0)
			else
			{
				ThreadSetThreads tsThreads		= new ThreadSetThreads();
				currentTable					= tsThreads.LoadByThreadSet(threadSetID);

				if (availableThreadsPanelView != null)
				{
					ThreadSetThreadUnsavedDataManager threadSetThreadUnsavedDataManager	= new ThreadSetThreadUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsPanelView.currentDatagridView, availableThreadsPanelView.currentInfoPanelView);
					threadSetThreadUnsavedDataManager.UpdateUnsavedData(tsThreads.currentDataTable);

					foundRows						= currentTable.Select("Convert(" + tsThreads.FIELD_THREADSETTHREADTHREADSETID + ", 'System.Int32') = " + threadSetID);
					threadIDStr						= tsThreads.FIELD_THREADSETTHREADTHREADID;
					brandIDStr						= tsThreads.FIELD_THREADSETTHREADBRANDID;
				} // END if (availableThreadsPanelView != null)

				tsThreads						= null;
			} // END if-else (threadSetID == 0)

			if (currentTable != null)
			{
				addedMyFavorites				= addThreadsToMyFavorites(foundRows, listID, threadIDStr, brandIDStr);
			} // END if (currentTable != null)

			// Clean Up
			currentTable	= null;
			foundRows		= null;

			return addedMyFavorites;
		} // END private bool addThreadsToMyFavorites(int listID, int brandID, int threadSetID)

		/// <summary>
		///		This sub adds the given thread rows to myFavorites.
		///		Parameters:
		///		- dataRows	- DataRow[] - The thread rows to add
		///		- listID	- int - The My Favorites list ID
		///		- threadIDFieldName	- string - The name of the thread ID column
		///		- brandIDFieldName	- string - The name of the brand ID column
		/// </summary>
		private bool addThreadsToMyFavorites(DataRow[] dataRows, int listID, string threadIDFieldName, string brandIDFieldName)
		{
			bool addedMyFavorites			= false;
			bool foundOpenMyFavorites		= false;

			// Zero rows count as success, and the favorites table is not touched.
			if (dataRows.Length == 0)
			{
				addedMyFavorites			= true;
			} // END if (dataRows.Length == 0)
			else
			{
				// Load the System Brands
				addedMyFavorites						= loadBrands();

				// Check to see if My Favorites is opened, if so, get the openedTable from the Grid
				foundOpenMyFavorites					= isMyFavoritesOpen();
				
				// Initialize Grid
				IDatagridView currentDatagridView		= getCurrentGrid();

				if (currentDatagridView == null)
				{
					if (availableThreadsPanelView != null)
					{
						if (availableThreadsPanelView.currentDatagridView != null)
						{
							currentDatagridView = availableThreadsPanelView.currentDatagridView;
						} // END if (availableThreadsPanelView.currentDatagridView != null)
					} // END if (availableThreadsPanelView != null)
				} // END if (currentDatagridView == null)

				// Declarations
				FavoriteThreads favoriteThreads = new FavoriteThreads();
				Threads threads					= new Threads();

				if (currentDatagridView != null)
				{
					// Inform the user of the process
					if (currentDatagridView.threadedProgressView == null)
					{
						currentDatagridView.threadedProgressView	= new ThreadedProgressViewForm();
					} // END if (currentDatagridView.threadedProgressView == null)

					// Inform the user of the process
					currentDatagridView.threadedProgressView.OpenProgress(0, 1, dataRows.Length * 2, "Importing into favorites ... ");
					currentDatagridView.threadedProgressView.InitializeProgress(0, 1, dataRows.Length * 2, "Importing into favorites ... ");
				

					//Initialize the FavoriteThreads
					if (foundOpenMyFavorites == true)
					{
						// When favorites is open, rows go straight into that chart's table.
						// Otherwise they go into a loaded copy that is saved after the loop.
						favoriteThreads.currentDataTable	= currentDatagridView.dataTable;
					} // END if (foundOpenMyFavorites == true)
					else
					{
						// Update FavoriteThreads with the ListID
						favoriteThreads.currentDataTable = favoriteThreads.LoadByFavorite(listID);
					} // END if-else (foundOpenMyFavorites == true)

					int counter = 1;
					foreach(DataRow dataRow in dataRows)
					{
						if (currentDatagridView.threadedProgressView != null)
						{
							currentDatagridView.isCancellingProgress		= currentDatagridView.threadedProgressView.UpdateProgress("Importing " + dataRow[threads.FIELD_BRANDNAME].ToString() + 
																							" " + dataRow[threads.FIELD_THREADCOLOR].ToString() + " " +
																							dataRow[threads.FIELD_THREADNAME].ToString() + "\nThread " + counter + " of " + dataRows.Length);

						} // END if (currentDatagridView.threadedProgressView != null)

						if (currentDatagridView.isCancellingProgress == false)
						{
							int threadID			= System.Convert.ToInt32(dataRow[threadIDFieldName].ToString());
							int brandID				= System.Convert.ToInt32(dataRow[brandIDFieldName].ToString());
							
							addedMyFavorites		= setIncludedBrand(brandID);
							// The thread is added with 0 for the last two values. The favorites
							// Save below runs only if favorites is closed and the import was not
							// cancelled.
							addedMyFavorites		= favoriteThreads.Add(listID, brandID, threadID, 0, 0);
							counter++;
						} // END if (currentDatagridView.isCancellingProgress == false)
						else
						{
							break;
						} // END if-else (currentDatagridView.isCancellingProgress == false)
					} // END foreach(DataRow dataRow in dataRows)

					// As with inventory, a cancel skips the save. Rows added before the cancel are
					// kept only in the unsaved table.
					if (currentDatagridView.isCancellingProgress == false)
					{
						if (foundOpenMyFavorites == false)
						{
							// Save
							currentDatagridView.isCancellingProgress		= currentDatagridView.threadedProgressView.UpdateProgress("Saving My Favorites . . . ");
							addedMyFavorites								= favoriteThreads.Save();
						} // END if (foundOpenMyFavorites == false)
					} // END if (currentDatagridView.isCancellingProgress == false)

					if (currentDatagridView.threadedProgressView != null)
					{
						currentDatagridView.threadedProgressView.CloseProgress();
						currentDatagridView.threadedProgressView	= null;
					} // END if (currentDatagridView.threadedProgressView != null)
				} // END if (currentDatagridView != null)

				// Clean Up
				favoriteThreads	= null;
				threads			= null;
			} // END if-else (dataRows.Length == 0)

			return addedMyFavorites;
		} // END private bool addThreadsToMyFavorites(int threadID, int brandID)

		/// <summary>
		///		This function loads the DataTable for Brands.
		/// </summary>
		private bool loadBrands()
		{
			bool foundSystemBrands	= false;

			Brands systemBrands									= new Brands();
			easyThreadsSystemUserDAO_Handler systemUserDAOHandler	= new easyThreadsSystemUserDAO_Handler();
			brandsDataTable										= systemBrands.Load();

			foreach(DataRow dataRow in brandsDataTable.Rows)
			{
				if (systemUserDAOHandler.ConvertStringToBoolean(dataRow[systemBrands.FIELD_BRANDISINCLUDED].ToString()) == true)
				{
					// Each included brand is written with a delimiter on both sides, so brands 3
					// and 17 give ",3,,17,". The list is appended to and never reset here.
					// Repeated loads therefore repeat IDs, but that does not change what
					// isIncludedBrand finds.
					includedBrandsIDList = includedBrandsIDList + delimiter + dataRow[systemBrands.FIELD_BRANDID].ToString() + delimiter;
				} // END if (brandToInclude == true)
			} // END foreach(DataRow dataRow in brandsDataTable.Rows)

			systemBrands					= null;
			systemUserDAOHandler			= null;
			foundSystemBrands				= true;

			return foundSystemBrands;
		} // END private bool loadBrands()

		private bool setIncludedBrand(int brandID)
		{
			bool result = false;

			// This only checks the in-memory ID list built by loadBrands. The brands table is
			// written only when the brand is missing from that list.
			bool foundBrand = isIncludedBrand(brandID);
			if (foundBrand == false)
			{
				IncludedBrand(brandID);
			} // END if (foundBrand == false)

			result = true;

			return result;
		} // END private void addBrandToList(int brandID)

		private bool isIncludedBrand(int brandID)
		{
			bool foundBrand = false;

			int foundPosition;
			if (includedBrandsIDList != null)
			{
				// The delimiters on both sides make the search match whole IDs only. For the list
				// ",3,,17,", looking up brand 7 searches for ",7," and finds nothing, even though
				// "7" appears inside "17".
				foundPosition = includedBrandsIDList.IndexOf(delimiter + brandID + delimiter);
				if (foundPosition != -1)
				{
					foundBrand = true;
				} // END if (foundPosition != -1)
			} // END if (includedBrandsIDList != null)

			return foundBrand;
		} // END private bool isBrandAdded(int toFind)

		/// <summary>
		///		This funciton sets the brand to main list of brands
		/// </summary>
		public virtual bool IncludedBrand(int brandid)
		{
			bool addedBrand				= false;
			Brands brands				= new Brands();

			// The lookup runs against brandsDataTable, which loadBrands fills. If loadBrands has
			// not run first, there is no table to search.
			DataRow foundBrand			= brands.Find(brandsDataTable, brandid);
			if (foundBrand != null)
			{
				// Setting the flag on the row in brandsDataTable lets brands.Save write it back
				// for the matching brand.
				foundBrand[brands.FIELD_BRANDISINCLUDED]	= true;
				addedBrand									= brands.Save();
			} // END if (foundBrand != null)

			brands					= null;

			return addedBrand;
		} // END IncludedBrand(int brandid)
		
		private DialogResult msgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
		{
			if (moduleHandler == null)
			{
				// If the handler is missing, it is created on demand, so a message can always be
				// shown even after a constructor path left it null.
				moduleHandler	= new MenuUtility_Handler(mdiParent, suiteStatusBar, currentModule);
			} // END if (moduleHandler == null)

			DialogResult dialogResult = moduleHandler.MsgBox(mdiParent, message, caption, messageBoxButtons);
			return dialogResult;
		} // END private DialogResult msgBox(string message, string caption, MessageBoxButtons messageBoxButtons)

		/// <summary>
		///		This function returns the current grid to use if an inventory search is done.
		/// </summary>
		private IDatagridView getCurrentGrid()
		{
			IDatagridView currentCellGrid	= null;

			bool foundCell					= false;
			if(openChartsManager != null)
			{
				if (openChartsManager.currentChartView != null)
				{
					if (openChartsManager.currentChartView.currentDatagridView != null)
					{
						foundCell = true;
					} // END if (openChartsManager.currentChartView.currentDatagridView != null)
				
					if (foundCell == true)
					{
						currentCellGrid	= openChartsManager.currentChartView.currentDatagridView;
					} // END if (foundCell == true)
					else
					{
						// This runs when a chart is current but has no grid, and falls back to the
						// available-threads panel grid.
						currentCellGrid	= availableThreadsPanelView.currentDatagridView;
					} // END if-else (foundCell == true)
				} // END if (openChartsManager.currentChartView != null)
			} // END if(openChartsManager != null)

			return currentCellGrid;
		} // END private IDatagridView getCurrentGrid()

		private bool isInventoryOpen()
		{
			bool foundOpenInventory = false;
			
			if (openChartsManager != null)
			{
				if (openChartsManager.openedCharts != null)
				{
					foreach(IChartView openChart in openChartsManager.openedCharts)
					{
						if (openChart != null)
						{
							if (openChart.currentChartType == IChartView.ChartTypes.Inventory)
							{
								// Disposed inventory charts still in openedCharts do not count as
								// open.
								if (openChart.IsDisposed == false)
								{
									foundOpenInventory = true;
									break;
								} // END if (openChart.IsDisposed == false)
							} // END if (openChart.currentChartType == IChartView.ChartTypes.Inventory)
						} // END if (openChart != null)
					} // END foreach(IChartView openChart in openChartsManager.openedCharts)
				} // END if (openChartsManager.openedCharts != null)
			} // END if (openChartsManager != null)

			return foundOpenInventory;
		} // END private bool isInventoryOpen()
		
		private bool isMyFavoritesOpen()
		{
			bool foundOpenMyFavorites = false;
			
			if (openChartsManager != null)
			{
				if (openChartsManager.openedCharts != null)
				{
					foreach(IChartView openChart in openChartsManager.openedCharts)
					{
						if (openChart != null)
						{
							if (openChart.currentChartType == IChartView.ChartTypes.Favorites)
							{
								if (openChart.IsDisposed == false)
								{
									foundOpenMyFavorites = true;
									break;
								} // END if (openChart.IsDisposed == false)
							} // END if (openChart.currentChartType == IChartView.ChartTypes.Favorites)
						} // END if (openChart != null)
					} // END foreach(IChartView openChart in openChartsManager.openedCharts)
				} // END if (openChartsManager.openedCharts != null)
			} // END if (openChartsManager != null)

			return foundOpenMyFavorites;
		} // END private bool isMyFavoritesOpen()

		/// <summary>
		///		This is the main function to process the main chart refresh because the base
		///		EnableMenuItem should not handle this function.
		/// </summary>
		private void mdiParentRefresh()
		{
			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView != null)
				{
					if (openChartsManager.currentChartView.mdiParent != null)
					{
						// This refreshes the current chart's parent form before the action runs,
						// so the screen is up to date when a dialog opens.
						openChartsManager.currentChartView.mdiParent.Refresh();
					} // END if (openChartsManager.currentChartView.mdiParent != null)
				} // END if (openChartsManager.currentChartView != null)
			} // END if (openChartsManager != null)
		} // END private void mdiParentRefresh()	
		
		/// <summary>
		///		This is the main function to enable the menu items based on the global settings
		///		for control items and the main easyModule settings.
		/// </summary>
		private void moduleEnableMenuItems()
		{
			if (openChartsManager != null)
			{
				if (openChartsManager.currentModule != null)
				{
					// Every action ends here so the module recalculates which items are enabled
					// after the action has changed the chart state.
					openChartsManager.currentModule.EnableMenuItems();
				} // END if (openChartsManager.currentModule != null)
			} // END if (openChartsManager != null)
		} // END private void moduleEnableMenuItems()

		/// <summary>
		///		This function checks to see if the current menu item is allowed to be called.
		/// </summary>
		private bool isMenuItemAvailable(MenuItem menuItem)
		{
			bool result = false;
			
			if (menuItem != null)
			{
				// The handlers call this with their own menu item, not with the sender. A disabled
				// or hidden menu item therefore also blocks the matching toolbar and context-menu
				// actions.
				if (menuItem.Enabled == true && menuItem.Visible == true)
				{
					if (mdiParent != null)
					{
						if (mdiParent.Tag != null)
						{
							if (!string.IsNullOrEmpty(mdiParent.Tag.ToString()))
							{
								// The parent form's Tag must be a number equal to
								// easyThreadsModuleID. A non-numeric Tag makes Convert.ToInt32
								// throw a FormatException.
								if (Convert.ToInt32(mdiParent.Tag.ToString()) == easyThreadsModuleID)
								{
									result = true;
								} // END if (Convert.ToInt32(mdiParent.Tag.ToString()) == easyThreadsModuleID)
							} // END if (!string.IsNullOrEmpty(mdiParent.Tag.ToString()))
						} // END if (mdiParent.Tag != null)
					} // END if (mdiParent != null)
				} // END if (menuItem.Enabled == true && menuItem.Visible == true)
			} // END if (menuItem != null)

			return result;
		} // END private bool isMenuItemAvailable(MenuItem menuItem)

		/// <summary>
		///		This function checks whether the current chart is the My Favorites chart.
		/// </summary>
		private bool myFavoritesIsOpen()
		{
			// True only when the current chart is My Favorites. Other open favorites charts are
			// not counted.
			bool doSaveWork = false;

			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView != null)
				{
					if (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Favorites)
					{
						doSaveWork = true;
					} // END if (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Favorites)
				} // END if (openChartsManager.currentChartView != null)
			} // END if (openChartsManager.currentChartView != null)

			return doSaveWork;

		} // END private bool myFavoritesIsOpen()

		/// <summary>
		///		This function processes the dialogResult to switch logic based on the value for the dialog.
		///		Parameters: 
		///		- dialogResult	-	dialogResult - The result from the showDialog of the calling form.
		///		- isMyFavoritesOpen	-	bool - Whether or not the my favorites mode is opened.
		///		Result:
		///		- bool					-	True if the process executed properly, false if the process failed in some way.
		/// </summary>
		private bool processImportThreadSet(DialogResult result, bool isMyFavoritesOpen)
		{
			bool processedCalls = false;

			// Any dialog result other than OK imports nothing and returns false.
			if (result == DialogResult.OK)
			{
				if (mdiParent != null)
				{
					mdiParent.Cursor	= Cursors.WaitCursor;
				} // END if (mdiParent != null)
				
				if (suiteStatusBar != null)
				{
					string message		= "Importing threads into inventory ...";
					
					if (isMyFavoritesOpen == true)
					{
						// The status bar text is chosen by target list, so the favorites path
						// shows its own message.
						message			= "Importing threads into favaorites ...";
					} // END if (isMyFavoritesOpen == true)

					suiteStatusBar.UpdateCurrentProcessPanel(message);
				} // END if (suiteStatusBar != null)

				// The flag chooses both the target list and the message text. True imports into
				// favorites, false into inventory.
				if (isMyFavoritesOpen == true)
				{
					int listID	= getMyFavoritesListID();
					processedCalls = addThreadsToMyFavorites(listID, importThreadSetForm.selectedBrandID, importThreadSetForm.selectedThreadSetID);
				} // END if (isMyFavoritesOpen == true)
				else
				{
					int listID	= getInventoryListID();
					processedCalls = addThreadsToInventory(listID, importThreadSetForm.selectedBrandID, importThreadSetForm.selectedThreadSetID);
				} // END if-else (isMyFavoritesOpen == true)

				foreach(IChartView openChart in openChartsManager.openedCharts)
				{
					if (openChart != null)
					{
						// Only the chart that matches the import target counts: inventory for an
						// inventory import, favorites for a favorites import. The loop stops at
						// the first match.
						if ((openChart.currentChartType == IChartView.ChartTypes.Inventory && isMyFavoritesOpen == false) ||
							(openChart.currentChartType == IChartView.ChartTypes.Favorites && isMyFavoritesOpen == true))
						{
							// Only a chart that is also the current view is marked dirty and moved
							// to its first row. If the target chart is open but not current, it is
							// left as is.
							if (openChartsManager.currentChartView == openChart)
							{
								openChart.SetAllDirtyFlag(true);
								if (openChart.currentDatagridView != null)
								{
									// Going back to row 0 makes the grid show again from the top
									// after rows were added.
									openChart.currentDatagridView.SetCurrentRow(0);
								} // END if (openChart.currentDatagridView != null)
							} // END if (openChartsManager.currentChartView == openChart)

							break;
						} // END if ((openChart.currentChartType == IChartView.ChartTypes.Inventory && isMyFavoritesOpen == false) ||
					} // END if (openChart != null)
				} // END foreach(IChartView openChart in openChartsManager.openedCharts)

				if (mdiParent != null)
				{
					mdiParent.Cursor	= Cursors.Default;
				} // END if (mdiParent != null)

				if (suiteStatusBar != null)
				{
					suiteStatusBar.UpdateCurrentProcessPanel("");
				} // END if (suiteStatusBar != null)
			} // END if (result == DialogResult.OK)
			
			return processedCalls;
		} // END private bool processImportThreadSet(DialogResult result, bool isFromMenuItem, bool isMyFavoritesOpen)

		#endregion
	}// END class ToolsMenu
} // END namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility
