/*
 * Plugs the threads module into the shell's easyModule contract by passing most calls on to a
 * ModuleManager built in the constructor. Form_Load copies the shell's config and mode into that
 * manager, loads the config and preferences, and runs moduleManager.Load. It then copies the
 * manager's panel view, charts manager and toolbar panel into fields, builds the menus and reopens
 * the saved charts. Later calls check moduleManager for null and return false, 0, "" or null
 * without it. The menu objects are kept both here and on the manager, and DeleteThreadInOpenCharts
 * works directly on the open charts' tables.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedSplashView;

using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ModuleController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads
{
	/// <summary>
	/// The easyThreads module form. The shell (ModulePicker) creates it and calls Form_Load; the
	/// module's work is done by its ModuleManager, its menus and its open charts, to which this
	/// form hands the easyModule calls on. Modelled on easyFabric.
	/// </summary>
	public class easyThread : easyModule
	{
		#region constants

		private const string MODULENAME = "easyThread.cs";
		/// <summary>
		/// Stored as currentModuleID in the constructor, whatever the caller passes.
		/// </summary>
		private const int MODULEID_easyThreads = 1;
		// DeleteThreadInOpenCharts without a chart type reaches every open chart.
		private const int CHARTTYPEID_ALL = 999;

		#endregion

		#region controllers

		public SuiteStatusBar suiteStatusBar;
		/// <summary>
		/// Created in the constructor. Nearly every override below forwards to it and does nothing
		/// without it.
		/// </summary>
		public ModuleManager moduleManager;
		/// <summary>
		/// Stays null until Form_Load copies it from moduleManager after Load, so every use checks
		/// it for null first.
		/// </summary>
		public OpenChartsManager openChartsManager;

		#endregion

		#region views

		/// <summary>
		/// Copied from moduleManager after Load and passed to the File and Tools menus, so the
		/// menus must be built after this copy.
		/// </summary>
		public AvailableThreadsPanelView availableThreadsPanelView;
		public Panel parentToolBarPanel;

		#endregion

		#region data

		/// <summary>
		/// These three tables are kept for the Help menu and may be null.
		/// </summary>
		public DataTable modulesDataTable;
		public DataTable licensesDataTable;
		public DataTable usersDataTable;

		#endregion

		#region variables

		private ErrorLogger errorLogger = new ErrorLogger();

		#endregion

		#region constructors

		/// <summary>
		/// The tables and the splash form may be null (AutoImportForm passes none); the shell sets
		/// systemConfig_System and the preferences before it calls Form_Load.
		/// </summary>
		public easyThread(SuiteStatusBar suitestatusbar, Form mdiparent, int currentsessionid, OpenFileDialog openfiledialog,
			DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable, ThreadedSplashForm threadedSplashForm)
		{
			// Runs first so the Activated, Closing, MdiChildActivate and Resize handlers are wired
			// before any other setup.
			InitializeComponent();

			this.suiteStatusBar = suitestatusbar;
			this.mdiParent = mdiparent;
			this.currentSessionID = currentsessionid;
			this.currentModuleID = MODULEID_easyThreads;
			this.openFileDialog = openfiledialog;

			this.modulesDataTable = modulesdatatable;
			this.licensesDataTable = licensesdatatable;
			this.usersDataTable = usersdatatable;

			// The manager receives systemConfig_System as it is at construction time. Form_Load
			// assigns config_System again because the shell sets that value only later.
			this.moduleManager = new ModuleManager(suitestatusbar, mdiparent, currentsessionid, openfiledialog, this,
				modulesdatatable, licensesdatatable, usersdatatable, threadedSplashForm, this.systemConfig_System);
		}

		#endregion

		#region initializecomponent function

		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// easyThread
			//
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "easyThread";
			this.ShowInTaskbar = false;
			this.Activated += new System.EventHandler(this.Form_Activate);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.MdiChildActivate += new System.EventHandler(this.Form_MdiChildActivate);
			this.Resize += new System.EventHandler(this.Form_Resize);
			this.ResumeLayout(false);
		}

		#endregion

		#region form functions

		/// <summary>
		/// Loads the module's config and preferences, then the panels and the open charts manager
		/// (ModuleManager.Load), the menus, and last the charts the user had open.
		/// </summary>
		public override void Form_Load(object sender, EventArgs e)
		{
			bool success = false;

			try
			{
				if (moduleManager != null)
				{
					// The config and mode are copied now because the shell sets them on this form
					// after construction.
					moduleManager.config_System = this.systemConfig_System;
					moduleManager.currentModeNumber = this.currentModeNumber;

					// The config and preferences load before moduleManager.Load.
					// LoadModulePreferences also asks the manager to load its own preferences.
					success = LoadModuleConfig(this.currentModuleID);
					success = LoadModulePreferences(this.currentModuleID);

					// The parent's window state is read before loading and restored after the
					// menus are built, so building the module leaves the parent as it was.
					// Maximized is used only when there is no parent.
					FormWindowState mdiState = FormWindowState.Maximized;
					if (mdiParent != null)
					{
						mdiState = mdiParent.WindowState;
					}

					// Panels, associations and the open charts manager; the menus need all three.
					moduleManager.Load();

					// These copies must come before LoadMenus, because the menus are built from
					// openChartsManager and availableThreadsPanelView.
					this.availableThreadsPanelView = moduleManager.availableThreadsPanelView;
					this.openChartsManager = moduleManager.openChartsManager;
					this.parentToolBarPanel = moduleManager.parentToolBarPanel;

					moduleManager.UpdateSplashScreen("Loading menu ...");
					success = LoadMenus();

					// Menu states are set only after every menu exists.
					EnableMenuItems();

					if (mdiParent != null)
					{
						mdiParent.WindowState = mdiState;
					}

					moduleManager.UpdateSplashScreen("Loading your charts ... ");
					// Saved charts open last, once the menus they enable are in place.
					success = moduleManager.LoadModuleStartOptions();

					moduleManager.CloseSplashScreen();

					// getControlIndex gives 0 without a manager. The Count check keeps the index
					// inside the parent's controls before the options panel is shown.
					int panelOptionsIndex = getControlIndex("panelOptions");
					if (mdiParent != null && mdiParent.Controls.Count > panelOptionsIndex)
					{
						mdiParent.Controls[panelOptionsIndex].Visible = true;
					}

					success = moduleManager.CheckServiceAgreement();
					success = moduleManager.CheckPanels();

					moduleManager.StopTimer("Loading Data");
				}
			}
			catch (System.Data.DataException error)
			{
				// DataException is caught first because it is more specific. It is logged and
				// swallowed, so a data failure ends the load quietly, while any other exception is
				// logged and rethrown.
				errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
			}
			catch (System.Exception error)
			{
				errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
				throw;
			}
			finally
			{
				// The splash form is closed and released on every path, including a rethrow.
				// Closing it a second time after the call above is expected.
				if (moduleManager != null)
				{
					moduleManager.CloseSplashScreen();
					moduleManager.threadedSplashForm = null;
				}
			}
		}

		/// <summary>
		/// Saves when the auto-save time is up, makes the parent's active child the current chart
		/// and sets the menus for it.
		/// </summary>
		public override void Form_Activate(object sender, EventArgs e)
		{
			try
			{
				if (openChartsManager != null)
				{
					if (moduleManager != null)
					{
						moduleManager.AutoSave();
					}

					// The search runs only when the active child is not already the current chart.
					// It compares each non-null slot by reference and passes the first matching
					// index to SetCurrentChart; with no match, the current chart stays.
					if (mdiParent != null && mdiParent.ActiveMdiChild != null &&
						mdiParent.ActiveMdiChild != openChartsManager.currentChartView)
					{
						for (int index = 0; index < openChartsManager.openedCharts.Length; index++)
						{
							if (openChartsManager.openedCharts[index] != null &&
								openChartsManager.openedCharts[index] == mdiParent.ActiveMdiChild)
							{
								openChartsManager.SetCurrentChart(index);
								break;
							}
						}
					}
				}

				// Menu states are refreshed even when no charts manager exists yet.
				EnableMenuItems();
			}
			catch (System.Exception error)
			{
				errorLogger.LogError(MODULENAME, "Form_Activate()", error.Message, error.StackTrace, error);
				throw;
			}
		}

		/// <summary>
		/// Lays out the current chart again.
		/// </summary>
		public override void Form_Resize(object sender, EventArgs e)
		{
			try
			{
				if (openChartsManager != null && openChartsManager.currentChartView != null)
				{
					openChartsManager.currentChartView.Form_Resize(sender, e);
				}
			}
			catch (System.Exception error)
			{
				errorLogger.LogError(MODULENAME, "Form_Resize()", error.Message, error.StackTrace, error);
				throw;
			}
		}

		/// <summary>
		/// A chart that becomes the active child becomes the current chart.
		/// </summary>
		public override void Form_MdiChildActivate(object sender, EventArgs e)
		{
			if (openChartsManager != null)
			{
				// The cast gives null for a child that is not a chart, which leaves the current
				// chart alone. Unlike Form_Activate, this uses the chart's own currentChartIndex
				// instead of searching openedCharts.
				IChartView chartView = (mdiParent != null ? mdiParent.ActiveMdiChild : null) as IChartView;
				if (chartView != null && chartView != openChartsManager.currentChartView)
				{
					openChartsManager.SetCurrentChart(chartView.currentChartIndex);
				}

				if (openChartsManager.currentChartView != null)
				{
					// The current chart gets Form_Activated even when it was already current, with
					// a fresh sender and empty arguments.
					openChartsManager.currentChartView.Form_Activated(new object(), new EventArgs());
				}
			}
		}

		public override void panelOptions_Resize(object sender, EventArgs e)
		{
			if (moduleManager != null)
			{
				moduleManager.panelOptions_Resize(sender, e);
			}
		}

		public override void panelAssociations_Resize(object sender, EventArgs e)
		{
			if (moduleManager != null)
			{
				moduleManager.panelAssociations_Resize(sender, e);
			}
		}

		/// <summary>
		/// Saves the preferences (and the list of open charts) when the module closes.
		/// </summary>
		public override void Form_Closing(object sender, CancelEventArgs e)
		{
			if (moduleManager != null)
			{
				// e.Cancel is never set, so saving the preferences never stops the module from
				// closing.
				moduleManager.SetPreferences();
			}
		}

		#endregion

		#region loading

		public override bool LoadModuleConfig(int moduleID)
		{
			// moduleConfig_Module is replaced even when Load fails; only the returned flag shows
			// the failure.
			Config_Module_easyThreads config_Module = new Config_Module_easyThreads();
			bool success = config_Module.Load();
			this.moduleConfig_Module = config_Module;
			return success;
		}

		public override bool LoadModulePreferences(int moduleID)
		{
			QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference preference = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference();
			bool success = preference.Load();
			this.modulePreference = preference;
			if (moduleManager != null)
			{
				// The manager's load is on the left of &&, so it runs even when the preference
				// file failed. The result is true only when both succeed.
				success = moduleManager.LoadModulePreferences() && success;
			}
			return success;
		}

		/// <summary>
		/// Builds the File, Edit, View, Tools, Window and Help menus of the module into the
		/// parent's menus and toolbars, and hands them to the module manager.
		/// </summary>
		protected bool LoadMenus()
		{
			// A fresh context menu on each load; addMenu appends every menu's context items to it.
			this.ContextMenu = new ContextMenu();
			if (mdiParent != null)
			{
				ClearContextMenu(mdiParent.ContextMenu);
			}

			// Each later loader sits on the left of &&, so all six run even after one fails. File
			// comes before Window and Edit before View, because those menus are built from the
			// earlier menu objects.
			bool success = LoadMenu_File();
			success = LoadMenu_Edit() && success;
			success = LoadMenu_View() && success;
			success = LoadMenu_Tools() && success;
			success = LoadMenu_Window() && success;
			success = LoadMenu_Help() && success;

			if (openChartsManager != null)
			{
				// The charts manager gets this form as its current module only after all menus
				// exist.
				openChartsManager.currentModule = this;
			}

			RenewMaximizedMenuCopies();

			return success;
		}

		/// <summary>
		/// Returns null without a manager or parent, and addMenu then skips the menu items.
		/// </summary>
		private MenuItem getParentMenuItem(string menuItemName)
		{
			MenuItem menuItem = null;
			if (moduleManager != null && mdiParent != null)
			{
				menuItem = moduleManager.GetMainMenuItem(mdiParent.Menu, menuItemName);
			}
			return menuItem;
		}

		private ToolBar getParentToolBar(string toolBarName)
		{
			ToolBar toolBar = null;
			if (moduleManager != null && mdiParent != null)
			{
				toolBar = moduleManager.FindToolBar(mdiParent, toolBarName);
			}
			return toolBar;
		}

		/// <summary>
		/// Each part is added only when both its target and its items exist, so with nothing to add
		/// the result is true. Context items always go to this form's ContextMenu.
		/// </summary>
		private bool addMenu(MenuItem parentMenuItem, ToolBar parentToolBar, MenuItem[] menuItems, ToolBarButton[] toolBarButtons, MenuItem[] contextMenuItems)
		{
			bool success = true;
			if (parentMenuItem != null && menuItems != null)
			{
				success = AddMenuItems(parentMenuItem, menuItems);
			}
			if (parentToolBar != null && toolBarButtons != null)
			{
				success = AddMenuItems(parentToolBar, toolBarButtons) && success;
			}
			if (contextMenuItems != null)
			{
				success = AddMenuItems(this.ContextMenu, contextMenuItems) && success;
			}
			return success;
		}

		protected bool LoadMenu_File()
		{
			MenuItem parentMenuItem = getParentMenuItem("&File");
			ToolBar parentToolBar = getParentToolBar("toolBarFile");

			FileMenu fileMenu = new FileMenu(parentMenuItem, parentToolBar, mdiParent, suiteStatusBar, availableThreadsPanelView, openChartsManager, this, openFileDialog);
			fileMenu.methodsPreviouslyAppended = this.modulePreviouslyOpened;
			fileMenu.CreateMenuItems();
			fileMenu.CreateToolBarButtons();
			fileMenu.CreateContextMenuItems();

			// Each menu object is stored both on this form and on the manager, and the other menus
			// and the manager read it from there.
			this.fileMenuUtility = fileMenu;
			if (moduleManager != null)
			{
				moduleManager.fileMenuUtility = fileMenu;
			}

			return addMenu(parentMenuItem, parentToolBar, fileMenu.menuItems, fileMenu.toolBarButtons, fileMenu.contextMenuItems);
		}

		protected bool LoadMenu_Edit()
		{
			MenuItem parentMenuItem = getParentMenuItem("&Edit");
			ToolBar parentToolBar = getParentToolBar("toolBarEdit");

			// One undo/redo handler, built on the charts manager, is shared by the Edit menu, this
			// form and the manager.
			UndoRedoHandler moduleUndoRedoHandler = new UndoRedoHandler(openChartsManager);
			this.undoRedoHandler = moduleUndoRedoHandler;

			EditMenu editMenu = new EditMenu(parentMenuItem, parentToolBar, openChartsManager, moduleUndoRedoHandler, mdiParent);
			editMenu.methodsPreviouslyAppended = this.modulePreviouslyOpened;
			editMenu.CreateMenuItems();
			editMenu.CreateToolBarButtons();
			editMenu.CreateContextMenuItems();

			this.editMenuUtility = editMenu;
			if (moduleManager != null)
			{
				moduleManager.undoRedoHandler = moduleUndoRedoHandler;
				moduleManager.editMenuUtility = editMenu;
			}

			return addMenu(parentMenuItem, parentToolBar, editMenu.menuItems, editMenu.toolBarButtons, editMenu.contextMenuItems);
		}

		protected bool LoadMenu_View()
		{
			MenuItem parentMenuItem = getParentMenuItem("&View");
			ToolBar parentToolBar = getParentToolBar("toolBarView");

			// The `as` casts give null when those fields are unset or hold another type. View is
			// built with whatever Edit and Tools objects are set at this point.
			ViewMenu viewMenu = new ViewMenu(parentMenuItem, parentToolBar, mdiParent, openChartsManager,
				this.editMenuUtility as EditMenu, this.toolsMenuUtility as ToolsMenu, this);
			viewMenu.methodsPreviouslyAppended = this.modulePreviouslyOpened;
			viewMenu.CreateMenuItems();
			viewMenu.CreateToolBarButtons();
			viewMenu.CreateContextMenuItems();

			// The View menu is rebuilt each time the module opens.
			ClearMenu(parentMenuItem);

			this.viewMenuUtility = viewMenu;
			if (moduleManager != null)
			{
				moduleManager.viewMenuUtility = viewMenu;
			}

			return addMenu(parentMenuItem, parentToolBar, viewMenu.menuItems, viewMenu.toolBarButtons, viewMenu.contextMenuItems);
		}

		protected bool LoadMenu_Tools()
		{
			MenuItem parentMenuItem = getParentMenuItem("&Tools");
			ToolBar parentToolBar = getParentToolBar("toolBarTools");

			// The parent's Tools toolbar is emptied before the new buttons are created and added.
			if (parentToolBar != null)
			{
				ClearToolBar(parentToolBar);
			}

			ToolsMenu toolsMenu = new ToolsMenu(parentMenuItem, parentToolBar, openChartsManager, availableThreadsPanelView, mdiParent, suiteStatusBar);
			toolsMenu.methodsPreviouslyAppended = this.modulePreviouslyOpened;
			toolsMenu.CreateMenuItems();
			toolsMenu.CreateToolBarButtons();
			toolsMenu.CreateContextMenuItems();

			// The parent's Tools items are cleared after the new items are created and before they
			// are added, so only this module's Tools entries remain.
			ClearMenu(parentMenuItem);

			this.toolsMenuUtility = toolsMenu;
			if (moduleManager != null)
			{
				moduleManager.toolsMenuUtility = toolsMenu;
			}

			return addMenu(parentMenuItem, parentToolBar, toolsMenu.menuItems, toolsMenu.toolBarButtons, toolsMenu.contextMenuItems);
		}

		protected bool LoadMenu_Window()
		{
			MenuItem parentMenuItem = getParentMenuItem("&Window");
			ToolBar parentToolBar = getParentToolBar("toolBarWindow");

			WindowMenu windowMenu = new WindowMenu(parentMenuItem, parentToolBar, this.fileMenuUtility as FileMenu, openChartsManager, mdiParent);
			windowMenu.methodsPreviouslyAppended = this.modulePreviouslyOpened;
			windowMenu.CreateMenuItems();
			windowMenu.CreateToolBarButtons();
			windowMenu.CreateContextMenuItems();

			this.windowMenuUtility = windowMenu;
			if (moduleManager != null)
			{
				moduleManager.windowMenuUtility = windowMenu;
			}

			return addMenu(parentMenuItem, parentToolBar, windowMenu.menuItems, windowMenu.toolBarButtons, windowMenu.contextMenuItems);
		}

		protected bool LoadMenu_Help()
		{
			MenuItem parentMenuItem = getParentMenuItem("&Help");
			ToolBar parentToolBar = getParentToolBar("toolBarHelp");

			// Help is the only menu that receives the module, license and user tables.
			HelpMenu helpMenu = new HelpMenu(parentMenuItem, parentToolBar, mdiParent, this, modulesDataTable, licensesDataTable, usersDataTable);
			helpMenu.methodsPreviouslyAppended = this.modulePreviouslyOpened;
			helpMenu.CreateMenuItems();
			helpMenu.CreateToolBarButtons();
			helpMenu.CreateContextMenuItems();

			this.helpMenuUtility = helpMenu;
			if (moduleManager != null)
			{
				moduleManager.helpMenuUtility = helpMenu;
			}

			return addMenu(parentMenuItem, parentToolBar, helpMenu.menuItems, helpMenu.toolBarButtons, helpMenu.contextMenuItems);
		}

		#endregion

		#region module and window functions

		public override void CloseModule()
		{
			if (moduleManager != null)
			{
				moduleManager.CloseModule();
			}
		}

		public override void SetMdiParent(Form mdiparent)
		{
			this.mdiParent = mdiparent;
			if (moduleManager != null)
			{
				moduleManager.SetMdiParent(mdiparent);
				this.parentToolBarPanel = moduleManager.parentToolBarPanel;
			}
		}

		/// <summary>
		/// Returns 0 when there is no module manager.
		/// </summary>
		public override int getControlIndex(string controlName)
		{
			int index = 0;
			if (moduleManager != null)
			{
				index = moduleManager.GetControlIndex(controlName);
			}
			return index;
		}

		public override void SetCurrentMdiChild(int index)
		{
			if (moduleManager != null)
			{
				moduleManager.SetCurrentMdiChild(index);
			}
		}

		/// <summary>
		/// A chart window that closes by itself gives up its slot: its place, size and MRU entry
		/// are kept and the previous chart becomes current. Nothing is done while the charts
		/// manager is itself closing that chart.
		/// </summary>
		public override void ClearOpenedChartsItem(int index)
		{
			if (openChartsManager != null && openChartsManager.isClosingCurrentChart == false)
			{
				openChartsManager.CloseChart(index, false);
			}
		}

		#endregion

		#region menus and buttons

		public override void EnableEditButtons()
		{
			if (moduleManager != null)
			{
				moduleManager.EnableEditButtons();
			}
		}

		/// <summary>
		/// The manager decides with the module's current mode.
		/// </summary>
		public override void EnableMenuItems()
		{
			if (moduleManager != null)
			{
				// The current mode is copied on every call, so the manager decides with the latest
				// value.
				moduleManager.currentModeNumber = this.currentModeNumber;
				moduleManager.EnableMenuItems();
			}
		}

		public override bool EnableOptionsPanelButtons()
		{
			bool success = false;
			if (moduleManager != null)
			{
				success = moduleManager.EnableOptionsPanelButtons();
			}
			return success;
		}

		public override bool findReplaceEligibleOpenCharts()
		{
			bool eligible = false;
			if (moduleManager != null)
			{
				eligible = moduleManager.findReplaceEligibleOpenCharts();
			}
			return eligible;
		}

		public override void menuItemToolsViewSwatches_Click(object sender, EventArgs e)
		{
			// A click is ignored when the Tools menu has not been built or is of another type.
			ToolsMenu toolsMenu = this.toolsMenuUtility as ToolsMenu;
			if (toolsMenu != null)
			{
				toolsMenu.menuItemToolsViewSwatches_Click(sender, e);
			}
		}

		public override void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			if (moduleManager != null)
			{
				moduleManager.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
			}
		}

		public override void addMRUMenuItem(string mruFileName, int mruChartTypeID)
		{
			if (moduleManager != null)
			{
				moduleManager.addMRUMenuItem(mruFileName, mruChartTypeID);
			}
		}

		public override void SetDragIDs(int parentDragID, int dragID)
		{
			if (moduleManager != null)
			{
				moduleManager.SetDragIDs(parentDragID, dragID);
			}
		}

		public override bool UpdateAssociationsPanel(int moduleItemID)
		{
			bool success = false;
			if (moduleManager != null)
			{
				success = moduleManager.UpdateAssociationsPanel(moduleItemID);
			}
			return success;
		}

		#endregion

		#region open charts

		public override bool UpdateInventoryInOpenCharts(DataRow dataRow, bool addToInventory)
		{
			bool success = false;
			if (moduleManager != null)
			{
				success = moduleManager.UpdateInventoryInOpenCharts(dataRow, addToInventory);
			}
			return success;
		}

		public override bool UpdateUnsavedDataInChart(int chartTypeID)
		{
			bool success = false;
			if (moduleManager != null)
			{
				success = moduleManager.UpdateUnsavedDataInChart(chartTypeID);
			}
			return success;
		}

		public override bool UpdateUnsavedDataInOpenCharts(int chartTypeID)
		{
			bool success = false;
			if (moduleManager != null)
			{
				success = moduleManager.UpdateUnsavedDataInOpenCharts(chartTypeID);
			}
			return success;
		}

		public override bool UpdateUnsavedDataInOpenCharts(int chartTypeID, int categoryID)
		{
			bool success = false;
			if (moduleManager != null)
			{
				success = moduleManager.UpdateUnsavedDataInOpenCharts(chartTypeID, categoryID);
			}
			return success;
		}

		public override bool UpdateUnsavedData(int chartTypeID, DataTable dataTable)
		{
			bool success = false;
			if (moduleManager != null)
			{
				success = moduleManager.UpdateUnsavedData(chartTypeID, dataTable);
			}
			return success;
		}

		/// <summary>
		/// The Threads chart's unsaved edits go to every open chart that shows threads.
		/// </summary>
		public override bool UpdateUnsavedThreads()
		{
			return UpdateUnsavedDataInOpenCharts((int)IChartView.ChartTypes.Threads);
		}

		/// <summary>
		/// The Threads chart's unsaved edits go to the open chart of the given type (a chart
		/// loaded again from the database gets them back).
		/// </summary>
		public override bool UpdateUnsavedThreads(int charttypeid, int brandid)
		{
			// Unlike the overload without parameters, this goes through the Threads chart's
			// unsaved-data manager and reaches only charts of the given type.
			return updateUnsavedDataInChart((int)IChartView.ChartTypes.Threads, charttypeid);
		}

		/// <summary>
		/// The Manufacturers chart's unsaved edits go to every open chart that shows manufacturers.
		/// </summary>
		public override bool UpdateUnsavedManufacturers()
		{
			return UpdateUnsavedDataInOpenCharts((int)IChartView.ChartTypes.Manufacturers);
		}

		public override bool UpdateUnsavedManufacturers(int charttypeid)
		{
			return updateUnsavedDataInChart((int)IChartView.ChartTypes.Manufacturers, charttypeid);
		}

		/// <summary>
		/// A thread added to the Threads chart reaches the other open charts.
		/// </summary>
		public override bool UpdateOpenCharts()
		{
			// Does the same as UpdateUnsavedThreads().
			return UpdateUnsavedThreads();
		}

		/// <summary>
		/// Looks up the unsaved-data manager of the source chart type. It returns false when there
		/// is no module manager or no manager for that type.
		/// </summary>
		private bool updateUnsavedDataInChart(int sourceChartTypeID, int targetChartTypeID)
		{
			bool success = false;
			if (moduleManager != null)
			{
				QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController.IUnsavedDataManager unsavedDataManager =
					moduleManager.GetUnsavedDataManager(sourceChartTypeID);
				if (unsavedDataManager != null)
				{
					success = unsavedDataManager.UpdateUnsavedDataInChart(targetChartTypeID);
				}
			}
			return success;
		}

		/// <summary>
		/// A thread deleted from the system tables leaves the open charts (of the given type, or
		/// all for 999): its rows are flagged deleted, as a chart's own Delete Row does, so the
		/// chart's Save stores the removal, and a grid left past its last row is bound again at it, as
		/// after its own Delete Row; in an inventory chart only the inventory row given goes. A row it takes out
		/// of the list is remembered in the chart's table (ExtendedProperties), so the Threads table's Undo
		/// brings back only those rows, not the ones deleted in the list itself.
		/// </summary>
		public override bool DeleteThreadInOpenCharts(int charttypeid, int brandid, int threadid, bool isininventory,
			int inventorythreadid, int inventoryid)
		{
			bool success = false;
			if (openChartsManager == null)
			{
				return success;
			}

			// InventoryThreads supplies the name of the inventory thread id column.
			InventoryThreads inventoryThreads = new InventoryThreads();
			foreach (IChartView chart in openChartsManager.openedCharts)
			{
				if (chart == null || chart.currentDatagridView == null || chart.currentDatagridView.dataTable == null)
				{
					continue;
				}
				if (charttypeid != CHARTTYPEID_ALL && (int)chart.currentChartType != charttypeid)
				{
					continue;
				}
				// The Threads chart removed the thread itself.
				if (chart.currentChartType == IChartView.ChartTypes.Threads)
				{
					continue;
				}

				IDatagridView datagridView = chart.currentDatagridView;
				DataTable dataTable = datagridView.dataTable;
				string filter = "";
				// An inventory chart is filtered only when the thread is in the inventory and the
				// table has that column. Otherwise the filter stays "" and the chart is left
				// untouched.
				if (chart.currentChartType == IChartView.ChartTypes.Inventory)
				{
					if (isininventory && dataTable.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADID))
					{
						// Convert makes the DataTable expression compare numbers whatever type the
						// column holds. For example, inventorythreadid 42 gives "Convert(<column>,
						// 'System.Int32') = 42".
						filter = "Convert(" + inventoryThreads.FIELD_INVENTORYTHREADID + ", 'System.Int32') = " + inventorythreadid.ToString();
					}
				}
				else if (dataTable.Columns.Contains(datagridView.COLUMNNAME_THREADID))
				{
					filter = "Convert(" + datagridView.COLUMNNAME_THREADID + ", 'System.Int32') = " + threadid.ToString();
				}

				if (filter != "")
				{
					// Select returns an array fixed before any change, so flagging or deleting
					// rows inside the loop does not disturb the iteration.
					DataRow[] rows = dataTable.Select(filter);
					foreach (DataRow row in rows)
					{
						if (dataTable.Columns.Contains(datagridView.COLUMNNAME_ISDELETED))
						{
							// Only rows not yet flagged are recorded, keyed by the DataRow object
							// with the thread id as the value. A row already flagged by the list's
							// own Delete Row is therefore not recorded.
							if (!Convert.ToBoolean(row[datagridView.COLUMNNAME_ISDELETED]))
							{
								dataTable.ExtendedProperties[row] = threadid;
							}
							row[datagridView.COLUMNNAME_ISDELETED] = true;
						}
						else
						{
							// Without a deleted-flag column the row is deleted; under ADO.NET, a
							// row still in the Added state is removed from the table at once.
							row.Delete();
						}
					}
					// A chart with no matching rows is not rebound or marked dirty. The method
					// returns true if at least one chart changed.
					if (rows.Length > 0)
					{
						datagridView.BindAgainAtLastRowIfPast();
						datagridView.IsDirty = true;
						success = true;
					}
				}
			}
			return success;
		}

		public override DataTable GetInventoryDataTable()
		{
			DataTable dataTable = null;
			if (moduleManager != null)
			{
				dataTable = moduleManager.GetInventoryDataTable();
			}
			return dataTable;
		}

		public override bool IsInventoryOpen()
		{
			bool isOpen = false;
			if (moduleManager != null)
			{
				isOpen = moduleManager.IsInventoryOpen();
			}
			return isOpen;
		}

		public override int GetInventoryID()
		{
			int id = 0;
			if (moduleManager != null)
			{
				id = moduleManager.GetInventoryID();
			}
			return id;
		}

		public override void RefreshInventory()
		{
			if (moduleManager != null)
			{
				moduleManager.RefreshInventory();
			}
		}

		public override void AddBrandToAvailableThreads(string brandName)
		{
			if (moduleManager != null)
			{
				moduleManager.AddBrandToAvailableThreads(brandName);
			}
		}

		#endregion

		#region design image and files

		public override void InitializeImage()
		{
			// Same as InitializeImage(false).
			InitializeImage(false);
		}

		public override void InitializeImage(bool makeReallyTransparent)
		{
			if (moduleManager != null)
			{
				moduleManager.InitializeImage(makeReallyTransparent);
			}
		}

		public override void ChangeCurrentImageColor(int oldRed, int oldGreen, int oldBlue, int newRed, int newGreen, int newBlue)
		{
			if (moduleManager != null)
			{
				moduleManager.ChangeCurrentImageColor(oldRed, oldGreen, oldBlue, newRed, newGreen, newBlue);
			}
		}

		public override string GetUserDataDirectory()
		{
			// Returns "" when there is no manager.
			string directory = "";
			if (moduleManager != null)
			{
				directory = moduleManager.GetUserDataDirectory();
			}
			return directory;
		}

		public override int GetNextDesignChartID(int currentDesignChartID)
		{
			// Returns 0 when there is no manager.
			int chartID = 0;
			if (moduleManager != null)
			{
				chartID = moduleManager.GetNextDesignChartID(currentDesignChartID);
			}
			return chartID;
		}

		#endregion
	}
}
