/*
 * Hosts the embroidery designs module inside the suite's MDI window. The constructor stores the
 * suite's window, session and lookup tables and creates a ModuleManager that receives this form.
 * Form_Load then builds the module in a fixed order: config, preferences, splash screen, designs
 * panel, associations panel, open charts manager, menus, the last session's charts and the final
 * checks. Panels, toolbar panel, charts manager, undo/redo handler and menu utilities are kept
 * here and also handed to the ModuleManager, so both sides reach the same objects. Most public
 * methods only forward to the ModuleManager and fall back to false, 0, null or an empty string
 * without it.
 */
#region Using Directives

using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedSplashView;
using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ModuleController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PanelView;
using AvailableAssociationsPanelView = QuanoLix.easySuite.Views.PanelView.AvailableAssociationsPanelView;
using Preference = QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO.Preference;

#endregion

namespace QuanoLix.easySuite.easyModules.easyEmbFile
{
	/// <summary>
	/// Title: easyEmbFile Class
	/// Description: The easyEmbFile module (module 2): the embroidery designs catalogue. The
	/// suite's module picker makes it as an MDI child of the suite's window; it builds the
	/// available designs panel, the associations panel, the open charts and the module's menus,
	/// and hands most of its work to its ModuleManager.
	/// </summary>
	public class easyEmbFile : easyModule
	{
		#region Variables

		/// <summary>
		/// Source tag passed to every ErrorLogger call in this class, together with the calling
		/// method's name.
		/// </summary>
		private const string MODULENAME = "easyEmbFile.cs";

		private ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// Set by StartTimer and read by StopTimer; Form_Load uses the pair to log how long loading
		/// took from the splash screen up to the panel check.
		/// </summary>
		private DateTime timerStart;

		#endregion

		#region Main Forms and Controllers

		public SuiteStatusBar suiteStatusBar = null;
		/// <summary>
		/// Created in the constructor with this form as an argument; the forwarding methods below
		/// do nothing when it is null.
		/// </summary>
		public ModuleManager moduleManager = null;
		/// <summary>
		/// Copied from the ModuleManager in LoadOpenChartsManager and null until then, so the
		/// activation and resize handlers skip their chart work before that step.
		/// </summary>
		public OpenChartsManager openChartsManager = null;
		/// <summary>
		/// Created anew in LoadMenu_Edit and shared with the Edit menu, the base class's
		/// undoRedoHandler and the ModuleManager.
		/// </summary>
		public UndoRedoHandler moduleUndoRedoHandler = null;

		#endregion

		#region Panels

		/// <summary>
		/// Built in LoadOptionPanel, handed to the ModuleManager there and given the toolbar panel
		/// again in LoadMenus.
		/// </summary>
		public AvailableDesignsPanelView availableDesignsPanelView = null;
		public AvailableAssociationsPanelView availableAssociationsPanel = null;

		#endregion

		#region DataTables

		public DataTable modulesDataTable = null;
		public DataTable licensesDataTable = null;
		public DataTable usersDataTable = null;
		public DataTable chartTypesDataTable = null;

		#endregion

		#region MenuUtility

		/// <summary>
		/// Each menu utility is built in its LoadMenu_ method and stored here, in the base class's
		/// matching field and in the ModuleManager.
		/// </summary>
		public FileMenu moduleFileMenuUtility = null;
		public EditMenu moduleEditMenuUtility = null;
		public ViewMenu moduleViewMenuUtility = null;
		public ToolsMenu moduleToolsMenuUtility = null;
		public WindowMenu moduleWindowMenuUtility = null;
		public HelpMenu moduleHelpMenuUtility = null;

		/// <summary>
		/// The suite window's main menu, read once in the constructor.
		/// </summary>
		public Menu parentMenu = null;
		/// <summary>
		/// Found by whichever of LoadOptionPanel or LoadAssociationsPanel runs first, then replaced
		/// by the ModuleManager's value in LoadOpenChartsManager; its height is subtracted from the
		/// panel heights.
		/// </summary>
		public Panel parentToolBarPanel = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Wires the module into the suite's window and hands the session, the tables and the
		/// splash form to a new ModuleManager. mdiparent must not be null: its menu is read here.
		/// </summary>
		public easyEmbFile(SuiteStatusBar suitestatusbar, Form mdiparent, int currentsessionid, DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable, DataTable charttypesdatatable, ThreadedSplashForm threadedsplashform)
		{
			// Attaches the form's event handlers before any field below is set; each of those
			// handlers checks the fields it uses for null.
			InitializeComponent();

			suiteStatusBar = suitestatusbar;

			mdiParent = mdiparent;
			parentMenu = mdiParent.Menu;

			currentSessionID = currentsessionid;
			// This ID is passed on to config, preferences, the splash screen, the version lookup
			// and the associations link view.
			currentModuleID = (int)easyModule.Modules.easyEMBFile;

			modulesDataTable = modulesdatatable;
			licensesDataTable = licensesdatatable;
			usersDataTable = usersdatatable;
			chartTypesDataTable = charttypesdatatable;

			// The manager gets the raw arguments plus this form and the splash form, which
			// Form_Load later closes through the manager.
			moduleManager = new ModuleManager(suitestatusbar, mdiparent, currentsessionid, this, modulesdatatable, licensesdatatable, usersdatatable, charttypesdatatable, threadedsplashform);
		}

		/// <summary>
		/// Sets size, icon and name, hides the form from the taskbar and attaches the Activated,
		/// Closing, MdiChildActivate and Resize handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(easyEmbFile));
			this.SuspendLayout();
			// 
			// easyEmbFile
			// 
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "easyEmbFile";
			this.ShowInTaskbar = false;
			this.Activated += new System.EventHandler(this.Form_Activate);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.MdiChildActivate += new System.EventHandler(this.Form_MdiChildActivate);
			this.Resize += new System.EventHandler(this.Form_Resize);
			this.ResumeLayout(false);
		}

		#endregion

		#region Form functions

		/// <summary>
		/// Loads the module: its config and preferences, the panels, the open charts manager, the
		/// menus, the charts of the last session, then checks the service agreement and the panels.
		/// Each step's order matters: the menus need the panel and the charts manager.
		/// </summary>
		public override void Form_Load(object sender, EventArgs e)
		{
			// Each step below stores its result here, replacing the previous one, and later steps
			// run regardless of it.
			bool blnSuccess = false;
			FormWindowState mdiState;

			try
			{
				if(moduleManager != null)
				{
					updateSplashScreen("Loading config ...");
					blnSuccess = LoadModuleConfig(currentModuleID);
					moduleManager.config_System = systemConfig_System;

					updateSplashScreen("Loading preferences ...");
					blnSuccess = LoadModulePreferences(currentModuleID);

					// The module form itself hosts the chart windows as MDI children.
					IsMdiContainer = true;

					// Maximized is only a default; the state captured here is applied below only
					// when a suite window exists.
					mdiState = FormWindowState.Maximized;
					if(mdiParent != null)
					{
						mdiState = mdiParent.WindowState;
					}

					// The progress view is set up before the splash screen is shown.
					moduleManager.threadedProgressView.InitializeProgressBar("Loading...", 0, 100, 10);

					if(moduleManager.threadedSplashForm != null)
					{
						// The splash screen is told its owner window before it is shown with the
						// module and license tables.
						moduleManager.threadedSplashForm.mdiParent = mdiParent;
						moduleManager.threadedSplashForm.ShowSplashScreen(currentModuleID, modulesDataTable, licensesDataTable);
					}

					StartTimer();

					blnSuccess = moduleManager.CheckUserDirectories();

					if(mdiParent != null)
					{
						// Showing the suite window may throw; that error is logged and loading
						// goes on.
						try
						{
							mdiParent.Visible = true;
						}
						catch(System.Exception error)
						{
							errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
						}
					}

					updateSplashScreen("Loading available designs ... ");
					// The designs panel must exist before LoadMenus, because the File and Tools
					// menus receive it and LoadMenus hands it the toolbar panel.
					blnSuccess = LoadOptionPanel();

					updateSplashScreen("Loading available links ... ");
					blnSuccess = LoadAssociationsPanel();

					updateSplashScreen("Loading open charts manager ... ");
					// The charts manager must exist before the menus; every menu but Help receives
					// it.
					blnSuccess = LoadOpenChartsManager();

					updateSplashScreen("Loading menu ...");
					blnSuccess = LoadMenus();

					// Called on the manager directly, without handing it currentModeNumber as this
					// form's EnableMenuItems does; LoadMenus has just called that one.
					moduleManager.EnableMenuItems();

					// The tree view offers the module's context menu (the common actions, with
					// their icons).
					if(availableDesignsPanelView != null && availableDesignsPanelView.currentTreeViewView != null)
					{
						// Runs after LoadMenus, which replaced this form's ContextMenu with a new
						// one, so the tree shares the filled-in instance.
						availableDesignsPanelView.currentTreeViewView.ContextMenu = this.ContextMenu;
					}

					if(mdiParent != null)
					{
						updateSplashScreen("Setting window state ...");

						// Restores the state captured before loading to both the suite window and
						// this module form.
						mdiParent.WindowState = mdiState;
						this.WindowState = mdiState;

						// Growing the parent by one pixel and back raises layout, so the docked
						// panels and toolbars are laid out again at the restored state.
						mdiParent.Size = new Size(mdiParent.Width, mdiParent.Height + 1);
						mdiParent.Size = new Size(mdiParent.Width, mdiParent.Height - 1);
					}

					updateSplashScreen("Loading your charts ... ");
					// The previous session's charts are opened only after the menus and the charts
					// manager exist.
					blnSuccess = LoadModuleStartOptions();

					// The options panel is made visible only when its index lies within the suite
					// window's controls.
					int intPanelOptionsIndex = getControlIndex("panelOptions");
					if(mdiParent != null && mdiParent.Controls.Count > intPanelOptionsIndex)
					{
						mdiParent.Controls[intPanelOptionsIndex].Visible = true;
					}

					updateSplashScreen("Checking Service Agreement ... ");
					blnSuccess = moduleManager.CheckServiceAgreement();

					updateSplashScreen("Checking Panels ... ");
					blnSuccess = moduleManager.CheckPanels();

					StopTimer("Loading Data");

					// Needs at least two entries, version at 0 and build at 1; otherwise nothing
					// is logged.
					string[] arrVersionBuild = moduleManager.GetVersionAndBuild(currentModuleID);
					if(arrVersionBuild != null && arrVersionBuild.Length > 1)
					{
						errorLogger.LogInfo(MODULENAME, "Form_Load()", "System Information", "Version: " + arrVersionBuild[0] + System.Environment.NewLine
							+ "                Build: " + arrVersionBuild[1] + System.Environment.NewLine
							+ "                Operating system: " + System.Environment.OSVersion);
					}
				}
			}
			catch(System.Data.DataException error)
			{
				// Data errors are logged and swallowed, so the form still opens; any other error
				// is logged and rethrown after the finally block has closed the splash screen.
				errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
			}
			catch(System.Exception error)
			{
				errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
				throw;
			}
			finally
			{
				// The splash screen never stays open after the load, whatever happened.
				if(moduleManager != null)
				{
					if(moduleManager.threadedSplashForm != null)
					{
						moduleManager.threadedSplashForm.CloseSplashScreen();
					}
					// Clearing the reference also makes later updateSplashScreen calls do nothing.
					moduleManager.threadedSplashForm = null;
				}
			}
		}

		/// <summary>
		/// On activation the auto save runs when it is due, the chart the suite's window shows
		/// becomes the current chart, and the info panels refresh their buttons.
		/// </summary>
		public override void Form_Activate(object sender, EventArgs e)
		{
			try
			{
				if(openChartsManager != null)
				{
					if(moduleManager != null)
					{
						// Called on every activation while a charts manager exists; the
						// ModuleManager decides whether a save is due.
						moduleManager.AutoSave();
					}

					if(openChartsManager.currentChart != null && mdiParent != null && mdiParent.ActiveMdiChild != null)
					{
						// The opened list is searched only when the suite's active child differs
						// from the current chart; the first slot holding that form becomes
						// current, and without a match the current chart is kept.
						if(mdiParent.ActiveMdiChild != openChartsManager.currentChart)
						{
							for(int index = 0; index < openChartsManager.openedCharts.Length; index++)
							{
								if(openChartsManager.openedCharts[index] != null && openChartsManager.openedCharts[index] == mdiParent.ActiveMdiChild)
								{
									openChartsManager.SetCurrentChart(index);
									break;
								}
							}
						}
					}

					if(openChartsManager.currentChart != null && openChartsManager.currentChart.currentInfoPanelView != null)
					{
						openChartsManager.currentChart.currentInfoPanelView.EnableButtons();
						openChartsManager.currentChart.currentInfoPanelView.Form_Activated(sender, e);
					}
				}

				if(availableDesignsPanelView != null && availableDesignsPanelView.currentInfoPanelView != null)
				{
					availableDesignsPanelView.currentInfoPanelView.Form_Activated(sender, e);
					availableDesignsPanelView.currentInfoPanelView.EnableButtons();
				}

				// The panel sets File for itself (Save off); with a chart in front, File follows the chart.
				if(openChartsManager != null && openChartsManager.currentChart != null)
				{
					EnableMenuItems_File();
				}
			}
			catch(System.Exception error)
			{
				errorLogger.LogError(MODULENAME, "Form_Activate()", error.Message, error.StackTrace, error);
				throw;
			}
		}

		public override void Form_Resize(object sender, EventArgs e)
		{
			// Only the current chart is told of the resize.
			if(openChartsManager != null && openChartsManager.currentChart != null)
			{
				openChartsManager.currentChart.Form_Resize(sender, e);
			}
		}

		/// <summary>
		/// A chart that becomes the active MDI child becomes the current chart.
		/// </summary>
		public override void Form_MdiChildActivate(object sender, EventArgs e)
		{
			// A sender that is not an IChartView leaves the current chart as it is.
			IChartView chartView = sender as IChartView;
			if(chartView != null && openChartsManager != null)
			{
				openChartsManager.currentChart = chartView;
			}

			if(openChartsManager != null && openChartsManager.currentChart != null)
			{
				// The current chart is activated with placeholder sender and arguments, even when
				// it did not change.
				openChartsManager.currentChart.Form_Activated(new object(), new EventArgs());
			}
		}

		/// <summary>
		/// The available designs panel fills the options panel below the toolbar panel.
		/// </summary>
		public override void panelOptions_Resize(object sender, EventArgs e)
		{
			if(availableDesignsPanelView != null && mdiParent != null)
			{
				// Example: an options panel of 250 by 600 and a toolbar panel 28 high give a
				// designs panel of 250 by 572; with no toolbar panel the full 600 is used.
				int intControlIndex = getControlIndex("panelOptions");
				if(intControlIndex < mdiParent.Controls.Count)
				{
					Size sizeNow = new Size(mdiParent.Controls[intControlIndex].Width, mdiParent.Controls[intControlIndex].Height - getToolBarPanelHeight());
					if(availableDesignsPanelView.Size != sizeNow)
					{
						availableDesignsPanelView.Size = sizeNow;
					}
				}
			}
		}

		/// <summary>
		/// The associations panel fills its panel below the toolbar panel and above the status bar.
		/// </summary>
		public override void panelAssociations_Resize(object sender, EventArgs e)
		{
			if(availableAssociationsPanel != null && mdiParent != null)
			{
				int intControlIndex = getControlIndex("panelAssociations");
				if(intControlIndex < mdiParent.Controls.Count)
				{
					// Example: a panel of 250 by 600, a toolbar panel of 28 and a status bar of 22
					// give 250 by 550; the first load in LoadAssociationsPanel passes the full
					// height instead.
					int statusBarHeight = (suiteStatusBar != null) ? suiteStatusBar.Height : 0;
					Size sizeNow = new Size(mdiParent.Controls[intControlIndex].Width, mdiParent.Controls[intControlIndex].Height - getToolBarPanelHeight() - statusBarHeight);
					if(availableAssociationsPanel.Size != sizeNow)
					{
						availableAssociationsPanel.Size = sizeNow;
					}
				}
			}
		}

		/// <summary>
		/// The module's preferences (open charts, window placement) are saved when it closes.
		/// </summary>
		public override void Form_Closing(object sender, CancelEventArgs e)
		{
			if(moduleManager != null)
			{
				// The close is never cancelled here; e is left untouched.
				moduleManager.SetPreferences();
			}
		}

		#endregion

		#region Loading

		/// <summary>
		/// Builds the available designs panel (the category tree) in the suite's options panel.
		/// </summary>
		public override bool LoadOptionPanel()
		{
			bool blnSuccess = false;

			if(moduleManager != null && mdiParent != null)
			{
				// The categories go to the base class's field and into the new panel, together
				// with the chart types.
				categoriesDataTable = moduleManager.LoadCategories();

				// Whichever panel loader runs first finds the toolbar panel; both keep it and
				// share it with the manager.
				if(parentToolBarPanel == null)
				{
					parentToolBarPanel = moduleManager.FindParentToolBarPanel(mdiParent);
					moduleManager.parentToolBarPanel = parentToolBarPanel;
				}

				availableDesignsPanelView = new AvailableDesignsPanelView(suiteStatusBar, mdiParent, this, parentToolBarPanel, categoriesDataTable, chartTypesDataTable);

				int panelOptionsIndex = getControlIndex("panelOptions");
				if(panelOptionsIndex < mdiParent.Controls.Count)
				{
					Control panelOptions = mdiParent.Controls[panelOptionsIndex];
					int toolBarPanelHeight = getToolBarPanelHeight();

					// The panel gets the space under the toolbar panel, and its third argument is
					// the toolbar height plus 2, e.g. 28 gives 30. When the index is out of range
					// nothing is added and false is returned, but the panel still goes to the
					// manager.
					blnSuccess = availableDesignsPanelView.LoadPanel(panelOptions.Width, panelOptions.Height - toolBarPanelHeight, toolBarPanelHeight + 2);
					panelOptions.Controls.Add(availableDesignsPanelView);
					// From now on panelOptions_Resize keeps the panel's size in step with the
					// options panel.
					panelOptions.Resize += new EventHandler(panelOptions_Resize);
				}

				moduleManager.availableDesignsPanelView = availableDesignsPanelView;
			}

			return blnSuccess;
		}

		/// <summary>
		/// Builds the suite's associations panel for this module in the suite's associations panel.
		/// </summary>
		public override bool LoadAssociationsPanel()
		{
			bool blnSuccess = false;

			if(moduleManager != null && mdiParent != null)
			{
				if(parentToolBarPanel == null)
				{
					parentToolBarPanel = moduleManager.FindParentToolBarPanel(mdiParent);
					moduleManager.parentToolBarPanel = parentToolBarPanel;
				}

				availableAssociationsPanel = new AvailableAssociationsPanelView(suiteStatusBar, mdiParent, this, parentToolBarPanel);

				int panelAssociationsIndex = getControlIndex("panelAssociations");
				if(panelAssociationsIndex < mdiParent.Controls.Count)
				{
					Control panelAssociations = mdiParent.Controls[panelAssociationsIndex];

					// Unlike the designs panel, the full panel height is passed, and success is
					// set to true without reading LoadPanel's result.
					availableAssociationsPanel.LoadPanel(panelAssociations.Width, panelAssociations.Height, getToolBarPanelHeight());
					blnSuccess = true;
					if(availableAssociationsPanel.currentLinkView != null)
					{
						availableAssociationsPanel.currentLinkView.CurrentModuleID = currentModuleID;
					}
					panelAssociations.Controls.Add(availableAssociationsPanel);
					panelAssociations.Resize += new EventHandler(panelAssociations_Resize);
				}

				moduleManager.availableAssociationsPanel = availableAssociationsPanel;
			}

			return blnSuccess;
		}

		public override bool LoadOpenChartsManager()
		{
			bool blnSuccess = false;

			if(moduleManager != null)
			{
				// The ModuleManager creates the charts manager and it is copied here; the toolbar
				// panel is also taken back, replacing the one the panel loaders found.
				blnSuccess = moduleManager.LoadOpenChartsManager();
				openChartsManager = moduleManager.openChartsManager;
				parentToolBarPanel = moduleManager.parentToolBarPanel;
			}

			return blnSuccess;
		}

		public override bool LoadModuleStartOptions()
		{
			bool blnSuccess = false;

			if(moduleManager != null)
			{
				blnSuccess = moduleManager.LoadModuleStartOptions();
			}

			return blnSuccess;
		}

		/// <summary>
		/// A new Preference is loaded with all records of the module.
		/// </summary>
		public override bool LoadModulePreferences(int moduleID)
		{
			modulePreference = new Preference();
			return modulePreference.LoadByModule(true);
		}

		public override bool LoadModuleConfig(int moduleID)
		{
			// Each call replaces the config object; the result is whatever Load reports.
			moduleConfig_Module = new Config_Module_easyEmbFile();
			return moduleConfig_Module.Load();
		}

		#endregion

		#region Menus

		/// <summary>
		/// Builds the File, Edit, View, Tools, Window and Help menus in that order; the chain stops
		/// at the first that fails. The context menu gathers their context items.
		/// </summary>
		protected bool LoadMenus()
		{
			// A fresh context menu replaces the form's old one so the menus fill an empty one; the
			// suite window's context menu is cleared as well.
			this.ContextMenu = new ContextMenu();

			if(mdiParent != null)
			{
				ClearContextMenu(mdiParent.ContextMenu);
			}

			// Once a menu fails, the later menus are not built, but the steps after the chain
			// still run.
			bool blnSuccess = LoadMenu_File();
			if(blnSuccess)
			{
				blnSuccess = LoadMenu_Edit();
			}
			if(blnSuccess)
			{
				blnSuccess = LoadMenu_View();
			}
			if(blnSuccess)
			{
				blnSuccess = LoadMenu_Tools();
			}
			if(blnSuccess)
			{
				blnSuccess = LoadMenu_Window();
			}
			if(blnSuccess)
			{
				blnSuccess = LoadMenu_Help();
			}

			// Brings the charts manager and designs panel in line with the current toolbar panel,
			// which LoadOpenChartsManager set after the designs panel was built.
			if(openChartsManager != null)
			{
				openChartsManager.parentToolBarPanel = parentToolBarPanel;
				openChartsManager.currentModule = this;
			}
			if(availableDesignsPanelView != null)
			{
				availableDesignsPanelView.parentToolBarPanel = parentToolBarPanel;
			}

			EnableMenuItems();

			RenewMaximizedMenuCopies();

			return blnSuccess;
		}

		protected bool LoadMenu_File()
		{
			bool blnSuccess = false;
			MenuItem parentMenuItem = null;
			ToolBar parentToolBar = null;

			if(moduleManager != null)
			{
				// mdiParent.Menu is read only when a manager exists; without one both parents stay
				// null and the utility is still built.
				parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu, "&File");
				parentToolBar = moduleManager.FindToolBar(mdiParent, "toolBarFile");
			}

			moduleFileMenuUtility = new FileMenu(parentMenuItem, parentToolBar, mdiParent, suiteStatusBar, availableDesignsPanelView, openChartsManager, this);
			// Each menu utility gets the base class's modulePreviouslyOpened flag before it
			// creates its items.
			moduleFileMenuUtility.methodsPreviouslyAppended = modulePreviouslyOpened;
			moduleFileMenuUtility.CreateMenuItems();
			moduleFileMenuUtility.CreateToolBarButtons();
			moduleFileMenuUtility.CreateContextMenuItems();

			// Only the last of the three results, the context menu one, is returned.
			blnSuccess = AddMenuItems(parentMenuItem, moduleFileMenuUtility.menuItems);
			blnSuccess = AddMenuItems(parentToolBar, moduleFileMenuUtility.toolBarButtons);
			blnSuccess = AddMenuItems(this.ContextMenu, moduleFileMenuUtility.contextMenuItems);

			fileMenuUtility = moduleFileMenuUtility;
			if(moduleManager != null)
			{
				moduleManager.fileMenuUtility = moduleFileMenuUtility;
			}

			return blnSuccess;
		}

		/// <summary>
		/// The Edit menu and the module manager share one undo/redo handler, bound to the charts
		/// manager.
		/// </summary>
		protected bool LoadMenu_Edit()
		{
			bool blnSuccess = false;
			MenuItem parentMenuItem = null;
			ToolBar parentToolBar = null;
			ToolBar fileToolBar = null;

			if(moduleManager != null)
			{
				parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu, "&Edit");
				parentToolBar = moduleManager.FindToolBar(mdiParent, "toolBarEdit");
				fileToolBar = moduleManager.FindToolBar(mdiParent, "toolBarFile");
			}

			// A new handler bound to the charts manager is created on each load and stored in both
			// this field and the base class's field.
			moduleUndoRedoHandler = new UndoRedoHandler(openChartsManager);
			undoRedoHandler = moduleUndoRedoHandler;

			moduleEditMenuUtility = new EditMenu(parentMenuItem, parentToolBar, openChartsManager, moduleUndoRedoHandler, mdiParent);
			moduleEditMenuUtility.methodsPreviouslyAppended = modulePreviouslyOpened;
			moduleEditMenuUtility.CreateMenuItems();
			moduleEditMenuUtility.CreateToolBarButtons();
			moduleEditMenuUtility.CreateContextMenuItems();

			blnSuccess = AddMenuItems(parentMenuItem, moduleEditMenuUtility.menuItems);
			blnSuccess = AddMenuItems(parentToolBar, moduleEditMenuUtility.toolBarButtons);
			blnSuccess = AddMenuItems(this.ContextMenu, moduleEditMenuUtility.contextMenuItems);

			// The Edit toolbar sits right of the File toolbar.
			if(fileToolBar != null && parentToolBar != null)
			{
				// Example: a File toolbar at left 0 and 120 wide puts the Edit toolbar at (120,
				// 0).
				parentToolBar.Location = new Point(fileToolBar.Left + fileToolBar.Width, 0);
			}

			editMenuUtility = moduleEditMenuUtility;
			if(moduleManager != null)
			{
				moduleManager.editMenuUtility = moduleEditMenuUtility;
				moduleManager.undoRedoHandler = moduleUndoRedoHandler;
			}

			return blnSuccess;
		}

		/// <summary>
		/// The View menu is emptied before the module's items are added, so opening the module
		/// again does not repeat them.
		/// </summary>
		protected bool LoadMenu_View()
		{
			bool blnSuccess = false;
			MenuItem parentMenuItem = null;
			ToolBar parentToolBar = null;

			if(moduleManager != null)
			{
				parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu, "&View");
				parentToolBar = moduleManager.FindToolBar(mdiParent, "toolBarView");
			}

			// On the first load moduleToolsMenuUtility is still null, since Tools is built after
			// View; LoadMenu_Tools then fills it into this utility.
			moduleViewMenuUtility = new ViewMenu(parentMenuItem, parentToolBar, mdiParent, openChartsManager, moduleEditMenuUtility, moduleToolsMenuUtility, this);
			moduleViewMenuUtility.methodsPreviouslyAppended = modulePreviouslyOpened;
			moduleViewMenuUtility.CreateMenuItems();
			moduleViewMenuUtility.CreateToolBarButtons();
			moduleViewMenuUtility.CreateContextMenuItems();

			ClearMenu(parentMenuItem);

			blnSuccess = AddMenuItems(parentMenuItem, moduleViewMenuUtility.menuItems);
			blnSuccess = AddMenuItems(parentToolBar, moduleViewMenuUtility.toolBarButtons);
			blnSuccess = AddMenuItems(this.ContextMenu, moduleViewMenuUtility.contextMenuItems);

			viewMenuUtility = moduleViewMenuUtility;
			if(moduleManager != null)
			{
				moduleManager.viewMenuUtility = moduleViewMenuUtility;
			}

			return blnSuccess;
		}

		/// <summary>
		/// The Tools menu and toolbar are emptied before the module's own are added; the Tools
		/// toolbar goes right of the Edit toolbar, and the Modules toolbar right of it.
		/// </summary>
		protected bool LoadMenu_Tools()
		{
			bool blnSuccess = false;
			MenuItem parentMenuItem = null;
			ToolBar parentToolBar = null;
			ToolBar editToolBar = null;
			ToolBar modulesToolBar = null;

			if(moduleManager != null)
			{
				parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu, "&Tools");
				parentToolBar = moduleManager.FindToolBar(mdiParent, "toolBarTools");
				editToolBar = moduleManager.FindToolBar(mdiParent, "toolBarEdit");
				modulesToolBar = moduleManager.FindToolBar(mdiParent, "toolBarModules");
			}

			if(parentToolBar != null)
			{
				// The Tools toolbar is cleared before the utility creates its buttons, while the
				// Tools menu is cleared only after its items are made.
				ClearToolBar(parentToolBar);
			}

			moduleToolsMenuUtility = new ToolsMenu(parentMenuItem, parentToolBar, openChartsManager, availableDesignsPanelView, mdiParent, suiteStatusBar);
			moduleToolsMenuUtility.methodsPreviouslyAppended = modulePreviouslyOpened;
			moduleToolsMenuUtility.CreateMenuItems();
			moduleToolsMenuUtility.CreateToolBarButtons();
			moduleToolsMenuUtility.CreateContextMenuItems();

			ClearMenu(parentMenuItem);

			blnSuccess = AddMenuItems(parentMenuItem, moduleToolsMenuUtility.menuItems);
			blnSuccess = AddMenuItems(parentToolBar, moduleToolsMenuUtility.toolBarButtons);
			blnSuccess = AddMenuItems(this.ContextMenu, moduleToolsMenuUtility.contextMenuItems);

			if(parentToolBar != null && editToolBar != null)
			{
				// Example: an Edit toolbar at left 120 and 100 wide puts Tools at 220; a Tools
				// toolbar 90 wide then puts Modules at 310. This relies on LoadMenu_Edit having
				// placed the Edit toolbar first.
				parentToolBar.Location = new Point(editToolBar.Left + editToolBar.Width, 0);
			}
			if(modulesToolBar != null && parentToolBar != null)
			{
				modulesToolBar.Location = new Point(parentToolBar.Left + parentToolBar.Width, 0);
			}

			toolsMenuUtility = moduleToolsMenuUtility;
			if(moduleViewMenuUtility != null)
			{
				// Patches the View utility, built earlier, with the Tools utility in both of its
				// fields.
				moduleViewMenuUtility.moduleToolsMenuUtility = moduleToolsMenuUtility;
				moduleViewMenuUtility.toolsMenuUtility = moduleToolsMenuUtility;
			}
			if(moduleManager != null)
			{
				moduleManager.toolsMenuUtility = moduleToolsMenuUtility;
			}

			return blnSuccess;
		}

		protected bool LoadMenu_Window()
		{
			bool blnSuccess = false;
			MenuItem parentMenuItem = null;
			ToolBar parentToolBar = null;

			if(moduleManager != null)
			{
				parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu, "&Window");
				parentToolBar = moduleManager.FindToolBar(mdiParent, "toolBarWindow");
			}

			// The Window menu is given the File utility, so LoadMenu_File must have run before it.
			moduleWindowMenuUtility = new WindowMenu(parentMenuItem, parentToolBar, moduleFileMenuUtility, openChartsManager, mdiParent);
			moduleWindowMenuUtility.methodsPreviouslyAppended = modulePreviouslyOpened;
			moduleWindowMenuUtility.CreateMenuItems();
			moduleWindowMenuUtility.CreateToolBarButtons();
			moduleWindowMenuUtility.CreateContextMenuItems();

			blnSuccess = AddMenuItems(parentMenuItem, moduleWindowMenuUtility.menuItems);
			blnSuccess = AddMenuItems(parentToolBar, moduleWindowMenuUtility.toolBarButtons);
			blnSuccess = AddMenuItems(this.ContextMenu, moduleWindowMenuUtility.contextMenuItems);

			windowMenuUtility = moduleWindowMenuUtility;
			if(moduleManager != null)
			{
				moduleManager.windowMenuUtility = moduleWindowMenuUtility;
			}

			return blnSuccess;
		}

		protected bool LoadMenu_Help()
		{
			bool blnSuccess = false;
			MenuItem parentMenuItem = null;
			ToolBar parentToolBar = null;

			if(moduleManager != null)
			{
				parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu, "&Help");
				parentToolBar = moduleManager.FindToolBar(mdiParent, "toolBarHelp");
			}

			// Help gets the module, license and user tables instead of the charts manager.
			moduleHelpMenuUtility = new HelpMenu(parentMenuItem, parentToolBar, mdiParent, this, modulesDataTable, licensesDataTable, usersDataTable);
			moduleHelpMenuUtility.methodsPreviouslyAppended = modulePreviouslyOpened;
			moduleHelpMenuUtility.CreateMenuItems();
			moduleHelpMenuUtility.CreateToolBarButtons();
			moduleHelpMenuUtility.CreateContextMenuItems();

			blnSuccess = AddMenuItems(parentMenuItem, moduleHelpMenuUtility.menuItems);
			blnSuccess = AddMenuItems(parentToolBar, moduleHelpMenuUtility.toolBarButtons);
			blnSuccess = AddMenuItems(this.ContextMenu, moduleHelpMenuUtility.contextMenuItems);

			helpMenuUtility = moduleHelpMenuUtility;
			if(moduleManager != null)
			{
				moduleManager.helpMenuUtility = moduleHelpMenuUtility;
			}

			return blnSuccess;
		}

		#endregion

		#region Module functions (forwarded to the ModuleManager)

		/// <summary>
		/// Most methods from here on pass their call straight to the ModuleManager and do nothing
		/// without one.
		/// </summary>
		public override void OpenModule(int moduleID, int moduleItemID)
		{
			if(moduleManager != null)
			{
				moduleManager.OpenModule(moduleID, moduleItemID);
			}
		}

		public override void CloseModule()
		{
			if(moduleManager != null)
			{
				moduleManager.CloseModule();
			}
		}

		public override void SetMdiParent(Form mdiparent)
		{
			if(moduleManager != null)
			{
				moduleManager.SetMdiParent(mdiparent);
			}
		}

		/// <summary>
		/// The index of the suite's control of that name; 0 when there is no module manager.
		/// </summary>
		public override int getControlIndex(string controlName)
		{
			// 0 is also a valid index, so a missing manager makes callers use the suite's first
			// control.
			int intIndex = 0;
			if(moduleManager != null)
			{
				intIndex = moduleManager.GetControlIndex(controlName);
			}
			return intIndex;
		}

		public override MenuItem getMenuItem(string menuItemName)
		{
			MenuItem menuItem = null;
			if(moduleManager != null)
			{
				menuItem = moduleManager.GetMenuItem(menuItemName);
			}
			return menuItem;
		}

		public override void SetCurrentMdiChild(int index)
		{
			if(moduleManager != null)
			{
				moduleManager.SetCurrentMdiChild(index);
			}
		}

		public override void CloseCurrentMdiChild(int index)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseCurrentMdiChild(index);
			}
		}

		public override void CloseCurrentMdiChild(int index, int previousIndex)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseCurrentMdiChild(index, previousIndex);
			}
		}

		public override void ClearOpenedChartsItem(int index)
		{
			if(moduleManager != null)
			{
				moduleManager.ClearOpenedChartsItem(index);
			}
		}

		public override void EnableEditButtons()
		{
			if(moduleManager != null)
			{
				moduleManager.EnableEditButtons();
			}
		}

		/// <summary>
		/// The module manager sets the menus for the module's current mode, which is handed to it
		/// before each call.
		/// </summary>
		public override void EnableMenuItems()
		{
			if(moduleManager != null)
			{
				// currentModeNumber lives on this form and is copied to the manager on each call,
				// so the manager uses the latest mode.
				moduleManager.currentModeNumber = currentModeNumber;
				moduleManager.EnableMenuItems();
			}
		}

		public override void EnableMenuItems_File()
		{
			if(moduleManager != null)
			{
				moduleManager.currentModeNumber = currentModeNumber;
				moduleManager.EnableMenuItems_File();
			}
		}

		public override void EnableMenuItems_File(bool enableFileClose, bool enableFileSave, bool enableFileSaveAll, bool enableFileSaveAs, bool enableFilePrintPreview, bool enableFilePrint, bool enableFileInformation, bool enableFileImport, bool enableFileExport)
		{
			if(moduleManager != null)
			{
				moduleManager.currentModeNumber = currentModeNumber;
				moduleManager.EnableMenuItems_File(enableFileClose, enableFileSave, enableFileSaveAll, enableFileSaveAs, enableFilePrintPreview, enableFilePrint, enableFileInformation, enableFileImport, enableFileExport);
			}
		}

		public override void EnableMenuItems_Edit()
		{
			if(moduleManager != null)
			{
				moduleManager.currentModeNumber = currentModeNumber;
				moduleManager.EnableMenuItems_Edit();
			}
		}

		public override void EnableMenuItems_View()
		{
			if(moduleManager != null)
			{
				moduleManager.currentModeNumber = currentModeNumber;
				moduleManager.EnableMenuItems_View();
			}
		}

		public override void EnableMenuItems_Tools()
		{
			if(moduleManager != null)
			{
				moduleManager.currentModeNumber = currentModeNumber;
				moduleManager.EnableMenuItems_Tools();
			}
		}

		public override void EnableMenuItems_Tools(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesColumns)
		{
			if(moduleManager != null)
			{
				moduleManager.currentModeNumber = currentModeNumber;
				moduleManager.EnableMenuItems_Tools(enableToolsSystemTablesCategoryItems, enableToolsSystemTablesKeywords, enableToolsSystemTablesRatings, enableToolsSystemTablesColumns);
			}
		}

		public override void EnableMenuItems_Window()
		{
			if(moduleManager != null)
			{
				// Window and Help are enabled without handing over the current mode.
				moduleManager.EnableMenuItems_Window();
			}
		}

		public override void EnableMenuItems_Help()
		{
			if(moduleManager != null)
			{
				moduleManager.EnableMenuItems_Help();
			}
		}

		public override bool EnableOptionsPanelButtons()
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.EnableOptionsPanelButtons();
			}
			return blnSuccess;
		}

		public override bool findReplaceEligibleOpenCharts()
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.FindReplaceEligibleOpenCharts();
			}
			return blnSuccess;
		}

		public override void menuItemFileNew_Click(object sender, System.EventArgs e)
		{
			if(moduleFileMenuUtility != null)
			{
				// Goes to the File menu utility rather than the manager, so LoadMenu_File must
				// have run for it to act.
				moduleFileMenuUtility.menuItemFileNew_Click(sender, e);
			}
		}

		public override void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			if(moduleManager != null)
			{
				moduleManager.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
			}
		}

		public override void addMRUMenuItem(string mruFileName, int mruChartTypeID)
		{
			if(moduleManager != null)
			{
				moduleManager.AddMRUMenuItem(mruFileName, mruChartTypeID);
			}
		}

		/// <summary>
		/// True when a chart is open and the click was on the available designs panel while its
		/// tree had the focus.
		/// </summary>
		public override bool IsPanelOptionsClick()
		{
			bool blnSuccess = false;

			if(openChartsManager != null && openChartsManager.currentChart != null && availableDesignsPanelView != null)
			{
				// Example: with a designs panel 250 wide, the mouse at x 180 in the suite window's
				// client area counts as a click on the panel; x 300 does not.
				if(mdiParent.PointToClient(Control.MousePosition).X <= availableDesignsPanelView.Width)
				{
					if(availableDesignsPanelView.currentTreeViewView != null)
					{
						blnSuccess = availableDesignsPanelView.currentTreeViewView.Focused;
					}
				}
			}

			return blnSuccess;
		}

		public override string GetDefaultDirectory()
		{
			// An empty string when there is no manager.
			string defaultDirectory = "";
			if(moduleManager != null)
			{
				defaultDirectory = moduleManager.GetDefaultDirectory();
			}
			return defaultDirectory;
		}

		public override void SetDragIDs(int parentDragID, int dragID)
		{
			if(moduleManager != null)
			{
				moduleManager.SetDragIDs(parentDragID, dragID);
			}
		}

		public override bool UpdateOpenCharts()
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.UpdateOpenCharts();
			}
			return blnSuccess;
		}

		public override bool CloseDeletedCharts(int embroideryDesignID)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.CloseDeletedCharts(embroideryDesignID);
			}
			return blnSuccess;
		}

		public override bool AddToAvailablePanel(int chartTypeID, int id)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.AddToAvailablePanel(chartTypeID, id);
			}
			return blnSuccess;
		}

		public override bool AddToAvailablePanel(DataRow dataRow, int chartTypeID, int id)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.AddToAvailablePanel(dataRow, chartTypeID, id);
			}
			return blnSuccess;
		}

		public override bool UpdateAvailablePanel()
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.UpdateAvailablePanel();
			}
			return blnSuccess;
		}

		public override bool UpdateAvailablePanel(int chartTypeID, int id)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.UpdateAvailablePanel(chartTypeID, id);
			}
			return blnSuccess;
		}

		public override bool UpdateAvailablePanel(int chartTypeID, string tableName, int id)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.UpdateAvailablePanel(chartTypeID, tableName, id);
			}
			return blnSuccess;
		}

		public override bool UpdateAvailablePanel(DataRow dataRow, int chartTypeID, int id)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.UpdateAvailablePanel(dataRow, chartTypeID, id);
			}
			return blnSuccess;
		}

		public override bool DeleteFromAvailablePanel(string tableName, int id)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.DeleteFromAvailablePanel(tableName, id);
			}
			return blnSuccess;
		}

		public override bool ExpandTreeNodes(string[] names)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.ExpandTreeNodes(names);
			}
			return blnSuccess;
		}

		public override bool ExpandTreeNodes(string treeNodeName, bool isSelected)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.ExpandTreeNodes(treeNodeName, isSelected);
			}
			return blnSuccess;
		}

		public override bool SelectAvailablePanelNode(int id)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.SelectAvailablePanelNode(id);
			}
			return blnSuccess;
		}

		public override bool SelectAvailablePanelNode(int id, int parentID)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.SelectAvailablePanelNode(id, parentID);
			}
			return blnSuccess;
		}

		public override bool SelectAvailablePanelNode(string tableName, int id, int parentID)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.SelectAvailablePanelNode(tableName, id, parentID);
			}
			return blnSuccess;
		}

		public override bool UpdateAssociationsPanel(int moduleItemID)
		{
			bool blnSuccess = false;
			if(moduleManager != null)
			{
				blnSuccess = moduleManager.UpdateAssociationsPanel(moduleItemID);
			}
			return blnSuccess;
		}

		public override void UpdateTitles(string newTitle)
		{
			if(moduleManager != null)
			{
				moduleManager.UpdateTitles(newTitle);
			}
		}

		/// <summary>
		/// The OpenChart, CloseCurrentChart and CloseChart overloads differ only in which arguments
		/// reach the manager.
		/// </summary>
		public override void OpenChart(int id)
		{
			if(moduleManager != null)
			{
				moduleManager.OpenChart(id);
			}
		}

		public override void OpenChart(int chartTypeID, int id)
		{
			if(moduleManager != null)
			{
				moduleManager.OpenChart(chartTypeID, id);
			}
		}

		public override void OpenChart(int chartTypeID, int id, int categoryItemID)
		{
			if(moduleManager != null)
			{
				moduleManager.OpenChart(chartTypeID, id, categoryItemID);
			}
		}

		public override void CloseCurrentChart()
		{
			if(moduleManager != null)
			{
				moduleManager.CloseCurrentChart();
			}
		}

		public override void CloseCurrentChart(bool closeChart)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseCurrentChart(closeChart);
			}
		}

		public override void CloseCurrentChart(bool closeChart, bool isDeleting)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseCurrentChart(closeChart, isDeleting);
			}
		}

		public override void CloseChart(int chartIndex)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseChart(chartIndex);
			}
		}

		public override void CloseChart(int chartIndex, bool closeChart)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseChart(chartIndex, closeChart);
			}
		}

		public override void CloseChart(int chartTypeID, string chartTitle)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseChart(chartTypeID, chartTitle);
			}
		}

		public override void CloseChart(int chartTypeID, string chartTitle, bool closeChart)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseChart(chartTypeID, chartTitle, closeChart);
			}
		}

		public override void CloseChart(int chartTypeID, string chartTitle, bool closeChart, bool isDeleting)
		{
			if(moduleManager != null)
			{
				moduleManager.CloseChart(chartTypeID, chartTitle, closeChart, isDeleting);
			}
		}

		public override void ReloadAvailablePanel()
		{
			if(moduleManager != null)
			{
				moduleManager.ReloadAvailablePanel();
			}
		}

		public override void ReloadCategoryItemsInOpenCharts()
		{
			if(moduleManager != null)
			{
				moduleManager.ReloadCategoryItemsInOpenCharts();
			}
		}

		/// <summary>
		/// The Reload overloads pass the given DataView through unchanged.
		/// </summary>
		public override void ReloadCategoryItemsInOpenCharts(DataView currentDataView)
		{
			if(moduleManager != null)
			{
				moduleManager.ReloadCategoryItemsInOpenCharts(currentDataView);
			}
		}

		public override void ReloadKeywordsInOpenCharts()
		{
			if(moduleManager != null)
			{
				moduleManager.ReloadKeywordsInOpenCharts();
			}
		}

		public override void ReloadKeywordsInOpenCharts(DataView currentDataView)
		{
			if(moduleManager != null)
			{
				moduleManager.ReloadKeywordsInOpenCharts(currentDataView);
			}
		}

		public override void ReloadRatingsInOpenCharts()
		{
			if(moduleManager != null)
			{
				moduleManager.ReloadRatingsInOpenCharts();
			}
		}

		public override void ReloadRatingsInOpenCharts(DataView currentDataView)
		{
			if(moduleManager != null)
			{
				moduleManager.ReloadRatingsInOpenCharts(currentDataView);
			}
		}

		public override int GetAvailablePanelSelectedID()
		{
			// 0 when there is no manager.
			int id = 0;
			if(moduleManager != null)
			{
				id = moduleManager.GetAvailablePanelSelectedID();
			}
			return id;
		}

		public override void setCursor(Cursor cursor, string currentProcessText)
		{
			if(moduleManager != null)
			{
				moduleManager.setCursor(cursor, currentProcessText);
			}
		}

		#endregion

		#region Private functions

		private void updateSplashScreen(string text)
		{
			if(moduleManager != null && moduleManager.threadedSplashForm != null)
			{
				// Does nothing once Form_Load's finally block has cleared the splash form.
				moduleManager.threadedSplashForm.updateSplashScreen(text);
			}
		}

		private int getToolBarPanelHeight()
		{
			// 0 when no toolbar panel was found, so the panel sizes then use their full height.
			return (parentToolBarPanel != null) ? parentToolBarPanel.Height : 0;
		}

		private void StartTimer()
		{
			timerStart = DateTime.Now;
		}

		private void StopTimer(string timedObject)
		{
			TimeSpan elapsed = DateTime.Now.Subtract(timerStart);
			// Example: 125.4 seconds gives TotalMinutes 2.09, cast to 2, and Seconds 5 formatted
			// as 05, logged as 2:05.
			errorLogger.LogInfo(MODULENAME, "StopTimer", "", "The elapsed time for " + timedObject + " is : " + ((int)elapsed.TotalMinutes).ToString() + ":" + elapsed.Seconds.ToString("00") + ".");
		}

		#endregion
	}
}
